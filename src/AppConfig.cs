/*
 * Builds and runs the main window: a header bar, a toolbar with one launch button, and two tab
 * buttons that switch between a saved-items view and a checkpoint browser inside a bordered
 * content frame. The constructor fixes the start-up order. Designer controls come first. Then come
 * the shared settings (localizer, INI settings, theme store, image loader, icon size), held in
 * public statics that other classes read. After those come an executable check, window sizing,
 * theme colors, texts, images, layout and finally the two hosted views. Which tab is active is not
 * stored as a flag; it is read from whether a tab button's BackColor equals activeTabBackColor, so
 * ApplyTheme and both click handlers must keep those colors in step.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Management;
using System.Security;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Windows.Forms;

public sealed class AppConfig : Form
{

	public static Localizer Localizer;

	public static IniFile SettingsFile;

	public static SettingsStore ThemeReader;

	public static NoBorderToolStripRenderer MenuRenderer;

	private CheckpointBrowserControl checkpointBrowser;

	private SavedItemsView savedItemsView;

	public static string themeFolder;

	public static bool mirrorIcons;

	public static ImageLoader imageLoader;

	/// <summary>
	/// Designer-time default only; InitializeSettings replaces it with twice the message-box font
	/// height before any image is sized from it.
	/// </summary>
	public static int iconSize = 32;

	public static readonly string ConfigurationKey = TextLookup.Get(-1440964189);

	/// <summary>
	/// Set by ArrangeControls to the panel top minus half the space left below the panels.
	/// </summary>
	public static int contentOffsetY;

	public static readonly int LargeSize = 48;

	// The statics above under the names the views and the settings page read them by.
	public static NoBorderToolStripRenderer ToolBarRenderer
	{
		get { return MenuRenderer; }
	}

	public static Localizer LocalizedStrings
	{
		get { return Localizer; }
	}

	public static Localizer IniReader
	{
		get { return Localizer; }
	}

	public static SettingsStore ThemeSettings
	{
		get { return ThemeReader; }
	}

	public static SettingsStore ColorCodes
	{
		get { return ThemeReader; }
	}

	public static IniFile IniStore
	{
		get { return SettingsFile; }
	}

	public static ImageLoader IconLoader
	{
		get { return imageLoader; }
	}

	public static int ControlHeight
	{
		get { return iconSize; }
	}

	public static bool AnimationsEnabled
	{
		get { return mirrorIcons; }
	}

	public static bool IsRightToLeft
	{
		get { return mirrorIcons; }
	}

	public static string GetImage(string fileName)
	{
		return FindThemeFile(fileName);
	}

	/// <summary>
	/// Background of the selected tab and the page, set only by ApplyTheme; a tab button whose
	/// BackColor equals this is treated as the active tab by the hover and click handlers.
	/// </summary>
	private Color activeTabBackColor = default;

	/// <summary>
	/// Hover and press background given to whichever tab is not selected.
	/// </summary>
	private Color inactiveTabHoverColor = default;

	private Color inactiveTabBackColor = default;

	private Color tabHoverForeColor = default;

	private Color inactiveTabForeColor = default;

	/// <summary>
	/// Outline color from the theme, given to the unselected tab's bottom edge so it closes off
	/// against the content frame, while the selected tab's bottom edge is made transparent.
	/// </summary>
	private Color borderColor = default;

	private System.ComponentModel.IContainer components;

	private ColorSwatchPanel headerLabel;

	private ColorSwatchPanel contentFrame;

	private ColorSwatchPanel savedItemsFrame;

	private System.Windows.Forms.Button checkpointsButton;

	private ColorSwatchPanel checkpointsFrame;

	private TooltipToolStrip toolStrip;

	private System.Windows.Forms.ToolStripButton launchButton;

	private System.Windows.Forms.ImageList tabImages;

	private System.Windows.Forms.Button savedItemsButton;

	private System.Windows.Forms.Panel savedItemsPanel;

	private System.Windows.Forms.Panel checkpointsPanel;

	public AppConfig()
		: base()
	{
		// Must run first, because InitializeSettings assigns the tool strip's renderer and every
		// later step touches designer controls.
		this.InitializeComponent();
		WindowHandleHelper.RegisterInstance(System.IO.Path.GetFileNameWithoutExtension(Application.ExecutablePath));
		// Creates the statics (Localizer, ThemeReader, imageLoader, iconSize) that
		// VerifyExecutable, ApplyTheme, ApplyTexts and LoadImages read, so it has to precede them.
		this.InitializeSettings();
		Bootstrapper.Initialize();
		this.VerifyExecutable();
		// Runs before ArrangeControls, which derives every position and size from the resulting
		// ClientSize.
		this.SetWindowSize();
		ControlHelper.Apply(this);
		this.ApplyTheme();
		this.ApplyTexts();
		this.LoadImages();
		this.ArrangeControls();
		// Views are created last so they take the panel sizes ArrangeControls has just computed.
		this.CreateViews();
	}

	[STAThread()]
	private static void Main()
	{
		// StartupGuard decides whether this instance may run; when it refuses, no window is
		// created.
		if (!StartupGuard.CanStart())
		{
			return;
		}
		Application.EnableVisualStyles();
		Application.SetCompatibleTextRenderingDefault(false);
		Application.Run(new AppConfig());
	}

	private void AppConfig_Load(object sender, EventArgs e)
	{
		this.Icon = AppResources.GetIcon();
	}

	/// <summary>
	/// Panels are anchored on all sides and grow with the form; this copies their size to the
	/// hosted views. The null checks matter because SetWindowSize changes Size, raising Resize,
	/// before CreateViews has made the views.
	/// </summary>
	private void AppConfig_Resize(object sender, EventArgs e)
	{
		try
		{
			if (savedItemsView != null)
			{
				savedItemsView.Size = savedItemsPanel.Size;
			}
			if (checkpointBrowser != null)
			{
				checkpointBrowser.Size = checkpointsPanel.Size;
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Tab buttons auto-size to their text and image; the frame behind each is kept 2 pixels larger
	/// so its one-pixel border shows on every side of the button.
	/// </summary>
	private void SavedItemsButton_Resize(object sender, EventArgs e)
	{
		savedItemsFrame.Size = new Size(savedItemsButton.Size.Width + 2, savedItemsButton.Size.Height + 2);
	}

	private void CheckpointsButton_Resize(object sender, EventArgs e)
	{
		checkpointsFrame.Size = new Size(checkpointsButton.Size.Width + 2, checkpointsButton.Size.Height + 2);
	}

	/// <summary>
	/// Hover recoloring applies only to the unselected tab; the active tab keeps its colors.
	/// </summary>
	private void SavedItemsButton_MouseEnter(object sender, EventArgs e)
	{
		if (savedItemsButton.BackColor != activeTabBackColor)
		{
			savedItemsButton.ForeColor = tabHoverForeColor;
		}
	}

	private void SavedItemsButton_MouseLeave(object sender, EventArgs e)
	{
		if (savedItemsButton.BackColor != activeTabBackColor)
		{
			savedItemsButton.ForeColor = inactiveTabForeColor;
		}
	}

	private void CheckpointsButton_MouseEnter(object sender, EventArgs e)
	{
		if (checkpointsButton.BackColor != activeTabBackColor)
		{
			checkpointsButton.ForeColor = tabHoverForeColor;
		}
	}

	private void CheckpointsButton_MouseLeave(object sender, EventArgs e)
	{
		if (checkpointsButton.BackColor != activeTabBackColor)
		{
			checkpointsButton.ForeColor = inactiveTabForeColor;
		}
	}

	/// <summary>
	/// Does nothing if the checkpoints tab is already active. Otherwise it swaps the two tabs'
	/// styling. The saved-items tab takes the inactive colors and a visible bottom border. The
	/// checkpoints tab takes the page color with a transparent bottom edge so it merges into the
	/// content frame. Finally the panels are swapped.
	/// </summary>
	private void CheckpointsButton_Click(object sender, EventArgs e)
	{
		if (checkpointsButton.BackColor != activeTabBackColor)
		{
			savedItemsFrame.BottomBorderColor(borderColor);
			savedItemsFrame.BackColor = inactiveTabBackColor;
			savedItemsButton.BackColor = inactiveTabBackColor;
			savedItemsButton.FlatAppearance.BorderColor = inactiveTabBackColor;
			savedItemsButton.FlatAppearance.MouseDownBackColor = inactiveTabHoverColor;
			savedItemsButton.FlatAppearance.MouseOverBackColor = inactiveTabHoverColor;
			savedItemsButton.ForeColor = inactiveTabForeColor;
			checkpointsFrame.BottomBorderColor(Color.Transparent);
			checkpointsFrame.BackColor = activeTabBackColor;
			checkpointsButton.BackColor = activeTabBackColor;
			checkpointsButton.FlatAppearance.BorderColor = activeTabBackColor;
			checkpointsButton.FlatAppearance.MouseDownBackColor = activeTabBackColor;
			checkpointsButton.FlatAppearance.MouseOverBackColor = activeTabBackColor;
			checkpointsPanel.Show();
			savedItemsPanel.Hide();
		}
	}

	/// <summary>
	/// Mirror of CheckpointsButton_Click with the roles reversed; the same already-active check
	/// makes repeated clicks do nothing.
	/// </summary>
	private void SavedItemsButton_Click(object sender, EventArgs e)
	{
		if (savedItemsButton.BackColor != activeTabBackColor)
		{
			checkpointsFrame.BottomBorderColor(borderColor);
			checkpointsFrame.BackColor = inactiveTabBackColor;
			checkpointsButton.BackColor = inactiveTabBackColor;
			checkpointsButton.FlatAppearance.BorderColor = inactiveTabBackColor;
			checkpointsButton.FlatAppearance.MouseDownBackColor = inactiveTabHoverColor;
			checkpointsButton.FlatAppearance.MouseOverBackColor = inactiveTabHoverColor;
			checkpointsButton.ForeColor = inactiveTabForeColor;
			savedItemsFrame.BottomBorderColor(Color.Transparent);
			savedItemsFrame.BackColor = activeTabBackColor;
			savedItemsButton.BackColor = activeTabBackColor;
			savedItemsButton.FlatAppearance.BorderColor = activeTabBackColor;
			savedItemsButton.FlatAppearance.MouseDownBackColor = activeTabBackColor;
			savedItemsButton.FlatAppearance.MouseOverBackColor = activeTabBackColor;
			savedItemsPanel.Show();
			checkpointsPanel.Hide();
		}
	}

	private void LaunchButton_Click(object sender, EventArgs e)
	{
		try
		{
			// Starts a program from the startup folder, passing a fixed prefix followed by this
			// executable's name without extension.
			Process.Start(Application.StartupPath + TextLookup.Get(-1440964163), TextLookup.Get(-1440961182) + Path.GetFileNameWithoutExtension(Application.ExecutablePath));
		}
		catch (Exception ex)
		{
			// A missing or failing companion program is reported; the dialog shows the error icon.
			new InputDialog(Text, launchButton.Text, ex.Message, InputDialog.DialogIcon.Error, InputDialog.DialogButtons.OK, false, null).ShowDialog();
		}
	}

	private void VerifyExecutable()
	{
		// Compares a formatted description of the running executable with a fixed expected text.
		// On any difference a localized error dialog is shown. After it closes, the application
		// exits and the process is killed, so the constructor never finishes.
		if (FileInfoFormatter.Format(Application.ExecutablePath) != TextLookup.Get(-1440964222))
		{
			InputDialog dialog = new InputDialog(Localizer.GetText(TextLookup.Get(-1440961467), TextLookup.Get(-1440964201)), Localizer.GetText(TextLookup.Get(-1440961467), TextLookup.Get(-1440961449)), Localizer.GetText(TextLookup.Get(-1440961467), TextLookup.Get(-1440964125)), InputDialog.DialogIcon.Error, InputDialog.DialogButtons.OK, false, ImageHelper.Resize(SystemIcons.Error.ToBitmap(), iconSize / 2, iconSize / 2));
			dialog.ShowDialog();
			Application.Exit();
			Process.GetCurrentProcess().Kill();
		}
	}

	/// <summary>
	/// Each theme entry is optional: an absent or empty value leaves the designer color and the
	/// matching field unchanged. The page color also becomes activeTabBackColor and goes to the
	/// saved-items tab, which starts selected. The inactive tab colors go to the checkpoints tab,
	/// matching CreateViews hiding the checkpoints panel.
	/// </summary>
	private void ApplyTheme()
	{
		string value = ThemeReader.ReadValue(TextLookup.Get(-1440961483));
		if (!string.IsNullOrEmpty(value))
		{
			Color windowColor = ThemeReader.ParseColor(value);
			this.BackColor = windowColor;
			toolStrip.BackColor = windowColor;
		}
		value = ThemeReader.ReadValue(TextLookup.Get(-1440963705));
		if (!string.IsNullOrEmpty(value))
		{
			Color headerColor = ThemeReader.ParseColor(value);
			headerLabel.BackColor = headerColor;
		}
		value = ThemeReader.ReadValue(TextLookup.Get(-1440963639));
		if (!string.IsNullOrEmpty(value))
		{
			headerLabel.ForeColor = ThemeReader.ParseColor(value);
		}
		value = ThemeReader.ReadValue(TextLookup.Get(-1440963606));
		if (!string.IsNullOrEmpty(value))
		{
			headerLabel.BottomBorderColor(ThemeReader.ParseColor(value));
		}
		value = ThemeReader.ReadValue(TextLookup.Get(-1440961503));
		if (!string.IsNullOrEmpty(value))
		{
			Color pageColor = ThemeReader.ParseColor(value);
			savedItemsPanel.BackColor = pageColor;
			checkpointsPanel.BackColor = pageColor;
			savedItemsButton.BackColor = pageColor;
			savedItemsButton.FlatAppearance.MouseDownBackColor = pageColor;
			savedItemsButton.FlatAppearance.MouseOverBackColor = pageColor;
			checkpointsFrame.BackColor = pageColor;
			savedItemsFrame.BackColor = pageColor;
			activeTabBackColor = pageColor;
		}
		value = ThemeReader.ReadValue(TextLookup.Get(-1440961425));
		if (!string.IsNullOrEmpty(value))
		{
			Color frameColor = ThemeReader.ParseColor(value);
			contentFrame.BottomBorderColor(frameColor);
			contentFrame.TopBorderColor(frameColor);
			contentFrame.RightBorderColor(frameColor);
			contentFrame.LeftBorderColor(frameColor);
			// The saved-items tab starts active, so its bottom edge stays transparent while the
			// checkpoints tab gets the full outline.
			savedItemsFrame.BottomBorderColor(Color.Transparent);
			savedItemsFrame.TopBorderColor(frameColor);
			savedItemsFrame.RightBorderColor(frameColor);
			savedItemsFrame.LeftBorderColor(frameColor);
			checkpointsFrame.BottomBorderColor(frameColor);
			checkpointsFrame.TopBorderColor(frameColor);
			checkpointsFrame.RightBorderColor(frameColor);
			checkpointsFrame.LeftBorderColor(frameColor);
			borderColor = frameColor;
		}
		value = ThemeReader.ReadValue(TextLookup.Get(-1440964100));
		if (!string.IsNullOrEmpty(value))
		{
			Color hoverForeColor = ThemeReader.ParseColor(value);
			savedItemsButton.ForeColor = hoverForeColor;
			tabHoverForeColor = hoverForeColor;
		}
		value = ThemeReader.ReadValue(TextLookup.Get(-1440964153));
		if (!string.IsNullOrEmpty(value))
		{
			Color tabBackColor = ThemeReader.ParseColor(value);
			checkpointsButton.BackColor = tabBackColor;
			inactiveTabBackColor = tabBackColor;
		}
		value = ThemeReader.ReadValue(TextLookup.Get(-1440964138));
		if (!string.IsNullOrEmpty(value))
		{
			Color tabForeColor = ThemeReader.ParseColor(value);
			checkpointsButton.ForeColor = tabForeColor;
			inactiveTabForeColor = tabForeColor;
		}
		value = ThemeReader.ReadValue(TextLookup.Get(-1440964295));
		if (!string.IsNullOrEmpty(value))
		{
			Color hoverColor = ThemeReader.ParseColor(value);
			checkpointsButton.FlatAppearance.MouseDownBackColor = hoverColor;
			checkpointsButton.FlatAppearance.MouseOverBackColor = hoverColor;
			inactiveTabHoverColor = hoverColor;
		}
		value = ThemeReader.ReadValue(TextLookup.Get(-1440964100));
		if (!string.IsNullOrEmpty(value))
		{
			tabHoverForeColor = ThemeReader.ParseColor(value);
		}
	}

	/// <summary>
	/// Tab icons are drawn at half of iconSize; for example a 16-pixel font gives iconSize 32 and
	/// 16 by 16 tab images. For right-to-left languages each image is flipped horizontally. An
	/// exception anywhere stops loading at that point, leaving later images unset.
	/// </summary>
	private void LoadImages()
	{
		try
		{
			tabImages.ImageSize = new Size(iconSize / 2, iconSize / 2);
			IconBundle icon = imageLoader.Load(Application.StartupPath + TextLookup.Get(-1440964344));
			tabImages.Images.Add(ImageHelper.Resize(icon.SmallImage, iconSize / 2, iconSize / 2));
			Image image = tabImages.Images[tabImages.Images.Count - 1];
			if (mirrorIcons)
			{
				image.RotateFlip(RotateFlipType.RotateNoneFlipX);
			}
			savedItemsButton.Image = (Image)image.Clone();
			image.Dispose();
			icon = null;
			// With no checkpoint icon path the checkpoints tab and its frame are hidden, leaving
			// only the saved-items tab.
			string checkpointIconPath = CheckpointStore.GetIconPath();
			if (!string.IsNullOrEmpty(checkpointIconPath))
			{
				icon = imageLoader.Load(checkpointIconPath);
				tabImages.Images.Add(ImageHelper.Resize(icon.SmallImage, iconSize / 2, iconSize / 2));
				image = tabImages.Images[tabImages.Images.Count - 1];
				if (mirrorIcons)
				{
					image.RotateFlip(RotateFlipType.RotateNoneFlipX);
				}
				checkpointsButton.Image = (Image)image.Clone();
				image.Dispose();
				icon = null;
			}
			else
			{
				checkpointsButton.Visible = false;
				checkpointsFrame.Visible = false;
			}
			launchButton.Image = imageLoader.Load(Application.StartupPath + TextLookup.Get(-1440964163)).LargeImage;
			GC.SuppressFinalize(imageLoader);
		}
		catch
		{
		}
	}

	/// <summary>
	/// Starts at 800 by 600 and then sizes to the primary screen. A screen at least 600 high gives
	/// a height of 60 percent of it, otherwise the whole screen height is used. The width is 1.4
	/// times the height, clamped to the screen width. For a 1920 by 1080 screen: 1080 - 432 = 648
	/// high, 648 + 259 = 907 wide, minimum 897 by 638.
	/// </summary>
	private void SetWindowSize()
	{
		Size = new Size(800, 600);
		this.MinimumSize = new Size(200, 100);
		Rectangle screenBounds = Screen.PrimaryScreen.Bounds;
		int height = 0;
		if (screenBounds.Height < Size.Height)
		{
			height = screenBounds.Height;
		}
		else
		{
			height = screenBounds.Height - Convert.ToInt32(screenBounds.Height * 0.4);
		}
		Size = new Size(height + Convert.ToInt32(height * 0.4), height);
		if (screenBounds.Width < Size.Width)
		{
			Size = new Size(screenBounds.Width, Size.Height);
		}
		this.MinimumSize = new Size(Size.Width - 10, Size.Height - 10);
		// Toolbar images are 4 pixels smaller than iconSize, for example 28 for an iconSize of 32.
		toolStrip.ImageScalingSize = new Size(iconSize - 4, iconSize - 4);
	}

	/// <summary>
	/// Places everything below the header with 10-pixel margins. Each tab button sits 1 pixel
	/// inside its frame. The content frame starts 1 pixel above the bottom of the saved-items
	/// frame, so the tab edges overlap the content border. Both panels sit 1 pixel inside the
	/// content frame on every side, and the checkpoints tab follows 5 pixels right of the
	/// saved-items tab.
	/// </summary>
	private void ArrangeControls()
	{
		savedItemsFrame.Location = new Point(10, headerLabel.Location.Y + headerLabel.Size.Height + 10);
		savedItemsButton.Location = new Point(savedItemsFrame.Location.X + 1, savedItemsFrame.Location.Y + 1);
		contentFrame.Location = new Point(savedItemsFrame.Location.X, savedItemsFrame.Location.Y + savedItemsFrame.Size.Height - 1);
		savedItemsPanel.Location = new Point(contentFrame.Location.X + 1, contentFrame.Location.Y + 1);
		checkpointsPanel.Location = new Point(contentFrame.Location.X + 1, contentFrame.Location.Y + 1);
		contentFrame.Size = new Size(ClientSize.Width - contentFrame.Location.X - 10, ClientSize.Height - 10 - savedItemsFrame.Location.Y - savedItemsFrame.Size.Height);
		savedItemsPanel.Size = new Size(contentFrame.Size.Width - 2, contentFrame.Size.Height - 2);
		checkpointsPanel.Size = new Size(contentFrame.Size.Width - 2, contentFrame.Size.Height - 2);
		// Right-aligns the toolbar with the content frame's right edge, just under the header.
		toolStrip.Location = new Point(contentFrame.Location.X + contentFrame.Size.Width - toolStrip.Size.Width + 2, headerLabel.Size.Height + 3);
		checkpointsFrame.Location = new Point(savedItemsFrame.Location.X + savedItemsFrame.Size.Width + 5, savedItemsFrame.Location.Y);
		checkpointsButton.Location = new Point(checkpointsFrame.Location.X + 1, checkpointsFrame.Location.Y + 1);
		// Example: panel top 100, client height 600 and panel height 480 leave 20 pixels below, so
		// contentOffsetY is 100 - 10 = 90.
		contentOffsetY = checkpointsPanel.Location.Y - (ClientSize.Height - checkpointsPanel.Size.Height - checkpointsPanel.Location.Y) / 2;
	}

	private void ApplyTexts()
	{
		this.Text = Localizer.GetText(TextLookup.Get(-1440961059), TextLookup.Get(-1440964323));
		headerLabel.Text = Localizer.GetText(TextLookup.Get(-1440961059), TextLookup.Get(-1440964248));
		launchButton.Text = Localizer.GetText(TextLookup.Get(-1440964250), TextLookup.Get(-1440964323));
		// Tab captions get a fixed prefix before the localized text.
		checkpointsButton.Text = TextLookup.Get(-1440961174) + Localizer.GetText(TextLookup.Get(-1440961059), TextLookup.Get(-1440964239));
		savedItemsButton.Text = TextLookup.Get(-1440961174) + Localizer.GetText(TextLookup.Get(-1440961059), TextLookup.Get(-1440964276));
	}

	private void InitializeSettings()
	{
		this.SetStyle(ControlStyles.DoubleBuffer, true);
		Control.CheckForIllegalCrossThreadCalls = false;
		// Computed before the ImageLoader is built, since the loader takes it as its size.
		iconSize = SystemFonts.MessageBoxFont.Height * 2;
		Localizer = new Localizer();
		SettingsFile = new IniFile(Application.StartupPath + TextLookup.Get(-1440964263));
		imageLoader = new ImageLoader(iconSize);
		if (Localizer.IsRightToLeft())
		{
			mirrorIcons = true;
		}
		else
		{
			mirrorIcons = false;
		}
		// An empty or missing theme name selects a default folder; otherwise the named theme's
		// folder under the startup path is used, and ThemeReader reads colors from it.
		string themeName = SettingsFile.ReadValue(TextLookup.Get(-1440964435), TextLookup.Get(-1440964417));
		if (string.IsNullOrEmpty(themeName))
		{
			themeFolder = Application.StartupPath + TextLookup.Get(-1440964469);
		}
		else
		{
			themeFolder = Application.StartupPath + TextLookup.Get(-1440964451) + themeName;
		}
		ThemeReader = new SettingsStore(themeFolder);
		MenuRenderer = new NoBorderToolStripRenderer();
		toolStrip.Renderer = MenuRenderer;
	}

	private void CreateViews()
	{
		savedItemsView = new SavedItemsView();
		savedItemsPanel.Controls.Add(savedItemsView);
		checkpointBrowser = new CheckpointBrowserControl();
		checkpointsPanel.Controls.Add(checkpointBrowser);
		// The saved-items panel is shown first and the checkpoints panel hidden, matching the tab
		// colors ApplyTheme set.
		checkpointsPanel.Hide();
		savedItemsView.Size = savedItemsPanel.Size;
		checkpointBrowser.Size = checkpointsPanel.Size;
	}

	/// <summary>
	/// Looks in the current theme folder first, then in a fallback folder under the startup path;
	/// returns an empty string when neither holds the file, so callers must check for it.
	/// </summary>
	public static string FindThemeFile(string fileName)
	{
		string path = string.Empty;
		if (File.Exists(themeFolder + TextLookup.Get(-1440961224) + fileName))
		{
			path = themeFolder + TextLookup.Get(-1440961224) + fileName;
		}
		else if (File.Exists(Application.StartupPath + TextLookup.Get(-1440964370) + fileName))
		{
			path = Application.StartupPath + TextLookup.Get(-1440964370) + fileName;
		}
		return path;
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
	/// Designer layout; positions and sizes here are replaced at run time by SetWindowSize and
	/// ArrangeControls, and colors by ApplyTheme where the theme provides them.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this.tabImages = new System.Windows.Forms.ImageList(this.components);
		this.savedItemsButton = new System.Windows.Forms.Button();
		this.checkpointsButton = new System.Windows.Forms.Button();
		this.savedItemsPanel = new System.Windows.Forms.Panel();
		this.checkpointsPanel = new System.Windows.Forms.Panel();
		this.checkpointsFrame = new ColorSwatchPanel();
		this.savedItemsFrame = new ColorSwatchPanel();
		this.toolStrip = new TooltipToolStrip();
		this.launchButton = new System.Windows.Forms.ToolStripButton();
		this.headerLabel = new ColorSwatchPanel();
		this.contentFrame = new ColorSwatchPanel();
		this.toolStrip.SuspendLayout();
		this.SuspendLayout();
		this.tabImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
		this.tabImages.ImageSize = new System.Drawing.Size(16, 16);
		this.tabImages.TransparentColor = System.Drawing.Color.Transparent;
		this.savedItemsButton.AutoSize = true;
		this.savedItemsButton.BackColor = System.Drawing.Color.White;
		this.savedItemsButton.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
		this.savedItemsButton.FlatAppearance.BorderSize = 0;
		this.savedItemsButton.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ActiveCaption;
		this.savedItemsButton.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ActiveCaption;
		this.savedItemsButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.savedItemsButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.savedItemsButton.Location = new System.Drawing.Point(16, 52);
		this.savedItemsButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
		this.savedItemsButton.Name = TextLookup.Get(-1440964361);
		this.savedItemsButton.Size = new System.Drawing.Size(55, 37);
		this.savedItemsButton.TabIndex = 0;
		this.savedItemsButton.Text = TextLookup.Get(-1440964412);
		this.savedItemsButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.savedItemsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
		this.savedItemsButton.UseMnemonic = false;
		this.savedItemsButton.UseVisualStyleBackColor = false;
		this.savedItemsButton.Click += new System.EventHandler(this.SavedItemsButton_Click);
		this.savedItemsButton.MouseEnter += new System.EventHandler(this.SavedItemsButton_MouseEnter);
		this.savedItemsButton.MouseLeave += new System.EventHandler(this.SavedItemsButton_MouseLeave);
		this.savedItemsButton.Resize += new System.EventHandler(this.SavedItemsButton_Resize);
		this.checkpointsButton.AutoSize = true;
		this.checkpointsButton.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
		this.checkpointsButton.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
		this.checkpointsButton.FlatAppearance.BorderSize = 0;
		this.checkpointsButton.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ActiveCaption;
		this.checkpointsButton.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ActiveCaption;
		this.checkpointsButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.checkpointsButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.checkpointsButton.Location = new System.Drawing.Point(79, 52);
		this.checkpointsButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
		this.checkpointsButton.Name = TextLookup.Get(-1440964399);
		this.checkpointsButton.Size = new System.Drawing.Size(51, 37);
		this.checkpointsButton.TabIndex = 1;
		this.checkpointsButton.Text = TextLookup.Get(-1440964575);
		this.checkpointsButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.checkpointsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
		this.checkpointsButton.UseMnemonic = false;
		this.checkpointsButton.UseVisualStyleBackColor = false;
		this.checkpointsButton.Click += new System.EventHandler(this.CheckpointsButton_Click);
		this.checkpointsButton.MouseEnter += new System.EventHandler(this.CheckpointsButton_MouseEnter);
		this.checkpointsButton.MouseLeave += new System.EventHandler(this.CheckpointsButton_MouseLeave);
		this.checkpointsButton.Resize += new System.EventHandler(this.CheckpointsButton_Resize);
		this.savedItemsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
		this.savedItemsPanel.BackColor = System.Drawing.Color.White;
		this.savedItemsPanel.Location = new System.Drawing.Point(20, 91);
		this.savedItemsPanel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
		this.savedItemsPanel.Name = TextLookup.Get(-1440964547);
		this.savedItemsPanel.Size = new System.Drawing.Size(184, 246);
		this.savedItemsPanel.TabIndex = 58;
		this.savedItemsPanel.Tag = TextLookup.Get(-1440964608);
		this.checkpointsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
		this.checkpointsPanel.BackColor = System.Drawing.Color.White;
		this.checkpointsPanel.Location = new System.Drawing.Point(212, 91);
		this.checkpointsPanel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
		this.checkpointsPanel.Name = TextLookup.Get(-1440964578);
		this.checkpointsPanel.Size = new System.Drawing.Size(149, 233);
		this.checkpointsPanel.TabIndex = 3;
		this.checkpointsPanel.Tag = TextLookup.Get(-1440964608);
		this.checkpointsFrame.BackColor = System.Drawing.Color.White;
		this.checkpointsFrame.BottomBorderColor(System.Drawing.Color.Silver);
		this.checkpointsFrame.TopBorderColor(System.Drawing.Color.Silver);
		this.checkpointsFrame.RightBorderColor(System.Drawing.Color.Silver);
		this.checkpointsFrame.LeftBorderColor(System.Drawing.Color.Silver);
		this.checkpointsFrame.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
		this.checkpointsFrame.Location = new System.Drawing.Point(77, 50);
		this.checkpointsFrame.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.checkpointsFrame.Name = TextLookup.Get(-1440964498);
		this.checkpointsFrame.Padding = new System.Windows.Forms.Padding(7, 6, 7, 9);
		this.checkpointsFrame.Size = new System.Drawing.Size(52, 39);
		this.checkpointsFrame.TabIndex = 56;
		this.checkpointsFrame.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
		this.savedItemsFrame.BackColor = System.Drawing.Color.White;
		this.savedItemsFrame.BottomBorderColor(System.Drawing.Color.Transparent);
		this.savedItemsFrame.TopBorderColor(System.Drawing.Color.Silver);
		this.savedItemsFrame.RightBorderColor(System.Drawing.Color.Silver);
		this.savedItemsFrame.LeftBorderColor(System.Drawing.Color.Silver);
		this.savedItemsFrame.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
		this.savedItemsFrame.Location = new System.Drawing.Point(16, 48);
		this.savedItemsFrame.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.savedItemsFrame.Name = TextLookup.Get(-1440964494);
		this.savedItemsFrame.Padding = new System.Windows.Forms.Padding(7, 6, 7, 9);
		this.savedItemsFrame.Size = new System.Drawing.Size(55, 39);
		this.savedItemsFrame.TabIndex = 54;
		this.savedItemsFrame.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
		this.toolStrip.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
		this.toolStrip.Dock = System.Windows.Forms.DockStyle.None;
		this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
		this.toolStrip.ImageScalingSize = new System.Drawing.Size(28, 28);
		this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.launchButton });
		this.toolStrip.Location = new System.Drawing.Point(621, 39);
		this.toolStrip.Name = TextLookup.Get(-1440964517);
		this.toolStrip.Padding = new System.Windows.Forms.Padding(0, 1, 0, 1);
		this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
		this.toolStrip.ShowItemToolTips = false;
		this.toolStrip.Size = new System.Drawing.Size(25, 25);
		this.toolStrip.TabIndex = 57;
		this.launchButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.launchButton.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.launchButton.Name = TextLookup.Get(-1440962642);
		this.launchButton.RightToLeftAutoMirrorImage = true;
		this.launchButton.Size = new System.Drawing.Size(23, 20);
		this.launchButton.Text = TextLookup.Get(-1440962626);
		this.launchButton.Click += new System.EventHandler(this.LaunchButton_Click);
		this.headerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
		this.headerLabel.BackColor = System.Drawing.Color.SlateGray;
		this.headerLabel.BottomBorderColor(System.Drawing.Color.Transparent);
		this.headerLabel.TopBorderColor(System.Drawing.Color.Transparent);
		this.headerLabel.RightBorderColor(System.Drawing.Color.Transparent);
		this.headerLabel.LeftBorderColor(System.Drawing.Color.Transparent);
		this.headerLabel.ForeColor = System.Drawing.Color.White;
		this.headerLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.headerLabel.Location = new System.Drawing.Point(0, 0);
		this.headerLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.headerLabel.Name = TextLookup.Get(-1440964042);
		this.headerLabel.Padding = new System.Windows.Forms.Padding(13, 0, 13, 0);
		this.headerLabel.Size = new System.Drawing.Size(655, 34);
		this.headerLabel.TabIndex = 3;
		this.headerLabel.Text = TextLookup.Get(-1440962681);
		this.headerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.headerLabel.UseMnemonic = false;
		this.contentFrame.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
		this.contentFrame.BackColor = System.Drawing.Color.White;
		this.contentFrame.BottomBorderColor(System.Drawing.Color.LightGray);
		this.contentFrame.TopBorderColor(System.Drawing.Color.LightGray);
		this.contentFrame.RightBorderColor(System.Drawing.Color.LightGray);
		this.contentFrame.LeftBorderColor(System.Drawing.Color.LightGray);
		this.contentFrame.Location = new System.Drawing.Point(13, 89);
		this.contentFrame.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.contentFrame.Name = TextLookup.Get(-1440962585);
		this.contentFrame.Size = new System.Drawing.Size(628, 252);
		this.contentFrame.TabIndex = 46;
		this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(652, 352);
		this.Controls.Add(this.checkpointsPanel);
		this.Controls.Add(this.savedItemsPanel);
		this.Controls.Add(this.checkpointsButton);
		this.Controls.Add(this.checkpointsFrame);
		this.Controls.Add(this.savedItemsButton);
		this.Controls.Add(this.savedItemsFrame);
		this.Controls.Add(this.toolStrip);
		this.Controls.Add(this.headerLabel);
		this.Controls.Add(this.contentFrame);
		this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
		this.Name = TextLookup.Get(-1440962616);
		this.RightToLeftLayout = true;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = TextLookup.Get(-1440962599);
		this.Load += new System.EventHandler(this.AppConfig_Load);
		this.Resize += new System.EventHandler(this.AppConfig_Resize);
		this.toolStrip.ResumeLayout(false);
		this.toolStrip.PerformLayout();
		this.ResumeLayout(false);
		this.PerformLayout();

	}
}
