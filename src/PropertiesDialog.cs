/*
 * A themed information dialog that shows a bold status line followed by one row per line of a
 * detail message. The constructor runs InitializeComponent, then sizes the form from the primary
 * screen, applies theme colours and translated texts, and fills the list last. AfterControlsTuning
 * has to follow AfterComponentTuning, because the list's single column takes its width from the
 * list size that the tuning step sets. The Load and Shown handlers switch the window visibility
 * lock through ControlHelper around the first display.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;

public sealed class PropertiesDialog : Form
{
	/// <summary>
	/// Container that owns the tooltip, so the Dispose override releases it along with any other
	/// component created with this container.
	/// </summary>
	private IContainer components;

	private ColorSwatchPanel labelTitle;

	/// <summary>
	/// Background band behind the list; AfterComponentTuning makes it 20 px taller than the border
	/// panel, and the final client height is summed from its height.
	/// </summary>
	private ColorSwatchPanel panelControlInfoView;

	private System.Windows.Forms.Button buttonClose;

	private System.Windows.Forms.ToolTip toolTip;

	private ItemListView listViewInfoView;

	/// <summary>
	/// Sits one pixel outside the list on every side, so only its four coloured borders show, as a
	/// frame.
	/// </summary>
	private ColorSwatchPanel panelListViewInfoViewBorder;

	/// <summary>
	/// iImage must be non-null. iStatus picks the status line and iExceptionMessage supplies the
	/// detail rows.
	/// </summary>
	public PropertiesDialog(Bitmap iImage, string iText, string iStatus, string iExceptionMessage)
	{
		// Every later step reads or sets the controls created here, so this call must come first.
		InitializeComponent();

		// Layout and theming run between this release and the lock set at 43. Load releases it
		// again and Shown sets it once more.
		ControlHelper.SetWindowVisibilityLock(this, false);

		Text = iText;

		labelTitle.Text = AppConfig.LocalizedStrings.Translate("AssemblyVersionDetector", "labelTitle");

		// The window icon is made from an HICON of iImage; a null iImage throws here, before any
		// layout runs.
		Icon = Icon.FromHandle(iImage.GetHicon());

		// Sizing runs before theming and before the list is filled, since the column width later
		// depends on the list width fixed here.
		AfterComponentTuning();

		AfterThemeSupport();

		ControlHelper.SetWindowVisibilityLock(this);

		AfterLanguageSupport();

		this.AfterControlsTuning(iStatus, iExceptionMessage);
	}

	private void PropertiesDialog_Load(object iSender, EventArgs iEvent)
	{
		ControlHelper.SetWindowVisibilityLock(this, false);
	}

	private void PropertiesDialog_Shown(object iSender, EventArgs iEvent)
	{
		ControlHelper.SetWindowVisibilityLock(this, true);
	}

	private void AfterLanguageSupport()
	{
		buttonClose.Text = AppConfig.LocalizedStrings.Translate("AssemblyVersionDetector", "buttonClose");
	}

	private void AfterComponentTuning()
	{
		// The 200 px starting height only serves as the threshold in the check below; the final
		// size is recomputed from the screen.
		Size = new Size(400, 200);
		MinimumSize = new Size(20, 10);

		// Bounds covers the whole primary screen, including any taskbar, whichever screen the
		// dialog opens on.
		Rectangle lScreenArea = System.Windows.Forms.Screen.PrimaryScreen.Bounds;

		int lAvailableHeight = 0;

		// A screen shorter than the 200 px starting height gives its full height. Otherwise the
		// dialog takes 40% of it; for example, 1080 - 648 = 432.
		if (lScreenArea.Height < Size.Height)
		{
			lAvailableHeight = lScreenArea.Height;
		}
		else
		{
			lAvailableHeight = lScreenArea.Height - Convert.ToInt32(lScreenArea.Height * 0.6);
		}

		// Width is 1.45 times the height: 432 + 194 = 626. Convert.ToInt32 rounds 194.4 to the
		// nearest integer.
		Size = new Size(lAvailableHeight + Convert.ToInt32(lAvailableHeight * 0.45), lAvailableHeight);

		// The width is then cut down to the primary screen's width; the height is not changed
		// again.
		if (lScreenArea.Width < Size.Width)
		{
			Size = new Size(lScreenArea.Width, Size.Height);
		}

		// The border panel sits 10 px below the title and 10 px in from each side.
		panelListViewInfoViewBorder.Location = new Point(10, labelTitle.Location.Y + labelTitle.Size.Height + 10);
		panelListViewInfoViewBorder.Size = new Size(ClientSize.Width - 20, panelListViewInfoViewBorder.Size.Height);

		// The list sits 1 px inside the border panel on every side, so only a 1 px frame of the
		// panel shows.
		listViewInfoView.Location = new Point(panelListViewInfoViewBorder.Location.X + 1, panelListViewInfoViewBorder.Location.Y + 1);
		listViewInfoView.Size = new Size(panelListViewInfoViewBorder.Size.Width - 2, panelListViewInfoViewBorder.Size.Height - 2);

		// The background panel is 20 px taller than the border panel so it frames the list.
		panelControlInfoView.Size = new Size(ClientSize.Width, panelListViewInfoViewBorder.Size.Height + 20);

		// Location.Y enters this sum, so the result depends on the form's position when it runs.
		ClientSize = new Size(ClientSize.Width, labelTitle.Height + panelControlInfoView.Size.Height + buttonClose.Size.Height + ((Location.Y + ClientSize.Height - (buttonClose.Location.Y + buttonClose.Size.Height)) * 2));
	}

	private void AfterThemeSupport()
	{
		// Each block reads one key and writes it to its own control property; no two blocks write
		// the same property, so their order does not change the result.
		string lThemeValue = AppConfig.ThemeSettings.GetThemeValue("InternalBackColor");

		// A missing or empty theme value leaves the colour set in InitializeComponent.
		if (!string.IsNullOrEmpty(lThemeValue))
		{
			Color lThemeColor = AppConfig.ThemeSettings.GetValidColorTheme(lThemeValue);

			BackColor = lThemeColor;
		}

		lThemeValue = AppConfig.ThemeSettings.GetThemeValue("InternalForeColor");

		if (!string.IsNullOrEmpty(lThemeValue))
		{
			Color lThemeColor = AppConfig.ThemeSettings.GetValidColorTheme(lThemeValue);

			buttonClose.ForeColor = lThemeColor;
		}

		lThemeValue = AppConfig.ThemeSettings.GetThemeValue("ControlsDarkColor");

		if (!string.IsNullOrEmpty(lThemeValue))
		{
			Color lThemeColor = AppConfig.ThemeSettings.GetValidColorTheme(lThemeValue);

			panelControlInfoView.BackColor = lThemeColor;
		}

		lThemeValue = AppConfig.ThemeSettings.GetThemeValue("SpearColor");

		if (!string.IsNullOrEmpty(lThemeValue))
		{
			Color lThemeColor = AppConfig.ThemeSettings.GetValidColorTheme(lThemeValue);

			labelTitle.BackColor = lThemeColor;
		}

		lThemeValue = AppConfig.ThemeSettings.GetThemeValue("TitleBorderColor");

		if (!string.IsNullOrEmpty(lThemeValue))
		{
			Color lThemeColor = AppConfig.ThemeSettings.GetValidColorTheme(lThemeValue);

			labelTitle.BottomBorderColor(lThemeColor);
		}

		lThemeValue = AppConfig.ThemeSettings.GetThemeValue("DarkTextsColor");

		if (!string.IsNullOrEmpty(lThemeValue))
		{
			Color lThemeColor = AppConfig.ThemeSettings.GetValidColorTheme(lThemeValue);

			labelTitle.ForeColor = lThemeColor;
		}

		lThemeValue = AppConfig.ThemeSettings.GetThemeValue("BordersColor");

		if (!string.IsNullOrEmpty(lThemeValue))
		{
			Color lThemeColor = AppConfig.ThemeSettings.GetValidColorTheme(lThemeValue);

			// All four sides take one colour, replacing the Gainsboro frame set in
			// InitializeComponent.
			panelListViewInfoViewBorder.BottomBorderColor(lThemeColor);
			panelListViewInfoViewBorder.TopBorderColor(lThemeColor);
			panelListViewInfoViewBorder.RightBorderColor(lThemeColor);
			panelListViewInfoViewBorder.LeftBorderColor(lThemeColor);
		}

		lThemeValue = AppConfig.ThemeSettings.GetThemeValue("ControlsLightColor");

		if (!string.IsNullOrEmpty(lThemeValue))
		{
			Color lThemeColor = AppConfig.ThemeSettings.GetValidColorTheme(lThemeValue);

			listViewInfoView.BackColor = lThemeColor;
		}

		lThemeValue = AppConfig.ThemeSettings.GetThemeValue("ControlsTextColor");

		if (!string.IsNullOrEmpty(lThemeValue))
		{
			Color lThemeColor = AppConfig.ThemeSettings.GetValidColorTheme(lThemeValue);

			listViewInfoView.ForeColor = lThemeColor;
		}

		// BordersColor is read again here, but only the bottom border of the background panel
		// takes it.
		lThemeValue = AppConfig.ThemeSettings.GetThemeValue("BordersColor");

		if (!string.IsNullOrEmpty(lThemeValue))
		{
			Color lThemeColor = AppConfig.ThemeSettings.GetValidColorTheme(lThemeValue);

			panelControlInfoView.BottomBorderColor(lThemeColor);
		}
	}

	private void ButtonClose_Click(object iSender, EventArgs iEvent)
	{
		// This overrides the OK set on the button, so closing through it always returns Cancel.
		DialogResult = System.Windows.Forms.DialogResult.Cancel;

		Close();
	}

	private void AfterControlsTuning(string iStatus, string iExceptionMessage)
	{
		// The header is hidden, so this column exists only to give rows a width; in Details view a
		// list without columns shows no item text.
		listViewInfoView.Columns.Add("Content");
		// The single column stays 20 px narrower than the list.
		listViewInfoView.Columns[0].Width = listViewInfoView.Size.Width - 20;

		string lMessage = string.Empty;

		// The comparison is exact and case-sensitive. Any other value, null included, shows the
		// "ignored" status.
		if (iStatus == "Success")
		{
			lMessage = AppConfig.LocalizedStrings.Translate("AssemblyVersionDetector/listViewInfoView/Messages", "success");
		}
		else if (iStatus == "Warning")
		{
			lMessage = AppConfig.LocalizedStrings.Translate("AssemblyVersionDetector/listViewInfoView/Messages", "warning");
		}
		else
		{
			lMessage = AppConfig.LocalizedStrings.Translate("AssemblyVersionDetector/listViewInfoView/Messages", "ignored");
		}

		// iExceptionMessage must be non-null. StringSplitOptions.None keeps empty lines, so an
		// empty message still adds one row.
		string[] lListedMessages = iExceptionMessage.Split(new[] { Environment.NewLine }, StringSplitOptions.None);

		ListViewItem lListViewInfoViewItem = null;

		lListViewInfoViewItem = new ListViewItem(lMessage);

		// The bold font is built from the list's current font and set only on this first row, so
		// detail rows keep the regular style.
		lListViewInfoViewItem.Font = new System.Drawing.Font(listViewInfoView.Font, FontStyle.Bold);

		listViewInfoView.Items.Add(lListViewInfoViewItem);

		// Rows follow the order of the lines in iExceptionMessage; a blank line still becomes a
		// row holding only the prefix.
		foreach (string lItem in lListedMessages)
		{
			// Every detail row is prefixed with AppConfig.ConfigurationKey.
			lListViewInfoViewItem = new ListViewItem(AppConfig.ConfigurationKey + lItem);

			listViewInfoView.Items.Add(lListViewInfoViewItem);
		}
	}

	/// <summary>
	/// base.Dispose also disposes the child controls; this override adds the non-control components
	/// such as the tooltip.
	/// </summary>
	protected override void Dispose(bool iDisposing)
	{
		if (iDisposing && (components != null))
		{
			components.Dispose();
		}

		base.Dispose(iDisposing);
	}

	/// <summary>
	/// Builds the controls with bracketed placeholder texts and fixed pixel geometry that the
	/// constructor later replaces. Controls are added list first and background panel last, and
	/// Windows Forms draws the first-added control in front, so the list lies over its border panel
	/// and both over the background band.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertiesDialog));
		this.buttonClose = new System.Windows.Forms.Button();
		this.toolTip = new System.Windows.Forms.ToolTip(this.components);
		this.listViewInfoView = new ItemListView();
		this.panelListViewInfoViewBorder = new ColorSwatchPanel();
		this.labelTitle = new ColorSwatchPanel();
		this.panelControlInfoView = new ColorSwatchPanel();
		this.SuspendLayout();

		this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.buttonClose.AutoSize = true;
		this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.buttonClose.Location = new System.Drawing.Point(436, 322);
		this.buttonClose.Margin = new System.Windows.Forms.Padding(4);
		this.buttonClose.Name = "buttonClose";
		this.buttonClose.Size = new System.Drawing.Size(93, 28);
		this.buttonClose.TabIndex = 41;
		this.buttonClose.Text = "[Close]";
		this.buttonClose.UseMnemonic = false;
		this.buttonClose.UseVisualStyleBackColor = true;
		this.buttonClose.Click += new System.EventHandler(this.ButtonClose_Click);

		this.listViewInfoView.BorderStyle = System.Windows.Forms.BorderStyle.None;
		this.listViewInfoView.FullRowSelect = true;
		this.listViewInfoView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
		this.listViewInfoView.CheckBoxColumnIndexes = ((Dictionary<int, int>)(resources.GetObject("listViewInfoView.CheckBoxColumnIndexes")));
		this.listViewInfoView.ColumnInfos = ((List<ColumnInfo>)(resources.GetObject("listViewInfoView.Items")));
		this.listViewInfoView.Location = new System.Drawing.Point(17, 48);
		this.listViewInfoView.Margin = new System.Windows.Forms.Padding(4);
		this.listViewInfoView.MultiSelect = false;
		this.listViewInfoView.Name = "listViewInfoView";
		this.listViewInfoView.SortColumnIndex = 0;
		this.listViewInfoView.RightToLeftLayout = true;
		this.listViewInfoView.ShowItemToolTips = true;
		this.listViewInfoView.Size = new System.Drawing.Size(511, 245);
		this.listViewInfoView.TabIndex = 42;
		this.listViewInfoView.UseCompatibleStateImageBehavior = false;
		this.listViewInfoView.View = System.Windows.Forms.View.Details;

		this.panelListViewInfoViewBorder.BottomBorderColor(System.Drawing.Color.Gainsboro);
		this.panelListViewInfoViewBorder.TopBorderColor(System.Drawing.Color.Gainsboro);
		this.panelListViewInfoViewBorder.RightBorderColor(System.Drawing.Color.Gainsboro);
		this.panelListViewInfoViewBorder.LeftBorderColor(System.Drawing.Color.Gainsboro);
		this.panelListViewInfoViewBorder.Location = new System.Drawing.Point(16, 47);
		this.panelListViewInfoViewBorder.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.panelListViewInfoViewBorder.Name = "panelListViewInfoViewBorder";
		this.panelListViewInfoViewBorder.Size = new System.Drawing.Size(513, 247);
		this.panelListViewInfoViewBorder.TabIndex = 43;

		this.panelControlInfoView.BackColor = System.Drawing.Color.White;
		this.panelControlInfoView.BottomBorderColor(System.Drawing.Color.Transparent);
		this.panelControlInfoView.TopBorderColor(System.Drawing.Color.Transparent);
		this.panelControlInfoView.RightBorderColor(System.Drawing.Color.Transparent);
		this.panelControlInfoView.LeftBorderColor(System.Drawing.Color.Transparent);
		this.panelControlInfoView.Location = new System.Drawing.Point(0, 34);
		this.panelControlInfoView.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.panelControlInfoView.Name = "panelControlInfoView";
		this.panelControlInfoView.Size = new System.Drawing.Size(545, 273);
		this.panelControlInfoView.TabIndex = 39;

		this.labelTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
		this.labelTitle.BackColor = System.Drawing.Color.SlateGray;
		this.labelTitle.BottomBorderColor(System.Drawing.Color.Transparent);
		this.labelTitle.TopBorderColor(System.Drawing.Color.Transparent);
		this.labelTitle.RightBorderColor(System.Drawing.Color.Transparent);
		this.labelTitle.LeftBorderColor(System.Drawing.Color.Transparent);
		this.labelTitle.ForeColor = System.Drawing.Color.White;
		this.labelTitle.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.labelTitle.Location = new System.Drawing.Point(0, 0);
		this.labelTitle.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.labelTitle.Name = "labelTitle";
		this.labelTitle.Padding = new System.Windows.Forms.Padding(13, 0, 13, 0);
		this.labelTitle.Size = new System.Drawing.Size(545, 34);
		this.labelTitle.TabIndex = 1;
		this.labelTitle.Text = "[Title]";
		this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.labelTitle.UseMnemonic = false;

		this.AcceptButton = this.buttonClose;
		this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.ClientSize = new System.Drawing.Size(545, 366);
		this.Controls.Add(this.listViewInfoView);
		this.Controls.Add(this.panelListViewInfoViewBorder);
		this.Controls.Add(this.buttonClose);
		this.Controls.Add(this.labelTitle);
		this.Controls.Add(this.panelControlInfoView);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.Margin = new System.Windows.Forms.Padding(4);
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "PropertiesDialog";
		this.RightToLeftLayout = true;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "[Information]";
		this.Load += new System.EventHandler(this.PropertiesDialog_Load);
		this.Shown += new System.EventHandler(this.PropertiesDialog_Shown);
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
