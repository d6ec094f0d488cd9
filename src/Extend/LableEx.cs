/*
 * Label drawn with a one-pixel frame in BorderColor over its normal label painting.
 */
namespace BelbeLio.Extend
{
    using System.Drawing;

    using System.Windows.Forms;

    public class LableEx : Label
    {
		// 枠の色
		public Color BorderColor { get; set; }

        public LableEx()
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            this.AutoSize = false;
            Pen p = new Pen(this.BorderColor, 1);
            // Width - 1 and Height - 1 keep the right and bottom edges of the frame inside the
            // control.
            e.Graphics.DrawRectangle(p, 0, 0, this.Width - 1, this.Height - 1);
            p.Dispose();
        }

    }
}
