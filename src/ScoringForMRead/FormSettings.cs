/*
 * Edits the working-folder list held in Program.s_mstDirectory and the license key held in
 * Program.s_license. Each change is written to its file as soon as it is made. After every
 * register or delete, RequeryCbxBasePath refills the combo box and selects the first entry, which
 * fills the three subfolder boxes through SelectedIndexChanged. The form closes only through its
 * 閉じる button.
 */
using System;
using System.Data;
using System.Windows.Forms;
using BelbeLio.Extend;
using BelbeLio.Extensions;

namespace BelbeLio.ScoringForMRead
{
    /// <summary>
    /// 環境設定画面：作業フォルダとライセンスキー
    /// </summary>
    internal partial class FormSettings : FormEx
    {
        public FormSettings()
        {
            InitializeComponent();
        }

        private void FormSettings_Load(object sender, EventArgs e)
        {
            // 閉じるボタンからのみ閉じる
            DisableCloseMenu();

            RequeryCbxBasePath();

            // ライセンスキー表示（4-4-4-5桁）
            string licenseKey = Program.s_license.LicenseKey;
            // The offsets skip the hyphen after each 4-character group of a key joined like the
            // one BtnLicense_Click builds: 4+1+4+1+4+1+5 = 20 characters.
            if (licenseKey.Length > 0)
            {
                TxtLicense1.Text = licenseKey.Left(4);
                TxtLicense2.Text = licenseKey.Mid(5, 4);
                TxtLicense3.Text = licenseKey.Mid(10, 4);
                TxtLicense4.Text = licenseKey.Right(5);
            }
        }

        /// <summary>
        /// ドロップダウンリスト更新：作業フォルダ
        /// </summary>
        private void RequeryCbxBasePath()
        {
            // Cleared before refilling so that a refresh after register or delete does not
            // duplicate entries.
            CbxBasePath.Items.Clear();
            foreach (String baseDir in Program.s_mstDirectory.GetBaseDirList())
            {
                CbxBasePath.Items.Add(baseDir);
            }
            // Requires at least one folder in the list, since SelectedIndex 0 on an empty list
            // throws. BtnDelete_Click resets the data when the last row goes to keep this true.
            CbxBasePath.SelectedIndex = 0;
        }

        /// <summary>
        /// 作業フォルダ選択：サブフォルダを表示
        /// </summary>
        private void CbxBasePath_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataRow[] rows = Program.s_mstDirectory.SelectDirectory(CbxBasePath.SelectedItem.ToStringOrEmpty());
            // With no matching row, the text boxes keep their earlier values.
            if (rows.Length > 0)
            {
                TxtMaster.Text = rows[0]["Master"].ToString();
                TxtCSV.Text = rows[0]["CSV"].ToString();
                TxtResult.Text = rows[0]["Result"].ToString();
            }
        }

        /// <summary>
        /// 作業フォルダ登録ボタンをクリック
        /// </summary>
        private void BtnRegist_Click(object sender, EventArgs e)
        {
            // The trailing backslash is trimmed, so "C:\Work\" and "C:\Work" name the same folder.
            String baseDir = CbxBasePath.Text.Trim().TrimEnd('\\');
            if (baseDir.Length == 0)
            {
                MessageBox.Show("作業フォルダを入力してください！", Program.s_appTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // サブフォルダは"\"から始まる
            DataRow row = Program.s_mstDirectory.TableRef.NewRow();
            row["Base"] = baseDir;
            // Each subfolder gets exactly one leading backslash. For example, " \\csv " becomes
            // "\csv", and an empty box becomes "\".
            row["Master"] = "\\" + TxtMaster.Text.Trim().TrimStart('\\');
            row["CSV"] = "\\" + TxtCSV.Text.Trim().TrimStart('\\');
            row["Result"] = "\\" + TxtResult.Text.Trim().TrimStart('\\');
            bool isNew = Program.s_mstDirectory.SaveData(row);
            Program.s_mstDirectory.SaveFile();

            RequeryCbxBasePath();
            MessageBox.Show("作業フォルダを" + (isNew ? "追加" : "変更") + "しました。", Program.s_appTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// 作業フォルダ削除ボタンをクリック
        /// </summary>
        private void BtnDelete_Click(object sender, EventArgs e)
        {
            // When nothing was removed, no save or refresh happens.
            if (!Program.s_mstDirectory.RemoveData(CbxBasePath.Text))
            {
                return;
            }
            Program.s_mstDirectory.SaveFile();

            // 作業フォルダがなくなった場合は既定のフォルダを戻す
            if (Program.s_mstDirectory.TableRef.Rows.Count == 0)
            {
                // The emptied table is saved first, then reset, so the refresh below has an entry
                // to select.
                Program.s_mstDirectory.ResetData();
            }
            RequeryCbxBasePath();
        }

        /// <summary>
        /// ライセンスキー登録ボタンをクリック
        /// </summary>
        private void BtnLicense_Click(object sender, EventArgs e)
        {
            // ChangeMode must be set before ChangeLicenseKey: 登録 when no key is held yet, 変更
            // otherwise. Four empty boxes join to "---".
            Program.s_license.ChangeMode = (Program.s_license.LicenseKey.Length == 0) ? "登録" : "変更";
            ChangeLicenseKey(String.Join("-", TxtLicense1.Text.Trim(), TxtLicense2.Text.Trim(), TxtLicense3.Text.Trim(), TxtLicense4.Text.Trim()));
        }

        /// <summary>
        /// ライセンスキー解除ボタンをクリック
        /// </summary>
        private void BtnRelease_Click(object sender, EventArgs e)
        {
            Program.s_license.ChangeMode = "解除";
            ChangeLicenseKey(Program.s_license.LicenseKey);
        }

        /// <summary>
        /// ライセンスキーを変更して、設定ファイルに保存
        /// </summary>
        private void ChangeLicenseKey(String licenseKey)
        {
            Cursor = Cursors.WaitCursor;
            bool changed = Program.s_license.ChangeLicenseKey(licenseKey);
            Cursor = Cursors.Default;
            // Settings are written only after a successful change. The stored value is read back
            // from Program.s_license.LicenseKey, not taken from the argument, so a release stores
            // whatever key the license object holds afterwards.
            if (!changed)
            {
                return;
            }

            MstSettings mstSettings = new MstSettings();
            mstSettings.LoadFile();
            mstSettings.SetItemValue("ライセンスキー", Program.s_license.LicenseKey);
            mstSettings.SaveFile();
        }

        /// <summary>
        /// 閉じるボタンをクリック
        /// </summary>
        private void BtnClose_Click(object sender, EventArgs e)
        {
            // Closing was disabled in Load, so EnableClose must be set before Close or
            // OnFormClosing cancels it.
            EnableClose = true;
            Close();
        }
    }
}
