namespace BelbeLio.ScoringForMRead {
    partial class FormScore {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormScore));
            this.CbxForm = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.FormMstView = new BelbeLio.Extend.DataGridViewEx();
            this.ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.StripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.行を削除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.後に行を追加ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label3 = new System.Windows.Forms.Label();
            this.BtnClose = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.TxtTotalScore = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.FormMstView)).BeginInit();
            this.ContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // CbxForm
            // 
            this.CbxForm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CbxForm.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.CbxForm.FormattingEnabled = true;
            this.CbxForm.Location = new System.Drawing.Point(70, 15);
            this.CbxForm.Name = "CbxForm";
            this.CbxForm.Size = new System.Drawing.Size(370, 29);
            this.CbxForm.TabIndex = 0;
            this.CbxForm.TextChanged += new System.EventHandler(this.CbxForm_TextChanged);
            this.CbxForm.Enter += new System.EventHandler(this.CbxForm_Enter);
            this.CbxForm.Leave += new System.EventHandler(this.CbxForm_Leave);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.Location = new System.Drawing.Point(15, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 21);
            this.label1.TabIndex = 1;
            this.label1.Text = "用　紙";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FormMstView
            // 
            this.FormMstView.AllowUserToAddRows = false;
            this.FormMstView.AllowUserToDeleteRows = false;
            this.FormMstView.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.FormMstView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.FormMstView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.FormMstView.Cursor = System.Windows.Forms.Cursors.Default;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.FormMstView.DefaultCellStyle = dataGridViewCellStyle2;
            this.FormMstView.Location = new System.Drawing.Point(1, 57);
            this.FormMstView.Name = "FormMstView";
            this.FormMstView.RowTemplate.Height = 21;
            this.FormMstView.Size = new System.Drawing.Size(782, 448);
            this.FormMstView.TabIndex = 2;
            this.FormMstView.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.FormMstView_CellEnter);
            this.FormMstView.CellToolTipTextNeeded += new System.Windows.Forms.DataGridViewCellToolTipTextNeededEventHandler(this.FormMstView_CellToolTipTextNeeded);
            this.FormMstView.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.FormMstView_CellValidated);
            this.FormMstView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.FormMstView_CellValidating);
            this.FormMstView.RowContextMenuStripNeeded += new System.Windows.Forms.DataGridViewRowContextMenuStripNeededEventHandler(this.FormMstView_RowContextMenuStripNeeded);
            this.FormMstView.RowValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.FormMstView_RowValidated);
            this.FormMstView.RowValidating += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.FormMstView_RowValidating);
            // 
            // ContextMenuStrip
            // 
            this.ContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StripMenuItem1,
            this.行を削除ToolStripMenuItem,
            this.後に行を追加ToolStripMenuItem});
            this.ContextMenuStrip.Name = "ContextMenuStrip";
            this.ContextMenuStrip.Size = new System.Drawing.Size(141, 70);
            this.ContextMenuStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ContextMenuStrip_ItemClicked);
            // 
            // StripMenuItem1
            // 
            this.StripMenuItem1.Name = "StripMenuItem1";
            this.StripMenuItem1.Size = new System.Drawing.Size(140, 22);
            this.StripMenuItem1.Text = "前に行を追加";
            // 
            // 行を削除ToolStripMenuItem
            // 
            this.行を削除ToolStripMenuItem.Name = "行を削除ToolStripMenuItem";
            this.行を削除ToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.行を削除ToolStripMenuItem.Text = "この行を削除";
            // 
            // 後に行を追加ToolStripMenuItem
            // 
            this.後に行を追加ToolStripMenuItem.Name = "後に行を追加ToolStripMenuItem";
            this.後に行を追加ToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.後に行を追加ToolStripMenuItem.Text = "後に行を追加";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label3.ForeColor = System.Drawing.Color.Red;
            this.label3.Location = new System.Drawing.Point(1, 509);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(368, 18);
            this.label3.TabIndex = 6;
            this.label3.Text = "※背景色が白色の項目がすべて未入力の行は保存時に削除されます";
            // 
            // BtnClose
            // 
            this.BtnClose.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(158)))), ((int)(((byte)(29)))));
            this.BtnClose.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(158)))), ((int)(((byte)(29)))));
            this.BtnClose.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.BtnClose.ForeColor = System.Drawing.Color.White;
            this.BtnClose.Location = new System.Drawing.Point(330, 539);
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.BtnClose.Size = new System.Drawing.Size(140, 29);
            this.BtnClose.TabIndex = 7;
            this.BtnClose.Text = "閉じる";
            this.BtnClose.UseVisualStyleBackColor = false;
            this.BtnClose.Click += new System.EventHandler(this.BtnClose_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("メイリオ", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label2.Location = new System.Drawing.Point(637, 19);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(66, 21);
            this.label2.TabIndex = 8;
            this.label2.Text = "配点合計";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TxtTotalScore
            // 
            this.TxtTotalScore.BackColor = System.Drawing.Color.White;
            this.TxtTotalScore.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TxtTotalScore.Font = new System.Drawing.Font("メイリオ", 10.5F);
            this.TxtTotalScore.Location = new System.Drawing.Point(706, 15);
            this.TxtTotalScore.Name = "TxtTotalScore";
            this.TxtTotalScore.ReadOnly = true;
            this.TxtTotalScore.Size = new System.Drawing.Size(60, 28);
            this.TxtTotalScore.TabIndex = 9;
            this.TxtTotalScore.TabStop = false;
            this.TxtTotalScore.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // FormScore
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(784, 587);
            this.Controls.Add(this.TxtTotalScore);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.BtnClose);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.FormMstView);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.CbxForm);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormScore";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "採点 for マークシート読取君 - 採点マスタ登録";
            this.Load += new System.EventHandler(this.FormScore_Load);
            ((System.ComponentModel.ISupportInitialize)(this.FormMstView)).EndInit();
            this.ContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox CbxForm;
        private System.Windows.Forms.Label label1;
        private BelbeLio.Extend.DataGridViewEx FormMstView;
        private System.Windows.Forms.ContextMenuStrip ContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem StripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 行を削除ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 後に行を追加ToolStripMenuItem;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button BtnClose;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox TxtTotalScore;
    }
}
