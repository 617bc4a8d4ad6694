/*
 * Checks MainForm's input rules without a device. Frames are fed to private methods through
 * Ui.Call and Ui.Set, and the send checks run by calling OkButton_Click directly with the
 * confirmation answered OK.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CanMonitor;
using Xunit;

public class RulesTests
{
    [Fact]
    public void FramesAreGroupedByIdentifierAndShortOnesDropped()
    {
        using (MainForm form = Ui.Start("/dev/null", 38400, 6, Program.ConnectionType.STN_Usb_16_bits))
        {
            Ui.Call(form, "AddFrame", new LabeledCode("7E8 01", 1u));
            Ui.Call(form, "AddFrame", new LabeledCode("7E9 02", 2u));
            Ui.Call(form, "AddFrame", new LabeledCode("7E8 03", 3u));
            // The frame with the two-character identifier 7E and the empty frame are dropped,
            // leaving three of the five.
            Ui.Call(form, "AddFrame", new LabeledCode("7E 04", 4u));
            Ui.Call(form, "AddFrame", new LabeledCode(string.Empty, 5u));
            Assert.Equal(3, MainForm.Frames.Count);
            // Groups keep first-seen order, and 7E8's group holds the frames stamped 1 and 3.
            Assert.Equal(new[] { "7E8", "7E9" }, MainForm.FrameGroups.Select(group => group.GroupName));
            Assert.Equal(new uint[] { 1u, 3u }, MainForm.FrameGroups[0].Ports.Select(frame => frame.Code));
        }
    }

    [Fact]
    public void ReceivedTextBecomesFramesOnlyOnceItsLineIsComplete()
    {
        using (MainForm form = Ui.Start("/dev/null", 38400, 6, Program.ConnectionType.STN_Usb_16_bits))
        {
            // Text with no carriage return yields no frame.
            Ui.Set(form, "receiveBuffer", "7E8 01");
            Ui.Call(form, "ProcessReceiveBuffer");
            Assert.Empty(MainForm.Frames);
            // The two complete lines become frames while the trailing 7E stays in the buffer. The
            // next call completes it as 7E8 03 and leaves the buffer empty.
            Ui.Set(form, "receiveBuffer", "7E8 01\r7E9 02\r7E");
            Ui.Call(form, "ProcessReceiveBuffer");
            Ui.Set(form, "receiveBuffer", Ui.Get<string>(form, "receiveBuffer") + "8 03\r");
            Ui.Call(form, "ProcessReceiveBuffer");
            Assert.Equal(new[] { "7E8 01", "7E9 02", "7E8 03" }, MainForm.Frames.Select(frame => frame.Name));
            Assert.Equal(string.Empty, Ui.Get<string>(form, "receiveBuffer"));
        }
    }

    [Fact]
    public void LengthBoxRefusesTextAndLengthsAboveEight()
    {
        using (MainForm form = Ui.Start("/dev/null", 38400, 6, Program.ConnectionType.STN_Usb_16_bits))
        {
            TextBox length = Ui.Get<TextBox>(form, "CanMessageTextBox");
            List<string> refused = new List<string> { Ui.Text(1721191628) };
            // "A" and "9" each bring one refusal and reset the box to the same text, while "3" is
            // taken without a message.
            Assert.Equal(refused, Ui.Answering(() => length.Text = "A"));
            Assert.Equal(Ui.Text(1721188668), length.Text);
            Assert.Equal(refused, Ui.Answering(() => length.Text = "9"));
            Assert.Equal(Ui.Text(1721188668), length.Text);
            Assert.Empty(Ui.Answering(() => length.Text = "3"));
            bool[] enabled = Enumerable.Range(1, 8).Select(box => Ui.Get<TextBox>(form, "CanMsgTextBox" + box).Enabled).ToArray();
            // With a length of 3, only the last three data boxes, 6 to 8, are enabled.
            Assert.Equal(new[] { false, false, false, false, false, true, true, true }, enabled);
        }
    }

    /// <summary>
    /// Protocol 6 refuses 0800 (2048) and a lowercase 7e0 with one message, and protocol 9 refuses
    /// 20000000 and 1G000000 with another.
    /// </summary>
    [Theory]
    [InlineData(6, "0800", 1721192085)]
    [InlineData(6, "7e0", 1721192085)]
    [InlineData(9, "20000000", 1721192018)]
    [InlineData(9, "1G000000", 1721192018)]
    public void IdentifiersAboveTheirLimitAreRefused(int protocol, string identifier, int message)
    {
        using (MainForm form = Ui.Start("/dev/null", 38400, protocol, Program.ConnectionType.STN_Usb_16_bits))
        {
            Ui.Get<TextBox>(form, "textBox1").Text = identifier;
            List<string> shown = Ui.Answering(() => Ui.Call(form, "OkButton_Click", null, System.EventArgs.Empty), DialogResult.OK);
            // The confirmation prompt comes first and the refusal second. Nothing reaches the sent
            // table, and the OK button stays enabled.
            Assert.Equal(new List<string> { Ui.Text(1721193781), Ui.Text(message) }, shown);
            Assert.Empty(Ui.Get<System.Data.DataTable>(form, "sentTable").Rows);
            Assert.True(Ui.Get<Button>(form, "OkButton").Enabled);
        }
    }

    [Fact]
    public void ADataByteThatIsNotHexIsRefused()
    {
        using (MainForm form = Ui.Start("/dev/null", 38400, 6, Program.ConnectionType.STN_Usb_16_bits))
        {
            // G is not a hex digit, so this byte is refused after the confirmation.
            Ui.Get<TextBox>(form, "CanMsgTextBox8").Text = "G1";
            List<string> shown = Ui.Answering(() => Ui.Call(form, "OkButton_Click", null, System.EventArgs.Empty), DialogResult.OK);
            Assert.Equal(new List<string> { Ui.Text(1721193781), Ui.Text(1721188660) }, shown);
        }
    }
}
