using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

public sealed partial class MainForm : AppState
{
  #region Public Fields

  public static SplashForm SplashForm;
  public static ConfigOptions PreviewPanelInstance;
  public static ImagePanel ImagePanelInstance;
  public static VideoPanel VideoPanelInstance;
  // Flag to determine if we are on NT 6.2 or higher.
  public static bool HasVideoPanel;
  public static Image ScaledIcon;

  #endregion Public Fields

  #region Private Fields

  int stagesRequired;
  int stagesCompleted;
  Color butBGColor;
  Color butFGColor;
  Color butFocusTextColor;
  Color miBorderColor;
  Color miBackColor;
  Color butFocusColor;
  readonly System.ComponentModel.IContainer components = null;
  ColorBorderLabel windowPanel;
  System.Windows.Forms.Panel panelMain;
  System.Windows.Forms.Button butGhosts;
  ColorBorderLabel miniPanelGhostIcon;
  System.Windows.Forms.Button butMain;
  ColorBorderLabel miniPanelMainIcon;
  System.Windows.Forms.Button butSnapshots;
  ColorBorderLabel miniPanelSnapshotIcon;
  System.Windows.Forms.Panel panelGhosts;
  System.Windows.Forms.Panel panelSnapshots;
  #endregion Private Fields

  #region Public Constructors

  /// <summary>
  /// Initializes a new instance of the <see cref="MainForm" /> class.
  /// </summary>
  public MainForm()
  {
    Main_Form_Start();
    _botLeftUpDownButtonY = 20;

    InitializeBaseForm();

    WindowHelper.ApplyTheme(this);

    LoadFormAttributes();

    InitializeIcons();

    try
    {
      // Busy-waits until the splash thread started in Main has assigned SplashForm and created its
      // window handle. Nothing in this loop sleeps or yields, so it spins a core until that
      // happens. SetStatus needs the handle, and any failure here is swallowed so the main window
      // still builds.
      while (SplashForm == null)
      {
      }
      while (!SplashForm.IsHandleCreated)
      {
      }
      SplashForm.SetStatus(EnvInfo.GetText(StringResolver.Get(-730713191), StringResolver.Get(-730715927)));
    }
    catch { }

    // Three stages must report before the splash closes. Each call to Main_CheckFinished counts
    // one stage, whichever progress, status or completion event caused it.
    stagesRequired = MAX_DATA_COLLECTION;
    stagesCompleted = 0;

    //Check Windows version.
    Version required = new Version(6, 2, 9200, 0);

    // The video panel is only created on NT 6.2 build 9200 or later. Everywhere else
    // VideoPanelInstance stays null and HasVideoPanel is false, and later code checks either of
    // these before using it.
    if (Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version >= required)
    {
      VideoPanelInstance = new VideoPanel(this);
      VideoPanelInstance.Size = panelMain.Size;
      panelSnapshots.Controls.Add(VideoPanelInstance);
      HasVideoPanel = true;
    }
    else
    {
      HasVideoPanel = false;
      // Without a video panel, one stage is counted as already done, so two reports are enough to
      // close the splash.
      stagesCompleted = 1;
    }

    ImagePanelInstance = new ImagePanel(this);
    ImagePanelInstance.Size = panelMain.Size;
    panelGhosts.Controls.Add(ImagePanelInstance);

    PreviewPanelInstance = new ConfigOptions(this);
    PreviewPanelInstance.Size = panelMain.Size;
    panelMain.Controls.Add(PreviewPanelInstance);

    // ContentTop is derived from panelMain's position and the space left below it. For example, a
    // client height of 362 with the panel at Y 89 and height 256 gives 89 - (362 - 256 - 89) / 2 =
    // 89 - 8 = 81 with integer division.
    ContentTop = panelMain.Location.Y - (ClientSize.Height - panelMain.Size.Height - panelMain.Location.Y) / 2;
  }

  #endregion Public Constructors
  public static readonly int MAX_DATA_COLLECTION = 3;
  public static readonly int FinalStage = 5;
  #region Public Methods

  [STAThread]
  static void Main()
  {
    if (!StartupGate.Check())
    {
      return;
    }

    Application.EnableVisualStyles();
    Application.SetCompatibleTextRenderingDefault(false);

    WindowHandleHelper.RegisterInstance(Path.GetFileNameWithoutExtension(Application.ExecutablePath));

    LoadGlobals();

    Config = new SettingsStore(ThemePath);
    // The splash screen runs its own message loop on a separate thread so it stays responsive
    // while the main form builds. The constructor waits for this thread to set SplashForm.
    Thread splashThread = new Thread(work_CreateSplashWindow);
    // The apartment state is only requested here. TrySetApartmentState returns false instead of
    // throwing if it cannot be applied.
    splashThread.TrySetApartmentState(ApartmentState.MTA);
    splashThread.Start();
    Application.Run(new MainForm());
  }

  void Main_Form_Load(object sender, EventArgs e)
  {
    ApplyWindowStyle();
    LoadTexts();
    ConfigureDrawing();
    Main_Form_PositionsUpdate();

    if (HasVideoPanel)
    {
      // The video and image panel data load on their own threads. The preview panel loads on the
      // UI thread afterwards, so all three run at the same time.
      new Thread(LoadVideoPanelData) { Priority = ThreadPriority.Highest }.Start();
    }
    else
    {
      miniPanelSnapshotIcon.Visible = false;
      butSnapshots.Visible = false;
    }

    new Thread(LoadImagePanelData) { Priority = ThreadPriority.Highest }.Start();

    PreviewPanelInstance.LoadData();
  }

  public void OnProgressUpdated(object sender, ProgressEventArgs e)
  {
    Main_CheckFinished();
  }

  public void OnStatusUpdated(object sender, StatusEventArgs e)
  {
    Main_CheckFinished();
  }

  public void OnCompletionReported(object sender, CompletionEventArgs e)
  {
    Main_CheckFinished();
  }

  /// <summary>
  /// This is called once per reported stage and may be reached from the loader threads. The counter
  /// is a plain increment with no locking, and stages reported after the threshold run the
  /// finishing block again.
  /// </summary>
  void Main_CheckFinished()
  {
    stagesCompleted++;

    if (stagesCompleted >= stagesRequired)
    {
      if (!HasVideoPanel)
      {
        miniPanelSnapshotIcon.Visible = false;
        butSnapshots.Visible = false;
      }

      // Toggling TopMost and forcing the window to the foreground brings the main window in front
      // of the splash before the splash closes.
      TopMost = true;
      WindowHandleHelper.ForceForeground(this.Handle);
      TopMost = false;

      // SplashForm lives on another thread, so closing it from here depends on the calling
      // context.
      SplashForm.Close();
      this.Refresh();

      WindowHelper.ApplyTheme(this, true);

      // Post-load work runs on a background thread so it does not keep the process alive at exit.
      new Thread(PostLoadWork) { Priority = ThreadPriority.Highest, IsBackground = true }.Start();
    }
  }

  void Main_Form_MainButton_Click(object sender, EventArgs e)
  {
    // A button whose BackColor equals butBGColor is the active tab. Clicking it again does
    // nothing, and the hover handlers use the same test to leave the active tab's text alone.
    if (butMain.BackColor != butBGColor)
    {
      miniPanelGhostIcon.SetHeadLightColor(miBorderColor);
      miniPanelGhostIcon.BackColor = miBackColor;

      butGhosts.BackColor = miBackColor;
      butGhosts.FlatAppearance.BorderColor = miBackColor;

      butGhosts.FlatAppearance.MouseDownBackColor = butFocusColor;
      butGhosts.FlatAppearance.MouseOverBackColor = butFocusColor;
      butGhosts.ForeColor = butFGColor;

      miniPanelSnapshotIcon.SetHeadLightColor(miBorderColor);
      miniPanelSnapshotIcon.BackColor = miBackColor;

      butSnapshots.BackColor = miBackColor;
      butSnapshots.FlatAppearance.BorderColor = miBackColor;

      butSnapshots.FlatAppearance.MouseDownBackColor = butFocusColor;
      butSnapshots.FlatAppearance.MouseOverBackColor = butFocusColor;
      butSnapshots.ForeColor = butFGColor;

      // The active tab's header light is transparent, so its frame opens into the content panel
      // below. Inactive tabs get miBorderColor instead.
      miniPanelMainIcon.SetHeadLightColor(Color.Transparent);
      miniPanelMainIcon.BackColor = butBGColor;

      butMain.BackColor = butBGColor;
      butMain.FlatAppearance.BorderColor = butBGColor;

      butMain.FlatAppearance.MouseDownBackColor = butBGColor;
      butMain.FlatAppearance.MouseOverBackColor = butBGColor;

      panelMain.Show();
      panelGhosts.Hide();
      panelSnapshots.Hide();
    }
  }

  void Main_Form_GhostButton_Click(object sender, EventArgs e)
  {
    if (butGhosts.BackColor != butBGColor)
    {
      miniPanelMainIcon.SetHeadLightColor(miBorderColor);
      miniPanelMainIcon.BackColor = miBackColor;

      butMain.BackColor = miBackColor;
      butMain.FlatAppearance.BorderColor = miBackColor;

      butMain.FlatAppearance.MouseDownBackColor = butFocusColor;
      butMain.FlatAppearance.MouseOverBackColor = butFocusColor;
      butMain.ForeColor = butFGColor;

      miniPanelSnapshotIcon.SetHeadLightColor(miBorderColor);
      miniPanelSnapshotIcon.BackColor = miBackColor;

      butSnapshots.BackColor = miBackColor;
      butSnapshots.FlatAppearance.BorderColor = miBackColor;

      butSnapshots.FlatAppearance.MouseDownBackColor = butFocusColor;
      butSnapshots.FlatAppearance.MouseOverBackColor = butFocusColor;
      butSnapshots.ForeColor = butFGColor;

      miniPanelGhostIcon.SetHeadLightColor(Color.Transparent);
      miniPanelGhostIcon.BackColor = butBGColor;

      butGhosts.BackColor = butBGColor;
      butGhosts.FlatAppearance.BorderColor = butBGColor;

      butGhosts.FlatAppearance.MouseDownBackColor = butBGColor;
      butGhosts.FlatAppearance.MouseOverBackColor = butBGColor;

      panelGhosts.Show();
      panelSnapshots.Hide();
      panelMain.Hide();
    }
  }

  void Main_Form_SnapshotButton_Click(object sender, EventArgs e)
  {
    if (butSnapshots.BackColor != butBGColor)
    {
      miniPanelMainIcon.SetHeadLightColor(miBorderColor);
      miniPanelMainIcon.BackColor = miBackColor;

      butMain.BackColor = miBackColor;
      butMain.FlatAppearance.BorderColor = miBackColor;

      butMain.FlatAppearance.MouseDownBackColor = butFocusColor;
      butMain.FlatAppearance.MouseOverBackColor = butFocusColor;
      butMain.ForeColor = butFGColor;

      miniPanelGhostIcon.SetHeadLightColor(miBorderColor);
      miniPanelGhostIcon.BackColor = miBackColor;

      butGhosts.BackColor = miBackColor;
      butGhosts.FlatAppearance.BorderColor = miBackColor;

      butGhosts.FlatAppearance.MouseDownBackColor = butFocusColor;
      butGhosts.FlatAppearance.MouseOverBackColor = butFocusColor;
      butGhosts.ForeColor = butFGColor;

      miniPanelSnapshotIcon.SetHeadLightColor(Color.Transparent);
      miniPanelSnapshotIcon.BackColor = butBGColor;

      butSnapshots.BackColor = butBGColor;
      butSnapshots.FlatAppearance.BorderColor = butBGColor;

      butSnapshots.FlatAppearance.MouseDownBackColor = butBGColor;
      butSnapshots.FlatAppearance.MouseOverBackColor = butBGColor;

      panelSnapshots.Show();
      panelGhosts.Hide();
      panelMain.Hide();
    }
  }

  void Main_Form_MainButton_MouseEnter(object sender, EventArgs e)
  {
    if (butMain.BackColor != butBGColor)
    {
      butMain.ForeColor = butFocusTextColor;
    }
  }

  void Main_Form_GhostButton_MouseEnter(object sender, EventArgs e)
  {
    if (butGhosts.BackColor != butBGColor)
    {
      butGhosts.ForeColor = butFocusTextColor;
    }
  }

  void Main_Form_SnapshotButton_MouseEnter(object sender, EventArgs e)
  {
    if (butSnapshots.BackColor != butBGColor)
    {
      butSnapshots.ForeColor = butFocusTextColor;
    }
  }

  void Main_Form_MainButton_MouseLeave(object sender, EventArgs e)
  {
    if (butMain.BackColor != butBGColor)
    {
      butMain.ForeColor = butFGColor;
    }
  }

  void Main_Form_GhostButton_MouseLeave(object sender, EventArgs e)
  {
    if (butGhosts.BackColor != butBGColor)
    {
      butGhosts.ForeColor = butFGColor;
    }
  }

  void Main_Form_SnapshotButton_MouseLeave(object sender, EventArgs e)
  {
    if (butSnapshots.BackColor != butBGColor)
    {
      butSnapshots.ForeColor = butFGColor;
    }
  }

  void Main_Form_MainButton_Resize(object sender, EventArgs e)
  {
    // The frame panel is kept 2 pixels larger than its button, which sits 1 pixel inside it as set
    // in Main_Form_PositionsUpdate.
    miniPanelMainIcon.Size = new Size(butMain.Size.Width + 2, butMain.Size.Height + 2);

  }
  void Main_Form_GhostButton_Resize(object sender, EventArgs e)
  {
    miniPanelGhostIcon.Size = new Size(butGhosts.Size.Width + 2, butGhosts.Size.Height + 2);
  }
  void Main_Form_SnapshotButton_Resize(object sender, EventArgs e)
  {
    miniPanelSnapshotIcon.Size = new Size(butSnapshots.Size.Width + 2, butSnapshots.Size.Height + 2);

  }
  void Main_Form_OnResize(object sender, EventArgs e)
  {
    try
    {
      if (PreviewPanelInstance != null)
      {
        PreviewPanelInstance.Size = panelMain.Size;
      }

      if (ImagePanelInstance != null)
      {
        ImagePanelInstance.Size = panelMain.Size;
      }

      if (VideoPanelInstance != null)
      {
        VideoPanelInstance.Size = panelMain.Size;
      }
    }
    catch { }
  }
  /// <summary>
  /// When any panel reports busy, closing waits on an OK/Cancel dialog, and Cancel keeps the window
  /// open. Otherwise the process ends through Environment.Exit, which does not return, so
  /// Application.Exit after it is never reached. Exceptions are swallowed, and the close then
  /// proceeds normally.
  /// </summary>
  void Main_Form_OnClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
  {
    try
    {
      bool passes = true;

      // VideoPanelInstance is null on systems older than NT 6.2, so it is checked before IsBusy.
      if (PreviewPanelInstance.IsBusy || ImagePanelInstance.IsBusy || (VideoPanelInstance != null && VideoPanelInstance.IsBusy))
      {
        ErrorDialog message = new ErrorDialog(EnvInfo.GetText(StringResolver.Get(-730713191), StringResolver.Get(-730717676)),
                                              EnvInfo.GetText(StringResolver.Get(-730713191), StringResolver.Get(-730717670)),
                                              EnvInfo.GetText(StringResolver.Get(-730713598), StringResolver.Get(-730715799)) + StringResolver.Get(-730717447) +
                                              EnvInfo.GetText(StringResolver.Get(-730713191), StringResolver.Get(-730715815)),
                                              ErrorDialog.DialogIconType.Custom, ErrorDialog.DialogButtonSet.OkCancel, false,
                                              (Bitmap)ImageHelper.Resize(SystemIcons.Exclamation.ToBitmap(), StandardIconSize / 2, StandardIconSize / 2));
        if (message.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
          passes = false;
      }

      if (passes == false)
        e.Cancel = true;
      else
      {
        Environment.Exit(0);
        Application.Exit();
      }
    }
    catch { }
  }
  void LoadFormAttributes()
  {
    try
    {
      this.Size = new Size(800, 600);

      this.MinimumSize = new Size(600, 400);

      System.Drawing.Rectangle screenArea = Screen.PrimaryScreen.Bounds;

      //Must be low
      if (screenArea.Height < this.Size.Height)
        this.Size = new Size(this.Size.Width, screenArea.Height);
      else this.Size = new Size(this.Size.Width, screenArea.Height - Convert.ToInt32(screenArea.Height * 0.2));
      // The width is set to the height plus 34%. For example, a 1080-pixel screen gives a height
      // of 1080 - 216 = 864 and a width of 864 + 294 = 1158, which is then clamped to the screen
      // width.
      this.Size = new Size(this.Size.Height + Convert.ToInt32(this.Size.Height * 0.34), this.Size.Height);

      //Must be thin
      if (screenArea.Width < this.Size.Width)
        this.Size = new Size(screenArea.Width, this.Size.Height);


      //Calculate image size
      int miniPanelSize = TitleBar.Size.Height - Convert.ToInt32(TitleBar.Size.Height * 0.25); //Convert 25% of the image in all borders
      TitleBarToolStrip.ImageScalingSize = new Size(miniPanelSize - 4, miniPanelSize - 4);  // -4 to add some extra space
      CompanionToolStrip.ImageScalingSize = new Size(miniPanelSize - 4, miniPanelSize - 4);// -4 to add some extra space

      // StandardIconSize is set here, after the icons it sizes are scaled. InitializeIcons runs
      // after this method, so it reads the updated value.
      StandardIconSize = miniPanelSize;
    }
    catch { }
  }

  void Main_Form_PositionsUpdate()
  {
    //Dock panel
    TitleBar.Size = new Size(this.ClientRectangle.Size.Width, TitleBar.Size.Height);

    //Leftmost dock button
    miniPanelMainIcon.Location = new Point(10, TitleBar.Location.Y + TitleBar.Size.Height + 10);

    butMain.Location = new Point(miniPanelMainIcon.Location.X + 1, miniPanelMainIcon.Location.Y + 1);

    // The window panel starts 1 pixel above the bottom of the tab frame so the tab and the content
    // border overlap.
    windowPanel.Location = new Point(miniPanelMainIcon.Location.X, miniPanelMainIcon.Location.Y + miniPanelMainIcon.Size.Height - 1);

    panelMain.Location = new Point(windowPanel.Location.X + 4, windowPanel.Location.Y + 4);

    panelGhosts.Location = new Point(windowPanel.Location.X + 4, windowPanel.Location.Y + 4);

    panelSnapshots.Location = new Point(windowPanel.Location.X + 4, windowPanel.Location.Y + 4);

    // The window panel fills the client area down to a 10-pixel margin on the right and bottom.
    // The three content panels sit inside it with a 4-pixel inset on each side, which is where the
    // -8 comes from.
    windowPanel.Size = new Size(this.ClientSize.Width - (windowPanel.Location.X) - 10, this.ClientSize.Height - 10 - (miniPanelMainIcon.Location.Y) - (miniPanelMainIcon.Size.Height));
    panelMain.Size = new Size(windowPanel.Size.Width - 8, windowPanel.Size.Height - 8);

    panelGhosts.Size = new Size(windowPanel.Size.Width - 8, windowPanel.Size.Height - 8);

    panelSnapshots.Size = new Size(windowPanel.Size.Width - 8, windowPanel.Size.Height - 8);

    //Right dock button
    CompanionToolStrip.Location = new Point(windowPanel.Location.X + windowPanel.Size.Width - CompanionToolStrip.Size.Width + 2, TitleBar.Size.Height + 3);

    TitleBarToolStrip.Location = new Point(TitleBar.Size.Width - 10 - TitleBarToolStrip.Size.Width + 2, TitleBar.Size.Height / 2 - TitleBarToolStrip.Size.Height / 2);

    // The tabs are laid out left to right, each 5 pixels after the previous frame. The ghost frame
    // is placed from the main frame's current size, which tracks its button's AutoSize.
    miniPanelGhostIcon.Location = new Point(miniPanelMainIcon.Location.X + miniPanelMainIcon.Size.Width + 5, miniPanelMainIcon.Location.Y);

    butGhosts.Location = new Point(miniPanelGhostIcon.Location.X + 1, miniPanelGhostIcon.Location.Y + 1);

    miniPanelSnapshotIcon.Location = new Point(miniPanelGhostIcon.Location.X + miniPanelGhostIcon.Size.Width + 5, miniPanelGhostIcon.Location.Y);

    butSnapshots.Location = new Point(miniPanelSnapshotIcon.Location.X + 1, miniPanelSnapshotIcon.Location.Y + 1);

    try
    {
      if (PreviewPanelInstance != null)
      {
        PreviewPanelInstance.Size = panelMain.Size;
      }

      if (ImagePanelInstance != null)
      {
        ImagePanelInstance.Size = panelMain.Size;
      }

      if (VideoPanelInstance != null)
      {
        VideoPanelInstance.Size = panelMain.Size;
      }
    }
    catch { }
  }

  #endregion Public Methods

  #region Private Methods

  /// <summary>
  /// Load the application icon.
  /// </summary>
  public static Icon GetAppIcon()
  {
    return IconProvider.LoadIcon();
  }

  /// <summary>
  /// Load the texts of the window and its buttons.
  /// </summary>
  void LoadTexts()
  {
    this.Text = PathHelper.GetFileTitle(Application.ExecutablePath);
    butMain.Text = EnvInfo.GetText(StringResolver.Get(-730713598), StringResolver.Get(-730714442));
    butGhosts.Text = EnvInfo.GetText(StringResolver.Get(-730713598), StringResolver.Get(-730714439));
    butSnapshots.Text = EnvInfo.GetText(StringResolver.Get(-730713598), StringResolver.Get(-730714452));
  }

  /// <summary>
  /// Load icons on the graphical interface.
  /// </summary>
  void InitializeIcons()
  {
    this.Icon = IconProvider.LoadIcon();

    string loadImageFile = string.Empty;
    try
    {
      loadImageFile = FindImagePath(StringResolver.Get(-730717295));
      if (loadImageFile != string.Empty)
      {
        // Button icons are half of StandardIconSize and are mirrored when the layout is
        // right-to-left. The clone is assigned so the temporary image can be disposed.
        Image img = ImageHelper.Resize(Image.FromFile(loadImageFile), StandardIconSize / 2, StandardIconSize / 2);
        if (ReverseIcons)
          img.RotateFlip(RotateFlipType.RotateNoneFlipX);
        butMain.Image = (Image)img.Clone();
        img.Dispose();
      }
      loadImageFile = FindImagePath(StringResolver.Get(-730715832));
      if (loadImageFile != string.Empty)
      {
        Image img = ImageHelper.Resize(Image.FromFile(loadImageFile), StandardIconSize / 2, StandardIconSize / 2);
        if (ReverseIcons)
          img.RotateFlip(RotateFlipType.RotateNoneFlipX);
        butGhosts.Image = (Image)img.Clone();
        img.Dispose();
      }
      loadImageFile = FindImagePath(StringResolver.Get(-730715860));
      if (loadImageFile != string.Empty)
      {
        // Draw the background on top on the .png
        Image paintForegroundImage = new Bitmap(StandardIconSize, StandardIconSize);
        Image paintImage = ImageHelper.Resize(Image.FromFile(loadImageFile), StandardIconSize, StandardIconSize);
        using (var graphics = Graphics.FromImage(paintForegroundImage))
        {
          graphics.Clear(Color.Transparent);

          using (SolidBrush brush = new SolidBrush(ColorProvider.GetColor(true)))
          {
            graphics.FillRectangle(brush, 0, 0, paintImage.Size.Width, paintImage.Size.Height);
          }

          Image scaledPaintImage = ImageHelper.Resize(paintImage, paintImage.Size.Width - 8, paintImage.Size.Height - 8);

          graphics.DrawImage(scaledPaintImage,
          new Rectangle(4, 4, scaledPaintImage.Size.Width, scaledPaintImage.Size.Height),
          new Rectangle(0, 0, scaledPaintImage.Size.Width, scaledPaintImage.Size.Height),
          GraphicsUnit.Pixel);
          graphics.Save();

          System.GC.SuppressFinalize(scaledPaintImage);
        }

        // ScaledIcon keeps the full-size composed icon for use elsewhere. The button gets a
        // half-size copy of it.
        ScaledIcon = (Image)paintForegroundImage.Clone();
        if (ReverseIcons)
          ScaledIcon.RotateFlip(RotateFlipType.RotateNoneFlipX);
        butSnapshots.Image = ImageHelper.Resize(ScaledIcon, StandardIconSize / 2, StandardIconSize / 2);
      }
    }
    catch
    {
    }
  }
  /// <summary>
  /// Configures and loads the starting colour scheme.
  /// </summary>
  void ConfigureDrawing()
  {
    // Each colour key is optional. When a key is missing or empty, the matching cached colour
    // (butBGColor, miBorderColor and the rest) keeps its default, and the tab handlers then compare
    // against that default.
    string colorTemp = Config.ReadValue("ColorWindowBore");

    if (!string.IsNullOrEmpty(colorTemp))
    {
      Color windowBoreColor = Config.ConvertFromHTML(colorTemp);

      windowPanel.BackColor = windowBoreColor;

      butMain.BackColor = windowBoreColor;
      butMain.FlatAppearance.MouseDownBackColor = windowBoreColor;
      butMain.FlatAppearance.MouseOverBackColor = windowBoreColor;

      miniPanelMainIcon.BackColor = windowBoreColor;
      miniPanelGhostIcon.BackColor = windowBoreColor;
      miniPanelSnapshotIcon.BackColor = windowBoreColor;

      butBGColor = windowBoreColor;

      panelGhosts.BackColor = windowBoreColor;

      panelMain.BackColor = windowBoreColor;

      panelSnapshots.BackColor = windowBoreColor;
    }

    //Bumpers (lines)
    colorTemp = Config.ReadValue("ColorMainBackGround");
    if (!string.IsNullOrEmpty(colorTemp))
    {
      Color mainBackColor = Config.ConvertFromHTML(colorTemp);

      windowPanel.SetHeadLightColor(mainBackColor);
      windowPanel.SetBoreColor(mainBackColor);
      windowPanel.SetTailLightColor(mainBackColor);
      windowPanel.SetBumperColor(mainBackColor);

      miniPanelMainIcon.SetHeadLightColor(Color.Transparent);
      miniPanelMainIcon.SetBoreColor(mainBackColor);
      miniPanelMainIcon.SetTailLightColor(mainBackColor);
      miniPanelMainIcon.SetBumperColor(mainBackColor);

      miniPanelGhostIcon.SetHeadLightColor(mainBackColor);
      miniPanelGhostIcon.SetBoreColor(mainBackColor);
      miniPanelGhostIcon.SetTailLightColor(mainBackColor);
      miniPanelGhostIcon.SetBumperColor(mainBackColor);

      miniPanelSnapshotIcon.SetHeadLightColor(mainBackColor);
      miniPanelSnapshotIcon.SetBoreColor(mainBackColor);
      miniPanelSnapshotIcon.SetTailLightColor(mainBackColor);
      miniPanelSnapshotIcon.SetBumperColor(mainBackColor);

      miBorderColor = mainBackColor;
    }

    //Buttons back color
    colorTemp = Config.ReadValue("ColorBackGround");
    if (!string.IsNullOrEmpty(colorTemp))
    {
      Color buttonBackColor = Config.ConvertFromHTML(colorTemp);

      butGhosts.BackColor = buttonBackColor;
      butSnapshots.BackColor = buttonBackColor;

      miBackColor = buttonBackColor;
    }

    //Buttons text
    colorTemp = Config.ReadValue("ColorButtonTitle");
    if (!string.IsNullOrEmpty(colorTemp))
    {
      Color buttonTitleColor = Config.ConvertFromHTML(colorTemp);

      butGhosts.ForeColor = buttonTitleColor;
      butSnapshots.ForeColor = buttonTitleColor;
      butFGColor = buttonTitleColor;
    }

    //Buttons back in focus color
    colorTemp = Config.ReadValue("ColorButtonFocus");
    if (!string.IsNullOrEmpty(colorTemp))
    {
      Color buttonFocusColor = Config.ConvertFromHTML(colorTemp);

      butGhosts.FlatAppearance.MouseDownBackColor = buttonFocusColor;
      butGhosts.FlatAppearance.MouseOverBackColor = buttonFocusColor;

      butSnapshots.FlatAppearance.MouseDownBackColor = buttonFocusColor;
      butSnapshots.FlatAppearance.MouseOverBackColor = buttonFocusColor;

      butFocusColor = buttonFocusColor;
    }

    //Buttons text on hover
    colorTemp = Config.ReadValue("ColorButtonFocusText");
    if (!string.IsNullOrEmpty(colorTemp))
    {
      Color buttonFocusTextColor = Config.ConvertFromHTML(colorTemp);

      butMain.ForeColor = buttonFocusTextColor;
      butFocusTextColor = buttonFocusTextColor;
    }
  }

  /// <summary>
  /// Load the global variables.
  /// </summary>
  private static void LoadGlobals()
  {
    ConfigFile = new IniFile(Application.StartupPath + StringResolver.Get(-730715726));
    LangFile = new IniFile(Application.StartupPath + StringResolver.Get(-730715741));
    EnvInfo = new EnvironmentInfo();

    // ReverseIcons follows the environment's right-to-left setting and decides whether button
    // icons are mirrored.
    if (EnvInfo.IsRightToLeft())
      ReverseIcons = true;
    else
      ReverseIcons = false;

    // Without a configured value, the default theme path is used. Otherwise the value is appended
    // to a fixed prefix under the startup path.
    string themeFolder = LangFile.ReadValue(StringResolver.Get(-730715745), StringResolver.Get(-730715763));
    if (string.IsNullOrEmpty(themeFolder))
      ThemePath = Application.StartupPath + StringResolver.Get(-730715535);
    else
      ThemePath = Application.StartupPath + StringResolver.Get(-730715537) + themeFolder;

    HelpFile = StringResolver.Get(-730715554);
    if (!LangFile.ReadAll().ToLower().Contains(StringResolver.Get(-730715577)))
      HelpFile = StringResolver.Get(-730715595);
  }

  /// <summary>
  /// Every panel that exists reloads when a watched file changes. This handler may run on a
  /// file-watcher thread, not the UI thread.
  /// </summary>
  protected override void OnFileSystemChanged(object sender, FileSystemEventArgs e)
  {
    if (PreviewPanelInstance != null)
    {
      PreviewPanelInstance.ReloadData();
    }

    if (ImagePanelInstance != null)
    {
      ImagePanelInstance.ReloadData();
    }

    if (VideoPanelInstance != null)
    {
      VideoPanelInstance.ReloadData();
    }
  }

  /// <summary>
  /// The result always holds the preview and image snapshots, plus a third only when the video
  /// panel exists, so it has either 2 or 3 entries.
  /// </summary>
  public static List<object> CollectStateSnapshots()
  {
    List<object> snapshots = new List<object>();
    snapshots.Add(PreviewPanelInstance.GetSnapshot());
    snapshots.Add(ImagePanelInstance.GetSnapshot());
    if (HasVideoPanel)
    {
      snapshots.Add(VideoPanelInstance.GetSnapshot());
    }
    return snapshots;
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing && components != null)
    {
      components.Dispose();
    }
    base.Dispose(disposing);
  }

  void Main_Form_Start()
  {
    panelMain = new System.Windows.Forms.Panel();
    panelGhosts = new System.Windows.Forms.Panel();
    panelSnapshots = new System.Windows.Forms.Panel();
    butGhosts = new System.Windows.Forms.Button();
    butMain = new System.Windows.Forms.Button();
    butSnapshots = new System.Windows.Forms.Button();
    miniPanelSnapshotIcon = new ColorBorderLabel();
    miniPanelGhostIcon = new ColorBorderLabel();
    miniPanelMainIcon = new ColorBorderLabel();
    windowPanel = new ColorBorderLabel();
    this.SuspendLayout();
    // 
    // panelMain
    // 
    panelMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
    panelMain.BackColor = Color.White;
    panelMain.Location = new Point(20, 89);
    panelMain.Name = StringResolver.Get(-730715586);
    panelMain.Size = new Size(215, 256);
    panelMain.TabIndex = 36;
    panelMain.Tag = StringResolver.Get(-730715607);
    // 
    // panelGhosts
    // 
    panelGhosts.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
    panelGhosts.BackColor = Color.White;
    panelGhosts.Location = new Point(263, 92);
    panelGhosts.Name = StringResolver.Get(-730715629);
    panelGhosts.Size = new Size(112, 256);
    panelGhosts.TabIndex = 37;
    panelGhosts.Tag = StringResolver.Get(-730715607);
    // 
    // panelSnapshots
    // 
    panelSnapshots.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
    panelSnapshots.BackColor = Color.White;
    panelSnapshots.Location = new Point(437, 90);
    panelSnapshots.Name = StringResolver.Get(-730715639);
    panelSnapshots.Size = new Size(112, 256);
    panelSnapshots.TabIndex = 37;
    panelSnapshots.Tag = StringResolver.Get(-730715607);
    // 
    // butGhosts
    // 
    butGhosts.AutoSize = true;
    butGhosts.BackColor = SystemColors.GradientInactiveCaption;
    butGhosts.FlatAppearance.BorderColor = Color.Silver;
    butGhosts.FlatAppearance.BorderSize = 0;
    butGhosts.FlatAppearance.MouseDownBackColor = SystemColors.ActiveCaption;
    butGhosts.FlatAppearance.MouseOverBackColor = SystemColors.ActiveCaption;
    butGhosts.FlatStyle = FlatStyle.Flat;
    butGhosts.ImageAlign = ContentAlignment.MiddleLeft;
    butGhosts.Location = new Point(64, 54);
    butGhosts.Name = StringResolver.Get(-730715419);
    butGhosts.Size = new Size(44, 30);
    butGhosts.TabIndex = 58;
    butGhosts.Text = StringResolver.Get(-730715413);
    butGhosts.TextAlign = ContentAlignment.MiddleLeft;
    butGhosts.TextImageRelation = TextImageRelation.ImageBeforeText;
    butGhosts.UseMnemonic = false;
    butGhosts.UseVisualStyleBackColor = false;
    butGhosts.Click += new EventHandler(Main_Form_GhostButton_Click);
    butGhosts.MouseEnter += new EventHandler(Main_Form_GhostButton_MouseEnter);
    butGhosts.MouseLeave += new EventHandler(Main_Form_GhostButton_MouseLeave);
    butGhosts.Resize += new EventHandler(Main_Form_GhostButton_Resize);
    // 
    // butMain
    // 
    butMain.AutoSize = true;
    butMain.BackColor = Color.White;
    butMain.FlatAppearance.BorderColor = Color.Silver;
    butMain.FlatAppearance.BorderSize = 0;
    butMain.FlatAppearance.MouseDownBackColor = SystemColors.ActiveCaption;
    butMain.FlatAppearance.MouseOverBackColor = SystemColors.ActiveCaption;
    butMain.FlatStyle = FlatStyle.Flat;
    butMain.ImageAlign = ContentAlignment.MiddleLeft;
    butMain.Location = new Point(12, 55);
    butMain.Name = StringResolver.Get(-730715426);
    butMain.Size = new Size(46, 30);
    butMain.TabIndex = 57;
    butMain.Text = StringResolver.Get(-730715444);
    butMain.TextAlign = ContentAlignment.MiddleLeft;
    butMain.TextImageRelation = TextImageRelation.ImageBeforeText;
    butMain.UseMnemonic = false;
    butMain.UseVisualStyleBackColor = false;
    butMain.Click += new EventHandler(Main_Form_MainButton_Click);
    butMain.MouseEnter += new EventHandler(Main_Form_MainButton_MouseEnter);
    butMain.MouseLeave += new EventHandler(Main_Form_MainButton_MouseLeave);
    butMain.Resize += new EventHandler(Main_Form_MainButton_Resize);
    // 
    // butSnapshots
    // 
    butSnapshots.AutoSize = true;
    butSnapshots.BackColor = SystemColors.GradientInactiveCaption;
    butSnapshots.FlatAppearance.BorderColor = Color.Silver;
    butSnapshots.FlatAppearance.BorderSize = 0;
    butSnapshots.FlatAppearance.MouseDownBackColor = SystemColors.ActiveCaption;
    butSnapshots.FlatAppearance.MouseOverBackColor = SystemColors.ActiveCaption;
    butSnapshots.FlatStyle = FlatStyle.Flat;
    butSnapshots.ImageAlign = ContentAlignment.MiddleLeft;
    butSnapshots.Location = new Point(114, 55);
    butSnapshots.Name = StringResolver.Get(-730715465);
    butSnapshots.Size = new Size(44, 30);
    butSnapshots.TabIndex = 61;
    butSnapshots.Text = StringResolver.Get(-730715483);
    butSnapshots.TextAlign = ContentAlignment.MiddleLeft;
    butSnapshots.TextImageRelation = TextImageRelation.ImageBeforeText;
    butSnapshots.UseMnemonic = false;
    butSnapshots.UseVisualStyleBackColor = false;
    butSnapshots.Click += new EventHandler(Main_Form_SnapshotButton_Click);
    butSnapshots.MouseEnter += new EventHandler(Main_Form_SnapshotButton_MouseEnter);
    butSnapshots.MouseLeave += new EventHandler(Main_Form_SnapshotButton_MouseLeave);
    butSnapshots.Resize += new EventHandler(Main_Form_SnapshotButton_Resize);
    // 
    // miniPanelSnapshotIcon
    // 
    miniPanelSnapshotIcon.BackColor = Color.White;
    miniPanelSnapshotIcon.SetHeadLightColor(Color.Silver);
    miniPanelSnapshotIcon.SetBoreColor(Color.Silver);
    miniPanelSnapshotIcon.SetTailLightColor(Color.Silver);
    miniPanelSnapshotIcon.SetBumperColor(Color.Silver);
    miniPanelSnapshotIcon.ImageAlign = ContentAlignment.TopCenter;
    miniPanelSnapshotIcon.Location = new Point(113, 54);
    miniPanelSnapshotIcon.Name = StringResolver.Get(-730715480);
    miniPanelSnapshotIcon.Padding = new Padding(5, 5, 5, 7);
    miniPanelSnapshotIcon.Size = new Size(45, 32);
    miniPanelSnapshotIcon.TabIndex = 62;
    miniPanelSnapshotIcon.TextAlign = ContentAlignment.BottomCenter;
    // 
    // miniPanelGhostIcon
    // 
    miniPanelGhostIcon.BackColor = Color.White;
    miniPanelGhostIcon.SetHeadLightColor(Color.Silver);
    miniPanelGhostIcon.SetBoreColor(Color.Silver);
    miniPanelGhostIcon.SetTailLightColor(Color.Silver);
    miniPanelGhostIcon.SetBumperColor(Color.Silver);
    miniPanelGhostIcon.ImageAlign = ContentAlignment.TopCenter;
    miniPanelGhostIcon.Location = new Point(63, 53);
    miniPanelGhostIcon.Name = StringResolver.Get(-730715494);
    miniPanelGhostIcon.Padding = new Padding(5, 5, 5, 7);
    miniPanelGhostIcon.Size = new Size(45, 32);
    miniPanelGhostIcon.TabIndex = 60;
    miniPanelGhostIcon.TextAlign = ContentAlignment.BottomCenter;
    // 
    // miniPanelMainIcon
    // 
    miniPanelMainIcon.BackColor = Color.White;
    miniPanelMainIcon.SetHeadLightColor(Color.Transparent);
    miniPanelMainIcon.SetBoreColor(Color.Silver);
    miniPanelMainIcon.SetTailLightColor(Color.Silver);
    miniPanelMainIcon.SetBumperColor(Color.Silver);
    miniPanelMainIcon.ImageAlign = ContentAlignment.TopCenter;
    miniPanelMainIcon.Location = new Point(12, 52);
    miniPanelMainIcon.Name = StringResolver.Get(-730715276);
    miniPanelMainIcon.Padding = new Padding(5, 5, 5, 7);
    miniPanelMainIcon.Size = new Size(46, 32);
    miniPanelMainIcon.TabIndex = 59;
    miniPanelMainIcon.TextAlign = ContentAlignment.BottomCenter;
    // 
    // windowPanel
    // 
    windowPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
    windowPanel.BackColor = Color.White;
    windowPanel.SetHeadLightColor(Color.SlateGray);
    windowPanel.SetBoreColor(Color.SlateGray);
    windowPanel.SetTailLightColor(Color.SlateGray);
    windowPanel.SetBumperColor(Color.SlateGray);
    windowPanel.Location = new Point(13, 83);
    windowPanel.Name = StringResolver.Get(-730715290);
    windowPanel.Size = new Size(560, 266);
    windowPanel.TabIndex = 28;
    // 
    // MainForm
    // 
    this.AutoScaleDimensions = new SizeF(6f, 13f);
    this.AutoScaleMode = AutoScaleMode.Font;
    this.BackColor = SystemColors.Control;
    this.BackgroundImageLayout = ImageLayout.None;
    this.ClientSize = new Size(584, 362);
    // Controls added earlier sit higher in the z-order, so the content panels and buttons draw
    // above windowPanel, which is added last.
    this.Controls.Add(panelMain);
    this.Controls.Add(panelSnapshots);
    this.Controls.Add(panelGhosts);
    this.Controls.Add(butSnapshots);
    this.Controls.Add(miniPanelSnapshotIcon);
    this.Controls.Add(butGhosts);
    this.Controls.Add(miniPanelGhostIcon);
    this.Controls.Add(butMain);
    this.Controls.Add(miniPanelMainIcon);
    this.Controls.Add(windowPanel);
    this.MinimumSize = new Size(550, 350);
    this.Name = StringResolver.Get(-730715304);
    this.RightToLeftLayout = true;
    this.StartPosition = FormStartPosition.CenterScreen;
    this.Text = StringResolver.Get(-730715313);
    this.FormClosing += new FormClosingEventHandler(Main_Form_OnClosing);
    this.Load += new EventHandler(Main_Form_Load);
    this.Resize += new EventHandler(Main_Form_OnResize);
    this.ResumeLayout(false);
    this.PerformLayout();
  }

  #endregion Private Methods

  #region Public Delegates

  public delegate void AppEventHandler(object sender, StatusEventArgs e);
  public delegate void AppStateHandler(object sender, ProgressEventArgs e);
  public delegate void AppNotifyHandler(object sender, CompletionEventArgs e);

  #endregion Public Delegates

  #region WORK_THREADS

  /// <summary>
  /// Application.Run blocks this thread for the splash's lifetime. The thread ends once the splash
  /// closes.
  /// </summary>
  static void work_CreateSplashWindow()
  {
    SplashForm = new SplashForm();
    Application.Run(SplashForm);
  }

  #endregion WORK_THREADS
}
