/*
 * Shows a fixed-size, top-most dialog with product, version and edition labels above a grouped
 * details list of the executables found beside the program. The constructor runs a fixed sequence:
 * control setup, then loading of the translator, INI files and theme from the startup folder, then
 * a hash check of the running executable that kills the process on a mismatch. It then applies
 * colours and translated text, runs a layout pass that measures the translated labels, and adds
 * the columns, the single group and finally the list items. Static fields hold the shared
 * translator, settings and theme, and ResolveResourcePath reads ThemePath from them. After the
 * form loads, a background thread reads the license kind and rewrites the edition label, and
 * closing the dialog ends the whole process.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

public sealed class AppListForm : Form
{
    /// <summary>
    /// Folder the theme settings are read from; it is set in Initialization and is also the first
    /// place ResolveResourcePath looks.
    /// </summary>
    public static string ThemePath;
    public static IniFile CatalogFile;
    public static IniFile ConfigFile;
    public static SettingsStore Theme = null;
    public static bool HasLocale = false;
    public static Localizer Translator = null;
    /// <summary>
    /// Written by the background edition thread in iconchk, so it keeps its default value until
    /// that thread has run.
    /// </summary>
    public static LicenseStorage.LicenseKind Edition;
    public static IconCache Icons;
    private IContainer components;
    private ColorBorderLabel listFrame;
    private ImageList imageListBuilt;
    private Button buttonOK;
    private AppListView appList;
    private ColorBorderLabel panelBox;
    private Label labelProductName;
    private Label labelVersion;
    private ColorBorderLabel title;
    private Label labelDesc;
    private Label labelEdition;
    public readonly string Identifier = Strs.rennenoKHA;
    /// <summary>
    /// Starts at 32 and is replaced in Initialization by twice the message-box font height; half of
    /// it sizes the list images and the error icon.
    /// </summary>
    public static int IconSize = 32;
    public static readonly int BaseSize = 48;

    [STAThread]
    private static void Main()
    {
        // No window is created when StartupGuard.Check64Bit returns false; Main then returns and
        // the process ends.
        if (StartupGuard.Check64Bit())
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new AppListForm());
        }
    }

    /// <summary>
    /// The order matters: columnCheckByApp and SetLanguage use the Translator created in
    /// Initialization, and SetColor needs Theme. SetLanguage appends to the text
    /// ShowProductNameAndVersion put in the labels, SetDynamicSize measures that final text, and
    /// PopulateList puts every item into the group SetGroup adds.
    /// </summary>
    public AppListForm()
    {
        this.InitializeComponent();
        AppInfo.Register(Path.GetFileNameWithoutExtension(Application.ExecutablePath));
        this.Initialization();
        this.columnCheckByApp();
        LayoutHelper.ShowProductNameAndVersion(this);
        this.SetColor();
        this.SetLanguage();
        this.SetDynamicSize();
        this.AddColumns();
        this.SetGroup();
        this.PopulateList();
    }

    private void AppListForm_Load(object sender, EventArgs e)
    {
        this.Icon = IconProvider.GetApplicationIcon();
        try
        {
            // Any exception from switching the groups to collapsible is ignored, leaving the mode
            // set in InitializeComponent.
            appList.SetGroupCollapse(AppListView.CollapseMode.Collapsible);
        }
        catch { }

        // labelEdition is written from this background thread. That relies on
        // CheckForIllegalCrossThreadCalls being set false in Initialization. IsBackground keeps
        // the thread from holding the process open.
        Thread EditionThread = new Thread(iconchkThread) { IsBackground = true };
        EditionThread.SetApartmentState(ApartmentState.MTA);
        EditionThread.Priority = ThreadPriority.Highest;
        EditionThread.Start();
    }
    private void AppListForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        try
        {
            // Environment.Exit ends the process with code 0 from inside FormClosing, so closing
            // this dialog terminates the program rather than returning to a caller.
            Environment.Exit(0);
            Application.Exit();
        }
        catch
        {

        }
    }
    /// <summary>
    /// Minimum widths are recomputed from the list's current width on every drag: the first column
    /// may not go below width / 1.5, and any other column not below width / 3.5. With the list's
    /// initial width of 651, those limits are 434 and 186. A smaller new width is replaced by the
    /// minimum, the column is set to it directly and the drag step is cancelled. Any exception also
    /// cancels the drag step.
    /// </summary>
    private void appList_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
    {
        try
        {
            if (e.ColumnIndex == 0)
            {
                if (e.NewWidth < Convert.ToInt32(this.appList.Size.Width / 1.5))
                {
                    e.NewWidth = Convert.ToInt32(this.appList.Size.Width / 1.5);
                    this.appList.Columns[e.ColumnIndex].Width = Convert.ToInt32(this.appList.Size.Width / 1.5);
                    e.Cancel = true;
                }
            }
            else if (e.ColumnIndex > 0)
            {
                if (e.NewWidth < Convert.ToInt32(this.appList.Size.Width / 3.5))
                {
                    e.NewWidth = Convert.ToInt32(this.appList.Size.Width / 3.5);
                    this.appList.Columns[e.ColumnIndex].Width = Convert.ToInt32(this.appList.Size.Width / 3.5);
                    e.Cancel = true;
                }
            }
        }
        catch
        {
            e.Cancel = true;
        }
    }
    private void buttonOK_Click(object sender, EventArgs e)
    {
        this.Close();
    }

    void columnCheckByApp()
    {
        // The MD5 hash of the running executable must equal Strs.rennenoKHA. On a mismatch the
        // modal error dialog is shown first, then the process is killed, so no later constructor
        // step runs.
        if (FileChecker.GetMD5Hash(Application.ExecutablePath) != Strs.rennenoKHA)
        {
            ErrorDialog noApp = new ErrorDialog(Translator.toArabicMessageBox("Error", "Error"),
                Translator.toArabicMessageBox("Error", "File has been moved or deleted !"),
                Translator.toArabicMessageBox("Error", "Some Applications could not function properly"),
                ErrorDialog.DialogButtons.OK, ErrorDialog.DialogIcons.Error, false,
            (Bitmap)ImageHelper.Resize(SystemIcons.Error.ToBitmap(), IconSize / 2, IconSize / 2));
            noApp.ShowDialog();

            Application.Exit();
            System.Diagnostics.Process.GetCurrentProcess().Kill();
        }
    }
    /// <summary>
    /// Any edition level not listed falls through to "Unknown". labelEdition is re-enabled here after
    /// SetLanguage disabled it while it showed "Checking".
    /// </summary>
    void iconchk()
    {
        Edition = LicenseStorage.Load().Kind;
        if (Edition == LicenseStorage.LicenseKind.Personal)
        {
            labelEdition.Text = Translator.toArabicMessageBox("Label", "Icons Info") + "  :  " + Translator.toArabicMessageBox("Label", "Exists");
        }
        else if (Edition == LicenseStorage.LicenseKind.Standard)
        {
            labelEdition.Text = Translator.toArabicMessageBox("Label", "Icons Info") + "  :  " + Translator.toArabicMessageBox("Label", "External");
        }
        else if (Edition == LicenseStorage.LicenseKind.Professional)
        {
            labelEdition.Text = Translator.toArabicMessageBox("Label", "Icons Info") + "  :  " + Translator.toArabicMessageBox("Label", "Both");
        }
        else if (Edition == LicenseStorage.LicenseKind.Enterprise)
        {
            labelEdition.Text = Translator.toArabicMessageBox("Label", "Icons Info") + "  :  " + Translator.toArabicMessageBox("Label", "Internal");
        }
        else
        {
            labelEdition.Text = Translator.toArabicMessageBox("Label", "Icons Info") + "  :  " + Translator.toArabicMessageBox("Label", "Unknown");
        }
        labelEdition.Enabled = true;
    }
    /// <summary>
    /// Each theme key is applied only when its value is non-empty, so a missing key keeps the
    /// colour set in InitializeComponent. Every value goes through Theme.ReadValue and then
    /// Theme.ParseColor.
    /// </summary>
    private void SetColor()
    {
        string colorText = Theme.ReadValue("Form");
        if (!string.IsNullOrEmpty(colorText))
        {
            Color color = Theme.ParseColor(colorText);
            this.BackColor = color;
        }
        colorText = Theme.ReadValue("Button");
        if (!string.IsNullOrEmpty(colorText))
        {
            Color color = Theme.ParseColor(colorText);
            this.buttonOK.ForeColor = color;
        }
        // One header colour fills the panel behind the labels and each of the four labels, so they
        // read as one block.
        colorText = Theme.ReadValue("Headders");
        if (!string.IsNullOrEmpty(colorText))
        {
            Color color = Theme.ParseColor(colorText);
            this.panelBox.BackColor = color;
            this.labelVersion.BackColor = color;
            this.labelProductName.BackColor = color;
            this.labelDesc.BackColor = color;
            this.labelEdition.BackColor = color;
        }
        colorText = Theme.ReadValue("General");
        if (!string.IsNullOrEmpty(colorText))
        {
            Color color = Theme.ParseColor(colorText);
            LayoutHelper.SetColor(this.Controls, color);
        }
        colorText = Theme.ReadValue("General_Panel_Text");
        if (!string.IsNullOrEmpty(colorText))
        {
            this.panelBox.SetLeftBorderColor(Theme.ParseColor(colorText));
        }
        colorText = Theme.ReadValue("General_Panel_BackGround");
        if (!string.IsNullOrEmpty(colorText))
        {
            Color color = Theme.ParseColor(colorText);
            this.title.BackColor = color;
        }
        colorText = Theme.ReadValue("Headders_Panel_BackGround");
        if (!string.IsNullOrEmpty(colorText))
        {
            Color color = Theme.ParseColor(colorText);
            this.title.SetLeftBorderColor(color);
        }
        colorText = Theme.ReadValue("Headders_Panel_Text");
        if (!string.IsNullOrEmpty(colorText))
        {
            this.title.ForeColor = Theme.ParseColor(colorText);
        }
        // General_Panel_Text is read a second time here; this time it colours all four borders of
        // listFrame.
        colorText = Theme.ReadValue("General_Panel_Text");
        if (!string.IsNullOrEmpty(colorText))
        {
            Color color = Theme.ParseColor(colorText);
            this.listFrame.SetLeftBorderColor(color);
            this.listFrame.SetTopBorderColor(color);
            this.listFrame.SetRightBorderColor(color);
            this.listFrame.SetBottomBorderColor(color);
        }
        colorText = Theme.ReadValue("ListView_BackGround");
        if (!string.IsNullOrEmpty(colorText))
        {
            Color color = Theme.ParseColor(colorText);
            this.appList.BackColor = color;
        }
        colorText = Theme.ReadValue("ListView_Text");
        if (!string.IsNullOrEmpty(colorText))
        {
            Color color = Theme.ParseColor(colorText);
            this.appList.ForeColor = color;
        }

    }

    /// <summary>
    /// Recomputes the form size and the vertical stack of labels, list frame and description from
    /// the translated text, so it must follow SetLanguage. The height is the full screen height
    /// when the screen is shorter than the starting height set on the first line. Otherwise it is
    /// 80% of the primary screen height; for a 1080-pixel screen, 1080 - 216 = 864.
    /// </summary>
    private void SetDynamicSize()
    {
        base.Size = new Size(400, 0xc8);
        this.MinimumSize = new Size(20, 10);
        imageListBuilt.ImageSize = new Size(IconSize / 2, IconSize / 2);
        Rectangle screenBounds = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
        int height = 0;
        if (screenBounds.Height < this.Size.Height)
        {
            height = screenBounds.Height;
        }
        else
        {
            height = screenBounds.Height - Convert.ToInt32(screenBounds.Height * 0.20);
        }
        // Taking the minimum of height plus a non-negative amount and height always gives
        // height, so width starts equal to height (864 + 2 → 864). The next check then clamps it
        // to the screen width.
        this.Size = new Size(Math.Min(height + Convert.ToInt32(height * 0.002), height), height);
        if (screenBounds.Width < this.Size.Width)
        {
            this.Size = new Size(screenBounds.Width, this.Size.Height);
        }
        this.labelVersion.Font = new Font(this.labelVersion.Font.FontFamily, this.labelVersion.Font.Size + 0.02f, this.labelVersion.Font.Style);
        // The labels are stacked top to bottom in order: version, product name, labelEdition. Each one's Y
        // depends on the height set just before it.
        int labelHeight = this.labelVersion.Text.GetPaddedTextHeight(this.labelVersion.Size.Width, 7, false);
        this.labelVersion.Size = new Size(this.labelVersion.Size.Width, labelHeight);
        labelHeight = this.labelProductName.Text.GetPaddedTextHeight(this.labelProductName.Size.Width, 7, false);
        this.labelProductName.Size = new Size(this.labelProductName.Size.Width, labelHeight);
        this.labelProductName.Location = new Point(this.labelVersion.Location.X, this.labelVersion.Location.Y + this.labelVersion.Size.Height);
        labelHeight = this.labelEdition.Text.GetPaddedTextHeight(this.labelEdition.Size.Width, 7, false);
        this.labelEdition.Size = new Size(this.labelEdition.Size.Width, labelHeight);
        this.labelEdition.Location = new Point(this.labelProductName.Location.X, this.labelProductName.Location.Y + this.labelProductName.Size.Height);
        // The list container sits 2 pixels below labelEdition. The list is inset 1 pixel inside its border,
        // and the description sits 4 pixels below the container.
        this.listFrame.Location = new Point(this.labelEdition.Location.X, this.labelEdition.Location.Y + this.labelEdition.Size.Height + 2);
        this.appList.Location = new Point(this.listFrame.Location.X + 1, this.listFrame.Location.Y + 1);
        this.labelDesc.Location = new Point(this.listFrame.Location.X, this.listFrame.Location.Y + this.listFrame.Size.Height + 4);
        // panelBox starts just below title, so subtracting the title height makes it end 2 pixels
        // below the description.
        this.panelBox.Size = new Size(this.panelBox.Size.Width, (this.labelDesc.Location.Y + this.labelDesc.Size.Height) - this.title.Size.Height + 2);
        // The client height adds panel, title and button, plus twice the gap between the button's
        // bottom and the current client bottom (offset by the form's Y position), which keeps
        // space around the button.
        this.ClientSize = new Size(this.panelBox.Width, this.panelBox.Height + this.title.Size.Height + this.buttonOK.Size.Height + ((this.Location.Y + this.ClientSize.Height - (this.buttonOK.Location.Y + this.buttonOK.Size.Height)) * 2));
    }
    /// <summary>
    /// labelProductName and labelVersion get translated text appended to what they already hold, so
    /// this must run once, after ShowProductNameAndVersion; a second call would append again. The
    /// version suffix is added only on a 64-bit operating system.
    /// </summary>
    private void SetLanguage()
    {
        this.Text = Translator.toArabicMessageBox("Label", "About ");
        this.title.Text = Translator.toArabicMessageBox("Label", "Product Info");
        this.labelDesc.Text = Translator.toArabicMessageBox("Label", "Developed In Hail City, Ha'il Region, Saudi Arabia");
        this.labelProductName.Text = this.labelProductName.Text + "  :  " + Translator.toArabicMessageBox("Label", "Personal Use - 64 Bit");
        this.labelEdition.Text = Translator.toArabicMessageBox("Label", "Icons Info") + "  :  " + Translator.toArabicMessageBox("Label", "Checking");
        this.labelEdition.Enabled = false;
        if (Environment.Is64BitOperatingSystem)
        {
            this.labelVersion.Text = this.labelVersion.Text + "  -  " + Translator.toArabicMessageBox("Label", "Windows 64 bit");
        }
        this.buttonOK.Text = Translator.toArabicMessageBox("Error", "OK");
    }

    private void PopulateList()
    {
        try
        {
            // Only files in the startup folder that match the OsDirectoryFiles.SearchPattern pattern are
            // considered. Any exception stops the scan silently and keeps the items already added.
            string[] acceptedFiles = Directory.GetFiles(Application.StartupPath, OsDirectoryFiles.SearchPattern);

            ListViewItem item;
            FileVersionInfo versionInfo;
            // A separate 16-pixel IconCache is used for the list items, apart from the static
            // Icons built at IconSize.
            IconCache iconLoader = new IconCache(16);
            foreach (string file in acceptedFiles)
            {
                versionInfo = FileVersionInfo.GetVersionInfo(file);
                // Only files whose version resource reports a CompanyName equal to Strs.rennenoKHA
                // are listed.
                if (versionInfo.CompanyName == Strs.rennenoKHA)
                {
                    IconBundle icons = iconLoader.getIconImage(file);
                    // The image is added even when the description is empty, but each item uses
                    // Count - 1, the index of the image just added, so it still points at its own
                    // icon.
                    imageListBuilt.Images.Add(icons.GetImage());
                    string description = versionInfo.FileDescription;

                    if (!string.IsNullOrEmpty(description))
                    {
                        item = new ListViewItem(description, imageListBuilt.Images.Count - 1);
                        item.SubItems.Add(versionInfo.ProductVersion);
                        // Groups[0] exists only because SetGroup ran before this; with the
                        // ascending sort set in InitializeComponent, items show in description
                        // order.
                        item.Group = this.appList.Groups[0];
                        item.IndentCount = 1;
                        appList.Items.Add(item);
                    }
                }
            }
            iconLoader = null;
        }
        catch
        {

        }

    }

    private void AddColumns()
    {
        // These starting widths equal the minimums enforced in appList_ColumnWidthChanging.
        this.appList.Columns.Add(Translator.toArabicMessageBox("Error", "Application"));
        this.appList.Columns[0].Width = Convert.ToInt32(this.appList.Size.Width / 1.5);
        this.appList.Columns.Add(Translator.toArabicMessageBox("Error", "Version"));
        this.appList.Columns[1].Width = Convert.ToInt32(this.appList.Size.Width / 3.5);
    }
    /// <summary>
    /// Adds the only group; PopulateList places every item into it at index 0.
    /// </summary>
    private void SetGroup()
    {
        this.appList.Groups.Add(new ListViewGroup(Translator.toArabicMessageBox("Label", "Applications Information")));
    }

    /// <summary>
    /// Must run before anything that reads Translator, ConfigFile, CatalogFile or Theme.
    /// </summary>
    private void Initialization()
    {
        this.SetStyle(ControlStyles.DoubleBuffer, true);
        Control.CheckForIllegalCrossThreadCalls = false;
        Translator = new Localizer();
        ConfigFile = new IniFile((Application.StartupPath) + ProgramFolderPaths.IniOptions);
        CatalogFile = new IniFile((Application.StartupPath) + @"\FENVARO\settings.fenvaro");
        // Example: a message-box font height of 15 gives IconSize 30, so the list images and the
        // error icon are 15 by 15.
        IconSize = SystemFonts.MessageBoxFont.Height * 2;
        Icons = new IconCache(IconSize);
        if (Translator.isItArabic())
        {
            HasLocale = true;
        }
        else
        {
            HasLocale = false;
        }
        // An empty LocalDataPath value selects the default theme folder under the startup path;
        // otherwise the value is appended after ProgramFolderPaths.PersonalData.
        String dir = ConfigFile.GetValue(OsIniPath.LocalData, OsIniPath.LocalDataPath);
        if (string.IsNullOrEmpty(dir))
        {
            ThemePath = Application.StartupPath + @"\FENVARO";
        }
        else
        {
            ThemePath = Application.StartupPath + ProgramFolderPaths.PersonalData + dir;
        }
        // Theme is created last because its path depends on the configuration value read above.
        Theme = new SettingsStore(ThemePath);
    }
    /// <summary>
    /// Looks in ThemePath\SystemFiles first, then in StartupPath\SystemFiles, and returns an empty
    /// string when neither holds the file. Example: for "a.png" present only beside the executable,
    /// the result is StartupPath + "\SystemFiles\a.png".
    /// </summary>
    public static string ResolveResourcePath(string file)
    {
        string returnFile = string.Empty;
        if (FilePathResolver.FileExists(ThemePath + @"\SystemFiles\" + file))
        {
            returnFile = ThemePath + @"\SystemFiles\" + file;
        }
        else if (FilePathResolver.FileExists(Application.StartupPath + @"\SystemFiles\" + file))
        {
            returnFile = Application.StartupPath + @"\SystemFiles\" + file;
        }
        return returnFile;
    }
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    /// <summary>
    /// Creates the controls at starting positions that SetDynamicSize later moves and resizes; the
    /// list's column widths and entries are loaded from the form's resource file.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppListForm));
        this.imageListBuilt = new System.Windows.Forms.ImageList(this.components);
        this.buttonOK = new System.Windows.Forms.Button();
        this.labelProductName = new System.Windows.Forms.Label();
        this.labelVersion = new System.Windows.Forms.Label();
        this.labelDesc = new System.Windows.Forms.Label();
        this.labelEdition = new System.Windows.Forms.Label();
        this.appList = new AppListView();
        this.listFrame = new ColorBorderLabel();
        this.title = new ColorBorderLabel();
        this.panelBox = new ColorBorderLabel();
        this.SuspendLayout();
        // 
        // imageListBuilt
        // 
        this.imageListBuilt.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
        this.imageListBuilt.ImageSize = new System.Drawing.Size(16, 16);
        this.imageListBuilt.TransparentColor = System.Drawing.Color.Transparent;
        // 
        // buttonOK
        // 
        this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.buttonOK.AutoSize = true;
        this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.buttonOK.Location = new System.Drawing.Point(575, 502);
        this.buttonOK.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
        this.buttonOK.Name = "buttonOK";
        this.buttonOK.Size = new System.Drawing.Size(93, 28);
        this.buttonOK.TabIndex = 42;
        this.buttonOK.Text = "&OK";
        this.buttonOK.UseMnemonic = false;
        this.buttonOK.UseVisualStyleBackColor = true;
        this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
        // 
        // labelProductName
        // 
        this.labelProductName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.labelProductName.Location = new System.Drawing.Point(16, 69);
        this.labelProductName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.labelProductName.Name = "labelProductName";
        this.labelProductName.Size = new System.Drawing.Size(652, 27);
        this.labelProductName.TabIndex = 56;
        this.labelProductName.Text = "labelProductName";
        this.labelProductName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.labelProductName.UseMnemonic = false;
        // 
        // labelVersion
        // 
        this.labelVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.labelVersion.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.labelVersion.Location = new System.Drawing.Point(16, 38);
        this.labelVersion.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.labelVersion.Name = "labelVersion";
        this.labelVersion.Size = new System.Drawing.Size(652, 28);
        this.labelVersion.TabIndex = 55;
        this.labelVersion.Text = "labelVersion";
        this.labelVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.labelVersion.UseMnemonic = false;
        // 
        // labelDesc
        // 
        this.labelDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.labelDesc.Location = new System.Drawing.Point(17, 423);
        this.labelDesc.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.labelDesc.Name = "svrlbl";
        this.labelDesc.Size = new System.Drawing.Size(652, 71);
        this.labelDesc.TabIndex = 57;
        this.labelDesc.Tag = "WM";
        this.labelDesc.Text = resources.GetString("svrlbl.Text");
        this.labelDesc.UseMnemonic = false;
        // 
        // labelEdition
        // 
        this.labelEdition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.labelEdition.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.labelEdition.Location = new System.Drawing.Point(16, 98);
        this.labelEdition.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.labelEdition.Name = "l1";
        this.labelEdition.Size = new System.Drawing.Size(652, 27);
        this.labelEdition.TabIndex = 59;
        this.labelEdition.Text = "l1";
        this.labelEdition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.labelEdition.UseMnemonic = false;
        // 
        // appList
        // 
        this.appList.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.appList.FullRowSelect = true;
        this.appList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
        this.appList.LoadColumnWidths((System.Collections.Generic.Dictionary<int, int>)resources.GetObject("listView1.ColumnWidths"));
        this.appList.LoadEntries((System.Collections.Generic.List<AppEntry>)resources.GetObject("listView1.Entries"));
        this.appList.Location = new System.Drawing.Point(17, 128);
        this.appList.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
        this.appList.MultiSelect = false;
        this.appList.Name = "listView1";
        this.appList.SetGroupCollapse(AppListView.CollapseMode.None);
        this.appList.RightToLeftLayout = true;
        this.appList.ShowItemToolTips = true;
        this.appList.Size = new System.Drawing.Size(651, 293);
        this.appList.SmallImageList = this.imageListBuilt;
        this.appList.Sorting = System.Windows.Forms.SortOrder.Ascending;
        this.appList.TabIndex = 52;
        this.appList.UseCompatibleStateImageBehavior = false;
        this.appList.View = System.Windows.Forms.View.Details;
        this.appList.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.appList_ColumnWidthChanging);
        // 
        // listFrame
        // 
        this.listFrame.SetLeftBorderColor(System.Drawing.Color.Gainsboro);
        this.listFrame.SetTopBorderColor(System.Drawing.Color.Gainsboro);
        this.listFrame.SetRightBorderColor(System.Drawing.Color.Gainsboro);
        this.listFrame.SetBottomBorderColor(System.Drawing.Color.Gainsboro);
        this.listFrame.Location = new System.Drawing.Point(16, 127);
        this.listFrame.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.listFrame.Name = "btncont";
        this.listFrame.Size = new System.Drawing.Size(653, 295);
        this.listFrame.TabIndex = 53;
        // 
        // title
        // 
        this.title.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.title.BackColor = System.Drawing.Color.SlateGray;
        this.title.SetLeftBorderColor(System.Drawing.Color.Transparent);
        this.title.SetTopBorderColor(System.Drawing.Color.Transparent);
        this.title.SetRightBorderColor(System.Drawing.Color.Transparent);
        this.title.SetBottomBorderColor(System.Drawing.Color.Transparent);
        this.title.ForeColor = System.Drawing.Color.White;
        this.title.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.title.Location = new System.Drawing.Point(0, 0);
        this.title.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.title.Name = "title";
        this.title.Padding = new System.Windows.Forms.Padding(13, 0, 13, 0);
        this.title.Size = new System.Drawing.Size(688, 34);
        this.title.TabIndex = 3;
        this.title.Text = "";
        this.title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.title.UseMnemonic = false;
        // 
        // panelBox
        // 
        this.panelBox.BackColor = System.Drawing.Color.White;
        this.panelBox.SetLeftBorderColor(System.Drawing.Color.Transparent);
        this.panelBox.SetTopBorderColor(System.Drawing.Color.Transparent);
        this.panelBox.SetRightBorderColor(System.Drawing.Color.Transparent);
        this.panelBox.SetBottomBorderColor(System.Drawing.Color.Transparent);
        this.panelBox.ForeColor = System.Drawing.Color.White;
        this.panelBox.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.panelBox.Location = new System.Drawing.Point(-1, 34);
        this.panelBox.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.panelBox.Name = "panelBox";
        this.panelBox.Padding = new System.Windows.Forms.Padding(13, 0, 13, 0);
        this.panelBox.Size = new System.Drawing.Size(688, 464);
        this.panelBox.TabIndex = 58;
        this.panelBox.Text = "";
        this.panelBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // AppListForm
        // 
        this.AcceptButton = this.buttonOK;
        this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(685, 545);
        this.Controls.Add(this.labelEdition);
        this.Controls.Add(this.labelDesc);
        this.Controls.Add(this.labelProductName);
        this.Controls.Add(this.labelVersion);
        this.Controls.Add(this.appList);
        this.Controls.Add(this.listFrame);
        this.Controls.Add(this.buttonOK);
        this.Controls.Add(this.title);
        this.Controls.Add(this.panelBox);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "MyAboutApp";
        this.RightToLeftLayout = true;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "About Application";
        this.TopMost = true;
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AppListForm_FormClosing);
        this.Load += new System.EventHandler(this.AppListForm_Load);
        this.ResumeLayout(false);
        this.PerformLayout();

    }
    /// <summary>
    /// Thread entry started from AppListForm_Load; it runs iconchk off the UI thread, so the
    /// license read does not hold up showing the dialog.
    /// </summary>
    private void iconchkThread()
    {
        iconchk();
    }
}
