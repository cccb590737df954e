using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The splash window shown on its own thread while the main window loads its tabs: the program's
/// icon and a status line. MainForm closes it when the loading stages are counted.
/// </summary>
public sealed class SplashForm : Form
{
    // libgdiplus sets up its fonts on first use and may crash when two threads do that at once.
    // Form's own constructor already measures text, so the splash waits in this initializer, which
    // runs before it, until the main window's thread has built its base window.
    private readonly bool baseWindowBuilt = StartupHelper.BaseWindowBuilt.WaitOne();
    private readonly Label status;

    public SplashForm()
    {
        FormBorderStyle = FormBorderStyle.None;
        StartPosition = FormStartPosition.CenterScreen;
        ShowInTaskbar = false;
        TopMost = true;
        BackColor = Color.White;
        ClientSize = new Size(360, 120);

        PictureBox logo = new PictureBox();
        logo.Dock = DockStyle.Fill;
        logo.SizeMode = PictureBoxSizeMode.CenterImage;
        try
        {
            logo.Image = MainForm.GetAppIcon().ToBitmap();
        }
        catch
        {
        }

        status = new Label();
        status.Dock = DockStyle.Bottom;
        status.Height = 30;
        status.TextAlign = ContentAlignment.MiddleCenter;
        status.UseMnemonic = false;

        Controls.Add(logo);
        Controls.Add(status);
    }

    /// <summary>Shows the text; may be called from another thread.</summary>
    public void SetStatus(string text)
    {
        if (InvokeRequired)
        {
            BeginInvoke(new Action<string>(SetStatus), text);
            return;
        }
        status.Text = text;
    }
}

/// <summary>A tab reports that its first load ended (MainForm.OnProgressUpdated).</summary>
public sealed class ProgressEventArgs : EventArgs
{
}

/// <summary>A tab reports that its first load ended (MainForm.OnStatusUpdated).</summary>
public sealed class StatusEventArgs : EventArgs
{
}

/// <summary>A tab reports that its first load ended (MainForm.OnCompletionReported).</summary>
public sealed class CompletionEventArgs : EventArgs
{
}
