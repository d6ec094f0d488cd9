namespace BelbeLio.Extend
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using BelbeLio.Extensions;

    /// <summary>
    /// A grid that starts editing when a cell is entered, greys read-only cells, marks cells that
    /// differ from their hidden _ORIG column, and treats Enter like Tab.
    /// </summary>
    public class DataGridViewEx : System.Windows.Forms.DataGridView
    {
        // セルの変更色
        static readonly Color _cellChangesColor = Color.FromArgb(255, 250, 205);

        // Readonly色
        static readonly Color _readOnlyColor = Color.FromArgb(220, 220, 220);

        // データロード中フラグ
        bool _isDataLoad;

        // 変更セルの太字と元に戻すフォント（一度だけ作る）
        Font _boldFont;
        Font _regularFont;

        // Monoの実行時か
        static readonly bool s_isMono = Type.GetType("Mono.Runtime") != null;

        // 編集中のセルの変更フラグ（Mono）
        bool _isEditingChanged;

        // 値の確定後に発生させるセル検証後イベント（Mono）
        DataGridViewCellEventArgs _cellValidatedArgs;

        // 新規行から追加中の行があるか（Mono）
        bool _isRowAdding;

        // フォーカスが離れたか（Mono）
        bool _isLeft;

        // 行の挿入を見るデータソース（Mono）
        CurrencyManager _boundListManager;

        private System.ComponentModel.IContainer components;

        // IsDataLoad
        public bool IsDataLoad
        {
            // Set true while binding, so cells entered during the load do not start editing or
            // open drop-downs.
            set { _isDataLoad = value; }
        }

        // IsCurrentCellDirty
        public new bool IsCurrentCellDirty
        {
            // Also true once the editing control's text has changed: Mono never sets the base
            // property, and the forms check a cell only when it is dirty.
            get { return base.IsCurrentCellDirty || (s_isMono && _isEditingChanged); }
        }


        public DataGridViewEx()
        {
            InitializeComponent();
        }


        /**
         * セル入力可能時のイベント処理
         */
        protected override void OnCellEnter(DataGridViewCellEventArgs e)
        {
            base.OnCellEnter(e);

            DataGridViewCell cell = this[e.ColumnIndex, e.RowIndex];

            // 編集不可の場合
            if (cell.ReadOnly == true) return;
            // Under Mono the cell entered while rows come or go belongs to another row afterwards,
            // and the new row (*) is left as it is: the row it adds takes the edit.
            if (s_isMono && (IsListChanging || e.RowIndex == NewRowIndex)) return;

            if (!_isDataLoad)
            {
                // セルの種類によって分岐
                switch (cell.GetType().Name)
                {
                    // The match is on the exact type name, so subclasses of these cells get only
                    // the BeginEdit(true) below.
                    case "DataGridViewComboBoxCell":        // コンボボックスセルの場合
                        // The drop-down is opened at once, so one click on a combo cell shows its
                        // list.
                        BeginEdit(false);
                        ((DataGridViewComboBoxEditingControl)EditingControl).DroppedDown = true;
                        break;

                    case "DataGridViewTextBoxCell":         // テキストボックスセルの場合
                        BeginEdit(false);
                        DataGridViewTextBoxEditingControl textBox = (DataGridViewTextBoxEditingControl)EditingControl;
                        // Puts the caret after the text with nothing selected.
                        textBox.Select(textBox.Text.Length, 0);
                        break;
                }
                BeginEdit(true);
            }
        }


        /**
         * 編集コントロール表示時のイベント処理
         */
        protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            base.OnEditingControlShowing(e);

            _isEditingChanged = false;
            e.Control.TextChanged -= EditingControl_TextChanged;
            e.Control.TextChanged += EditingControl_TextChanged;
        }

        private void EditingControl_TextChanged(object sender, EventArgs e)
        {
            _isEditingChanged = true;
        }

        /**
         * セル検証時のイベント処理
         */
        protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            _cellValidatedArgs = null;
            bool isEditing = IsCurrentCellInEditMode;
            base.OnCellValidating(e);

            // A check that cancelled the edit keeps the cell's value: Mono would still commit the
            // edited value after this event. As on Windows, the cell stays in its edit, with the
            // value it started from, where Mono's CancelEdit ends it.
            if (s_isMono && isEditing && !IsCurrentCellInEditMode)
            {
                e.Cancel = true;
                BeginEdit(false);
            }
        }

        /**
         * セル検証後のイベント処理
         */
        protected override void OnCellValidated(DataGridViewCellEventArgs e)
        {
            // Mono raises this before it stores the edited value, which the forms read and
            // format: it is raised again once the edit has ended.
            if (s_isMono && IsCurrentCellInEditMode)
            {
                _cellValidatedArgs = e;
                return;
            }
            base.OnCellValidated(e);
        }

        /**
         * セル編集終了時のイベント処理
         */
        protected override void OnCellEndEdit(DataGridViewCellEventArgs e)
        {
            _isEditingChanged = false;
            base.OnCellEndEdit(e);

            if (_cellValidatedArgs != null)
            {
                DataGridViewCellEventArgs validatedArgs = _cellValidatedArgs;
                _cellValidatedArgs = null;
                base.OnCellValidated(validatedArgs);
            }
        }

        /**
         * マウスボタンを押した時のイベント処理
         */
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (CommitAddingCell())
            {
                base.OnMouseDown(e);
            }
        }

        /**
         * マウスボタンを離した時のイベント処理
         */
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // Mono never asks for a row's context menu, which the forms hand out per row.
            if (s_isMono && e.Button == MouseButtons.Right)
            {
                int rowIndex = HitTest(e.X, e.Y).RowIndex;
                if (rowIndex >= 0)
                {
                    DataGridViewRowContextMenuStripNeededEventArgs menuArgs = new DataGridViewRowContextMenuStripNeededEventArgs(rowIndex);
                    OnRowContextMenuStripNeeded(menuArgs);
                    menuArgs.ContextMenuStrip?.Show(this, e.Location);
                }
            }
        }

        // データソースの管理
        private CurrencyManager ListManager
        {
            get { return DataSource == null ? null : BindingContext[DataSource, DataMember] as CurrencyManager; }
        }

        // データソースの行の追加・削除中か
        private bool IsListChanging
        {
            get
            {
                // A grid with a new row (*) shows one row more than the list holds.
                CurrencyManager manager = ListManager;
                return manager != null && manager.Count + (NewRowIndex < 0 ? 0 : 1) != Rows.Count;
            }
        }

        /**
         * データバインド完了時のイベント処理
         */
        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            // Mono has just hooked the list's changes, so this grid's handler runs after its own.
            if (s_isMono)
            {
                if (_boundListManager != null)
                {
                    _boundListManager.ListChanged -= BoundList_ListChanged;
                }
                _boundListManager = ListManager;
                if (_boundListManager != null)
                {
                    _boundListManager.ListChanged += BoundList_ListChanged;
                }
            }
            base.OnDataBindingComplete(e);
        }

        /**
         * データソースの行の変更時の処理（Mono）
         */
        private void BoundList_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Mono adds the row of an item inserted into the list after the last row: it is moved
            // to the item's place, so that the cells' ReadOnly stays with their rows, as on Windows.
            int lastIndex = _boundListManager.Count - 1;
            if (e.ListChangedType == ListChangedType.ItemAdded && e.NewIndex < lastIndex && Rows.Count > lastIndex)
            {
                DataGridViewRow row = Rows[lastIndex];
                Rows.Remove(row);
                Rows.Insert(e.NewIndex, row);
                // The current cell's address follows its row.
                if (CurrentCell != null)
                {
                    base.SetCurrentCellAddressCore(CurrentCell.ColumnIndex, CurrentCell.RowIndex, false, false, false);
                }
            }
        }

        /**
         * 新規行への入力開始時の処理
         */
        protected override void OnUserAddedRow(DataGridViewRowEventArgs e)
        {
            // Under Mono the row is added by AddRow instead, and the new row made current as rows
            // come and go adds nothing.
            if (!s_isMono || ListManager == null)
            {
                base.OnUserAddedRow(e);
            }
        }

        /**
         * 新規行からの行追加（Mono）
         */
        private bool AddRow(int columnIndex)
        {
            // Mono moves the current cell to the list's last item on its way to the new row (*),
            // removes the new row while its cell is current and adds an item for it twice: the
            // item is added once, in a row of its own before the new row, which becomes current.
            _isRowAdding = true;
            base.SetCurrentCellAddressCore(-1, -1, false, false, false);
            CurrencyManager manager = ListManager;
            manager.AddNew();
            CurrentCell = this[columnIndex, manager.Count - 1];
            return true;
        }

        // 追加中の行が初期値のままか（Mono）
        private bool IsAddingRowEmpty
        {
            get
            {
                DataRow row = ((DataRowView)ListManager.Current).Row;
                // Mono stores an emptied text as "" where Windows stores DBNull.
                return row.Table.Columns.Cast<DataColumn>().All(c => row[c].ToStringOrEmpty() == c.DefaultValue.ToStringOrEmpty());
            }
        }

        /**
         * 追加中の行の破棄（Mono）
         */
        private void DropRowAdding()
        {
            _isRowAdding = false;
            ListManager.CancelCurrentEdit();
        }

        /**
         * 追加中の行のセルの確定（Mono）
         */
        private bool CommitAddingCell()
        {
            // Mono stores the row in the list when a check refuses a cell's value, before the row
            // has its key: the value is committed first, and a refused one keeps the edit.
            if (!s_isMono || !_isRowAdding || !IsCurrentCellInEditMode || CommitEdit(DataGridViewDataErrorContexts.Commit))
            {
                return true;
            }
            EditingControl?.Focus();
            return false;
        }

        /**
         * 編集開始
         */
        public override bool BeginEdit(bool selectAll)
        {
            // Under Mono the new row itself is never edited: a row is added for it, as on entering it.
            if (s_isMono && !_isRowAdding && CurrentCellAddress.Y == NewRowIndex && ListManager != null)
            {
                return AddRow(CurrentCellAddress.X);
            }
            return base.BeginEdit(selectAll);
        }

        /**
         * 編集の取消
         */
        public new bool CancelEdit()
        {
            // On Windows, cancelling the row being added while its current cell holds no change
            // drops the row, as FormForm's row check expects; Mono keeps it.
            if (s_isMono && _isRowAdding && !IsCurrentCellDirty)
            {
                base.CancelEdit();
                DropRowAdding();
                return true;
            }
            return base.CancelEdit();
        }

        /**
         * 離れる行の検証（Mono）
         */
        private bool ValidateLeftRow(int rowIndex)
        {
            // The edit ends first, then the row is checked and its values are stored in the list;
            // a row being added is dropped instead while it is still empty, or when its check
            // cancels it.
            if (!EndEdit())
            {
                return false;
            }
            int rowCount = Rows.Count;
            if (_isRowAdding && IsAddingRowEmpty)
            {
                DropRowAdding();
                return true;
            }
            DataGridViewCellCancelEventArgs validatingArgs = new DataGridViewCellCancelEventArgs(CurrentCellAddress.X, rowIndex);
            OnRowValidating(validatingArgs);
            if (validatingArgs.Cancel)
            {
                return false;
            }
            if (Rows.Count < rowCount)
            {
                return true;
            }
            OnRowValidated(new DataGridViewCellEventArgs(CurrentCellAddress.X, rowIndex));
            _isRowAdding = false;
            CurrencyManager manager = ListManager;
            manager?.EndCurrentEdit();
            // Mono shows an added item a second time once it is stored in the list.
            while (IsListChanging && Rows.Count > manager.Count + 1)
            {
                Rows.RemoveAt(manager.Count);
            }
            return true;
        }

        /**
         * フォーカス喪失時のイベント処理
         */
        protected override void OnLeave(EventArgs e)
        {
            // A refused value keeps its edit, and the check below keeps the focus.
            if (CommitAddingCell())
            {
                base.OnLeave(e);
            }
            _isLeft = true;
        }

        /**
         * 検証時のイベント処理
         */
        protected override void OnValidating(CancelEventArgs e)
        {
            // On Windows the row is checked and stored as the grid loses the focus, so a value
            // the buttons read reaches the table; Mono does neither. Mono also validates the grid
            // when its form closes, which is left alone.
            int rowIndex = CurrentCellAddress.Y;
            bool isLeft = _isLeft;
            _isLeft = false;
            if (s_isMono && isLeft && rowIndex >= 0 && rowIndex < Rows.Count && (IsCurrentCellInEditMode || !ValidateLeftRow(rowIndex)))
            {
                e.Cancel = true;
                return;
            }
            base.OnValidating(e);
        }

        /**
         * カレントセル変更時の処理
         */
        protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
        {
            // While the data source adds or removes rows, Mono would store an edit in progress
            // into the row that takes the edited one's place: the edit is dropped instead.
            bool isListChanging = s_isMono && IsListChanging;
            if (isListChanging && IsCurrentCellInEditMode)
            {
                base.CancelEdit();
            }
            if (!CommitAddingCell())
            {
                return false;
            }

            // Mono does not validate the row that is left, as the forms' row checks expect.
            int leftRow = CurrentCellAddress.Y;
            if (s_isMono && !_isDataLoad && !isListChanging && rowIndex >= 0 && leftRow >= 0 && leftRow < Rows.Count && rowIndex != leftRow)
            {
                int rowCount = Rows.Count;
                if (!ValidateLeftRow(leftRow))
                {
                    return false;
                }
                // The new row comes up in the place of a dropped one.
                if (rowIndex > leftRow)
                {
                    rowIndex -= rowCount - Rows.Count;
                }
            }

            // The new row itself is never made current by the user under Mono: a row is added for it.
            if (s_isMono && !_isDataLoad && !isListChanging && !_isRowAdding && rowIndex >= 0 && rowIndex == NewRowIndex && ListManager != null)
            {
                return AddRow(columnIndex);
            }

            return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
        }

        /**
         * セルフォーマット時のイベント処理
         */
        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            // セルが編集不可の場合背景色を変更する
            if (this[e.ColumnIndex, e.RowIndex].ReadOnly)
            {
                // Read-only cells are grey and are never highlighted as changed.
                e.CellStyle.BackColor = _readOnlyColor;
                return;
            }

            // ORIG列が存在しない場合は処理終了
            string viewColumnName = this.Columns[e.ColumnIndex].Name;
            // Only columns with a matching hidden _ORIG column take part, and values are compared
            // as text.
            if (!Columns.Contains(viewColumnName + "_ORIG"))
            {
                return;
            }

            // レコード初期値から値が変更されている場合、セルの背景色を変更する。
            if (e.Value.ToStringOrEmpty() != this[viewColumnName + "_ORIG", e.RowIndex].Value.ToStringOrEmpty())
            {
                e.CellStyle.BackColor = _cellChangesColor;
                e.CellStyle.ForeColor = Color.Blue;
                // The font is stored on the cell's own Style and stays, while the colours apply
                // only to this paint. That is why the else branch sets Regular back.
                this[e.ColumnIndex, e.RowIndex].Style.Font = _boldFont ?? (_boldFont = new System.Drawing.Font(DefaultCellStyle.Font, FontStyle.Bold));
            }
            else
            {
                this[e.ColumnIndex, e.RowIndex].Style.Font = _regularFont ?? (_regularFont = new System.Drawing.Font(DefaultCellStyle.Font, FontStyle.Regular));
            }
        }


        /**
         * Enterの処理
         */
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Enter without Ctrl or Alt moves like Tab. Shift stays in keyData, so Shift+Enter
            // moves back. This path runs while an editing control has focus.
            if ((keyData & Keys.KeyCode) == Keys.Return &&
                (keyData & (Keys.Control | Keys.Alt)) == 0)
            {
                ProcessTab(keyData);
                return true;
            }
            else
            {
                return base.ProcessDialogKey(keyData);
            }
        }


        /**
         * セル上でのEnterの処理
         */
        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && !e.Handled)
            {
                // Marked handled so the base grid does not also move down a row.
                e.Handled = true;
                return ProcessTab(e.KeyData);
            }
            if (e.KeyCode == Keys.Tab)
            {
                return ProcessTab(e.KeyData);
            }
            return base.ProcessDataGridViewKey(e);
        }

        /**
         * Tabの処理
         */
        private bool ProcessTab(Keys keyData)
        {
            if (!s_isMono || CurrentCell == null)
            {
                return ProcessTabKey(keyData);
            }

            // Mono moves to the next column in display order even when it is hidden, as the _ORIG
            // columns after the last visible one are, and leaves the grid with no current cell:
            // the next visible cell is made current, in the next row after the last one (the
            // previous with Shift), and past the grid's last cell Tab leaves it.
            int step = (keyData & Keys.Shift) == Keys.Shift ? -1 : 1;
            List<DataGridViewColumn> columns = Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
            int columnIndex = columns.IndexOf(CurrentCell.OwningColumn) + step;
            int rowIndex = CurrentCellAddress.Y;
            if (columnIndex < 0 || columnIndex >= columns.Count)
            {
                columnIndex = step > 0 ? 0 : columns.Count - 1;
                rowIndex += step;
                if (rowIndex < 0 || rowIndex >= Rows.Count)
                {
                    return false;
                }
            }
            CurrentCell = this[columns[columnIndex].Index, rowIndex];
            return true;
        }

        /// <summary>
        /// Inserted at position 0 and bound to 削除, matching the table's deletion column.
        /// </summary>
        public void AddDeletionColumn()
        {
            DataGridViewCheckBoxColumn col = new DataGridViewCheckBoxColumn();
            col.DataPropertyName = "削除";
            col.Name = "削除";
            col.HeaderText = "削除";
            col.SortMode = DataGridViewColumnSortMode.NotSortable;
            col.Width = 44;

            this.Columns.Insert(0, col);
        }

        /// <summary>
        /// viewColumnSpecs rows are [0] name (also binding and header), [1] width as integer text,
        /// [2] "Combo" or other, and [3] "Center", "Right" or else left. A non-numeric width makes
        /// int.Parse throw.
        /// </summary>
        public void AddViewColumns(string[][] viewColumnSpecs)
        {
            // 列見出しに文字以上の余白を設けて、垂直スクロールバーが表示されていても最後の列に文字上の余白をあける。
            this.RowHeadersWidth = 21;

            for (int i = 0; i < viewColumnSpecs[0].Length; i++)
            {
                DataGridViewColumn col;

                // コンボボックスのときはタイプが異なる
                if (viewColumnSpecs[2][i] == "Combo")
                {
                    col = new DataGridViewComboBoxColumn();
                    ((DataGridViewComboBoxColumn)col).DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
                    ((DataGridViewComboBoxColumn)col).FlatStyle = FlatStyle.Flat;
                }
                else
                {
                    col = new DataGridViewTextBoxColumn();
                }

                col.Name = viewColumnSpecs[0][i];
                col.DataPropertyName = viewColumnSpecs[0][i];
                col.HeaderText = viewColumnSpecs[0][i];
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
                col.Width = int.Parse(viewColumnSpecs[1][i]);
                switch (viewColumnSpecs[3][i])
                {
                    case "Center":
                        col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        break;
                    case "Right":
                        col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                        break;
                    default:
                        col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                        break;
                }
                this.Columns.Add(col);
            }
        }

        /// <summary>
        /// Hidden _ORIG columns must exist so OnCellFormatting can read the original values.
        /// </summary>
        public void AddOrigColumns(string[] origColumnNames)
        {
            // 元データ列を表示させないための追加
            foreach (string column in origColumnNames)
            {
                DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();

                col.Name = column + "_ORIG";
                col.DataPropertyName = column + "_ORIG";
                col.Visible = false;
                this.Columns.Add(col);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
