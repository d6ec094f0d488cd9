using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BelbeLio.ScoringForMRead
{
	internal partial class FormActivation
	{
		private IContainer components;
		private Button BtnClose;
		private TextBox TxtOrder;
		private Label label2;
		private TextBox TxtLicense1;
		private Label LblLicense;
		private Label label5;
		private TextBox TxtLicense2;
		private Label label8;
		private TextBox TxtLicense3;
		private Label label9;
		private TextBox TxtLicense4;
		private Button BtnActivate;

		/// <summary>
		/// 使用中のリソースを解放する
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FormActivation));
			this.BtnClose = new Button();
			this.TxtOrder = new TextBox();
			this.label2 = new Label();
			this.TxtLicense1 = new TextBox();
			this.LblLicense = new Label();
			this.label5 = new Label();
			this.TxtLicense2 = new TextBox();
			this.label8 = new Label();
			this.TxtLicense3 = new TextBox();
			this.label9 = new Label();
			this.TxtLicense4 = new TextBox();
			this.BtnActivate = new Button();
			this.SuspendLayout();
			//
			// BtnClose
			//
			this.BtnClose.BackColor = Color.FromArgb(5, 158, 29);
			this.BtnClose.FlatAppearance.BorderColor = Color.FromArgb(5, 158, 29);
			this.BtnClose.Font = new Font("メイリオ", 10.5f, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
			this.BtnClose.ForeColor = Color.White;
			this.BtnClose.Location = new Point(487, 130);
			this.BtnClose.Name = "BtnClose";
			this.BtnClose.Padding = new Padding(0, 1, 0, 0);
			this.BtnClose.Size = new Size(140, 29);
			this.BtnClose.TabIndex = 18;
			this.BtnClose.Text = "閉じる";
			this.BtnClose.UseVisualStyleBackColor = false;
			this.BtnClose.Click += new EventHandler(this.BtnClose_Click);
			//
			// TxtOrder
			//
			this.TxtOrder.BorderStyle = BorderStyle.FixedSingle;
			this.TxtOrder.Font = new Font("メイリオ", 10.5f, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
			this.TxtOrder.Location = new Point(145, 30);
			this.TxtOrder.Name = "TxtOrder";
			this.TxtOrder.Size = new Size(483, 28);
			this.TxtOrder.TabIndex = 8;
			//
			// label2
			//
			this.label2.AutoSize = true;
			this.label2.Font = new Font("メイリオ", 10.5f, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
			this.label2.Location = new Point(72, 34);
			this.label2.Name = "label2";
			this.label2.Size = new Size(66, 21);
			this.label2.TabIndex = 7;
			this.label2.Text = "注文番号";
			this.label2.TextAlign = ContentAlignment.MiddleRight;
			//
			// TxtLicense1
			//
			this.TxtLicense1.BorderStyle = BorderStyle.FixedSingle;
			this.TxtLicense1.Font = new Font("メイリオ", 10.5f, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
			this.TxtLicense1.Location = new Point(145, 80);
			this.TxtLicense1.Name = "TxtLicense1";
			this.TxtLicense1.ReadOnly = true;
			this.TxtLicense1.Size = new Size(94, 28);
			this.TxtLicense1.TabIndex = 10;
			this.TxtLicense1.TextAlign = HorizontalAlignment.Center;
			//
			// LblLicense
			//
			this.LblLicense.AutoSize = true;
			this.LblLicense.Font = new Font("メイリオ", 10.5f, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
			this.LblLicense.Location = new Point(30, 84);
			this.LblLicense.Name = "LblLicense";
			this.LblLicense.Size = new Size(108, 21);
			this.LblLicense.TabIndex = 9;
			this.LblLicense.Text = "ライセンスキー";
			this.LblLicense.TextAlign = ContentAlignment.MiddleRight;
			//
			// label5
			//
			this.label5.AutoSize = true;
			this.label5.Font = new Font("メイリオ", 10.5f, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
			this.label5.Location = new Point(244, 84);
			this.label5.Name = "label5";
			this.label5.Size = new Size(24, 21);
			this.label5.TabIndex = 11;
			this.label5.Text = "ー";
			this.label5.TextAlign = ContentAlignment.MiddleRight;
			//
			// TxtLicense2
			//
			this.TxtLicense2.BorderStyle = BorderStyle.FixedSingle;
			this.TxtLicense2.Font = new Font("メイリオ", 10.5f, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
			this.TxtLicense2.ImeMode = ImeMode.Alpha;
			this.TxtLicense2.Location = new Point(273, 80);
			this.TxtLicense2.MaxLength = 4;
			this.TxtLicense2.Name = "TxtLicense2";
			this.TxtLicense2.ReadOnly = true;
			this.TxtLicense2.Size = new Size(94, 28);
			this.TxtLicense2.TabIndex = 12;
			this.TxtLicense2.TextAlign = HorizontalAlignment.Center;
			//
			// label8
			//
			this.label8.AutoSize = true;
			this.label8.Font = new Font("メイリオ", 10.5f, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
			this.label8.Location = new Point(372, 84);
			this.label8.Name = "label8";
			this.label8.Size = new Size(24, 21);
			this.label8.TabIndex = 13;
			this.label8.Text = "ー";
			this.label8.TextAlign = ContentAlignment.MiddleRight;
			//
			// TxtLicense3
			//
			this.TxtLicense3.BorderStyle = BorderStyle.FixedSingle;
			this.TxtLicense3.Font = new Font("メイリオ", 10.5f, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
			this.TxtLicense3.ImeMode = ImeMode.Alpha;
			this.TxtLicense3.Location = new Point(401, 80);
			this.TxtLicense3.MaxLength = 4;
			this.TxtLicense3.Name = "TxtLicense3";
			this.TxtLicense3.ReadOnly = true;
			this.TxtLicense3.Size = new Size(94, 28);
			this.TxtLicense3.TabIndex = 14;
			this.TxtLicense3.TextAlign = HorizontalAlignment.Center;
			//
			// label9
			//
			this.label9.AutoSize = true;
			this.label9.Font = new Font("メイリオ", 10.5f, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
			this.label9.Location = new Point(500, 84);
			this.label9.Name = "label9";
			this.label9.Size = new Size(24, 21);
			this.label9.TabIndex = 15;
			this.label9.Text = "ー";
			this.label9.TextAlign = ContentAlignment.MiddleRight;
			//
			// TxtLicense4
			//
			this.TxtLicense4.BorderStyle = BorderStyle.FixedSingle;
			this.TxtLicense4.Font = new Font("メイリオ", 10.5f, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
			this.TxtLicense4.ImeMode = ImeMode.Alpha;
			this.TxtLicense4.Location = new Point(529, 80);
			this.TxtLicense4.MaxLength = 5;
			this.TxtLicense4.Name = "TxtLicense4";
			this.TxtLicense4.ReadOnly = true;
			this.TxtLicense4.Size = new Size(98, 28);
			this.TxtLicense4.TabIndex = 16;
			this.TxtLicense4.TextAlign = HorizontalAlignment.Center;
			//
			// BtnActivate
			//
			this.BtnActivate.BackColor = Color.FromArgb(192, 0, 0);
			this.BtnActivate.FlatAppearance.BorderColor = Color.FromArgb(5, 158, 29);
			this.BtnActivate.Font = new Font("メイリオ", 10.5f, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
			this.BtnActivate.ForeColor = Color.White;
			this.BtnActivate.Location = new Point(270, 130);
			this.BtnActivate.Name = "BtnActivate";
			this.BtnActivate.Padding = new Padding(0, 1, 0, 0);
			this.BtnActivate.Size = new Size(140, 29);
			this.BtnActivate.TabIndex = 17;
			this.BtnActivate.Text = "再有効化";
			this.BtnActivate.UseVisualStyleBackColor = false;
			this.BtnActivate.Click += new EventHandler(this.BtnActivate_Click);
			//
			// FormActivation
			//
			this.AutoScaleDimensions = new SizeF(6f, 12f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.FromArgb(227, 249, 255);
			this.ClientSize = new Size(664, 181);
			this.Controls.Add(this.BtnActivate);
			this.Controls.Add(this.TxtLicense4);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.TxtLicense3);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.TxtLicense2);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.LblLicense);
			this.Controls.Add(this.TxtLicense1);
			this.Controls.Add(this.TxtOrder);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.BtnClose);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.Icon = (Icon)resources.GetObject("$this.Icon");
			this.MaximizeBox = false;
			this.Name = "FormActivation";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "採点 for マークシート読取君 - ライセンスキー再有効化";
			this.Load += new EventHandler(this.FormSettings_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
