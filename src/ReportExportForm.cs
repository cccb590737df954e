/*
 * A dialog that lets the user choose which scan categories to export as a plain-text report.
 * OnSave asks for a .txt path, and SaveReport rebuilds the text from scratch. AddHeader adds a
 * ruled line about the program and the system. Each checked category with results then gets a
 * titled banner from AddCategoryBanner, followed by its items separated by dashed rules. Labels
 * and colors come from AppBase text and theme lookups at construction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;


public sealed class ReportExportForm : Form
{
		private List<Bitmap> m_Icons;
		private IconLoader m_IconLoader;
		/// <summary>
		/// Character count of every = and - rule in the report; set to 80 in the constructor.
		/// </summary>
		private int m_RuleWidth;
		private string m_Text;
		private IContainer components;
		private ImageList m_ImageList;
		private ColorBorderLabel m_LblBlock;
		private ColorBorderLabel m_LblTask;
		private Button m_BtnCancel;
		private Button m_BtnSave;
		private ColorBorderLabel m_LblOption;
		private CheckBox m_ChkDesktopOpt;
		private CheckBox m_ChkFileOpt;
		private CheckBox m_ChkScriptOpt;

		public ReportExportForm()
		{
			// This must run first, because SetStrings and SetColors write to the controls it
			// creates.
			InitializeComponent();

			StringHelper.CenterScreen(this, false);

			m_Icons = new List<Bitmap>();

			m_IconLoader = new IconLoader(AppBase.IconSize / 2);
			m_RuleWidth = 80;

			// The whole report is built up in m_Text by AddHeader, AddCategoryBanner and SaveReport and written to
			// disk in a single call at the end.
			m_Text = string.Empty;

			SetIcon();
			SetStrings();

			SetColors();

			StringHelper.CenterScreen(this);
		}
		private void ReportExportForm_Load(Object sender, EventArgs e)
		{
			StringHelper.CenterScreen(this, false);
		}

		private void ReportExportForm_Shown(Object sender, EventArgs e)
		{
			// Repaints the form before the last centering call.
			this.Refresh();

			StringHelper.CenterScreen(this, true);
		}

		/// <summary>
		/// Replaces the designer placeholder texts with AppBase.Texts lookups; the Save button
		/// reuses the dialog title string.
		/// </summary>
		private void SetStrings()
		{
			Text = AppBase.Texts.GetResValue("String2448", "@Title_Export");

			m_LblBlock.Text = AppBase.Texts.GetResValue("String2448", "@Title_Export_Header");
			m_LblOption.Text = AppBase.Texts.GetResValue("String2448", "@Title_Export_Options");
			m_ChkDesktopOpt.Text = AppBase.Texts.GetResValue("String2449", "@Title_Export_Desktop_Opt");
			m_ChkFileOpt.Text = AppBase.Texts.GetResValue("String2449", "@Title_Export_File_Opt");
			m_ChkScriptOpt.Text = AppBase.Texts.GetResValue("String2449", "@Title_Export_Script_Opt");
			m_BtnSave.Text = AppBase.Texts.GetResValue("String2448", "@Title_Export");
			m_BtnCancel.Text = AppBase.Texts.GetResValue("String2448", "@General_Button_Cancel");
		}

		private void SetIcon()
		{
			string _iconPath = AppBase.ResolveDataFile("@ExportIcon");

			// An empty path keeps the default icon. The Icon is built from the bitmap's handle
			// before the using block disposes the bitmap.
			if (_iconPath != string.Empty)
			{
				using (Bitmap image = (Bitmap)Image.FromFile(_iconPath))
				{
					this.Icon = System.Drawing.Icon.FromHandle(image.GetHicon());
				}
			}
		}

		private void SetColors()
		{
			Color _color = Color.Transparent;
			string _sColor = AppBase.Theme.ReadColor("@BackColor_Window");
			if (!string.IsNullOrEmpty(_sColor))
			{
				_color = AppBase.Theme.GetColor(_sColor);
				this.BackColor = _color;
			}

			_sColor = AppBase.Theme.ReadColor("@Color_Separator");
			if (!string.IsNullOrEmpty(_sColor))
			{
				_color = AppBase.Theme.GetColor(_sColor);
				m_BtnSave.ForeColor = _color;
				m_BtnCancel.ForeColor = _color;
			}

			_sColor = AppBase.Theme.ReadColor("@BackColor_Normal");
			if (!string.IsNullOrEmpty(_sColor))
			{
				_color = AppBase.Theme.GetColor(_sColor);
				m_LblTask.BackColor = _color;
				m_LblOption.BackColor = _color;
				m_ChkDesktopOpt.BackColor =_color;
				m_ChkFileOpt.BackColor =_color;
				m_ChkScriptOpt.BackColor =_color;
			}

			_sColor = AppBase.Theme.ReadColor("@Color_Dialogtext_Normal");
			if (!string.IsNullOrEmpty(_sColor))
			{
				_color = AppBase.Theme.GetColor(_sColor);
				m_ChkDesktopOpt.ForeColor =_color;
				m_ChkFileOpt.ForeColor =_color;
				m_ChkScriptOpt.ForeColor =_color;
				m_LblOption.ForeColor = _color;
			}

			_sColor = AppBase.Theme.ReadColor("@LinearGradientColor_Dark");
			if (!string.IsNullOrEmpty(_sColor))
			{
				_color = AppBase.Theme.GetColor(_sColor);
				m_LblTask.SetLinearGradientColor1(_color);
			}

			_sColor = AppBase.Theme.ReadColor("@LinearGradientColor_Dark");
			if (!string.IsNullOrEmpty(_sColor))
			{
				_color = AppBase.Theme.GetColor(_sColor);
				m_LblOption.SetLinearGradientColor1(_color);
			}

			_sColor = AppBase.Theme.ReadColor("@Color_ButtonText_Selected");
			if (!string.IsNullOrEmpty(_sColor))
			{
				_color = AppBase.Theme.GetColor(_sColor);
				m_LblBlock.BackColor = _color;
			}

			_sColor = AppBase.Theme.ReadColor("@LinearGradientColor_Title");
			if (!string.IsNullOrEmpty(_sColor))
			{
				_color = AppBase.Theme.GetColor(_sColor);
				m_LblBlock.SetLinearGradientColor1(_color);
			}

			_sColor = AppBase.Theme.ReadColor("@Color_ButtonText_Normal");
			if (!string.IsNullOrEmpty(_sColor))
			{
				_color = AppBase.Theme.GetColor(_sColor);
				m_LblBlock.ForeColor = _color;
			}
		}

		private void SaveReport(string _sPath)
		{
			// Clearing first stops a second save from this dialog from appending to the previous
			// report.
			m_Text = string.Empty;
			AddHeader();

			List<ScanResult> _fileResults;
			int _i;
			ScanResult _item;

			// The list is cast by position: index 0 files, 1 desktop, 2 scripts, each a
			// List<ScanResult>. The third is there only with the video panel.
			List<object> _snapshots = MainForm.CollectStateSnapshots();

			// A checked category with no results adds nothing, because AddCategoryBanner skips a
			// zero count and the item loop does not run.
			if (m_ChkFileOpt.Checked)
			{
				_fileResults = (List<ScanResult>)_snapshots[0];
				AddCategoryBanner(AppBase.Texts.GetResValue("String2449", "@Title_Export_File_Opt"), _fileResults.Count);

				if (_fileResults.Count > 0)
				{
					m_Text += "\r\n";

					for (_i = 0; _i < _fileResults.Count; _i++)
					{
						_item = _fileResults[_i];

						// File items show type, path and hash. The desktop and script blocks
						// replace the hash with a registry or arguments line, both filled from
						// GetItemRegistry.
						m_Text += "\t" + AppBase.Texts.GetResValue("String2448", "@Title_Export_Script_Type") + ": " + _item.GetItemType() + "\r\n\t" +
							AppBase.Texts.GetResValue("String2448", "@Title_Export_Script_Path") + ": " + _item.GetItemPath() + "\r\n\t" +
							AppBase.Texts.GetResValue("String2448", "@Title_Export_Script_Hash") + ": " + _item.GetItemHash() + "\r\n";

						string _sDesc = string.Empty;
						// The description line is written only when the item has a non-empty
						// description.
						if (!string.IsNullOrEmpty(_item.GetItemDescription()))
						{
							_sDesc = _item.GetItemDescription();
						}

						if (!string.IsNullOrEmpty(_sDesc))
						{
							m_Text += "\t" + AppBase.Texts.GetResValue("String2448", "@Title_Export_Script_Description") + ": " + _sDesc + "\r\n";
						}

						// A dashed rule follows every item except the last, so three items get two
						// rules.
						if (_i + 1 != _fileResults.Count)
						{
							for (int _j = 0; _j < m_RuleWidth; _j++)
							{
								m_Text += "-";
							}
							m_Text += "\r\n";
						}
					}
				}
			}

			if (m_ChkDesktopOpt.Checked)
			{
				List<ScanResult> _desktopResults = (List<ScanResult>)_snapshots[1];
				AddCategoryBanner(AppBase.Texts.GetResValue("String2449", "@Title_Export_Desktop_Opt"), _desktopResults.Count);

				if (_desktopResults.Count > 0)
				{
					m_Text += "\r\n";

					for (int _j = 0; _j < _desktopResults.Count; _j++)
					{
						_item = _desktopResults[_j];

						m_Text += "\t" + AppBase.Texts.GetResValue("String2448", "@Title_Export_Script_Type") + ": " + _item.GetItemType() + "\r\n\t" +
							AppBase.Texts.GetResValue("String2448", "@Title_Export_Script_Path") + ": " + _item.GetItemPath() + "\r\n\t" +
							AppBase.Texts.GetResValue("String2449", "@Title_Export_Script_Registry") + ": " + _item.GetItemRegistry() + "\r\n";

						string _sDesc = string.Empty;
						if (!string.IsNullOrEmpty(_item.GetItemDescription()))
						{
							_sDesc = _item.GetItemDescription();
						}

						if (!string.IsNullOrEmpty(_sDesc))
						{
							m_Text += "\t" + AppBase.Texts.GetResValue("String2448", "@Title_Export_Script_Description") + ": " + _sDesc + "\r\n";
						}

						if (_j + 1 != _desktopResults.Count)
						{
							for (int _k = 0; _k < m_RuleWidth; _k++)
							{
								m_Text += "-";
							}
							m_Text += "\r\n";
						}
					}
				}
			}

			// Checking HasVideoPanel here keeps index 2 from being read when the list holds only
			// two entries.
			if (m_ChkScriptOpt.Checked && MainForm.HasVideoPanel)
			{
				List<ScanResult> _scriptResults = (List<ScanResult>)_snapshots[2];
				AddCategoryBanner(AppBase.Texts.GetResValue("String2449", "@Title_Export_Script_Opt"), _scriptResults.Count);

				if (_scriptResults.Count > 0)
				{
					m_Text += "\r\n";

					for (int _j = 0; _j < _scriptResults.Count; _j++)
					{
						_item = _scriptResults[_j];

						m_Text += "\t" + AppBase.Texts.GetResValue("String2448", "@Title_Export_Script_Type") + ": " + _item.GetItemType() + "\r\n\t" +
							AppBase.Texts.GetResValue("String2448", "@Title_Export_Script_Path") + ": " + _item.GetItemPath() + "\r\n\t" +
							AppBase.Texts.GetResValue("String2448", "@Title_Export_Script_Arguments") + ": " + _item.GetItemRegistry() + "\r\n";

						string _sDesc = string.Empty;
						if (!string.IsNullOrEmpty(_item.GetItemDescription()))
						{
							_sDesc = _item.GetItemDescription();
						}

						if (!string.IsNullOrEmpty(_sDesc))
						{
							m_Text += "\t" + AppBase.Texts.GetResValue("String2448", "@Title_Export_Script_Description") + ": " + _sDesc + "\r\n";
						}

						if (_j + 1 != _scriptResults.Count)
						{
							for (int _k = 0; _k < m_RuleWidth; _k++)
							{
								m_Text += "-";
							}
							m_Text += "\r\n";
						}
					}
				}
			}

			// Any write error propagates to the catch in OnSave.
			File.WriteAllText(_sPath, m_Text);
		}

		private void AddHeader()
		{
			// Writes an 80-character = rule, then one tab-separated line with the executable's
			// file name, its version, the local date and time and the Windows version. A 64-bit
			// note is appended on 64-bit systems.
			for (int _i = 0; _i < m_RuleWidth; _i++)
			{
				m_Text += "=";
			}

			m_Text += "\r\n" +
				NameHelper.GetFileName(Application.ExecutablePath) + "\t" +
				AppBase.Texts.GetResValue("String2448", "@Title_Export_Script_Hash") + ": " + NameHelper.GetFileVersion(Application.ExecutablePath) + "\t" +
				AppBase.Texts.GetResValue("String2448", "@Title_Export_Info_Date_Time") + ": " + DateTime.Now + "\t" +
				StringHelper.GetWindowsVersion();

			if (Environment.Is64BitOperatingSystem)
			{
				m_Text += " " + AppBase.Texts.GetResValue("String2450", "@Title_Export_Script_OS_Bit");
			}

			m_Text += "\r\n";
		}

		private void AddCategoryBanner(string _sTitle, int _iItemsCount)
		{
			// For a positive count, writes a rule, a tab-indented line such as Files and Folders,
			// 3 items found, and a closing rule with no line break; the item loop adds that break.
			// The words items found are fixed English.
			if (_iItemsCount > 0)
			{
				for (int _i = 0; _i < m_RuleWidth; _i++)
				{
					m_Text += "=";
				}

				m_Text += "\r\n\t" + _sTitle + ", " + _iItemsCount + " items found\r\n";

				for (int _i = 0; _i < m_RuleWidth; _i++)
				{
					m_Text += "=";
				}
			}
		}

		private void OnCancel(Object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void OnSave(Object sender, EventArgs e)
		{
			// The default name is Export_ followed by the executable's file name, and the filter
			// shows only .txt files under a localized description.
			SaveFileDialog _saveFileDialog = new SaveFileDialog();
			_saveFileDialog.FileName = "Export_" + NameHelper.GetFileName(Application.ExecutablePath);
			_saveFileDialog.Filter = AppBase.Texts.GetResValue("String2448", "@Title_Export_SaveFileDialog_Description_Filter") + "|*.txt";
			_saveFileDialog.FilterIndex = 1;
			_saveFileDialog.RestoreDirectory = true;

			if (_saveFileDialog.ShowDialog(this.Parent) == DialogResult.OK)
			{
				StringHelper.CenterScreen(this, false);
				try
				{
					SaveReport(_saveFileDialog.FileName);

					// Close runs only after the report has been written.
					this.Close();
				}
				catch (Exception _ex)
				{
					// The dialog stays open, so the user can save to another place.
					using (MessageDialog _frm = new MessageDialog(Text, Text, _ex.Message, MessageDialog.ButtonSet.Close, MessageDialog.IconKind.Error, false, null))
					{
						_frm.ShowDialog(this);
					}
				}
			}
		}

		/// <summary>
		/// Disposes the designer container, which owns the image list.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Designer layout: all three category boxes start checked. Enter triggers Save through
		/// AcceptButton, and Esc triggers Cancel through CancelButton, whose DialogResult is
		/// Cancel. The literal texts set here are placeholders that SetStrings replaces.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			m_ImageList = new System.Windows.Forms.ImageList(components);
			m_BtnCancel = new System.Windows.Forms.Button();
			m_BtnSave = new System.Windows.Forms.Button();
			m_ChkDesktopOpt = new System.Windows.Forms.CheckBox();
			m_ChkFileOpt = new System.Windows.Forms.CheckBox();
			m_ChkScriptOpt = new System.Windows.Forms.CheckBox();
			m_LblOption = new ColorBorderLabel();
			m_LblBlock = new ColorBorderLabel();
			m_LblTask = new ColorBorderLabel();
			this.SuspendLayout();

			// m_ImageList

			m_ImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
			m_ImageList.ImageSize = new System.Drawing.Size(16, 16);
			m_ImageList.TransparentColor = Color.Transparent;

			// m_BtnCancel
			m_BtnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			m_BtnCancel.AutoSize = true;
			m_BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			m_BtnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			m_BtnCancel.Location = new Point(250, 159);
			m_BtnCancel.Name = "m_BtnCancel";
			m_BtnCancel.Size = new Size(70, 23);
			m_BtnCancel.TabIndex = 43;
			m_BtnCancel.Text = "Cancel";
			m_BtnCancel.UseMnemonic = false;
			m_BtnCancel.UseVisualStyleBackColor = true;
			m_BtnCancel.Click += new System.EventHandler(OnCancel);

			// m_BtnSave
			m_BtnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			m_BtnSave.AutoSize = true;
			m_BtnSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
			m_BtnSave.Location = new Point(174, 159);
			m_BtnSave.Name = "m_BtnSave";
			m_BtnSave.Size = new Size(70, 23);
			m_BtnSave.TabIndex = 42;
			m_BtnSave.Text = "@Title_Export";
			m_BtnSave.UseMnemonic = false;
			m_BtnSave.UseVisualStyleBackColor = true;
			m_BtnSave.Click += new System.EventHandler(OnSave);

			// m_ChkDesktopOpt
			m_ChkDesktopOpt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			m_ChkDesktopOpt.BackColor = Color.White;
			m_ChkDesktopOpt.Checked = true;
			m_ChkDesktopOpt.CheckState = System.Windows.Forms.CheckState.Checked;
			m_ChkDesktopOpt.Location = new Point(32, 90);
			m_ChkDesktopOpt.Name = "m_ChkDesktopOpt";
			m_ChkDesktopOpt.Size = new Size(255, 20);
			m_ChkDesktopOpt.TabIndex = 46;
			m_ChkDesktopOpt.Text = "Windows Desktop";
			m_ChkDesktopOpt.UseMnemonic = false;
			m_ChkDesktopOpt.UseVisualStyleBackColor = false;

			// m_ChkFileOpt
			m_ChkFileOpt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			m_ChkFileOpt.BackColor = Color.White;
			m_ChkFileOpt.Checked = true;
			m_ChkFileOpt.CheckState = System.Windows.Forms.CheckState.Checked;
			m_ChkFileOpt.Location = new Point(32, 67);
			m_ChkFileOpt.Name = "m_ChkFileOpt";
			m_ChkFileOpt.Size = new Size(255, 20);
			m_ChkFileOpt.TabIndex = 45;
			m_ChkFileOpt.Text = "Files and Folders";
			m_ChkFileOpt.UseMnemonic = false;
			m_ChkFileOpt.UseVisualStyleBackColor = false;

			// m_ChkScriptOpt
			m_ChkScriptOpt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			m_ChkScriptOpt.BackColor = Color.White;
			m_ChkScriptOpt.Checked = true;
			m_ChkScriptOpt.CheckState = System.Windows.Forms.CheckState.Checked;
			m_ChkScriptOpt.Location = new Point(32, 113);
			m_ChkScriptOpt.Name = "m_ChkScriptOpt";
			m_ChkScriptOpt.Size = new Size(255, 20);
			m_ChkScriptOpt.TabIndex = 47;
			m_ChkScriptOpt.Text = "Other - Scripts";
			m_ChkScriptOpt.UseMnemonic = false;
			m_ChkScriptOpt.UseVisualStyleBackColor = false;

			// m_LblOption
			m_LblOption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			m_LblOption.BackColor = Color.White;
			m_LblOption.SetLinearGradientColor1(Color.LightGray);
			m_LblOption.SetLinearGradientColor2(Color.Transparent);
			m_LblOption.SetLinearGradientColor3(Color.Transparent);
			m_LblOption.SetLinearGradientColor4(Color.Transparent);
			m_LblOption.Location = new Point(12, 34);
			m_LblOption.Name = "m_LblOption";
			m_LblOption.Size = new Size(308, 23);
			m_LblOption.TabIndex = 44;
			m_LblOption.Text = "Title1";
			m_LblOption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LblOption.UseMnemonic = false;

			// m_LblBlock
			m_LblBlock.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			m_LblBlock.BackColor = Color.SlateGray;
			m_LblBlock.SetLinearGradientColor1(Color.Transparent);
			m_LblBlock.SetLinearGradientColor2(Color.Transparent);
			m_LblBlock.SetLinearGradientColor3(Color.Transparent);
			m_LblBlock.SetLinearGradientColor4(Color.Transparent);
			m_LblBlock.ForeColor = Color.White;
			m_LblBlock.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LblBlock.Location = new Point(0, 0);
			m_LblBlock.Name = "m_LblBlock";
			m_LblBlock.Padding = new Padding(10, 0, 10, 0);
			m_LblBlock.Size = new Size(332, 28);
			m_LblBlock.TabIndex = 2;
			m_LblBlock.Text = "Title2";
			m_LblBlock.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LblBlock.UseMnemonic = false;

			// m_LblTask
			m_LblTask.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			m_LblTask.BackColor = Color.White;
			m_LblTask.SetLinearGradientColor1(Color.Gray);
			m_LblTask.SetLinearGradientColor2(Color.Transparent);
			m_LblTask.SetLinearGradientColor3(Color.Transparent);
			m_LblTask.SetLinearGradientColor4(Color.Transparent);
			m_LblTask.Location = new Point(0, 28);
			m_LblTask.Name = "m_LblTask";
			m_LblTask.Size = new Size(332, 119);
			m_LblTask.TabIndex = 3;

			// ReportExportForm
			this.AcceptButton = m_BtnSave;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			BackColor = System.Drawing.SystemColors.Control;
			this.CancelButton = m_BtnCancel;
			this.ClientSize = new Size(332, 194);
			this.Controls.Add(m_ChkScriptOpt);
			this.Controls.Add(m_ChkDesktopOpt);
			this.Controls.Add(m_ChkFileOpt);
			this.Controls.Add(m_LblOption);
			this.Controls.Add(m_BtnCancel);
			this.Controls.Add(m_BtnSave);
			this.Controls.Add(m_LblBlock);
			this.Controls.Add(m_LblTask);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReportExportForm";
			this.RightToLeftLayout = true;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Title";
			TopMost = true;
			Load += new System.EventHandler(ReportExportForm_Load);
			Shown += new System.EventHandler(ReportExportForm_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
}
