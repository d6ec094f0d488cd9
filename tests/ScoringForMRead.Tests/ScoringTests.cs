/*
 * Runs the grading end to end and checks the workbook it writes. Each test first writes the sheet,
 * scoring and result masters for sheet T1 with WriteMasters, then Grade writes a Shift_JIS CSV of
 * marks, starts the program in a Session, selects the sheet and clicks 採点を実行. The assertions read
 * the 採点結果 and エラー sheets back through Row, together with the message box texts the Session
 * recorded. WriteMasters sets Program's static folders, so it runs before Grade, and SettingsTests
 * reuses it and Standard.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ClosedXML.Excel;
using Xunit;

namespace BelbeLio.ScoringForMRead.Tests
{
    public class ScoringTests
    {
        static readonly string[] Header = { "列番号,1,2,3,4,5,6,7" };

        /// <summary>
        /// Writes the sheet T1 (file name "test"): form.xml, score-T1.xml from the rows
        /// (採点区分, 列数, 正答, 配点, 備考) and result-T1.xml as FormResult first builds it.
        /// </summary>
        internal static void WriteMasters(string[][] scoreRows, Action<MstResult> editResult = null)
        {
            // The masters go below these statics, which match Session.MasterPath (UserPath plus
            // ■採点マスタ); a later test copies score-T1.xml from there.
            Program.s_basePath = Session.UserPath;
            Program.s_masterDir = "\\■採点マスタ";
            MstForm form = new MstForm();
            form.Create();
            DataRow formRow = form.TableRef.NewRow();
            formRow["用紙コード"] = "T1";
            formRow["用紙名"] = "テスト";
            formRow["ファイル名"] = "test";
            form.LoadDataRow(formRow);
            form.SaveFile();

            MstScore score = new MstScore();
            score.Create();
            List<DataRow> rows = new List<DataRow>();
            // Each array is 採点区分, 列数 (parsed as int), 正答, 配点, 備考; the 列数 of all rows must add up
            // to the marks in each CSV line.
            foreach (string[] values in scoreRows)
            {
                DataRow row = score.TableRef.NewRow();
                row["採点区分"] = values[0];
                row["列数"] = int.Parse(values[1]);
                row["正答"] = values[2];
                row["配点"] = values[3];
                row["備考"] = values[4];
                rows.Add(row);
            }
            score.SaveData("T1", rows.ToArray());
            score.SaveFile("T1");

            MstResult result = new MstResult();
            result.Create();
            // Result rows come from the scoring master; editResult may replace them before
            // CreateSaveRows turns the table into the rows that are saved.
            result.CreateFromScore("T1");
            editResult?.Invoke(result);
            result.SaveData("T1", result.CreateSaveRows());
            result.SaveFile("T1");
        }

        /// <summary>
        /// Columns: ID 3, 問1 1, 問2 2, マーク値 1, seven in all. 問1 takes answer "1" for 3 points and
        /// "2" for 1; 問2 needs "2, 3" for 2. The 備考 is split at the space into the two heading
        /// rows, so " マーク" leaves the first row empty.
        /// </summary>
        internal static readonly string[][] Standard =
        {
            new[] { "ID", "3", "", "", "ID" },
            new[] { "正答採点", "1", "1; 2", "3;1", "問1 選択" },
            new[] { "正答採点", "2", "2, 3", "2", "問2" },
            new[] { "マーク値", "1", "", "", " マーク" },
        };

        /// <summary>
        /// Starts the program, picks the sheet in FormMain and clicks 採点を実行; returns the
        /// workbook written, or null.
        /// </summary>
        static XLWorkbook Grade(Session session, IEnumerable<string> csvLines)
        {
            Directory.CreateDirectory(Session.CsvPath);
            // The CSV name is the sheet's ファイル名 "test" followed by -読取値.csv.
            File.WriteAllLines(Session.CsvPath + "/test-読取値.csv", csvLines, Encoding.GetEncoding("Shift_JIS"));
            session.Start();
            ComboBox sheet = (ComboBox)Session.Field(session.Main, "CbxForm");

            // As a user picks the sheet and leaves the list with Tab.
            session.Ui(() => sheet.Focus());
            session.Ui(() => sheet.SelectedIndex = 0);
            session.Ui(() => session.Main.SelectNextControl(sheet, true, true, true, true));
            // The click waits on the program's thread until scoring ends; message boxes shown
            // meanwhile are answered OK by the session's timer.
            session.Click(session.Main, "BtnScoring");
            Assert.Empty(session.Errors);
            string book = Session.ResultPath + "/test-採点結果-" + DateTime.Now.ToString("MMdd") + ".xlsx";
            // Null when no workbook was written, as when the run stops on a column mismatch.
            return File.Exists(book) ? new XLWorkbook(book) : null;
        }

        static object[] Row(IXLWorksheet sheet, int row, int columns)
        {
            // Numeric cells come back as double, everything else as text (empty cells as ""), so
            // expected arrays mix both.
            return Enumerable.Range(1, columns).Select(c => sheet.Cell(row, c).Value.IsNumber ? (object)sheet.Cell(row, c).Value.GetNumber() : sheet.Cell(row, c).Value.ToString()).ToArray();
        }

        [Fact]
        public void Execute_GradesTheCsvIntoTheWorkbook()
        {
            using (Session session = new Session())
            {
                WriteMasters(Standard);
                // Traced: s1 is ID 002, 問1 "1" gives 3, 問2 "2,3" gives 2, mark 5, total 10. s2 is
                // 001 with 1+0+1=2; s3 is 001 with 0+2+0=2. s4 has an empty middle ID column, read
                // as "0 3", with 3+2+2=7.
                XLWorkbook book = Grade(session, Header.Concat(new[]
                {
                    "s1.jpg,0,0,2,1,2,3,5",
                    "s2.jpg,0,0,1,2,2,-1,1",
                    "s3.jpg,0,0,1,-1,2,3,",
                    "s4.jpg,0,,3,1,2,3,2",
                }));
                // A new session has no licence, so the trial notice comes first.
                Assert.Equal("お試しでは100行のみ採点処理が行われます。", session.Messages[0]);
                Assert.StartsWith("採点結果を", session.Messages[1]);
                Assert.EndsWith("IDの誤りまたは重複があります。" + Environment.NewLine + "採点結果のエラーシートを参照してください。", session.Messages[1]);

                // Without Excel, ClosedXML fits the columns to their contents: the messages of
                // エラー take a column wider than the default.
                IXLWorksheet error = book.Worksheet("エラー");
                Assert.True(error.Column(3).Width > error.ColumnWidth);

                IXLWorksheet result = book.Worksheet("採点結果");
                Assert.Equal(new object[] { "ID", "問1", "問2", "", "総合計" }, Row(result, 1, 5));
                Assert.Equal(new object[] { "", "選択", "", "マーク", "" }, Row(result, 2, 5));
                // Sorted by ID; points: 問1 "1" 3, "2" 1; 問2 "2, 3" 2; the total adds 2-4.
                Assert.Equal(new object[] { "0 3", 3.0, 2.0, 2.0, 7.0 }, Row(result, 3, 5));
                // The sort is by the ID alone, so rows of one ID come in either order.
                Assert.Equal(new[] { "001,0,2,0,2", "001,1,0,1,2" }, new[] { Row(result, 4, 5), Row(result, 5, 5) }.Select(r => string.Join(",", r)).OrderBy(r => r));
                Assert.Equal(new object[] { "002", 3.0, 2.0, 5.0, 10.0 }, Row(result, 6, 5));
                // Two heading rows and four students, including the one with the invalid ID.
                Assert.Equal(6, result.LastRowUsed().RowNumber());

                Assert.Equal(new object[] { "CSV行", "ID", "エラー内容", "jpgファイル名" }, Row(error, 1, 4));
                Assert.Equal(new object[] { "5", "0 3", "IDが誤っています", "s4.jpg" }, Row(error, 2, 4));
                Assert.Equal(new object[] { "3", "001", "IDが重複しています", "s2.jpg" }, Row(error, 3, 4));
                Assert.Equal(new object[] { "4", "001", "IDが重複しています", "s3.jpg" }, Row(error, 4, 4));
                Assert.Equal(4, error.LastRowUsed().RowNumber());
            }
        }
        [Fact]
        public void Execute_CsvLineShorterThanTheMaster_StopsWithoutWorkbook()
        {
            using (Session session = new Session())
            {
                WriteMasters(Standard);
                // No heading here; the second line holds six marks where the master needs seven,
                // so the run stops and Grade returns null.
                Assert.Null(Grade(session, new[] { "s1.jpg,0,0,2,1,2,3,5", "s2.jpg,0,0,1,2,2,3" }));
                Assert.Equal("列数が採点マスタと一致していません！" + Environment.NewLine + "処理を中止します。", session.Messages.Last());
            }
        }

        [Fact]
        public void Execute_Trial_GradesTheFirst100Rows()
        {
            using (Session session = new Session())
            {
                WriteMasters(Standard);
                // The ID columns are the digits of i: i=7 gives 0,0,7, i=105 gives 1,0,5. Each
                // student answers 問1 "1", 問2 "2,3" and marks 1.
                XLWorkbook book = Grade(session, Header.Concat(Enumerable.Range(1, 105).Select(i => $"s{i}.jpg,{i / 100},{i / 10 % 10},{i % 10},1,2,3,1")));
                IXLWorksheet result = book.Worksheet("採点結果");
                // Two heading rows plus 100 students: the five rows past the trial limit are left
                // out, and the last ID is 100.
                Assert.Equal(102, result.LastRowUsed().RowNumber());
                Assert.Equal("100", result.Cell(102, 1).Value.ToString());
            }
        }

        [Fact]
        public void Execute_AnswersWithQuestionMarkAndStar()
        {
            using (Session session = new Session())
            {
                // "?" stands for one more mark of any value, "*" for one mark or none.
                WriteMasters(new[]
                {
                    new[] { "ID", "1", "", "", "ID" },
                    new[] { "正答採点", "1", "1 ?", "2", "Q1" },
                    new[] { "正答採点", "1", "1 *", "3", "Q2" },
                });
                // Marks in one column are separated by spaces. s1: Q1 "1 3" fits "1 ?", Q2 "1"
                // fits "1 *". s2: Q1 "1" lacks the extra mark, so 0. s3: Q1 "3 1" scores
                // regardless of order, Q2 "2" gives 0.
                XLWorkbook book = Grade(session, new[] { "s1.jpg,1,1 3,1", "s2.jpg,2,1,1 2", "s3.jpg,3,3 1,2" });
                IXLWorksheet result = book.Worksheet("採点結果");
                Assert.Equal(new object[] { "1", 2.0, 3.0, 5.0 }, Row(result, 3, 4));
                Assert.Equal(new object[] { "2", 0.0, 3.0, 3.0 }, Row(result, 4, 4));
                Assert.Equal(new object[] { "3", 2.0, 0.0, 2.0 }, Row(result, 5, 4));
            }
        }

        [Fact]
        public void Execute_SumsWithFormulasClampedAndNumbersOutOfRange()
        {
            using (Session session = new Session())
            {
                // The result master is replaced: 採点No 1 is the ID, A, B and C are formulas over
                // scoring numbers, X points at number 9 and Y includes 8, outside the four
                // numbers.
                WriteMasters(Standard, result =>
                {
                    result.TableRef.Rows.Clear();
                    foreach (string[] values in new[]
                    {
                        new[] { "1", "", "ID" },
                        new[] { "", "2-3{*2}", "A" },
                        new[] { "", "2, 3{{-4}}", "B" },
                        new[] { "", "3{-5}", "C" },
                        new[] { "9", "", "X" },
                        new[] { "", "2, 8", "Y" },
                    })
                    {
                        DataRow row = result.TableRef.NewRow();
                        // An empty 採点No is stored as DBNull, so the row is driven by its 集計 only.
                        row["採点No"] = values[0].Length > 0 ? (object)int.Parse(values[0]) : DBNull.Value;
                        row["集計"] = values[1];
                        row["表示1"] = values[2];
                        result.TableRef.Rows.Add(row);
                    }
                });
                // Traced for s1 (002: 問1 3, 問2 2): A = (3+2)×2 = 10, clamped to 5; B = 5−4 = 1; C
                // = 2−5, set to 0; Y = 3. For s2 (001: 1 and 0): A = 2, B and C negative, so 0; Y
                // = 1.
                XLWorkbook book = Grade(session, new[] { "s1.jpg,0,0,2,1,2,3,5", "s2.jpg,0,0,1,2,2,-1,1" });

                // The largest points of the items add up to 5, the clamp's top.
                IXLWorksheet result = book.Worksheet("採点結果");
                Assert.Equal(new object[] { "001", 2.0, 0.0, 0.0, "", 1.0 }, Row(result, 3, 6));
                Assert.Equal(new object[] { "002", 5.0, 1.0, 0.0, "", 3.0 }, Row(result, 4, 6));

                // A number with no item behind it is reported for the first student only.
                IXLWorksheet error = book.Worksheet("エラー");
                Assert.Equal(new object[] { "1", "002", "演算式 {*2} の結果が 5 を超えるため 5 にしました", "s1.jpg" }, Row(error, 2, 4));
                Assert.Equal(new object[] { "1", "002", "演算式 {-5} の結果がマイナスになるため 0 にしました", "s1.jpg" }, Row(error, 3, 4));
                Assert.Equal("X : 採点No 9 が範囲外です。", error.Cell(4, 3).Value.ToString());
                Assert.Equal("Y : 採点No 8 が範囲外です。", error.Cell(5, 3).Value.ToString());
                Assert.Equal(new object[] { "2", "001", "演算式 {{-4}} の結果がマイナスになるため 0 にしました", "s2.jpg" }, Row(error, 6, 4));
                Assert.Equal(new object[] { "2", "001", "演算式 {-5} の結果がマイナスになるため 0 にしました", "s2.jpg" }, Row(error, 7, 4));
                Assert.Equal(7, error.LastRowUsed().RowNumber());
            }
        }
    }
}
