/*
 * Connects MainForm to the Python adapter's pseudo-terminal through toolbar button 0 and pins the
 * exact lines the adapter receives. It covers USB and Bluetooth connects, failing ports,
 * disconnecting, the question asked on closing and on exit, and the return codes of ReadResponses.
 * Connected leaves a form connected with its status checked, and AssertDisconnected checks button
 * 0's text and that buttons 1 and 3 are disabled.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CanMonitor;
using Xunit;

public class SerialTests
{
    internal static string Status(MainForm form)
    {
        return Ui.Get<ToolStripStatusLabel>(form, "StatusLabel").Text;
    }

    internal static MainForm Connected(Adapter adapter, int protocol, Program.ConnectionType type)
    {
        MainForm form = Ui.Start(adapter.Port, 38400, protocol, type);
        Ui.Click(form, 0);
        Assert.Equal(Ui.Text(1721189173), Status(form));
        return form;
    }

    private static void AssertDisconnected(MainForm form)
    {
        Assert.Equal(Ui.Text(1721194999), Ui.Get<ToolBar>(form, "toolBar1").Buttons[0].Text);
        Assert.False(Ui.Enabled(form, 1));
        Assert.False(Ui.Enabled(form, 3));
    }

    [Fact]
    public void ConnectsOverUsbSwitchingTheBaudRate()
    {
        using (Adapter adapter = new Adapter())
        using (MainForm form = Connected(adapter, 6, Program.ConnectionType.STN_Usb_16_bits))
        {
            Assert.True(Ui.Enabled(form, 1));
            Assert.True(Ui.Enabled(form, 3));
            // Connecting stores one channel setting, whose value is the text checked here.
            Assert.Single(MainForm.ChannelConfigs);
            Assert.Equal(Ui.Text(1721189354), MainForm.ChannelConfigs[0].Value);
            // This is the whole USB sequence in order. The protocol command carries 6, and the
            // header command carries three characters of another text, starting at its index 1.
            Assert.Equal(new List<string>
            {
                Ui.Text(1721194899), Ui.Text(1721189378), Ui.Text(1721189414), Ui.Text(1721189885), Ui.Text(1721189769), string.Empty,
                Ui.Text(1721190137), Ui.Text(1721188986) + "6", Ui.Text(1721188885), Ui.Text(1721188902) + Ui.Text(1721194617).Substring(1, 3),
                Ui.Text(1721192903), Ui.Text(1721192870), Ui.Text(1721192787), Ui.Text(1721189324)
            }, adapter.Lines);
            // The file at MainForm.LogPath contains the checked text after connecting.
            Assert.Contains(Ui.Text(1721189720), File.ReadAllText(MainForm.LogPath));
        }
    }

    [Fact]
    public void ConnectsOverBluetoothWithAnExtendedHeader()
    {
        using (Adapter adapter = new Adapter())
        using (MainForm form = Connected(adapter, 10, Program.ConnectionType.STN_Bluetooth_16bits))
        {
            List<string> lines = adapter.Lines;
            // Over Bluetooth, the line sent in fifth place in the USB sequence is not sent, and
            // protocol 10 goes out as the hex digit A.
            Assert.DoesNotContain(Ui.Text(1721189769), lines);
            Assert.Contains(Ui.Text(1721188986) + "A", lines);
            // Characters 2 to 7 of the eight-character identifier text go to the header command
            // and the first two go to the priority command. This is the same split as an extended
            // send.
            Assert.Contains(Ui.Text(1721188902) + Ui.Text(1721194527).Substring(2, 6), lines);
            Assert.Contains(Ui.Text(1721189329) + Ui.Text(1721194527).Substring(0, 2), lines);
            Assert.Equal(Ui.Text(1721189348), lines[lines.Count - 1]);
            Assert.Equal(Ui.Text(1721194527), MainForm.ChannelConfigs[0].Value);
            Assert.True(Ui.Enabled(form, 1));
        }
    }

    [Fact]
    public void FailedConnectionsReturnToTheDisconnectedState()
    {
        // A port that cannot be opened sets its own status text and returns to the disconnected
        // state.
        using (MainForm form = Ui.Start("/dev/no-such-port", 38400, 6, Program.ConnectionType.STN_Usb_16_bits))
        {
            Ui.Click(form, 0);
            Assert.Equal(Ui.Text(1721189463), SerialTests.Status(form));
            AssertDisconnected(form);
        }
        // With the adapter started with --elm, connecting shows one message, closes the port again
        // and ends in the disconnected state.
        using (Adapter adapter = new Adapter("--elm"))
        using (MainForm form = Ui.Start(adapter.Port, 38400, 6, Program.ConnectionType.STN_Bluetooth_16bits))
        {
            Assert.Equal(new List<string> { Ui.Text(1721189667) }, Ui.Click(form, 0));
            Assert.Equal(Ui.Text(1721189634), Status(form));
            Assert.False(MainForm.Port.IsOpen);
            AssertDisconnected(form);
        }
    }

    [Fact]
    public void DisconnectSendsTheClosingCommandAndClosesThePort()
    {
        using (Adapter adapter = new Adapter())
        using (MainForm form = Connected(adapter, 6, Program.ConnectionType.STN_Bluetooth_16bits))
        {
            int before = adapter.Lines.Count;
            Ui.Click(form, 0);
            // Disconnecting writes one line, the same one that opens the connect sequence, and
            // closes the port.
            Assert.Equal(new List<string> { Ui.Text(1721194899) }, adapter.LinesSince(before));
            Assert.False(MainForm.Port.IsOpen);
            Assert.Equal(Ui.Text(1721194753), Status(form));
            AssertDisconnected(form);
        }
    }

    [Fact]
    public void ClosingAsksFirstAndThenClosesThePort()
    {
        using (Adapter adapter = new Adapter())
        using (MainForm form = Connected(adapter, 6, Program.ConnectionType.STN_Bluetooth_16bits))
        {
            int before = adapter.Lines.Count;
            // Answering No keeps the form open and writes nothing; answering Yes writes the
            // disconnect line and closes the port.
            Assert.Equal(new List<string> { Ui.Text(1721188780) }, Ui.Answering(form.Close, DialogResult.No));
            Assert.True(form.Visible);
            Assert.Empty(adapter.LinesSince(before));
            Ui.Answering(form.Close, DialogResult.Yes);
            Assert.Equal(new List<string> { Ui.Text(1721194899) }, adapter.LinesSince(before));
            Assert.False(MainForm.Port.IsOpen);
        }
    }

    [Fact]
    public void ExitAsksFirstAndThenClosesThePort()
    {
        using (Adapter adapter = new Adapter())
        {
            int before = 0;
            // Exit disposes the form. The form is created and exited inside Ui.OnOwnThread, and
            // the adapter's lines are read after that returns.
            Ui.OnOwnThread(() =>
            {
                MainForm form = Connected(adapter, 6, Program.ConnectionType.STN_Bluetooth_16bits);
                before = adapter.Lines.Count;
                Assert.Equal(new List<string> { Ui.Text(1721188780) }, Ui.Click(form, 6, DialogResult.Yes));
                Assert.True(form.IsDisposed);
            });
            Assert.Equal(new List<string> { Ui.Text(1721194899) }, adapter.LinesSince(before));
            Assert.False(MainForm.Port.IsOpen);
        }
    }

    [Fact]
    public void ReadResponsesReportsLinesMarkerAndTimeout()
    {
        using (Adapter adapter = new Adapter())
        using (MainForm form = Connected(adapter, 6, Program.ConnectionType.STN_Bluetooth_16bits))
        {
            LabeledCode[] replies;
            // lines is both in and out: it is passed as the count to wait for and comes back as
            // the count read, and the last argument is a time limit.
            uint lines = 1u;
            MainForm.Port.WriteLine(Ui.Text(1721192903));
            Assert.Equal(0u, MainForm.ReadResponses(out replies, ref lines, 1000u));
            Assert.Equal(1u, lines);
            Assert.Equal(Ui.Text(1721194335), replies[0].Name);

            MainForm.Port.WriteLine(Ui.Text(1721189769));
            // The same command gives 1 when one line is asked for and 3 when two are, with lines
            // set back to 1; an empty line gives 0.
            Assert.Equal(1u, MainForm.ReadResponses(out replies, ref lines, 300u));
            Assert.Equal(1u, lines);

            MainForm.Port.WriteLine(string.Empty);
            Assert.Equal(0u, MainForm.ReadResponses(out replies, ref lines, 300u));

            lines = 2u;
            MainForm.Port.WriteLine(Ui.Text(1721189769));
            Assert.Equal(3u, MainForm.ReadResponses(out replies, ref lines, 300u));
            Assert.Equal(1u, lines);

            lines = 0u;
            // With nothing written and no line asked for, the call returns 7 and the first reply's
            // name is empty.
            Assert.Equal(7u, MainForm.ReadResponses(out replies, ref lines, 300u));
            Assert.Equal(string.Empty, replies[0].Name);
        }
    }
}
