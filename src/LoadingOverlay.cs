using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

public static partial class LoadingOverlay
{
    /// <summary>
    /// Only one overlay is tracked at a time. A second Show call replaces these fields, so layout
    /// and text changes reach only the newest overlay.
    /// </summary>
    private static BorderColorLabel frame;
    private static PictureBox banner;
    private static PictureBox imageBox;
    private static Label messageLabel;
    /// <summary>
    /// Reverses ShowOverlay: re-enables the inputs and removes the overlay pieces from host.
    /// </summary>
    public static void HideOverlay(UserControl host)
    {
        try
        {
            foreach (Control control in host.Controls)
            {
                // Types must match exactly, so subclasses of these types are left alone, as are
                // controls nested inside other containers. Every match is enabled, whatever its
                // state before ShowOverlay.
                if (control.GetType() == typeof(Button) || control.GetType() == typeof(TreeViewNoDoubleClick) || control.GetType() == typeof(ImageButton) || control.GetType() == typeof(CheckBox) || control.GetType() == typeof(RadioButton) || control.GetType() == typeof(ToolBar) || control.GetType() == typeof(TextBox) || control.GetType() == typeof(ToolStrip) || control.GetType() == typeof(StyledTextBox))
                {
                    // Invoke runs the change on the host's UI thread, so this can be called from a
                    // worker thread.
                    host.Invoke((MethodInvoker)delegate
                    {
                        control.Enabled = true;
                    });
                }
            }
            // Matches are collected first so that host.Controls is not changed while it is being
            // enumerated.
            List<Control> list = new List<Control>();
            foreach (Control control2 in host.Controls)
            {
                if (control2.GetType() == typeof(Label) || control2.GetType() == typeof(PictureBox) || control2.GetType() == typeof(BorderColorLabel))
                {
                    // These are the four names given to the pieces in ShowOverlay, so only the
                    // overlay's own label, pictures and panel are removed.
                    if (control2.Name == ResourceStrings.yv(-2132068918) || control2.Name == ResourceStrings.yv(-2132068842) || control2.Name == ResourceStrings.yv(-2132068784) || control2.Name == ResourceStrings.yv(-2132068678))
                    {
                        list.Add(control2);
                    }
                }
            }
            foreach (Control control3 in list)
            {
                host.Invoke((MethodInvoker)delegate
                {
                    host.Controls.Remove(control3);
                    ReleasePiece(control3);
                });
            }
        }
        catch
        {
        }
        // This is outside the try, so it runs even when removal throws partway through.
        ProcessHelper.CollectGarbage();
    }
    /// <summary>
    /// The pieces, their pictures (the banner's file and the icon) and the message font were made
    /// for the overlay alone, so they are freed with it.
    /// </summary>
    private static void ReleasePiece(Control piece)
    {
        Image picture = piece is PictureBox ? ((PictureBox)piece).Image : null;
        Font font = piece == messageLabel ? messageLabel.Font : null;
        piece.Dispose();
        if (picture != null) picture.Dispose();
        if (font != null) font.Dispose();
    }

    public static void LayoutOverlay(UserControl host) // sizes the box to its text and centres it
    {
        try
        {
            int num = 10;
            messageLabel.Size = new Size(MachineKeyProvider.pi(messageLabel.Text, false), messageLabel.Size.Height);
            // MinimumSize is set before Size, so the new Size is clamped to it. The box is never
            // narrower than the banner plus 10 on each side (257 + 20 = 277), and never shorter
            // than it was before this call.
            frame.MinimumSize = new Size(banner.Size.Width + num * 2, frame.Size.Height);
            // Width is margin, icon, margin, message, margin. Height is margin, icon, margin,
            // banner, margin. With a 32x32 icon and a 200-wide message the width is
            // 10+32+10+200+10 = 262, raised to 277 by the minimum, and the height is
            // 10+32+10+10+10 = 72.
            frame.Size = new Size(num + imageBox.Size.Width + num + messageLabel.Size.Width + num, num + imageBox.Size.Height + num + banner.Size.Height + num);
            // The box is centred in the client area, and every piece is lifted by the same
            // AppSettings.OverlayOffsetY / 2 so they stay aligned. For an 800x600 client and a 277x72 box: X =
            // 400 - 138 = 262, Y = 300 - 36 - OverlayOffsetY/2.
            frame.Location = new Point(host.ClientSize.Width / 2 - frame.Size.Width / 2, host.ClientSize.Height / 2 - frame.Size.Height / 2 - AppSettings.OverlayOffsetY / 2);
            // The banner is centred on the host by itself, not on the box, and sits one margin
            // below the icon row.
            banner.Location = new Point(host.ClientSize.Width / 2 - banner.Size.Width / 2, host.ClientSize.Height / 2 - frame.Size.Height / 2 + num + imageBox.Size.Height + num - AppSettings.OverlayOffsetY / 2);
            imageBox.Location = new Point(host.ClientSize.Width / 2 - frame.Size.Width / 2 + num, host.ClientSize.Height / 2 - frame.Size.Height / 2 + num - AppSettings.OverlayOffsetY / 2);
            // This centres the message vertically on the icon.
            messageLabel.Location = new Point(host.ClientSize.Width / 2 - frame.Size.Width / 2 + num + imageBox.Size.Width + num, host.ClientSize.Height / 2 - frame.Size.Height / 2 + num + imageBox.Size.Height / 2 - messageLabel.Size.Height / 2 - AppSettings.OverlayOffsetY / 2);
            // When this is set, the icon moves to the right edge of the box and the message starts
            // at its left margin.
            if (AppSettings.MirrorLayout)
            {
                imageBox.Location = new Point(host.ClientSize.Width / 2 + frame.Size.Width / 2 - num - imageBox.Size.Width, imageBox.Location.Y);
                messageLabel.Location = new Point(host.ClientSize.Width / 2 - frame.Size.Width / 2 + num, messageLabel.Location.Y);
            }
        }
        catch
        {
        }
    }
    /// <summary>
    /// Same steps as HideOverlay, for a Form host.
    /// </summary>
    public static void HideFormOverlay(Form host)
    {
        try
        {
            foreach (Control control in host.Controls)
            {
                if (control.GetType() == typeof(Button) || control.GetType() == typeof(TreeViewNoDoubleClick) || control.GetType() == typeof(ImageButton) || control.GetType() == typeof(CheckBox) || control.GetType() == typeof(RadioButton) || control.GetType() == typeof(ToolBar) || control.GetType() == typeof(TextBox) || control.GetType() == typeof(ToolStrip) || control.GetType() == typeof(StyledTextBox))
                {
                    host.Invoke((MethodInvoker)delegate
                    {
                        control.Enabled = true;
                    });
                }
            }
            List<Control> list = new List<Control>();
            foreach (Control control2 in host.Controls)
            {
                if (control2.GetType() == typeof(Label) || control2.GetType() == typeof(PictureBox) || control2.GetType() == typeof(BorderColorLabel))
                {
                    if (control2.Name == ResourceStrings.yv(-2132068918) || control2.Name == ResourceStrings.yv(-2132068842) || control2.Name == ResourceStrings.yv(-2132068784) || control2.Name == ResourceStrings.yv(-2132068678))
                    {
                        list.Add(control2);
                    }
                }
            }
            foreach (Control control3 in list)
            {
                host.Invoke((MethodInvoker)delegate
                {
                    host.Controls.Remove(control3);
                    ReleasePiece(control3);
                });
            }
        }
        catch
        {
        }
        ProcessHelper.CollectGarbage();
    }
    /// <summary>
    /// Same arithmetic as LayoutOverlay, for a Form host.
    /// </summary>
    public static void LayoutFormOverlay(Form host) // sizes the box to its text and centres it
    {
        try
        {
            int num = 10;
            messageLabel.Size = new Size(MachineKeyProvider.pi(messageLabel.Text, false), messageLabel.Size.Height);
            frame.MinimumSize = new Size(banner.Size.Width + num * 2, frame.Size.Height);
            frame.Size = new Size(num + imageBox.Size.Width + num + messageLabel.Size.Width + num, num + imageBox.Size.Height + num + banner.Size.Height + num);
            frame.Location = new Point(host.ClientSize.Width / 2 - frame.Size.Width / 2, host.ClientSize.Height / 2 - frame.Size.Height / 2 - AppSettings.OverlayOffsetY / 2);
            banner.Location = new Point(host.ClientSize.Width / 2 - banner.Size.Width / 2, host.ClientSize.Height / 2 - frame.Size.Height / 2 + num + imageBox.Size.Height + num - AppSettings.OverlayOffsetY / 2);
            imageBox.Location = new Point(host.ClientSize.Width / 2 - frame.Size.Width / 2 + num, host.ClientSize.Height / 2 - frame.Size.Height / 2 + num - AppSettings.OverlayOffsetY / 2);
            messageLabel.Location = new Point(host.ClientSize.Width / 2 - frame.Size.Width / 2 + num + imageBox.Size.Width + num, host.ClientSize.Height / 2 - frame.Size.Height / 2 + num + imageBox.Size.Height / 2 - messageLabel.Size.Height / 2 - AppSettings.OverlayOffsetY / 2);
            if (AppSettings.MirrorLayout)
            {
                imageBox.Location = new Point(host.ClientSize.Width / 2 + frame.Size.Width / 2 - num - imageBox.Size.Width, imageBox.Location.Y);
                messageLabel.Location = new Point(host.ClientSize.Width / 2 - frame.Size.Width / 2 + num, messageLabel.Location.Y);
            }
        }
        catch
        {
        }
    }
    /// <summary>
    /// Disables the host's inputs, builds the four overlay pieces in the colours for mode, adds
    /// them and centres them.
    /// </summary>
    public static void ShowOverlay(UserControl host, Bitmap image, string text, OverlayMode mode)
    {
        try
        {
            foreach (Control ctrl in host.Controls)
            {                   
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
            Color color = Color.Black; Color color2 = color; Color color3 = Color.White;
            string tag = ResourceStrings.yv(-2132068693);
            // An absent or empty setting keeps the default: black background and border, white
            // text. messageBoxMode uses one setting for both background and border,
            // NavAndButtonMode reads each colour separately, and any other mode keeps all
            // defaults.
            if (mode == OverlayMode.messageBoxMode) //messageBox settings
            {
                string text1 = AppSettings.ColorSettings.tn(ResourceStrings.yv(-2132073823));
                if (!string.IsNullOrEmpty(text1))
                {
                    color = AppSettings.ColorSettings.aax(text1);
                    color2 = color;
                }
                text1 = AppSettings.ColorSettings.tn(ResourceStrings.yv(-2132073897));
                if (!string.IsNullOrEmpty(text1))
                {
                    color3 = AppSettings.ColorSettings.aax(text1);
                }
            } // nav and button settings
            else if (mode == OverlayMode.NavAndButtonMode)
            {
                string text2 = AppSettings.ColorSettings.tn(ResourceStrings.yv(-2132072580));
                if (!string.IsNullOrEmpty(text2))
                {
                    color = AppSettings.ColorSettings.aax(text2);
                }
                text2 = AppSettings.ColorSettings.tn(ResourceStrings.yv(-2132073979));
                if (!string.IsNullOrEmpty(text2))
                {
                    color2 = AppSettings.ColorSettings.aax(text2);
                }
                text2 = AppSettings.ColorSettings.tn(ResourceStrings.yv(-2132072699));
                if (!string.IsNullOrEmpty(text2))
                {
                    color3 = AppSettings.ColorSettings.aax(text2);
                }
            }
            frame = new BorderColorLabel();
            frame.Name = ResourceStrings.yv(-2132068678);
            frame.BackColor = color;
            frame.SetBottomColor(color2);
            frame.SetTopColor(color2);
            frame.SetRightColor(color2);
            frame.SetLeftColor(color2);
            // The 50 here becomes the floor on the box height, because the layout methods take the
            // minimum height from the current height.
            frame.Size = new Size(281, 50);
            frame.Tag = tag;
            host.Invoke((MethodInvoker)delegate
            {
                host.Controls.Add(frame);
            });
            banner = new PictureBox();
            banner.Name = ResourceStrings.yv(-2132068784);
            banner.BackColor = color;
            banner.Size = new Size(257, 10);
            banner.SizeMode = PictureBoxSizeMode.StretchImage;
            banner.Enabled = true;
            banner.Tag = tag;
            string text3 = AppSettings.FindThemeFile(ResourceStrings.yv(-2132068746));
            // Image.FromFile keeps the file open while the image is in use. A missing file throws
            // and ends the setup here, after the box has already been added.
            if (text3 != string.Empty)
            {
                banner.Image = Image.FromFile(text3);
            }
            host.Invoke((MethodInvoker)delegate
            {
                host.Controls.Add(banner);
            });
            imageBox = new PictureBox();
            imageBox.Name = ResourceStrings.yv(-2132068842);
            imageBox.BackColor = color;
            // The box takes the icon's own size, so StretchImage does not distort it. A null image
            // throws here.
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
            messageLabel.BackColor = color;
            messageLabel.Size = new Size(218, 39);
            messageLabel.TextAlign = ContentAlignment.MiddleLeft;
            messageLabel.Text = text;
            messageLabel.ForeColor = color3;
            messageLabel.Tag = tag;
            // The label uses the message-box system font family and size, keeping its current
            // style.
            messageLabel.Font = new Font(SystemFonts.MessageBoxFont.FontFamily.Name, SystemFonts.MessageBoxFont.Size, messageLabel.Font.Style);
            host.Invoke((MethodInvoker)delegate
            {
                host.Controls.Add(messageLabel);
            });
            // Layout reads all four fields, so it runs only after every piece is created.
            LayoutOverlay(host); // sizing
            // Each call puts its control on top, so this order leaves the message uppermost and
            // the panel behind the rest.
            frame.BringToFront();
            banner.BringToFront();
            imageBox.BringToFront();
            messageLabel.BringToFront();
        }
        catch { }
    }
    /// <summary>
    /// Same steps as ShowOverlay, for a Form host.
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
            Color color = Color.Black; Color color2 = color; Color color3 = Color.White;
            string tag = ResourceStrings.yv(-2132068693);
            if (mode == OverlayMode.messageBoxMode) //messageBox settings
            {
                string text1 = AppSettings.ColorSettings.tn(ResourceStrings.yv(-2132073823));
                if (!string.IsNullOrEmpty(text1))
                {
                    color = AppSettings.ColorSettings.aax(text1);
                    color2 = color;
                }
                text1 = AppSettings.ColorSettings.tn(ResourceStrings.yv(-2132073897));
                if (!string.IsNullOrEmpty(text1))
                {
                    color3 = AppSettings.ColorSettings.aax(text1);
                }
            } // nav and button settings
            else if (mode == OverlayMode.NavAndButtonMode)
            {
                string text2 = AppSettings.ColorSettings.tn(ResourceStrings.yv(-2132072580));
                if (!string.IsNullOrEmpty(text2))
                {
                    color = AppSettings.ColorSettings.aax(text2);
                }
                text2 = AppSettings.ColorSettings.tn(ResourceStrings.yv(-2132073979));
                if (!string.IsNullOrEmpty(text2))
                {
                    color2 = AppSettings.ColorSettings.aax(text2);
                }
                text2 = AppSettings.ColorSettings.tn(ResourceStrings.yv(-2132072699));
                if (!string.IsNullOrEmpty(text2))
                {
                    color3 = AppSettings.ColorSettings.aax(text2);
                }
            }
            frame = new BorderColorLabel();
            frame.Name = ResourceStrings.yv(-2132068678);
            frame.BackColor = color;
            frame.SetBottomColor(color2);
            frame.SetTopColor(color2);
            frame.SetRightColor(color2);
            frame.SetLeftColor(color2);
            frame.Size = new Size(281, 50);
            frame.Tag = tag;
            host.Invoke((MethodInvoker)delegate
            {
                host.Controls.Add(frame);
            });
            banner = new PictureBox();
            banner.Name = ResourceStrings.yv(-2132068784);
            banner.BackColor = color;
            banner.Size = new Size(257, 10);
            banner.SizeMode = PictureBoxSizeMode.StretchImage;
            banner.Enabled = true;
            banner.Tag = tag;
            string text3 = AppSettings.FindThemeFile(ResourceStrings.yv(-2132068746));
            if (text3 != string.Empty)
            {
                banner.Image = Image.FromFile(text3);
            }
            host.Invoke((MethodInvoker)delegate
            {
                host.Controls.Add(banner);
            });
            imageBox = new PictureBox();
            imageBox.Name = ResourceStrings.yv(-2132068842);
            imageBox.BackColor = color;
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
            messageLabel.BackColor = color;
            messageLabel.Size = new Size(218, 39);
            messageLabel.TextAlign = ContentAlignment.MiddleLeft;
            messageLabel.Text = text;
            messageLabel.ForeColor = color3;
            messageLabel.Tag = tag;
            messageLabel.Font = new Font(SystemFonts.MessageBoxFont.FontFamily.Name, SystemFonts.MessageBoxFont.Size, messageLabel.Font.Style);
            host.Invoke((MethodInvoker)delegate
            {
                host.Controls.Add(messageLabel);
            });
            LayoutFormOverlay(host); // sizing
            frame.BringToFront();
            banner.BringToFront();
            imageBox.BringToFront();
            messageLabel.BringToFront();
        }
        catch { }
    }
    /// <summary>
    /// Only the text changes; call the layout method again to refit the box. Before any Show call
    /// the label is null, and this does nothing.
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
/// name of the 010 class.
/// </summary>
public sealed class OverlayFlagEventArgs : EventArgs
{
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
