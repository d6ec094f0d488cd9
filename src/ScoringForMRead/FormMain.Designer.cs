namespace BelbeLio.ScoringForMRead
{
    partial class FormMain
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.BtnSheetMaster = new System.Windows.Forms.Button();
            this.BtnScoringMaster = new System.Windows.Forms.Button();
            this.BtnResultMaster = new System.Windows.Forms.Button();
            this.BtnSettings = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.CbxForm = new System.Windows.Forms.ComboBox();
            this.BtnScoring = new System.Windows.Forms.Button();
            this.BtnQuit = new System.Windows.Forms.Button();
            this.LblLicense = new System.Windows.Forms.Label();
            this.BtnManual = new System.Windows.Forms.Button();
            this.LblOrg = new System.Windows.Forms.Label();
            this.CbxBasePath = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // BtnSheetMaster
            // 
            this.BtnSheetMaster.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(158)))), ((int)(((byte)(29)))));
            this.BtnSheetMaster.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(158)))), ((int)(((byte)(29)))));
            this.BtnSheetMaster.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.BtnSheetMaster.ForeColor = System.Drawing.Color.White;
            this.BtnSheetMaster.Location = new System.Drawing.Point(50, 115);
            this.BtnSheetMaster.Name = "BtnSheetMaster";
            this.BtnSheetMaster.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.BtnSheetMaster.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.BtnSheetMaster.Size = new System.Drawing.Size(120, 29);
            this.BtnSheetMaster.TabIndex = 1;
            this.BtnSheetMaster.Text = "用紙マスタ設定";
            this.BtnSheetMaster.UseVisualStyleBackColor = false;
            this.BtnSheetMaster.Click += new System.EventHandler(this.BtnSheetMaster_Click);
            // 
            // BtnScoringMaster
            // 
            this.BtnScoringMaster.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(158)))), ((int)(((byte)(29)))));
            this.BtnScoringMaster.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(158)))), ((int)(((byte)(29)))));
            this.BtnScoringMaster.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.BtnScoringMaster.ForeColor = System.Drawing.Color.White;
            this.BtnScoringMaster.Location = new System.Drawing.Point(200, 115);
            this.BtnScoringMaster.Name = "BtnScoringMaster";
            this.BtnScoringMaster.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.BtnScoringMaster.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.BtnScoringMaster.Size = new System.Drawing.Size(120, 29);
            this.BtnScoringMaster.TabIndex = 2;
            this.BtnScoringMaster.Text = "採点マスタ設定";
            this.BtnScoringMaster.UseVisualStyleBackColor = false;
            this.BtnScoringMaster.Click += new System.EventHandler(this.BtnScoringMaster_Click);
            // 
            // BtnResultMaster
            // 
            this.BtnResultMaster.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(158)))), ((int)(((byte)(29)))));
            this.BtnResultMaster.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(158)))), ((int)(((byte)(29)))));
            this.BtnResultMaster.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.BtnResultMaster.ForeColor = System.Drawing.Color.White;
            this.BtnResultMaster.Location = new System.Drawing.Point(350, 115);
            this.BtnResultMaster.Name = "BtnResultMaster";
            this.BtnResultMaster.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.BtnResultMaster.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.BtnResultMaster.Size = new System.Drawing.Size(120, 29);
            this.BtnResultMaster.TabIndex = 3;
            this.BtnResultMaster.Text = "出力マスタ設定";
            this.BtnResultMaster.UseVisualStyleBackColor = false;
            this.BtnResultMaster.Click += new System.EventHandler(this.BtnResultMaster_Click);
            // 
            // BtnSettings
            // 
            this.BtnSettings.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(128)))), ((int)(((byte)(214)))));
            this.BtnSettings.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(128)))), ((int)(((byte)(214)))));
            this.BtnSettings.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.BtnSettings.ForeColor = System.Drawing.Color.White;
            this.BtnSettings.Location = new System.Drawing.Point(200, 30);
            this.BtnSettings.Name = "BtnSettings";
            this.BtnSettings.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.BtnSettings.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.BtnSettings.Size = new System.Drawing.Size(120, 29);
            this.BtnSettings.TabIndex = 0;
            this.BtnSettings.Text = "環境設定";
            this.BtnSettings.UseVisualStyleBackColor = false;
            this.BtnSettings.Click += new System.EventHandler(this.BtnSettings_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.Location = new System.Drawing.Point(46, 164);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 21);
            this.label1.TabIndex = 4;
            this.label1.Text = "用　紙";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CbxForm
            // 
            this.CbxForm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CbxForm.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.CbxForm.FormattingEnabled = true;
            this.CbxForm.ItemHeight = 21;
            this.CbxForm.Location = new System.Drawing.Point(100, 160);
            this.CbxForm.Name = "CbxForm";
            this.CbxForm.Size = new System.Drawing.Size(370, 29);
            this.CbxForm.Sorted = true;
            this.CbxForm.TabIndex = 5;
            this.CbxForm.TextChanged += new System.EventHandler(this.CbxForm_TextChanged);
            this.CbxForm.Enter += new System.EventHandler(this.CbxForm_Enter);
            this.CbxForm.Leave += new System.EventHandler(this.CbxForm_Leave);
            // 
            // BtnScoring
            // 
            this.BtnScoring.BackColor = System.Drawing.Color.DarkCyan;
            this.BtnScoring.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(158)))), ((int)(((byte)(29)))));
            this.BtnScoring.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.BtnScoring.ForeColor = System.Drawing.Color.White;
            this.BtnScoring.Location = new System.Drawing.Point(180, 210);
            this.BtnScoring.Name = "BtnScoring";
            this.BtnScoring.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.BtnScoring.Size = new System.Drawing.Size(160, 29);
            this.BtnScoring.TabIndex = 6;
            this.BtnScoring.Text = "採点を実行";
            this.BtnScoring.UseVisualStyleBackColor = false;
            this.BtnScoring.Click += new System.EventHandler(this.BtnScoring_Click);
            // 
            // BtnQuit
            // 
            this.BtnQuit.BackColor = System.Drawing.Color.Chocolate;
            this.BtnQuit.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(158)))), ((int)(((byte)(29)))));
            this.BtnQuit.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.BtnQuit.ForeColor = System.Drawing.Color.White;
            this.BtnQuit.Location = new System.Drawing.Point(180, 255);
            this.BtnQuit.Name = "BtnQuit";
            this.BtnQuit.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.BtnQuit.Size = new System.Drawing.Size(160, 29);
            this.BtnQuit.TabIndex = 7;
            this.BtnQuit.Text = "終　了";
            this.BtnQuit.UseVisualStyleBackColor = false;
            this.BtnQuit.Click += new System.EventHandler(this.BtnQuit_Click);
            // 
            // LblLicense
            // 
            this.LblLicense.BackColor = System.Drawing.Color.Transparent;
            this.LblLicense.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.LblLicense.ForeColor = System.Drawing.Color.Red;
            this.LblLicense.Location = new System.Drawing.Point(400, 3);
            this.LblLicense.Name = "LblLicense";
            this.LblLicense.Size = new System.Drawing.Size(115, 15);
            this.LblLicense.TabIndex = 8;
            this.LblLicense.Text = "ライセンスフリー";
            this.LblLicense.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // BtnManual
            // 
            this.BtnManual.BackColor = System.Drawing.Color.RoyalBlue;
            this.BtnManual.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(158)))), ((int)(((byte)(29)))));
            this.BtnManual.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.BtnManual.ForeColor = System.Drawing.Color.White;
            this.BtnManual.Location = new System.Drawing.Point(400, 255);
            this.BtnManual.Name = "BtnManual";
            this.BtnManual.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.BtnManual.Size = new System.Drawing.Size(100, 29);
            this.BtnManual.TabIndex = 9;
            this.BtnManual.Text = "取扱説明書";
            this.BtnManual.UseVisualStyleBackColor = false;
            this.BtnManual.Click += new System.EventHandler(this.BtnManual_Click);
            // 
            // LblOrg
            // 
            this.LblOrg.BackColor = System.Drawing.Color.Transparent;
            this.LblOrg.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.LblOrg.ForeColor = System.Drawing.Color.Blue;
            this.LblOrg.Location = new System.Drawing.Point(5, 3);
            this.LblOrg.Name = "LblOrg";
            this.LblOrg.Size = new System.Drawing.Size(250, 15);
            this.LblOrg.TabIndex = 10;
            this.LblOrg.Text = "サンプル事業所";
            this.LblOrg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CbxBasePath
            // 
            this.CbxBasePath.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CbxBasePath.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.CbxBasePath.FormattingEnabled = true;
            this.CbxBasePath.ItemHeight = 21;
            this.CbxBasePath.Location = new System.Drawing.Point(45, 70);
            this.CbxBasePath.Name = "CbxBasePath";
            this.CbxBasePath.Size = new System.Drawing.Size(430, 29);
            this.CbxBasePath.TabIndex = 11;
            this.CbxBasePath.TextChanged += new System.EventHandler(this.CbxBasePath_TextChanged);
            this.CbxBasePath.Enter += new System.EventHandler(this.CbxBasePath_Enter);
            this.CbxBasePath.Leave += new System.EventHandler(this.CbxBasePath_Leave);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label2.ForeColor = System.Drawing.Color.Green;
            this.label2.Location = new System.Drawing.Point(30, 85);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(460, 140);
            this.label2.TabIndex = 12;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(524, 301);
            this.Controls.Add(this.CbxBasePath);
            this.Controls.Add(this.LblOrg);
            this.Controls.Add(this.BtnManual);
            this.Controls.Add(this.BtnQuit);
            this.Controls.Add(this.BtnScoring);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.CbxForm);
            this.Controls.Add(this.BtnSettings);
            this.Controls.Add(this.BtnResultMaster);
            this.Controls.Add(this.BtnScoringMaster);
            this.Controls.Add(this.BtnSheetMaster);
            this.Controls.Add(this.LblLicense);
            this.Controls.Add(this.label2);
            this.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "採点 for マークシート読取君";
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button BtnSheetMaster;
        private System.Windows.Forms.Button BtnScoringMaster;
        private System.Windows.Forms.Button BtnResultMaster;
        private System.Windows.Forms.Button BtnSettings;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox CbxForm;
        private System.Windows.Forms.Button BtnScoring;
        private System.Windows.Forms.Button BtnQuit;
        private System.Windows.Forms.Label LblLicense;
        private System.Windows.Forms.Button BtnManual;
        private System.Windows.Forms.Label LblOrg;
        private System.Windows.Forms.ComboBox CbxBasePath;
        private System.Windows.Forms.Label label2;
    }
}
