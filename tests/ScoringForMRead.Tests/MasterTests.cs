using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BelbeLio.Extend;
using Xunit;

namespace BelbeLio.ScoringForMRead.Tests
{
    public class MasterTests
    {
        static T Open<T>(Session session, string button) where T : Form
        {
            session.Click(session.Main, button, wait: false);
            return session.WaitForm<T>();
        }

        static DataGridViewEx Grid(Form form)
        {
            return (DataGridViewEx)Session.Field(form, "FormMstView");
        }

        /// <summary>Types a value into a grid cell as a user does and leaves the cell.</summary>
        static void EditCell(Session session, Form form, string column, int row, object value)
        {
            DataGridViewEx grid = Grid(form);
            session.Ui(() =>
            {
                grid.CurrentCell = grid[column, row];
                grid.BeginEdit(true);
                if (grid.EditingControl is ComboBox combo)
                {
                    combo.SelectedItem = value;
                }
                else
                {
                    grid.EditingControl.Text = value.ToString();
                }
                grid.NotifyCurrentCellDirty(true);
                // Tab, which checks the cell and moves on unless the check refuses it.
                typeof(DataGridView).GetMethod("ProcessTabKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { Keys.Tab });
            });
        }

        static void SetUp(params string[] codes)
        {
            Program.s_basePath = Session.UserPath;
            Program.s_masterDir = "\\■採点マスタ";
            MstForm form = new MstForm();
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
                FormForm form = Open<FormForm>(session, "BtnSheetMaster");
                // Mono's grid can't add through its new row: the rows go into its table.
                session.Ui(() =>
                {
                    DataTable table = (DataTable)Grid(form).DataSource;
                    table.Rows.Add(false, "B02", "数学", "sugaku");
                    table.Rows.Add(false, "A01", "国語", "");
                });
                session.Click(form, "BtnRegist");
                session.WaitClosed(form);
                MstForm forms = new MstForm();
                forms.LoadFile();
                Assert.Equal(new[] { "A01,国語,", "B02,数学,sugaku" }, forms.Table.AsEnumerable().Select(r => string.Join(",", r.ItemArray)));

                foreach (string file in new[] { "score-A01.xml", "result-A01.xml", "score-B02.xml", "result-B02.xml" })
                {
                    File.WriteAllText(Session.MasterPath + "/" + file, file);
                }
                form = Open<FormForm>(session, "BtnSheetMaster");
                EditCell(session, form, "用紙コード", 0, "A09");
                session.Ui(() => Grid(form)["削除", 1].Value = true);
                session.Click(form, "BtnRegist");
                session.WaitClosed(form);
                forms.LoadFile();
                Assert.Equal(new[] { "A09" }, forms.Table.AsEnumerable().Select(r => r["用紙コード"]));
                Assert.Equal(new[] { "form.xml", "result-A09.xml", "score-A09.xml" }, Directory.GetFiles(Session.MasterPath, "*.xml").Select(Path.GetFileName).OrderBy(f => f));
                Assert.Equal("score-A01.xml", File.ReadAllText(Session.MasterPath + "/score-A09.xml"));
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
                EditCell(session, form, "用紙コード", 0, "A/1");
                Assert.Equal("用紙コードに文字 / は使用できません！", session.Messages.Last());
                session.Ui(() => Grid(form).CancelEdit());
                EditCell(session, form, "用紙コード", 0, "B02");
                Assert.Equal("用紙コードが重複しています！", session.Messages.Last());
                session.Ui(() => Grid(form).CancelEdit());
                // An emptied code goes back to what it was.
                EditCell(session, form, "用紙コード", 0, "");
                Assert.Equal("A01", session.Ui(() => Grid(form)["用紙コード", 0].Value));
                Assert.Equal(2, session.Messages.Count);
            }
        }
    }
}
