/*
 * Runs an update check in a window that lists the available updates and can start their download.
 * The constructor builds the controls, then InitContext fills the static state (translator,
 * settings files, theme folder, mode flags, update service), checks the executable's company name,
 * and applies theme colours, translated texts and layout. Translator and ThemeSettings are used by
 * the later steps, so InitContext must run first. When the form is shown it covers itself with an
 * overlay and asks Updater for update data. OnUpdateResponse then fills the list or closes the
 * form, and OnDialogResponse reports a finished or failed download. Each of those two handlers
 * acts only on its first call.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

#endregion

public sealed class AppSettings : Form
{
	#region Instance Fields

	/// <summary>
	/// Created in InitContext. Whether it loaded translations also sets IsRightToLeft.
	/// </summary>
	public static Translator Translator;
	public static IniFile LegacySettings;
	/// <summary>
	/// Settings file in the startup folder. It is read for the theme name, the auto-update and
	/// standalone switches and the rotating module name, and it is written with the time of each
	/// finished check.
	/// </summary>
	public static IniFile SettingsStore;
	/// <summary>
	/// Built from ThemeFolder. Its colour values drive ApplyStyleToControls.
	/// </summary>
	public static SettingsStore ThemeSettings;
	/// <summary>
	/// The startup path plus either a default folder or the configured theme name. FindFilePath
	/// searches it before the fallback folder.
	/// </summary>
	public static string ThemeFolder;
	public static bool IsRightToLeft;
	public static List<Bitmap> LoadedBitmaps;
	public static ImageCache ImageCache;
	public static UpdateService Updater;
	public static Telemetry Telemetry;
	/// <summary>
	/// Replaced in OnUpdateResponse by the response list. Its count picks the group caption and
	/// decides whether the form closes.
	/// </summary>
	private List<UpdateResponseData> updateFiles;
	/// <summary>
	/// Set in ReadCommandLine and handed to the UpdateService constructor, so it must be set before
	/// that call.
	/// </summary>
	private string _query;
	/// <summary>
	/// Together with _bDownloadDone, makes each response handler act only once; both are reset in
	/// InitContext.
	/// </summary>
	private bool _bGetUpdateDataDone;
	private bool _bDownloadDone;
	public static int ContentOffsetY;
	public static string ProductEdition;
	/// <summary>
	/// True only when ReadCommandLine matches the argument name and a settings switch. It
	/// suppresses message dialogs, hides the taskbar entry and allows the automatic download start.
	/// LaunchInstaller clears it.
	/// </summary>
	public static bool IsStandalone;
	public static bool IsAutoUpdate;
	private IContainer components;
	private BorderColorLabel topPanel;
	private BorderColorLabel _pnlMain;
	private Button _btnRestore;
	private ImageButton _lv;
	private BorderColorLabel _pnlList;
	private ImageList _updateImages;
	private ColumnHeader columnHeader1;
	private ColumnHeader columnHeader2;
	private Button _btnOk;
	public readonly string Title = ResourceStrings.Get(-2132072542);

	/// <summary>
	/// Replaced in InitContext by twice the message-box font height. Half of it sizes the list and
	/// error icons: a font height of 15 gives 30, so the icons are 15×15.
	/// </summary>
	public static int IconSize = 32;
	public static readonly int LargeIconSize = 16 * 3;

	/// <summary>
	/// The names under which LoadingOverlay and BannerHelper read the theme, the overlay's
	/// vertical offset, the right-to-left flag and the theme file lookup.
	/// </summary>
	public static SettingsStore ColorSettings
	{
		get { return ThemeSettings; }
	}
	public static SettingsStore ColorConfig
	{
		get { return ThemeSettings; }
	}
	public static int OverlayOffsetY
	{
		get { return ContentOffsetY; }
	}
	public static int FormPositionVerticalSettings
	{
		get { return ContentOffsetY; }
	}
	public static bool MirrorLayout
	{
		get { return IsRightToLeft; }
	}
	public static bool Local_RightToLeftIntegration
	{
		get { return IsRightToLeft; }
	}
	/// <summary>
	/// Returns string.Empty when neither folder holds the file; GetTempFilePath below behaves the
	/// same.
	/// </summary>
	public static string FindThemeFile(string fileName)
	{
		return FindFilePath(fileName);
	}
	public static string GetTempFilePath(string fileName)
	{
		return FindFilePath(fileName);
	}

	#endregion

	#region Delegates

	public delegate void ShowFormHandler(Form form, bool show);

	public delegate void UpdateDataHandler(object sender, UpdateResponseArgs e);

	public delegate void UpdateResultHandler(object sender, UpdateResponseArgs e);

	#endregion

	#region .Ctors

	/// <summary>
	/// The final SetStyleForm call with false comes after all layout and language steps.
	/// </summary>
	public AppSettings()
	{
		InitializeComponent();
		ProcessHelper.Initialize(Path.GetFileNameWithoutExtension(Application.ExecutablePath));
		InitContext();
		PermissionFixer.Run();
		VerifyExecutable();
		MachineKeyProvider.SetStyleForm(this);
		ApplyStyleToControls();
		ApplyLanguageToControls();
		AjustControls();
		InitializeLanguage();
		MachineKeyProvider.SetStyleForm(this, false);
	}

	// The main entry point for the application.
	[STAThread]
	private static void Main()
	{
		// When StartupGuard.CanStart returns false, the process exits without creating the form.
		if (!StartupGuard.CanStart())
			return;
		Application.EnableVisualStyles();
		Application.SetCompatibleTextRenderingDefault(false);

		Application.Run(new AppSettings());
	}

	#endregion

	#region Instance members

	private void MainForm_Load(object sender, EventArgs e)
	{
		MachineKeyProvider.SetStyleForm(this, false);
		this.Icon = AppIcon.GetIcon();
	}

	/// <summary>
	/// Puts the restore button 6 pixels left of the OK button: with OK at X 406 and a width of 70,
	/// restore lands at 330. The overlay is shown before GetUpdateData, so the empty list stays
	/// covered while waiting.
	/// </summary>
	private void MainForm_Shown(object sender, EventArgs e)
	{
		MachineKeyProvider.SetStyleForm(this, false);
		_btnRestore.Location = new Point(_btnOk.Location.X - 6 - _btnRestore.Size.Width,
										 _btnRestore.Location.Y);
		Refresh();
		ToggleOverlay(this, true);
		Updater.GetUpdateData();
		if (!IsStandalone)
		{
			MachineKeyProvider.SetStyleForm(this, true);
			return;
		}

		ShowInTaskbar = false;
	}

	/// <summary>
	/// Cancels and disposes Updater and ignores any error, then forces collection and finalizers
	/// before deleting the file in the startup folder with two different flag sets.
	/// </summary>
	private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
	{
		try
		{
			Updater.Cancel();
			Updater.Dispose();
		}
		catch { }
		GC.Collect();
		GC.WaitForPendingFinalizers();
		FileDeleter.Delete(Application.StartupPath + ResourceStrings.Get(-2132071303), false);
		FileDeleter.Delete(Application.StartupPath + ResourceStrings.Get(-2132071303), false, false);

		Environment.Exit(0);
		Application.Exit();
	}

	/// <summary>
	/// Locks every column width by restoring the current width and cancelling the change.
	/// </summary>
	private void _lv_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
	{
		e.NewWidth = _lv.Columns[e.ColumnIndex].Width;
		e.Cancel = true;
	}

	/// <summary>
	/// Compares the company name FileAttributeHelper reports for the running executable with a
	/// fixed value. On a mismatch it shows a critical dialog, then exits and kills the process, so
	/// the constructor never finishes.
	/// </summary>
	private void VerifyExecutable()
	{
		if (FileAttributeHelper.GetCompanyName(Application.ExecutablePath) != ResourceStrings.Get(-2132072528))
		{
			MessageDialog dlg = new MessageDialog(
				Translator.GetString(ResourceStrings.Get(-2132073682), ResourceStrings.Get(-2132074020)),
				Translator.GetString(ResourceStrings.Get(-2132073682), ResourceStrings.Get(-2132074008)),
				Translator.GetString(ResourceStrings.Get(-2132073682), ResourceStrings.Get(-2132074049)),
				MessageDialog.Buttons.Ok,
				MessageDialog.StateSend.Critical,
				false,
				(Bitmap)ImageHelper.Resize(SystemIcons.Error.ToBitmap(), IconSize / 2, IconSize / 2));
			dlg.ShowDialog();
			Application.Exit();
			Process.GetCurrentProcess().Kill();
		}
	}

	private void ApplyLanguageToControls()
	{
		this.Text = Translator.GetString(ResourceStrings.Get(-2132070978), ResourceStrings.Get(-2132072637));
		topPanel.Text = Translator.GetString(ResourceStrings.Get(-2132070978), ResourceStrings.Get(-2132072624));
		_btnRestore.Text = Translator.GetString(ResourceStrings.Get(-2132073682), ResourceStrings.Get(-2132072595));
		_btnOk.Text = Translator.GetString(ResourceStrings.Get(-2132073682), ResourceStrings.Get(-2132073668));
	}

	/// <summary>
	/// Lays the list panel 10 pixels below the top panel and insets the list view 1 pixel inside
	/// it. The main panel is the list height plus 20: a 219 list gives 239. The client height then
	/// adds the top panel, main panel, button height and twice the gap measured below the restore
	/// button.
	/// </summary>
	private void AjustControls()
	{
		_updateImages.ImageSize = new Size(IconSize / 2, IconSize / 2);
		_pnlList.Location = new Point(10, topPanel.Location.Y + topPanel.Size.Height + 10);
		_pnlList.Size = new Size(ClientSize.Width - 20, _pnlList.Size.Height);
		_lv.Location = new Point(_pnlList.Location.X + 1, _pnlList.Location.Y + 1);
		_lv.Size = new Size(_pnlList.Size.Width - 2, _pnlList.Size.Height - 2);
		_pnlMain.Size = new Size(ClientSize.Width, _pnlList.Size.Height + 20);
		ClientSize = new Size(ClientSize.Width,
			topPanel.Height + _pnlMain.Size.Height + _btnRestore.Size.Height +
			(Location.Y + ClientSize.Height - (_btnRestore.Location.Y + _btnRestore.Size.Height)) * 2);
	}

	/// <summary>
	/// Each colour is applied only when its theme key has a non-empty value; otherwise the designer
	/// colour stays. One key colours all four list borders and also the main panel's bottom edge.
	/// </summary>
	private void ApplyStyleToControls()
	{
		string color = ThemeSettings.GetValue(ResourceStrings.Get(-2132073753));
		if (!string.IsNullOrEmpty(color))
		{
			this.BackColor = ThemeSettings.ToColor(color);
		}

		color = ThemeSettings.GetValue(ResourceStrings.Get(-2132073848));
		if (!string.IsNullOrEmpty(color))
		{
			_btnRestore.ForeColor = ThemeSettings.ToColor(color);
		}

		color = ThemeSettings.GetValue(ResourceStrings.Get(-2132073827));
		if (!string.IsNullOrEmpty(color))
		{
			_pnlMain.BackColor = ThemeSettings.ToColor(color);
		}

		color = ThemeSettings.GetValue(ResourceStrings.Get(-2132073823));
		if (!string.IsNullOrEmpty(color))
		{
			topPanel.BackColor = ThemeSettings.ToColor(color);
		}

		color = ThemeSettings.GetValue(ResourceStrings.Get(-2132073802));
		if (!string.IsNullOrEmpty(color))
		{
			topPanel.SetBottomColor(ThemeSettings.ToColor(color));
		}

		color = ThemeSettings.GetValue(ResourceStrings.Get(-2132073897));
		if (!string.IsNullOrEmpty(color))
		{
			topPanel.ForeColor = ThemeSettings.ToColor(color);
		}

		color = ThemeSettings.GetValue(ResourceStrings.Get(-2132073979));
		if (!string.IsNullOrEmpty(color))
		{
			Color colorStyle = ThemeSettings.ToColor(color);
			_pnlList.SetBottomColor(colorStyle);
			_pnlList.SetTopColor(colorStyle);
			_pnlList.SetRightColor(colorStyle);
			_pnlList.SetLeftColor(colorStyle);
		}

		color = ThemeSettings.GetValue(ResourceStrings.Get(-2132072580));
		if (!string.IsNullOrEmpty(color))
		{
			_lv.BackColor = ThemeSettings.ToColor(color);
		}

		color = ThemeSettings.GetValue(ResourceStrings.Get(-2132072699));
		if (!string.IsNullOrEmpty(color))
		{
			_lv.ForeColor = ThemeSettings.ToColor(color);
		}

		color = ThemeSettings.GetValue(ResourceStrings.Get(-2132073979));
		if (!string.IsNullOrEmpty(color))
		{
			_pnlMain.SetBottomColor(ThemeSettings.ToColor(color));
		}
	}

	private void ButtonRestore_Click(object sender, EventArgs e)
	{
		StartUpdate();
	}

	/// <summary>
	/// Escape also runs this, because the OK button is the CancelButton.
	/// </summary>
	private void _btnOk_Click(object sender, EventArgs e)
	{
		Updater.Cancel();
		Close();
	}

	/// <summary>
	/// If FindFilePath finds no icon, the image list stays empty, so the items' ImageIndex 0 shows
	/// no image.
	/// </summary>
	private void LoadListIcon()
	{
		_updateImages.Images.Clear();
		string ImagenPath = FindFilePath(ResourceStrings.Get(-2132072660));
		if (ImagenPath != string.Empty)
		{
			_updateImages.Images.Add(Image.FromFile(ImagenPath));
		}
	}

	private void InitializeLanguage()
	{
		_lv.Columns[0].Text = Translator.GetString(ResourceStrings.Get(-2132073682), ResourceStrings.Get(-2132072758));
		_lv.Columns[1].Text = Translator.GetString(ResourceStrings.Get(-2132073682), ResourceStrings.Get(-2132072761));
	}

	/// <summary>
	/// Adds one group whose caption depends on whether there is more than one update. Item text
	/// depends on Tipo: one type shows Nombre, another puts Subtitulo into a translated pattern,
	/// and any other type gets blank text. Any exception ends the fill silently and keeps the items
	/// already added.
	/// </summary>
	private void LoadUpdateList()
	{
		try
		{
			ListViewItem item;

			string grupo = string.Empty;
			if (updateFiles.Count > 1)
			{
				grupo = Translator.GetString(ResourceStrings.Get(-2132070978), ResourceStrings.Get(-2132072747));
			}
			else
			{
				grupo = Translator.GetString(ResourceStrings.Get(-2132070978), ResourceStrings.Get(-2132072730));
			}

			ListViewGroup lvGroup = new ListViewGroup(grupo);
			_lv.Groups.Add(lvGroup);

			foreach (UpdateResponseData update in updateFiles)
			{
				string text = string.Empty;
				string tipo = update.Tipo;
				if (tipo == ResourceStrings.Get(-2132070879))
				{
					text = update.Nombre;
				}
				else if (tipo == ResourceStrings.Get(-2132072714))
				{
					text = string.Format(Translator.GetString(ResourceStrings.Get(-2132070978), ResourceStrings.Get(-2132072818)), update.Subtitulo);
				}

				item = new ListViewItem(text);
				item.SubItems.Add(update.Version);

				item.ImageIndex = 0;
				item.IndentCount = 1;
				// The group added above is index 0, since the _bGetUpdateDataDone guard in
				// OnUpdateResponse lets this method run only once.
				item.Group = _lv.Groups[0];
				item.Tag = update;

				_lv.Items.Add(item);
			}
			_lv.SetGroupState(ImageButton.GroupState.Collapsible);
		}
		catch
		{
		}
	}

	/// <summary>
	/// On an error answer it shows a dialog unless standalone, records the time, runs
	/// LaunchInstaller and closes. A non-empty list is shown and the overlay removed. An empty list
	/// closes the form.
	/// </summary>
	public void OnUpdateResponse(object sender, UpdateResponseArgs e)
	{
		if (_bGetUpdateDataDone)
			return;
		_bGetUpdateDataDone = true;

		updateFiles = e.GetUpdateResponses();
		LicenseStore.LicenseEdition edition = (LicenseStore.LicenseEdition)Convert.ToInt32(Updater.LicenseInfo.Tipo);

		if (e.GetMetadata() == UpdateResponseArgs.UpdateMetadata.Error)
		{
			if (!IsStandalone)
			{
				MachineKeyProvider.SetStyleForm(this, false);
				MessageDialog dlg = new MessageDialog(
					Translator.GetString(ResourceStrings.Get(-2132070978), ResourceStrings.Get(-2132072637)),
					Translator.GetString(ResourceStrings.Get(-2132073682), ResourceStrings.Get(-2132074008)),
					Translator.GetString(ResourceStrings.Get(-2132070978), ResourceStrings.Get(-2132072801)),
					MessageDialog.Buttons.Ok,
					MessageDialog.StateSend.Error,
					false,
					null);
				dlg.ShowDialog(this.Parent);
			}

			SettingsStore.Write(ResourceStrings.Get(-2132070978), ResourceStrings.Get(-2132072786), DateTime.Now.ToString());
			LaunchInstaller(edition);

			Close();
			return;
		}

		if (updateFiles.Count > 0)
		{
			LoadListIcon();
			LoadUpdateList();
			ToggleOverlay(this, false);
			// LaunchInstaller clears IsStandalone for every edition except Ilimitada, so it runs
			// before the auto-start check; that check also requires Ilimitada and IsAutoUpdate.
			LaunchInstaller(edition);
			if (IsStandalone && edition == LicenseStore.LicenseEdition.Ilimitada && IsAutoUpdate)
			{
				StartUpdate();
			}
		}
		else
		{
			Close();
		}
	}

	/// <summary>
	/// An exception from showing the overlay or starting the download is answered as a failed
	/// download: the error message, the check time and the close.
	/// </summary>
	private void StartUpdate()
	{
		try
		{
			// Covers the form with the icon at full IconSize and a progress text while
			// DownloadUpdate runs.
			LoadingOverlay.ShowFormOverlay(this,
				(Bitmap)ImageHelper.Resize(AppIcon.GetIcon().ToBitmap(), IconSize, IconSize),
				Translator.GetString(ResourceStrings.Get(-2132070978), ResourceStrings.Get(-2132072769)),
				LoadingOverlay.OverlayMode.Progress);
			Updater.DownloadUpdate();
		}
		catch
		{
			// A new answer reads as an error.
			OnDialogResponse(this, new UpdateResponseArgs());
		}
	}

	/// <summary>
	/// The text and dialog state are chosen by whether the metadata reports an error. The check
	/// time is written and the form closes in both cases, standalone or not.
	/// </summary>
	public void OnDialogResponse(object sender, UpdateResponseArgs e)
	{
		if (_bDownloadDone)
			return;
		_bDownloadDone = true;
		if (!IsStandalone)
		{
			MessageDialog okDlg = new MessageDialog(
				Translator.GetString(ResourceStrings.Get(-2132070978), ResourceStrings.Get(-2132072637)),
				Translator.GetString(ResourceStrings.Get(-2132073682), ResourceStrings.Get(-2132074008)),
				Translator.GetString(ResourceStrings.Get(-2132070978), e.GetMetadata() == UpdateResponseArgs.UpdateMetadata.Error ? ResourceStrings.Get(-2132072865) : ResourceStrings.Get(-2132072882)),
				MessageDialog.Buttons.Ok,
				e.GetMetadata() == UpdateResponseArgs.UpdateMetadata.Error ? MessageDialog.StateSend.Error : MessageDialog.StateSend.Okey,
				false,
				null);
			MachineKeyProvider.SetStyleForm(this, false);
			okDlg.ShowDialog(this);
		}

		SettingsStore.Write(ResourceStrings.Get(-2132070978), ResourceStrings.Get(-2132072786), DateTime.Now.ToString());

		Close();
	}

	/// <summary>
	/// SettingsStore must exist before the theme, auto-update and edition reads and before
	/// ReadCommandLine. ReadCommandLine must set _query before Updater is created.
	/// </summary>
	private void InitContext()
	{
		this.SetStyle(ControlStyles.DoubleBuffer, true);
		Control.CheckForIllegalCrossThreadCalls = false;
		Translator = new Translator();
		SettingsStore = new IniFile(Application.StartupPath + ResourceStrings.Get(-2132072851));
		LegacySettings = new IniFile(Application.StartupPath + ResourceStrings.Get(-2132072847));
		LoadedBitmaps = new List<Bitmap>();
		IconSize = SystemFonts.MessageBoxFont.Height * 2;
		ImageCache = new ImageCache(IconSize);
		_bGetUpdateDataDone = false;
		_bDownloadDone = false;
		if (Translator.IsLoaded())
		{
			IsRightToLeft = true;
		}
		else
		{
			IsRightToLeft = false;
		}

		// An empty theme name selects the default folder; otherwise the theme name is appended to
		// a fixed subfolder prefix.
		string theme = SettingsStore.Read(ResourceStrings.Get(-2132072958), ResourceStrings.Get(-2132072944));
		if (string.IsNullOrEmpty(theme))
		{
			ThemeFolder = Application.StartupPath + ResourceStrings.Get(-2132072916);
		}
		else
		{
			ThemeFolder = Application.StartupPath + ResourceStrings.Get(-2132072910) + theme;
		}

		ThemeSettings = new SettingsStore(ThemeFolder);
		// The comparison is on the lowercased value, so the setting's case does not matter.
		if (SettingsStore.Read(ResourceStrings.Get(-2132070978), ResourceStrings.Get(-2132073023)).ToLower() == ResourceStrings.Get(-2132072983))
		{
			IsAutoUpdate = true;
		}
		else
		{
			IsAutoUpdate = false;
		}

		ProductEdition = ResourceStrings.Get(-2132072989);
		// Reads the whole settings text lowercased and keeps the default edition only if it
		// contains the marker.
		if (!SettingsStore.Read().ToLower().Contains(ResourceStrings.Get(-2132072964)))
		{
			ProductEdition = ResourceStrings.Get(-2132073078);
		}

		ReadCommandLine();
		updateFiles = new List<UpdateResponseData>();
		Updater = new UpdateService(this, _query);
		Telemetry = new Telemetry();
	}

	/// <summary>
	/// args[1] is the first argument after the executable path. A missing argument throws, which
	/// the catch answers by exiting and killing the process, the same as a company-name mismatch.
	/// </summary>
	private void ReadCommandLine()
	{
		try
		{
			IsStandalone = false;
			string[] args = Environment.GetCommandLineArgs();
			if (FileAttributeHelper.GetCompanyName(args[1]) != ResourceStrings.Get(-2132072528))
			{
				Application.Exit();
				Process.GetCurrentProcess().Kill();
			}
			else
			{
				_query = Path.GetFileNameWithoutExtension(args[1]);
				if (_query.ToLower() == ResourceStrings.Get(-2132073085) &&
					SettingsStore.Read(ResourceStrings.Get(-2132070978), ResourceStrings.Get(-2132073048)).ToLower() == ResourceStrings.Get(-2132072983))
				{
					IsStandalone = true;
					if (FilePathResolver.FileExists(Application.StartupPath + ResourceStrings.Get(-2132073031)))
					{
						_query = ResourceStrings.Get(-2132073137);
					}
					else
					{
						string[] names = new string[]
						{
							ResourceStrings.Get(-2132073136),
							ResourceStrings.Get(-2132073119),
							ResourceStrings.Get(-2132073104),
							ResourceStrings.Get(-2132073216),
							ResourceStrings.Get(-2132073200)
						};
						// Rotation: the first name in array order that differs from the stored
						// one, ignoring case, and whose file exists becomes the query and is
						// saved. If none qualifies, the stored name stays.
						string current = SettingsStore.Read(ResourceStrings.Get(-2132070978), ResourceStrings.Get(-2132073183));
						_query = current;
						foreach (string name in names)
						{
							if (name.ToLower() != current.ToLower() &&
								FilePathResolver.FileExists(Application.StartupPath + ResourceStrings.Get(-2132071077) + name + ResourceStrings.Get(-2132071124)))
							{
								_query = name;
								SettingsStore.Write(ResourceStrings.Get(-2132070978), ResourceStrings.Get(-2132073183), name);
								break;
							}
						}
					}
				}
			}
		}
		catch
		{
			Application.Exit();
			Process.GetCurrentProcess().Kill();
		}
	}

	/// <summary>
	/// Prefers the theme folder, then a fixed folder under the startup path. Callers compare the
	/// result with string.Empty.
	/// </summary>
	public static string FindFilePath(string fileName)
	{
		string path = string.Empty;
		if (FilePathResolver.FileExists(ThemeFolder + ResourceStrings.Get(-2132071077) + fileName))
		{
			path = ThemeFolder + ResourceStrings.Get(-2132071077) + fileName;
		}
		else if (FilePathResolver.FileExists(Application.StartupPath + ResourceStrings.Get(-2132073271) + fileName))
		{
			path = Application.StartupPath + ResourceStrings.Get(-2132073271) + fileName;
		}
		return path;
	}

	/// <summary>
	/// From another thread it re-invokes itself on the form's thread with the same arguments and
	/// returns.
	/// </summary>
	private void ToggleOverlay(Form form, bool show)
	{
		if (form.InvokeRequired)
		{
			form.Invoke(new ShowFormHandler(ToggleOverlay), new object[] { form, show });
			return;
		}

		if (show)
		{
			LoadingOverlay.ShowFormOverlay(form,
				(Bitmap)ImageHelper.Resize(AppIcon.GetIcon().ToBitmap(), IconSize, IconSize),
				Translator.GetString(ResourceStrings.Get(-2132070978), ResourceStrings.Get(-2132073264)),
				LoadingOverlay.OverlayMode.Progress);
			return;
		}

		LoadingOverlay.HideFormOverlay(form);
	}

	/// <summary>
	/// For any edition except Ilimitada it clears IsStandalone and writes the same value to the
	/// standalone and auto-update keys, the ones that ReadCommandLine and InitContext compare. It
	/// then starts an executable from the startup folder with fixed arguments.
	/// </summary>
	public static void LaunchInstaller(LicenseStore.LicenseEdition edition)
	{
		if (!string.IsNullOrEmpty(edition.ToString()) && edition != LicenseStore.LicenseEdition.Ilimitada)
		{
			IsStandalone = false;
			SettingsStore.Write(ResourceStrings.Get(-2132070978), ResourceStrings.Get(-2132073048), ResourceStrings.Get(-2132071490));
			SettingsStore.Write(ResourceStrings.Get(-2132070978), ResourceStrings.Get(-2132073023), ResourceStrings.Get(-2132071490));
			new Process
			{
				StartInfo =
				{
					FileName = Application.StartupPath + ResourceStrings.Get(-2132073235),
					Arguments = ResourceStrings.Get(-2132073225)
				}
			}.Start();
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Designer layout. AjustControls and MainForm_Shown replace several of these sizes and
	/// positions. AcceptButton and CancelButton bind Enter to restore and Escape to OK.
	/// </summary>
	private void InitializeComponent()
	{
		components = new Container();
		_btnRestore = new Button();
		_updateImages = new ImageList(components);
		_btnOk = new Button();
		_lv = new ImageButton();
		columnHeader1 = new ColumnHeader();
		columnHeader2 = new ColumnHeader();
		_pnlList = new BorderColorLabel();
		topPanel = new BorderColorLabel();
		_pnlMain = new BorderColorLabel();
		this.SuspendLayout();
		// 
		// _btnRestore
		// 
		_btnRestore.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		_btnRestore.AutoSize = true;
		_btnRestore.DialogResult = DialogResult.OK;
		_btnRestore.FlatStyle = FlatStyle.System;
		_btnRestore.Location = new Point(330, 280);
		_btnRestore.Name = ResourceStrings.Get(-2132074199);
		_btnRestore.Size = new Size(70, 23);
		_btnRestore.TabIndex = 41;
		_btnRestore.Text = ResourceStrings.Get(-2132074182);
		_btnRestore.UseMnemonic = false;
		_btnRestore.UseVisualStyleBackColor = true;
		_btnRestore.Click += new EventHandler(ButtonRestore_Click);
		// 
		// _updateImages
		// 
		_updateImages.ColorDepth = ColorDepth.Depth32Bit;
		_updateImages.ImageSize = new Size(16, 16);
		_updateImages.TransparentColor = Color.Transparent;
		// 
		// _btnOk
		// 
		_btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		_btnOk.AutoSize = true;
		_btnOk.DialogResult = DialogResult.Cancel;
		_btnOk.FlatStyle = FlatStyle.System;
		_btnOk.Location = new Point(406, 280);
		_btnOk.Name = ResourceStrings.Get(-2132074296);
		_btnOk.Size = new Size(70, 23);
		_btnOk.TabIndex = 45;
		_btnOk.Text = ResourceStrings.Get(-2132074278);
		_btnOk.UseMnemonic = false;
		_btnOk.UseVisualStyleBackColor = true;
		_btnOk.Click += new EventHandler(_btnOk_Click);
		// 
		// _lv
		// 
		_lv.BorderStyle = BorderStyle.None;
		_lv.Columns.AddRange(new ColumnHeader[] { columnHeader1, columnHeader2 });
		_lv.FullRowSelect = true;
		_lv.HeaderStyle = ColumnHeaderStyle.Nonclickable;
		_lv.Location = new Point(13, 39);
		_lv.MultiSelect = false;
		_lv.Name = ResourceStrings.Get(-2132073327);
		_lv.RightToLeftLayout = true;
		_lv.ShowItemToolTips = true;
		_lv.Size = new Size(463, 217);
		_lv.SmallImageList = _updateImages;
		_lv.Sorting = SortOrder.Ascending;
		_lv.TabIndex = 42;
		_lv.UseCompatibleStateImageBehavior = false;
		_lv.View = View.Details;
		_lv.ColumnWidthChanging += new ColumnWidthChangingEventHandler(_lv_ColumnWidthChanging);
		// 
		// columnHeader1
		// 
		columnHeader1.Width = 346;
		// 
		// columnHeader2
		// 
		columnHeader2.Width = 90;
		// 
		// _pnlList
		// 
		_pnlList.SetBottomColor(Color.Gainsboro);
		_pnlList.SetTopColor(Color.Gainsboro);
		_pnlList.SetRightColor(Color.Gainsboro);
		_pnlList.SetLeftColor(Color.Gainsboro);
		_pnlList.Location = new Point(12, 38);
		_pnlList.Name = ResourceStrings.Get(-2132073297);
		_pnlList.Size = new Size(465, 219);
		_pnlList.TabIndex = 43;
		// 
		// topPanel
		// 
		topPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		topPanel.BackColor = Color.SlateGray;
		topPanel.SetBottomColor(Color.Transparent);
		topPanel.SetTopColor(Color.Transparent);
		topPanel.SetRightColor(Color.Transparent);
		topPanel.SetLeftColor(Color.Transparent);
		topPanel.ForeColor = Color.White;
		topPanel.ImageAlign = ContentAlignment.MiddleLeft;
		topPanel.Location = new Point(0, 0);
		topPanel.Name = ResourceStrings.Get(-2132072496);
		topPanel.Padding = new Padding(10, 0, 10, 0);
		topPanel.Size = new Size(489, 28);
		topPanel.TabIndex = 1;
		topPanel.Text = ResourceStrings.Get(-2132072465);
		topPanel.TextAlign = ContentAlignment.MiddleLeft;
		topPanel.UseMnemonic = false;
		// 
		// _pnlMain
		// 
		_pnlMain.BackColor = Color.White;
		_pnlMain.SetBottomColor(Color.Transparent);
		_pnlMain.SetTopColor(Color.Transparent);
		_pnlMain.SetRightColor(Color.Transparent);
		_pnlMain.SetLeftColor(Color.Transparent);
		_pnlMain.Location = new Point(0, 28);
		_pnlMain.Name = ResourceStrings.Get(-2132072563);
		_pnlMain.Size = new Size(489, 240);
		_pnlMain.TabIndex = 39;
		// 
		// AppSettings
		// 
		AcceptButton = _btnRestore;
		this.AutoScaleDimensions = new SizeF(6f, 13f);
		this.AutoScaleMode = AutoScaleMode.Font;
		AutoSizeMode = AutoSizeMode.GrowAndShrink;
		this.BackColor = SystemColors.Control;
		CancelButton = _btnOk;
		ClientSize = new Size(489, 315);
		this.Controls.Add(_btnOk);
		this.Controls.Add(_lv);
		this.Controls.Add(_pnlList);
		this.Controls.Add(_btnRestore);
		this.Controls.Add(topPanel);
		this.Controls.Add(_pnlMain);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		this.Name = ResourceStrings.Get(-2132073294);
		RightToLeftLayout = true;
		StartPosition = FormStartPosition.CenterScreen;
		this.Text = ResourceStrings.Get(-2132070978);
		FormClosing += new FormClosingEventHandler(MainForm_FormClosing);
		Load += new EventHandler(MainForm_Load);
		Shown += new EventHandler(MainForm_Shown);
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	#endregion
}
