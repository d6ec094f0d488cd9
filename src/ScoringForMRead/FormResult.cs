/*
 * Edits, per answer sheet, the grid of output rows (採点No, 集計, 表示1, 表示2) kept in a result master
 * file, and saves it back. On load, sheets that have a score-*.xml file in the master directory
 * fill the combo box. Picking one moves focus to the grid, and the combo box's Leave handler then
 * offers to save pending edits, loads that sheet into _mstResult and hands its table to the
 * grid-bound _mstView. Grid edits are checked and normalized cell by cell, rows are inserted or
 * removed through a row-header context menu, and read-only flags are recomputed after each change.
 * Unsaved work is detected by _mstView.IsUpdated() or the _isDeleted flag, both on sheet change
 * and on close.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BelbeLio.Extensions;
using System.Text.RegularExpressions;

namespace BelbeLio.ScoringForMRead
{
    internal partial class FormResult : Extend.FormEx
    {
        /// <summary>
        /// Code of the sheet whose data is in the grid; null until the first sheet loads, and
        /// re-read from the combo box on every Enter so that Leave can tell whether the selection
        /// changed.
        /// </summary>
        string   _curFormCode;
        /// <summary>
        /// Grid row the context menu was opened on, stored by RowContextMenuStripNeeded because
        /// ItemClicked receives only the clicked item.
        /// </summary>
        int      _contextMenuRow;
        /// <summary>
        /// Set when a row holding a 集計_ORIG value is deleted; it is OR-ed with IsUpdated() in both
        /// save prompts and cleared on each sheet load.
        /// </summary>
        bool     _isDeleted;
        /// <summary>
        /// _mstResult is loaded from and saved to file for the current sheet; _mstView is the table
        /// bound to the grid, which takes _mstResult's Table on load and whose CreateSaveRows
        /// output is written back through _mstResult.
        /// </summary>
        MstResult _mstResult;
        MstResult _mstView;

        /// <summary>
        /// Row 0 lists the grid column names that cells are looked up by and from which the _ORIG
        /// columns are made; the other rows give, per column in the same order, width, cell kind
        /// and alignment.
        /// </summary>
        static readonly string[][]   viewColumnSpecs = new string[][] {
            new string[] {"採点No", "集計", "表示1","表示2"}
            , new string[] {"62", "350", "140", "140"}
            , new string[] {"Text", "Text", "Text", "Text"}
            ,new string[] {"Right", "Left", "Left", "Left"}
        };

        public FormResult()
        {
            InitializeComponent();
            // Mono raises no TextChanged when the selection of a drop-down list changes.
            CbxForm.SelectedIndexChanged += CbxForm_TextChanged;
        }

        /// <summary>
        /// ロード時処理
        /// </summary>
        private void FormResult_Load(object sender, EventArgs e)
        {
            // Paired with EnableClose, which BtnClose_Click sets just before calling Close().
            DisableCloseMenu();
            var	dir 	= Program.s_basePath + Program.s_masterDir;
            // Sheet codes come from file names: each score-*.xml name loses its extension and is
            // cut by Mid at the prefix length, and the result is compared against 用紙コード below.
            var	codes	= Directory.EnumerateFiles(dir, "score-*.xml")
                              .Select(Path.GetFileName)
                              .Select(Path.GetFileNameWithoutExtension)
                              .Select		(f	=> f.Mid("score-".Length))
                              .ToList();

            var	form	= new MstForm();
                form.LoadFile();
            // 採点マスタに存在する用紙のみコンボボックスの対象とする
            var	rows	= form.Table.AsEnumerable()
                                      .Where    (row=> codes.Contains(row["用紙コード"].ToString()))
                                      .ToArray  ();
            // With no such sheet the list is empty: CopyToDataTable takes no empty rows.
            CbxForm.DataSource		= rows.Length > 0 ? rows.CopyToDataTable() : form.Table.Clone();
            // Items show 用紙名 while SelectedValue yields 用紙コード, the code passed to LoadFile,
            // SaveFile and CreateFromScore.
            CbxForm.DisplayMember	= "用紙名";
            CbxForm.ValueMember		= "用紙コード";

            // Nothing is selected at start, so the first pick differs from what Enter recorded and
            // is loaded; BtnScore stays disabled until a sheet has loaded.
            CbxForm.SelectedIndex   = -1;
            _curFormCode			= null;
            BtnScore.Enabled	    = false;

            // The designer's items are replaced by these three texts, which
            // ContextMenuStrip_ItemClicked matches by text; their order matters because Items[1]
            // is the delete entry toggled in FormMstView_RowContextMenuStripNeeded.
            ContextMenuStrip.Items.Clear();
            ContextMenuStrip.Items.Add("前に集計行を追加");
            ContextMenuStrip.Items.Add("この集計行を削除");
            ContextMenuStrip.Items.Add("後に集計行を追加");

            // Grid columns come only from viewColumnSpecs and the _ORIG columns added next, not
            // from the bound table's schema.
            FormMstView.AutoGenerateColumns	= false;
            FormMstView.AddViewColumns (viewColumnSpecs);
            FormMstView.AddOrigColumns (viewColumnSpecs[0]);

            // _mstResult stays empty until CbxForm_Leave loads a sheet.
            _mstResult	            = new MstResult();
            _mstView	            = new MstResult();
            // The columns are made before binding, since Mono's grid binds only columns it finds then.
            _mstView.Create         ();
            _mstView.AddOrigColumns (viewColumnSpecs[0]);

            FormMstView.DataSource	= _mstView.TableRef;
            _isDeleted              = false;
        }

        /// <summary>
        /// コンボボックス選択開始時処理
        /// </summary>
        private void CbxForm_Enter(object sender, EventArgs e)
        {
            // Records the selection on entry so CbxForm_Leave can skip the reload when the user
            // leaves without changing sheets.
            _curFormCode = CbxForm.SelectedValue.ToStringOrEmpty();
        }

        /// <summary>
        /// コンボボックス表示変更時処理
        /// </summary>
        private void CbxForm_TextChanged(object sender, EventArgs e)
        {
            // Moving focus to the grid makes the combo box raise Leave, which is where the picked
            // sheet is actually loaded, so a pick takes effect at once.
            FormMstView.Focus();
        }

        /// <summary>
        /// コンボボックスフォーカス離脱時のチェック処理
        /// </summary>
        private void CbxForm_Leave(object sender, EventArgs e)
        {
            var	formCode	= CbxForm.SelectedValue.ToStringOrEmpty();
            // The same code as on Enter, including re-picking the current sheet, means there is
            // nothing to save or load.
            if (_curFormCode == formCode)
            {
                return;
            }

            // 変更がある場合は用紙選択変更中止／変更破棄／保存するによる分岐
            if (_mstView.IsUpdated() || _isDeleted == true)
            {
                // Yes saves under the old code before the new sheet loads; No falls through and
                // the load replaces the edits; Cancel puts the old selection back.
                var	result = MessageBox.Show
                (
                    "内容が変更されています。"	+ Environment.NewLine + Environment.NewLine
                    + "はい(Y)\t変更を保存して用紙を変更します"	+ Environment.NewLine
                    + "いいえ(N)\t変更を破棄して用紙を変更します"	+ Environment.NewLine
                    + "キャンセル\t用紙の変更をキャンセルします"
                    , Program.s_appTitle
                    , MessageBoxButtons.YesNoCancel
                    , MessageBoxIcon.Question
                );
                if (result == DialogResult.Cancel)
                {
                    // Restoring the old value raises the selection event again, which moves focus
                    // to the grid, so focus is pulled back to the combo box afterwards.
                    CbxForm.SelectedValue = _curFormCode;
                    CbxForm.Focus();
                    return;
                }
                if (result == DialogResult.Yes)
                {
                    // CreateSaveRows output is stored in _mstResult first and SaveFile then writes
                    // it; an IOException keeps the old sheet selected with its edits still in the
                    // grid.
                    _mstResult.SaveData(_curFormCode, _mstView.CreateSaveRows(""));
                    try
                    {
                        _mstResult.SaveFile(_curFormCode);
                    }
                    catch (IOException)
                    {
                        MessageBox.Show
                        (
                           "保存できませんでした。"+ Environment.NewLine
                           + "result-"+_curFormCode+".xmlを開いている場合は閉じてください。"
                           , Text
                           , MessageBoxButtons.OK
                           , MessageBoxIcon.Error
                        );
                        CbxForm.SelectedValue = _curFormCode;
                        CbxForm.Focus();
                        return;
                    }
                }
            }

            // 選択された用紙の採点結果マスタを読込むとともにビューも更新する
            FormMstView.IsDataLoad  = true;

            // The loaded table is handed to the grid's view object, and CopyToOrigColumns fills
            // the _ORIG columns, such as 集計_ORIG checked when rows are deleted.
            _mstResult.LoadFile	(formCode);
            _mstView.Table		= _mstResult.Table;
            _mstView.CopyToOrigColumns (viewColumnSpecs[0]);

            // A table of zero or one row is rebuilt with CreateFromScore for the sheet rather than
            // shown as loaded.
            if (_mstView.Table.Rows.Count <= 1)
            {
                _mstView.CreateFromScore (formCode);
            }
            // Read-only flags depend on cell values, so they are recomputed after every reload.
            SetCellsReadOnly();
            _isDeleted	    = false;
            _curFormCode	= formCode;
            BtnScore.Enabled= true;
            
            FormMstView.IsDataLoad  = false;
            // Starts on row 0's 表示1, whose neighbours 採点No and 集計 are locked by
            // SetCellsReadOnly(); the Shift+Tab is queued and reaches the grid after this handler
            // returns.
            FormMstView.CurrentCell = FormMstView["表示1", 0];
            SendKeys.Send("+{TAB}");
        }

        /// <summary>
        /// 採点ボタン押下時処理
        /// </summary>
        private void BtnScore_Click(object sender, EventArgs e)
        {
            // Rebuilds the view from the sheet's score data inside IsDataLoad, as the load in
            // CbxForm_Leave does; _mstResult and _isDeleted are left as they are.
            FormMstView.IsDataLoad  = true;
            _mstView.CreateFromScore(_curFormCode);
            SetCellsReadOnly();
            FormMstView.IsDataLoad	= false;
            FormMstView.CurrentCell = FormMstView["表示1", 0];
            SendKeys.Send("+{TAB}");
        }

        /// <summary>
        /// 行ヘッダセルの右クリック時処理
        /// </summary>
        private void FormMstView_RowContextMenuStripNeeded(object sender, DataGridViewRowContextMenuStripNeededEventArgs e)
        {
            // Row 0 gets no menu, so it cannot be deleted and nothing is inserted above it through
            // the menu.
            if (e.RowIndex == 0)
            {
                return;
            }

            _contextMenuRow	    = e.RowIndex;
            // A row without 採点No is a 集計 row; only such rows, and not the one whose 表示1 is 総合計,
            // may be deleted. For a row numbered 3 or the 総合計 row the delete entry is disabled
            // while both insert entries stay enabled.
            var isCount	        = FormMstView["採点No", e.RowIndex].Value.ToStringOrEmpty()	.Length == 0;
            var isTotal	        = FormMstView["表示1",  e.RowIndex].Value.ToStringOrEmpty()	== "総合計";
            ContextMenuStrip.Items[1].Enabled	= isCount && isTotal == false;
            e.ContextMenuStrip	= ContextMenuStrip;
        }

        private void ContextMenuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            var	menu	= e.ClickedItem.Text;
            if (menu == "前に採点No行を追加")
            {
                AddNewRow   (_contextMenuRow);
                SetCellsReadOnly (_contextMenuRow);
                FormMstView.CurrentCell = FormMstView["表示1", _contextMenuRow];
                return;
            }
            if (menu == "前に集計行を追加")
            {
                // Inserting at _contextMenuRow puts the new row above the clicked one, which moves
                // down; the new row's flags are set and the cursor goes to its 集計 cell.
                _mstView.AddNewRow	    (_contextMenuRow);
                SetCellsReadOnly        (_contextMenuRow);
                FormMstView.CurrentCell = FormMstView["集計", _contextMenuRow];
                return;
            }
            if (menu == "この集計行を削除")
            {
                // A row whose 集計_ORIG is empty is removed without setting _isDeleted.
                if (_mstView.Table.Rows[_contextMenuRow]["集計_ORIG"].ToStringOrEmpty().Length > 0)
                {
                    _isDeleted = true;
                }
                // A 集計 row has no 採点No, so RemoveRow only drops it from _mstView.
                RemoveRow(_contextMenuRow);
                // Keeps the cursor on the same index, or on the new last row when the last row was
                // removed: with 5 rows, deleting index 4 leaves 4 rows and the cursor on index 3.
                FormMstView.CurrentCell = FormMstView["集計", FormMstView.Rows.Count <= _contextMenuRow? FormMstView.Rows.Count-1: _contextMenuRow];
                return;
            }
            if (menu == "この行を削除")
            {
                if (_mstView.Table.Rows[_contextMenuRow]["採点No_ORIG"].ToStringOrEmpty().Length > 0
                 || _mstView.Table.Rows[_contextMenuRow]["集計_ORIG"].ToStringOrEmpty().Length > 0)
                {
                    _isDeleted = true;
                }
                RemoveRow(_contextMenuRow);
                FormMstView.CurrentCell = FormMstView["採点No", FormMstView.Rows.Count <= _contextMenuRow ? FormMstView.Rows.Count - 1 : _contextMenuRow];
                return;
            }
            if (menu == "後に集計行を追加")
            {
                // Index + 1 inserts below the clicked row; for the last row that is the end of the
                // table.
                _mstView.AddNewRow      (_contextMenuRow + 1);
                SetCellsReadOnly        (_contextMenuRow + 1);
                FormMstView.CurrentCell = FormMstView["集計", _contextMenuRow + 1];
                return;
            }

            if (menu == "後に採点No行を追加")
            {
                AddNewRow               (_contextMenuRow + 1);
                SetCellsReadOnly        (_contextMenuRow + 1);
                FormMstView.CurrentCell = FormMstView["表示1", _contextMenuRow + 1];
                return;
            }
        }

        /// <summary>
        /// グリッドのセルの左クリック時処理
        /// </summary>
        private void FormMstView_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // セルが選択不可って状態になることが時々あるが原因は不明なのでとりあえず回避
            if (FormMstView[e.ColumnIndex, e.RowIndex].ReadOnly == true)
            {
                // A Tab moves the cursor off any read-only cell it lands on.
                SendKeys.Send("{Tab}");
                return;
            }

            // IME is on for the text columns and disabled for 採点No and 集計, which hold digits and
            // ranges.
            FormMstView.ImeMode = ImeMode.On;
            var	column			= FormMstView.Columns[e.ColumnIndex].Name;
            if (column=="採点No" || column=="集計")
            {
                FormMstView.ImeMode	= ImeMode.Disable;
            }
        }

        /// <summary>
        /// 始点,終点の制御
        /// </summary>
        private void FormMstView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Only edited cells are checked, so passing through an untouched cell raises no
            // message.
            if (FormMstView.IsCurrentCellDirty == false)
            {
                return;
            }

            string value = e.FormattedValue.ToStringOrEmpty().Trim();
            var column   = FormMstView.Columns[e.ColumnIndex].Name;
            switch (column)
            {
                case "採点No":
                    {
                        // An emptied 採点No in row 0 is reverted rather than rejected; in other rows
                        // an empty value is allowed.
                        if (e.RowIndex == 0 && value.Length == 0)
                        {
                            FormMstView.CancelEdit();
                            break;
                        }
                        if (value.Length == 0)
                        {
                            break;
                        }
                        // NumberStyles.None accepts plain digits only: "12" passes, while "-1",
                        // "+3", "1,000" or a value beyond int.MaxValue fail, and e.Cancel keeps
                        // the cursor in the cell.
                        if (int.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out _) == false)
                        {
                            MessageBox.Show("採点Noは数字で入力してください！", Program.s_appTitle
                                            , MessageBoxButtons.OK, MessageBoxIcon.Error);
                            e.Cancel = true;
                        }
                        break;
                    }
                case "集計":
                    {
                        // CheckSumItemValue returns 0 to accept, -1 for a bad number or range and
                        // -2 for a bad expression.
                        var result = CheckSumItemValue(value);
                        switch (result)
                        {
                            case -1:
                                MessageBox.Show("集計の入力が誤っています！", Program.s_appTitle
                                                , MessageBoxButtons.OK, MessageBoxIcon.Error);
                                e.Cancel = true;
                                break;
                            case -2:
                                MessageBox.Show("演算式の指定が誤っています！", Program.s_appTitle
                                                , MessageBoxButtons.OK, MessageBoxIcon.Error);
                                e.Cancel = true;
                                break;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// 正しい値になった時点のセルを整形する
        /// </summary>
        private void FormMstView_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            var column = FormMstView.Columns[e.ColumnIndex].Name;
            switch (column)
            {
                case "採点No":
                    {
                        // Once a value is accepted the row's flags are recomputed, since whether
                        // 集計 is editable depends on 採点No.
                        SetCellsReadOnly(e.RowIndex);
                        break;
                    }
                case "集計":
                    {
                        var cell = FormMstView[e.ColumnIndex, e.RowIndex];
                        // Rewrites the accepted text in place, e.g. "7-3" becomes "3-7".
                        FormattingSumItemValue(ref cell);
                        SetCellsReadOnly (e.RowIndex);
                        break;
                    }
            }
        }

        /// <summary>
        /// 全てのセルの選択可・不可を設定する
        /// </summary>
        private void SetCellsReadOnly()
        {
            // Row 0's 採点No and 集計 are locked here; from row 1 on, each row is set from its own
            // values.
            FormMstView["採点No", 0].ReadOnly   = true;
            FormMstView["集計",   0].ReadOnly   = true;
            for (int rowIndex = 1; rowIndex < FormMstView.Rows.Count; rowIndex++)
            {
                SetCellsReadOnly(rowIndex);
            }
        }

        /// <summary>
        /// 一行のセルの選択可・不可を設定する
        /// </summary>
        private void SetCellsReadOnly(int rowIndex)
        {
            // 採点No is locked on every row passed in; 集計 is editable only when the row has no 採点No,
            // and 表示1 is locked on the 総合計 row. A row numbered 4 has 集計 locked, a 集計 row without a
            // number has it open.
            FormMstView["採点No", rowIndex].ReadOnly = true;
            FormMstView["集計"  , rowIndex].ReadOnly = FormMstView["採点No", rowIndex].Value.ToStringOrEmpty().Length > 0;
            FormMstView["表示1" , rowIndex].ReadOnly = FormMstView["表示1" , rowIndex].Value.ToStringOrEmpty() == "総合計";
        }

        /// <summary>
        /// 集計入力値のチェック
        ///     戻り値  0:正常、-1: 番号OutRange、-2: 演算式が誤り
        /// </summary>
        private int CheckSumItemValue(string inValue)
        {
            if (inValue.Length == 0)
            {
                return 0;
            }

            // ２項目にある{{}}演算式を本体、演算式に分ける
            Match   matchCalc   = Regex.Match(inValue, @"^(.*?)(?:\{\{(.*)\}\})?$");
            foreach (string itemCalc in matchCalc.Groups[1].Value.Split(','))
            {
                // Each comma item is "n" or "n-m" with an optional trailing {expr}: "1-3{/2}"
                // gives range "1-3" and "/2", " 5" gives " 5" and no expression. An empty item, as
                // in "1,,2", fails the digit check below.
                Match   match   = Regex.Match(itemCalc, @"^(.*?)(?:\{(.*)\})?$");
                string[]    vals= match.Groups[1].Value.Split('-');
                // More than one hyphen, e.g. "1-2-3", returns -1.
                if (vals.Length > 2)
                {
                    return -1;
                }

                foreach (string val in vals)
                {
                    // Each end must be plain digits after trimming, so a signed number returns -1.
                    if (int.TryParse(val.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out _) == false)
                    {
                        return -1;
                    }
                }
                string    calc  = match.Groups[2].Value.ToStringOrEmpty();
                // The expression is tried on a sample value: "10" is prefixed and $v replaced with
                // 10, so "/2" is computed as "10/2" and "*$v" as "10*10"; an empty string from
                // Compute counts as an invalid expression (-2).
                if (calc.Length > 0
                    && _mstView.Compute(10 + calc.Replace("$v", "10")).Length == 0)
                {
                    return -2;
                }
            }

            // 第２の演算式(参照させる集計の指定がなくて、式が指定されていた場合の処理）
            string    calc2   = matchCalc.Groups[2].Value.ToStringOrEmpty();
            // The whole-value expression is tried the same way: "*100" is computed as "10*100".
            if (calc2.Length > 0
                && _mstView.Compute(10 + calc2.Replace("$v", "10")).Length == 0)
            {
                return -2;
            }
            return 0;
        }

        /// <summary>
        /// 集計入力値の整形
        ///     -- 数の範囲で開始位置 > 終了位置の場合、スワップして正規化、同数は範囲を外す
        ///     -- 並び順は本体指定の後に演算式指定を正規化
        /// </summary>
        private void FormattingSumItemValue(ref DataGridViewCell cell)
        {
            // ２項目にある{{}}演算式を本体、演算式に分ける
            Match   matchCalc   = Regex.Match(cell.Value.ToStringOrEmpty(), @"^(.*?)(?:\{\{(.*)\}\})?$");
            // Trace for "7 - 3, 5-5{*2}": items "7 - 3" and " 5-5{*2}"; the first becomes "3-7"
            // after trimming and swapping, the second "5{*2}" after collapsing equal ends, giving
            // "3-7, 5{*2}".
            string[]    vals    = matchCalc.Groups[1].Value.Split(',');
            for (int i = 0; i < vals.Length; i++)
            {
                Match   match   = Regex.Match(vals[i], @"^(.*?)(?:\{(.*)\})?$");
                List<string>   nums    = match.Groups[1].Value.Split('-').ToList();
                for (int j = 0; j < nums.Count; j++)
                {
                    // Trimming lets the ends be compared as text below and rejoined without
                    // spaces.
                    nums[j]     = nums[j].Trim();
                }
                if (nums.Count == 2)
                {
                    // int.Parse throws on a non-number, so this expects a value that passed
                    // CheckSumItemValue.
                    if (int.Parse(nums[0]) > int.Parse(nums[1]))
                    {
                        (nums[0], nums[1])  = (nums[1], nums[0]);
                    }

                    // Equality is tested on the trimmed text, so "05-5" keeps both ends.
                    if (nums.Count > 1 && nums[0] == nums[1])
                    {
                        nums.RemoveAt(1);
                    }
                }
                // The item's {expr} is re-attached after its numbers, and the whole-value {{expr}}
                // after all items, which are rejoined with ", ".
                vals[i]  = string.Join("-", nums) + (match.Groups[2].Length > 0 ? "{" + match.Groups[2] + "}" : "");
            }
            cell.Value = string.Join(", ", vals) + (matchCalc.Groups[2].Length > 0 ? "{{" + matchCalc.Groups[2] + "}}" : "");
        }

        /// <summary>
        /// 行を挿入して、SC_ANSERSIZEに合わせて採点Noをリナンバー振りする
        /// </summary>
        private void AddNewRow(int pos)
        {
            _mstView.AddNewRow(pos);

            // ANSERSIZEに合わせて採点NOをふりなおす
            int line    = 0;
            for (int j = pos - 1; j >= 0; j--)
            {
                string    countNo = FormMstView["採点No", j].Value.ToStringOrEmpty();
                if (countNo.Length > 0)
                {
                    line = int.Parse(countNo) + 1;
                    break;
                }
            }
            int counter     = line;
            FormMstView["採点No", pos].Value    = counter++;
            for (int i = pos + 1; i < FormMstView.RowCount; i++)
            {
                // 新規行でなく、集計でない行であれば行番号に一つ加算する
                if (FormMstView["採点No", i].Value.ToStringOrEmpty().Length > 0)
                {
                    FormMstView["採点No", i].Value = counter++;
                    continue;
                }

                // 集計の値であれば位置を加算する
                string[]   parts  = FormMstView["集計", i].Value.ToStringOrEmpty().Split(',');
                for (int j = 0; j < parts.Length; j++)
                {
                    string[]   nums   = parts[j].Split('-');
                    for (int k = 0; k < nums.Length; k++)
                    {
                        int val     = int.Parse(nums[k].Trim());
                        if (val >= line)
                        {
                            nums[k] = $"{++val}";
                        }
                    }
                    parts[j]    = string.Join("-", nums);
                }
                FormMstView["集計", i].Value = string.Join(", ", parts);
            }
        }

        /// <summary>
        /// 行を削除して、SC_ANSERSIZEに合わせて採点Noをリナンバー振りする
        /// </summary>
        private void RemoveRow(int pos)
        {
            // 行をANSERSIZE情報を整合させる
            string    countNo = FormMstView["採点No", pos].Value.ToStringOrEmpty();
            // Renumbering runs only when the removed row has a 採点No; for a 集計 row only the row
            // itself is removed.
            if (countNo.Length > 0)
            {
                // 一旦Noを振り直す
                int line    = int.Parse(countNo);
                int counter = line;
                for (int i = pos + 1; i < FormMstView.RowCount; i++)
                {
                    // 新規行でなく、集計でない行であれば行番号に一つ加算する
                    if (FormMstView["採点No", i].Value.ToStringOrEmpty().Length > 0)
                    {
                        FormMstView["採点No", i].Value = counter++;
                        continue;
                    }

                    // 集計の値であれば位置を減算する
                    List<string>   parts  = FormMstView["集計", i].Value.ToStringOrEmpty().Split(',').ToList();
                    // Parts are walked from the end so that RemoveAt(j) does not shift parts still
                    // to be visited.
                    for (int j = parts.Count - 1; j >= 0; j--)
                    {
                        List<string>   nums  = parts[j].Split('-').ToList();
                        if (nums.Count == 1)
                        {
                            int val     = int.Parse(nums[0].Trim());
                            // A single reference to the removed number is dropped; a higher one
                            // moves down by one.
                            if (val == line)
                            {
                                parts.RemoveAt(j);
                            }
                            if (val > line)
                            {
                                parts[j]    = $"{--val}";
                            }
                        }
                        else
                        {
                            for (int k = 0; k < nums.Count; k++)
                            {
                                int val     = int.Parse(nums[k].Trim());
                                // Range ends above the removed item drop by one, and so does an
                                // upper end on it. A range that shrinks to equal ends collapses,
                                // so "3-4" becomes "3" when 4 is removed.
                                if (val > line || (k == 1 && val == line))
                                {
                                    nums[k] = $"{--val}";
                                }
                            }
                            if (nums[0] == nums[1])
                            {
                                nums.RemoveAt(1);
                            }
                            parts[j]    = string.Join("-", nums);
                        }
                    }
                    FormMstView["集計", i].Value = string.Join(", ", parts);
                }
            }
            // The row leaves _mstView only after the rows below were adjusted, while their indices
            // still match the grid.
            _mstView.RemoveRow(pos);
        }

        /// <summary>
        /// 閉じるボタン押下時処理
        /// </summary>
        private void BtnClose_Click(object sender, EventArgs e)
        {
            // 変更がある場合は終了中止／変更破棄／保存するによる分岐
            if (_mstView.IsUpdated() || _isDeleted == true)
            {
                // Same three-way prompt as on sheet change: Cancel and a failed save both keep the
                // form open, and No closes without saving.
                var	result = MessageBox.Show
                (
                    "内容が変更されています。"	+ Environment.NewLine + Environment.NewLine
                    + "はい(Y)\t変更を保存して終了します"	+ Environment.NewLine
                    + "いいえ(N)\t変更を破棄して終了します" + Environment.NewLine
                    + "キャンセル\t閉じるをキャンセルします"
                    , Program.s_appTitle
                    , MessageBoxButtons.YesNoCancel
                    , MessageBoxIcon.Question
                );
                if (result == DialogResult.Cancel)
                {
                    return;
                }

                if (result == DialogResult.Yes)
                {
                    _mstResult.SaveData(_curFormCode, _mstView.CreateSaveRows(""));
                    try
                    {
                        _mstResult.SaveFile(_curFormCode);
                    }
                    catch (IOException)
                    {
                        MessageBox.Show
                        (
                           "保存できませんでした。" + Environment.NewLine
                           + "result-"+_curFormCode+".xmlを開いている場合は閉じてください。"
                           , Text
                           , MessageBoxButtons.OK
                           , MessageBoxIcon.Error
                        );
                        return;
                    }
                }
            }
            // References are released and EnableClose, from the FormEx base, is set just before
            // Close().
            _mstView       = null;
            _mstResult     = null;
            EnableClose	    = true;
            Close();
        }
     }
}
