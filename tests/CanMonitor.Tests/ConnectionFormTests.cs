/*
 * Covers ConnectionForm both when MainForm starts without a connection and when toolbar button 2
 * opens it again. Shown checks that the form is visible, the main group is hidden and button 2 is
 * disabled. AssertClosed checks the reverse once the form is disposed.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

public class ConnectionFormTests
{
    private static ConnectionForm Shown(MainForm form)
    {
        ConnectionForm connection = Ui.Get<ConnectionForm>(form, "connectionForm");
        Assert.True(connection.Visible);
        Assert.False(Ui.Get<GroupBox>(form, "mainGroup").Visible);
        Assert.False(Ui.Enabled(form, 2));
        return connection;
    }

    private static List<string> Press(ConnectionForm connection, string button)
    {
        return Ui.Answering(() => Ui.Get<Button>(connection, button).PerformClick());
    }

    private static void AssertClosed(MainForm form, ConnectionForm connection)
    {
        Assert.True(connection.IsDisposed);
        Assert.True(Ui.Get<GroupBox>(form, "mainGroup").Visible);
        Assert.True(Ui.Enabled(form, 2));
    }

    [Fact]
    public void WithoutArgumentsTheChoiceOfTheConnectionFormIsApplied()
    {
        // The form is expected to be showing from the start when MainForm gets an empty port, a
        // zero rate and protocol, an unknown interface and false as the last argument.
        using (MainForm form = Ui.Start(string.Empty, 0, 0, Program.ConnectionType.Inconnue, false))
        {
            ConnectionForm connection = Shown(form);
            Ui.Get<RadioButton>(connection, "mvciRadioButton").Checked = true;
            // Protocol index 3 is applied as protocol 9; the other test pairs protocol 7 with
            // index 1.
            Ui.Get<ComboBox>(connection, "protocolComboBox").SelectedIndex = 3;
            Assert.Empty(Press(connection, "okButton"));
            AssertClosed(form, connection);
            Assert.Equal(Program.ConnectionType.MVCI_32bits, Program.SelectedInterface);
            Assert.Equal(9, Program.ProtocolId);
            TextBox identifier = Ui.Get<TextBox>(form, "textBox1");
            // After a protocol 9 choice the identifier box takes eight characters, matching the
            // eight-digit identifiers checked for protocol 9 in RulesTests.
            Assert.Equal(8, identifier.MaxLength);
            Assert.Equal(Ui.Text(1721194527), identifier.Text);
            Assert.EndsWith(Program.ConnectionType.MVCI_32bits + Ui.Text(1721195516) + "9" + Ui.Text(1721195488), SerialTests.Status(form));
        }
    }

    [Fact]
    public void ToolbarOpensItAgainAndItRefusesAPortThatIsNotCom()
    {
        using (MainForm form = Ui.Start("/dev/null", 38400, 7, Program.ConnectionType.STN_Usb_16_bits))
        {
            Ui.Click(form, 2);
            ConnectionForm connection = Shown(form);
            Assert.True(Ui.Get<RadioButton>(connection, "stnUsbRadioButton").Checked);
            Assert.Equal(1, Ui.Get<ComboBox>(connection, "protocolComboBox").SelectedIndex);
            ComboBox ports = Ui.Get<ComboBox>(connection, "portComboBox");
            // With a /dev/ttyUSB0 entry selected, OK shows one message and leaves the form open;
            // Cancel then closes it without any message.
            ports.SelectedIndex = ports.Items.Add("/dev/ttyUSB0");
            Assert.Equal(new List<string> { Ui.Text(1721190787) }, Press(connection, "okButton"));
            Assert.True(connection.Visible);
            Assert.Empty(Press(connection, "cancelButton"));
            AssertClosed(form, connection);
        }
    }
}
