/*
 * Checks the password box on one shown window. It is disabled after loading, enabled and empty
 * when the box is checked, and disabled and cleared when it is unchecked. The window title is
 * checked too.
 */
using Xunit;

// Mono's Windows Forms runs one window at a time, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ScarToExe.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void PasswordBoxIsDisabledAtStartAndToggledAndClearedByTheCheckBox()
        {
            using (MainWindow window = new MainWindow())
            {
                window.Show();
                Assert.Equal("ScarToExe 0.1.0.0 by Rensadex", window.Text);
                Assert.False(window.txtPassword.Enabled);

                window.chPassword.Checked = true;
                Assert.True(window.txtPassword.Enabled);
                Assert.Equal("", window.txtPassword.Text);

                // Text is typed first so that the clearing on uncheck can be seen.
                window.txtPassword.Text = "secret";
                window.chPassword.Checked = false;
                Assert.False(window.txtPassword.Enabled);
                Assert.Equal("", window.txtPassword.Text);
            }
        }
    }
}
