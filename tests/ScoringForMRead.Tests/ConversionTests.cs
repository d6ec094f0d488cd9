/*
 * Checks the start-up conversion of the earlier settings.dat and master.dat files. WriteDatFiles
 * serializes DataSets for two sheets, A and B, into the session's folders before the program
 * starts. Start is then told not to wait for the main form, because FormConversion comes first.
 * Answer waits for that dialog, presses one of its buttons and waits for FormMain. The first test
 * reads the converted settings and per-sheet masters back and expects the originals renamed to
 * .bak. The second expects Cancel to leave everything untouched, and an unreadable master.dat to
 * be reported and kept while settings.dat is still converted.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using Xunit;

namespace BelbeLio.ScoringForMRead.Tests
{
    public class ConversionTests
    {
        /// <summary>
        /// Both files must exist before Start, since the conversion dialog is only expected when
        /// the program finds them at start-up.
        /// </summary>
        static readonly string SettingsDat = Session.SettingsPath + "/settings.dat";
        static readonly string MasterDat = Session.UserPath + "/master.dat";

        /// <summary>
        /// Every column is untyped text, and each string array fills one row in column order, so a
        /// row with more values than columns makes Rows.Add throw.
        /// </summary>
        static DataTable Table(string name, string[] columns, params string[][] rows)
        {
            DataTable table = new DataTable(name);
            foreach (string column in columns)
            {
                table.Columns.Add(column);
            }
            foreach (string[] row in rows)
            {
                table.Rows.Add(row);
            }
            return table;
        }

        /// <summary>Writes the earlier files as FormConversion reads them.</summary>
        static void WriteDatFiles()
        {
            // The empty license key and the extra item 旧設定 go through unchanged; the first test
            // reads 旧設定 back from the converted settings.
            WriteDat(SettingsDat, Table("設定マスタ", new[] { "項目名", "項目内容" }, new[] { "ライセンスキー", "" }, new[] { "旧設定", "あり" }));
            string[] score = { "用紙コード", "項目No", "開始列", "採点区分", "列数", "正答", "配点", "備考" };
            string[] result = { "用紙コード", "順序", "採点No", "集計", "表示1", "表示2" };
            // Sheet A has an ID item and one question and sheet B only an ID item, so conversion
            // yields a score and a result master for each code.
            WriteDat(MasterDat,
                Table("用紙マスタ", new[] { "用紙コード", "用紙名", "ファイル名" }, new[] { "A", "国語", "kokugo" }, new[] { "B", "数学", "" }),
                Table("採点マスタ", score,
                    new[] { "A", "1", "1", "ID", "4", "", "", "ID" },
                    new[] { "B", "1", "1", "ID", "6", "", "", "番号" },
                    new[] { "A", "2", "5", "正答採点", "1", "3", "2", "問1" }),
                Table("出力マスタ", result,
                    new[] { "A", "1", "1", "", "ID", "" },
                    new[] { "B", "1", "1", "", "番号", "" },
                    new[] { "A", "2", "2", "", "問1", "" }));
        }

        /// <summary>
        /// The tables are wrapped in one DataSet and serialized with XmlSerializer as UTF-8 without
        /// a byte-order mark, replacing any existing file after creating its folder.
        /// </summary>
        static void WriteDat(string path, params DataTable[] tables)
        {
            DataSet dataSet = new DataSet("旧データ");
            dataSet.Tables.AddRange(tables);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (StreamWriter writer = new StreamWriter(path, false, new UTF8Encoding(false)))
            {
                new XmlSerializer(typeof(DataSet)).Serialize(writer, dataSet);
            }
        }

        static void Answer(Session session, string button)
        {
            FormConversion form = session.WaitForm<FormConversion>();
            // The dialog must list exactly the two files written before it is answered.
            Assert.Equal(2, session.Ui(() => ((ListBox)Session.Field(form, "LstFiles")).Items.Count));
            // The click is not waited on; the main form that follows is awaited and stored as
            // session.Main for later asserts.
            session.Click(form, button, wait: false);
            session.Main = session.WaitForm<FormMain>();
        }

        [Fact]
        public void Start_ConvertsTheEarlierFiles()
        {
            using (Session session = new Session())
            {
                WriteDatFiles();
                Answer(session.Start(waitMain: false), "BtnConvert");

                MstSettings settings = new MstSettings();
                settings.LoadFile();
                Assert.Equal("あり", settings.GetItemValue("旧設定"));
                // Five files in all: one sheet master, and one score and one result master per
                // sheet code.
                Assert.Equal(new[] { "form.xml", "result-A.xml", "result-B.xml", "score-A.xml", "score-B.xml" },
                    Directory.GetFiles(Session.MasterPath).Select(Path.GetFileName).OrderBy(f => f));
                MstScore score = new MstScore();
                score.LoadFile("A");
                // Row 1 is item 2 of sheet A, and its 項目No and 開始列 compare equal to boxed ints, so
                // the converted table holds typed numbers rather than text.
                Assert.Equal(new object[] { "A", 2, 5, "正答採点" }, score.TableRef.Rows[1].ItemArray.Take(4));
                MstResult result = new MstResult();
                result.LoadFile("B");
                // Sheet B's output master has a single row, whose 表示1 came over from the earlier
                // table.
                Assert.Equal("番号", result.TableRef.Rows.Cast<DataRow>().Single()["表示1"]);
                // The trial offers the first sheet.
                Assert.Equal(new[] { "国語" }, session.Ui(() => ((ComboBox)Session.Field(session.Main, "CbxForm")).Items.Cast<DataRowView>().Select(r => r["用紙名"].ToString()).ToArray()));
                // Each converted file is kept with .bak appended, and no file remains under the
                // earlier name.
                Assert.True(File.Exists(SettingsDat + ".bak") && File.Exists(MasterDat + ".bak"));
                Assert.False(File.Exists(SettingsDat) || File.Exists(MasterDat));
            }
        }

        [Fact]
        public void Start_CancelLeavesTheFiles_AndAnUnreadableFileIsReportedAndLeft()
        {
            using (Session session = new Session())
            {
                WriteDatFiles();
                // Cancel converts nothing, so both files stay and neither settings.xml nor
                // form.xml is written.
                Answer(session.Start(waitMain: false), "BtnCancel");
                Assert.True(File.Exists(SettingsDat) && File.Exists(MasterDat));
                Assert.False(File.Exists(Session.SettingsPath + "/settings.xml"));
                Assert.False(File.Exists(Session.MasterPath + "/form.xml"));
            }
            using (Session session = new Session())
            {
                WriteDatFiles();
                // Plain text in master.dat cannot be read as serialized XML, while settings.dat
                // stays valid.
                File.WriteAllText(MasterDat, "master");
                Answer(session.Start(waitMain: false), "BtnConvert");
                // The only message ends with the file name, a blank line and the notice. The
                // unreadable file is left in place, but the settings file is still converted and
                // renamed.
                Assert.EndsWith("master.dat" + System.Environment.NewLine + System.Environment.NewLine + "を読み込めません。変換せずに残します。", session.Messages.Single());
                Assert.True(File.Exists(MasterDat));
                Assert.True(File.Exists(SettingsDat + ".bak"));
            }
        }
    }
}
