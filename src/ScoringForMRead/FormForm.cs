/*
 * Lets the user edit a master table keyed by 用紙コード in a grid and, on registration, saves it and
 * keeps the per-code XML files in the master directory in step. Load reads the table through
 * _mstForm, adds the 削除 and _ORIG columns to both grid and table, and binds the grid to a copy, so
 * edits reach _mstForm.Table only at registration. CellValidating checks codes and file names as
 * they are typed, and RowValidating stops a row being left with an empty code. Registration saves
 * first, then renames score-/result- files for changed codes, then deletes those for rows marked
 * 削除.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BelbeLio.Extend;
using BelbeLio.Extensions;

namespace BelbeLio.ScoringForMRead
{
    internal partial class FormForm : FormEx
    {
        /// <summary>
        /// Comma-separated file prefixes; code A01 gives score-A01.xml and result-A01.xml in both
        /// the rename and delete loops.
        /// </summary>
        private const string MASTER_FILE_PREFIXES = "score-,result-";
        /// <summary>
        /// One row per property with one entry per column; row 0 also names the _ORIG columns and
        /// is the column list kept when the grid is written back to the table.
        /// </summary>
        private static readonly string[][] viewColumnSpecs = {
            new[] { "用紙コード",  "用紙名",  "ファイル名" },
            new[] { "110",        "354",     "194"        },
            new[] { "Text",       "Text",    "Text"       },
            new[] { "Center",     "Left",    "Left"       },
        };
        /// <summary>
        /// False while the form cancels an edit itself or is closing, so RowValidating returns
        /// without prompting.
        /// </summary>
        bool _isValidation;
        /// <summary>
        /// Set to null by both buttons before the form closes.
        /// </summary>
        MstForm _mstForm;

        public FormForm()
        {
            InitializeComponent();
            _mstForm = new MstForm();
        }

        private void FormForm_Load(object sender, EventArgs e)
        {
            DisableCloseMenu();
            //DataGridViewバインド設定
            FormMstView.AutoGenerateColumns = false;
            FormMstView.AddDeletionColumn();
            FormMstView.AddViewColumns(viewColumnSpecs);
            FormMstView.AddOrigColumns(viewColumnSpecs[0]);

            //DataTable読込、列追加
            _mstForm.LoadFile();
            _mstForm.AddDeletionColumn();
            _mstForm.AddOrigColumns(viewColumnSpecs[0]);
            // Called after the _ORIG columns exist, so each row keeps its loaded code;
            // BtnRegist_Click compares 用紙コード with 用紙コード_ORIG to find renamed codes.
            _mstForm.CopyToOrigColumns(viewColumnSpecs[0]);
            _mstForm.SetPrimaryKey(new[] { "用紙コード" });

            //画面表示
            FormMstView.IsDataLoad = true;
            // The grid edits a copy, so Cancel leaves _mstForm.Table as loaded.
            FormMstView.DataSource = _mstForm.Table.Copy();
            FormMstView.IsDataLoad = false;

            // _isValidation starts false, so any RowValidating raised while binding returns at
            // once.
            _isValidation = true;
        }

        /// <summary>
        /// CellValidatingイベント
        /// </summary>
        private void FormMstView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            //現在のセル(実際に編集されている)がDirty(値が変更された)かを調べる
            if (!FormMstView.IsCurrentCellDirty)
            {
                // Untouched cells are not checked, so moving through existing rows never prompts.
                return;
            }

            //DataGridViewプロパティを取得する
            DataGridView dgv = FormMstView;
            //検証するセルの値を取得
            string columnName = dgv.Columns[e.ColumnIndex].Name;
            switch(columnName)
            {
                case "用紙コード":
                    string cd = e.FormattedValue.ToString();
                    // An empty code is not rejected with a message; the edit is cancelled with row
                    // checks off, so the cell returns to its previous value without the empty-code
                    // prompt.
                    if (cd == "")
                    {
                        _isValidation = false;
                        dgv.CancelEdit();
                        _isValidation = true;
                        return;
                    }

                    //使用できない文字がコードに入力されていないか調べる
                    int ncInd = cd.IndexOfAny(Program.s_invalidFileNameChars);
                    if (ncInd >= 0)
                    {
                        // Only the first offending character, at ncInd, is named in the message.
                        MessageBox.Show("用紙コードに文字 " + cd.Substring(ncInd, 1) + " は使用できません！",
                            Program.s_appTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        e.Cancel = true;
                        return;
                    }

                    //値の重複チェック
                    DataGridViewRowCollection rows = dgv.Rows;
                    // Tab-joins every other row's code; with rows A and B and row 2 being edited,
                    // codes is "\tA\tB", trimmed and split to [A, B], so typing B is refused.
                    string codes = "";
                    for (int i = 0; i < rows.Count; i++)
                    {
                        //チェック対象の行の入力値をリストに追加
                        if (e.RowIndex != i)
                            codes += "\t" + rows[i].Cells["用紙コード"].Value.ToStringOrEmpty();
                    }
                    // Empty codes from blank rows also land in the list, but cd is never empty
                    // here, so they cannot match.
                    if (codes.Trim(new char[] { '\t' }).Split('\t').Contains(cd))
                    {
                        MessageBox.Show("用紙コードが重複しています！",
                            Program.s_appTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        e.Cancel = true;
                    }
                    break;
                case "ファイル名":
                    string nm = e.FormattedValue.ToString();
                    //使用できない文字がファイル名に入力されていないか調べる
                    ncInd = nm.IndexOfAny(Program.s_invalidFileNameChars);
                    if (ncInd >= 0)
                    {
                        MessageBox.Show("ファイル名に文字 " + nm.Substring(ncInd, 1) + " は使用できません！",
                            Program.s_appTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        e.Cancel = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// RowValidatingイベント
        /// </summary>
        private void FormMstView_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (!_isValidation) return;
            //新規行のキャンセルによる影響を除外
            if (FormMstView.Rows[e.RowIndex].IsNewRow) return;
            //用紙コードが空で次の行に障害が発生する事があるので新規行をキャンセルする
            if (FormMstView["用紙コード", e.RowIndex].Value.ToStringOrEmpty() == "")
            {
                // No keeps the user on the empty code cell and refuses to leave the row; Yes
                // cancels the edit with row checks off.
                if (MessageBox.Show("用紙コードを入力してください！" + Environment.NewLine + Environment.NewLine + "用紙の追加をキャンセルしますか？",
                    Program.s_appTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.No)
                {
                    FormMstView.CurrentCell = FormMstView["用紙コード", e.RowIndex];
                    e.Cancel = true;
                }
                else
                {
                    FormMstView.CurrentCell = FormMstView["用紙コード", e.RowIndex];
                    _isValidation = false;
                    FormMstView.CancelEdit();
                    _isValidation = true;
                }
            }
        }

        /// <summary>
        /// 登録して閉じるボタンクリックイベント
        /// </summary>
        private void BtnRegist_Click(object sender, EventArgs e)
        {
            // Row checks stay off while closing; they are turned back on only if saving fails.
            _isValidation = false;
            string masterPath = Program.s_basePath + Program.s_masterDir;
            /////////////////////////////////////////
            //具体的な編集を行い
            //最後に_mstForm.Tableに
            //画面表示されているデータを入れて
            //画面を閉じる
            /////////////////////////////////////////

            //FormMstView.DataSourceを. _mstForm.Tableに反映する
            //用紙コードが変更されたDataRow達
            DataRow[] changedCdRows = ((DataTable)FormMstView.DataSource).AsEnumerable()
                .Where(r => r["削除"].ToString() == "False" && r["用紙コード"].ToString() != r["用紙コード_ORIG"].ToString())
                .ToArray();
            // changedCdRows was taken from the grid before the table is replaced, holding rows not
            // marked 削除 whose code differs from the loaded one.
            _mstForm.Create();
            //新規追加か複数の更新だと.NET Frameworkに判断させるために
            //データを新規取得し直してから登録する
            if ((from r in ((DataTable)FormMstView.DataSource).AsEnumerable() where r["削除"].ToString() == "False" select r).ToArray().Length > 0)
            {
                //FormMstView.DataSourceの更新データをDataRow[]に取得
                DataView dv = ((DataTable)FormMstView.DataSource).DefaultView;
                // Only rows not marked 削除 are kept, sorted by code, with just the three view
                // columns; if every row is marked 削除 this branch is skipped and the table stays as
                // Create left it.
                dv.RowFilter = "削除 = 'false'";
                dv.Sort = "用紙コード";
                _mstForm.Table = dv.ToTable(false, viewColumnSpecs[0]);
            }

            //ファイル保存
            try
            {
                // Saving comes before any file rename or delete, so a failed save changes no
                // files.
                _mstForm.SaveFile();
            }
            catch (IOException)
            {
                MessageBox.Show("用紙マスターを保存できませんでした。" + Environment.NewLine + "form.xmlを開いている場合は閉じてください。",
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Returning here leaves the dialog open, with its row checks on again, and no file
                // is renamed or deleted for this attempt.
                _isValidation = true;
                return;
            }

            // For a code changed from A01 to B02, score-A01.xml becomes score-B02.xml, and
            // likewise for result-.
            foreach (DataRow rw in changedCdRows)
            {
                //採点マスタと出力マスタがある場合
                foreach (string pre in MASTER_FILE_PREFIXES.Split(','))
                {
                    string origPath = masterPath + "\\" + pre + rw["用紙コード_ORIG"].ToString() + ".xml";
                    string newPath = masterPath + "\\" + pre + rw["用紙コード"].ToString() + ".xml";
                    if (File.Exists(origPath))
                    {
                        bool retry;
                        // When the target already exists the old file is kept and no rename is
                        // tried.
                        if (File.Exists(newPath))
                        {
                            //新ファイルがある場合
                            //元ファイルを触らないようにして案内だけをする
                            MessageBox.Show(newPath + Environment.NewLine +"が既に存在しています。" + Environment.NewLine + Environment.NewLine + origPath + Environment.NewLine + "はそのまま残します。",
                                Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            // Repeats until the move succeeds; the dialog is the only way to wait
                            // for the file to be closed, and only IOException is caught.
                            do
                            {
                                retry = false;
                                try
                                {
                                    File.Move(origPath, newPath);
                                }
                                catch (IOException)
                                {
                                    MessageBox.Show(origPath + Environment.NewLine + "を" + Environment.NewLine + newPath + Environment.NewLine + "に変更できません。" + Environment.NewLine + "開いている場合は閉じてください。",
                                        Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    retry = true;
                                }
                            } while (retry);
                        }
                    }
                }
            }

            //「削除」が"True"の行のファイルを削除する
            string[] toDelete = (from s in ((DataTable)FormMstView.DataSource).AsEnumerable() where s["削除"].ToString() == "True" select s["用紙コード"].ToString()).ToArray();
            // toDelete holds the current grid code of each row marked 削除.
            if (toDelete.Length > 0)
            {
                foreach (string cd in toDelete)
                {
                    // The hyphens are removed here and put back when the path is built, giving the
                    // same names as the rename loop.
                    foreach (string pre in MASTER_FILE_PREFIXES.Replace("-", "").Split(','))
                    {
                        string fPath = masterPath + "\\" + pre + "-" + cd + ".xml";
                        bool retry;
                        do
                        {
                            retry = false;
                            // Existence is checked on every pass, so a file that disappears
                            // between retries ends the loop.
                            if (File.Exists(fPath))
                            {
                                try
                                {
                                    File.Delete(fPath);
                                }
                                catch (IOException)
                                {
                                    MessageBox.Show(fPath + Environment.NewLine + "を削除できません。" + Environment.NewLine + "開いている場合は閉じてください。",
                                        Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    retry = true;
                                }
                            }
                        } while (retry);
                    }
                }
            }

            // Shown after everything is saved; in trial mode the table is still saved in full and
            // the form still closes.
            if (!Program.s_license.ValidLicense && _mstForm.Table.Rows.Count > 1)
            {
                MessageBox.Show("お試しでは1用紙のみが処理対象になります。",
                    Program.s_appTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            _mstForm = null;
            EnableClose = true;
            Close();
        }

        /// <summary>
        /// キャンセルボタンクリックイベント
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // Nothing is saved and no files are renamed or deleted; the grid copy is simply
            // dropped.
            _mstForm = null;
            _isValidation = false;
            EnableClose = true;
            Close();
        }
    }
}
