/*
 * Runs the main window: the user picks a working base folder, chooses an answer sheet that has
 * both a scoring master and an output master, opens the master and settings dialogs, and starts
 * scoring. Choosing a base folder makes SetDirectory write its master, CSV and result folder names
 * into Program's static fields. CreateCodeList then reads the score-*.xml and result-*.xml files
 * in that master folder into _codeList, which RequeryCbxForm filters to build the sheet list. Each
 * dialog is modal, and the lists and button states are rebuilt after it closes. Both combo boxes
 * remember the value they had on Enter and act on Leave, and their change handlers move focus away
 * so that Leave runs.
 */
using BelbeLio.Extensions;
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace BelbeLio.ScoringForMRead
{
    internal partial class FormMain : Extend.FormEx
    {
        /// <summary>
        /// Base folder that was selected when CbxBasePath got focus or when SetDirectory last ran;
        /// Leave compares against it so an unchanged folder is not reloaded.
        /// </summary>
        String _curBasePath;
        /// <summary>
        /// Two code lists built by CreateCodeList: index 0 from score-*.xml files and index 1 from
        /// result-*.xml files. RequeryCbxForm later trims index 0 down to the sheets it offers.
        /// </summary>
        List<List<String>> _codeList;
        /// <summary>
        /// Sheet code passed to Scoring.Execute. It is set on Enter and on Leave of CbxForm, so it
        /// follows the last selection that focus moved away from.
        /// </summary>
        String _curFormCode;

        //-------------------------
        // コンストラクター
        //-------------------------
        public FormMain()
        {
            InitializeComponent();
            // Mono raises no TextChanged when the selection of a drop-down list changes.
            CbxForm.SelectedIndexChanged += CbxForm_TextChanged;
            // Creates both slots up front so CreateCodeList can index 0 and 1 before any file has
            // been read.
            _codeList = new List<List<string>>();
            for (int i = 0; i < 2; i++)
            {
                _codeList.Add(new List<string>());
            }

        }

        /// <summary>
        /// 画面オープン時の処理
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            List<String> versionNumberList = Assembly.GetExecutingAssembly().GetName().Version.ToStringOrEmpty("").Split('.').ToList();
            versionNumberList.RemoveAt(versionNumberList.Count - 1);
            // StrConv Wide turns "1.2.3" into full-width digits and dots, and Replace puts the
            // ASCII dots back, so the title ends in "Ver.１.２.３".
            this.Text = Program.s_appTitle + " - Ver." + Strings.StrConv(String.Join(".", versionNumberList), VbStrConv.Wide, 0).Replace("．", ".");

            // Starts from the trial label. A license-free state takes precedence over a valid
            // license, and a valid license alone clears the label.
            LblLicense.Text = "お試し";
            if (Program.s_license.LicenseFree)
            {
                LblLicense.Text = "ライセンスフリー";
            }
            else if (Program.s_license.ValidLicense)
            {
                LblLicense.Text = "";
            }

            LblOrg.Text = Program.s_license.LicenseOrg;

            // The base folder is set first because SetDirectory fills the Program paths that
            // SetMstBtnEnabled and RequeryCbxForm read.
            RequeryCbxBasePath();
            SetMstBtnEnabled();
            RequeryCbxForm();
        }

        /// <summary>
        /// 環境設定更新ボタンをクリック
        /// </summary>
        private void BtnSettings_Click(object sender, EventArgs e)
        {
            using (FormSettings form = new FormSettings())
            {
                form.ShowDialog();
            }
            // Refreshes the working folders before the sheet list and the master buttons, so they
            // are built from the folders the settings dialog left.
            RequeryCbxBasePath();
            RequeryCbxForm();
            SetMstBtnEnabled();
            // After the settings dialog the label shows either the trial text or nothing,
            // depending only on ValidLicense.
            LblLicense.Text = (Program.s_license.ValidLicense ? "" : "お試し");
        }

        /// <summary>
        /// ドロップダウンリスト更新：業務パス
        /// </summary>
        private void RequeryCbxBasePath()
        {
            List<String> list = Program.s_mstDirectory.GetBaseDirList();
            CbxBasePath.Items.Clear();
            for (int i = 0; i < list.Count; i++)
            {
                CbxBasePath.Items.Add(list[i]);
            }
            // With exactly one base folder the first entry is chosen; otherwise the second entry
            // becomes the default. Setting SelectedIndex raises TextChanged, which moves focus to
            // BtnSheetMaster.
            CbxBasePath.SelectedIndex = (list.Count == 1) ? 0 : 1;
            // Called directly because the combo box may not hold focus at this point, so its Leave
            // handler would not run.
            SetDirectory(CbxBasePath.SelectedItem.ToStringOrEmpty());
        }

        /// <summary>
        /// 業務パス選択にフォーカス：データを保存
        /// </summary>
        private void CbxBasePath_Enter(object sender, EventArgs e) => _curBasePath = CbxBasePath.SelectedItem.ToStringOrEmpty();

        /// <summary>
        /// 業務パス変更中：ダミーでEnterイベントを発砲
        /// </summary>
        private void CbxBasePath_TextChanged(object sender, EventArgs e) => BtnSheetMaster.Focus();

        /// <summary>
        /// 業務パス選択からフォーカス：値が変わったら、変数に入力
        /// </summary>
        private void CbxBasePath_Leave(object sender, EventArgs e)
        {
            // Compares with the path stored on Enter or by the last SetDirectory; if it matches,
            // the current folders stay in place.
            String selectedPath = CbxBasePath.SelectedItem.ToStringOrEmpty();
            if (_curBasePath == selectedPath)
            {
                return;
            }

            SetDirectory(selectedPath);
            BtnSheetMaster.Focus();
        }

        /// <summary>
        /// 業務パスに対応するフォルダを変数に設定
        /// </summary>
        private void SetDirectory(String basePath)
        {
            // Only drNodes[0] is read, so basePath is expected to be one of the paths returned by
            // GetBaseDirList.
            DataRow[] drNodes = Program.s_mstDirectory.SelectDirectory(basePath);
            Program.s_basePath = basePath;
            // These folder names are later joined to s_basePath by plain string concatenation, as
            // CreateCodeList does.
            Program.s_masterDir = drNodes[0]["Master"].ToString();
            Program.s_csvDir = drNodes[0]["CSV"].ToString();
            Program.s_resultDir = drNodes[0]["Result"].ToString();
            // Keeps the Leave comparison in step with the folder that was actually loaded.
            _curBasePath = basePath;
        }

        /// <summary>
        /// 用紙マスタ設定ボタンをクリック
        /// </summary>
        private void BtnSheetMaster_Click(object sender, EventArgs e)
        {
            using (FormForm form = new FormForm())
            {
                form.ShowDialog();
            }
            // Rebuilds the sheet list and the master button states from the files as the dialog
            // left them.
            RequeryCbxForm();
            SetMstBtnEnabled();
        }

        /// <summary>
        /// 採点マスタ設定ボタンをクリック
        /// </summary>
        private void BtnScoringMaster_Click(object sender, EventArgs e)
        {
            using (FormScore form = new FormScore())
            {
                form.ShowDialog();
            }
            RequeryCbxForm();
            SetMstBtnEnabled();
        }

        /// <summary>
        /// 出力マスタ設定ボタンをクリック
        /// </summary>
        private void BtnResultMaster_Click(object sender, EventArgs e)
        {
            using (FormResult form = new FormResult())
            {
                form.ShowDialog();
            }
            RequeryCbxForm();
        }

        /// <summary>
        /// 用紙選択にフォーカス：データを保存
        /// </summary>
        private void CbxForm_Enter(object sender, EventArgs e) => _curFormCode = CbxForm.SelectedValue.ToStringOrEmpty();

        /// <summary>
        /// 用紙変更中：採点ボタンを活性化
        /// </summary>
        private void CbxForm_TextChanged(object sender, EventArgs e)
        {
            // Picking a sheet enables scoring. Moving focus to BtnScoring makes CbxForm lose
            // focus, so CbxForm_Leave stores the new code before the button can be clicked.
            BtnScoring.Enabled = true;
            BtnScoring.Focus();
        }

        /// <summary>
        /// 用紙選択からフォーカス：値が変わったら、変数に入力
        /// </summary>
        private void CbxForm_Leave(object sender, EventArgs e)
        {
            // SelectedValue reads the 用紙コード column of the bound table, which RequeryCbxForm sets
            // as ValueMember.
            String selectedForm = CbxForm.SelectedValue.ToStringOrEmpty();
            if (_curFormCode == selectedForm)
            {
                return;
            }
            BtnScoring.Enabled = true;
            BtnScoring.Focus();
            _curFormCode = selectedForm;
        }

        /// <summary>
        /// 採点を実行ボタンをクリック
        /// </summary>
        private void BtnScoring_Click(object sender, EventArgs e)
        {
            // Scoring runs on _curFormCode, the code the combo box handlers stored, not on a fresh
            // read of the combo box.
            Scoring scoring = new Scoring();
            scoring.Execute(_curFormCode);
        }

        /// <summary>
        /// マスタ登録ボタンの活性を設定
        /// </summary>
        private void SetMstBtnEnabled()
        {
            // The scoring master button needs at least one sheet row in MstForm, and the output
            // master button needs at least one score-*.xml file.
            MstForm form = new MstForm();
            form.LoadFile();
            // Rebuilds _codeList without filtering, so index 0 here counts every scoring master,
            // not only those that also have an output master.
            CreateCodeList();
            BtnScoringMaster.Enabled = (form.TableRef.Rows.Count > 0);
            BtnResultMaster.Enabled = (_codeList[0].Count > 0);
        }

        /// <summary>
        /// 採点マスタ・出力マスタのコードリスト作成
        /// </summary>
        private void CreateCodeList()
        {
            // The master folder path is the base path and the master folder name joined with no
            // separator added.
            String sDir = Program.s_basePath + Program.s_masterDir;
            // If the master folder is missing, the lists are empty.
            if (!Directory.Exists(sDir))
            {
                _codeList.ForEach(list => list.Clear());
                return;
            }
            String[] master = { "score", "result" };

            for (int i = 0; i < 2; i++)
            {
                _codeList[i].Clear();
                // For each prefix, the file-name stem is passed to Mid starting at the prefix
                // length plus one. The code that results is later matched against the 用紙コード
                // column.
                _codeList[i] = Directory.EnumerateFiles(sDir, master[i] + "-*.xml").Select(Path.GetFileName).Select(Path.GetFileNameWithoutExtension).Select(f => f.Mid(master[i].Length + 1)).ToList();
            }
        }

        /// <summary>
        /// ドロップダウンリスト更新：用紙
        /// </summary>
        private void RequeryCbxForm()
        {
            // Clears the binding first, so the list ends up empty when no sheet qualifies below.
            CbxForm.DataSource = null;

            CreateCodeList();

            // 採点マスタ・出力マスタの両方にあるコードのみ残す
            for (int i = _codeList[0].Count - 1; i >= 0; i--)
            {
                // Walks backwards so RemoveAt does not shift entries that have not been checked
                // yet. For example, score {A,B,C} and result {B} leave {B}.
                if (!_codeList[1].Contains(_codeList[0][i]))
                {
                    _codeList[0].RemoveAt(i);
                }
            }

            // Without a valid license only the first remaining code, in file enumeration order, is
            // kept.
            if (!Program.s_license.ValidLicense)
            {
                // 有効なライセンスがない場合、先頭の1件のみ
                for (int i = _codeList[0].Count - 1; i >= 1; i--)
                {
                    _codeList[0].RemoveAt(i);
                }
            }

            MstForm form = new MstForm();
            form.LoadFile();

            // Keeps the sheet rows whose 用紙コード is in the filtered list; the visible text comes
            // from 用紙名.
            DataRow[] drCodes = form.Table.AsEnumerable().Where(row => _codeList[0].Contains(row["用紙コード"].ToString())).ToArray();

            // CopyToDataTable throws on an empty sequence, which is why the length is checked
            // first.
            if (drCodes.Length > 0)
            {
                CbxForm.DataSource = drCodes.CopyToDataTable();
                // The designer turns Sorted on; it is switched off for the bound list, so the
                // items follow the row order of form.Table.
                CbxForm.Sorted = false;
                CbxForm.DisplayMember = "用紙名";
                CbxForm.ValueMember = "用紙コード";
            }

            // Clearing the selection raises SelectedIndexChanged, which runs CbxForm_TextChanged
            // and enables BtnScoring. Disabling the button on the next line therefore has to come
            // after this line.
            CbxForm.SelectedIndex = -1;
            BtnScoring.Enabled = false;
        }

        /// <summary>
        /// 取扱説明書を開く
        /// </summary>
        private void BtnManual_Click(object sender, EventArgs e)
        {
            // Looks first for the copy AssetsFileCopy places in the Documents folder, then falls
            // back to the executable's folder.
            String manualPath = Program.s_defaultMasterPath + "\\" + Program.s_userManual;
            if (!File.Exists(manualPath))
            {
                manualPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\" + Program.s_userManual;
            }

            if (!File.Exists(manualPath))
            {
                MessageBox.Show("取扱説明書が削除されています。" + Environment.NewLine + Environment.NewLine + "再インストールしてください。", Program.s_appTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Mono's Process.Start opens no document (it never runs xdg-open): the file is handed
            // to xdg-open itself, with "/", which MONO_IOMAP maps only for Mono's own file calls.
            if (Type.GetType("Mono.Runtime") != null)
            {
                Process.Start("xdg-open", "\"" + manualPath.Replace('\\', '/') + "\"");
                return;
            }
            // On .NET Framework, Process.Start with a file path opens the file in the viewer
            // associated with its type.
            Process.Start(manualPath);
        }

        /// <summary>
        /// 終了ボタンをクリック
        /// </summary>
        private void BtnQuit_Click(object sender, EventArgs e) => Close();

    }
}
