/*
 * Application settings kept as name/value rows (項目名, 項目内容) in settings.xml under the settings
 * path, read and written through TableBase. Each item is looked up by name, and setting an item
 * replaces every row with that name by a single new row. For a 22.01 file, VersionUp moves the
 * three directory items into a MstDirectory record; the version is then stamped and the file
 * rewritten.
 */
using System;
using System.Data;
using System.Linq;

namespace BelbeLio.ScoringForMRead
{
    internal class MstSettings : TableBase
    {
        private static readonly string tableName = "設定マスタ";
        private static readonly string[][] columnSpecs =
{
            new string[] { "項目名", "項目内容" },
            new string[] { "String", "String" }
        };


        internal string MstDirectory
        {
            get
            {
                string path = GetItemValue("マスタ保存ディレクトリ");
                // An unset item reads as "", which Directory.Exists rejects, so a missing or stale
                // path falls back to the default master path.
                if (!System.IO.Directory.Exists(path))
                {
                    path = Program.s_defaultMasterPath;
                }
                return path;
            }

            set
            {
                SetItemValue("マスタ保存ディレクトリ", value);
            }
        }

        internal string LicenseKey
        {
            get { return GetItemValue("ライセンスキー"); }
        }

        internal MstSettings()
        {
            _dataset.DataSetName = tableName;
            _dataTable.TableName = tableName;
        }

        internal void LoadFile()
        {
            LoadFile(Program.s_settingsPath + "\\settings.xml");
            // Loading replaces the DataSet with the deserialized one, so its name has to be set
            // again.
            _dataset.DataSetName = tableName;
        }

        internal void SaveFile()
        {
            SaveFile(Program.s_settingsPath + "\\settings.xml");
        }

        internal override void Create()
        {
            Create(tableName, columnSpecs);
        }

        protected override void VersionUp(string curVersion)
        {
            // 不正なバージョンの時は強制アップデートを行う
            // Architecture22.01 → Architecture22.02
            if (curVersion == "22.01")
            {
                // マスタ共通ディレクトリクラスのインスタンスを生成
                MstDirectory msp = new MstDirectory();
                msp.Create();
                DataRow row = msp.TableRef.NewRow();

                // マスタベースディレクトリ
                string masterDir = GetItemValue("マスタ保存ディレクトリ");
                try
                {
                    // The base is the master folder's parent, e.g. C:\Data\Master gives C:\Data;
                    // an empty path, or a root whose parent is null, throws here and the raw
                    // setting is kept.
                    masterDir = System.IO.Directory.GetParent(GetItemValue("マスタ保存ディレクトリ")).FullName;
                }
                catch
                {
                    // 処理なし
                }

                if (masterDir.Length > 0)
                {
                    row["Base"] = masterDir;
                    // Replace strips the base, leaving a relative part such as \Master; an item
                    // that is not under the base keeps its full path.
                    row["Master"] = GetItemValue("マスタ保存ディレクトリ").Replace(masterDir, "");
                    row["CSV"] = GetItemValue("読取値CSVディレクトリ").Replace(masterDir, "");
                    row["Result"] = GetItemValue("採点結果出力ディレクトリ").Replace(masterDir, "");

                    msp.SaveData(row);
                }

                msp.SaveFile();

                RemoveData("マスタ保存ディレクトリ");
                RemoveData("読取値CSVディレクトリ");
                RemoveData("採点結果出力ディレクトリ");
            }

            // Any stored version that differs reaches this point, so the file is restamped and
            // saved even when no items were moved.
            SetVersion();
            SaveFile();
        }

        internal string GetItemValue(string itemName)
        {
            DataRow[] resultRows = SelectItem(itemName);
            if (resultRows.Length == 0)
            {
                return "";
            }
            else
            {
                // When several rows share a name, the first one in table order wins.
                return resultRows[0]["項目内容"].ToString();
            }
        }

        internal void SetItemValue(string itemName, string value)
        {
            DataRow[] loadRows = new DataRow[] { _dataTable.NewRow() };

            loadRows[0]["項目名"] = itemName;
            loadRows[0]["項目内容"] = value;

            SaveData(itemName, loadRows);
        }

        internal DataRow[] SelectItem(string itemName)
        {
            return _dataTable.AsEnumerable().Where(row => row["項目名"].ToString() == itemName).ToArray();
        }

        internal void SaveData(string itemName, DataRow[] rows)
        {
            RemoveData(itemName);
            LoadDataRows(rows);
        }

        internal void RemoveData(string itemName)
        {
            RemoveDataRows(_dataTable.AsEnumerable().Where(row => row["項目名"].ToString() == itemName).ToArray());
        }
    }
}
