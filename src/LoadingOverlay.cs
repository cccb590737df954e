using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

public static partial class LoadingOverlay
{
    /// <summary>
    /// The bordered box drawn behind the other pieces. The four static fields hold only the most
    /// recent overlay: ShowOverlay and ShowFormOverlay replace them, LayoutOverlay and
    /// SetOverlayText read them, and ReleasePiece compares against messageLabel. HideOverlay finds
    /// pieces by Name, not through these fields.
    /// </summary>
    private static BorderColorLabel frame;
    /// <summary>
    /// Strip placed under the icon, stretched from the theme file when one is found. Its width
    /// (257) sets the frame's minimum width in the layout methods.
    /// </summary>
    private static PictureBox banner;
    /// <summary>
    /// Holds the caller's bitmap at its own pixel size, so StretchImage draws it 1:1.
    /// </summary>
    private static PictureBox imageBox;
    /// <summary>
    /// Text of the overlay; its width is recomputed from the text on every layout, while its height
    /// stays 39.
    /// </summary>
    private static Label messageLabel;
    /// <summary>
    /// Undoes ShowOverlay in three steps: re-enable controls, remove and free the four named
    /// pieces, then call ProcessHelper.CollectGarbage. Controls of the listed types are enabled
    /// whether or not they were enabled before the overlay was shown. The try ends at the first
    /// exception, so later steps may be skipped.
    /// </summary>
    public static void HideOverlay(UserControl host)
    {
        try
        {
            foreach (Control control in host.Controls)
            {
                // GetType() == typeof(...) is an exact match, so subclasses of these types are not
                // touched. Only direct children of host are visited. The list is the same as in
                // ShowOverlay, so this re-enables the kinds that were disabled there.
                if (control.GetType() == typeof(Button) || control.GetType() == typeof(TreeViewNoDoubleClick) || control.GetType() == typeof(ImageButton) || control.GetType() == typeof(CheckBox) || control.GetType() == typeof(RadioButton) || control.GetType() == typeof(ToolBar) || control.GetType() == typeof(TextBox) || control.GetType() == typeof(ToolStrip) || control.GetType() == typeof(StyledTextBox))
                {
                    // Invoke runs the change on the thread that owns host and blocks until it is
                    // done, so this method may be called from a worker thread.
                    host.Invoke((MethodInvoker)delegate
                    {
                        control.Enabled = true;
                    });
                }
            }
            // Matches are gathered first and removed in a second loop, because removing from
            // host.Controls while enumerating it would break the foreach.
            List<Control> pieces = new List<Control>();
            foreach (Control candidate in host.Controls)
            {
                if (candidate.GetType() == typeof(Label) || candidate.GetType() == typeof(PictureBox) || candidate.GetType() == typeof(BorderColorLabel))
                {
                    // A control counts as a piece only if both its type and its Name match. The
                    // four ResourceStrings.yv arguments are the same ones used to name frame,
                    // imageBox, banner and messageLabel in ShowOverlay. This also catches pieces
                    // left by an earlier Show whose fields were overwritten.
                    if (candidate.Name == ResourceStrings.yv(-2132068918) || candidate.Name == ResourceStrings.yv(-2132068842) || candidate.Name == ResourceStrings.yv(-2132068784) || candidate.Name == ResourceStrings.yv(-2132068678))
                    {
                        pieces.Add(candidate);
                    }
                }
            }
            foreach (Control piece in pieces)
            {
                host.Invoke((MethodInvoker)delegate
                {
                    // The piece is detached on the UI thread, and ReleasePiece then frees the
                    // control, its image and its font in the same delegate.
                    host.Controls.Remove(piece);
                    ReleasePiece(piece);
                });
            }
        }
        catch
        {
        }
        // The call is outside the try, so it runs even when the removal above threw.
        ProcessHelper.CollectGarbage();
    }
    /// <summary>
    /// The pieces, their pictures (the banner's file and the icon) and the message font were made
    /// for the overlay alone, so they are freed with it.
    /// </summary>
    private static void ReleasePiece(Control piece)
    {
        // The image and font are read before the control is disposed and freed after it. For
        // imageBox this disposes the Bitmap passed to ShowOverlay, so the caller must not use that
        // bitmap after the overlay is hidden. The font is freed only for the label held in
        // messageLabel.
        Image picture = piece is PictureBox ? ((PictureBox)piece).Image : null;
        Font font = piece == messageLabel ? messageLabel.Font : null;
        piece.Dispose();
        if (picture != null) picture.Dispose();
        if (font != null) font.Dispose();
    }

    /// <summary>
    /// Needs all four fields set by a Show call first; otherwise the NullReferenceException is
    /// swallowed and nothing moves. It can be called again after SetOverlayText or a host resize to
    /// refit the box.
    /// </summary>
    public static void LayoutOverlay(UserControl host) // sizes the box to its text and centres it
    {
        try
        {
            int margin = 10;
            // The width comes from ControlHelper.GetTextWidth for the current text.
            messageLabel.Size = new Size(ControlHelper.GetTextWidth(messageLabel.Text, false), messageLabel.Size.Height);
            // The minimum size is set before Size so that the computed size is raised to it. The
            // width can never drop below banner + 2 margins (257 + 20 = 277). The height can never
            // drop below the frame's current height (50 on the first layout).
            frame.MinimumSize = new Size(banner.Size.Width + margin * 2, frame.Size.Height);
            // Example with a 32x32 icon and a text width of 200: width 10+32+10+200+10 = 262,
            // raised to the minimum of 277; height 10+32+10+10+10 = 72. Integer halving below can
            // leave the box one pixel off centre for odd sizes.
            frame.Size = new Size(margin + imageBox.Size.Width + margin + messageLabel.Size.Width + margin, margin + imageBox.Size.Height + margin + banner.Size.Height + margin);
            // The box is centred in the client area, and every piece is lifted by the same
            // AppSettings.OverlayOffsetY / 2 so they stay aligned. For an 800x600 client and a 277x72 box: X =
            // 400 - 138 = 262, Y = 300 - 36 - OverlayOffsetY/2.
            frame.Location = new Point(host.ClientSize.Width / 2 - frame.Size.Width / 2, host.ClientSize.Height / 2 - frame.Size.Height / 2 - AppSettings.OverlayOffsetY / 2);
            // The banner is centred on the client width and sits one margin below the icon. For
            // the 800x600 example: X = 400 - 128 = 272, Y = 264 + 10 + 32 + 10 = 316, less
            // OverlayOffsetY/2.
            banner.Location = new Point(host.ClientSize.Width / 2 - banner.Size.Width / 2, host.ClientSize.Height / 2 - frame.Size.Height / 2 + margin + imageBox.Size.Height + margin - AppSettings.OverlayOffsetY / 2);
            // The icon sits one margin inside the frame's top-left corner: (262 + 10, 264 + 10) =
            // (272, 274) in the example, before the offset.
            imageBox.Location = new Point(host.ClientSize.Width / 2 - frame.Size.Width / 2 + margin, host.ClientSize.Height / 2 - frame.Size.Height / 2 + margin - AppSettings.OverlayOffsetY / 2);
            // The text starts after the icon and a margin (262 + 10 + 32 + 10 = 314). It is
            // centred vertically on the icon: 264 + 10 + 16 - 19 = 271.
            messageLabel.Location = new Point(host.ClientSize.Width / 2 - frame.Size.Width / 2 + margin + imageBox.Size.Width + margin, host.ClientSize.Height / 2 - frame.Size.Height / 2 + margin + imageBox.Size.Height / 2 - messageLabel.Size.Height / 2 - AppSettings.OverlayOffsetY / 2);
            // The mirrored layout swaps sides horizontally and keeps the Y values. The icon goes
            // to the frame's right edge (400 + 138 - 10 - 32 = 496) and the text to its left edge
            // (400 - 138 + 10 = 272).
            if (AppSettings.MirrorLayout)
            {
                imageBox.Location = new Point(host.ClientSize.Width / 2 + frame.Size.Width / 2 - margin - imageBox.Size.Width, imageBox.Location.Y);
                messageLabel.Location = new Point(host.ClientSize.Width / 2 - frame.Size.Width / 2 + margin, messageLabel.Location.Y);
            }
        }
        catch
        {
        }
    }
    /// <summary>
    /// Same steps as HideOverlay for a Form host, using the Form's Controls collection and Invoke.
    /// </summary>
    public static void HideFormOverlay(Form host)
    {
        try
        {
            foreach (Control control in host.Controls)
            {
                // Same exact-type list as ShowFormOverlay, so it re-enables the kinds that method
                // disabled.
                if (control.GetType() == typeof(Button) || control.GetType() == typeof(TreeViewNoDoubleClick) || control.GetType() == typeof(ImageButton) || control.GetType() == typeof(CheckBox) || control.GetType() == typeof(RadioButton) || control.GetType() == typeof(ToolBar) || control.GetType() == typeof(TextBox) || control.GetType() == typeof(ToolStrip) || control.GetType() == typeof(StyledTextBox))
                {
                    host.Invoke((MethodInvoker)delegate
                    {
                        control.Enabled = true;
                    });
                }
            }
            // Collected first so that host.Controls is not changed while it is being enumerated.
            List<Control> pieces = new List<Control>();
            foreach (Control candidate in host.Controls)
            {
                if (candidate.GetType() == typeof(Label) || candidate.GetType() == typeof(PictureBox) || candidate.GetType() == typeof(BorderColorLabel))
                {
                    if (candidate.Name == ResourceStrings.yv(-2132068918) || candidate.Name == ResourceStrings.yv(-2132068842) || candidate.Name == ResourceStrings.yv(-2132068784) || candidate.Name == ResourceStrings.yv(-2132068678))
                    {
                        pieces.Add(candidate);
                    }
                }
            }
            foreach (Control piece in pieces)
            {
                // Detaches and frees each piece on the Form's UI thread.
                host.Invoke((MethodInvoker)delegate
                {
                    host.Controls.Remove(piece);
                    ReleasePiece(piece);
                });
            }
        }
        catch
        {
        }
        // Outside the try, so it runs even if removal failed.
        ProcessHelper.CollectGarbage();
    }
    /// <summary>
    /// Same arithmetic as LayoutOverlay, with the Form's ClientSize as the centring area. It needs
    /// the fields from ShowFormOverlay.
    /// </summary>
    public static void LayoutFormOverlay(Form host) // sizes the box to its text and centres it
    {
        try
        {
            int margin = 10;
            messageLabel.Size = new Size(ControlHelper.GetTextWidth(messageLabel.Text, false), messageLabel.Size.Height);
            frame.MinimumSize = new Size(banner.Size.Width + margin * 2, frame.Size.Height);
            frame.Size = new Size(margin + imageBox.Size.Width + margin + messageLabel.Size.Width + margin, margin + imageBox.Size.Height + margin + banner.Size.Height + margin);
            frame.Location = new Point(host.ClientSize.Width / 2 - frame.Size.Width / 2, host.ClientSize.Height / 2 - frame.Size.Height / 2 - AppSettings.OverlayOffsetY / 2);
            banner.Location = new Point(host.ClientSize.Width / 2 - banner.Size.Width / 2, host.ClientSize.Height / 2 - frame.Size.Height / 2 + margin + imageBox.Size.Height + margin - AppSettings.OverlayOffsetY / 2);
            imageBox.Location = new Point(host.ClientSize.Width / 2 - frame.Size.Width / 2 + margin, host.ClientSize.Height / 2 - frame.Size.Height / 2 + margin - AppSettings.OverlayOffsetY / 2);
            messageLabel.Location = new Point(host.ClientSize.Width / 2 - frame.Size.Width / 2 + margin + imageBox.Size.Width + margin, host.ClientSize.Height / 2 - frame.Size.Height / 2 + margin + imageBox.Size.Height / 2 - messageLabel.Size.Height / 2 - AppSettings.OverlayOffsetY / 2);
            if (AppSettings.MirrorLayout)
            {
                imageBox.Location = new Point(host.ClientSize.Width / 2 + frame.Size.Width / 2 - margin - imageBox.Size.Width, imageBox.Location.Y);
                messageLabel.Location = new Point(host.ClientSize.Width / 2 - frame.Size.Width / 2 + margin, messageLabel.Location.Y);
            }
        }
        catch
        {
        }
    }
    /// <summary>
    /// Disables the host's interactive controls, picks colours by mode, then builds frame, banner,
    /// icon and text in that order. Each piece is added to host through Invoke, then the method
    /// lays them out and stacks them. image must not be null: its size sets the icon box, and a
    /// failure there is swallowed after the frame and banner are already on screen. Pieces from an
    /// earlier call stay in host until a Hide removes them by name.
    /// </summary>
    public static void ShowOverlay(UserControl host, Bitmap image, string text, OverlayMode mode)
    {
        try
        {
            foreach (Control ctrl in host.Controls)
            {                   
                // Exact type match on direct children only; the list matches HideOverlay so the
                // two stay symmetric.
                if (ctrl.GetType() == typeof(Button) || ctrl.GetType() == typeof(TreeViewNoDoubleClick) || ctrl.GetType() == typeof(ImageButton) || ctrl.GetType() == typeof(CheckBox) || 
                    ctrl.GetType() == typeof(RadioButton) || ctrl.GetType() == typeof(ToolBar) || ctrl.GetType() == typeof(TextBox) || 
                    ctrl.GetType() == typeof(ToolStrip) || ctrl.GetType() == typeof(StyledTextBox)) // should be disabled
                {
                    host.Invoke((MethodInvoker)delegate
                    {
                        ctrl.Enabled = false;
                    });
                }
            }
            //default values
            Color backColor = Color.Black; Color borderColor = backColor; Color foreColor = Color.White;
            // One tag value is set on all four pieces.
            string tag = ResourceStrings.yv(-2132068693);
            // A missing or empty setting keeps the black, black, white default. Progress, or any
            // other value, matches neither branch and keeps that default.
            if (mode == OverlayMode.messageBoxMode) //messageBox settings
            {
                string setting = AppSettings.ColorSettings.ReadValue(ResourceStrings.yv(-2132073823));
                if (!string.IsNullOrEmpty(setting))
                {
                    backColor = AppSettings.ColorSettings.ConvertFromHTML(setting);
                    // The border takes the background colour, so in this mode the border blends
                    // into the fill.
                    borderColor = backColor;
                }
                setting = AppSettings.ColorSettings.ReadValue(ResourceStrings.yv(-2132073897));
                if (!string.IsNullOrEmpty(setting))
                {
                    foreColor = AppSettings.ColorSettings.ConvertFromHTML(setting);
                }
            } // nav and button settings
            else if (mode == OverlayMode.NavAndButtonMode)
            {
                // In this mode background, border and text each come from their own setting and
                // can differ.
                string setting = AppSettings.ColorSettings.ReadValue(ResourceStrings.yv(-2132072580));
                if (!string.IsNullOrEmpty(setting))
                {
                    backColor = AppSettings.ColorSettings.ConvertFromHTML(setting);
                }
                setting = AppSettings.ColorSettings.ReadValue(ResourceStrings.yv(-2132073979));
                if (!string.IsNullOrEmpty(setting))
                {
                    borderColor = AppSettings.ColorSettings.ConvertFromHTML(setting);
                }
                setting = AppSettings.ColorSettings.ReadValue(ResourceStrings.yv(-2132072699));
                if (!string.IsNullOrEmpty(setting))
                {
                    foreColor = AppSettings.ColorSettings.ConvertFromHTML(setting);
                }
            }
            // Replaces the static field; an earlier frame stays in host.Controls until found by
            // name.
            frame = new BorderColorLabel();
            frame.Name = ResourceStrings.yv(-2132068678);
            frame.BackColor = backColor;
            frame.SetBottomColor(borderColor);
            frame.SetTopColor(borderColor);
            frame.SetRightColor(borderColor);
            frame.SetLeftColor(borderColor);
            // A start size only. The layout replaces it, and its height of 50 becomes the minimum
            // height on the first layout.
            frame.Size = new Size(281, 50);
            frame.Tag = tag;
            host.Invoke((MethodInvoker)delegate
            {
                host.Controls.Add(frame);
            });
            banner = new PictureBox();
            banner.Name = ResourceStrings.yv(-2132068784);
            banner.BackColor = backColor;
            banner.Size = new Size(257, 10);
            banner.SizeMode = PictureBoxSizeMode.StretchImage;
            banner.Enabled = true;
            banner.Tag = tag;
            // The image is loaded only when FindThemeFile returns a non-empty path. Otherwise the
            // banner shows as a plain 257x10 strip in the background colour.
            string bannerPath = AppSettings.FindThemeFile(ResourceStrings.yv(-2132068746));
            if (bannerPath != string.Empty)
            {
                // An image from Image.FromFile keeps its file open until it is disposed, which
                // ReleasePiece does on hide.
                banner.Image = Image.FromFile(bannerPath);
            }
            host.Invoke((MethodInvoker)delegate
            {
                host.Controls.Add(banner);
            });
            imageBox = new PictureBox();
            imageBox.Name = ResourceStrings.yv(-2132068842);
            imageBox.BackColor = backColor;
            imageBox.Size = new Size(image.Size.Width, image.Size.Height);
            imageBox.SizeMode = PictureBoxSizeMode.StretchImage;
            imageBox.Image = image;
            imageBox.Tag = tag;
            host.Invoke((MethodInvoker)delegate
            {
                host.Controls.Add(imageBox);
            });
            messageLabel = new Label();
            messageLabel.Name = ResourceStrings.yv(-2132068918);
            messageLabel.BackColor = backColor;
            messageLabel.Size = new Size(218, 39);
            messageLabel.TextAlign = ContentAlignment.MiddleLeft;
            messageLabel.Text = text;
            messageLabel.ForeColor = foreColor;
            messageLabel.Tag = tag;
            // Takes the family and size of SystemFonts.MessageBoxFont and keeps the label's
            // current style. The new Font belongs to the overlay and is freed by ReleasePiece.
            messageLabel.Font = new Font(SystemFonts.MessageBoxFont.FontFamily.Name, SystemFonts.MessageBoxFont.Size, messageLabel.Font.Style);
            host.Invoke((MethodInvoker)delegate
            {
                host.Controls.Add(messageLabel);
            });
            // Layout comes last because it reads every piece's size and host.ClientSize.
            LayoutOverlay(host); // sizing
            // Each BringToFront puts its control on top of the z-order, so the text ends
            // uppermost. The frame ends lowest of the four, drawn under the others but above the
            // host's own controls.
            frame.BringToFront();
            banner.BringToFront();
            imageBox.BringToFront();
            messageLabel.BringToFront();
        }
        catch { }
    }
    /// <summary>
    /// Same construction as ShowOverlay for a Form host, ending with LayoutFormOverlay.
    /// </summary>
    public static void ShowFormOverlay(Form host, Bitmap image, string text, OverlayMode mode)
    {
        try
        {
            foreach (Control ctrl in host.Controls)
            {
                if (ctrl.GetType() == typeof(Button) || ctrl.GetType() == typeof(TreeViewNoDoubleClick) || ctrl.GetType() == typeof(ImageButton) || ctrl.GetType() == typeof(CheckBox) || 
                    ctrl.GetType() == typeof(RadioButton) || ctrl.GetType() == typeof(ToolBar) || ctrl.GetType() == typeof(TextBox) || 
                    ctrl.GetType() == typeof(ToolStrip) || ctrl.GetType() == typeof(StyledTextBox)) // should disable stuff
                {
                    host.Invoke((MethodInvoker)delegate
                    {
                        ctrl.Enabled = false;
                    });
                }
            }
            // Defaults are a black box and border with white text, kept for Progress mode and for
            // any missing setting.
            Color backColor = Color.Black; Color borderColor = backColor; Color foreColor = Color.White;
            string tag = ResourceStrings.yv(-2132068693);
            if (mode == OverlayMode.messageBoxMode) //messageBox settings
            {
                string setting = AppSettings.ColorSettings.ReadValue(ResourceStrings.yv(-2132073823));
                if (!string.IsNullOrEmpty(setting))
                {
                    backColor = AppSettings.ColorSettings.ConvertFromHTML(setting);
                    // The border copies the background so it blends in this mode.
                    borderColor = backColor;
                }
                setting = AppSettings.ColorSettings.ReadValue(ResourceStrings.yv(-2132073897));
                if (!string.IsNullOrEmpty(setting))
                {
                    foreColor = AppSettings.ColorSettings.ConvertFromHTML(setting);
                }
            } // nav and button settings
            else if (mode == OverlayMode.NavAndButtonMode)
            {
                string setting = AppSettings.ColorSettings.ReadValue(ResourceStrings.yv(-2132072580));
                if (!string.IsNullOrEmpty(setting))
                {
                    backColor = AppSettings.ColorSettings.ConvertFromHTML(setting);
                }
                setting = AppSettings.ColorSettings.ReadValue(ResourceStrings.yv(-2132073979));
                if (!string.IsNullOrEmpty(setting))
                {
                    borderColor = AppSettings.ColorSettings.ConvertFromHTML(setting);
                }
                setting = AppSettings.ColorSettings.ReadValue(ResourceStrings.yv(-2132072699));
                if (!string.IsNullOrEmpty(setting))
                {
                    foreColor = AppSettings.ColorSettings.ConvertFromHTML(setting);
                }
            }
            // Overwrites the shared field; earlier pieces are still found by name when hiding.
            frame = new BorderColorLabel();
            frame.Name = ResourceStrings.yv(-2132068678);
            frame.BackColor = backColor;
            frame.SetBottomColor(borderColor);
            frame.SetTopColor(borderColor);
            frame.SetRightColor(borderColor);
            frame.SetLeftColor(borderColor);
            frame.Size = new Size(281, 50);
            frame.Tag = tag;
            host.Invoke((MethodInvoker)delegate
            {
                host.Controls.Add(frame);
            });
            banner = new PictureBox();
            banner.Name = ResourceStrings.yv(-2132068784);
            banner.BackColor = backColor;
            banner.Size = new Size(257, 10);
            banner.SizeMode = PictureBoxSizeMode.StretchImage;
            banner.Enabled = true;
            banner.Tag = tag;
            // The banner image is loaded only for a non-empty path; its file stays open until
            // ReleasePiece disposes it.
            string bannerPath = AppSettings.FindThemeFile(ResourceStrings.yv(-2132068746));
            if (bannerPath != string.Empty)
            {
                banner.Image = Image.FromFile(bannerPath);
            }
            host.Invoke((MethodInvoker)delegate
            {
                host.Controls.Add(banner);
            });
            imageBox = new PictureBox();
            imageBox.Name = ResourceStrings.yv(-2132068842);
            imageBox.BackColor = backColor;
            imageBox.Size = new Size(image.Size.Width, image.Size.Height);
            imageBox.SizeMode = PictureBoxSizeMode.StretchImage;
            imageBox.Image = image;
            imageBox.Tag = tag;
            host.Invoke((MethodInvoker)delegate
            {
                host.Controls.Add(imageBox);
            });
            messageLabel = new Label();
            messageLabel.Name = ResourceStrings.yv(-2132068918);
            messageLabel.BackColor = backColor;
            messageLabel.Size = new Size(218, 39);
            messageLabel.TextAlign = ContentAlignment.MiddleLeft;
            messageLabel.Text = text;
            messageLabel.ForeColor = foreColor;
            messageLabel.Tag = tag;
            // The new Font is owned by the overlay and freed on hide.
            messageLabel.Font = new Font(SystemFonts.MessageBoxFont.FontFamily.Name, SystemFonts.MessageBoxFont.Size, messageLabel.Font.Style);
            host.Invoke((MethodInvoker)delegate
            {
                host.Controls.Add(messageLabel);
            });
            // Runs after all four pieces exist, since it reads their sizes.
            LayoutFormOverlay(host); // sizing
            // The order of these calls makes the text the topmost piece and the frame the lowest
            // of the four.
            frame.BringToFront();
            banner.BringToFront();
            imageBox.BringToFront();
            messageLabel.BringToFront();
        }
        catch { }
    }
    /// <summary>
    /// Changes only the text, on the calling thread and without Invoke. The label keeps its old
    /// width until LayoutOverlay or LayoutFormOverlay runs again. Before any Show call the field is
    /// null and the exception is swallowed.
    /// </summary>
    public static void SetOverlayText(String text) //change message
    {
        try
        {
            messageLabel.Text = text;
        }
        catch{ }
    }
}
/// <summary>
/// Carries one bool, which stays false until SetFlag is called. Renamed from FlagEventArgs, the
/// name of the class in FlagEventArgs.cs.
/// </summary>
public sealed class OverlayFlagEventArgs : EventArgs
{
    /// <summary>
    /// Starts false; only SetFlag changes it.
    /// </summary>
    private bool flag;
    public OverlayFlagEventArgs() { }
    public bool GetFlag() { return flag; }
    public void SetFlag(bool value) { flag = value; }
}
public static partial class LoadingOverlay
{
    /// <summary>
    /// Colours of the overlay: messageBoxMode and NavAndButtonMode read the theme, any other
    /// value (Progress, which AppSettings uses) keeps the black box with white text.
    /// </summary>
    public enum OverlayMode
    {
        messageBoxMode,
        NavAndButtonMode,
        Progress
    }
}
