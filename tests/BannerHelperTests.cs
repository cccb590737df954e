using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// BannerHelper: the banner over a host control, which it may build from a worker thread.
public class BannerHelperTests
{
    // From a worker thread the four parts join the host, are laid out around its centre and
    // stacked with the caption on top.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ShowBannerFromWorkerThread(bool onForm)
    {
        bool checkThreads = Control.CheckForIllegalCrossThreadCalls;
        SettingsStore theme = AppSettings.ThemeSettings;
        Form form = new Form { ClientSize = new Size(600, 400) };
        UserControl panel = new UserControl { Dock = DockStyle.Fill };
        Control host = onForm ? (Control)form : panel;
        if (!onForm)
            form.Controls.Add(panel);
        try
        {
            form.Show();
            AppSettings.ThemeSettings = new SettingsStore(TestSupport.NewFolder());
            Control.CheckForIllegalCrossThreadCalls = true;
            Thread worker = new Thread(() =>
            {
                if (onForm)
                    BannerHelper.ShowBanner(form, new Bitmap(32, 32), "text", BannerHelper.BannerStyle.Warning);
                else
                    BannerHelper.ShowBanner(panel, new Bitmap(32, 32), "text", BannerHelper.BannerStyle.Warning);
            });
            worker.Start();
            TestSupport.WaitFor(() => !worker.IsAlive);
            Assert.True(host.Controls.ContainsKey("EflatMessageTag_3"));
            Control frame = host.Controls["EflatMessageTag_1"];
            Assert.Equal(host.ClientSize.Width / 2 - frame.Width / 2, frame.Left);
            Assert.Equal("EflatMessageTag_4", host.Controls[0].Name);
        }
        finally
        {
            Control.CheckForIllegalCrossThreadCalls = checkThreads;
            AppSettings.ThemeSettings = theme;
            form.Dispose();
        }
    }
}
