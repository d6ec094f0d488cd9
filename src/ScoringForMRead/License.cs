/*
 * Decides at startup whether the program runs licensed, and handles registering, changing and
 * releasing a license key against a license server over HTTP. A machine ID read from the registry
 * ties both keys and license-free data to this PC. CheckLicenseKey first honours encrypted
 * license-free data in the registry. It then checks internet and server reachability before asking
 * the server for the key's status through IsStatus. ChangeLicenseKey uses ChangeMode to choose the
 * action and calls Activate, Deactivation or the FormActivation dialog, and the outcome is kept in
 * properties that other code reads, as TableClass does through Program.s_license.ValidLicense.
 */
using ClosedXML.Excel;
using Microsoft.Win32;
using BelbeLio.Extensions;
using RestSharp;
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Windows.Forms;

namespace BelbeLio.ScoringForMRead
{
    /// <summary>
    /// One instance holds the outcome of the last check; ValidLicense, LicenseFree and LicenseOrg
    /// have private setters, so only these methods change them.
    /// </summary>
    internal class License
    {
        /// <summary>
        /// Base URL of every server request; IsServerConnect pings and probes the same ServerName
        /// host from application settings.
        /// </summary>
        private static readonly string postUrl = "https://" + Properties.Settings.Default.ServerName;
        private static readonly string secretKey = "YOUR_SECRET_KEY";

        /// <summary>
        /// Filled once by the constructor; it is sent as user_ref on activation and compared with
        /// the server's user_ref and with the registry license data.
        /// </summary>
        private string _machineId;
        /// <summary>
        /// Set by IsStatus from the server's product_ref; it is internal, so other classes in the
        /// assembly can read it.
        /// </summary>
        internal string _orderCode;
        /// <summary>
        /// Cleared at the start of a register or change; if it holds a key after the old key is
        /// released, it replaces LicenseKey.
        /// </summary>
        internal string _newLicenseKey;

        public string LicenseKey { get; set; }
        public bool ValidLicense { get; private set; }
        public bool LicenseFree { get; private set; }
        public string LicenseOrg { get; private set; }
        /// <summary>
        /// Holds the action text that ChangeLicenseKey switches on ('登録' register, '変更' change,
        /// '解除' release) and inserts into its messages, so it must be set before that call.
        /// </summary>
        public string ChangeMode { get; set; }

        /// <summary>
        /// Starts unlicensed; the machine ID is read here once, so every check made by this
        /// instance uses the same value.
        /// </summary>
        public License()
        {
            LicenseKey = "";
            ValidLicense = false;
            LicenseFree = false;
            LicenseOrg = "";
            _machineId = GetMachineId();
        }

        /// <summary>
        /// GUID取得
        /// </summary>
        private string GetMachineId()
        {
            // 対象のレジストリのキー情報
            string registryKey = @"SOFTWARE\Microsoft\SQMClient";
            // The 64-bit registry view is opened explicitly, so the same key is read whether the
            // process itself runs as 32-bit or 64-bit.
            string registryKeyName = "MachineId";

            string machineId;
            try
            {
                // レジストリの取得
                RegistryKey _microsoftKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                RegistryKey _machineIdKey = _microsoftKey.OpenSubKey(registryKey);
                // A missing key makes _machineIdKey null and a missing value makes machineId null;
                // either one raises NullReferenceException, which the catch turns into an empty
                // ID.
                machineId = (string)_machineIdKey.GetValue(registryKeyName);
                _machineIdKey.Close();

                // 値整形
                machineId = machineId.Trim('{', '}').Replace("-", "");

            }
            catch (NullReferenceException)
            {
                machineId = "";
            }
            // Returns the ID with braces and hyphens removed, e.g. "{AB12-CD34}" becomes
            // "AB12CD34", or an empty string when the registry lacks it.
            return machineId;
        }

        /// <summary>
        /// Sets the license state from the stored key, and the order matters: registry license-free
        /// data wins outright; otherwise no internet or an empty key leaves the state unlicensed,
        /// an unreachable server accepts the key as it is, and only a reachable server decides by
        /// status. Pending or moved keys can be revived through the FormActivation dialog after the
        /// user agrees.
        /// </summary>
        public void CheckLicenseKey(string licenseKey)
        {
            // レジストリからライセンスフリー情報取得
            var (encLicenseInfo, org) = GetRegistryLicenseInfo();

            // ライセンスフリーチェック
            if (encLicenseInfo.Length > 0)
            {
                // Only nonempty registry data is decrypted; Left and Mid split the text at the
                // machine ID's length, so the data is accepted only when it begins with this PC's
                // ID, and the remainder picks the format.
                string licenseInfo = encLicenseInfo.Decrypt(Program.s_encryptKey, Program.s_encryptIV);
                // 機器情報認証
                if (licenseInfo.Left(_machineId.Length) == _machineId)
                {
                    switch (licenseInfo.Mid(_machineId.Length))
                    {
                        // Nothing after the ID means license-free with no organisation name.
                        case "":
                            // Ver.3以前
                            LicenseKey = licenseKey;
                            LicenseOrg = "";
                            ValidLicense = true;
                            LicenseFree = true;
                            return;
                        // The "ver3" suffix also needs the separate Organization value, which is
                        // decrypted and then Base64-decoded as UTF-8 into LicenseOrg; without it
                        // control falls through to the error message below.
                        case "ver3":
                            // Ver.4
                            if (org.Length > 0)
                            {
                                LicenseKey = licenseKey;
                                LicenseOrg = Encoding.UTF8.GetString(Convert.FromBase64String(org.Decrypt(Program.s_encryptKey, Program.s_encryptIV)));
                                ValidLicense = true;
                                LicenseFree = true;
                                return;
                            }
                            break;
                    }
                }
                // Reached when the data exists but matches neither format or another machine;
                // after the message, checking continues along the normal key path.
                MessageBox.Show($"ライセンスフリー情報が正しくありません。{Environment.NewLine}ライセンスフリー化は無効になります。{Environment.NewLine}{Environment.NewLine}もう一度フリー化ツールを実行してください。", Program.s_appTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // ライセンスキー認証

            if (!IsInetConnect("ライセンスキー未登録状態で動作します。"))
            {
                // With no internet this returns with ValidLicense left as it was, whatever the
                // key.
                return;
            }

            if (licenseKey.Length == 0)  // 未登録
            {
                return;
            }

            // When the internet works but the license server does not answer, the key is accepted
            // without checking its status.
            if (!IsServerConnect())
            {
                LicenseKey = licenseKey;
                ValidLicense = true;
                return;
            }

            string message = "";
            bool toChange = false;
            // IsStatus also returns 'active' for a non-OK HTTP reply or a reply without a status,
            // so those cases take the active branch too.
            switch (IsStatus(licenseKey))
            {
                case "active":
                    LicenseKey = licenseKey;
                    ValidLicense = true;
                    return;

                case "pending":
                    message = $"ライセンスキーが無効にされています。{Environment.NewLine}{Environment.NewLine}再有効化しますか？";
                    break;

                case "changed":
                    message = $"ライセンスキーが他のパソコンで使用されています。{Environment.NewLine}{Environment.NewLine}このパソコンで使用できるようにしますか？";
                    toChange = true;
                    break;

                // For an error status the key is blanked both in the settings file and in
                // Program.s_license, so later checks find no key and stop at the empty-key test.
                case "error":
                    MstSettings settings = new MstSettings();
                    settings.LoadFile();
                    settings.SetItemValue("ライセンスキー", "");
                    settings.SaveFile();

                    Program.s_license.LicenseKey = "";
                    ValidLicense = false;
                    return;

                // Any status not listed above leaves the program unlicensed.
                default:
                    ValidLicense = false;
                    return;
            }

            // Only 'pending' and 'changed' reach this prompt; toChange is passed to the dialog as
            // IsDeactivation.
            if (MessageBox.Show(message, Program.s_appTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
            {
                ValidLicense = ReActivation(licenseKey, toChange);
            }
            // LicenseKey is updated only on success; when the user answers No, ValidLicense keeps
            // the value it had before this point.
            if (ValidLicense)
            {
                LicenseKey = licenseKey;
            }
        }

        /// <summary>
        /// Runs the action in ChangeMode for licenseKey and returns true only when it succeeded.
        /// When the server is unreachable it returns false yet keeps the program licensed with the
        /// given key, as its message explains.
        /// </summary>
        public bool ChangeLicenseKey(string licenseKey)
        {
            bool Result = false;

            if (!IsInetConnect($"ライセンスキーの{ChangeMode}を中止します。"))
            {
                return Result;
            }

            if (!IsServerConnect())
            {
                MessageBox.Show("メンテナンス等の理由により、ライセンスサーバーと接続できません。"
                    + $"{Environment.NewLine}{Environment.NewLine}"
                    + $"ライセンスキーの{ChangeMode}を中止します。{Environment.NewLine}{Environment.NewLine}"
                    + $"ライセンスサーバーと接続できないため{(ChangeMode == "解除" ? "他のパソコンでもこのライセンスキーが利用できます。" : $"ライセンスキーが{ChangeMode}された状態で動作します。")}"
                    , Program.s_appTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                LicenseKey = licenseKey;
                ValidLicense = true;
                return Result;
            }

            switch (ChangeMode)
            {
                case "登録":
                case "変更":
                    // Cleared so that only a key set during this call can replace LicenseKey
                    // below; the activation dialog receives this object through form.License.
                    _newLicenseKey = "";
                    switch (IsStatus(licenseKey))
                    {
                        case "active":
                        case "changed":
                            // 'changed' is handled like 'active': the key is already registered,
                            // and re-registering goes through the dialog with IsDeactivation set.
                            if (MessageBox.Show($"既に登録されているライセンスです。{Environment.NewLine}{Environment.NewLine}再登録しますか？", Program.s_appTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                            {
                                Result = ReActivation(licenseKey, true);
                                if (Result && ChangeMode == "変更")
                                {
                                    // For a change, the new key is registered first and only then
                                    // is the old LicenseKey released, so a failed registration
                                    // never leaves the PC without its old key.
                                    Deactivation(LicenseKey, "登録されていたライセンスキーは使用時に再登録してください。");
                                    if (_newLicenseKey.Length > 0)
                                    {
                                        LicenseKey = _newLicenseKey;
                                    }
                                }
                            }
                            break;

                        // A pending key has no registered domain; for a change the old key is
                        // released first, then the new one is activated directly without the
                        // dialog.
                        case "pending":
                            if (ChangeMode == "変更")
                            {
                                Deactivation(LicenseKey, "登録されていたライセンスキーは使用時に再登録してください。");
                            }
                            Result = Activate(licenseKey, ChangeMode);
                            break;

                        // Covers 'error' and every status not listed above.
                        default:
                            MessageBox.Show("有効なライセンスキーではありません。", Program.s_appTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            break;
                    }
                    break;

                case "解除":
                    // Releases the currently held LicenseKey, not the licenseKey argument; on
                    // success the program becomes unlicensed.
                    if (Deactivation(LicenseKey, "後日、再実行してください。"))
                    {
                        MessageBox.Show("ライセンスキーを解除しました。", Program.s_appTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        LicenseKey = "";
                        ValidLicense = false;
                        Result = true;
                    }
                    break;

                default:
                    break;
            }

            return Result;
        }

        /// <summary>
        /// ライセンス情報をレジストリから取得
        /// </summary>
        /// <returns>ライセンスフリー：暗号化済ライセンス情報／ライセンス認証：なし</returns>
        private (string, string) GetRegistryLicenseInfo()
        {
            // Both values come from the program's own key under HKLM\SOFTWARE, named by
            // Program.s_programId; a missing key throws NullReferenceException on _key and leaves
            // both strings empty, and a missing value becomes empty through ??.
            string registryKey = @"SOFTWARE\BelbeLio\" + Program.s_programId;
            string licenseInfo = "";
            string org = "";
            try
            {
                RegistryKey _key = Registry.LocalMachine.OpenSubKey(registryKey);
                licenseInfo = (string)_key.GetValue("LicenseInfo") ?? "";
                org = (string)_key.GetValue("Organization") ?? "";
                _key.Close();
            }
            catch (NullReferenceException)
            {
            }
            return (licenseInfo, org);
        }

        /// <summary>
        /// Tries each address in the space-separated InetUrl setting in order and returns true at
        /// the first one that opens; only when all of them fail is the message shown, with
        /// additionalMessage saying what happens next. Split always yields at least one element, so
        /// the first urls[0] access is in range.
        /// </summary>
        private bool IsInetConnect(string additionalMessage)
        {
            string[] urls = Properties.Settings.Default.InetUrl.Split(' ');

            using (WebClient client = new WebClient())
            {
                int i = 0;
                do
                {
                    try
                    {
                        using (client.OpenRead(urls[i]))
                        {
                            return true;
                        }
                    }
                    catch
                    {
                        // Any exception simply moves on to the next URL.
                        i++;
                        continue;
                    }
                } while (i < urls.Length);
            }
            MessageBox.Show($"外部インターネットへ接続されていません。{Environment.NewLine}{Environment.NewLine}{additionalMessage}", Program.s_appTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return false;
        }

        public bool IsServerConnect()
        {
            // A successful ping is enough; a host that does not answer pings gets a second chance
            // through the HTTPS request below.
            if (new Ping().Send(Properties.Settings.Default.ServerName).Status == IPStatus.Success)
            {
                return true;
            }
            using (WebClient client = new WebClient())
            {
                try
                {
                    using (client.OpenRead($"https://{Properties.Settings.Default.ServerName}"))
                    {
                        return true;
                    }
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Asks the server for the key's state. A non-OK HTTP reply gives 'active'. For result
        /// 'success' with status 'active', an empty registered_domains gives 'pending'; if domains
        /// are present, a user_ref equal to this machine's ID gives 'active' and any other ID gives
        /// 'changed'. A missing status gives 'active', and a result other than success, such as
        /// 'error', is returned as it is.
        /// </summary>
        public string IsStatus(string licenseKey)
        {
            RestClient client = new RestClient(postUrl);
            RestRequest request = new RestRequest();
            request.Method = Method.Get;
            request.AddParameter("slm_action", "slm_check");
            request.AddParameter("secret_key", secretKey);
            request.AddParameter("license_key", licenseKey);
            // date_time is formatted by DateTime.Now.ToString(), so its text follows the PC's
            // culture settings.
            request.AddParameter("date_time", DateTime.Now.ToString());
            RestResponse response = (RestResponse)client.Execute(request);

            string Result = "active";
            if (response.StatusCode == HttpStatusCode.OK)
            {
                JsonNode? licenseData = JsonNode.Parse(response.Content);
                // A reply without a result field counts as success.
                Result = (licenseData?["result"] ?? "success").ToString();
                if (Result == "success")
                {
                    Result = (licenseData?["status"] ?? "unknown").ToString();
                    // _orderCode is updated on every successful reply, whatever the status turns
                    // out to be.
                    _orderCode = licenseData?["product_ref"].ToStringOrEmpty();
                    switch (Result)
                    {
                        case "active":
                            // If registered_domains is missing, the ?. chain yields null, which
                            // does not equal 0, so the user_ref check runs instead.
                            if (licenseData?["registered_domains"]?.AsArray().Count == 0)
                            {
                                Result = "pending";
                            }
                            else
                            {
                                // A missing user_ref falls back to this machine's ID and therefore
                                // counts as a match.
                                if ((licenseData?["user_ref"] ?? _machineId).ToString() == _machineId)
                                {
                                    return Result;
                                }
                                else
                                {
                                    Result = "changed";
                                }
                            }
                            break;

                        case "unknown":
                            Result = "active";
                            break;

                        default:
                            break;
                    }
                }
            }
            return Result;
        }

        /// <summary>
        /// Registers the key to this PC, sending the machine ID as user_ref, and reports the
        /// outcome with activationMode in the text. On success it stores the key and returns true;
        /// on failure it still sets ValidLicense to true, as its message announces a temporary
        /// license, but returns false and leaves LicenseKey unchanged.
        /// </summary>
        internal bool Activate(string licenseKey, string activationMode)
        {
            // Reset first, so that only a success reply sets it before the check below.
            ValidLicense = false;
            RestClient client = new RestClient(postUrl);
            RestRequest request = new RestRequest();
            request.Method = Method.Get;
            request.AddParameter("slm_action", "slm_activate");
            request.AddParameter("secret_key", secretKey);
            request.AddParameter("license_key", licenseKey);
            request.AddParameter("registered_domain", "licensing.example");
            request.AddParameter("user_ref", _machineId);
            request.AddParameter("date_time", DateTime.Now.ToString());
            RestResponse response = (RestResponse)client.Execute(request);

            if (response.StatusCode == HttpStatusCode.OK)
            {
                JsonNode? licenseData = JsonNode.Parse(response.Content);
                // As in IsStatus, a reply without a result field counts as success, but here a
                // non-OK HTTP status counts as failure.
                var result = (licenseData?["result"] ?? "success").ToString();
                if (result == "success")
                {
                    ValidLicense = true;
                }
            }

            if (ValidLicense)
            {
                MessageBox.Show($"ライセンスキーを{activationMode}しました。", Program.s_appTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                LicenseKey = licenseKey;
                return true;
            }
            MessageBox.Show($"ライセンスキーを{activationMode}できませんでした。{Environment.NewLine}{Environment.NewLine}一時的にライセンスを有効にして処理を継続します。", Program.s_appTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            ValidLicense = true;

            return false;
        }

        /// <summary>
        /// Releases the registration of licenseKey for the fixed registered_domain and returns true
        /// on success; otherwise it shows a message ending with additionalMessage and returns
        /// false.
        /// </summary>
        public bool Deactivation(string licenseKey, string additionalMessage)
        {
            RestClient client = new RestClient(postUrl);
            RestRequest request = new RestRequest();
            request.Method = Method.Get;
            request.AddParameter("slm_action", "slm_deactivate");
            request.AddParameter("secret_key", secretKey);
            request.AddParameter("license_key", licenseKey);
            request.AddParameter("registered_domain", "licensing.example");
            request.AddParameter("date_time", DateTime.Now.ToString());
            RestResponse response = (RestResponse)client.Execute(request);

            if (response.StatusCode == HttpStatusCode.OK)
            {
                JsonNode? licenseData = JsonNode.Parse(response.Content);
                var result = (licenseData?["result"] ?? "success").ToString();
                if (result == "success")
                {
                    return true;
                }
            }
            MessageBox.Show($"登録されていたライセンスキーを解除できませんでした。{Environment.NewLine}{Environment.NewLine}{additionalMessage}", Program.s_appTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }

        /// <summary>
        /// Shows FormActivation modally with this License, the key and the isDeactivation flag,
        /// then returns the form's IsActivate once the dialog closes; the using block disposes the
        /// form afterwards.
        /// </summary>
        private bool ReActivation(string licenseKey, bool isDeactivation = false)
        {
            using (FormActivation form = new FormActivation())
            {
                form.License = this;
                form.IsDeactivation = isDeactivation;
                form.LicenseKey = licenseKey;
                form.ShowDialog();
                return form.IsActivate;
            }
        }
    }
}
