namespace BelbeLio.Extend
{
    using System.Windows.Forms;

    /// <summary>
    /// A form whose closing by the user (title-bar button, Alt+F4) can be refused: after
    /// DisableCloseMenu it closes only once EnableClose has been set true.
    /// </summary>
    public class FormEx : Form
    {
        // 閉じる許可
        public bool EnableClose { get; set; } = true;

        /// <summary>
        /// 閉じるを無効にする
        /// </summary>
        public void DisableCloseMenu()
        {
            EnableClose = false;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!EnableClose)
            {
                e.Cancel = true;
            }
            base.OnFormClosing(e);
        }
    }
}
