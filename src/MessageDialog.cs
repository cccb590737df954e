using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The suite's small modal message box: a caption, a bold header line, the message, an image and
/// one or two buttons. The programs call it under three names and with their own nested enum
/// names; MessageDialog holds the one form, ErrorDialog and InputDialog only add their
/// constructors. Every button set answers the same way: the first (affirmative) button returns
/// DialogResult.OK, the second one DialogResult.Cancel, so callers test OK or Cancel after any set.
/// </summary>
public class MessageDialog : Form
{
    public enum DialogButtons { Ok = 0, OK = 0, Close = 1, OkCancel = 2, YesNo = 3, StickToSides = 4 }

    public enum DialogIcon { None = 0, Information = 1, Warning = 2, Error = 3, Question = 4, Negative = 5, Custom = 6 }

    public enum Buttons { Ok = (int)DialogButtons.Ok }

    public enum StateSend { Critical = (int)DialogIcon.Error, Error = (int)DialogIcon.Error, Okey = (int)DialogIcon.Information }

    public enum ButtonSet { Close = (int)DialogButtons.Close }

    public enum IconKind { None = (int)DialogIcon.None, Info = (int)DialogIcon.Information, Error = (int)DialogIcon.Error }

    public MessageDialog(string title, string header, string text, DialogButtons buttons, DialogIcon icon, bool rightToLeft, Image image)
    {
        Build(title, header, text, buttons, icon, rightToLeft, image);
    }

    public MessageDialog(string title, string header, string text, DialogIcon icon, DialogButtons buttons, bool rightToLeft, Image image)
        : this(title, header, text, buttons, icon, rightToLeft, image)
    {
    }

    public MessageDialog(string title, string header, string text, Buttons buttons, StateSend state, bool rightToLeft, Image image)
        : this(title, header, text, (DialogButtons)buttons, (DialogIcon)state, rightToLeft, image)
    {
    }

    public MessageDialog(string title, string header, string text, ButtonSet buttons, IconKind icon, bool rightToLeft, Image image)
        : this(title, header, text, (DialogButtons)buttons, (DialogIcon)icon, rightToLeft, image)
    {
    }

    /// <summary>
    /// The given image is shown; without one, the system icon of the kind (None and Custom show
    /// none). Right-to-left mirrors the whole layout.
    /// </summary>
    private void Build(string title, string header, string text, DialogButtons buttons, DialogIcon icon, bool rightToLeft, Image image)
    {
        Text = title;
        FormBorderStyle = FormBorderStyle.FixedDialog;
        StartPosition = FormStartPosition.CenterParent;
        MaximizeBox = false;
        MinimizeBox = false;
        ShowInTaskbar = false;
        if (rightToLeft)
        {
            RightToLeft = RightToLeft.Yes;
            RightToLeftLayout = true;
        }

        if (image == null)
        {
            Icon system = icon == DialogIcon.Information ? SystemIcons.Information
                : icon == DialogIcon.Warning || icon == DialogIcon.Negative ? SystemIcons.Warning
                : icon == DialogIcon.Error ? SystemIcons.Error
                : icon == DialogIcon.Question ? SystemIcons.Question : null;
            image = system == null ? null : system.ToBitmap();
        }
        int left = 12;
        if (image != null)
        {
            Controls.Add(new PictureBox { Image = image, SizeMode = PictureBoxSizeMode.Zoom, Location = new Point(12, 12), Size = new Size(48, 48) });
            left = 72;
        }
        Label headerLabel = AddLabel(header, new Font(Font, FontStyle.Bold), left, 12);
        Label textLabel = AddLabel(text, Font, left, headerLabel.Bottom + 8);

        int top = System.Math.Max(textLabel.Bottom, image != null ? 60 : 0) + 16;
        string first = buttons == DialogButtons.Close ? "Close" : buttons == DialogButtons.YesNo ? "Yes" : "OK";
        Button accept = new Button { Text = first, DialogResult = DialogResult.OK, Size = new Size(88, 26), Location = new Point(400 - 12 - 88, top) };
        Controls.Add(accept);
        AcceptButton = accept;
        CancelButton = accept;
        if (buttons == DialogButtons.OkCancel || buttons == DialogButtons.YesNo || buttons == DialogButtons.StickToSides)
        {
            Button cancel = new Button { Text = buttons == DialogButtons.YesNo ? "No" : "Cancel", DialogResult = DialogResult.Cancel, Size = accept.Size, Location = accept.Location };
            // Side by side at the right, or OK at the left edge and Cancel at the right edge.
            accept.Left = buttons == DialogButtons.StickToSides ? 12 : cancel.Left - 88 - 8;
            Controls.Add(cancel);
            CancelButton = cancel;
        }
        ClientSize = new Size(400, top + 26 + 12);
    }

    /// <summary>A label as wide as the space right of the image and as tall as its wrapped text.</summary>
    private Label AddLabel(string text, Font font, int left, int top)
    {
        int width = 400 - 12 - left;
        Size size = TextRenderer.MeasureText(text ?? string.Empty, font, new Size(width, 0), TextFormatFlags.WordBreak);
        Label label = new Label { Text = text, Font = font, UseMnemonic = false, Location = new Point(left, top), Size = new Size(width, size.Height + 2) };
        Controls.Add(label);
        return label;
    }
}

/// <summary>The message dialog under the name AppListForm and MainForm use, with their enum names.</summary>
public class ErrorDialog : MessageDialog
{
    public enum DialogIcons { Error = (int)DialogIcon.Error }

    public enum DialogIconType { Custom = (int)DialogIcon.Custom }

    public enum DialogButtonSet { OkCancel = (int)DialogButtons.OkCancel }

    public ErrorDialog(string title, string header, string text, DialogButtons buttons, DialogIcons icon, bool rightToLeft, Image image)
        : base(title, header, text, buttons, (DialogIcon)icon, rightToLeft, image)
    {
    }

    public ErrorDialog(string title, string header, string text, DialogIconType icon, DialogButtonSet buttons, bool rightToLeft, Image image)
        : base(title, header, text, (DialogButtons)buttons, (DialogIcon)icon, rightToLeft, image)
    {
    }
}

/// <summary>The message dialog under the name AppConfig uses: the icon comes before the buttons.</summary>
public class InputDialog : MessageDialog
{
    public InputDialog(string title, string header, string text, DialogIcon icon, DialogButtons buttons, bool rightToLeft, Image image)
        : base(title, header, text, icon, buttons, rightToLeft, image)
    {
    }
}
