using System.IO;
using System.Linq;
using System.Windows.Forms;
using mirabyte.Mobile.TouchControls2;
using Xunit;

namespace GooTranslate2.Tests
{
    public class StartTests
    {
        [Fact]
        public void FreshStartShowsEnglishToSpanishAndTenItemsOfHistory()
        {
            Ui.Run(delegate
            {
                Form1 form = Ui.NewForm1();
                Assert.Equal("English", Ui.Get<TouchPictureButton>(form, "touchPictureButton2").Text);
                Assert.Equal("Spanish", Ui.Get<TouchPictureButton>(form, "touchPictureButton3").Text);
                Assert.Equal("Translate", Ui.Get<TouchPictureButton>(form, "touchPictureButton1").Text);
                MenuItem history = Ui.Get<MenuItem>(form, "menuItem6");
                Assert.Equal(Enumerable.Range(1, 10).Select(i => i.ToString()), history.MenuItems.Cast<MenuItem>().Select(m => m.Text));
                Assert.Equal(new[] { "10" }, history.MenuItems.Cast<MenuItem>().Where(m => m.Checked).Select(m => m.Text));
            });
        }
    }
}
