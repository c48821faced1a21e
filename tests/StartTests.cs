/*
 * Checks the starting state of the main window, the icon chooser, and the exit menu item. The exit
 * test runs the form on its own thread through Application.Run, so that a real message loop can
 * end, and it allows that thread ten seconds to finish.
 */
using System.IO;
using System.Threading;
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
                // The items submenu offers 1 to 10 with only 10 checked, so a fresh start keeps
                // ten history items.
                Assert.Equal(Enumerable.Range(1, 10).Select(i => i.ToString()), history.MenuItems.Cast<MenuItem>().Select(m => m.Text));
                Assert.Equal(new[] { "10" }, history.MenuItems.Cast<MenuItem>().Where(m => m.Checked).Select(m => m.Text));
            });
        }

        [Fact]
        public void ChooseIconPutsTheTappedIconOnTheMainWindow()
        {
            Ui.Run(delegate
            {
                Form1 form = Ui.NewForm1();
                Ui.OnDialog<Icon>(delegate(Icon dialog)
                {
                    Assert.Equal(new[] { "Icon 1", "Icon 2" }, Ui.Rows(dialog));
                    Ui.Tap(Ui.List(dialog), 1);
                });
                Ui.Get<MenuItem>(form, "menuItem24").PerformClick();
                // After an icon is chosen the window icon is 32 pixels wide. Cancelling through
                // menuItem1 leaves it at 32.
                Assert.Equal(32, form.Icon.Width);
                Ui.OnDialog<Icon>(dialog => Ui.Get<MenuItem>(dialog, "menuItem1").PerformClick());
                Ui.Get<MenuItem>(form, "menuItem24").PerformClick();
                Assert.Equal(32, form.Icon.Width);
            });
        }

        [Fact]
        public void ExitEndsTheProgram()
        {
            Form1 form = null;
            Thread program = new Thread(delegate()
            {
                form = new Form1();
                Application.Run(form);
            });
            program.Start();
            // Polling until the form is visible keeps Invoke from being called before the window
            // handle exists.
            while (form == null || !form.Visible)
                Thread.Sleep(50);
            // PerformClick goes through Invoke so that it runs on the form's own thread.
            form.Invoke((MethodInvoker)Ui.Get<MenuItem>(form, "menuItem2").PerformClick);
            // The thread ending within 10000 ms and the form being disposed together show that the
            // message loop ended.
            Assert.True(program.Join(10000));
            Assert.True(form.IsDisposed);
        }
    }
}
