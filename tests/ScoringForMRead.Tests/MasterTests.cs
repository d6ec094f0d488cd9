/*
 * Drives the three master editors (sheet, scoring and output) in a running Session, mostly with
 * simulated mouse clicks and keys, so cell checks and focus changes take their real path. The
 * saved XML is then read back through MstForm, MstScore and MstResult. The grid helpers click cell
 * or button centres, replace a cell's text and leave it with Tab, pick a sheet by keyboard, click
 * a row's context-menu item, and read a column as strings. SetUp and SetUpScored write masters
 * before Start, and session.Answer decides each dialog's reply. The last test drives MstScore and
 * MstResult directly, with no form.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BelbeLio.Extend;
using BelbeLio.Extensions;
using Xunit;

namespace BelbeLio.ScoringForMRead.Tests
{
    public class MasterTests
    {
        static T Open<T>(Session session, string button) where T : Form
        {
            // The click is not waited on; the test waits instead until a form of type T appears.
            session.Click(session.Main, button, wait: false);
            return session.WaitForm<T>();
        }

        static DataGridViewEx Grid(Form form)
        {
            // Each editor keeps its grid in a field named FormMstView, read through Session.Field.
            return (DataGridViewEx)Session.Field(form, "FormMstView");
        }

        /// <summary>Clicks a grid cell with the mouse.</summary>
        static void ClickCell(Session session, Form form, string column, int row)
        {
            DataGridViewEx grid = Grid(form);
            // The rectangle is read on the UI thread. For a cell that is not displayed it is
            // empty, so the click would go to the grid's point 0,0.
            Rectangle cell = session.Ui(() => grid.GetCellDisplayRectangle(grid.Columns[column].Index, row, false));
            session.MouseClick(grid, new Point(cell.X + cell.Width / 2, cell.Y + cell.Height / 2));
        }

        /// <summary>Clicks a form's button with the mouse, which takes the focus first.</summary>
        static void ClickButton(Session session, Form form, string button)
        {
            Button control = (Button)Session.Field(form, button);
            session.MouseClick(control, new Point(control.Width / 2, control.Height / 2));
        }

        /// <summary>
        /// Clicks a grid cell, replaces its text by typing (a list's item is picked) and leaves
        /// it with Tab, which checks the cell and moves on unless the check refuses it.
        /// </summary>
        static void EditCell(Session session, Form form, string column, int row, string value)
        {
            DataGridViewEx grid = Grid(form);
            ClickCell(session, form, column, row);
            // A combo-box editor gets the item selected directly and nothing is typed. In a text
            // editor the whole text is selected, so the keys that follow replace it.
            bool isText = session.Ui(() =>
            {
                if (grid.EditingControl is ComboBox combo)
                {
                    combo.SelectedItem = value;
                    return false;
                }
                ((TextBox)grid.EditingControl).SelectAll();
                return true;
            });
            // An empty value is sent as Delete, which clears the selection; typing nothing would
            // leave the old text in the cell.
            if (isText && value.Length == 0)
            {
                session.Key(form, Keys.Delete);
            }
            else if (isText)
            {
                session.Type(form, value);
            }
            // Tab commits the edit, so the cell's check runs; a refusal shows up in
            // session.Messages and the editor stays open on that cell.
            session.Key(form, Keys.Tab);
        }

        /// <summary>Picks a sheet in FormScore or FormResult with the keyboard.</summary>
        static DataGridViewEx SelectSheet(Session session, Form form)
        {
            ComboBox sheet = (ComboBox)Session.Field(form, "CbxForm");
            DataGridViewEx grid = Grid(form);
            // The combo box needs the focus for Down to move its selection. WaitFor then polls
            // until the grid has loaded rows and returns it.
            session.Ui(() => sheet.Focus());
            session.Key(form, Keys.Down);
            return session.WaitFor(() => session.Ui(() => grid.Rows.Count > 0 ? grid : null), "the sheet's rows");
        }

        /// <summary>Picks an item of a row's context menu.</summary>
        static void Menu(Session session, Form form, int row, string item)
        {
            DataGridViewEx grid = Grid(form);
            session.Ui(() =>
            {
                // Calling the grid's protected OnRowContextMenuStripNeeded fills
                // e.ContextMenuStrip for that row, the same event a right click raises.
                DataGridViewRowContextMenuStripNeededEventArgs e = new DataGridViewRowContextMenuStripNeededEventArgs(row);
                typeof(DataGridView).GetMethod("OnRowContextMenuStripNeeded", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { e });
                // Single throws unless exactly one item has that text. The item must be enabled
                // before its click is raised through ToolStrip's protected OnItemClicked.
                ToolStripItem menuItem = e.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == item);
                Assert.True(menuItem.Enabled);
                typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(e.ContextMenuStrip, new object[] { new ToolStripItemClickedEventArgs(menuItem) });
            });
        }

        static object[] Column(Session session, Form form, string column)
        {
            DataGridViewEx grid = Grid(form);
            // Values are turned into strings and returned as an object array, so they compare
            // directly with the object arrays in the asserts.
            return session.Ui(() => grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[column].Value.ToStringOrEmpty()).ToArray<object>());
        }

        static void SetUp(params string[] codes)
        {
            // The program is pointed at the session's user folder before any master is built, so
            // files land where Session.MasterPath looks.
            Program.s_basePath = Session.UserPath;
            Program.s_masterDir = "\\■採点マスタ";
            MstForm form = new MstForm();
            // One sheet row per code is written, named 用紙 followed by the code; SetUp runs before
            // Start, so the editors open with these sheets.
            form.Create();
            foreach (string code in codes)
            {
                DataRow row = form.TableRef.NewRow();
                row["用紙コード"] = code;
                row["用紙名"] = "用紙" + code;
                form.LoadDataRow(row);
            }
            form.SaveFile();
        }

        [Fact]
        public void SheetMaster_AddRenameDelete()
        {
            using (Session session = new Session().Start())
            {
                // Two sheets typed into the new row (*), moving on with Tab and Return; the empty
                // row the last Return adds is left and adds nothing.
                FormForm form = Open<FormForm>(session, "BtnSheetMaster");
                ClickCell(session, form, "用紙コード", 0);
                session.Type(form, "B02");
                session.Key(form, Keys.Tab);
                session.Type(form, "数学");
                session.Key(form, Keys.Tab);
                session.Type(form, "sugaku");
                // After the file name, the first Tab reaches the 削除 column and the second reaches
                // the next row's code.
                session.Key(form, Keys.Tab, Keys.Tab);
                session.Type(form, "A01");
                // Return also moves to the next cell, as 国語 lands in 用紙名 after a single Return.
                session.Key(form, Keys.Return);
                session.Type(form, "国語");
                session.Key(form, Keys.Return, Keys.Return);
                ClickButton(session, form, "BtnRegist");
                session.WaitClosed(form);
                MstForm forms = new MstForm();
                forms.LoadFile();
                // Rows come back ordered by code, A01 before B02, although B02 was typed first;
                // A01's blank file name reads as an empty string.
                Assert.Equal(new[] { "A01,国語,", "B02,数学,sugaku" }, forms.Table.AsEnumerable().Select(r => string.Join(",", r.ItemArray)));

                // Each placeholder file holds its own name, so a renamed file can be traced by its
                // content.
                foreach (string file in new[] { "score-A01.xml", "result-A01.xml", "score-B02.xml", "result-B02.xml" })
                {
                    File.WriteAllText(Session.MasterPath + "/" + file, file);
                }
                // A code typed over, and a sheet ticked for deletion, go at once.
                form = Open<FormForm>(session, "BtnSheetMaster");
                ClickCell(session, form, "用紙コード", 0);
                session.Ui(() => ((TextBox)Grid(form).EditingControl).SelectAll());
                session.Type(form, "A09");
                // After ordering, row 1 is B02; ticking its 削除 marks it for deletion together with
                // its files.
                ClickCell(session, form, "削除", 1);
                // While form.xml can't be written, キャンセル keeps the dialog open and no file is renamed.
                session.Answer = text => text.StartsWith("XMLファイル") ? DialogResult.Cancel : DialogResult.OK;
                // FileShare.None keeps form.xml locked while the button is pressed, so the save
                // fails. The reply is Cancel only for the question about the XML file and OK
                // otherwise.
                using (new FileStream(Session.MasterPath + "/form.xml", FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    ClickButton(session, form, "BtnRegist");
                }
                Assert.StartsWith("用紙マスターを保存できませんでした。", session.Messages.Last());
                // score-A01.xml still exists, so no rename happens while the sheet master is
                // unsaved.
                Assert.True(File.Exists(Session.MasterPath + "/score-A01.xml"));
                // With the lock released, the same press saves, closes the dialog, renames A01's
                // files to A09 and removes B02's.
                ClickButton(session, form, "BtnRegist");
                session.WaitClosed(form);
                forms.LoadFile();
                Assert.Equal(new[] { "A09" }, forms.Table.AsEnumerable().Select(r => r["用紙コード"]));
                Assert.Equal(new[] { "form.xml", "result-A09.xml", "score-A09.xml" }, Directory.GetFiles(Session.MasterPath, "*.xml").Select(Path.GetFileName).OrderBy(f => f));
                // The content proves the A09 file was renamed from A01's, not created anew.
                Assert.Equal("score-A01.xml", File.ReadAllText(Session.MasterPath + "/score-A09.xml"));
                Assert.Empty(session.Errors);
            }
        }

        [Fact]
        public void SheetMaster_CodeChecks()
        {
            using (Session session = new Session())
            {
                SetUp("A01", "B02");
                session.Start();
                FormForm form = Open<FormForm>(session, "BtnSheetMaster");
                // An emptied code goes back to what it was.
                EditCell(session, form, "用紙コード", 0, "");
                Assert.Equal("A01", session.Ui(() => Grid(form)["用紙コード", 0].Value));

                // Row 2 is the empty new row. The slash is refused and the editor stays open, so
                // the following SelectAll and typing replace the refused text.
                EditCell(session, form, "用紙コード", 2, "A/1");
                Assert.Equal("用紙コードに文字 / は使用できません！", session.Messages.Last());
                session.Ui(() => ((TextBox)Grid(form).EditingControl).SelectAll());
                session.Type(form, "B02");
                session.Key(form, Keys.Tab);
                // B02 is refused because it matches an existing code.
                Assert.Equal("用紙コードが重複しています！", session.Messages.Last());

                // A row left without a code is asked about: いいえ keeps it, はい drops it.
                session.Ui(() => ((TextBox)Grid(form).EditingControl).SelectAll());
                session.Key(form, Keys.Delete, Keys.Tab, Keys.Tab);
                session.Type(form, "理科");
                session.Answer = text => DialogResult.No;
                ClickCell(session, form, "用紙名", 0);
                Assert.StartsWith("用紙コードを入力してください！", session.Messages.Last());
                // With いいえ the current cell stays at column 1 (用紙名) of row 2, the row without a
                // code.
                Assert.Equal(new[] { 1, 2 }, session.Ui(() => new[] { Grid(form).CurrentCell.ColumnIndex, Grid(form).CurrentCell.RowIndex }));
                // はい also drops it from a cell other than its code.
                ClickCell(session, form, "用紙名", 2);
                session.Answer = text => DialogResult.Yes;
                ClickCell(session, form, "用紙名", 0);
                // Four messages: the slash, the duplicate, and the missing-code question asked
                // twice.
                Assert.Equal(4, session.Messages.Count);
                // The row without a code is gone, leaving the two sheets and the empty new row.
                Assert.Equal(new object[] { "用紙A01", "用紙B02", "" }, Column(session, form, "用紙名"));
                Assert.Empty(session.Errors);
            }
        }

        [Fact]
        public void ScoringMaster_EditRowsAndSave()
        {
            using (Session session = new Session())
            {
                SetUp("A01");
                session.Start();
                FormScore form = Open<FormScore>(session, "BtnScoringMaster");
                // A01 has no scoring master yet, so the editor starts from a new one.
                SelectSheet(session, form);
                // A new sheet has the ID row and ten rows to fill.
                Assert.Equal(new object[] { "ID", "正答採点" }, Column(session, form, "採点区分").Distinct());
                EditCell(session, form, "列数", 0, "3");
                // Return goes on from 備考, the last column, to the next row.
                ClickCell(session, form, "正答", 1);
                // Full-width digits and a full-width semicolon are typed; the asserts below show
                // them stored half-width, with a space after the separator.
                session.Type(form, "１；２");
                session.Key(form, Keys.Return);
                session.Type(form, "3;1");
                session.Key(form, Keys.Return);
                session.Type(form, "問1");
                session.Key(form, Keys.Return);
                Assert.Equal(new[] { 0, 2 }, session.Ui(() => new[] { Grid(form).CurrentCell.ColumnIndex, Grid(form).CurrentCell.RowIndex }));
                // 列数 of rows 1 to 3 is not typed but follows from each row's answers and category,
                // as the asserts below show.
                EditCell(session, form, "正答", 2, "1 2 1,3");
                EditCell(session, form, "配点", 2, "2");
                EditCell(session, form, "採点区分", 3, "マーク値");
                EditCell(session, form, "備考", 4, "");
                Assert.Equal(new object[] { "", "1; 2", "1 2, 3", "" }, Column(session, form, "正答").Take(4));
                Assert.Equal(new object[] { "3", "1", "2", "1" }, Column(session, form, "列数").Take(4));
                // The total score box shows 5 followed by a space once row 2's 配点 is 2.
                Assert.Equal("5 ", session.Ui(() => ((TextBox)Session.Field(form, "TxtTotalScore")).Text));

                // Inserting before row 3 brings the ID row plus ten rows to 12.
                Menu(session, form, 3, "前に行を追加");
                Assert.Equal(12, Column(session, form, "列数").Length);
                // The マーク値 row moved down keeps its editable 列数 and its read-only 正答.
                Assert.Equal(new[] { false, true }, session.Ui(() => new[] { Grid(form)["列数", 4].ReadOnly, Grid(form)["正答", 4].ReadOnly }));
                Menu(session, form, 3, "この行を削除");
                // Removing the inserted row leaves 11; adding after row 10 then gives 21, so ten
                // rows are added at once.
                Menu(session, form, 10, "後に行を追加");
                Assert.Equal(21, Column(session, form, "列数").Length);

                // The row being edited is checked as 閉じる takes the focus: its 列数 is saved.
                EditCell(session, form, "正答", 4, "1,2");
                session.Answer = text => DialogResult.Yes;
                ClickButton(session, form, "BtnClose");
                session.WaitClosed(form);
                MstScore score = new MstScore();
                score.LoadFile("A01");
                // Empty rows are dropped and 項目No counts the kept rows. 開始列 is the previous start
                // plus its 列数: 1+3=4, 4+1=5, 5+2=7, 7+1=8.
                Assert.Equal(new[] { "1,1,ID,3,", "2,4,正答採点,1,1; 2", "3,5,正答採点,2,1 2, 3", "4,7,マーク値,1,", "5,8,正答採点,2,1, 2" },
                    score.TableRef.Rows.Cast<DataRow>().Select(r => string.Join(",", r["項目No"], r["開始列"], r["採点区分"], r["列数"], r["正答"])));
                Assert.Empty(session.Errors);
            }
        }

        [Fact]
        public void ScoringMaster_ChecksAndClosingWithoutSaving()
        {
            using (Session session = new Session())
            {
                SetUp("A01");
                session.Start();
                FormScore form = Open<FormScore>(session, "BtnScoringMaster");
                SelectSheet(session, form);
                // Each case types a refused value into row 1 and expects its message. CancelEdit
                // then restores the old value, so the next case starts clean.
                foreach (string[] check in new[]
                {
                    new[] { "正答", "1#", "正答値に文字 # は使用できません！" },
                    // A voiced kana becomes two half-width characters; the mark is the one refused.
                    new[] { "正答", "ガ", "正答値に文字 ﾞ は使用できません！" },
                    new[] { "正答", "1,2;3", "各正答の列数が一致していません！" },
                    new[] { "配点", "5;", "各配点は数字で入力してください！" },
                })
                {
                    EditCell(session, form, check[0], 1, check[1]);
                    Assert.Equal(check[2], session.Messages.Last());
                    session.Ui(() => Grid(form).CancelEdit());
                }
                EditCell(session, form, "正答", 1, "1;2");
                EditCell(session, form, "配点", 1, "1;2;3");
                EditCell(session, form, "正答", 2, "1");
                // Three scores against two answers are reported only when row 1 is left, by the
                // click into row 2.
                Assert.Equal("正答のパターン数より配点のパターン数が多く入力されています！", session.Messages.Last());
                // With two scores the row passes, and the next move into row 2 adds no message.
                EditCell(session, form, "配点", 1, "1;2");
                EditCell(session, form, "正答", 2, "1");

                // The trial offers one sheet; いいえ drops the changes on closing.
                session.Answer = text => DialogResult.No;
                session.Click(form, "BtnClose");
                session.WaitClosed(form);
                Assert.StartsWith("内容が変更されています。", session.Messages.Last());
                // Without saving, no scoring master is written for A01.
                Assert.False(File.Exists(Session.MasterPath + "/score-A01.xml"));
            }
        }
        /// <summary>
        /// FormResult's private methods, called with a grid row index, insert or remove one scoring
        /// number without going through the menu.
        /// </summary>
        static readonly MethodInfo s_addNewRow = typeof(FormResult).GetMethod("AddNewRow", BindingFlags.NonPublic | BindingFlags.Instance);
        static readonly MethodInfo s_removeRow = typeof(FormResult).GetMethod("RemoveRow", BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>Sheet T1 of the grading tests, with its scoring master and no output master.</summary>
        static void SetUpScored()
        {
            ScoringTests.WriteMasters(ScoringTests.Standard);
            // Without the output master, the editor builds its rows from the scoring master.
            File.Delete(Session.MasterPath + "/result-T1.xml");
        }

        [Fact]
        public void OutputMaster_BuiltFromTheScoringMaster_EditedAndSaved()
        {
            using (Session session = new Session())
            {
                SetUpScored();
                session.Start();
                FormResult form = Open<FormResult>(session, "BtnResultMaster");
                SelectSheet(session, form);
                // The built rows give one row per scoring item, then a sum row for items 2 to 4
                // labelled 総合計.
                Assert.Equal(new object[] { "1", "2", "3", "4", "" }, Column(session, form, "採点No"));
                Assert.Equal(new object[] { "", "", "", "", "2-4" }, Column(session, form, "集計"));
                Assert.Equal(new object[] { "ID", "問1", "問2", "", "総合計" }, Column(session, form, "表示1"));
                Assert.Equal(new object[] { "", "選択", "", "マーク", "" }, Column(session, form, "表示2"));

                // 採点再読込 builds the rows again from the scoring master.
                EditCell(session, form, "表示1", 1, "国語");
                session.Click(form, "BtnScore");
                Assert.Equal("問1", Column(session, form, "表示1")[1]);

                Menu(session, form, 3, "後に集計行を追加");
                EditCell(session, form, "集計", 4, "3-2{*2}");
                Menu(session, form, 4, "前に集計行を追加");
                Assert.Equal(7, Column(session, form, "集計").Length);
                Menu(session, form, 4, "この集計行を削除");
                // The typed 3-2{*2} is stored as 2-3{*2}, since ranges are written low to high;
                // the extra sum row inserted above it was removed again.
                Assert.Equal(new object[] { "", "", "", "", "2-3{*2}", "2-4" }, Column(session, form, "集計"));

                session.Answer = text => DialogResult.Yes;
                session.Click(form, "BtnClose");
                session.WaitClosed(form);
                MstResult result = new MstResult();
                result.LoadFile("T1");
                // 順序 numbers every row in grid order, while the two sum rows have no 採点No.
                Assert.Equal(new[] { "1,1,", "2,2,", "3,3,", "4,4,", "5,,2-3{*2}", "6,,2-4" },
                    result.TableRef.Rows.Cast<DataRow>().Select(r => string.Join(",", r["順序"], r["採点No"], r["集計"])));
            }
        }

        [Fact]
        public void OutputMaster_SumChecksFormattingAndRenumbering()
        {
            using (Session session = new Session())
            {
                SetUpScored();
                session.Start();
                FormResult form = Open<FormResult>(session, "BtnResultMaster");
                SelectSheet(session, form);
                // A range with two dashes is refused.
                EditCell(session, form, "集計", 4, "1-2-3");
                Assert.Equal("集計の入力が誤っています！", session.Messages.Last());
                session.Ui(() => Grid(form).CancelEdit());
                EditCell(session, form, "集計", 4, "2{x}");
                Assert.Equal("演算式の指定が誤っています！", session.Messages.Last());
                session.Ui(() => Grid(form).CancelEdit());
                EditCell(session, form, "集計", 4, "3{*2},2{{+1}}");
                // Accepted sums are rewritten with a space after each comma, and the reversed 4 -
                // 2 becomes 2-4.
                Assert.Equal("3{*2}, 2{{+1}}", Column(session, form, "集計")[4]);
                EditCell(session, form, "集計", 4, "4 - 2,3");
                Assert.Equal("2-4, 3", Column(session, form, "集計")[4]);
                // Only the two refusals raised messages; the rewrites are silent.
                Assert.Equal(2, session.Messages.Count);

                // An inserted number shifts the numbers and the sums below it, a removed one
                // shifts them back and drops a reference to itself.
                session.Ui(() => s_addNewRow.Invoke(form, new object[] { 2 }));
                Assert.Equal(new object[] { "1", "2", "3", "4", "5", "" }, Column(session, form, "採点No"));
                Assert.Equal("2-5, 4", Column(session, form, "集計")[5]);
                // Removing number 2 leaves the range start at 2 (now the old 3), ends it at 4, and
                // turns 4 into 3.
                session.Ui(() => s_removeRow.Invoke(form, new object[] { 1 }));
                Assert.Equal(new object[] { "1", "2", "3", "4", "" }, Column(session, form, "採点No"));
                Assert.Equal("2-4, 3", Column(session, form, "集計")[4]);
                // Removing number 3 drops the lone 3 and lowers the range end, so 2-4, 3 becomes
                // 2-3.
                session.Ui(() => s_removeRow.Invoke(form, new object[] { 2 }));
                Assert.Equal("2-3", Column(session, form, "集計")[3]);
                // A range ending on the removed number ends one below it.
                session.Ui(() => s_removeRow.Invoke(form, new object[] { 2 }));
                Assert.Equal("2", Column(session, form, "集計")[2]);
            }
        }

        [Fact]
        public void MstScore_SaveRowsDropEmptyRowsAndNumberTheItems()
        {
            // The masters are driven directly here, without starting the program or opening any
            // form.
            new Session();
            Program.s_basePath = Session.UserPath;
            Program.s_masterDir = "\\■採点マスタ";
            MstScore score = new MstScore();
            score.Create();
            foreach (object[] values in new[]
            {
                new object[] { "ID", 4, "", "", "ID" },
                new object[] { "マーク値", DBNull.Value, "", "", "" },
                new object[] { "正答採点", DBNull.Value, "", "", "" },
                new object[] { "正答採点", 2, "1,2", "3", "" },
                new object[] { "マーク値", 3, "", "", "" },
                new object[] { "マーク値", DBNull.Value, "", "2", "" },
            })
            {
                DataRow row = score.TableRef.NewRow();
                row["採点区分"] = values[0];
                row["列数"] = values[1];
                row["正答"] = values[2];
                row["配点"] = values[3];
                row["備考"] = values[4];
                score.TableRef.Rows.Add(row);
            }
            // The マーク値 and 正答採点 rows with no 列数 and only empty text are dropped; the last row is
            // kept for its 配点. Starts run 1, 1+4=5, 5+2=7 and 7+3=10.
            score.SaveData("Z", score.CreateSaveRows());
            // A row kept with no 列数 takes none.
            Assert.Equal(new[] { "Z,1,1,ID,4", "Z,2,5,正答採点,2", "Z,3,7,マーク値,3", "Z,4,10,マーク値,0" },
                score.TableRef.Rows.Cast<DataRow>().Select(r => string.Join(",", r["用紙コード"], r["項目No"], r["開始列"], r["採点区分"], r["列数"])));

            // The output master splits 備考 at the first space, half or full width.
            score.TableRef.Rows[1]["備考"] = "問2　記述 式";
            score.TableRef.Rows[2]["備考"] = " 補足";
            score.SaveFile("Z");
            MstResult result = new MstResult();
            result.Create();
            result.CreateFromScore("Z");
            // The row with only a leading space gets an empty 表示1 and 補足 as 表示2. Building also
            // ends with a 総合計 sum row for items 2 to 4.
            Assert.Equal(new[] { "1,,ID,", "2,,問2,記述 式", "3,,,補足", "4,,,", ",2-4,総合計," },
                result.TableRef.Rows.Cast<DataRow>().Select(r => string.Join(",", r["採点No"], r["集計"], r["表示1"], r["表示2"])));
        }
    }
}
