/*
 * Drives 環境設定 (FormSettings) through a Session. One test adds a working folder and deletes
 * folders, checking the saved directory master, FormMain's folder and sheet lists, and 出力マスタ設定.
 * The other checks that an invalid licence key is refused and that releasing without a key fails.
 * Open clicks without waiting, because the dialog's modal loop would hold Ui until it closes, and
 * then waits for the form. Close waits until the dialog is disposed, so FormMain's reaction to it
 * is done before the next check.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BelbeLio.ScoringForMRead.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Backslashes, as the program stores the path in the directory master and the folder list.
        /// </summary>
        static readonly string DefaultBase = Session.Home + "\\採点forマークシート読取君";

        /// <summary>Opens 環境設定 from FormMain.</summary>
        static FormSettings Open(Session session)
        {
            session.Click(session.Main, "BtnSettings", wait: false);
            return session.WaitForm<FormSettings>();
        }

        static void Close(Session session, FormSettings form)
        {
            session.Click(form, "BtnClose");
            session.WaitClosed(form);
        }

        static void SetText(Session session, Form form, string name, string text)
        {
            session.Ui(() => ((Control)Session.Field(form, name)).Text = text);
        }

        static object[] BaseList(Session session)
        {
            ComboBox basePath = (ComboBox)Session.Field(session.Main, "CbxBasePath");
            return session.Ui(() => basePath.Items.Cast<object>().ToArray());
        }

        [Fact]
        public void WorkingFolders_AddRemove_AndTheDefaultComesBack()
        {
            using (Session session = new Session())
            {
                // The default folder holds the masters of a sheet, the added one none yet.
                ScoringTests.WriteMasters(ScoringTests.Standard);
                session.Start();
                string added = Session.Home + "/work";
                FormSettings form = Open(session);
                SetText(session, form, "CbxBasePath", added);
                SetText(session, form, "TxtMaster", "マスタ");
                SetText(session, form, "TxtCSV", "\\CSV");
                SetText(session, form, "TxtResult", "\\結果");
                session.Click(form, "BtnRegist");
                Assert.Equal("作業フォルダを追加しました。", session.Messages.Last());
                // The trial shows the first folder only: the default goes, the added one stays.
                SetText(session, form, "CbxBasePath", DefaultBase);
                session.Click(form, "BtnDelete");
                Close(session, form);

                MstDirectory directory = new MstDirectory();
                directory.LoadFile();
                // Only the added folder is left, with its three subfolders.
                Assert.Equal(new object[] { added, "\\マスタ", "\\CSV", "\\結果" }, directory.TableRef.Rows.Cast<System.Data.DataRow>().Single().ItemArray);
                Assert.Equal(new object[] { added }, BaseList(session));
                Assert.Equal("\\結果", Program.s_resultDir);
                // The sheet list and the master buttons are those of the added folder.
                ComboBox sheet = (ComboBox)Session.Field(session.Main, "CbxForm");
                Button resultMaster = (Button)Session.Field(session.Main, "BtnResultMaster");
                // The added folder has no sheet masters yet, so the sheet list is empty and the
                // result master button is disabled.
                Assert.Equal(0, session.Ui(() => sheet.Items.Count));
                Assert.False(session.Ui(() => resultMaster.Enabled));

                // A scoring master whose sheet is not in the sheet master: 出力マスタ設定 offers no sheet.
                Directory.CreateDirectory(added + "/マスタ");
                // A scoring master for sheet X, which has no entry in any sheet master.
                File.Copy(Session.MasterPath + "/score-T1.xml", added + "/マスタ/score-X.xml");
                Close(session, Open(session));
                session.Click(session.Main, "BtnResultMaster", wait: false);
                FormResult result = session.WaitForm<FormResult>();
                Assert.Equal(0, session.Ui(() => ((ComboBox)Session.Field(result, "CbxForm")).Items.Count));
                session.Click(result, "BtnClose");
                session.WaitClosed(result);

                form = Open(session);
                // With no sheet selected in the list, this deletes the remaining added folder.
                session.Click(form, "BtnDelete");
                Close(session, form);
                directory.LoadFile();
                // With no folder left, the default is listed again.
                Assert.Equal(new[] { DefaultBase }, directory.GetBaseDirList());
                Assert.Equal(new object[] { DefaultBase }, BaseList(session));
                Assert.Empty(session.Errors);
            }
        }

        [Fact]
        public void LicenceKey_RegisterIsRefused_AndReleaseWithoutKeyFails()
        {
            using (Session session = new Session().Start())
            {
                FormSettings form = Open(session);
                // Four parts of 4, 4, 4 and 5 characters, not a valid key.
                SetText(session, form, "TxtLicense1", "ABCD");
                SetText(session, form, "TxtLicense2", "EFGH");
                SetText(session, form, "TxtLicense3", "IJKL");
                SetText(session, form, "TxtLicense4", "MNOPQ");
                session.Click(form, "BtnLicense");
                Assert.Equal("有効なライセンスキーではありません。", session.Messages.Last());
                // After a refused key the form stays in register mode.
                Assert.Equal("登録", Program.s_license.ChangeMode);

                session.Click(form, "BtnRelease");
                Assert.StartsWith("登録されていたライセンスキーを解除できませんでした。", session.Messages.Last());
                Close(session, form);

                // Neither the refusal nor the failed release writes settings.xml.
                Assert.False(File.Exists(Session.SettingsPath + "/settings.xml"));
                Assert.False(Program.s_license.ValidLicense);
                Assert.Equal("お試し", session.Ui(() => ((Label)Session.Field(session.Main, "LblLicense")).Text));
            }
        }
    }
}
