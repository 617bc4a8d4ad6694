/*
 * Runs MainForm against the Python adapter with monitoring on. Monitoring connects over Bluetooth,
 * starts monitoring from toolbar button 1 and pumps events for 1.2 seconds so the frames file has
 * time to arrive. The tests then check the received grid, the lines that a stop and a send write
 * to the adapter, when the identifier's header is sent, and what reset clears.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using Xunit;

public class MonitorTests
{
    /// <summary>
    /// Five frames on two identifiers, 7E8 three times and 7E9 twice. They are written once to a
    /// temporary file that the tests share and pass with --frames.
    /// </summary>
    private static readonly string FramesFile = Adapter.Frames("7E8 03 41 0D 00", "7E9 02 01 00", "7E8 03 41 0D 01", "7E9 02 01 01", "7E8 03 41 0D 02");

    private static DataTable Table(MainForm form, string name)
    {
        return Ui.Get<DataTable>(form, name);
    }

    private static MainForm Monitoring(Adapter adapter, int protocol)
    {
        MainForm form = SerialTests.Connected(adapter, protocol, Program.ConnectionType.STN_Bluetooth_16bits);
        Ui.Click(form, 1);
        Assert.Equal(Ui.Text(1721190097), SerialTests.Status(form));
        Ui.Pump(1200);
        return form;
    }

    private static List<string> Send(MainForm form, DialogResult answer)
    {
        return Ui.Answering(() => Ui.Get<Button>(form, "OkButton").PerformClick(), answer);
    }

    [Fact]
    public void MonitoringCountsTheFramesOfEachIdentifierAndStops()
    {
        using (Adapter adapter = new Adapter("--frames", FramesFile))
        using (MainForm form = Monitoring(adapter, 6))
        {
            DataTable received = Table(form, "receivedTable");
            Assert.Equal(2, received.Rows.Count);
            // There is one row per identifier, in first-seen order, and each row holds the data
            // bytes of its identifier's last frame: 02 for 7E8 and 01 for 7E9.
            Assert.Equal(new object[] { "0", Ui.Text(1721188705) + "7E8", "3", "03", "41", "0D", "02" }, received.Rows[0].ItemArray.Take(7));
            Assert.Equal(new object[] { "1", Ui.Text(1721188705) + "7E9", "2", "02", "01", "01" }, received.Rows[1].ItemArray.Take(6));
            Assert.False(Ui.Enabled(form, 4));

            int before = adapter.Lines.Count;
            Ui.Click(form, 1);
            // Stopping writes the same command twice and enables toolbar button 4 again.
            Assert.Equal(new List<string> { Ui.Text(1721190137), Ui.Text(1721190137) }, adapter.LinesSince(before));
            Assert.True(Ui.Enabled(form, 4));
            Assert.Equal(Ui.Text(1721190131), SerialTests.Status(form));
            // With the handler detached, a reply is left to ReadResponses.
            Ui.Pump(300);
            // Anything still pending from monitoring is discarded, so ReadResponses sees only the
            // reply to the command written next.
            MainForm.Port.DiscardInBuffer();
            CanMonitor.LabeledCode[] replies;
            uint lines = 1u;
            MainForm.Port.WriteLine(Ui.Text(1721192903));
            Assert.Equal(0u, MainForm.ReadResponses(out replies, ref lines, 1000u));
            Assert.Equal(Ui.Text(1721194335), replies[0].Name);
        }
    }

    [Fact]
    public void SendingSetsTheHeaderOfANewIdentifierOnly()
    {
        using (Adapter adapter = new Adapter())
        using (MainForm form = Monitoring(adapter, 6))
        {
            Ui.Get<TextBox>(form, "textBox1").Text = "7E0";
            Ui.Get<TextBox>(form, "CanMessageTextBox").Text = "3";
            Ui.Get<TextBox>(form, "CanMsgTextBox8").Text = "01";
            Ui.Get<TextBox>(form, "CanMsgTextBox7").Text = "A2";
            Ui.Get<TextBox>(form, "CanMsgTextBox6").Text = "03";
            // A length of 3 enables boxes 6 to 8. Their bytes go out from box 8 down to box 6,
            // each followed by a space.
            string data = "01 A2 03 ";
            string leave = Ui.Text(1721192363);

            int before = adapter.Lines.Count;
            Assert.Single(Send(form, DialogResult.OK));
            // The first send of 7E0 writes the header command and one more command between the two
            // leave-and-data pairs. The sent row shows the identifier padded to 07E0.
            Assert.Equal(new List<string> { leave, Ui.Text(1721188902) + "7E0", data, Ui.Text(1721194790), leave, data }, adapter.LinesSince(before));
            DataTable sent = Table(form, "sentTable");
            Assert.Equal(new object[] { Ui.Text(1721188705) + "07E0", "3", "1", "01", "A2", "03", string.Empty }, sent.Rows[0].ItemArray.Take(7).Select(cell => cell is System.DBNull ? string.Empty : cell));

            before = adapter.Lines.Count;
            Send(form, DialogResult.OK);
            // Sending to the same identifier again writes no header, and the count in column 2 of
            // its row goes from 1 to 2.
            Assert.Equal(new List<string> { leave, data, leave, data }, adapter.LinesSince(before));
            Assert.Single(sent.Rows);
            Assert.Equal("2", sent.Rows[0][2]);

            before = adapter.Lines.Count;
            // Cancelling the confirmation writes nothing and leaves the count unchanged.
            Send(form, DialogResult.Cancel);
            Assert.Empty(adapter.LinesSince(before));
            Assert.Equal("2", sent.Rows[0][2]);
            Assert.Equal(Ui.Text(1721188634), SerialTests.Status(form));
        }
    }

    [Fact]
    public void SendingAnExtendedIdentifierSetsHeaderAndPriority()
    {
        using (Adapter adapter = new Adapter())
        using (MainForm form = Monitoring(adapter, 9))
        {
            Ui.Get<TextBox>(form, "textBox1").Text = "18DA10F1";
            int before = adapter.Lines.Count;
            Send(form, DialogResult.OK);
            List<string> lines = adapter.LinesSince(before);
            // The eight-digit identifier 18DA10F1 is split: the header command takes DA10F1 and
            // the priority command takes 18.
            Assert.Equal(Ui.Text(1721188902) + "DA10F1", lines[1]);
            Assert.Equal(Ui.Text(1721189329) + "18", lines[2]);
            Assert.Equal(Ui.Text(1721188705) + "18DA10F1", Table(form, "sentTable").Rows[0][0]);
        }
    }

    [Fact]
    public void ResetEmptiesBothGridsAndTheFrameLists()
    {
        using (Adapter adapter = new Adapter("--frames", FramesFile))
        using (MainForm form = Monitoring(adapter, 6))
        {
            Send(form, DialogResult.OK);
            Assert.NotEmpty(MainForm.FrameGroups);
            // Toolbar button 5 asks one question; answered OK, it empties both tables and the
            // static frame lists.
            Assert.Equal(new List<string> { Ui.Text(1721189969) }, Ui.Click(form, 5, DialogResult.OK));
            Assert.Empty(Table(form, "receivedTable").Rows);
            Assert.Empty(Table(form, "sentTable").Rows);
            Assert.Empty(MainForm.FrameGroups);
            Assert.Empty(MainForm.Frames);
        }
    }
}
