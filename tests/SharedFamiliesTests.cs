using System.Drawing;
using System.Windows.Forms;
using Xunit;

public class SharedFamiliesTests
{
    // 008 restores a checkpoint after a YesNo dialog only when it returns OK; 010 keeps its
    // window open when the OkCancel dialog returns Cancel.
    [Theory]
    [InlineData(InputDialog.DialogButtons.YesNo, true, DialogResult.OK)]
    [InlineData(InputDialog.DialogButtons.OkCancel, false, DialogResult.Cancel)]
    public void DialogAnswersOkOrCancel(InputDialog.DialogButtons buttons, bool first, DialogResult expected)
    {
        using (var dialog = new InputDialog("t", "h", "x", InputDialog.DialogIcon.Question, buttons, false, null))
        using (var timer = new Timer { Interval = 200 })
        {
            timer.Tick += (s, e) => { timer.Stop(); ((Button)(first ? dialog.AcceptButton : dialog.CancelButton)).PerformClick(); };
            timer.Start();
            Assert.Equal(expected, dialog.ShowDialog());
        }
    }

    // A missing file still gives both images, blank, at the loader's size and half of it.
    [Fact]
    public void MissingFileGivesBlankImages()
    {
        IconBundle icon = new ImageLoader(32).Load(TestSupport.NewFolder() + "/none.exe");
        Assert.Equal(new Size(32, 32), icon.LargeImage.Size);
        Assert.Equal(new Size(16, 16), icon.SmallImage.Size);
        Assert.Equal(0, icon.LargeImage.GetPixel(5, 5).A);
    }
}
