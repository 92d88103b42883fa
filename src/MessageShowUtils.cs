/*
 * Provides extension methods that show a success or failure message box for a form. The text goes
 * through string.Format only when args are given, so braces in a plain message are shown as they
 * are. The box is shown through form.Invoke on the form's UI thread, which waits until the box is
 * closed, so the returned result is the button pressed.
 */
using System.Windows.Forms;

namespace Kingdee.BOS.EncryptConfiguration.Tools
{
    public static class MessageShowUtils
    {
        public static DialogResult ShowSuccesMessage(this Form form, string msgFromat, params string[] args)
        {
            string msg = msgFromat;
            if (args != null && args.Length > 0)
            {
                msg = string.Format(msg, args);
            }
            DialogResult dialogResult = DialogResult.None;
            form.Invoke(new System.Action(() =>
            {
                dialogResult = MessageBox.Show(msg, "成功");
            }));

            return dialogResult;
        }
        public static DialogResult ShowFailMessage(this Form form, string msgFromat, params string[] args)
        {
            string msg = msgFromat;
            if (args != null && args.Length > 0)
            {
                msg = string.Format(msg, args);
            }
            DialogResult dialogResult = DialogResult.None;

            form.Invoke(new System.Action(() =>
            {
                dialogResult = MessageBox.Show(msg, "失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }));
            return dialogResult;
        }
    }
}
