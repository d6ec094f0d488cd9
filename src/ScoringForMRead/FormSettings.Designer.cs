namespace BelbeLio.ScoringForMRead
{
    partial class FormSettings
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox CbxBasePath;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox TxtMaster;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox TxtCSV;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox TxtResult;
        private System.Windows.Forms.Button BtnRegist;
        private System.Windows.Forms.Button BtnDelete;
        private System.Windows.Forms.Label LblLicense;
        private System.Windows.Forms.TextBox TxtLicense1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox TxtLicense2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox TxtLicense3;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox TxtLicense4;
        private System.Windows.Forms.Button BtnLicense;
        private System.Windows.Forms.Button BtnRelease;
        private System.Windows.Forms.Button BtnClose;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.CbxBasePath = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.TxtMaster = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.TxtCSV = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.TxtResult = new System.Windows.Forms.TextBox();
            this.BtnRegist = new System.Windows.Forms.Button();
            this.BtnDelete = new System.Windows.Forms.Button();
            this.LblLicense = new System.Windows.Forms.Label();
            this.TxtLicense1 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.TxtLicense2 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.TxtLicense3 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.TxtLicense4 = new System.Windows.Forms.TextBox();
            this.BtnLicense = new System.Windows.Forms.Button();
            this.BtnRelease = new System.Windows.Forms.Button();
            this.BtnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.Location = new System.Drawing.Point(30, 24);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "作業フォルダ";
            // 
            // CbxBasePath
            // 
            this.CbxBasePath.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.CbxBasePath.FormattingEnabled = true;
            this.CbxBasePath.Location = new System.Drawing.Point(145, 20);
            this.CbxBasePath.Name = "CbxBasePath";
            this.CbxBasePath.Size = new System.Drawing.Size(482, 29);
            this.CbxBasePath.TabIndex = 1;
            this.CbxBasePath.SelectedIndexChanged += new System.EventHandler(this.CbxBasePath_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label2.Location = new System.Drawing.Point(30, 64);
            this.label2.Name = "label2";
            this.label2.TabIndex = 2;
            this.label2.Text = "採点マスタ";
            // 
            // TxtMaster
            // 
            this.TxtMaster.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TxtMaster.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TxtMaster.Location = new System.Drawing.Point(145, 60);
            this.TxtMaster.Name = "TxtMaster";
            this.TxtMaster.Size = new System.Drawing.Size(350, 28);
            this.TxtMaster.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label3.Location = new System.Drawing.Point(30, 99);
            this.label3.Name = "label3";
            this.label3.TabIndex = 4;
            this.label3.Text = "読取値CSV";
            // 
            // TxtCSV
            // 
            this.TxtCSV.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TxtCSV.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TxtCSV.Location = new System.Drawing.Point(145, 95);
            this.TxtCSV.Name = "TxtCSV";
            this.TxtCSV.Size = new System.Drawing.Size(350, 28);
            this.TxtCSV.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label4.Location = new System.Drawing.Point(30, 134);
            this.label4.Name = "label4";
            this.label4.TabIndex = 6;
            this.label4.Text = "採点結果";
            // 
            // TxtResult
            // 
            this.TxtResult.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TxtResult.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TxtResult.Location = new System.Drawing.Point(145, 130);
            this.TxtResult.Name = "TxtResult";
            this.TxtResult.Size = new System.Drawing.Size(350, 28);
            this.TxtResult.TabIndex = 7;
            // 
            // BtnRegist
            // 
            this.BtnRegist.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(158)))), ((int)(((byte)(29)))));
            this.BtnRegist.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(158)))), ((int)(((byte)(29)))));
            this.BtnRegist.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.BtnRegist.ForeColor = System.Drawing.Color.White;
            this.BtnRegist.Location = new System.Drawing.Point(529, 60);
            this.BtnRegist.Name = "BtnRegist";
            this.BtnRegist.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.BtnRegist.Size = new System.Drawing.Size(98, 29);
            this.BtnRegist.TabIndex = 8;
            this.BtnRegist.Text = "登録";
            this.BtnRegist.UseVisualStyleBackColor = false;
            this.BtnRegist.Click += new System.EventHandler(this.BtnRegist_Click);
            // 
            // BtnDelete
            // 
            this.BtnDelete.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.BtnDelete.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(158)))), ((int)(((byte)(29)))));
            this.BtnDelete.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.BtnDelete.ForeColor = System.Drawing.Color.White;
            this.BtnDelete.Location = new System.Drawing.Point(529, 95);
            this.BtnDelete.Name = "BtnDelete";
            this.BtnDelete.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.BtnDelete.Size = new System.Drawing.Size(98, 29);
            this.BtnDelete.TabIndex = 9;
            this.BtnDelete.Text = "削除";
            this.BtnDelete.UseVisualStyleBackColor = false;
            this.BtnDelete.Click += new System.EventHandler(this.BtnDelete_Click);
            // 
            // LblLicense
            // 
            this.LblLicense.AutoSize = true;
            this.LblLicense.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.LblLicense.Location = new System.Drawing.Point(30, 189);
            this.LblLicense.Name = "LblLicense";
            this.LblLicense.TabIndex = 10;
            this.LblLicense.Text = "ライセンスキー";
            // 
            // TxtLicense1
            // 
            this.TxtLicense1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TxtLicense1.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TxtLicense1.Location = new System.Drawing.Point(145, 185);
            this.TxtLicense1.MaxLength = 4;
            this.TxtLicense1.Name = "TxtLicense1";
            this.TxtLicense1.Size = new System.Drawing.Size(94, 28);
            this.TxtLicense1.TabIndex = 11;
            this.TxtLicense1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label5.Location = new System.Drawing.Point(244, 189);
            this.label5.Name = "label5";
            this.label5.TabIndex = 12;
            this.label5.Text = "ー";
            // 
            // TxtLicense2
            // 
            this.TxtLicense2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TxtLicense2.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TxtLicense2.Location = new System.Drawing.Point(273, 185);
            this.TxtLicense2.MaxLength = 4;
            this.TxtLicense2.Name = "TxtLicense2";
            this.TxtLicense2.Size = new System.Drawing.Size(94, 28);
            this.TxtLicense2.TabIndex = 13;
            this.TxtLicense2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label6.Location = new System.Drawing.Point(372, 189);
            this.label6.Name = "label6";
            this.label6.TabIndex = 14;
            this.label6.Text = "ー";
            // 
            // TxtLicense3
            // 
            this.TxtLicense3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TxtLicense3.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TxtLicense3.Location = new System.Drawing.Point(401, 185);
            this.TxtLicense3.MaxLength = 4;
            this.TxtLicense3.Name = "TxtLicense3";
            this.TxtLicense3.Size = new System.Drawing.Size(94, 28);
            this.TxtLicense3.TabIndex = 15;
            this.TxtLicense3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label7.Location = new System.Drawing.Point(500, 189);
            this.label7.Name = "label7";
            this.label7.TabIndex = 16;
            this.label7.Text = "ー";
            // 
            // TxtLicense4
            // 
            this.TxtLicense4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TxtLicense4.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TxtLicense4.Location = new System.Drawing.Point(529, 185);
            this.TxtLicense4.MaxLength = 5;
            this.TxtLicense4.Name = "TxtLicense4";
            this.TxtLicense4.Size = new System.Drawing.Size(98, 28);
            this.TxtLicense4.TabIndex = 17;
            this.TxtLicense4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // BtnLicense
            // 
            this.BtnLicense.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(158)))), ((int)(((byte)(29)))));
            this.BtnLicense.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(158)))), ((int)(((byte)(29)))));
            this.BtnLicense.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.BtnLicense.ForeColor = System.Drawing.Color.White;
            this.BtnLicense.Location = new System.Drawing.Point(401, 225);
            this.BtnLicense.Name = "BtnLicense";
            this.BtnLicense.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.BtnLicense.Size = new System.Drawing.Size(94, 29);
            this.BtnLicense.TabIndex = 18;
            this.BtnLicense.Text = "登録";
            this.BtnLicense.UseVisualStyleBackColor = false;
            this.BtnLicense.Click += new System.EventHandler(this.BtnLicense_Click);
            // 
            // BtnRelease
            // 
            this.BtnRelease.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.BtnRelease.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(158)))), ((int)(((byte)(29)))));
            this.BtnRelease.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.BtnRelease.ForeColor = System.Drawing.Color.White;
            this.BtnRelease.Location = new System.Drawing.Point(529, 225);
            this.BtnRelease.Name = "BtnRelease";
            this.BtnRelease.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.BtnRelease.Size = new System.Drawing.Size(98, 29);
            this.BtnRelease.TabIndex = 19;
            this.BtnRelease.Text = "解除";
            this.BtnRelease.UseVisualStyleBackColor = false;
            this.BtnRelease.Click += new System.EventHandler(this.BtnRelease_Click);
            // 
            // BtnClose
            // 
            this.BtnClose.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(158)))), ((int)(((byte)(29)))));
            this.BtnClose.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(158)))), ((int)(((byte)(29)))));
            this.BtnClose.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.BtnClose.ForeColor = System.Drawing.Color.White;
            this.BtnClose.Location = new System.Drawing.Point(262, 285);
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.BtnClose.Size = new System.Drawing.Size(140, 29);
            this.BtnClose.TabIndex = 20;
            this.BtnClose.Text = "閉じる";
            this.BtnClose.UseVisualStyleBackColor = false;
            this.BtnClose.Click += new System.EventHandler(this.BtnClose_Click);
            // 
            // FormSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(664, 335);
            this.Controls.Add(this.BtnClose);
            this.Controls.Add(this.BtnRelease);
            this.Controls.Add(this.BtnLicense);
            this.Controls.Add(this.TxtLicense4);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.TxtLicense3);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.TxtLicense2);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.TxtLicense1);
            this.Controls.Add(this.LblLicense);
            this.Controls.Add(this.BtnDelete);
            this.Controls.Add(this.BtnRegist);
            this.Controls.Add(this.TxtResult);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.TxtCSV);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.TxtMaster);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.CbxBasePath);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "採点 for マークシート読取君 - 環境設定";
            this.Load += new System.EventHandler(this.FormSettings_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
