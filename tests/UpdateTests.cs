/*
 * Each test writes a release line of the form flag|url|version to Ui.Release, which the server
 * started by Ui answers with, then opens the about window Form2 and reads label3 and button1 once
 * its update check settles. Both tests run their bodies through Ui.Run, so every form they open is
 * closed afterwards.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace GooTranslate2.Tests
{
    public class UpdateTests
    {
        /// <summary>
        /// Waits until label3 leaves the waiting text, so the check's reply has been handled before
        /// the form is returned.
        /// </summary>
        static Form2 Check(string release)
        {
            File.WriteAllText(Ui.Release, release);
            Form2 about = new Form2();
            about.Show();
            Ui.Until(() => Ui.Get<Label>(about, "label3").Text != "Checking for updates ... Please wait");
            return about;
        }

        [Fact]
        public void CheckForUpdatesOffersTheNewerVersion()
        {
            Ui.Run(delegate
            {
                // Rewritten here because tests share the file, and another test may leave a
                // different line in it.
                File.WriteAllText(Ui.Release, "1|http://downloads.example/new.cab|v1.2.0");
                string seen = null;
                // Queued before the click, since menuItem7 opens Form2 and waits on it; clicking
                // menuItem2 inside ends that wait.
                Ui.OnDialog<Form2>(delegate(Form2 about)
                {
                    Ui.Until(() => Ui.Get<Button>(about, "button1").Visible);
                    seen = Ui.Get<Label>(about, "label3").Text + " " + Ui.Get<Button>(about, "button1").Text;
                    Ui.Get<MenuItem>(about, "menuItem2").PerformClick();
                });
                Ui.Get<MenuItem>(Ui.NewForm1(), "menuItem7").PerformClick();
                Assert.Equal("New version available !! Download v1.2.0", seen);
            });
        }

        [Fact]
        public void TheUpdateReplyBranches()
        {
            Ui.Run(delegate
            {
                Assert.Equal("You have the latest version of Anuvadak.", Ui.Get<Label>(Check("1|http://downloads.example/new.cab|v1.1.1"), "label3").Text);
                Assert.Equal("No updates found.", Ui.Get<Label>(Check("0|http://downloads.example/new.cab|v1.2.0"), "label3").Text);
                Assert.Equal("Update check failed. Please try again after some time", Ui.Get<Label>(Check("1|ftp://downloads.example/new.cab|v1.2.0"), "label3").Text);
                // Nothing listens on port 1, so the request fails the way it does when the server
                // is not running.
                Ui.WithProxy(1, delegate
                {
                    Form2 failed = Check("1|http://downloads.example/new.cab|v1.2.0");
                    Assert.Equal("Update check failed. Please try again after some time", Ui.Get<Label>(failed, "label3").Text);
                    Assert.False(Ui.Get<Button>(failed, "button1").Visible);
                    Assert.True(Ui.Get<MenuItem>(failed, "menuItem2").Enabled);
                });
            });
        }
    }
}
