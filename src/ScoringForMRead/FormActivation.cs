/*
 * Shows a license key split across four read-only boxes and lets the user re-activate it after
 * typing the matching order number. The caller sets License, LicenseKey and IsDeactivation before
 * showing the form, then reads IsActivate after it closes. The load handler disables the close
 * menu, and each button sets EnableClose just before calling Close.
 */
using BelbeLio.Extend;
using BelbeLio.Extensions;
using System;
using System.Windows.Forms;

namespace BelbeLio.ScoringForMRead
{
    /// <summary>
    /// ライセンスキー再有効化画面クラス
    /// </summary>
	internal partial class FormActivation : FormEx
	{
		
		#region プロパティ、フィールド

		private License _license;
        /// <summary>
        /// ライセンスクラスアクセサ
        /// </summary>
		public License License
		{
			set
			{
                this._license = value;
			}
		}

		private bool _isDeactivation;
        /// <summary>
        /// ライセンス無効化済み判定アクセサ
        /// </summary>
		public bool IsDeactivation
		{
			set
			{
                this._isDeactivation = value;
			}
		}

		private string _licenseKey;
        /// <summary>
        /// ライセンスキーアクセサ
        /// </summary>
		public string LicenseKey
		{
			set
			{
                this._licenseKey = value;
			}
		}

		private bool _isActivate;
        /// <summary>
        /// ライセンスキー登録判定アクセサ
        /// </summary>
		public bool IsActivate
		{
			get
			{
				return this._isActivate;
			}
		}

		#endregion

		#region 初期化処理

		/// <summary>
		/// コンストラクタ
        /// </summary>
		public FormActivation() : base()
		{
			this.InitializeComponent();
		}

        /// <summary>
        /// ライセンスキー再有効化画面ロードイベントハンドラ
        /// </summary>
		private void FormSettings_Load(object sender, EventArgs e)
		{
			this.DisableCloseMenu();

            // ライセンスキー表示
            this.TxtLicense1.Text = this._licenseKey.Left(4);
            // The fixed offsets assume one key layout of four groups, and TxtLicense4 takes the
            // last five characters, which matches its MaxLength of 5.
            this.TxtLicense2.Text = this._licenseKey.Mid(5, 4);
            this.TxtLicense3.Text = this._licenseKey.Mid(10, 4);
            this.TxtLicense4.Text = this._licenseKey.Right(5);

            // Starts false, so leaving through BtnClose reports no activation to the caller.
            this._isActivate = false;
		}

		#endregion

		#region イベント処理

        /// <summary>
        /// ライセンスキー再有効化（登録）ボタンクリックイベントハンドラ
        /// </summary>
		private void BtnActivate_Click(object sender, EventArgs e)
		{
            // _license must be set before this runs. The typed order number is compared exactly,
            // so any difference in case or spacing is a mismatch.
            this.Cursor = Cursors.WaitCursor;
			// 購入情報チェック
            if (this.TxtOrder.Text == this._license._orderCode)
            {
				// ライセンスを有効化する
                if (this._isDeactivation)
                {
					// 削除済みの場合は一時的にライセンスを有効化する
                    if (!this._license.Deactivation(this._licenseKey, "一時的にライセンスを有効にして処理を継続します。"))
                    {
                        this._isActivate = true;
                        this.Cursor = Cursors.Default;
                        this.EnableClose = true;
                        this.Close();
                    }
                }

                // The reason label depends on _isDeactivation: a key already deactivated is
                // recorded as a re-registration.
                this._license.Activate(this._licenseKey, _isDeactivation ? "再登録" : "有効化");

                this._isActivate = true;
                this.Cursor = Cursors.Default;
				// 画面を閉じる
                this.EnableClose = true;
                this.Close();
            }
            else
            {
                MessageBox.Show("購入情報が一致しません。", Program.s_appTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            } // 購入情報チェック
            // Also restores the cursor on the mismatch path.
            this.Cursor = Cursors.Default;
		}

        /// <summary>
        /// 閉じるボタンクリックイベントハンドラ
        /// </summary>
		private void BtnClose_Click(object sender, EventArgs e)
		{
			// Closes without touching _isActivate, so it stays false.
			this.EnableClose = true;
            this.Close();
		}

		#endregion
    }
}
