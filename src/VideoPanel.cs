using System.Collections.Generic;

/// <summary>
/// The main window's third tab, created only on Windows 8 or later. No data source for it is
/// known, so its list stays empty; it reports its loading stage like the other tabs.
/// </summary>
public sealed class VideoPanel : ScanListPanel
{
    public VideoPanel(MainForm owner) : base(owner)
    {
    }

    public override bool IsBusy
    {
        get { return false; }
    }

    public override void LoadData()
    {
        ReportStage(new MainForm.AppNotifyHandler(Host.OnCompletionReported), new CompletionEventArgs());
    }

    public override void ReloadData()
    {
    }
}
