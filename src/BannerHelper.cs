/*
 * Draws a four-part message banner in the middle of a Form or UserControl: a bordered frame, a
 * thin image strip, an icon and a caption. While the banner is up, the host's direct input
 * controls are disabled; clearing it removes the parts and enables those inputs again. ShowBanner
 * picks colours from AppSettings.ColorConfig by style, stores the parts in shared static fields,
 * adds them through host.Invoke and then calls LayoutBanner to size and place them, while
 * SetCaption later changes the text of that same caption. ClearBanner finds the parts again by
 * their fixed names rather than through the fields, so the fields still point at the last banner
 * after it is removed, and every method drops any exception it catches.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Management;
using System.Media;
using System.Drawing.Drawing2D;
using System.Reflection;
using Microsoft.Win32;
using System.Security.Cryptography;

// HelpMethods Sayfası

#region BannerHelper Image+Label
public static class BannerHelper
{
    /// <summary>
    /// Selects which ColorConfig keys ShowBanner reads: Error uses one key for both fill and
    /// border, while Warning has a separate border key.
    /// </summary>
    public enum BannerStyle
    {
        Error,
        Warning
    }

    /// <summary>
    /// These hold the parts of the most recently shown banner and are shared by both host
    /// overloads. Each ShowBanner call replaces them, and LayoutBanner and SetCaption work on
    /// whatever they point to, so only one banner is tracked at a time.
    /// </summary>
    static BorderColorLabel RFrame;
    static PictureBox RPictureImage, RPictureUpperLine;
    static Label RCaption;
    /// <summary>
    /// Class.UserControl Içinde Altyapı Mesajı Oluşturma Sınıfı
    /// </summary>
    public static void ShowBanner
        (UserControl host, Bitmap Image, string Text, BannerStyle Type)
    {
        try
        {
            #region Temiz
            // Only direct children of the host are visited, and GetType() == matches exact types
            // only, so a subclass of Button or an input inside a Panel stays enabled. Each change
            // goes through host.Invoke so that it runs on the host's UI thread.
            foreach (Control input in host.Controls)
            {
                if (input.GetType() == typeof(Button) ||
                    input.GetType() == typeof(ThemedButton) ||
                    input.GetType() == typeof(ThemedCheckBox) ||
                    input.GetType() == typeof(CheckBox) ||
                    input.GetType() == typeof(RadioButton) ||
                    input.GetType() == typeof(ToolBar) ||
                    input.GetType() == typeof(TextBox) ||
                    input.GetType() == typeof(ToolStrip) ||
                    input.GetType() == typeof(ThemedTextBox))
                {
                    host.Invoke(new MethodInvoker(delegate ()
                    {
                        input.Enabled = false;
                    }));
                }
            }
            #endregion
            // These defaults apply whenever a ColorConfig key is missing or empty: black fill and
            // border with white text.
            Color fillColor = Color.Black;
            Color edgeColor = fillColor;
            Color foreColor = Color.White;
            string bannerTag = "EflatMessageTag";
            switch (Type)
            {
                case BannerStyle.Error:    // Hata
                    {
                        // In the Error style edgeColor always equals fillColor, so the frame's
                        // border blends into its fill.
                        string colorValue = AppSettings.ColorConfig.GetValue("ErrorColor");
                        if (!string.IsNullOrEmpty(colorValue))
                        {
                            fillColor = AppSettings.ColorConfig.ParseColor(colorValue);
                            edgeColor = fillColor;
                        }
                        colorValue = AppSettings.ColorConfig.GetValue("ErrorTextColor");
                        if (!string.IsNullOrEmpty(colorValue))
                        {
                            foreColor = AppSettings.ColorConfig.ParseColor(colorValue);
                        }
                        break;
                    }
                case BannerStyle.Warning:   // Uyarı
                    {
                        // Warning reads fill, border and text colours separately. Any key left
                        // empty keeps its default, so a Warning with only WarningColor set still
                        // gets a black border.
                        string colorValue = AppSettings.ColorConfig.GetValue("WarningColor");
                        if (!string.IsNullOrEmpty(colorValue))
                        {
                            fillColor = AppSettings.ColorConfig.ParseColor(colorValue);
                        }
                        colorValue = AppSettings.ColorConfig.GetValue("WarningBorderColor");
                        if (!string.IsNullOrEmpty(colorValue))
                        {
                            edgeColor = AppSettings.ColorConfig.ParseColor(colorValue);
                        }
                        colorValue = AppSettings.ColorConfig.GetValue("WarningTextColor");
                        if (!string.IsNullOrEmpty(colorValue))
                        {
                            foreColor = AppSettings.ColorConfig.ParseColor(colorValue);
                        }
                        break;
                    }
            }
            #region RFrame
            // The starting 281x50 size is replaced in LayoutBanner, but its height of 50 becomes
            // the frame's height floor there through MinimumSize.
            RFrame = new BorderColorLabel();
            // The names EflatMessageTag_1 to _4 are how ClearBanner finds the parts later;
            // renaming any of them here leaves that part on screen after clearing.
            RFrame.Name = "EflatMessageTag_1";
            RFrame.BackColor = fillColor;
            RFrame.SetBottomColor(edgeColor);
            RFrame.SetTopColor(edgeColor);
            RFrame.SetRightColor(edgeColor);
            RFrame.SetLeftColor(edgeColor);
            RFrame.Size = new Size(281, 50);
            RFrame.Tag = bannerTag;
            host.Invoke(new MethodInvoker(delegate ()
            {
                host.Controls.Add(RFrame);
            }));
            #endregion
            #region RPictureUpperLine
            RPictureUpperLine = new PictureBox();
            RPictureUpperLine.Name = "EflatMessageTag_2";
            RPictureUpperLine.BackColor = fillColor;
            // This 257-pixel width sets the frame's minimum width in LayoutBanner: 257 + 2 * 10 =
            // 277.
            RPictureUpperLine.Size = new Size(257, 10);
            RPictureUpperLine.SizeMode = PictureBoxSizeMode.StretchImage;
            RPictureUpperLine.Enabled = true;
            RPictureUpperLine.Tag = bannerTag;

            // When GetTempFilePath gives an empty path, the strip shows only its fill colour.
            string GifPath = AppSettings.GetTempFilePath("UpperLine.gif");
            if (GifPath != string.Empty)
            {
                RPictureUpperLine.Image = System.Drawing.Image.FromFile(GifPath);
            }
            host.Invoke(new MethodInvoker(delegate ()
            {
                host.Controls.Add(RPictureUpperLine);
            }));
            #endregion
            #region RPictureImage
            RPictureImage = new PictureBox();
            RPictureImage.Name = "EflatMessageTag_3";
            RPictureImage.BackColor = fillColor;
            // The icon box takes the bitmap's own pixel size, so StretchImage draws it unscaled. A
            // null Image throws here, and the catch then ends the method with the frame and strip
            // already added and the inputs still disabled.
            RPictureImage.Size = new Size(Image.Size.Width, Image.Size.Height);
            RPictureImage.SizeMode = PictureBoxSizeMode.StretchImage;
            RPictureImage.Image = Image;
            RPictureImage.Tag = bannerTag;
            host.Invoke(new MethodInvoker(delegate ()
            {
                host.Controls.Add(RPictureImage);
            }));
            #endregion
            #region RCaption
            RCaption = new Label();
            RCaption.Name = "EflatMessageTag_4";
            RCaption.BackColor = fillColor;
            // The 218 width is replaced by the measured text width in LayoutBanner; the 39 height
            // is kept and used to centre the caption on the icon.
            RCaption.Size = new Size(218, 39);
            RCaption.TextAlign = ContentAlignment.MiddleLeft;
            RCaption.Text = Text;
            RCaption.ForeColor = foreColor;
            RCaption.Tag = bannerTag;
            // Takes the family and size of the system message-box font while keeping the label's
            // current style.
            RCaption.Font = new Font(SystemFonts.MessageBoxFont.FontFamily.Name,
                SystemFonts.MessageBoxFont.Size, RCaption.Font.Style);
            host.Invoke(new MethodInvoker(delegate ()
            {
                host.Controls.Add(RCaption);
            }));
            #endregion

            // Layout must run after all four parts exist, because it reads the sizes of every one
            // of them. It and the stacking change the attached parts, so they run on the UI thread.
            host.Invoke(new MethodInvoker(delegate ()
            {
                LayoutBanner(host);
                // Each BringToFront puts its control on top, so calling them frame first and
                // caption last leaves the frame at the back and the caption above the strip and
                // icon.
                RFrame.BringToFront();
                RPictureUpperLine.BringToFront();
                RPictureImage.BringToFront();
                RCaption.BringToFront();
            }));
        }
        catch (Exception Ex)
        {

        }
    }
    /// <summary>
    /// Class.UserControl Aktivasyonu
    /// Mesaj Görüş alanından çıksın.
    /// </summary>
    public static void ClearBanner
        (UserControl host)
    {
        #region InvokeShua + MessageDestroyer
        try
        {
            #region InvokeShua
            // The host is made visible, focused and repainted, with each step in its own Invoke on
            // the host's UI thread.
            host.Invoke(new MethodInvoker(delegate ()
            { host.Show(); }));
            host.Invoke(new MethodInvoker(delegate ()
            { host.Focus(); }));
            host.Invoke(new MethodInvoker(delegate ()
            { host.Refresh(); }));
            host.Invoke(new MethodInvoker(delegate ()
            { host.Update(); }));
            #endregion
            // Every direct child of the listed exact types is enabled, including any that was
            // already disabled before ShowBanner ran, because no earlier state is recorded.
            foreach (Control input in host.Controls)
            {
                if (input.GetType() == typeof(Button) ||
                    input.GetType() == typeof(ThemedButton) ||
                    input.GetType() == typeof(ThemedCheckBox) ||
                    input.GetType() == typeof(CheckBox) ||
                    input.GetType() == typeof(RadioButton) ||
                    input.GetType() == typeof(ToolBar) ||
                    input.GetType() == typeof(TextBox) ||
                    input.GetType() == typeof(ToolStrip) ||
                    input.GetType() == typeof(ThemedTextBox))
                {
                    host.Invoke(new MethodInvoker(delegate ()
                    {
                        input.Enabled = true;
                    }));
                }
            }
            #region MessageDestroyer
            // Parts are gathered first and removed in a second loop, since removing from
            // host.Controls inside the foreach over it would change the collection
            // mid-enumeration. Matching by exact type and fixed name also removes leftover parts
            // from earlier ShowBanner calls, not only those in the static fields.
            List<Control> bannerParts = new List<Control>();
            foreach (Control child in host.Controls)
            {
                if (child.GetType() == typeof(Label) ||
                    child.GetType() == typeof(PictureBox) ||
                    child.GetType() == typeof(BorderColorLabel))
                {
                    if (child.Name == "EflatMessageTag_4" ||
                        child.Name == "EflatMessageTag_3" ||
                        child.Name == "EflatMessageTag_2" ||
                        child.Name == "EflatMessageTag_1")
                    {
                        bannerParts.Add(child);
                    }
                }
            }

            foreach (Control part in bannerParts)
            {
                host.Invoke(new MethodInvoker(delegate ()
                {
                    host.Controls.Remove(part);
                }));
            }
            #endregion
        }
        catch (Exception _exc)
        {

        }
        #endregion
        #region KillGarbage
        // This runs outside the try, so it is reached even when a step above threw.
        ProcessHelper.CollectGarbage();
        #endregion
    }
    /// <summary>
    /// Altyapı Mesajı Boyutlandırması ve FormBorder Pozisyonunda Konumu
    /// </summary>
    public static void LayoutBanner
        (UserControl host)
    {
        // Reads all four static parts, so a ShowBanner call must come first; before that the
        // fields are null and the catch swallows the resulting exception.
        try
        {
            // One 10-pixel gap serves as the frame margin on every side and as the spacing between
            // icon, caption and strip.
            int MessageBorder = 10;
            RCaption.Size = new Size(ControlHelper.GetTextWidth(RCaption.Text, false), RCaption.Size.Height);
            // WinForms clamps a Size below MinimumSize, so the frame is never narrower than the
            // strip plus margins. For example, a 32x32 icon and a 150-pixel caption give width
            // 10+32+10+150+10 = 212, which is raised to 277, and height 10+32+10+10+10 = 72, which
            // is above the floor of 50.
            RFrame.MinimumSize = new Size(RPictureUpperLine.Size.Width + (MessageBorder * 2), RFrame.Size.Height);
            RFrame.Size = new Size((MessageBorder + RPictureImage.Size.Width + MessageBorder + RCaption.Size.Width + MessageBorder),
                (MessageBorder + RPictureImage.Size.Height + MessageBorder + RPictureUpperLine.Size.Height + MessageBorder));

            // Centres the frame in the client area, then moves the whole banner up by half of
            // FormPositionVerticalSettings using integer division. With an 800x600 client and the
            // 277x72 frame above, X = 400 - 138 = 262 and Y = 300 - 36 - offset/2.
            RFrame.Location = new Point((host.ClientSize.Width / 2) - (RFrame.Size.Width / 2),
                (host.ClientSize.Height / 2) - (RFrame.Size.Height / 2) - AppSettings.FormPositionVerticalSettings / 2);
            // The strip is centred on the host rather than placed from the frame's left edge, and
            // it sits one gap below the icon. In the example, X = 400 - 128 = 272 and Y = frame
            // top + 52, which leaves 10 pixels under its own 10-pixel height.
            RPictureUpperLine.Location = new Point((host.ClientSize.Width / 2) - (RPictureUpperLine.Size.Width / 2),
                (host.ClientSize.Height / 2) - (RFrame.Size.Height / 2) + MessageBorder + RPictureImage.Size.Height + MessageBorder
                - AppSettings.FormPositionVerticalSettings / 2);
            // The icon sits one gap inside the frame's top-left corner, at X = 272 in the example,
            // using the frame width after clamping.
            RPictureImage.Location = new Point((host.ClientSize.Width / 2) - (RFrame.Size.Width / 2) + MessageBorder,
                (host.ClientSize.Height / 2) - (RFrame.Size.Height / 2) + MessageBorder
                - AppSettings.FormPositionVerticalSettings / 2);
            // The caption starts one gap right of the icon and is centred on it vertically: frame
            // top + 10 + 16 - 19 = frame top + 7 for a 32-pixel icon and a 39-pixel caption.
            RCaption.Location = new Point((host.ClientSize.Width / 2) - (RFrame.Size.Width / 2) + MessageBorder + RPictureImage.Size.Width + MessageBorder,
                (host.ClientSize.Height / 2) - (RFrame.Size.Height / 2) + MessageBorder + (RPictureImage.Size.Height / 2) - (RCaption.Size.Height / 2)
                - AppSettings.FormPositionVerticalSettings / 2);
            // Right-to-left mode swaps only the X positions and keeps the Y values. The icon moves
            // to one gap inside the right edge (400 + 138 - 10 - 32 = 496 in the example), and the
            // caption moves to one gap inside the left edge (272).
            if (AppSettings.Local_RightToLeftIntegration)
            {
                RPictureImage.Location = new Point((host.ClientSize.Width / 2) + (RFrame.Size.Width / 2) - MessageBorder - RPictureImage.Size.Width,
                    RPictureImage.Location.Y);
                RCaption.Location = new Point((host.ClientSize.Width / 2) - (RFrame.Size.Width / 2) + MessageBorder,
                    RCaption.Location.Y);
            }
        }
        catch (Exception _exc)
        {

        }
    }
    #region Class.Form Container Entegrasyon
    /// <summary>
    /// Class.Form Mesaj Kontrol Denetimi Entegrasyonu
    /// </summary>
    public static void ShowBanner
        (Form host, Bitmap Image, string Text, BannerStyle Type)
    {
        // Runs the same steps as the UserControl overload with a Form as host. Both overloads
        // write the same static fields, so a banner shown on a Form replaces the tracked parts of
        // one shown on a UserControl; ClearBanner can still remove the older parts by name.
        try
        {
            #region Temiz
            foreach (Control input in host.Controls)
            {
                if (input.GetType() == typeof(Button) ||
                    input.GetType() == typeof(ThemedButton) ||
                    input.GetType() == typeof(ThemedCheckBox) ||
                    input.GetType() == typeof(CheckBox) ||
                    input.GetType() == typeof(RadioButton) ||
                    input.GetType() == typeof(ToolBar) ||
                    input.GetType() == typeof(TextBox) ||
                    input.GetType() == typeof(ToolStrip) ||
                    input.GetType() == typeof(ThemedTextBox))
                {
                    host.Invoke(new MethodInvoker(delegate ()
                    {
                        input.Enabled = false;
                    }));
                }
            }
            #endregion
            Color fillColor = Color.Black;
            Color edgeColor = fillColor;
            Color foreColor = Color.White;
            string bannerTag = "EflatMessageTag";
            switch (Type)
            {
                case BannerStyle.Error:    // Hata
                    {
                        string colorValue = AppSettings.ColorConfig.GetValue("ErrorColor");
                        if (!string.IsNullOrEmpty(colorValue))
                        {
                            fillColor = AppSettings.ColorConfig.ParseColor(colorValue);
                            edgeColor = fillColor;
                        }
                        colorValue = AppSettings.ColorConfig.GetValue("ErrorTextColor");
                        if (!string.IsNullOrEmpty(colorValue))
                        {
                            foreColor = AppSettings.ColorConfig.ParseColor(colorValue);
                        }
                        break;
                    }
                case BannerStyle.Warning:   // Uyarı
                    {
                        string colorValue = AppSettings.ColorConfig.GetValue("WarningColor");
                        if (!string.IsNullOrEmpty(colorValue))
                        {
                            fillColor = AppSettings.ColorConfig.ParseColor(colorValue);
                        }
                        colorValue = AppSettings.ColorConfig.GetValue("WarningBorderColor");
                        if (!string.IsNullOrEmpty(colorValue))
                        {
                            edgeColor = AppSettings.ColorConfig.ParseColor(colorValue);
                        }
                        colorValue = AppSettings.ColorConfig.GetValue("WarningTextColor");
                        if (!string.IsNullOrEmpty(colorValue))
                        {
                            foreColor = AppSettings.ColorConfig.ParseColor(colorValue);
                        }
                        break;
                    }
            }
            #region RFrame
            RFrame = new BorderColorLabel();
            RFrame.Name = "EflatMessageTag_1";
            RFrame.BackColor = fillColor;
            RFrame.SetBottomColor(edgeColor);
            RFrame.SetTopColor(edgeColor);
            RFrame.SetRightColor(edgeColor);
            RFrame.SetLeftColor(edgeColor);
            RFrame.Size = new Size(281, 50);
            RFrame.Tag = bannerTag;
            host.Invoke(new MethodInvoker(delegate ()
            {
                host.Controls.Add(RFrame);
            }));
            #endregion
            #region RPictureUpperLine
            RPictureUpperLine = new PictureBox();
            RPictureUpperLine.Name = "EflatMessageTag_2";
            RPictureUpperLine.BackColor = fillColor;
            RPictureUpperLine.Size = new Size(257, 10);
            RPictureUpperLine.SizeMode = PictureBoxSizeMode.StretchImage;
            RPictureUpperLine.Enabled = true;
            RPictureUpperLine.Tag = bannerTag;

            string GifPath = AppSettings.GetTempFilePath("UpperLine.gif");
            if (GifPath != string.Empty)
            {
                RPictureUpperLine.Image = System.Drawing.Image.FromFile(GifPath);
            }
            host.Invoke(new MethodInvoker(delegate ()
            {
                host.Controls.Add(RPictureUpperLine);
            }));
            #endregion
            #region RPictureImage
            RPictureImage = new PictureBox();
            RPictureImage.Name = "EflatMessageTag_3";
            RPictureImage.BackColor = fillColor;
            RPictureImage.Size = new Size(Image.Size.Width, Image.Size.Height);
            RPictureImage.SizeMode = PictureBoxSizeMode.StretchImage;
            RPictureImage.Image = Image;
            RPictureImage.Tag = bannerTag;
            host.Invoke(new MethodInvoker(delegate ()
            {
                host.Controls.Add(RPictureImage);
            }));
            #endregion
            #region RCaption
            RCaption = new Label();
            RCaption.Name = "EflatMessageTag_4";
            RCaption.BackColor = fillColor;
            RCaption.Size = new Size(218, 39);
            RCaption.TextAlign = ContentAlignment.MiddleLeft;
            RCaption.Text = Text;
            RCaption.ForeColor = foreColor;
            RCaption.Tag = bannerTag;
            RCaption.Font = new Font(SystemFonts.MessageBoxFont.FontFamily.Name,
                SystemFonts.MessageBoxFont.Size, RCaption.Font.Style);
            host.Invoke(new MethodInvoker(delegate ()
            {
                host.Controls.Add(RCaption);
            }));
            #endregion

            host.Invoke(new MethodInvoker(delegate ()
            {
                LayoutBanner(host);
                RFrame.BringToFront();
                RPictureUpperLine.BringToFront();
                RPictureImage.BringToFront();
                RCaption.BringToFront();
            }));
        }
        catch (Exception Ex)
        {

        }
    }
    /// <summary>
    /// Class.Form Container'dan Mesajı Çıkarma
    /// </summary>
    public static void ClearBanner
        (Form host)
    {
        #region MessageDestroyer
        // Unlike the UserControl overload, this one does not show, focus, refresh or update the
        // host before enabling inputs and removing the parts.
        try
        {
            foreach (Control input in host.Controls)
            {
                if (input.GetType() == typeof(Button) ||
                    input.GetType() == typeof(ThemedButton) ||
                    input.GetType() == typeof(ThemedCheckBox) ||
                    input.GetType() == typeof(CheckBox) ||
                    input.GetType() == typeof(RadioButton) ||
                    input.GetType() == typeof(ToolBar) ||
                    input.GetType() == typeof(TextBox) ||
                    input.GetType() == typeof(ToolStrip) ||
                    input.GetType() == typeof(ThemedTextBox))
                {
                    host.Invoke(new MethodInvoker(delegate ()
                    {
                        input.Enabled = true;
                    }));
                }
            }
            List<Control> bannerParts = new List<Control>();
            foreach (Control child in host.Controls)
            {
                if (child.GetType() == typeof(Label) ||
                    child.GetType() == typeof(PictureBox) ||
                    child.GetType() == typeof(BorderColorLabel))
                {
                    if (child.Name == "EflatMessageTag_4" ||
                        child.Name == "EflatMessageTag_3" ||
                        child.Name == "EflatMessageTag_2" ||
                        child.Name == "EflatMessageTag_1")
                    {
                        bannerParts.Add(child);
                    }
                }
            }

            foreach (Control part in bannerParts)
            {
                host.Invoke(new MethodInvoker(delegate ()
                {
                    host.Controls.Remove(part);
                }));
            }
        }
        catch (Exception _exc)
        {

        }
        #endregion
        #region KillGarbage
        ProcessHelper.CollectGarbage();
        #endregion
    }
    /// <summary>
    /// Mesaj boyutlandırma, konumlandırma ayarları
    /// </summary>
    public static void LayoutBanner
        (Form host)
    {
        // Uses the same arithmetic as the UserControl overload. A Form's ClientSize excludes its
        // title bar and borders, so the banner is centred in the area inside them.
        try
        {
            int MessageBorder = 10;
            RCaption.Size = new Size(ControlHelper.GetTextWidth(RCaption.Text, false), RCaption.Size.Height);
            RFrame.MinimumSize = new Size(RPictureUpperLine.Size.Width + (MessageBorder * 2), RFrame.Size.Height);
            RFrame.Size = new Size((MessageBorder + RPictureImage.Size.Width + MessageBorder + RCaption.Size.Width + MessageBorder),
                (MessageBorder + RPictureImage.Size.Height + MessageBorder + RPictureUpperLine.Size.Height + MessageBorder));

            RFrame.Location = new Point((host.ClientSize.Width / 2) - (RFrame.Size.Width / 2),
                (host.ClientSize.Height / 2) - (RFrame.Size.Height / 2) - AppSettings.FormPositionVerticalSettings / 2);
            RPictureUpperLine.Location = new Point((host.ClientSize.Width / 2) - (RPictureUpperLine.Size.Width / 2),
                (host.ClientSize.Height / 2) - (RFrame.Size.Height / 2) + MessageBorder + RPictureImage.Size.Height + MessageBorder
                - AppSettings.FormPositionVerticalSettings / 2);
            RPictureImage.Location = new Point((host.ClientSize.Width / 2) - (RFrame.Size.Width / 2) + MessageBorder,
                (host.ClientSize.Height / 2) - (RFrame.Size.Height / 2) + MessageBorder
                - AppSettings.FormPositionVerticalSettings / 2);
            RCaption.Location = new Point((host.ClientSize.Width / 2) - (RFrame.Size.Width / 2) + MessageBorder + RPictureImage.Size.Width + MessageBorder,
                (host.ClientSize.Height / 2) - (RFrame.Size.Height / 2) + MessageBorder + (RPictureImage.Size.Height / 2) - (RCaption.Size.Height / 2)
                - AppSettings.FormPositionVerticalSettings / 2);
            if (AppSettings.Local_RightToLeftIntegration)
            {
                RPictureImage.Location = new Point((host.ClientSize.Width / 2) + (RFrame.Size.Width / 2) - MessageBorder - RPictureImage.Size.Width,
                    RPictureImage.Location.Y);
                RCaption.Location = new Point((host.ClientSize.Width / 2) - (RFrame.Size.Width / 2) + MessageBorder,
                    RCaption.Location.Y);
            }
        }
        catch (Exception _exc)
        {

        }
    }
    #endregion
    #region Changer
    /// <summary>
    /// Mesaj Metni Değiştirici
    /// Class.UserControl ve Class.Form için 
    /// </summary>
    public static void SetCaption
        (string Text)
    {
        // Changes only the text of the last caption created, setting the property directly without
        // host.Invoke. LayoutBanner is not rerun, so the label keeps the width measured for the
        // old text until it is. Before any ShowBanner call RCaption is null, and the resulting
        // exception is dropped.
        try
        {
            RCaption.Text = Text;
        }
        catch (Exception _exc)
        {

        }
    }
    #endregion
}
#endregion
