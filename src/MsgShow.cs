/*
 * Wraps MessageBox for error, result and Yes/No/Cancel dialogs. Each is shown with
 * DefaultDesktopOnly and the first button as default.
 */
using System.Windows.Forms;

namespace ATversiondown
{
    class MsgShow
    {
        /// <summary>
        /// Error msg
        /// </summary>
        /// <param name="msg"></param>
        public static void Err(string msg)
        {
            // Blocks until the user presses OK.
            MessageBox.Show(msg, "エラー",
                MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
        }


        /// <summary>
        /// Result msg
        /// </summary>
        /// <param name="msg"></param>
        public static void Result(string msg)
        {
            MessageBox.Show(msg, "結果",
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
        }


        /// <summary>
        /// YNC
        /// </summary>
        /// <param name="title"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static (string, bool) ConfirmYNC(string title, string msg)
        {
            // MessageBox.Show takes the message text before the title, the reverse of this
            // method's parameter order.
            DialogResult result = MessageBox.Show(msg, title,
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);

            // Only Yes gives true. No and Cancel both give false, so the string is what tells them
            // apart.
            if (result == DialogResult.Yes)
            {
                return ("YES", true);
            }
            else if (result == DialogResult.No)
            {
                return ("NO", false);
            }
            else
            {
                return ("CANCEL", false);
            }
        }


    }
}
