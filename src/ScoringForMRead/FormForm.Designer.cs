namespace BelbeLio.ScoringForMRead
{
    partial class FormForm
    {
        private System.ComponentModel.IContainer components = null;
        private BelbeLio.Extend.DataGridViewEx FormMstView;
        private System.Windows.Forms.Button BtnRegist;
        private System.Windows.Forms.Button BtnCancel;
        private System.Windows.Forms.Label label1;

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
            System.Windows.Forms.DataGridViewCellStyle headerStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle cellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormForm));
            this.FormMstView = new BelbeLio.Extend.DataGridViewEx();
            this.BtnRegist = new System.Windows.Forms.Button();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.FormMstView)).BeginInit();
            this.SuspendLayout();
            // 
            // FormMstView
            // 
            this.FormMstView.AllowUserToDeleteRows = false;
            this.FormMstView.AllowUserToOrderColumns = true;
            this.FormMstView.BackgroundColor = System.Drawing.Color.White;
            headerStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = System.Drawing.SystemColors.Control;
            headerStyle.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            headerStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            headerStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            headerStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            headerStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.FormMstView.ColumnHeadersDefaultCellStyle = headerStyle;
            this.FormMstView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            cellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            cellStyle.BackColor = System.Drawing.SystemColors.Window;
            cellStyle.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            cellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            cellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            cellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            cellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.FormMstView.DefaultCellStyle = cellStyle;
            this.FormMstView.Location = new System.Drawing.Point(1, 1);
            this.FormMstView.Name = "FormMstView";
            this.FormMstView.RowTemplate.Height = 21;
            this.FormMstView.Size = new System.Drawing.Size(742, 238);
            this.FormMstView.TabIndex = 0;
            this.FormMstView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.FormMstView_CellValidating);
            this.FormMstView.RowValidating += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.FormMstView_RowValidating);
            // 
            // BtnRegist
            // 
            this.BtnRegist.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(158)))), ((int)(((byte)(29)))));
            this.BtnRegist.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(158)))), ((int)(((byte)(29)))));
            this.BtnRegist.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.BtnRegist.ForeColor = System.Drawing.Color.White;
            this.BtnRegist.Location = new System.Drawing.Point(220, 273);
            this.BtnRegist.Name = "BtnRegist";
            this.BtnRegist.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.BtnRegist.Size = new System.Drawing.Size(140, 29);
            this.BtnRegist.TabIndex = 2;
            this.BtnRegist.Text = "登録して閉じる";
            this.BtnRegist.UseVisualStyleBackColor = false;
            this.BtnRegist.Click += new System.EventHandler(this.BtnRegist_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.BtnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(158)))), ((int)(((byte)(29)))));
            this.BtnCancel.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.BtnCancel.ForeColor = System.Drawing.Color.White;
            this.BtnCancel.Location = new System.Drawing.Point(400, 273);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.BtnCancel.Size = new System.Drawing.Size(140, 29);
            this.BtnCancel.TabIndex = 3;
            this.BtnCancel.Text = "キャンセル";
            this.BtnCancel.UseVisualStyleBackColor = false;
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(1, 243);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(416, 18);
            this.label1.TabIndex = 4;
            this.label1.Text = "※用紙コードを削除すると関連する採点マスタや出力マスタも削除されます";
            // 
            // FormForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(744, 321);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnRegist);
            this.Controls.Add(this.FormMstView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "採点 for マークシート読取君 - 用紙マスタ設定";
            this.Load += new System.EventHandler(this.FormForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.FormMstView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
