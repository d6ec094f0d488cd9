namespace BelbeLio.ScoringForMRead
{
    partial class FormConversion
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox LstFiles;
        private System.Windows.Forms.Button BtnConvert;
        private System.Windows.Forms.Button BtnCancel;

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
            this.LstFiles = new System.Windows.Forms.ListBox();
            this.BtnConvert = new System.Windows.Forms.Button();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(420, 21);
            this.label1.TabIndex = 0;
            this.label1.Text = "以前の形式のファイルがあります。現在の形式に変換します。";
            // 
            // LstFiles
            // 
            this.LstFiles.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.LstFiles.FormattingEnabled = true;
            this.LstFiles.ItemHeight = 21;
            this.LstFiles.Location = new System.Drawing.Point(12, 45);
            this.LstFiles.Name = "LstFiles";
            this.LstFiles.Size = new System.Drawing.Size(640, 88);
            this.LstFiles.TabIndex = 1;
            // 
            // BtnConvert
            // 
            this.BtnConvert.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(158)))), ((int)(((byte)(29)))));
            this.BtnConvert.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(158)))), ((int)(((byte)(29)))));
            this.BtnConvert.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.BtnConvert.ForeColor = System.Drawing.Color.White;
            this.BtnConvert.Location = new System.Drawing.Point(180, 150);
            this.BtnConvert.Name = "BtnConvert";
            this.BtnConvert.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.BtnConvert.Size = new System.Drawing.Size(140, 29);
            this.BtnConvert.TabIndex = 2;
            this.BtnConvert.Text = "変換";
            this.BtnConvert.UseVisualStyleBackColor = false;
            this.BtnConvert.Click += new System.EventHandler(this.BtnConvert_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.BtnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(158)))), ((int)(((byte)(29)))));
            this.BtnCancel.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.BtnCancel.ForeColor = System.Drawing.Color.White;
            this.BtnCancel.Location = new System.Drawing.Point(344, 150);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.BtnCancel.Size = new System.Drawing.Size(140, 29);
            this.BtnCancel.TabIndex = 3;
            this.BtnCancel.Text = "キャンセル";
            this.BtnCancel.UseVisualStyleBackColor = false;
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // FormConversion
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(664, 195);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnConvert);
            this.Controls.Add(this.LstFiles);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormConversion";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "採点 for マークシート読取君 - データ変換";
            this.Load += new System.EventHandler(this.FormConversion_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
