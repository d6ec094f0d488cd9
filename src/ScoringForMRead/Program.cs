/*
 * Starts the application as a single instance: a named mutex stops a second copy, then settings,
 * license and master-directory data are prepared before FormMain runs. s_defaultMasterPath,
 * s_license, s_mstDirectory and s_validMarkChars are filled in Main before the main window opens
 * and reads them. s_basePath, s_masterDir, s_csvDir and s_resultDir are filled later by FormMain
 * when a base folder is chosen. AssetsFileCopy seeds the Documents folder with the manual and the
 * default master and CSV files.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace BelbeLio.ScoringForMRead
{
    static internal class Program
    {
        internal static readonly String s_programId = "ScoringForMRead";
        /// <summary>
        /// Appended to the LocalApplicationData folder to form s_settingsPath, and s_programId also
        /// names the mutex.
        /// </summary>
        internal static readonly String s_programDir = "\\BelbeLio\\" + s_programId;
        internal static readonly String s_dataVersion = "24.01";
        internal static readonly String s_appName = "採点forマークシート読取君";
        internal static readonly String s_defaultUserDir = s_appName;
        /// <summary>
        /// Subfolder names under the Documents folder; AssetsFileCopy creates and seeds the master
        /// and CSV folders.
        /// </summary>
        internal static readonly String s_defaultMasterDir = "■採点マスタ";
        internal static readonly String s_defaultCSVDir = "■読取値CSV";
        internal static readonly String s_defaultResultDir = "■採点結果";
        internal static readonly String s_userManual = s_appName + "取扱説明書.pdf";
        internal static readonly String s_encryptKey = "YOUR_32_CHARACTER_ENCRYPTION_KEY";
        internal static readonly String s_encryptIV = "YOUR_IV_16_CHARS";

        internal static String s_appTitle;
        internal static License s_license;
        internal static MstDirectory s_mstDirectory;
        internal static String s_settingsPath;
        internal static String s_defaultMasterPath;
        /// <summary>
        /// Set by FormMain.SetDirectory from the row s_mstDirectory returns for the chosen base
        /// folder.
        /// </summary>
        internal static String s_basePath;
        internal static String s_masterDir;
        internal static String s_csvDir;
        internal static String s_resultDir;
        internal static Char[] s_invalidFileNameChars;
        internal static String s_validMarkChars;

        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Title from the assembly attribute, used for message boxes and as the start of the
            // main window title.
            s_appTitle = Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyTitleAttribute>().Title;

            // Named mutex shared across processes under s_programId. initialOwner is false, so
            // ownership comes only from WaitOne.
            using (Mutex mutex = new Mutex(false, s_programId))
            {
                bool hasHandle = false;
                try
                {
                    try
                    {
                        // A timeout of 0 returns at once, giving false while another instance
                        // holds the mutex.
                        hasHandle = mutex.WaitOne(0, false);
                    }
                    catch (AbandonedMutexException)
                    {
                        // AbandonedMutexException means the earlier holder ended without releasing
                        // it. The wait still grants ownership, so this instance carries on.
                        hasHandle = true;
                    }

                    if (!hasHandle)
                    {
                        MessageBox.Show("多重起動はできません。", s_appTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // Must run before any window is created, including the message boxes and
                    // dialogs below.
                    Application.SetCompatibleTextRenderingDefault(false);

                    // デフォルトのマスターを生成
                    s_defaultMasterPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" + s_defaultUserDir;

                    // 設定情報の保存フォルダがなければ、設定してファイルを保存
                    s_settingsPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + s_programDir;
                    // Creates the settings folder if it is missing, so files can be stored in it.
                    if (!Directory.Exists(s_settingsPath))
                    {
                        Directory.CreateDirectory(s_settingsPath);
                    }

                    MstSettings mstSettings = new MstSettings();
                    mstSettings.Create();

                    String mstDir = mstSettings.MstDirectory;

                    // The conversion dialog is shown when either settings.dat in the settings
                    // folder or master.dat in the master directory exists.
                    if (File.Exists(s_settingsPath + "\\settings.dat") || File.Exists(mstDir + "\\master.dat"))
                    {
                        using (FormConversion form = new FormConversion())
                        {
                            form.ShowDialog();
                        }
                    }

                    // 無効文字を取得
                    s_invalidFileNameChars = Path.GetInvalidFileNameChars();

                    // 採点可能なマーク
                    s_validMarkChars = "-± *?,;";
                    // 0x30–0x39 are '0'–'9', 65–90 'A'–'Z', 97–122 'a'–'z', and 0xFF71–0xFF9D the
                    // 45 half-width kana from ｱ to ﾝ. Together with the 7 leading symbols, that
                    // gives 114 characters.
                    for (int i = 0x30; i <= 0x39; i++)
                    {
                        // 数字（半角）
                        s_validMarkChars += ((char)i).ToString();
                    }
                    for (int i = 65; i <= 90; i++)
                    {
                        // 英語（半角）
                        s_validMarkChars += ((char)i).ToString();
                    }
                    for (int i = 97; i <= 122; i++)
                    {
                        // 英語（半角）
                        s_validMarkChars += ((char)i).ToString();
                    }
                    for (int i = 0xFF71; i <= 0xFF9D; i++)
                    {
                        // 片仮名（半角）
                        s_validMarkChars += ((char)i).ToString();
                    }

                    // 設定ファイルを開く。
                    if (File.Exists(s_settingsPath + "\\settings.xml"))
                    {
                        // Loaded only when settings.xml exists; otherwise the values from Create
                        // stay in effect.
                        mstSettings.LoadFile();
                    }

                    // ライセンスキーチェック
                    s_license = new License();
                    // The key is checked here, so the license flags are set before FormMain_Load
                    // reads them.
                    s_license.CheckLicenseKey(mstSettings.LicenseKey);

                    AssetsFileCopy();

                    // ■■ マスタ情報を記録したXMLを生成 ■■
                    s_mstDirectory = new MstDirectory();
                    s_mstDirectory.Create();

                    // 設定ファイルを開く。
                    if (File.Exists(s_settingsPath + "\\directory.xml"))
                    {
                        s_mstDirectory.LoadFile();
                    }
                    // ResetData runs whether or not directory.xml was loaded.
                    s_mstDirectory.ResetData();

                    Application.Run(new FormMain());
                }
                finally
                {
                    // Only the owning thread may release the mutex, since ReleaseMutex throws for
                    // a non-owner.
                    if (hasHandle)
                    {
                        mutex.ReleaseMutex();
                    }
                    mutex.Close();
                }
            }
        }

        /// <summary>
        /// アプリケーションAssetsファイルをマイドキュメントにコピー
        /// </summary>
        public static void AssetsFileCopy()
        {
            // A ClickOnce network-deployed app reads Assets from StartupPath; otherwise it reads
            // them from the entry assembly's folder.
            String sourcePath = (System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed ? Application.StartupPath : Path.GetDirectoryName(Assembly.GetEntryAssembly().Location)) + "\\Assets";
            String targetPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" + s_defaultUserDir;
            if (!Directory.Exists(targetPath))
            {
                // フォルダがなければ新規作成
                Directory.CreateDirectory(targetPath);
            }

            // 使用説明書のコピー
            String fileName;
            fileName = "\\" + s_userManual;
            // 新しい場合、上書きコピー
            if (File.GetLastWriteTime(sourcePath + fileName) > File.GetLastWriteTime(targetPath + fileName))
            {
                File.Copy(sourcePath + fileName, targetPath + fileName, true);
            }

            // Only the master and CSV folders are seeded; the result folder is not handled here.
            foreach (String subDir in (s_defaultMasterDir + "," + s_defaultCSVDir).Split(','))
            {
                String subDirPath = targetPath + "\\" + subDir;
                // Default files are copied only into a folder created just now; an existing folder
                // is left as it is, even if it is empty.
                if (!Directory.Exists(subDirPath))
                {
                    // フォルダがなければ新規作成
                    Directory.CreateDirectory(subDirPath);

                    // デフォルトのマスターのコピー
                    foreach (String file in Directory.EnumerateFiles(sourcePath + "\\" + subDir))
                    {
                        // Overwrites files of the same name in the new folder.
                        File.Copy(file, targetPath + "\\" + subDir + "\\" + Path.GetFileName(file), true);
                    }
                }
            }
        }

    }
}
