/*
 * Loads configuration from ini-style stores beside the executable, sizes and themes two tool
 * strips and a title label, and wires their buttons to start companion executables, open
 * configured links or show dialogs. The constructor builds the controls, and InitiateVars then
 * sets the shared statics (stores, texts, icon size, data folder, theme, edition) and starts
 * watching AAinit.ini. InitializeUi must run after construction because it reads those statics.
 * ShowAndRunUpdateCheck brings the window forward and runs the update check on a background
 * thread, which may open a security-update link and record when it did. CreateSchedulers
 * separately builds two task factories that share one cancellation token.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

public class AppBase : Form
{
	/// <summary>
	/// Starts at 32, is overwritten by the static constructor from AppState, and then by
	/// InitiateVars with a size derived from the title label height; dialogs draw their icon at
	/// half this value.
	/// </summary>
	public static int IconSize = 32;
	/// <summary>
	/// Read only inside CreateSchedulers, so changing it after that call does not affect the
	/// existing primary scheduler.
	/// </summary>
	public static int MaxConcurrency = 10;
	public static string ExecutionLevel = "highestAvailable";
	public static readonly int LargeIconSize = 48;

	#region Fields
	public static Localizer Texts;
	public static FileStore LocalConfig;
	public static FileStore UserConfig;
	public static SettingsStore Theme;
	public static NoBorderToolStripRenderer Renderer;
	public static UpdateChecker.UpdateStatus? UpdateState;
	public static IconLoader Icons;
	/// <summary>
	/// Raises OnConfigChanged when AAinit.ini in the startup folder changes; Dispose releases it.
	/// </summary>
	public FileSystemWatcher ConfigWatcher;
	public static string DataFolder;
	public static Boolean UseLocalTexts;
	public static int SpareCounter;
	/// <summary>
	/// Holds "he" or "en", chosen in InitiateVars from the language file name and filled into the
	/// SecurityUpdate link format.
	/// </summary>
	public static string Edition;
	private IContainer components;
	internal TooltipToolStrip WindowToolStrip;
	internal ToolStripButton ToolsButton;
	internal ToolStripButton ReportButton;
	internal ToolStripButton LaunchButton;
	internal ToolStripButton WebsiteButton;
	internal ToolStripButton ForumButton;
	internal ToolStripButton ContactButton;
	internal ToolStripButton RegistrationButton;
	internal ToolStripButton ManualButton;
	internal TooltipToolStrip ActionToolStrip;
	internal ColorBorderLabel TitleLabel;
	#endregion


    #region variables

    /// <summary>
    /// These scheduler and factory statics stay null until CreateSchedulers runs.
    /// </summary>
    public static LimitedConcurrencyScheduler PrimaryScheduler;
    public static System.Threading.Tasks.TaskFactory PrimaryTaskFactory;
    public static LimitedConcurrencyScheduler SecondaryScheduler;
    public static System.Threading.Tasks.TaskFactory SecondaryTaskFactory;
    /// <summary>
    /// Both factories were created with this token, so cancelling the source reaches tasks queued
    /// through either one.
    /// </summary>
    public static System.Threading.CancellationTokenSource CancelSource;
    public static System.Threading.CancellationToken CancelToken;

    #endregion

    /// <summary>
    /// AppState is this same window in the running main program and loads the globals there; the
    /// statics start from those, and an AppBase instance loads its own over them.
    /// </summary>
    static AppBase()
    {
        Texts = AppState.EnvInfo;
        Theme = AppState.Config;
        DataFolder = AppState.ThemePath;
        IconSize = AppState.StandardIconSize;
    }

    /// <summary>
    /// InitializeComponent must come first because InitiateVars reads TitleLabel's height and sets
    /// both tool strips' ImageScalingSize.
    /// </summary>
    public  AppBase()
	{
		InitializeComponent();
        AppController.SetupLog(Path.GetFileNameWithoutExtension(Application.ExecutablePath));

        InitiateVars();

		// Turns off the cross-thread check for every control in the process, which lets
		// RunUpdateCheck call ToolsButton.PerformClick from its background thread without
		// marshalling.
		Control.CheckForIllegalCrossThreadCalls = false;
		SetStyle(ControlStyles.DoubleBuffer, true);

		DirectoryHelper.EnsureDirectories();
	}





    /// <summary>
    /// Each call replaces the token source and both schedulers; the primary receives MaxConcurrency
    /// (10 by default) and the secondary receives 1. Tasks queued earlier keep the old token.
    /// </summary>
    public void CreateSchedulers()
    {
        CancelSource = new System.Threading.CancellationTokenSource();

        CancelToken = CancelSource.Token;

        PrimaryScheduler = new LimitedConcurrencyScheduler(MaxConcurrency);

        PrimaryTaskFactory = new System.Threading.Tasks.TaskFactory(CancelToken,

System.Threading.Tasks.TaskCreationOptions.LongRunning,

System.Threading.Tasks.TaskContinuationOptions.LongRunning, PrimaryScheduler);

        SecondaryScheduler = new LimitedConcurrencyScheduler(1);


        SecondaryTaskFactory = new System.Threading.Tasks.TaskFactory(CancelToken,

System.Threading.Tasks.TaskCreationOptions.LongRunning,
System.Threading.Tasks.TaskContinuationOptions.LongRunning, SecondaryScheduler);

    }


    /// <summary>
    /// MainfrueForm may end the process before anything else here runs; the renderers assigned next
    /// come from InitiateVars in the constructor.
    /// </summary>
    public void InitializeUi()
	{
		MainfrueForm();
		StringHelper.SetWindowLeftToRight(this, false);
		WindowToolStrip.Renderer = Renderer;
		ActionToolStrip.Renderer = Renderer;
		InitiateControls();
		InitiateColors();
		InitiateImage();
	}




    /// <summary>
    /// Setting TopMost to true and then false raises the window above the others and returns it to
    /// the normal z-order, which helps SetForegroundWindow take effect.
    /// </summary>
    public void ShowAndRunUpdateCheck()
	{
		TopMost = true;
		AppController.SetForegroundWindow(Handle);				
		TopMost = false;
		Refresh();
		StringHelper.SetWindowLeftToRight(this, true);

		// Marked as a background thread so that it does not keep the process alive once the main
		// window closes.
		Thread thread = new Thread(RunUpdateCheck) { Priority = ThreadPriority.Highest, IsBackground = true};
		thread.Start();
	}

	/// <summary>
	/// Runs on the thread started by ShowAndRunUpdateCheck. A null UpdateState equals neither
	/// Current nor Disabled, so it also goes on to the security-update step.
	/// </summary>
	protected virtual void RunUpdateCheck()
	{
		String _browser = UserConfig.ReadValue("Source", "Browser");
		if (string.IsNullOrEmpty(_browser) || _browser.ToLower() == "iexplore.exe")
		{
			_browser = UserConfig.ReadValue("Source", "Browser");
			if (_browser.ToLower() == "iexplore.exe")
			{
				// Informs the user when the configured browser value is "iexplore.exe" (compared
				// case-insensitively).
				MessageDialog frm = new MessageDialog(Texts.Read("AAutorunAppName", "Header"), Texts.Read("AAutorunAppName", "Description"), Texts.Read("IE", "YesButtonText"), MessageDialog.ButtonSet.Close, MessageDialog.IconKind.Info, false, (Bitmap)ImageHelper.Resize(SystemIcons.Exclamation.ToBitmap(),
                                                                                                                                                        IconSize / 2,
                                                                                                                                                        IconSize / 2));
				frm.ShowDialog();
			}
		}
		UpdateState = UpdateChecker.GetInstance().Status;
		// Derived classes see UpdateState here, before this method acts on it.
		OnUpdateStatusLoaded();
		UpdateChecker.UpdateStatus? state = UpdateState;
		if (!(state == UpdateChecker.UpdateStatus.Current) && !(state == UpdateChecker.UpdateStatus.Disabled))
		{
			if (state == UpdateChecker.UpdateStatus.Available)
			{
				// Only the Available status clicks ToolsButton, which is wired to
				// OpenTester_click.
				ToolsButton.PerformClick();
			}
			// While this stays true the security-update link is opened; it becomes false only when
			// the last recorded opening falls within the past day.
			bool flag2 = true;
			string validityDate = UserConfig.ReadValue("Source", "SecurityUpdateValidityDate");
			if (!string.IsNullOrEmpty(validityDate))
			{
				// A stored value that Convert.ToDateTime cannot parse throws, the exception is
				// swallowed, and the link opens.
				try
				{
					// For a value stored at 09:00, a check at 20:00 on the same day is inside the
					// window and is skipped, while a check at 09:30 the next day opens the link
					// again. A stored time later than now also fails the test.
					if (DateTime.Now < Convert.ToDateTime(validityDate).AddDays(1.0) && Convert.ToDateTime(validityDate) < DateTime.Now)
					{
						flag2 = false;
					}
				}
				catch
				{
				}
			}
			if (flag2)
			{
				bool success = true;
				try
				{
                    // The configured link is a format string that receives Edition; on failure,
                    // the same URL is passed as an argument to the fallback browser executable.
                    Process.Start(string.Format(LocalConfig.ReadValue("Links", "SecurityUpdate"), Edition));
                }
				catch
				{
					success = false;
                    try
                    {

                        Process.Start("iexplore.exe", string.Format(LocalConfig.ReadValue("Links", "SecurityUpdate"), Edition));
                        success =true;
                    }
                    catch
                    {
    
                    }
				}
                if (success)
                {
                    // DateTime.ToString and Convert.ToDateTime both use the current culture, so
                    // the one-day window is measured from this moment.
                    UserConfig.WriteValue("Source", "SecurityUpdateValidityDate", DateTime.Now.ToString());
                }
			}
		}
	}

	private void AAtools_Click(object sender, EventArgs e)
	{
		try
		{
			// The argument is the running executable's file name without extension; a failure to
			// start is ignored.
			Process.Start(Application.StartupPath + "\\AAtools.exe", "" + Path.GetFileNameWithoutExtension(Application.ExecutablePath));
		}
		catch
		{
		}

	}

	private void Edit_Click(object sender, EventArgs e)
	{
		try
		{
			// Starting a .ini path lets the shell open it with its associated program.
			Process.Start(Application.StartupPath + "\\AAinit.ini");
		}
		catch
		{
		}
	}

	private void OpenTester_click(object sender, EventArgs e)
	{
		try
		{
            Process.Start(new ProcessStartInfo
		   {
		       FileName = Application.StartupPath + "\\AAtester.exe", 
		       Arguments = "\"" + Application.ExecutablePath+ "\""
		   });
       }
		catch
		{
		}

	}

	private void AAnew_Click(object sender, EventArgs e)
	{
		try
		{
			Process.Start(Application.StartupPath + "\\AAnew.exe");
		}
		catch
		{
		}
	}

	/// <summary>
	/// Tries the configured Help link through the shell first and then through the fallback
	/// browser; the support and contact handlers below follow the same pattern.
	/// </summary>
	private void OpenHelpFile(object sender, EventArgs e)
	{
        try
		{
            Process.Start(LocalConfig.ReadValue("Links", "Help"));
        }
		catch
		{
            try
            {
                Process.Start("iexplore.exe", LocalConfig.ReadValue("Links", "Help"));
            }
            catch
            {
            }

		}

	}

	private void OpenSupportPage(object sender, EventArgs e)
	{
        try
		{
            Process.Start(LocalConfig.ReadValue("Links", "Support"));
        }
		catch
		{
            try
            {
                Process.Start("iexplore.exe", LocalConfig.ReadValue("Links", "Support"));
            }
            catch
            {
            }

		}

		
	}

	private void OpenContactPage(object sender, EventArgs e)
	{
        try
		{
            Process.Start(LocalConfig.ReadValue("Links", "Contact"));
        }
		catch
		{
            try
            {
                Process.Start("iexplore.exe", LocalConfig.ReadValue("Links", "Contact"));
            }
            catch
            {
            }

		}
	}

	private void About_Click(object sender, EventArgs e)
	{
        // Built before the lookup so that both the not-installed path and the catch path can show
        // it.
        MessageDialog dialog = new MessageDialog(Texts.Read("AAutorunAppName", "Header"), Texts.Read("AAutorunAppName", "Description"), Texts.Read("AAutorunAppName", "CloseButton"), MessageDialog.ButtonSet.Close, MessageDialog.IconKind.None, false, ImageHelper.Resize(SystemIcons.Exclamation.ToBitmap(),
                                                                                                                                                        IconSize / 2,
                                                                                                                                                        IconSize / 2));
        RegistryAccess registry = new RegistryAccess();
        String isInstalled = string.Empty;
        try
        {
            // Checks the same uninstall key in order: current user 32-bit view, current user
            // 64-bit view, local machine 32-bit view, local machine 64-bit view. Each 64-bit view
            // is tried only on a 64-bit OS and only while nothing has been found yet.
            var value = registry.GetValue(RegistryAccess.RegistryHive.HKEY_CURRENT_USER, "Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{770C0728-9F36-4AC2-80F6-85294C45674F}_is1", string.Empty, RegistryAccess.RegistryViewKind.Wow64Key32);
            if (value == null && Environment.Is64BitOperatingSystem)
            {
                value = registry.GetValue(RegistryAccess.RegistryHive.HKEY_CURRENT_USER, "Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{770C0728-9F36-4AC2-80F6-85294C45674F}_is1", string.Empty, RegistryAccess.RegistryViewKind.Wow64Key64);
            }
            if (value == null)
            {
                value = registry.GetValue(RegistryAccess.RegistryHive.HKEY_LOCAL_MACHINE, "Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{770C0728-9F36-4AC2-80F6-85294C45674F}_is1", string.Empty, RegistryAccess.RegistryViewKind.Wow64Key32);
            }
            if (value == null && Environment.Is64BitOperatingSystem)
            {
                value = registry.GetValue(RegistryAccess.RegistryHive.HKEY_LOCAL_MACHINE, "Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{770C0728-9F36-4AC2-80F6-85294C45674F}_is1", string.Empty, RegistryAccess.RegistryViewKind.Wow64Key64);
            }
            isInstalled = (value == null) ? string.Empty : value.ToString();
            if (!String.IsNullOrEmpty(isInstalled))
            {
                string extension =  string.Empty;
                if (Environment.Is64BitOperatingSystem) extension = "-x64";
                // The query carries Application.ProductVersion plus "-x64" on a 64-bit OS; any
                // exception along the way falls back to showing the dialog.
                Process.Start("http://" + LocalConfig.ReadValue("Links", "Website") + "/wp-content/plugins/UpdateChecker/updatecheck.php?ver=" + Application.ProductVersion + extension);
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
        
        
        // Disposes the dialog whether or not it was shown, then waits for finalizers and forces a
        // collection.
        try
        {
            dialog.Dispose();
            dialog = null;
            registry = null;

            GC.WaitForPendingFinalizers();
            GC.Collect();
        }
        catch
        {
        }

	}
	
	private void MainfrueForm()
	{
		// Exits when the executable is not named AAutorun.exe or any companion file is missing;
		// Kill follows Exit because Exit only asks the message loops to close.
		if (NameHelper.GetFileName(Application.ExecutablePath) != "AAutorun.exe" || !FilesChecker()) {

		    MessageDialog frm = new MessageDialog(Texts.Read("AAutorunAppName", "Corrupted"), 

			Texts.Read("AAutorunAppName", "Description"),

			Texts.Read("AAutorunAppName", "CorruptedContent"),
			MessageDialog.ButtonSet.Close,
			
			MessageDialog.IconKind.Error,
			false,
			(Bitmap)ImageHelper.Resize(SystemIcons.Error.ToBitmap(),IconSize / 2,IconSize / 2));
			frm.ShowDialog();
			Application.Exit();
			Process.GetCurrentProcess().Kill();
		}
	}
	
	/// <summary>
	/// All five files must exist; the &amp;&amp; chain stops at the first missing one.
	/// </summary>
	private Boolean FilesChecker() {
		if (FilePathResolver.IsExistingFile( Application.StartupPath + "\\AAnew.exe") &&
		    	FilePathResolver.IsExistingFile( Application.StartupPath + "\\AAtools.exe") &&
		    	FilePathResolver.IsExistingFile( Application.StartupPath + "\\AAinit.ini") &&
		    	FilePathResolver.IsExistingFile( Application.StartupPath + "\\AAtester.exe") &&
		    	FilePathResolver.IsExistingFile( Application.StartupPath + "\\az")
		    )
		{
			return true;
		} else {
			return false;
		}
	}
	
	/// <summary>
	/// Prefers DataFolder\Resource\Langs and then StartupPath\AAGraphicResources. With the default
	/// DataFolder of StartupPath\Resource, the first probe is
	/// StartupPath\Resource\Resource\Langs\Open.png. Returns an empty string when neither file
	/// exists.
	/// </summary>
	public static string ResolveDataFile(string imgName) {
		string imgpath = string.Empty;
		if (FilePathResolver.IsExistingFile(DataFolder + @"\Resource\Langs\" + imgName))
		{
			imgpath = DataFolder + @"\Resource\Langs\" + imgName;
		}
		else if (FilePathResolver.IsExistingFile(Application.StartupPath + @"\AAGraphicResources\" + imgName))
		{
			imgpath = Application.StartupPath + @"\AAGraphicResources\" + imgName;
		}
		return imgpath;
	}
	
	private void InitiateControls() {
		// Replaces the designer title with the executable's assembly product name.
		Text =NameHelper.GetAssemblyProduct(Application.ExecutablePath);
		
		ManualButton.ToolTipText = Texts.Read("Manual", "ToolTip");
		ForumButton.ToolTipText = Texts.Read("AAutorunAppName", "OpenHelp");
		WebsiteButton.ToolTipText = Texts.Read("AAutorunAppName", "OpenAAShell");
		RegistrationButton.ToolTipText = Texts.Read("AAutorunAppName", "OpenMainDir");
		ContactButton.ToolTipText = Texts.Read("AAutorunAppName", "ShowAbout");
		ToolsButton.ToolTipText = Texts.Read("Tools", "ToolTip");
		ReportButton.ToolTipText = Texts.Read("IE", "ToolTip");
		LaunchButton.ToolTipText = Texts.Read("Launch", "ToolTip");
	}
	
	private void InitiateImage() {
		// A single try covers every assignment, so the first failure (for example Image.FromFile
		// on an empty path from ResolveDataFile) leaves that button and all later buttons without
		// images.
		try
		{
			ManualButton.Image = Icons.GetIcon(Application.StartupPath + "\\AAnew.exe").ToImage();
			ForumButton.Image = Image.FromFile(ResolveDataFile("Open.png"));
			RegistrationButton.Image = Image.FromFile(ResolveDataFile("Help.png"));
			WebsiteButton.Image = Image.FromFile(ResolveDataFile("Save.png"));
			ContactButton.Image = Image.FromFile(ResolveDataFile("New.png"));
			ReportButton.Image = Icons.GetIcon(Application.StartupPath + "\\AAtools.exe").ToImage();
			LaunchButton.Image = Icons.GetIcon(Application.StartupPath + "\\AAinit.ini").ToImage();
			ToolsButton.Image = Icons.GetIcon(Application.StartupPath + "\\AAtester.exe").ToImage();
		}catch{}
	}
	
	/// <summary>
	/// Each theme key is optional; an empty value leaves the designer color in place.
	/// </summary>
	private void InitiateColors() {
		string themeColor = Theme.Read("ThemeCaptionColor");
		if (!string.IsNullOrEmpty(themeColor)) {
			Color color = Theme.FixColorFromString(themeColor);
			this.BackColor = color;
			WindowToolStrip.BackColor = color;
		}
		
		themeColor = Theme.Read("TopForeColor");
		if (!string.IsNullOrEmpty(themeColor)) {
			Color color2 = Theme.FixColorFromString(themeColor);
			TitleLabel.BackColor = color2;
			ActionToolStrip.BackColor = color2;
		}
		
		themeColor = Theme.Read("TopForeGroundColor");
		if (!string.IsNullOrEmpty(themeColor)) {
			TitleLabel.ForeColor = Theme.FixColorFromString(themeColor);
		}
	
		themeColor = Theme.Read("TopFontBackgroundColor");
		if (!string.IsNullOrEmpty(themeColor)) {
			TitleLabel.setBackgroundColorFont(Theme.FixColorFromString(themeColor));
		}
	}

	
	/// <summary>
	/// Order matters here: IconLoader needs IconSize, and SettingsStore needs DataFolder.
	/// </summary>
	private void InitiateVars() {
		LocalConfig = new FileStore(Application.StartupPath + "\\AAlang.ini");
		UserConfig = new FileStore(Application.StartupPath + "\\AAinit.ini");
		Texts = new Localizer();

		// With the designer height of 43, 43 × 0.25 = 10.75 rounds to 11, giving _size 32, tool
		// strip images of 28×28, and dialog icons of 16.
		int _size = TitleLabel.Size.Height - Convert.ToInt32(TitleLabel.Size.Height * 0.25);
		
			ActionToolStrip.ImageScalingSize = new Size((_size - 4),(_size - 4));
			WindowToolStrip.ImageScalingSize = new Size((_size - 4),(_size - 4));	
		
		IconSize = _size;

		Icons = new IconLoader(IconSize);
		
		if (Texts.HasLocalTexts())
		{
			UseLocalTexts = true;
		} else {
			UseLocalTexts = false;
		}
		
		// WorkingDirectory is taken relative to the startup folder; when it is empty or missing,
		// DataFolder becomes StartupPath\Resource.
		String workDir = UserConfig.ReadValue("Source", "WorkingDirectory");
		if (string.IsNullOrEmpty(workDir))
		{
			DataFolder = Application.StartupPath + "\\Resource";
		}
		else
		{
			DataFolder = Application.StartupPath + "\\" + workDir;
		}
		
		Theme = new SettingsStore(DataFolder);

		Edition = "he";
		// Any language file name containing "he" anywhere, in any case, selects "he".
		if (!UserConfig.GetLanguageFile().ToLower().Contains("he"))
		{
			Edition = "en";
		}

		// Stays null until RunUpdateCheck fills it.
		UpdateState = null;
		Renderer = new NoBorderToolStripRenderer();

		ConfigWatcher = new FileSystemWatcher();
		ConfigWatcher.Path = Application.StartupPath;
		ConfigWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite;
		ConfigWatcher.Filter = "AAinit.ini";
		// Only Changed is handled, so creating or renaming AAinit.ini raises no callback here.
		ConfigWatcher.Changed += new FileSystemEventHandler(OnConfigChanged);
		ConfigWatcher.EnableRaisingEvents = true;
	}

    /// <summary>
    /// Empty hook for derived classes; FileSystemWatcher raises it on a thread-pool thread, not on
    /// the UI thread.
    /// </summary>
    protected virtual void OnConfigChanged(object sender, FileSystemEventArgs e)
    {

    }

    /// <summary>
    /// Empty hook that RunUpdateCheck calls on its background thread right after it sets
    /// UpdateState.
    /// </summary>
    protected virtual void OnUpdateStatusLoaded()
    {
    }

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		// Disposing the watcher stops further OnConfigChanged calls.
		if (disposing && ConfigWatcher != null)
		{
			ConfigWatcher.Dispose();
		}
		base.Dispose(disposing);
	}
	
	/// <summary>
	/// The Click wiring set here decides what each button does; handlers are bound by assignment,
	/// not by button name, so check these lines before changing a handler.
	/// </summary>
	private void InitializeComponent()
	{
        this.ActionToolStrip = new TooltipToolStrip();
        this.WebsiteButton = new System.Windows.Forms.ToolStripButton();
        this.ForumButton = new System.Windows.Forms.ToolStripButton();
        this.ContactButton = new System.Windows.Forms.ToolStripButton();
        this.RegistrationButton = new System.Windows.Forms.ToolStripButton();
        this.ManualButton = new System.Windows.Forms.ToolStripButton();
        this.WindowToolStrip = new TooltipToolStrip();
        this.ToolsButton = new System.Windows.Forms.ToolStripButton();
        this.ReportButton = new System.Windows.Forms.ToolStripButton();
        this.LaunchButton = new System.Windows.Forms.ToolStripButton();
        this.TitleLabel = new ColorBorderLabel();
        this.ActionToolStrip.SuspendLayout();
        this.WindowToolStrip.SuspendLayout();
        this.SuspendLayout();
        // 
        // ActionToolStrip
        // 
        this.ActionToolStrip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.ActionToolStrip.BackColor = System.Drawing.Color.SlateGray;
        this.ActionToolStrip.Dock = System.Windows.Forms.DockStyle.None;
        this.ActionToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        this.ActionToolStrip.ImageScalingSize = new System.Drawing.Size(28, 28);
        this.ActionToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.WebsiteButton,
        this.ForumButton,
        this.ContactButton,
        this.RegistrationButton,
        this.ManualButton});
        this.ActionToolStrip.Location = new System.Drawing.Point(455, 10);
        this.ActionToolStrip.Name = "toolStrip3";
        this.ActionToolStrip.Padding = new System.Windows.Forms.Padding(0);
        this.ActionToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
        this.ActionToolStrip.ShowItemToolTips = false;
        this.ActionToolStrip.Size = new System.Drawing.Size(117, 25);
        this.ActionToolStrip.TabIndex = 41;
        // 
        // WebsiteButton
        // 
        this.WebsiteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.WebsiteButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.WebsiteButton.Name = "OpenExplorer";
        this.WebsiteButton.RightToLeftAutoMirrorImage = true;
        this.WebsiteButton.Size = new System.Drawing.Size(23, 22);
        this.WebsiteButton.Click += new System.EventHandler(this.OpenSupportPage);
        // 
        // ForumButton
        // 
        this.ForumButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.ForumButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.ForumButton.Name = "OpenHelp";
        this.ForumButton.RightToLeftAutoMirrorImage = true;
        this.ForumButton.Size = new System.Drawing.Size(23, 22);
        this.ForumButton.Text = "OpenHelp";
        this.ForumButton.Click += new System.EventHandler(this.OpenHelpFile);
        // 
        // ContactButton
        // 
        this.ContactButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.ContactButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.ContactButton.Name = "About";
        this.ContactButton.RightToLeftAutoMirrorImage = true;
        this.ContactButton.Size = new System.Drawing.Size(23, 22);
        this.ContactButton.Text = "About";
        this.ContactButton.Click += new System.EventHandler(this.OpenContactPage);
        // 
        // RegistrationButton
        // 
        this.RegistrationButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.RegistrationButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.RegistrationButton.Name = "OpenMainDir";
        this.RegistrationButton.RightToLeftAutoMirrorImage = true;
        this.RegistrationButton.Size = new System.Drawing.Size(23, 22);
        this.RegistrationButton.Text = "OpenMainDir";
        this.RegistrationButton.Click += new System.EventHandler(this.About_Click);
        // 
        // ManualButton
        // 
        this.ManualButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.ManualButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.ManualButton.Name = "ButtonClose";
        this.ManualButton.RightToLeftAutoMirrorImage = true;
        this.ManualButton.Size = new System.Drawing.Size(23, 22);
        this.ManualButton.Text = "ButtonClose";
        this.ManualButton.Click += new System.EventHandler(this.AAnew_Click);
        // 
        // WindowToolStrip
        // 
        this.WindowToolStrip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.WindowToolStrip.BackColor = System.Drawing.SystemColors.Control;
        this.WindowToolStrip.Dock = System.Windows.Forms.DockStyle.None;
        this.WindowToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        this.WindowToolStrip.ImageScalingSize = new System.Drawing.Size(28, 28);
        this.WindowToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.ToolsButton,
        this.ReportButton,
        this.LaunchButton});
        this.WindowToolStrip.Location = new System.Drawing.Point(501, 52);
        this.WindowToolStrip.Name = "toolStrip2";
        this.WindowToolStrip.Padding = new System.Windows.Forms.Padding(0, 1, 0, 1);
        this.WindowToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
        this.WindowToolStrip.ShowItemToolTips = false;
        this.WindowToolStrip.Size = new System.Drawing.Size(71, 25);
        this.WindowToolStrip.TabIndex = 40;
        // 
        // ToolsButton
        // 
        this.ToolsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.ToolsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.ToolsButton.Name = "toolStripButtonNewDoc";
        this.ToolsButton.RightToLeftAutoMirrorImage = true;
        this.ToolsButton.Size = new System.Drawing.Size(23, 20);
        this.ToolsButton.Text = "toolStripButtonNewDoc";
        this.ToolsButton.Click += new System.EventHandler(this.OpenTester_click);
        // 
        // ReportButton
        // 
        this.ReportButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.ReportButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.ReportButton.Name = "toolStripButtonOpen";
        this.ReportButton.RightToLeftAutoMirrorImage = true;
        this.ReportButton.Size = new System.Drawing.Size(23, 20);
        this.ReportButton.Text = "toolStripButtonOpen";
        this.ReportButton.Click += new System.EventHandler(this.AAtools_Click);
        // 
        // LaunchButton
        // 
        this.LaunchButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.LaunchButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.LaunchButton.Name = "toolStripButtonSave";
        this.LaunchButton.RightToLeftAutoMirrorImage = true;
        this.LaunchButton.Size = new System.Drawing.Size(23, 20);
        this.LaunchButton.Text = "toolStripButtonSave";
        this.LaunchButton.Click += new System.EventHandler(this.Edit_Click);
        // 
        // TitleLabel
        // 
        this.TitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.TitleLabel.BackColor = System.Drawing.Color.SlateGray;
        this.TitleLabel.setBackgroundColorFont(System.Drawing.Color.Transparent);
        this.TitleLabel.setBackgroundLableColor(System.Drawing.Color.Transparent);
        this.TitleLabel.setBackgroungBodyColor(System.Drawing.Color.Transparent);
        this.TitleLabel.setBackgroungFooterColor(System.Drawing.Color.Transparent);
        this.TitleLabel.Font = new System.Drawing.Font("Tahoma", 16F);
        this.TitleLabel.ForeColor = System.Drawing.Color.White;
        this.TitleLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
        this.TitleLabel.Location = new System.Drawing.Point(0, 0);
        this.TitleLabel.Name = "panel2";
        this.TitleLabel.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
        this.TitleLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.TitleLabel.Size = new System.Drawing.Size(585, 43);
        this.TitleLabel.TabIndex = 5;
        this.TitleLabel.Tag = "SC";
        this.TitleLabel.Text = "  Autorun Organizer  ";
        this.TitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.TitleLabel.UseMnemonic = false;
        // 
        // AppBase
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.SystemColors.Control;
        this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        this.ClientSize = new System.Drawing.Size(584, 362);
        this.Controls.Add(this.ActionToolStrip);
        this.Controls.Add(this.WindowToolStrip);
        this.Controls.Add(this.TitleLabel);
        this.MinimumSize = new System.Drawing.Size(550, 350);
        this.Name = "AAutorunForm";
        this.RightToLeftLayout = true;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Free Notepad";
        this.ActionToolStrip.ResumeLayout(false);
        this.ActionToolStrip.PerformLayout();
        this.WindowToolStrip.ResumeLayout(false);
        this.WindowToolStrip.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();

	}
}
