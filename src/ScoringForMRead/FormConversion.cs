/*
 * Finds the old-format settings.dat and master.dat, lists those that exist, and on 変換 copies their
 * rows into the current master objects, saves them and renames each old file to .bak. A file is
 * renamed only after its rows are saved; one that ReadDataFile cannot read stays where it is. The
 * master step points Program.s_basePath and Program.s_masterDir at the default master folder
 * before any master object is created, and leaves them set after the form closes. The form can
 * close only through its two buttons.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using BelbeLio.Extend;

namespace BelbeLio.ScoringForMRead
{
    /// <summary>
    /// 以前の形式のファイルの変換画面
    /// Each .dat is read as a DataSet written by XmlSerializer(typeof(DataSet)) in UTF-8, as
    /// TableBase writes its files, with tables that carry the current tables' names and columns:
    /// settings.dat the table 設定マスタ; master.dat the tables 用紙マスタ, 採点マスタ and 出力マスタ,
    /// the last two holding the rows of every sheet told apart by 用紙コード.
    /// </summary>
    internal partial class FormConversion : FormEx
    {
        /// <summary>
        /// Built once in the constructor and shared by the Load handler, the convert handler and
        /// the backup step, so all three act on the same two paths.
        /// </summary>
        String _settingsFile;
        String _masterFile;

        public FormConversion()
        {
            InitializeComponent();
            _settingsFile = Program.s_settingsPath + "\\settings.dat";
            _masterFile = Program.s_defaultMasterPath + "\\master.dat";
        }

        private void FormConversion_Load(object sender, EventArgs e)
        {
            DisableCloseMenu();
            // Settings come first, then master. A missing file is not listed, so the list can be
            // empty while the form still opens.
            foreach (String file in new[] { _settingsFile, _masterFile })
            {
                if (File.Exists(file))
                {
                    LstFiles.Items.Add(file);
                }
            }
        }

        /// <summary>
        /// 変換ボタンをクリック
        /// </summary>
        private void BtnConvert_Click(object sender, EventArgs e)
        {
            DataSet dataSet;

            // 設定マスタ
            if (File.Exists(_settingsFile) && (dataSet = ReadDataFile(_settingsFile, "設定マスタ")) != null)
            {
                MstSettings mstSettings = new MstSettings();
                // The current settings are loaded first, so each old row only overwrites the item
                // named in its 項目名 on top of what was loaded.
                mstSettings.LoadFile();
                foreach (DataRow row in dataSet.Tables["設定マスタ"].Rows)
                {
                    mstSettings.SetItemValue(row["項目名"].ToString(), row["項目内容"].ToString());
                }
                mstSettings.SaveFile();
                // The rename happens after SaveFile returns. If saving throws, the old file stays
                // for another try.
                BackupDataFile(_settingsFile);
            }

            // 用紙・採点・出力マスタは既定のマスタフォルダへ
            if (File.Exists(_masterFile) && (dataSet = ReadDataFile(_masterFile, "用紙マスタ", "採点マスタ", "出力マスタ")) != null)
            {
                Program.s_basePath = Program.s_defaultMasterPath;
                Program.s_masterDir = "\\" + Program.s_defaultMasterDir;

                MstForm mstForm = new MstForm();
                mstForm.Create();
                // Select() with no filter returns every row of the table.
                mstForm.LoadDataRows(dataSet.Tables["用紙マスタ"].Select());
                mstForm.SaveFile();

                MstScore allScore = new MstScore();
                allScore.Create();
                allScore.LoadDataRows(dataSet.Tables["採点マスタ"].Select());
                MstResult allResult = new MstResult();
                allResult.Create();
                allResult.LoadDataRows(dataSet.Tables["出力マスタ"].Select());

                // Splits the combined tables by sheet. For each sheet code, the rows SelectForm
                // returns are saved in that code's own file. A sheet with no score or result rows
                // gets no file of that kind.
                foreach (DataRow formRow in mstForm.TableRef.Rows)
                {
                    String formCode = formRow["用紙コード"].ToString();
                    DataRow[] rows = allScore.SelectForm(formCode);
                    if (rows.Length > 0)
                    {
                        // A new instance for each sheet keeps one sheet's rows from ending up in
                        // another sheet's file.
                        MstScore mstScore = new MstScore();
                        mstScore.Create();
                        mstScore.SaveData(formCode, rows);
                        mstScore.SaveFile(formCode);
                    }
                    rows = allResult.SelectForm(formCode);
                    if (rows.Length > 0)
                    {
                        MstResult mstResult = new MstResult();
                        mstResult.Create();
                        mstResult.SaveData(formCode, rows);
                        mstResult.SaveFile(formCode);
                    }
                }
                BackupDataFile(_masterFile);
            }

            // Load disabled closing, so OnFormClosing would cancel Close unless EnableClose is set
            // first.
            EnableClose = true;
            Close();
        }

        /// <summary>
        /// キャンセルボタンをクリック
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            EnableClose = true;
            Close();
        }

        /// <summary>
        /// 以前の形式のファイルを読み込む、読めないかテーブルがない場合はnull
        /// </summary>
        private DataSet ReadDataFile(String filePath, params String[] tableNames)
        {
            // A missing table is thrown as InvalidDataException so it is handled like an
            // unreadable file. For example, a master.dat without 出力マスタ shows the message, returns
            // null and is left unconverted.
            try
            {
                System.Xml.Serialization.XmlSerializer serializer =
                    new System.Xml.Serialization.XmlSerializer(typeof(DataSet));
                using (StreamReader reader = new StreamReader(filePath, new System.Text.UTF8Encoding(false)))
                {
                    DataSet dataSet = (DataSet)serializer.Deserialize(reader);
                    foreach (String tableName in tableNames)
                    {
                        if (!dataSet.Tables.Contains(tableName))
                        {
                            throw new InvalidDataException(tableName);
                        }
                    }
                    return dataSet;
                }
            }
            catch (Exception)
            {
                MessageBox.Show(filePath + Environment.NewLine + Environment.NewLine + "を読み込めません。変換せずに残します。",
                    Program.s_appTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// 変換済みのファイルを.dat.bakに名前変更
        /// </summary>
        private void BackupDataFile(String filePath)
        {
            // File.Move throws if the target exists, so an earlier .bak is deleted first. Only the
            // latest backup of each file is kept.
            if (File.Exists(filePath + ".bak"))
            {
                File.Delete(filePath + ".bak");
            }
            File.Move(filePath, filePath + ".bak");
        }
    }
}
