/*
 * Defines the XML-backed master tables: the scoring items of each form, the list of forms, the
 * output layout of each form and the sets of working directories. Each class builds its schema
 * from columnSpecs and reads and writes its file through TableBase. In VersionUp each class sets
 * the version and saves straight back to its own file; the score and output masters use one file
 * per form code, built from the _formCode that their LoadFile stored. Without a valid license, the
 * form list and the directory list are cut to their first entry.
 */
using BelbeLio.Extensions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace BelbeLio.ScoringForMRead
{
    /// <summary>
    /// Scoring items of one form: each row has a kind (採点区分), a width in columns (列数), the correct
    /// answer, the points and a note, while item numbers and start columns are derived in SaveData.
    /// </summary>
    internal class MstScore : TableBase
    {
        private string _formCode;
        private static readonly string tableName = "採点マスタ";
        /// <summary>
        /// The first array gives the column names and the second their types, paired by index.
        /// </summary>
        private static readonly string[][] columnSpecs = new[] {
            new[] { "用紙コード", "項目No", "開始列", "採点区分", "列数", "正答", "配点", "備考" },
            new[] { "String", "Int32", "Int32", "String", "Int32", "String", "String", "String" }
        };

        internal MstScore() : base()
        {
            _dataset.DataSetName = tableName;
            _dataTable.TableName = tableName;
        }

        /// <summary>
        /// Remembers formCode for VersionUp, then loads score-&lt;formCode&gt;.xml from the master
        /// directory.
        /// </summary>
        internal void LoadFile(string formCode)
        {
            _formCode = formCode;
            base.LoadFile(Program.s_basePath + Program.s_masterDir + @"\score-" + formCode + ".xml");
        }
        internal void SaveFile(string formCode)
        {
            base.SaveFile(Program.s_basePath + Program.s_masterDir + @"\score-" + formCode + ".xml");
        }

        internal override void Create()
        {
            Create(tableName, columnSpecs);
        }
        protected override void VersionUp(string curVersion)
        {
            SetVersion();
            SaveFile(_formCode);
        }

        /// <summary>
        /// A negative pos appends -pos blank rows at the end, e.g. pos = -3 runs i = -3, -2, -1 and
        /// adds 3 rows; zero or more inserts one row at that index. New rows default to answer
        /// scoring (正答採点).
        /// </summary>
        internal void AddNewRow(int pos)
        {
            if (pos < 0)
            {
                for (int i = pos; i < 0; i++)
                {
                    DataRow row = _dataTable.NewRow();
                    row["採点区分"] = "正答採点";
                    _dataTable.Rows.Add(row);
                }
            }
            else
            {
                DataRow row = _dataTable.NewRow();
                row["採点区分"] = "正答採点";
                _dataTable.Rows.InsertAt(row, pos);
            }
        }

        /// <summary>
        /// Returns the rows whose form code equals formCode; DBNull codes become empty strings and
        /// so match only an empty formCode.
        /// </summary>
        internal DataRow[] SelectForm(string formCode)
        {
            return (from DataRow row in Table.AsEnumerable()
                    where (row["用紙コード"].ToString() == formCode)
                    select row).ToArray();

        }

        /// <summary>
        /// Rows with no kind are dropped. Mark-value rows with no 列数, 配点 or 備考 and answer rows with
        /// no 正答, 配点 or 備考 are then removed as empty. Rows of any other kind, such as the ID row,
        /// are kept.
        /// </summary>
        internal DataRow[] CreateSaveRows(string sort = "")
        {
            var rows = base.CreateSaveRows(sort).AsEnumerable().Where(row => row["採点区分"].ToStringOrEmpty().Length > 0).ToList();

            // データ標準化
            for (int i = rows.Count - 1; i >= 0; i--)
            {
                // The loop runs backward, so RemoveAt never shifts a row that has not yet been
                // visited.
                switch (rows[i]["採点区分"].ToStringOrEmpty())
                {
                    case "マーク値":
                        if (rows[i]["列数"].ToStringOrEmpty().Length == 0 && rows[i]["配点"].ToStringOrEmpty().Length == 0 && rows[i]["備考"].ToStringOrEmpty().Length == 0)
                        {
                            rows.RemoveAt(i);
                        }
                        break;
                    case "正答採点":
                        if (rows[i]["正答"].ToStringOrEmpty().Length == 0 && rows[i]["配点"].ToStringOrEmpty().Length == 0 && rows[i]["備考"].ToStringOrEmpty().Length == 0)
                        {
                            rows.RemoveAt(i);
                        }
                        break;
                }
            }
            return rows.ToArray();
        }

        /// <summary>
        /// Adds the ID row, which takes 6 columns and is labelled ID.
        /// </summary>
        internal void CreateIdRow()
        {
            DataRow row = _dataTable.NewRow();
            row["採点区分"] = "ID";
            row["列数"] = 6;
            row["備考"] = "ID";
            _dataTable.Rows.Add(row);
        }

        internal void RemoveForm(string formCode)
        {
            var rows = from DataRow row in _dataTable.AsEnumerable()
                       where row["用紙コード"].ToString() == formCode
                       select row;
            RemoveDataRows(rows.ToArray());
        }

        /// <summary>
        /// Numbers the items 1, 2, 3 and gives each a start column by adding up the widths before
        /// it. For example, widths 6, blank and 4 give start columns 1, 7 and 7. A width that is
        /// not numeric makes int.Parse throw partway through.
        /// </summary>
        internal void SaveData(string formCode, DataRow[] rows)
        {
            int no = 1;
            int pos = 1;
            foreach (var row in rows)
            {
                row["用紙コード"] = formCode;
                row["項目No"] = no++;
                row["開始列"] = pos;
                // A row kept with no 列数 takes no columns.
                if (row["列数"].ToStringOrEmpty().Length == 0)
                {
                    row["列数"] = 0;
                }
                pos += int.Parse(row["列数"].ToString());
            }
            // Clearing first drops rows of other form codes too, so afterwards the table holds
            // only the rows passed in.
            _dataTable.Rows.Clear();
            LoadDataRows(rows);
        }
    }

    /// <summary>
    /// List of forms with code, name and file name, kept in form.xml.
    /// </summary>
    internal class MstForm : TableBase
    {
        private static readonly string tableName = "用紙マスタ";
        private static readonly string[][] columnSpecs = new[] {
            new[] { "用紙コード", "用紙名", "ファイル名" },
            new[] { "String", "String", "String" }
        };

        internal MstForm() : base()
        {
            _dataset.DataSetName = tableName;
            _dataTable.TableName = tableName;
        }

        internal void LoadFile()
        {
            LoadFile(Program.s_basePath + Program.s_masterDir + @"\form.xml");
        }
        internal void SaveFile()
        {
            SaveFile(Program.s_basePath + Program.s_masterDir + @"\form.xml");
        }

        internal override void Create()
        {
            Create(tableName, columnSpecs);
        }
        protected override void VersionUp(string curVersion)
        {
            SetVersion();
            SaveFile();
        }

        /// <summary>
        /// Returns a copy for a combo box; without a valid license only the first form row is kept,
        /// so 4 rows become 1, while the table itself is left untouched.
        /// </summary>
        internal DataTable ComboBoxDataTable()
        {
            DataTable dt = _dataTable.Copy();
            if (!Program.s_license.ValidLicense)
            {
                for (int i = dt.Rows.Count - 1; i >= 1; i--)
                {
                    dt.Rows.RemoveAt(i);
                }
            }
            return dt.Copy();
        }

        /// <summary>
        /// Returns the first row with formCode, or a new row that is not added to the table, so
        /// callers always get a row, with DBNull fields when no form matches.
        /// </summary>
        internal DataRow GetFormRow(string formCode)
        {
            var rows = (from DataRow r in Table.AsEnumerable()
                        where (r["用紙コード"].ToString() == formCode)
                        select r).ToArray();

            if (rows.Length > 0)
            {
                return rows[0];
            }
            else
            {
                return Table.NewRow();
            }
        }
    }

    /// <summary>
    /// Output layout of one form, kept in result-&lt;code&gt;.xml: an order number, the score item
    /// number, an aggregation value (集計) and two display texts.
    /// </summary>
    internal class MstResult : TableBase
    {
        private string _formCode;
        private static readonly string tableName = "出力マスタ";
        private static readonly string[][] columnSpecs = new[] {
            new[] { "用紙コード", "順序", "採点No", "集計", "表示1", "表示2" },
            new[] { "String", "Int32", "Int32", "String", "String", "String" }
        };

        internal MstResult() : base()
        {
            _dataset.DataSetName = tableName;
            _dataTable.TableName = tableName;
        }

        internal void LoadFile(string formCode)
        {
            _formCode = formCode;
            base.LoadFile(Program.s_basePath + Program.s_masterDir + @"\result-" + formCode + ".xml");
        }
        internal void SaveFile(string formCode)
        {
            base.SaveFile(Program.s_basePath + Program.s_masterDir + @"\result-" + formCode + ".xml");
        }

        internal override void Create()
        {
            Create(tableName, columnSpecs);
        }
        protected override void VersionUp(string curVersion)
        {
            SetVersion();
            SaveFile(_formCode);
        }

        internal DataRow[] SelectForm(string formCode)
        {
            return (from DataRow row in Table.AsEnumerable()
                    where (row["用紙コード"].ToString() == formCode)
                    select row).ToArray();

        }

        /// <summary>
        /// Adds a row that points at score item 1.
        /// </summary>
        internal void CreateIdRow()
        {
            DataRow row = Table.NewRow();
            row["採点No"] = 1;
            Table.Rows.Add(row);
        }

        /// <summary>
        /// Keeps only rows that name a score item or an aggregation; rows with neither are dropped
        /// as empty.
        /// </summary>
        internal DataRow[] CreateSaveRows(string sort = "")
        {
            var selectRows = from DataRow row in base.CreateSaveRows(sort).AsEnumerable()
                             where row["採点No"].ToStringOrEmpty().Length > 0 || row["集計"].ToStringOrEmpty().Length > 0
                             select row;
            return selectRows.ToArray();
        }

        internal void RemoveForm(string formCode)
        {
            var rows = from DataRow row in _dataTable.AsEnumerable()
                       where row["用紙コード"].ToString() == formCode
                       select row;
            RemoveDataRows(rows.ToArray());
        }

        /// <summary>
        /// Numbers 順序 from 1 in the order of rows and replaces the whole table with them.
        /// </summary>
        internal void SaveData(string formCode, DataRow[] rows)
        {
            int no = 1;
            foreach (var row in rows)
            {
                row["用紙コード"] = formCode;
                row["順序"] = no++;
            }
            _dataTable.Rows.Clear();
            LoadDataRows(rows);
        }

        /// <summary>
        /// Rebuilds the table from the score master of formCode. Each score row gives one row with
        /// its item number, and its note is split into two display texts. A final total row is
        /// appended, and any rows the table held before are discarded.
        /// </summary>
        internal void CreateFromScore(string formCode)
        {
            MstScore score = new MstScore();
            score.LoadFile(formCode);
            _dataTable.Rows.Clear();
            foreach (DataRow sRow in score.Table.Rows)
            {
                var rRow = _dataTable.NewRow();
                rRow["採点No"] = sRow["項目No"];
                string s = sRow["備考"].ToStringOrEmpty();
                if (s.Length > 0)
                {
                    // A note that starts with whitespace goes wholly into 表示2, e.g. " Part A"
                    // gives 表示2 "Part A".
                    if (char.IsWhiteSpace(s, 0))
                    {
                        rRow["表示2"] = s.TrimStart();
                    }
                    else
                    {
                        // Otherwise the note is split at the first half-width or full-width space,
                        // e.g. "Q1 Reading" gives 表示1 "Q1" and 表示2 "Reading"; with no space the
                        // whole note goes to 表示1.
                        int pos = s.IndexOfAny(new[] { ' ', '　' });
                        if (pos < 0)
                        {
                            rRow["表示1"] = s;
                        }
                        else
                        {
                            rRow["表示1"] = s.Left(pos);
                            rRow["表示2"] = s.Substring(pos).TrimStart();
                        }
                    }
                }
                _dataTable.Rows.Add(rRow);
            }
            var row = _dataTable.NewRow();
            // The total row's 集計 is built from the score row count, e.g. 12 score rows give
            // "2-12".
            row["集計"] = "2-" + score.Table.Rows.Count;
            row["表示1"] = "総合計";
            _dataTable.Rows.Add(row);
        }
    }

    /// <summary>
    /// Sets of working directories, one row per base directory, kept in directory.xml under the
    /// settings path.
    /// </summary>
    internal class MstDirectory : TableBase
    {
        private static readonly string tableName = "ディレクトリ情報マスタ";
        private static readonly string[][] columnSpecs = new[] {
            new[] { "Base", "Master", "CSV", "Result" },
            new[] { "String", "String", "String", "String" }
        };

        internal MstDirectory() : base()
        {
            _dataset.DataSetName = tableName;
            _dataTable.TableName = tableName;
        }

        internal void LoadFile()
        {
            LoadFile(Program.s_settingsPath + @"\directory.xml");
            // The dataset name is set again after loading, so it stays tableName whatever the load
            // left there.
            _dataset.DataSetName = tableName;
        }
        internal void SaveFile()
        {
            SaveFile(Program.s_settingsPath + @"\directory.xml");
        }

        internal override void Create()
        {
            Create(tableName, columnSpecs);
        }
        protected override void VersionUp(string curVersion)
        {
            SetVersion();
            SaveFile();
        }

        /// <summary>
        /// Without a valid license every saved set is discarded. Whenever the table is then empty,
        /// one default set is added and saved, with Base under the user's Documents folder and the
        /// others as sub-folder names with a leading backslash, so they can be appended to a base
        /// path.
        /// </summary>
        internal void ResetData()
        {
            if (!Program.s_license.ValidLicense)
            {
                _dataTable.Clear();
            }
            if (_dataTable.Rows.Count == 0)
            {
                DataRow row = _dataTable.NewRow();
                row["Base"] = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\" + Program.s_defaultUserDir;
                row["Master"] = @"\" + Program.s_defaultMasterDir;
                row["CSV"] = @"\" + Program.s_defaultCSVDir;
                row["Result"] = @"\" + Program.s_defaultResultDir;
                SaveData(row);
                SaveFile();
            }
        }

        /// <summary>
        /// Returns every Base value in table order, cut to the first one without a valid license.
        /// </summary>
        internal List<string> GetBaseDirList()
        {
            var dirList = (from DataRow row in _dataTable.AsEnumerable()
                           select row["Base"].ToString()).ToList();

            if (!Program.s_license.ValidLicense)
            {
                for (int i = dirList.Count - 1; i >= 1; i--)
                {
                    dirList.RemoveAt(i);
                }
            }
            return dirList;
        }

        /// <summary>
        /// Stores row after removing any rows with the same Base, so each Base appears once; it
        /// returns true when the Base was new and false when an existing one was replaced.
        /// </summary>
        internal bool SaveData(DataRow row)
        {
            var rows = SelectDirectory(row["Base"].ToString());
            var ret = rows.Length == 0;
            if (!ret)
            {
                RemoveDataRows(rows);
            }
            LoadDataRow(row);

            return ret;
        }

        internal DataRow[] SelectDirectory(string baseDir)
        {
            // Quotes in baseDir are doubled for the DataTable filter, e.g. a'b becomes 'a''b'; a
            // null baseDir gives the filter Base = ''.
            return _dataTable.Select("Base = '" + baseDir?.Replace("'", "''") + "'");
        }

        /// <summary>
        /// Returns false when no row has baseDir, and true after the matching rows are removed.
        /// </summary>
        internal bool RemoveData(string baseDir)
        {
            var rows = SelectDirectory(baseDir);
            if (rows.Length == 0)
            {
                return false;
            }
            RemoveDataRows(rows);
            return true;
        }
    }
}
