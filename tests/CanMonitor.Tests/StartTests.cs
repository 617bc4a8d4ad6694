/*
 * Starts MainForm through Ui.Start as though Program had parsed port, baud rate, protocol and
 * interface arguments, then checks the status label, the identifier box, the window title, a
 * received-table column and the log file against StringLookup texts.
 */
using System.Data;
using System.Windows.Forms;
using Xunit;

public class StartTests
{
    [Fact]
    public void MainWindowFollowsItsArguments()
    {
        using (MainForm form = Ui.Start("/dev/null", 38400, 8, Program.ConnectionType.STN_Usb_16_bits))
        {
            // Expects port, baud rate, connection type and protocol, in that order, joined by
            // looked-up separators.
            Assert.Equal("/dev/null" + Ui.Text(1721195486) + "38400" + Ui.Text(1721195479) + Program.ConnectionType.STN_Usb_16_bits + Ui.Text(1721195516) + "8" + Ui.Text(1721195488), Ui.Get<ToolStripStatusLabel>(form, "StatusLabel").Text);
            TextBox identifier = Ui.Get<TextBox>(form, "textBox1");
            Assert.Equal(Ui.Text(1721194617), identifier.Text);
            Assert.Equal(4, identifier.MaxLength);
            Assert.Equal(Ui.Text(1721194340), form.Text);
            Assert.Equal(Ui.Text(1721195436), Ui.Get<DataTable>(form, "receivedTable").Columns[1].ColumnName);
            // The log is read only after Start has shown the form and pumped messages.
            string log = System.IO.File.ReadAllText(MainForm.LogPath);
            Assert.Contains(Ui.Text(1721195072), log);
            Assert.Contains(Ui.Text(1721194612) + "8", log);
        }
    }
}
