/*
 * Base window for the program's forms: it builds a title bar and two toolbars, holds process-wide
 * static state (INI files, settings store, icon cache, toolbar renderer, two task factories
 * sharing one shutdown token), and wires each toolbar button to start a file beside the executable
 * or an address read from ConfigFile. InitializeBaseForm must run before ApplyWindowStyle, because
 * the latter assigns ToolbarRenderer and fills buttons from IconCache. ShowAndCheckUpdates then
 * brings the window forward and starts PostLoadWork on a worker thread. PostLoadWork may show a
 * warning, validates the license and, when it is not Licensed or Extended, opens a help address no
 * more than once per 24 hours.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Drawing;
using System.Windows.Forms;

public class AppState : System.Windows.Forms.Form
{
	/// <summary>
	/// Supplies the visible texts through GetText(section, key).
	/// </summary>
	public static EnvironmentInfo EnvInfo;
	/// <summary>
	/// Read-only here: the source of the addresses the web buttons, the help page and the About
	/// page open.
	/// </summary>
	public static IniFile ConfigFile;
	/// <summary>
	/// Read and written here: holds the warning flags and the time the help address was last
	/// opened.
	/// </summary>
	public static IniFile LangFile;
	/// <summary>
	/// Source of the four optional colors applied in ApplyColors.
	/// </summary>
	public static SettingsStore Config;
	public static NoBorderToolStripRenderer ToolbarRenderer;
	/// <summary>
	/// Null until PostLoadWork stores the result of LicenseManager.Validate.
	/// </summary>
	public static LicenseManager.LicenseState? CurrentLicenseState;
	public static IconCache IconCache;
	public FileSystemWatcher settingsWatcher;
	/// <summary>
	/// Searched before the folder under Application.StartupPath when FindImagePath resolves button
	/// images.
	/// </summary>
	public static string ThemePath;
	public static bool ReverseIcons;
	/// <summary>
	/// Replaced in InitializeBaseForm by a value derived from the title bar height.
	/// </summary>
	public static int StandardIconSize = 32;
	/// <summary>
	/// Read only when CreateTaskFactories runs, so a later change does not resize the existing
	/// UpdateScheduler.
	/// </summary>
	public static int ConcurrencyLimit = 10;
	public static int LaunchAttempts;
	/// <summary>
	/// Substituted for {0} in the help address format that PostLoadWork opens.
	/// </summary>
	public static string HelpFile;

	public static LimitedConcurrencyScheduler UpdateScheduler;
	public static TaskFactory UpdateTaskFactory;

	public static LimitedConcurrencyScheduler BackgroundScheduler;
	public static TaskFactory BackgroundTaskFactory;

	/// <summary>
	/// Every task from both factories defaults to ShutdownToken, so cancelling this source stops
	/// queued tasks that have not started yet.
	/// </summary>
	public static CancellationTokenSource ShutdownSource;
	public static CancellationToken ShutdownToken;

	// The names the program's other classes use: the texts, the settings INI and the factory that
	// runs the tabs' rescans one at a time.
	public static EnvironmentInfo Language { get { return EnvInfo; } }
	public static IniFile Settings { get { return LangFile; } }
	public static System.Threading.Tasks.TaskFactory TaskFactory { get { return BackgroundTaskFactory; } }
	public int ContentTop;
	public int _botLeftUpDownButtonY;

	/// <summary>
	/// Resolved once, when the type is first used.
	/// </summary>
	public static string DefaultLabel = StringLookup.Get(2001213359);
	public static readonly int DefaultSize = 48;

	public AppState() : base()
	{

		//This call is required by the designer.
		InitializeComponent();

		//Add any initialization after the InitializeComponent() call.
		WindowHelper.RegisterApplication(System.IO.Path.GetFileNameWithoutExtension(Application.ExecutablePath));
		// PostLoadWork touches controls from a worker thread; this switch stops WinForms from
		// throwing on that.
		Control.CheckForIllegalCrossThreadCalls = false;

		SetStyle(ControlStyles.DoubleBuffer, true);

		StartupHelper.Initialize();
	}

	/// <summary>
	/// Calling this again replaces both factories and the token, and tasks queued earlier keep the
	/// old token.
	/// </summary>
	public void CreateTaskFactories()
	{
		ShutdownSource = new CancellationTokenSource();
		ShutdownToken = ShutdownSource.Token;
		// The update scheduler is sized by ConcurrencyLimit, the background one by 1.
		UpdateScheduler = new LimitedConcurrencyScheduler(ConcurrencyLimit);
		UpdateTaskFactory = new TaskFactory(ShutdownToken, TaskCreationOptions.LongRunning, TaskContinuationOptions.LongRunning, UpdateScheduler);
		BackgroundScheduler = new LimitedConcurrencyScheduler(1);
		BackgroundTaskFactory = new TaskFactory(ShutdownToken, TaskCreationOptions.LongRunning, TaskContinuationOptions.LongRunning, BackgroundScheduler);
	}
	public void ApplyWindowStyle()
	{
		// Runs first, so a failed check ends the process before any theming or image loading.
		VerifyInstallation();
		WindowHelper.ApplyTheme(this, false);

		// ToolbarRenderer is null here unless InitializeBaseForm has already run.
		CompanionToolStrip.Renderer = ToolbarRenderer;
		TitleBarToolStrip.Renderer = ToolbarRenderer;
		ApplyToolTips();
		ApplyColors();
		LoadButtonImages();
	}
	public void ShowAndCheckUpdates()
	{
		// Raising and dropping TopMost brings the window in front of others without leaving it
		// always on top.
		TopMost = true;
		WindowHelper.ForceForeground(this.Handle);
		TopMost = false;
		this.Refresh();
		WindowHelper.ApplyTheme(this, true);
		// IsBackground lets the process exit while this thread is still waiting on a dialog or a
		// process start.
		new System.Threading.Thread(PostLoadWork) { Priority = ThreadPriority.Highest, IsBackground = true }.Start();
	}
	protected virtual void PostLoadWork()
	{
		// Reads one flag; only when it is empty or equals the compared value is a second flag
		// read, and the warning dialog appears only if that one matches too.
		string value = LangFile.Read(StringLookup.Get(2001213361), StringLookup.Get(2001213315));
		if (string.IsNullOrEmpty(value) || value.ToLower() == StringLookup.Get(2001213284))
		{
			value = LangFile.Read(StringLookup.Get(2001213361), StringLookup.Get(2001213290));
			if (value.ToLower() == StringLookup.Get(2001213284))
			{
				MessageDialog dialog = new MessageDialog(EnvInfo.GetText(StringLookup.Get(2001212003), StringLookup.Get(2001211526)), EnvInfo.GetText(StringLookup.Get(2001212003), StringLookup.Get(2001213251)), EnvInfo.GetText(StringLookup.Get(2001213266), StringLookup.Get(2001213223)), MessageDialog.DialogButtons.Ok, MessageDialog.DialogIcon.Warning, false, (System.Drawing.Bitmap)ImageHelper.Resize(SystemIcons.Exclamation.ToBitmap(), StandardIconSize / 2, StandardIconSize / 2));
				dialog.ShowDialog();
			}
		}

		CurrentLicenseState = LicenseManager.Validate().State;
		// The hook runs on this worker thread once CurrentLicenseState is set, before any help
		// address is opened.
		OnLicenseChecked();
		if (CurrentLicenseState != LicenseManager.LicenseState.Licensed && CurrentLicenseState != LicenseManager.LicenseState.Extended)
		{
			if (CurrentLicenseState == LicenseManager.LicenseState.Expired)
			{
				// For an expired license this starts the companion program through OnLaunchClick.
				LaunchButton.PerformClick();
			}

			// write stays true unless the stored time parses and now lies within the 24 hours
			// after it. Stored 10:00 on day one: at 09:00 on day two nothing opens, and at 11:00
			// it opens again. A stored time in the future or an unparseable one leaves write true.
			bool write = true;
			string date = LangFile.Read(StringLookup.Get(2001213361), StringLookup.Get(2001213238));
			if (!string.IsNullOrEmpty(date))
			{
				try
				{
					if (DateTime.Now < System.Convert.ToDateTime(date).AddDays(1) && System.Convert.ToDateTime(date) < DateTime.Now)
					{
						write = false;
					}
				}
				catch
				{
				}
			}

			if (write)
			{
				bool done = true;
				try
				{
					// The address is first started directly; if that throws, it is passed as the
					// argument to another program.
					Process.Start(String.Format(ConfigFile.Read(StringLookup.Get(2001213196), StringLookup.Get(2001213201)), HelpFile));
				}
				catch
				{
					try
					{
						Process.Start(StringLookup.Get(2001214488), String.Format(ConfigFile.Read(StringLookup.Get(2001213196), StringLookup.Get(2001213201)), HelpFile));
					}
					catch
					{
						done = false;
					}
				}
				// The time is stored only after a start succeeds, so a failed attempt is retried
				// on the next run.
				if (done)
				{
					// DateTime.ToString and Convert.ToDateTime above both use the current culture.
					LangFile.Write(StringLookup.Get(2001213361), StringLookup.Get(2001213238), DateTime.Now.ToString());
				}
			}
		}
	}
	private void OnFolderClick(object sender, EventArgs e)
	{
		try
		{
			// The argument ends with the executable's base name; any failure is ignored.
			Process.Start(Application.StartupPath + StringLookup.Get(2001213167), StringLookup.Get(2001214762) + Path.GetFileNameWithoutExtension(Application.ExecutablePath));
		}
		catch
		{
		}
	}
	private void OnDocsClick(object sender, EventArgs e)
	{
		try
		{
			Process.Start(Application.StartupPath + StringLookup.Get(2001213178));
		}
		catch
		{
		}
	}
	private void OnLaunchClick(object sender, EventArgs e)
	{
		try
		{
			// The executable path is wrapped in the same string on both sides.
			System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo()
			{
				FileName = Application.StartupPath + StringLookup.Get(2001213129),
				Arguments = StringLookup.Get(2001213092) + Application.ExecutablePath + StringLookup.Get(2001213092)
			});
		}
		catch
		{
		}
	}
	private void OnConfigClick(object sender, EventArgs e)
	{
		try
		{
			Process.Start(Application.StartupPath + StringLookup.Get(2001213100));
		}
		catch
		{
		}
	}
	private void OnHomepageClick(object sender, EventArgs e)
	{
		try
		{
			// Same two-step start as the website and support buttons: direct first, then through a
			// helper program.
			Process.Start(ConfigFile.Read(StringLookup.Get(2001213196), StringLookup.Get(2001213114)));
		}
		catch
		{
			try
			{
				Process.Start(StringLookup.Get(2001214488), ConfigFile.Read(StringLookup.Get(2001213196), StringLookup.Get(2001213114)));
			}
			catch
			{
			}
		}
	}
	private void OnWebsiteClick(object sender, EventArgs e)
	{
		try
		{
			Process.Start(ConfigFile.Read(StringLookup.Get(2001213196), StringLookup.Get(2001213056)));
		}
		catch
		{
			try
			{
				Process.Start(StringLookup.Get(2001214488), ConfigFile.Read(StringLookup.Get(2001213196), StringLookup.Get(2001213056)));
			}
			catch
			{
			}
		}
	}
	private void OnSupportClick(object sender, EventArgs e)
	{
		try
		{
			Process.Start(ConfigFile.Read(StringLookup.Get(2001213196), StringLookup.Get(2001213075)));
		}
		catch
		{
			try
			{
				Process.Start(StringLookup.Get(2001214488), ConfigFile.Read(StringLookup.Get(2001213196), StringLookup.Get(2001213075)));
			}
			catch
			{
			}
		}
	}
	private void OnAboutClick(object sender, EventArgs e)
	{
		// Built before the registry lookup and shown only when no install path is found or the
		// lookup throws.
		MessageDialog dialog = new MessageDialog(EnvInfo.GetText(StringLookup.Get(2001212003), StringLookup.Get(2001211526)), EnvInfo.GetText(StringLookup.Get(2001212003), StringLookup.Get(2001213251)), EnvInfo.GetText(StringLookup.Get(2001212003), StringLookup.Get(2001213026)), MessageDialog.DialogButtons.Ok, MessageDialog.DialogIcon.Information, false, ImageHelper.Resize(SystemIcons.Exclamation.ToBitmap(), StandardIconSize / 2, StandardIconSize / 2));
		RegistryReader registry = new RegistryReader();
		try
		{
			object installValue = null;
			string installPath = string.Empty;
			try
			{
				// The lookup order is current user 32-bit view, then 64-bit view on a 64-bit OS,
				// then local machine in the same order; the first non-null value wins.
				installValue = registry.GetValue(RegistryReader.RegistryHive.HKEY_CURRENT_USER, StringLookup.Get(2001213045), string.Empty, RegistryReader.RegistryViewKind.Wow64Key32);
				if (installValue == null && System.Environment.Is64BitOperatingSystem)
				{
					installValue = registry.GetValue(RegistryReader.RegistryHive.HKEY_CURRENT_USER, StringLookup.Get(2001213045), string.Empty, RegistryReader.RegistryViewKind.Wow64Key64);
				}
				if (installValue == null)
				{
					installValue = registry.GetValue(RegistryReader.RegistryHive.HKEY_LOCAL_MACHINE, StringLookup.Get(2001213045), string.Empty, RegistryReader.RegistryViewKind.Wow64Key32);
				}
				if (installValue == null && System.Environment.Is64BitOperatingSystem)
				{
					installValue = registry.GetValue(RegistryReader.RegistryHive.HKEY_LOCAL_MACHINE, StringLookup.Get(2001213045), string.Empty, RegistryReader.RegistryViewKind.Wow64Key64);
				}

				// Convert.ToString of null gives an empty string, so nothing found leads to the
				// dialog.
				installPath = System.Convert.ToString(installValue);
			}
			catch
			{
			}
			if (!string.IsNullOrEmpty(installPath))
			{
				string suffix = string.Empty;
				if (System.Environment.Is64BitOperatingSystem)
				{
					suffix = StringLookup.Get(2001213001);
				}
				// The address joins a ConfigFile value with Application.ProductVersion, plus an
				// extra suffix on a 64-bit OS.
				Process.Start(StringLookup.Get(2001212966) + ConfigFile.Read(StringLookup.Get(2001213196), StringLookup.Get(2001212968)) + StringLookup.Get(2001212988) + Application.ProductVersion + suffix);
			}
			else
			{
				dialog.ShowDialog();
			}
		}
		catch
		{
			dialog.ShowDialog();
		}


		try
		{
			// Runs whether or not the dialog was shown.
			dialog.Dispose();
			dialog = null;
			registry = null;
			System.GC.WaitForPendingFinalizers();
			System.GC.Collect();
		}
		catch
		{
		}
	}
	/// <summary>
	/// Fails when the executable's base name differs from the fixed name or a required companion
	/// file is missing.
	/// </summary>
	private void VerifyInstallation()
	{
		//Block impostor exes
		if (PathHelper.GetBaseName(Application.ExecutablePath) != StringLookup.Get(2001212954) || !RequiredFilesExist())
		{
			MessageDialog dialog = new MessageDialog(EnvInfo.GetText(StringLookup.Get(2001212003), StringLookup.Get(2001212905)), EnvInfo.GetText(StringLookup.Get(2001212003), StringLookup.Get(2001213251)), EnvInfo.GetText(StringLookup.Get(2001212003), StringLookup.Get(2001211544)), MessageDialog.DialogButtons.Ok, MessageDialog.DialogIcon.Error, false, (System.Drawing.Bitmap)ImageHelper.Resize(SystemIcons.Error.ToBitmap(), StandardIconSize / 2, StandardIconSize / 2));
			dialog.ShowDialog();

			// Kill follows Close so the process ends even if other threads would keep it alive.
			Close();
			Process.GetCurrentProcess().Kill();
		}
	}
	private bool RequiredFilesExist()
	{

		// Four of the five files are the ones the Config, Folder, Docs and Launch buttons start
		// and take icons from; the check stops at the first missing file.
		if (!FileLocator.FileExists(Application.StartupPath + StringLookup.Get(2001213100)) || !FileLocator.FileExists(Application.StartupPath + StringLookup.Get(2001213167)) || !FileLocator.FileExists(Application.StartupPath + StringLookup.Get(2001213178)) || !FileLocator.FileExists(Application.StartupPath + StringLookup.Get(2001213129)) || !FileLocator.FileExists(Application.StartupPath + StringLookup.Get(2001212925)))
		{
			return false;
		}

		return true;
	}
	/// <summary>
	/// Returns the full path under ThemePath if the file exists there, else under the folder beside
	/// the executable, else an empty string.
	/// </summary>
	public static string FindImagePath(string fileName)
	{
		string result = string.Empty;
		if (FileLocator.FileExists(ThemePath + StringLookup.Get(2001214832) + fileName))
		{
			result = ThemePath + StringLookup.Get(2001214832) + fileName;
		}
		else if (FileLocator.FileExists(Application.StartupPath + StringLookup.Get(2001212883) + fileName))
		{
			result = Application.StartupPath + StringLookup.Get(2001212883) + fileName;
		}
		return result;
	}
	private void ApplyToolTips()
	{
		// The window text comes from the executable's file title.
		Text = PathHelper.GetFileTitle(Application.ExecutablePath);
		ConfigButton.ToolTipText = EnvInfo.GetText(StringLookup.Get(2001212842), StringLookup.Get(2001212862));
		HomepageButton.ToolTipText = EnvInfo.GetText(StringLookup.Get(2001212003), StringLookup.Get(2001212803));
		WebsiteButton.ToolTipText = EnvInfo.GetText(StringLookup.Get(2001212003), StringLookup.Get(2001212809));
		AboutButton.ToolTipText = EnvInfo.GetText(StringLookup.Get(2001212003), StringLookup.Get(2001212826));
		SupportButton.ToolTipText = EnvInfo.GetText(StringLookup.Get(2001212003), StringLookup.Get(2001212782));
		LaunchButton.ToolTipText = EnvInfo.GetText(StringLookup.Get(2001212351), StringLookup.Get(2001212862));
		FolderButton.ToolTipText = EnvInfo.GetText(StringLookup.Get(2001213266), StringLookup.Get(2001212862));
		DocsButton.ToolTipText = EnvInfo.GetText(StringLookup.Get(2001212785), StringLookup.Get(2001212862));
	}
	private void LoadButtonImages()
	{
		// One failing image, for example an empty path from FindImagePath, skips every button
		// after it. Those buttons keep no image.
		try
		{
			ConfigButton.Image = IconCache.GetIcon(Application.StartupPath + StringLookup.Get(2001213100)).ToBitmap();
			HomepageButton.Image = System.Drawing.Image.FromFile(FindImagePath(StringLookup.Get(2001212738)));
			AboutButton.Image = System.Drawing.Image.FromFile(FindImagePath(StringLookup.Get(2001212766)));
			WebsiteButton.Image = System.Drawing.Image.FromFile(FindImagePath(StringLookup.Get(2001212715)));
			SupportButton.Image = System.Drawing.Image.FromFile(FindImagePath(StringLookup.Get(2001212677)));
			FolderButton.Image = IconCache.GetIcon(Application.StartupPath + StringLookup.Get(2001213167)).ToBitmap();
			DocsButton.Image = IconCache.GetIcon(Application.StartupPath + StringLookup.Get(2001213178)).ToBitmap();
			LaunchButton.Image = IconCache.GetIcon(Application.StartupPath + StringLookup.Get(2001213129)).ToBitmap();
		}
		catch
		{
		}
	}
	private void ApplyColors()
	{
		// Each of the four colors is applied only when its setting is non-empty, so missing
		// settings keep the designer colors.
		string value = Config.ReadValue(StringLookup.Get(2001214536));
		if (!string.IsNullOrEmpty(value))
		{
			System.Drawing.Color backColor = Config.ParseColor(value);
			this.BackColor = backColor;
			// CompanionToolStrip takes the form color so it blends into the body.
			CompanionToolStrip.BackColor = backColor;
		}
		value = Config.ReadValue(StringLookup.Get(2001211840));
		if (!string.IsNullOrEmpty(value))
		{
			System.Drawing.Color barColor = Config.ParseColor(value);
			TitleBar.BackColor = barColor;
			// TitleBarToolStrip sits over the title bar, so it shares the bar color.
			TitleBarToolStrip.BackColor = barColor;
		}
		value = Config.ReadValue(StringLookup.Get(2001211834));
		if (!string.IsNullOrEmpty(value))
		{
			TitleBar.ForeColor = Config.ParseColor(value);
		}
		value = Config.ReadValue(StringLookup.Get(2001211869));
		if (!string.IsNullOrEmpty(value))
		{
			TitleBar.BottomBorderColor(Config.ParseColor(value));
		}
	}
	protected void InitializeBaseForm()
	{
		// The INI files, the localizer, the theme folder and the help code are the program's
		// globals, loaded before the window is built (MainForm.LoadGlobals).
		CreateTaskFactories();

		// The icon size is the title height minus a quarter of it. For example, 43 -
		// Convert.ToInt32(10.75) = 43 - 11 = 32, so StandardIconSize is 32 and the toolbars scale images
		// to 28.
		int size = TitleBar.Size.Height - System.Convert.ToInt32(TitleBar.Size.Height * 0.25);

		// Toolbar images are 4 pixels smaller than the icon size.
		TitleBarToolStrip.ImageScalingSize = new System.Drawing.Size(size - 4, size - 4);
		CompanionToolStrip.ImageScalingSize = new System.Drawing.Size(size - 4, size - 4);
		// StandardIconSize must be set before IconCache is built and before any dialog uses StandardIconSize / 2.
		StandardIconSize = size;
		IconCache = new IconCache(StandardIconSize);
		// Cleared so nothing reads an earlier state before PostLoadWork validates again.
		CurrentLicenseState = null;

		ToolbarRenderer = new NoBorderToolStripRenderer();

		// Only Changed is handled, and the base handler does nothing. Derived forms override
		// OnFileSystemChanged to react.
		settingsWatcher = new System.IO.FileSystemWatcher();
		// Watches only the startup folder itself, not its subfolders, for files that match the
		// filter.
		settingsWatcher.Path = Application.StartupPath;
		settingsWatcher.NotifyFilter = System.IO.NotifyFilters.FileName | System.IO.NotifyFilters.LastWrite;
		settingsWatcher.Filter = StringLookup.Get(2001212567);
		// FileSystemWatcher raises Changed on a thread-pool thread, not the UI thread.
		settingsWatcher.Changed += OnFileSystemChanged;
		settingsWatcher.EnableRaisingEvents = true;
	}
	protected virtual void OnFileSystemChanged(object sender, FileSystemEventArgs e)
	{
	}
	/// <summary>
	/// Called from PostLoadWork on its worker thread.
	/// </summary>
	protected virtual void OnLicenseChecked()
	{
	}
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		if (disposing && settingsWatcher != null)
		{
			// Disposing the watcher ends file events once the form is gone.
			settingsWatcher.Dispose();
		}
		base.Dispose(disposing);
	}
	/// <summary>
	/// Holds LaunchButton, FolderButton and DocsButton, placed below the title bar.
	/// </summary>
	internal TooltipToolStrip CompanionToolStrip;
	internal System.Windows.Forms.ToolStripButton LaunchButton;
	internal System.Windows.Forms.ToolStripButton FolderButton;
	internal System.Windows.Forms.ToolStripButton DocsButton;
	internal System.Windows.Forms.ToolStripButton WebsiteButton;
	internal System.Windows.Forms.ToolStripButton HomepageButton;
	internal System.Windows.Forms.ToolStripButton SupportButton;
	internal System.Windows.Forms.ToolStripButton AboutButton;
	internal System.Windows.Forms.ToolStripButton ConfigButton;
	/// <summary>
	/// Holds the Website, Homepage, Support, About and Config buttons, placed over the title bar's
	/// right end.
	/// </summary>
	internal TooltipToolStrip TitleBarToolStrip;
	/// <summary>
	/// Its height sets StandardIconSize and the toolbar image size in InitializeBaseForm.
	/// </summary>
	internal BorderedLabel TitleBar;

	//Required by the Windows Form Designer
	private System.ComponentModel.IContainer components;

	//NOTE: The following procedure is required by the Windows Form Designer
	//It can be modified using the Windows Form Designer.  
	//Do not modify it using the code editor.
	private void InitializeComponent()
	{
		this.TitleBarToolStrip = new TooltipToolStrip();
		this.WebsiteButton = new System.Windows.Forms.ToolStripButton();
		this.HomepageButton = new System.Windows.Forms.ToolStripButton();
		this.SupportButton = new System.Windows.Forms.ToolStripButton();
		this.AboutButton = new System.Windows.Forms.ToolStripButton();
		this.ConfigButton = new System.Windows.Forms.ToolStripButton();
		this.CompanionToolStrip = new TooltipToolStrip();
		this.LaunchButton = new System.Windows.Forms.ToolStripButton();
		this.FolderButton = new System.Windows.Forms.ToolStripButton();
		this.DocsButton = new System.Windows.Forms.ToolStripButton();
		this.TitleBar = new BorderedLabel();
		this.TitleBarToolStrip.SuspendLayout();
		this.CompanionToolStrip.SuspendLayout();
		this.SuspendLayout();
		//
		//TitleBarToolStrip
		//
		this.TitleBarToolStrip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.TitleBarToolStrip.BackColor = System.Drawing.Color.SlateGray;
		this.TitleBarToolStrip.Dock = System.Windows.Forms.DockStyle.None;
		this.TitleBarToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
		this.TitleBarToolStrip.ImageScalingSize = new System.Drawing.Size(28, 28);
		this.TitleBarToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.WebsiteButton, this.HomepageButton, this.SupportButton, this.AboutButton, this.ConfigButton });
		this.TitleBarToolStrip.Location = new System.Drawing.Point(455, 10);
		this.TitleBarToolStrip.Name = StringLookup.Get(2001212514);
		this.TitleBarToolStrip.Padding = new System.Windows.Forms.Padding(0);
		this.TitleBarToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
		this.TitleBarToolStrip.ShowItemToolTips = false;
		this.TitleBarToolStrip.Size = new System.Drawing.Size(117, 25);
		this.TitleBarToolStrip.TabIndex = 41;
		//
		//WebsiteButton
		//
		this.WebsiteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.WebsiteButton.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.WebsiteButton.Name = StringLookup.Get(2001212529);
		this.WebsiteButton.RightToLeftAutoMirrorImage = true;
		this.WebsiteButton.Size = new System.Drawing.Size(23, 22);
		this.WebsiteButton.Click += new System.EventHandler(this.OnWebsiteClick);
		//
		//HomepageButton
		//
		this.HomepageButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.HomepageButton.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.HomepageButton.Name = StringLookup.Get(2001212495);
		this.HomepageButton.RightToLeftAutoMirrorImage = true;
		this.HomepageButton.Size = new System.Drawing.Size(23, 22);
		this.HomepageButton.Text = StringLookup.Get(2001212495);
		this.HomepageButton.Click += new System.EventHandler(this.OnHomepageClick);
		//
		//SupportButton
		//
		this.SupportButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.SupportButton.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.SupportButton.Name = StringLookup.Get(2001212496);
		this.SupportButton.RightToLeftAutoMirrorImage = true;
		this.SupportButton.Size = new System.Drawing.Size(23, 22);
		this.SupportButton.Text = StringLookup.Get(2001212496);
		this.SupportButton.Click += new System.EventHandler(this.OnSupportClick);
		//
		//AboutButton
		//
		this.AboutButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.AboutButton.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.AboutButton.Name = StringLookup.Get(2001212462);
		this.AboutButton.RightToLeftAutoMirrorImage = true;
		this.AboutButton.Size = new System.Drawing.Size(23, 22);
		this.AboutButton.Text = StringLookup.Get(2001212462);
		this.AboutButton.Click += new System.EventHandler(this.OnAboutClick);
		//
		//ConfigButton
		//
		this.ConfigButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.ConfigButton.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.ConfigButton.Name = StringLookup.Get(2001212465);
		this.ConfigButton.RightToLeftAutoMirrorImage = true;
		this.ConfigButton.Size = new System.Drawing.Size(23, 22);
		this.ConfigButton.Text = StringLookup.Get(2001212465);
		this.ConfigButton.Click += new System.EventHandler(this.OnConfigClick);
		//
		//CompanionToolStrip
		//
		this.CompanionToolStrip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.CompanionToolStrip.BackColor = System.Drawing.SystemColors.Control;
		this.CompanionToolStrip.Dock = System.Windows.Forms.DockStyle.None;
		this.CompanionToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
		this.CompanionToolStrip.ImageScalingSize = new System.Drawing.Size(28, 28);
		this.CompanionToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.LaunchButton, this.FolderButton, this.DocsButton });
		this.CompanionToolStrip.Location = new System.Drawing.Point(501, 52);
		this.CompanionToolStrip.Name = StringLookup.Get(2001212416);
		this.CompanionToolStrip.Padding = new System.Windows.Forms.Padding(0, 1, 0, 1);
		this.CompanionToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
		this.CompanionToolStrip.ShowItemToolTips = false;
		this.CompanionToolStrip.Size = new System.Drawing.Size(71, 25);
		this.CompanionToolStrip.TabIndex = 40;
		//
		//LaunchButton
		//
		this.LaunchButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.LaunchButton.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.LaunchButton.Name = StringLookup.Get(2001212445);
		this.LaunchButton.RightToLeftAutoMirrorImage = true;
		this.LaunchButton.Size = new System.Drawing.Size(23, 20);
		this.LaunchButton.Text = StringLookup.Get(2001212445);
		this.LaunchButton.Click += new System.EventHandler(this.OnLaunchClick);
		//
		//FolderButton
		//
		this.FolderButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.FolderButton.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.FolderButton.Name = StringLookup.Get(2001210349);
		this.FolderButton.RightToLeftAutoMirrorImage = true;
		this.FolderButton.Size = new System.Drawing.Size(23, 20);
		this.FolderButton.Text = StringLookup.Get(2001210349);
		this.FolderButton.Click += new System.EventHandler(this.OnFolderClick);
		//
		//DocsButton
		//
		this.DocsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.DocsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.DocsButton.Name = StringLookup.Get(2001210365);
		this.DocsButton.RightToLeftAutoMirrorImage = true;
		this.DocsButton.Size = new System.Drawing.Size(23, 20);
		this.DocsButton.Text = StringLookup.Get(2001210365);
		this.DocsButton.Click += new System.EventHandler(this.OnDocsClick);
		//
		//TitleBar
		//
		this.TitleBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
		this.TitleBar.BackColor = System.Drawing.Color.SlateGray;
		this.TitleBar.BottomBorderColor(System.Drawing.Color.Transparent);
		this.TitleBar.TopBorderColor(System.Drawing.Color.Transparent);
		this.TitleBar.RightBorderColor(System.Drawing.Color.Transparent);
		this.TitleBar.LeftBorderColor(System.Drawing.Color.Transparent);
		this.TitleBar.Font = new System.Drawing.Font(StringLookup.Get(2001210317), 16.0f);
		this.TitleBar.ForeColor = System.Drawing.Color.White;
		this.TitleBar.ImeMode = System.Windows.Forms.ImeMode.NoControl;
		this.TitleBar.Location = new System.Drawing.Point(0, 0);
		this.TitleBar.Name = StringLookup.Get(2001211628);
		this.TitleBar.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
		this.TitleBar.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.TitleBar.Size = new System.Drawing.Size(585, 43);
		this.TitleBar.TabIndex = 5;
		this.TitleBar.Tag = StringLookup.Get(2001211452);
		this.TitleBar.Text = StringLookup.Get(2001210332);
		this.TitleBar.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.TitleBar.UseMnemonic = false;
		//
		//AppState
		//
		this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
		this.ClientSize = new System.Drawing.Size(584, 362);
		this.Controls.Add(this.TitleBarToolStrip);
		this.Controls.Add(this.CompanionToolStrip);
		this.Controls.Add(this.TitleBar);
		this.MinimumSize = new System.Drawing.Size(550, 350);
		this.Name = StringLookup.Get(2001210292);
		this.RightToLeftLayout = true;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = StringLookup.Get(2001210245);
		this.TitleBarToolStrip.ResumeLayout(false);
		this.TitleBarToolStrip.PerformLayout();
		this.CompanionToolStrip.ResumeLayout(false);
		this.CompanionToolStrip.PerformLayout();
		this.ResumeLayout(false);
		this.PerformLayout();

	}
}
