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
    /// Only two styles exist. Any other value skips the switch and keeps the black fill, black
    /// edges and white text.
    /// </summary>
    public enum BannerStyle
    {
        Error,
        Warning
    }

    /// <summary>
    /// These static fields hold the one banner currently shown. Calling ShowBanner again overwrites
    /// them, so LayoutBanner and SetCaption only reach the latest banner.
    /// </summary>
    static BorderColorLabel RTooltip;
    static PictureBox RPictureImage, RPictureUpperLine;
    static Label RCaption;
    /// <summary>
    /// Class.UserControl Içinde Altyapı Mesajı Oluşturma Sınıfı
    /// </summary>
    public static void ShowBanner
        (UserControl Control, Bitmap Image, string Text, BannerStyle Type)
    {
        UserControl _Control = Control;
        try
        {
            #region Temiz
            // The type test uses GetType() equality, not "is", so subclasses of these types stay
            // enabled. Only direct children are visited; inputs nested inside panels or group
            // boxes are left as they are.
            foreach (Control _UnnecessaryControl in _Control.Controls)
            {
                if (_UnnecessaryControl.GetType() == typeof(Button) ||
                    _UnnecessaryControl.GetType() == typeof(ThemedButton) ||
                    _UnnecessaryControl.GetType() == typeof(ThemedCheckBox) ||
                    _UnnecessaryControl.GetType() == typeof(CheckBox) ||
                    _UnnecessaryControl.GetType() == typeof(RadioButton) ||
                    _UnnecessaryControl.GetType() == typeof(ToolBar) ||
                    _UnnecessaryControl.GetType() == typeof(TextBox) ||
                    _UnnecessaryControl.GetType() == typeof(ToolStrip) ||
                    _UnnecessaryControl.GetType() == typeof(ThemedTextBox))
                {
                    // Invoke runs the change on the thread that owns the control's handle, so this
                    // helper can be called from a worker thread. Invoke needs that handle to exist
                    // already.
                    _Control.Invoke(new MethodInvoker(delegate ()
                    {
                        _UnnecessaryControl.Enabled = false;
                    }));
                }
            }
            #endregion
            // Defaults apply when a colour key is missing or empty. The fill and the edges start
            // equal.
            Color borderColor = Color.Black;
            Color backColor = borderColor;
            Color foreColor = Color.White;
            string _UniqueIdentifyTag = "EflatMessageTag";
            switch (Type)
            {
                case BannerStyle.Error:    // Hata
                    {
                        // For errors, one setting drives both the fill and the four edges, so they
                        // always match.
                        string _Control_Border_Color = AppSettings.ColorConfig.GetValue("ErrorColor");
                        if (!string.IsNullOrEmpty(_Control_Border_Color))
                        {
                            borderColor = AppSettings.ColorConfig.ParseColor(_Control_Border_Color);
                            backColor = borderColor;
                        }
                        _Control_Border_Color = AppSettings.ColorConfig.GetValue("ErrorTextColor");
                        if (!string.IsNullOrEmpty(_Control_Border_Color))
                        {
                            foreColor = AppSettings.ColorConfig.ParseColor(_Control_Border_Color);
                        }
                        break;
                    }
                case BannerStyle.Warning:   // Uyarı
                    {
                        // For warnings, the fill and the edges come from separate keys and can
                        // differ.
                        string _Control_Border_Color = AppSettings.ColorConfig.GetValue("WarningColor");
                        if (!string.IsNullOrEmpty(_Control_Border_Color))
                        {
                            borderColor = AppSettings.ColorConfig.ParseColor(_Control_Border_Color);
                        }
                        _Control_Border_Color = AppSettings.ColorConfig.GetValue("WarningBorderColor");
                        if (!string.IsNullOrEmpty(_Control_Border_Color))
                        {
                            backColor = AppSettings.ColorConfig.ParseColor(_Control_Border_Color);
                        }
                        _Control_Border_Color = AppSettings.ColorConfig.GetValue("WarningTextColor");
                        if (!string.IsNullOrEmpty(_Control_Border_Color))
                        {
                            foreColor = AppSettings.ColorConfig.ParseColor(_Control_Border_Color);
                        }
                        break;
                    }
            }
            #region RTooltip
            // The Name values ending _1 to _4 are what ClearBanner matches on to find and remove
            // the banner. Keep them in step with the names listed there.
            RTooltip = new BorderColorLabel();
            RTooltip.Name = "EflatMessageTag_1";
            RTooltip.BackColor = borderColor;
            RTooltip.SetBottomColor(backColor);
            RTooltip.SetTopColor(backColor);
            RTooltip.SetRightColor(backColor);
            RTooltip.SetLeftColor(backColor);
            // These starting sizes are placeholders. LayoutBanner recomputes the frame and caption
            // sizes from the content.
            RTooltip.Size = new Size(281, 50);
            RTooltip.Tag = _UniqueIdentifyTag;
            _Control.Invoke(new MethodInvoker(delegate ()
            {
                _Control.Controls.Add(RTooltip);
            }));
            #endregion
            #region RPictureUpperLine
            RPictureUpperLine = new PictureBox();
            RPictureUpperLine.Name = "EflatMessageTag_2";
            RPictureUpperLine.BackColor = borderColor;
            RPictureUpperLine.Size = new Size(257, 10);
            RPictureUpperLine.SizeMode = PictureBoxSizeMode.StretchImage;
            RPictureUpperLine.Enabled = true;
            RPictureUpperLine.Tag = _UniqueIdentifyTag;

            // An empty path leaves the top line as a plain coloured strip. Image.FromFile keeps
            // the file open for as long as the image lives.
            string GifPath = AppSettings.GetTempFilePath("UpperLine.gif");
            if (GifPath != string.Empty)
            {
                RPictureUpperLine.Image = System.Drawing.Image.FromFile(GifPath);
            }
            _Control.Invoke(new MethodInvoker(delegate ()
            {
                _Control.Controls.Add(RPictureUpperLine);
            }));
            #endregion
            #region RPictureImage
            RPictureImage = new PictureBox();
            RPictureImage.Name = "EflatMessageTag_3";
            RPictureImage.BackColor = borderColor;
            // The icon box takes the bitmap's own pixel size. With StretchImage this means the
            // icon is drawn unscaled.
            RPictureImage.Size = new Size(Image.Size.Width, Image.Size.Height);
            RPictureImage.SizeMode = PictureBoxSizeMode.StretchImage;
            RPictureImage.Image = Image;
            RPictureImage.Tag = _UniqueIdentifyTag;
            _Control.Invoke(new MethodInvoker(delegate ()
            {
                _Control.Controls.Add(RPictureImage);
            }));
            #endregion
            #region RCaption
            RCaption = new Label();
            RCaption.Name = "EflatMessageTag_4";
            RCaption.BackColor = borderColor;
            RCaption.Size = new Size(218, 39);
            RCaption.TextAlign = ContentAlignment.MiddleLeft;
            RCaption.Text = Text;
            RCaption.ForeColor = foreColor;
            RCaption.Tag = _UniqueIdentifyTag;
            // The caption keeps its current style but uses the system message-box font family and
            // size.
            RCaption.Font = new Font(SystemFonts.MessageBoxFont.FontFamily.Name,
                SystemFonts.MessageBoxFont.Size, RCaption.Font.Style);
            _Control.Invoke(new MethodInvoker(delegate ()
            {
                _Control.Controls.Add(RCaption);
            }));
            #endregion

            // Layout must run after all four parts exist, because it reads the sizes of every one
            // of them. It and the stacking change the attached parts, so they run on the UI thread.
            _Control.Invoke(new MethodInvoker(delegate ()
            {
                LayoutBanner(_Control);
                // Each BringToFront call puts that control on top, so the call order sets the
                // stacking. The frame ends at the bottom and the caption on top.
                RTooltip.BringToFront();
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
        (UserControl Control)
    {
        // The caller's own control is never removed, only shown, focused and repainted.
        UserControl _Control = Control;
        #region InvokeShua + MessageDestroyer
        try
        {
            #region InvokeShua
            _Control.Invoke(new MethodInvoker(delegate ()
            { _Control.Show(); }));
            _Control.Invoke(new MethodInvoker(delegate ()
            { _Control.Focus(); }));
            _Control.Invoke(new MethodInvoker(delegate ()
            { _Control.Refresh(); }));
            _Control.Invoke(new MethodInvoker(delegate ()
            { _Control.Update(); }));
            #endregion
            // Every matching input is set to enabled, whatever state it had before ShowBanner ran.
            foreach (Control _UnnecessaryControl in _Control.Controls)
            {
                if (_UnnecessaryControl.GetType() == typeof(Button) ||
                    _UnnecessaryControl.GetType() == typeof(ThemedButton) ||
                    _UnnecessaryControl.GetType() == typeof(ThemedCheckBox) ||
                    _UnnecessaryControl.GetType() == typeof(CheckBox) ||
                    _UnnecessaryControl.GetType() == typeof(RadioButton) ||
                    _UnnecessaryControl.GetType() == typeof(ToolBar) ||
                    _UnnecessaryControl.GetType() == typeof(TextBox) ||
                    _UnnecessaryControl.GetType() == typeof(ToolStrip) ||
                    _UnnecessaryControl.GetType() == typeof(ThemedTextBox))
                {
                    _Control.Invoke(new MethodInvoker(delegate ()
                    {
                        _UnnecessaryControl.Enabled = true;
                    }));
                }
            }
            #region MessageDestroyer
            // Matches are collected first and removed afterwards. Removing from Controls while
            // enumerating it would throw InvalidOperationException.
            List<Control> _MessageDestroyer = new List<Control>();
            foreach (Control Check in _Control.Controls)
            {
                // A control must match both one of these exact types and one of the banner names.
                // Other labels and picture boxes are left in place.
                if (Check.GetType() == typeof(Label) ||
                    Check.GetType() == typeof(PictureBox) ||
                    Check.GetType() == typeof(BorderColorLabel))
                {
                    if (Check.Name == "EflatMessageTag_4" ||
                        Check.Name == "EflatMessageTag_3" ||
                        Check.Name == "EflatMessageTag_2" ||
                        Check.Name == "EflatMessageTag_1")
                    {
                        _MessageDestroyer.Add(Check);
                    }
                }
            }

            foreach (Control Destroy in _MessageDestroyer)
            {
                _Control.Invoke(new MethodInvoker(delegate ()
                {
                    _Control.Controls.Remove(Destroy);
                }));
            }
            #endregion
        }
        catch (Exception _exc)
        {

        }
        #endregion
        #region KillGarbage
        // This runs even when the removal above threw, because it sits outside the try.
        ProcessHelper.CollectGarbage();
        #endregion
    }
    /// <summary>
    /// Altyapı Mesajı Boyutlandırması ve FormBorder Pozisyonunda Konumu
    /// </summary>
    public static void LayoutBanner
        (UserControl Control)
    {
        UserControl _Control = Control;
        try
        {
            // The 10-pixel border is used both as the outer padding and as the gap between parts.
            int MessageBorder = 10;
            // The caption keeps its height and takes its width from the measured text.
            RCaption.Size = new Size(MachineKeyProvider.pi(RCaption.Text, false), RCaption.Size.Height);
            // The frame is never narrower than the top line plus padding on both sides: 257 + 20 =
            // 277.
            RTooltip.MinimumSize = new Size(RPictureUpperLine.Size.Width + (MessageBorder * 2), RTooltip.Size.Height);
            // Example: a 32x32 icon and a 150-pixel caption give a width of 10+32+10+150+10 = 212.
            // The minimum raises this to 277. The height is 10+32+10+10+10 = 72.
            RTooltip.Size = new Size((MessageBorder + RPictureImage.Size.Width + MessageBorder + RCaption.Size.Width + MessageBorder),
                (MessageBorder + RPictureImage.Size.Height + MessageBorder + RPictureUpperLine.Size.Height + MessageBorder));

            // The frame is centred in the client area, then lifted by half of
            // FormPositionVerticalSettings. Example: an 800x600 client with a setting of 40 gives
            // X = 400-138 = 262 and Y = 300-36-20 = 244. Integer division truncates the halves.
            RTooltip.Location = new Point((_Control.ClientSize.Width / 2) - (RTooltip.Size.Width / 2),
                (_Control.ClientSize.Height / 2) - (RTooltip.Size.Height / 2) - AppSettings.FormPositionVerticalSettings / 2);
            // The top line is centred on its own width and sits below the icon row inside the
            // frame.
            RPictureUpperLine.Location = new Point((_Control.ClientSize.Width / 2) - (RPictureUpperLine.Size.Width / 2),
                (_Control.ClientSize.Height / 2) - (RTooltip.Size.Height / 2) + MessageBorder + RPictureImage.Size.Height + MessageBorder
                - AppSettings.FormPositionVerticalSettings / 2);
            RPictureImage.Location = new Point((_Control.ClientSize.Width / 2) - (RTooltip.Size.Width / 2) + MessageBorder,
                (_Control.ClientSize.Height / 2) - (RTooltip.Size.Height / 2) + MessageBorder
                - AppSettings.FormPositionVerticalSettings / 2);
            // The caption is vertically centred on the icon's midpoint, not on the frame.
            RCaption.Location = new Point((_Control.ClientSize.Width / 2) - (RTooltip.Size.Width / 2) + MessageBorder + RPictureImage.Size.Width + MessageBorder,
                (_Control.ClientSize.Height / 2) - (RTooltip.Size.Height / 2) + MessageBorder + (RPictureImage.Size.Height / 2) - (RCaption.Size.Height / 2)
                - AppSettings.FormPositionVerticalSettings / 2);
            // In right-to-left mode the icon and caption swap sides. The icon hugs the right
            // padding and the caption the left, with their Y values kept.
            if (AppSettings.Local_RightToLeftIntegration)
            {
                RPictureImage.Location = new Point((_Control.ClientSize.Width / 2) + (RTooltip.Size.Width / 2) - MessageBorder - RPictureImage.Size.Width,
                    RPictureImage.Location.Y);
                RCaption.Location = new Point((_Control.ClientSize.Width / 2) - (RTooltip.Size.Width / 2) + MessageBorder,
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
        (Form Control, Bitmap Image, string Text, BannerStyle Type)
    {
        Form __Control = Control;
        try
        {
            #region Temiz
            foreach (Control _UnnecessaryControl in __Control.Controls)
            {
                if (_UnnecessaryControl.GetType() == typeof(Button) ||
                    _UnnecessaryControl.GetType() == typeof(ThemedButton) ||
                    _UnnecessaryControl.GetType() == typeof(ThemedCheckBox) ||
                    _UnnecessaryControl.GetType() == typeof(CheckBox) ||
                    _UnnecessaryControl.GetType() == typeof(RadioButton) ||
                    _UnnecessaryControl.GetType() == typeof(ToolBar) ||
                    _UnnecessaryControl.GetType() == typeof(TextBox) ||
                    _UnnecessaryControl.GetType() == typeof(ToolStrip) ||
                    _UnnecessaryControl.GetType() == typeof(ThemedTextBox))
                {
                    // Same as the UserControl overload: only direct children of these exact types
                    // are disabled, on the UI thread.
                    __Control.Invoke(new MethodInvoker(delegate ()
                    {
                        _UnnecessaryControl.Enabled = false;
                    }));
                }
            }
            #endregion
            Color borderColor = Color.Black;
            Color backColor = borderColor;
            Color foreColor = Color.White;
            string _UniqueIdentifyTag = "EflatMessageTag";
            switch (Type)
            {
                case BannerStyle.Error:    // Hata
                    {
                        string _Control_Border_Color = AppSettings.ColorConfig.GetValue("ErrorColor");
                        if (!string.IsNullOrEmpty(_Control_Border_Color))
                        {
                            borderColor = AppSettings.ColorConfig.ParseColor(_Control_Border_Color);
                            backColor = borderColor;
                        }
                        _Control_Border_Color = AppSettings.ColorConfig.GetValue("ErrorTextColor");
                        if (!string.IsNullOrEmpty(_Control_Border_Color))
                        {
                            foreColor = AppSettings.ColorConfig.ParseColor(_Control_Border_Color);
                        }
                        break;
                    }
                case BannerStyle.Warning:   // Uyarı
                    {
                        string _Control_Border_Color = AppSettings.ColorConfig.GetValue("WarningColor");
                        if (!string.IsNullOrEmpty(_Control_Border_Color))
                        {
                            borderColor = AppSettings.ColorConfig.ParseColor(_Control_Border_Color);
                        }
                        _Control_Border_Color = AppSettings.ColorConfig.GetValue("WarningBorderColor");
                        if (!string.IsNullOrEmpty(_Control_Border_Color))
                        {
                            backColor = AppSettings.ColorConfig.ParseColor(_Control_Border_Color);
                        }
                        _Control_Border_Color = AppSettings.ColorConfig.GetValue("WarningTextColor");
                        if (!string.IsNullOrEmpty(_Control_Border_Color))
                        {
                            foreColor = AppSettings.ColorConfig.ParseColor(_Control_Border_Color);
                        }
                        break;
                    }
            }
            #region RTooltip
            RTooltip = new BorderColorLabel();
            RTooltip.Name = "EflatMessageTag_1";
            RTooltip.BackColor = borderColor;
            RTooltip.SetBottomColor(backColor);
            RTooltip.SetTopColor(backColor);
            RTooltip.SetRightColor(backColor);
            RTooltip.SetLeftColor(backColor);
            RTooltip.Size = new Size(281, 50);
            RTooltip.Tag = _UniqueIdentifyTag;
            __Control.Invoke(new MethodInvoker(delegate ()
            {
                __Control.Controls.Add(RTooltip);
            }));
            #endregion
            #region RPictureUpperLine
            RPictureUpperLine = new PictureBox();
            RPictureUpperLine.Name = "EflatMessageTag_2";
            RPictureUpperLine.BackColor = borderColor;
            RPictureUpperLine.Size = new Size(257, 10);
            RPictureUpperLine.SizeMode = PictureBoxSizeMode.StretchImage;
            RPictureUpperLine.Enabled = true;
            RPictureUpperLine.Tag = _UniqueIdentifyTag;

            string GifPath = AppSettings.GetTempFilePath("UpperLine.gif");
            if (GifPath != string.Empty)
            {
                RPictureUpperLine.Image = System.Drawing.Image.FromFile(GifPath);
            }
            __Control.Invoke(new MethodInvoker(delegate ()
            {
                __Control.Controls.Add(RPictureUpperLine);
            }));
            #endregion
            #region RPictureImage
            RPictureImage = new PictureBox();
            RPictureImage.Name = "EflatMessageTag_3";
            RPictureImage.BackColor = borderColor;
            RPictureImage.Size = new Size(Image.Size.Width, Image.Size.Height);
            RPictureImage.SizeMode = PictureBoxSizeMode.StretchImage;
            RPictureImage.Image = Image;
            RPictureImage.Tag = _UniqueIdentifyTag;
            __Control.Invoke(new MethodInvoker(delegate ()
            {
                __Control.Controls.Add(RPictureImage);
            }));
            #endregion
            #region RCaption
            RCaption = new Label();
            RCaption.Name = "EflatMessageTag_4";
            RCaption.BackColor = borderColor;
            RCaption.Size = new Size(218, 39);
            RCaption.TextAlign = ContentAlignment.MiddleLeft;
            RCaption.Text = Text;
            RCaption.ForeColor = foreColor;
            RCaption.Tag = _UniqueIdentifyTag;
            RCaption.Font = new Font(SystemFonts.MessageBoxFont.FontFamily.Name,
                SystemFonts.MessageBoxFont.Size, RCaption.Font.Style);
            __Control.Invoke(new MethodInvoker(delegate ()
            {
                __Control.Controls.Add(RCaption);
            }));
            #endregion

            __Control.Invoke(new MethodInvoker(delegate ()
            {
                LayoutBanner(__Control);
                RTooltip.BringToFront();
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
        (Form Control)
    {
        Form __Control = Control;
        #region MessageDestroyer
        try
        {
            // The Form overload skips the Show, Focus and Refresh steps. It only re-enables the
            // inputs and removes the banner parts.
            foreach (Control _UnnecessaryControl in __Control.Controls)
            {
                if (_UnnecessaryControl.GetType() == typeof(Button) ||
                    _UnnecessaryControl.GetType() == typeof(ThemedButton) ||
                    _UnnecessaryControl.GetType() == typeof(ThemedCheckBox) ||
                    _UnnecessaryControl.GetType() == typeof(CheckBox) ||
                    _UnnecessaryControl.GetType() == typeof(RadioButton) ||
                    _UnnecessaryControl.GetType() == typeof(ToolBar) ||
                    _UnnecessaryControl.GetType() == typeof(TextBox) ||
                    _UnnecessaryControl.GetType() == typeof(ToolStrip) ||
                    _UnnecessaryControl.GetType() == typeof(ThemedTextBox))
                {
                    __Control.Invoke(new MethodInvoker(delegate ()
                    {
                        _UnnecessaryControl.Enabled = true;
                    }));
                }
            }
            // This two-pass removal avoids changing Controls while it is being enumerated.
            List<Control> _MessageDestroyer = new List<Control>();
            foreach (Control Check in __Control.Controls)
            {
                if (Check.GetType() == typeof(Label) ||
                    Check.GetType() == typeof(PictureBox) ||
                    Check.GetType() == typeof(BorderColorLabel))
                {
                    if (Check.Name == "EflatMessageTag_4" ||
                        Check.Name == "EflatMessageTag_3" ||
                        Check.Name == "EflatMessageTag_2" ||
                        Check.Name == "EflatMessageTag_1")
                    {
                        _MessageDestroyer.Add(Check);
                    }
                }
            }

            foreach (Control Destroy in _MessageDestroyer)
            {
                __Control.Invoke(new MethodInvoker(delegate ()
                {
                    __Control.Controls.Remove(Destroy);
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
        (Form Control)
    {
        Form __Control = Control;
        try
        {
            // This has the same geometry as the UserControl overload. Keep the two in step when
            // changing either.
            int MessageBorder = 10;
            RCaption.Size = new Size(MachineKeyProvider.pi(RCaption.Text, false), RCaption.Size.Height);
            RTooltip.MinimumSize = new Size(RPictureUpperLine.Size.Width + (MessageBorder * 2), RTooltip.Size.Height);
            RTooltip.Size = new Size((MessageBorder + RPictureImage.Size.Width + MessageBorder + RCaption.Size.Width + MessageBorder),
                (MessageBorder + RPictureImage.Size.Height + MessageBorder + RPictureUpperLine.Size.Height + MessageBorder));

            RTooltip.Location = new Point((__Control.ClientSize.Width / 2) - (RTooltip.Size.Width / 2),
                (__Control.ClientSize.Height / 2) - (RTooltip.Size.Height / 2) - AppSettings.FormPositionVerticalSettings / 2);
            RPictureUpperLine.Location = new Point((__Control.ClientSize.Width / 2) - (RPictureUpperLine.Size.Width / 2),
                (__Control.ClientSize.Height / 2) - (RTooltip.Size.Height / 2) + MessageBorder + RPictureImage.Size.Height + MessageBorder
                - AppSettings.FormPositionVerticalSettings / 2);
            RPictureImage.Location = new Point((__Control.ClientSize.Width / 2) - (RTooltip.Size.Width / 2) + MessageBorder,
                (__Control.ClientSize.Height / 2) - (RTooltip.Size.Height / 2) + MessageBorder
                - AppSettings.FormPositionVerticalSettings / 2);
            RCaption.Location = new Point((__Control.ClientSize.Width / 2) - (RTooltip.Size.Width / 2) + MessageBorder + RPictureImage.Size.Width + MessageBorder,
                (__Control.ClientSize.Height / 2) - (RTooltip.Size.Height / 2) + MessageBorder + (RPictureImage.Size.Height / 2) - (RCaption.Size.Height / 2)
                - AppSettings.FormPositionVerticalSettings / 2);
            if (AppSettings.Local_RightToLeftIntegration)
            {
                RPictureImage.Location = new Point((__Control.ClientSize.Width / 2) + (RTooltip.Size.Width / 2) - MessageBorder - RPictureImage.Size.Width,
                    RPictureImage.Location.Y);
                RCaption.Location = new Point((__Control.ClientSize.Width / 2) - (RTooltip.Size.Width / 2) + MessageBorder,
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
        try
        {
            // If no banner has been shown yet, RCaption is null and the exception is swallowed.
            // The size is not recomputed, so longer text is not re-laid out.
            RCaption.Text = Text;
        }
        catch (Exception _exc)
        {

        }
    }
    #endregion
}
#endregion
