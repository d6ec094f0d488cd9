/*
 * Base for tables persisted as XML: each instance holds one data table plus an info table whose
 * Version row records the data version. LoadFile deserializes a saved DataSet; a one-table file is
 * read as data with a fresh info table, and for a two-table file the stored version is compared
 * with Program.s_dataVersion and the derived VersionUp runs when they differ. A missing file calls
 * the derived Create instead. SaveFile writes both tables back, info first. Forms edit the data
 * table through the row helpers and use paired X_ORIG columns to detect changes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BelbeLio.Extensions;

namespace BelbeLio.ScoringForMRead
{
    // テーブル基底クラス
    internal abstract class TableBase
    {

        // テーブル管理情報の定義
        static readonly string[][] infoTableSpecs =
        {
            new string[] { "情報名", "情報内容" },
            new string[] { "String",  "String", }
        };

        // データセット
        protected DataSet _dataset;
        // テーブル管理情報
        protected DataTable _infoTable;
        // データテーブル
        protected DataTable _dataTable;


        // データテーブルの取得は、複製を返す
        internal DataTable Table
        {
            // Callers get a copy, so edits to it never reach this table; TableRef is the way to
            // edit in place.
            get { return _dataTable.Copy(); }

            set
            {
                // データテーブルへ複製を設定する
                _dataTable.Clear();
                // Clear removes the rows but keeps the columns and key, so the incoming rows are
                // loaded into the existing schema by column name.
                _dataTable.Load(value.CreateDataReader());
            }
        }

        // データテーブルの取得は、参照を返す
        internal DataTable TableRef
        {
            get { return _dataTable; }
        }

        // 抽象メソッドの定義
        internal abstract void Create();
        protected abstract void VersionUp(string curVersion);


        internal TableBase()
        {
            _dataset = new DataSet();
            _dataTable = new DataTable();
            _infoTable = new DataTable();

            // テーブル管理情報を作成する
            CreateInfoTable();
        }

        ~TableBase()
        {
            _infoTable = null;
            _dataTable = null;
            _dataset = null;
        }

        protected void LoadFile(string filePath)
        {
            // ファイルの存在確認を行う
            if (File.Exists(filePath))
            {
                // Reads are serialized on a lock shared with any other code that locks the
                // Application type.
                lock (typeof(System.Windows.Forms.Application))
                {
                    System.Xml.Serialization.XmlSerializer serializer =
                        new System.Xml.Serialization.XmlSerializer(typeof(DataSet));

                    using (StreamReader reader =
                        new StreamReader(filePath, new System.Text.UTF8Encoding(false)))
                    {
                        _dataset =
                            (DataSet)serializer.Deserialize(reader);
                        reader.Close();
                    }
                }
                // A one-table file holds data only, so a fresh info table stamped with the current
                // version is made and no VersionUp runs.
                if (_dataset.Tables.Count == 1)
                {
                    CreateInfoTable();

                    _dataTable = _dataset.Tables[0].Copy();
                }
                else
                {
                    // The first table is taken as info and the second as data, the order SaveFile
                    // writes them in; the Version lookup below throws IndexOutOfRangeException
                    // when there is no Version row.
                    _infoTable = _dataset.Tables[0].Copy();
                    _dataTable = _dataset.Tables[1].Copy();

                    // テーブル構成確認
                    // バージョンが異なる場合
                    if (_infoTable.AsEnumerable().Where(row => row["情報名"].ToString() == "Version").ToArray()[0]["情報内容"].ToString() !=
                        Program.s_dataVersion)
                    {
                        // VersionUp gets the stored version text, such as "22.01", not the current
                        // one.
                        VersionUp(_infoTable.AsEnumerable().Where(row => row["情報名"].ToString() == "Version").ToArray()[0]["情報内容"].ToString());
                    }
                }
            }
            else
            {
                // データセットの作成
                Create();
            }
        }

        protected void SaveFile(string filePath)
        {
            // Reset empties the DataSet, and copies are added because a DataTable can belong to
            // only one DataSet at a time.
            _dataset.Reset();
            _dataset.Tables.Add(_infoTable.Copy());
            _dataset.Tables.Add(_dataTable.Copy());

            // XMLファイルを格納するディレクトの確認
            string filePathDir = Path.GetDirectoryName(filePath);

            // ディレクトをがない場合は作成処理を行う
            if (!Directory.Exists(filePathDir))
            {
                Directory.CreateDirectory(filePathDir);
            }

            System.Xml.Serialization.XmlSerializer serializer =
                new System.Xml.Serialization.XmlSerializer(typeof(DataSet));

            // The loop ends once a write succeeds; any exception shows the warning, and 再試行
            // tries again while キャンセル hands the failure on as an IOException, which the
            // forms report. The file is overwritten, not appended.
            DialogResult retry = DialogResult.Retry;
            do
            {
                try
                {
                    using (StreamWriter writer =
                        new StreamWriter(filePath, false, new System.Text.UTF8Encoding(false)))
                    {
                        serializer.Serialize(writer, _dataset);
                        writer.Close();
                        retry = DialogResult.OK;
                    }
                }
                catch (System.Exception ex)
                {
                    retry = MessageBox.Show(
                        "XMLファイル" + Environment.NewLine + Environment.NewLine +
                        filePath + Environment.NewLine + Environment.NewLine +
                        "が開いています。" + Environment.NewLine + Environment.NewLine +
                        "閉じてください。",
                        Program.s_appTitle, MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning
                    );
                    if (retry != DialogResult.Retry)
                    {
                        throw new IOException(ex.Message, ex);
                    }
                }
            } while (retry == DialogResult.Retry);
        }

        /// <summary>
        /// The Create extension resets the info table first, so calling this again still leaves
        /// exactly one Version row.
        /// </summary>
        private void CreateInfoTable()
        {
            _infoTable.Create("テーブル管理情報", infoTableSpecs);

            // テーブル管理情報行の作成
            DataRow newLoadRow = _infoTable.NewRow();

            newLoadRow["情報名"] = "Version";
            newLoadRow["情報内容"] = Program.s_dataVersion;

            _infoTable.Rows.Add(newLoadRow);
        }

        protected void Create(string tableName, string[][] tableSpecs)
        {
            _dataset.DataSetName = tableName;
            // The data table is reset and rebuilt from the spec, so any rows it held are dropped.
            _dataTable.Create(tableName, tableSpecs);
        }

        protected void SetVersion()
        {
            DataRow[] loadRows = new DataRow[] { _infoTable.NewRow() };

            loadRows[0]["情報名"] = "Version";
            loadRows[0]["情報内容"] = Program.s_dataVersion;
            // Every Version row is removed before the new one is loaded, so the table ends with
            // exactly one.
            _infoTable.RemoveDataRows(_infoTable.AsEnumerable().Where(row => row["情報名"].ToString() == "Version").ToArray());
            _infoTable.LoadDataRows(loadRows);
        }


        /**
         * テーブルの初期化処理
         */
        internal void Clear()
        {
            // テーブルの初期化処理
            _dataTable.Clear();
        }

        /**
         * データ行の追加処理
         */
        internal void AddNewRow(int pos)
        {
            if (pos < 0)
            {
                // データテーブルへ空行を挿入する
                for (int i = pos; i < 0; i++)
                {
                    _dataTable.Rows.Add(_dataTable.NewRow());
                }
            }
            else
            {
                // Otherwise one empty row is inserted at pos; a pos beyond the last row appends
                // it.
                _dataTable.Rows.InsertAt(_dataTable.NewRow(), pos);
            }
        }

        /**
         * データ行の削除処理
         */
        internal void RemoveRow(int pos)
        {
            _dataTable.Rows.RemoveAt(pos);
        }

        /**
         * 画面制御用列の追加
         */
        internal void AddDeletionColumn()
        {
            _dataTable.Columns.Add("削除", typeof(bool)).SetOrdinal(0);
            _dataTable.Columns["削除"].DefaultValue = false;

            // ToArray forces the lazy Select to run, which sets 削除 to false on every existing row;
            // the default value covers rows added later.
            _dataTable.AsEnumerable().Select(row => row["削除"] = false).ToArray();
        }

        internal void AddOrigColumns(string[] columns)
        {
            // 元データ列の追加
            foreach (string column in columns)
            {
                // Each X_ORIG column holds the loaded value of X as text; IsUpdated and the grid's
                // cell formatting compare against it.
                _dataTable.Columns.Add(column + "_ORIG", typeof(String));
            }
        }

        internal void CopyToOrigColumns(string[] columns)
        {
            // 表示項目データを元データ列へコピーする
            foreach (string column in columns)
            {
                // As above, ToArray makes the assignment actually run, and the String column
                // stores each copied value as text.
                _dataTable.AsEnumerable().Select(row => row[column + "_ORIG"] = row[column]).ToArray();
            }
        }

        internal DataRow[] CreateSaveRows(string sort = "")
        {
            DataView dataView = _dataTable.DefaultView;
            if (_dataTable.Columns.Contains("削除"))
            {
                // Rows whose 削除 is checked are left out; the filter and the sort remain set on the
                // shared DefaultView after this call.
                dataView.RowFilter = "削除 = 'false'";
            }
            dataView.Sort = sort;

            List<string> viewFields = new List<string> { };
            foreach (DataColumn column in _dataTable.Columns)
            {
                if (column.ColumnName != "削除" && !column.ColumnName.EndsWith("_ORIG"))
                {
                    viewFields.Add(column.ColumnName);
                }
            }
            // ToTable copies the view's rows with only the listed columns, so the result no longer
            // belongs to _dataTable; for example, columns 削除, A and A_ORIG give rows with A only.
            return dataView.ToTable(false, viewFields.ToArray()).Select();
        }

        internal void SetPrimaryKey(string[] columns)
        {
            List<DataColumn> pkColumns = new List<DataColumn> { };
            foreach (string column in columns)
            {
                // Setting the key fails if existing rows already repeat a key value, and later
                // adds of a duplicate throw.
                pkColumns.Add(_dataTable.Columns[column]);
            }
            _dataTable.PrimaryKey = pkColumns.ToArray();
        }

        internal void LoadDataRows(DataRow[] rows)
        {
            _dataTable.LoadDataRows(rows);
        }

        internal void LoadDataRow(DataRow row)
        {
            _dataTable.LoadDataRow(row);
        }

        internal void RemoveDataRows(DataRow[] rows)
        {
            _dataTable.RemoveDataRows(rows);
        }

        internal void ModifyColumnValue(int rowIndex, string itemName, object itemValue)
        {
            _dataTable.Rows[rowIndex][itemName] = itemValue;
        }

        internal bool IsUpdated()
        {
            foreach (DataColumn column in _dataTable.Columns)
            {
                if (column.ColumnName.EndsWith("_ORIG"))
                {
                    // Dropping the five characters of "_ORIG" gives the shown column's name, e.g.
                    // Score_ORIG becomes Score.
                    string viewColumnName = column.ColumnName.Substring(0, column.ColumnName.Length - 5);

                    foreach (DataRow row in _dataTable.Rows)
                    {
                        // Values are compared as text, so DBNull and "" count as equal, and the
                        // first difference ends the scan.
                        if (row[viewColumnName].ToStringOrEmpty() != row[column.ColumnName].ToStringOrEmpty())
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /**
         * 式集計処理
         */
        internal string Compute(string formula)
        {
            try
            {
                // DataTable.Compute evaluates the formula over all rows, such as Sum(X); a DBNull
                // result, as from an empty table, is not a number and ends in "".
                if (double.TryParse(_dataTable.Compute(formula, "").ToString(), out double x))
                {
                    if (double.IsInfinity(x))
                    {
                        return "";                      // 無限大
                    }
                    else
                    {
                        // Math.Round rounds halves to even, so 2.5 gives "2" and 3.5 gives "4".
                        return ((int)Math.Round(x)).ToString();
                    }
                }
            }
            catch (System.Exception)
            {
            }
            // Results that do not parse and any exception from a bad formula both end here as "".
            return ""; // 式が不正の時
        }
    }
}
