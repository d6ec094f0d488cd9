/*
 * Checks the program start. The first start in an empty HOME writes the directory master with the
 * default folder, creates the master and CSV folders and copies the manual, and FormMain shows
 * that folder and the trial label. A licence key left in the settings file is refused and cleared
 * at start.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BelbeLio.ScoringForMRead.Tests
{
    public class StartTests
    {
        static readonly string DefaultBase = Session.Home + "\\採点forマークシート読取君";

        [Fact]
        public void Start_OpensMainWindowWithDefaultFolderAndTrialLabel()
        {
            // Run 0 clears the folders first, run 1 keeps them, so the same checks cover a fresh
            // start and a restart.
            for (int run = 0; run < 2; run++)
            {
                // The second start finds the files the first one wrote.
                using (Session session = new Session(clear: run == 0).Start())
                {
                    MstDirectory directory = new MstDirectory();
                    directory.LoadFile();
                    Assert.Equal(new[] { DefaultBase }, directory.GetBaseDirList());
                    Assert.Equal("\\■採点マスタ", directory.TableRef.Rows[0]["Master"]);
                    Assert.True(Directory.Exists(Session.MasterPath));
                    Assert.True(Directory.Exists(Session.CsvPath));
                    Assert.True(File.Exists(Session.UserPath + "/採点forマークシート読取君取扱説明書.pdf"));

                    ComboBox basePath = (ComboBox)Session.Field(session.Main, "CbxBasePath");
                    Assert.Equal(new object[] { DefaultBase }, session.Ui(() => basePath.Items.Cast<object>().ToArray()));
                    Assert.Equal(DefaultBase, session.Ui(() => basePath.SelectedItem));
                    Assert.Equal("お試し", session.Ui(() => ((Label)Session.Field(session.Main, "LblLicense")).Text));
                    Assert.Empty(session.Errors);
                    // A normal start shows no message box.
                    Assert.Empty(session.Messages);
                }
            }
        }

        [Fact]
        public void Start_KeyLeftInSettings_IsRefusedAndCleared()
        {
            using (Session session = new Session())
            {
                // Written before Start, as a saved key the program reads at start.
                MstSettings settings = new MstSettings();
                settings.Create();
                settings.SetItemValue("ライセンスキー", "ABCD-EFGH-IJKL-MNOPQ");
                settings.SaveFile();

                session.Start();
                Assert.False(Program.s_license.ValidLicense);
                Assert.Equal("", Program.s_license.LicenseKey);
                Assert.Equal("お試し", session.Ui(() => ((Label)Session.Field(session.Main, "LblLicense")).Text));
                // Reloaded from the file: the cleared key was saved.
                settings.LoadFile();
                Assert.Equal("", settings.LicenseKey);
            }
        }
    }
}
