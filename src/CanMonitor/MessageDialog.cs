using System;
using System.Windows.Forms;

namespace CanMonitor
{
    internal static class MessageDialog
    {
        /// <summary>
        /// Asks the user to confirm sending a frame. Only DialogResult.OK lets the send go on.
        /// </summary>
        public static DialogResult Confirm(string caption)
        {
            return MessageBox.Show(StringLookup.GetString(1721193781), caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
        }
    }
}
