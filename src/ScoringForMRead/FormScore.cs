/*
 * Edits the scoring master of one answer-sheet form in a grid. Picking a form in the combo box
 * moves focus to the grid, and leaving the combo loads that form's rows through _mstScore into the
 * bound table _mstView, after first offering to save unsaved edits to the previous form. Cell and
 * row validation events check answer and score syntax with CheckCorrectValue and CheckScoreValue,
 * reformat entered text, and keep each row's editable cells matched to its scoring category
 * through SetCellsReadOnly. Row 0 is kept as the ID row. The close button runs the same save
 * prompt before letting the form close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using BelbeLio.Extend;
using BelbeLio.Extensions;

namespace BelbeLio.ScoringForMRead {
    internal partial class FormScore : FormEx {
        /// <summary>
        /// Four parallel arrays indexed by column: header names, widths, cell types and alignments.
        /// Row 0 also names the change-detection columns added to both the grid and _mstView.
        /// </summary>
        private static readonly string[][] viewColumnSpecs = {
            new[] { "採点区分", "列数", "正答", "配点", "備考" },
            new[] { "87", "50", "241", "170", "194"    },
            new[] { "Combo", "Text", "Text", "Text", "Text" },
            new[] { "Center", "Right", "Left", "Left", "Left" }
        };

        /// <summary>
        /// Code of the form whose rows the grid holds; Enter records it and Leave compares it with
        /// the new selection to decide whether to reload.
        /// </summary>
        private string _curFormCode;
        /// <summary>
        /// Row that was right-clicked, kept so ContextMenuStrip_ItemClicked knows where to insert
        /// or delete.
        /// </summary>
        private int _contextMenuRow;
        /// <summary>
        /// True only around the CancelEdit call in CellValidating, so that CellValidated skips its
        /// follow-up work while it is set.
        /// </summary>
        private bool _isValidation;
        /// <summary>
        /// Set when a row that came from loaded data is deleted; it joins _mstView.IsUpdated() in
        /// the unsaved-change test in Leave and BtnClose.
        /// </summary>
        private bool _isDeleted;
        /// <summary>
        /// Handoff from RowValidating, which fills it through CheckCorrectValue, to RowValidated,
        /// which writes it into the row's 列数 cell.
        /// </summary>
        private int _columnCount;
        /// <summary>
        /// Reads and writes the per-form file; its Table is handed to _mstView on each load.
        /// </summary>
        private MstScore _mstScore;
        private MstScore _mstView;   // 表示用マスタ

        public FormScore() {
            InitializeComponent();
            // Mono raises no TextChanged when the selection of a drop-down list changes.
            CbxForm.SelectedIndexChanged += CbxForm_TextChanged;
        }

        /// <summary>
        /// フォームが読み込まれたとき
        /// </summary>
        private void FormScore_Load(object sender, EventArgs e) {
            _isValidation = false;

            // 閉じる無効
            DisableCloseMenu();

            // 用紙コンボボックスデータ設定
            MstForm mstForm = new MstForm();
            mstForm.LoadFile();
            CbxForm.DataSource = mstForm.ComboBoxDataTable();
            CbxForm.DisplayMember = "用紙名";
            CbxForm.ValueMember = "用紙コード";
            // No form is selected at start, so the grid stays empty until the user picks one and
            // leaves the combo.
            CbxForm.SelectedIndex = -1;
            _curFormCode = null;

            TxtTotalScore.Text = null;

            // データテーブル設定
            FormMstView.AutoGenerateColumns = false;
            FormMstView.AddViewColumns(viewColumnSpecs);
            // Uses the same header names as the view columns, so each grid column has a matching
            // change-detection column.
            FormMstView.AddOrigColumns(viewColumnSpecs[0]);  // 変更検出用

            _mstScore = new MstScore();

            // 全テーブル設定
            _mstView = new MstScore();
            // The columns are made before binding, since Mono's grid binds only columns it finds then.
            _mstView.Create();
            _mstView.AddOrigColumns(viewColumnSpecs[0]);   // 変更検出用
            // From here on the grid edits _mstView's table directly, so grid changes are what
            // IsUpdated and CreateSaveRows see.
            FormMstView.DataSource = _mstView.TableRef;

            _isDeleted = false;
        }

        /// <summary>
        /// 用紙コンボボックス: 入場時
        /// </summary>
        private void CbxForm_Enter(object sender, EventArgs e) {
            // Captures the code before any change, because CbxForm_Leave compares against it.
            _curFormCode = CbxForm.SelectedValue.ToStringOrEmpty();
        }

        /// <summary>
        /// 用紙コンボボックスデータ: テキスト変更時
        /// </summary>
        private void CbxForm_TextChanged(object sender, EventArgs e) {
            // Taking focus away from the combo raises its Leave event, so a new selection is
            // loaded as soon as it is picked rather than when the user tabs away.
            FormMstView.Focus();
        }

        /// <summary>
        /// 用紙コンボボックス: 退場時
        /// </summary>
        private void CbxForm_Leave(object sender, EventArgs e) {
            string newFormCode = CbxForm.SelectedValue.ToStringOrEmpty();

            // 用紙コードが変わっていない場合は何もしない
            if(_curFormCode == newFormCode) return;

            // 内容が変更されている場合
            if(_mstView.IsUpdated() || _isDeleted) {
                DialogResult msgRet = MessageBox.Show(
                    $"内容が変更されています。{Environment.NewLine}{Environment.NewLine}"
                      + $"はい(Y)\t変更を保存して用紙を変更します{Environment.NewLine}"
                      + $"いいえ(N)\t変更を破棄して用紙を変更します{Environment.NewLine}"
                      + $"キャンセル\t用紙の変更をキャンセルします",
                    Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);


                // Restoring SelectedValue puts the old form back in the combo, and refocusing it
                // means the next Leave compares against the same _curFormCode, so the grid is not
                // reloaded.
                if(msgRet == DialogResult.Cancel) {
                    // キャンセルの場合は、用紙を戻す
                    CbxForm.SelectedValue = _curFormCode;
                    CbxForm.Focus();
                    return;
                }

                // The save goes to _curFormCode, the form being left, before newFormCode is loaded
                // over the grid.
                if(msgRet == DialogResult.Yes) {
                    // 保存
                    _mstScore.SaveData(_curFormCode, _mstView.CreateSaveRows());

                    try {
                        _mstScore.SaveFile(_curFormCode);
                    } catch(IOException) {
                        MessageBox.Show(
                            $"保存できませんでした。{Environment.NewLine}score-{_curFormCode}.xmlを開いている場合は閉じてください。",
                            Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

                        // On a failed save the old form is reselected and the reload is abandoned,
                        // so the unsaved edits stay in the grid.
                        CbxForm.SelectedValue = _curFormCode;
                        CbxForm.Focus();
                        return;
                    }
                }
            }

            // Kept true for the whole reload and cleared at the end of this method.
            FormMstView.IsDataLoad = true;

            // 採点区分のコンボボックス列
            DataGridViewComboBoxColumn cmbColumn = (DataGridViewComboBoxColumn)FormMstView.Columns["採点区分"];
            // The column list is rebuilt on every load because the steps below remove ID from it.
            cmbColumn.Items.Clear();
            cmbColumn.Items.AddRange("ID", "マーク値", "正答採点");

            // マスタデータ
            _mstScore.LoadFile(newFormCode);

            _mstView.Table = _mstScore.Table;
            _mstView.CopyToOrigColumns(viewColumnSpecs[0]);
            // A form with no rows gets an ID row first; a form with only that row then gets blank
            // rows appended through position -10, the same position the add-after menu uses at the
            // last row.
            if(_mstView.Table.Rows.Count <= 1) {
                if(_mstView.Table.Rows.Count == 0) {
                    _mstView.CreateIdRow();
                }
                _mstView.AddNewRow(-10);
            }

            // 採点区分（最初の行はID固定）
            FormMstView["採点区分", 0].Value = "正答採点";
            cmbColumn.Items.RemoveAt(0);
            DataGridViewComboBoxCell cmbCell = (DataGridViewComboBoxCell)FormMstView["採点区分", 0];
            cmbCell.Items.Clear();
            cmbCell.Items.AddRange("ID", "正答採点");
            FormMstView["採点区分", 0].Value = "ID";
            cmbCell.Items.RemoveAt(1);

            // Read-only states and the score total are recomputed from the freshly loaded rows.
            SetCellsReadOnly();
            CalculateScoreTotal();

            _isDeleted = false;

            _curFormCode = newFormCode;
            FormMstView.IsDataLoad = false;
        }

        /// <summary>
        /// 用紙マスタ表示: 右クリックされたときのコンテキストメニュー
        /// </summary>
        private void FormMstView_RowContextMenuStripNeeded(object sender, DataGridViewRowContextMenuStripNeededEventArgs e) {
            // Item 0 inserts before and item 1 deletes; turning both off for row 0 keeps the ID
            // row first and present, while item 2 (add after) stays enabled.
            if(e.RowIndex == 0) {
                ContextMenuStrip.Items[0].Enabled = false;
                ContextMenuStrip.Items[1].Enabled = false;
            } else {
                ContextMenuStrip.Items[0].Enabled = true;
                ContextMenuStrip.Items[1].Enabled = true;
            }

            _contextMenuRow = e.RowIndex;

            e.ContextMenuStrip = ContextMenuStrip;
        }

        /// <summary>
        /// 用紙マスタ表示: コンテキストメニューの項目がクリックされたときの動作
        /// </summary>
        private void ContextMenuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e) {
            // Dispatches on the item text, so these strings must match the texts set in the
            // designer.
            switch(e.ClickedItem.Text) {
                case "前に行を追加":
                    // The inserted row takes index _contextMenuRow and the clicked row moves down,
                    // so the cursor and read-only setup target that index.
                    _mstView.AddNewRow(_contextMenuRow);
                    FormMstView.CurrentCell = FormMstView["採点区分", _contextMenuRow];

                    // 追加行の編集制御
                    SetCellsReadOnly(_contextMenuRow);
                    break;

                case "後に行を追加":
                    // Adding after the last row passes -10 and then sets up ten rows. For example,
                    // with 5 rows, right-clicking row 4 sets up rows 5 to 14, while right-clicking
                    // row 2 passes 3 and sets up one row.
                    int newRow = (_contextMenuRow == FormMstView.Rows.Count - 1) ? -10 : _contextMenuRow + 1;
                    _mstView.AddNewRow(newRow);
                    FormMstView.CurrentCell = FormMstView["採点区分", _contextMenuRow + 1];

                    // 追加行の編集制御
                    int addRowCount = newRow < 0 ? 10 : 1;
                    newRow = _contextMenuRow + 1;
                    for(int i = 0; i < addRowCount; i++) {
                        SetCellsReadOnly(newRow++);
                    }
                    break;

                case "この行を削除":
                    // 元データがある行を削除した場合は削除フラグを立てる
                    if(_mstView.Table.Rows[_contextMenuRow]["採点区分_ORIG"].ToStringOrEmpty().Length > 0) {
                        _isDeleted = true;
                    }

                    _mstView.RemoveRow(_contextMenuRow);
                    // The cursor stays at the same index, or moves to the new last row when the
                    // deleted row was last. For example, deleting row 2 of 3 selects row 1.
                    FormMstView.CurrentCell = FormMstView["採点区分",
                        FormMstView.Rows.Count <= _contextMenuRow ? FormMstView.Rows.Count - 1 : _contextMenuRow];
                    break;
            }
        }


        /// <summary>
        /// 用紙マスタ表示: ツールチップ要求
        /// </summary>
        private void FormMstView_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e) {
            if(e.RowIndex < 0 || e.ColumnIndex < 0) return;

            // The tooltip appears only on 配点 cells of マーク値 rows, where the field means the maximum
            // mark rather than a score.
            if(FormMstView.Columns[e.ColumnIndex].Name == "配点") {
                string score = FormMstView["採点区分", e.RowIndex].Value.ToStringOrEmpty();
                if(score == "マーク値") {
                    e.ToolTipText = "マークの最大値を入力してください。";
                }
            }
        }

        /// <summary>
        /// 用紙マスタ表示: セルの編集開始
        /// </summary>
        private void FormMstView_CellEnter(object sender, DataGridViewCellEventArgs e) {
            // Read-only cells are skipped by sending Tab, so keyboard entry moves on to the next
            // editable cell.
            if(FormMstView[e.ColumnIndex, e.RowIndex].ReadOnly) {
                SendKeys.Send("{Tab}");
                return;
            }

            FormMstView.ImeMode = ImeMode.On;

            switch(FormMstView.Columns[e.ColumnIndex].Name) {
                case "列数":
                case "配点":
                    // 列数 and 配点 take only digits, so the IME is turned off for them.
                    FormMstView.ImeMode = ImeMode.Disable;
                    break;
            }
        }

        /// <summary>
        /// 用紙マスタ表示: テキスト検証時
        /// </summary>
        private void FormMstView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e) {
            // Cells the user has not edited are not checked again.
            if(!FormMstView.IsCurrentCellDirty) return;

            string inData = e.FormattedValue.ToStringOrEmpty().Trim();


            switch(FormMstView.Columns[e.ColumnIndex].Name) {
                // 列数
                case "列数":
                    // 最初の行はIDなので編集禁止
                    if(e.RowIndex == 0 && inData.Length == 0) {
                        _isValidation = true;

                        // An empty 列数 on the ID row is reverted to its previous value instead of
                        // being rejected with a message.
                        FormMstView.CancelEdit();

                        _isValidation = false;
                        break;
                    }

                    // 空白の場合はチェックしない
                    if(inData.Length == 0) break;

                    // 不正値チェック
                    if(!int.TryParse(inData, NumberStyles.None, CultureInfo.InvariantCulture, out _)) {
                        MessageBox.Show("列数は数字で入力してください！", Program.s_appTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        e.Cancel = true;
                    }
                    break;

                // 正答
                case "正答":
                    // A return of 0 (empty) or a positive pattern count is accepted; only -1 and
                    // codes at or below -1000 cancel the edit.
                    int ret = CheckCorrectValue(inData, out int colNum);
                    if(ret == -1) {
                        MessageBox.Show("各正答の列数が一致していません！", Program.s_appTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        e.Cancel = true;
                    } else if(ret <= -1000) {
                        // CheckCorrectValue encodes a bad character at index n of the converted text
                        // as -(1000+n); for example -1003 points to its character 3.
                        MessageBox.Show($"正答値に文字 {Strings.StrConv(inData, VbStrConv.Narrow | VbStrConv.Katakana, 0).Replace('､', ',')[Math.Abs(ret) - 1000]} は使用できません！", Program.s_appTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        e.Cancel = true;
                    }
                    break;

                // 配点
                case "配点":
                    // CheckScoreValue returns -1 when any ';' part is not a plain number.
                    if(CheckScoreValue(inData) < 0) {
                        MessageBox.Show("各配点は数字で入力してください！", Program.s_appTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        e.Cancel = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// 用紙マスタ表示: テキスト検証後
        /// </summary>
        private void FormMstView_CellValidated(object sender, DataGridViewCellEventArgs e) {
            if(_isValidation) return;

            DataGridViewCell cell;

            // セル変更後の処理
            switch(FormMstView.Columns[e.ColumnIndex].Name) {
                // 採点区分
                case "採点区分":
                    // 採点区分がマーク値かつ列数が未入力の場合、列数の初期値=1を設定
                    if(FormMstView[e.ColumnIndex, e.RowIndex].Value.ToStringOrEmpty() == "マーク値" && FormMstView["列数", e.RowIndex].Value.ToStringOrEmpty() == "") {
                        FormMstView["列数", e.RowIndex].Value = 1;
                    }

                    // 区分に合わせて編集制御
                    SetCellsReadOnly(e.RowIndex);
                    break;

                // 正答
                case "正答":
                    cell = FormMstView[e.ColumnIndex, e.RowIndex];
                    // Rewrites the validated answer into a normalized spacing.
                    FormattingCorrectValue(ref cell);
                    break;

                // 配点
                case "配点":
                    // 配点合計計算処理
                    CalculateScoreTotal();
                    break;

                // 備考
                case "備考":
                    cell = FormMstView[e.ColumnIndex, e.RowIndex];

                    // 採点区分がIDで備考が空の場合はIDを設定
                    if(FormMstView["採点区分", e.RowIndex].Value.ToStringOrEmpty() == "ID" && cell.Value.ToStringOrEmpty().Trim() == "") {
                        cell.Value = "ID";
                    } else {
                        FormattingRemarksValue(ref cell);
                    }
                    break;
            }
        }

        /// <summary>
        /// 用紙マスタ表示: 行の検証時
        /// </summary>
        private void FormMstView_RowValidating(object sender, DataGridViewCellCancelEventArgs e) {
            // 正答採点区分の場合の整合性チェック
            if(FormMstView["採点区分", e.RowIndex].Value.ToStringOrEmpty() == "正答採点") {
                string correctValue = FormMstView["正答", e.RowIndex].Value.ToStringOrEmpty();
                string scoreValue = FormMstView["配点", e.RowIndex].Value.ToStringOrEmpty();

                // The pattern count of 正答 must be at least the number of scores in 配点. For
                // example, 1,2;3,4 gives 2 patterns of 2 columns each: scores 5;3 pass and set
                // _columnCount to 2, while 5;3;2 is rejected. Empty fields count as 0.
                int correctCount = CheckCorrectValue(correctValue, out _columnCount);
                int scoreCount = CheckScoreValue(scoreValue);

                if(correctCount < scoreCount) {
                    MessageBox.Show("正答のパターン数より配点のパターン数が多く入力されています！", Program.s_appTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    FormMstView.CurrentCell = FormMstView["配点", e.RowIndex];
                    e.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>
        /// 用紙マスタ表示: 行の検証後
        /// </summary>
        private void FormMstView_RowValidated(object sender, DataGridViewCellEventArgs e) {
            if(FormMstView["採点区分", e.RowIndex].Value.ToStringOrEmpty() == "正答採点") {
                // 列数 is read-only on 正答採点 rows and is derived here from the answer's column count
                // that RowValidating stored.
                FormMstView["列数", e.RowIndex].Value = _columnCount;
            }
        }

        /// <summary>
        /// 用紙マスタ表示: 編集可能セル制御
        /// </summary>
        private void SetCellsReadOnly() {
            // Applies the per-row rules to every row, as needed after a full load.
            for(int i = 0; i < FormMstView.Rows.Count; i++) {
                SetCellsReadOnly(i);
            }
        }

        /// <summary>
        /// 用紙マスタ表示: 編集可能セル制御
        /// </summary>
        private void SetCellsReadOnly(int rowIndex) {
            switch(FormMstView["採点区分", rowIndex].Value.ToStringOrEmpty()) {
                case "ID":
                    // Only the ID case touches the category cell's ReadOnly, which locks row 0 to
                    // ID.
                    FormMstView["採点区分", rowIndex].ReadOnly = true;
                    FormMstView["列数", rowIndex].ReadOnly = false;
                    FormMstView["正答", rowIndex].ReadOnly = true;
                    FormMstView["配点", rowIndex].ReadOnly = true;
                    FormMstView["備考", rowIndex].ReadOnly = false;
                    break;
                case "マーク値":
                    FormMstView["列数", rowIndex].ReadOnly = false;
                    FormMstView["正答", rowIndex].ReadOnly = true;
                    // マーク値 rows carry no answer, so any earlier 正答 is cleared along with being
                    // locked.
                    FormMstView["正答", rowIndex].Value = DBNull.Value;
                    FormMstView["配点", rowIndex].ReadOnly = false;
                    FormMstView["備考", rowIndex].ReadOnly = false;
                    break;
                case "正答採点":
                    FormMstView["列数", rowIndex].ReadOnly = true;
                    FormMstView["正答", rowIndex].ReadOnly = false;
                    FormMstView["配点", rowIndex].ReadOnly = false;
                    FormMstView["備考", rowIndex].ReadOnly = false;
                    break;
                default:
                    // Until a category is chosen, every other field in the row is locked.
                    FormMstView["列数", rowIndex].ReadOnly = true;
                    FormMstView["正答", rowIndex].ReadOnly = true;
                    FormMstView["配点", rowIndex].ReadOnly = true;
                    FormMstView["備考", rowIndex].ReadOnly = true;
                    break;
            }
        }

        /// <summary>
        /// 用紙マスタ表示: 正答チェック
        /// </summary>
        /// <param name="inValue">チェック対象文字列</param>
        /// <param name="count">各正答の列数</param>
        /// <returns>0:空白、n:正答パターン数、-1:列数不一致、-(1000+n):n文字目が不正文字</returns>
        private int CheckCorrectValue(string inValue, out int count) {
            count = 0;

            // 空白は対象外
            if(inValue.Length == 0) return 0;

            // Narrowing turns full-width characters into half-width ones and hiragana into
            // katakana, and the replace makes '､' act as a ',' separator.
            string workData = Strings.StrConv(inValue, VbStrConv.Narrow | VbStrConv.Katakana, 0).Replace('､', ',');

            // 安全な文字かチェック
            int idx = 0;
            foreach(char chk in workData) {
                // Each character is looked up as a one-character string in
                // Program.s_validMarkChars; the first one missing ends the check and leaves count
                // at 0.
                if(!Program.s_validMarkChars.Contains(chk.ToString())) {
                    // The index counts characters of the converted text, which the caller reads
                    // the character from.
                    return -(1000 + idx);
                }
                idx++;
            }

            // 各正答の数を取得
            List<int> workCount = new List<int>();
            // ';' separates answer patterns and ',' separates columns within a pattern. For
            // example, 1,2;3,4;5,6 gives counts [2, 2, 2].
            foreach(string buf in workData.Split(';')) {
                workCount.Add(buf.Split(',').Length);
            }

            // すべての正答の項目数チェック（最終チェック）
            count = workCount[0];
            // Every pattern must match the first one's column count. With 1,2;3 the counts are [2,
            // 1], so the result is -1, with count still set to 2.
            for(int i = 1; i < workCount.Count; i++) {
                if(workCount[i] != count) return -1;
            }

            // Returns the pattern count; in the 1,2;3,4;5,6 example that is 3, with count = 2.
            return workCount.Count;
        }

        /// <summary>
        /// 用紙マスタ表示: 正答文字列フォーマッティング
        /// </summary>
        private void FormattingCorrectValue(ref DataGridViewCell cell) {
            string inValue = cell.Value.ToStringOrEmpty();

            if(inValue.Length == 0) return;

            // Splits the same way as CheckCorrectValue. Within each column, space-separated tokens
            // lose blanks and later duplicates; ? and * may repeat.
            string[] correctValues = Strings.StrConv(inValue, VbStrConv.Narrow | VbStrConv.Katakana, 0)
                .Replace('､', ',')
                .Split(';');
            for(int i = 0; i < correctValues.Length; i++) {
                string[] tempValues = correctValues[i].Split(',');
                for(int j = 0; j < tempValues.Length; j++) {
                    // 重複チェック
                    List<string> checkValues = tempValues[j].Split(' ').ToList();
                    // Walking backward and comparing only with earlier tokens keeps the first
                    // occurrence. For example, "1  2 1" becomes "1 2".
                    for(int k = checkValues.Count - 1; k >= 0; k--) {
                        // 意味のない空白を削除
                        if(checkValues[k].Trim().Length == 0) {
                            checkValues.RemoveAt(k);
                            continue;
                        }

                        // ?、*は削除禁止
                        if(checkValues[k] == "?" || checkValues[k] == "*")
                            continue;

                        // 重複値を削除
                        for(int l = 0; l < k; l++) {
                            if(checkValues[k] != checkValues[l]) continue;

                            checkValues.RemoveAt(k);
                            break;
                        }
                    }

                    tempValues[j] = string.Join(" ", checkValues);
                }
                // Duplicates across different columns are kept. For example, 1  2 1,3;4,4 becomes
                // "1 2, 3; 4, 4". Because the added spaces become empty tokens when the text is
                // split again, reformatting that result leaves it unchanged.
                correctValues[i] = string.Join(", ", tempValues);
            }
            cell.Value = string.Join("; ", correctValues);
        }

        /// <summary>
        /// 用紙マスタ表示: 配点値チェック
        /// </summary>
        private int CheckScoreValue(string inValue) {
            int inCount = 0;

            // 空データは無視
            if(inValue.Length == 0) return 0;

            // Counts ';' parts, and each trimmed part must be digits only. For example, "10; 5"
            // gives 2, while "10;" fails on its empty last part.
            foreach(string buf in inValue.Split(';')) {
                inCount++;
                if(!int.TryParse(buf.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out _)) {
                    return -1;
                }
            }

            return inCount;
        }

        /// <summary>
        /// 用紙マスタ表示: 配点合計計算
        /// </summary>
        private void CalculateScoreTotal() {
            int totalScore = 0;

            for(int row = 0; row < FormMstView.Rows.Count; row++) {
                string txtScore = FormMstView["配点", row].Value.ToStringOrEmpty();
                if(txtScore.Length == 0) continue;

                // Each row adds its largest alternative score. For example, rows with 10;5 and 3
                // give 10 + 3 = 13, shown as "13 " with a trailing space.
                var scores = txtScore.Split(';')
                    .Select(x => int.Parse(x.Trim()))
                    .ToList();
                totalScore += scores.Max();
            }

            TxtTotalScore.Text = totalScore + " ";
        }

        /// <summary>
        /// 用紙マスタ表示: 備考値整形
        /// </summary>
        private void FormattingRemarksValue(ref DataGridViewCell cell) {
            var value = cell.Value.ToStringOrEmpty();

            if(value.Length == 0) return;
            if(char.IsWhiteSpace(value, 0)) {
                cell.Value = "　" + value.TrimStart();
            }
        }


        /// <summary>
        /// 「閉じる」ボタンがクリックされたときの動作
        /// </summary>
        private void BtnClose_Click(object sender, EventArgs e) {
            if(_mstView.IsUpdated() || _isDeleted) {
                DialogResult msgRet = MessageBox.Show(
                    $"内容が変更されています。{Environment.NewLine}{Environment.NewLine}"
                    + $"はい(Y)\t変更を保存して終了します{Environment.NewLine}"
                    + $"いいえ(N)\t変更を破棄して終了します{Environment.NewLine}"
                    + $"キャンセル\t閉じるをキャンセルします",
                    Program.s_appTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                // Cancel leaves the form open with its edits.
                if(msgRet == DialogResult.Cancel) return;

                if(msgRet == DialogResult.Yes) {
                    // 保存
                    _mstScore.SaveData(_curFormCode, _mstView.CreateSaveRows());

                    try {
                        _mstScore.SaveFile(_curFormCode);
                    } catch(IOException) {
                        MessageBox.Show(
                            $"保存できませんでした。{Environment.NewLine}score-{_curFormCode}.xmlを開いている場合は閉じてください。",
                            Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

                        // A failed save keeps the form open so the edits are not lost.
                        return;
                    }
                }
            }

            _mstView = null;
            _mstScore = null;

            // 閉じる許可
            EnableClose = true;

            // 閉じる
            Close();
        }
    }
}
