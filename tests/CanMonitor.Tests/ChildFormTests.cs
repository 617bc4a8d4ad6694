/*
 * Opens each child form from MainForm's toolbar on a /dev/null port and checks that the main group
 * is hidden while the form shows. It then closes the form through its own OK button, after which
 * the form is disposed and the main group is shown again.
 */
using System.Windows.Forms;
using CanMonitor;
using Xunit;

public class ChildFormTests
{
    [Fact]
    public void RecordEditorKeepsTheEditAndClosesThroughItsOk()
    {
        using (MainForm form = Ui.Start("/dev/null", 38400, 6, Program.ConnectionType.STN_Usb_16_bits))
        {
            // Nothing has connected here, so the list is filled by hand before the editor copies
            // it into its grid.
            MainForm.ChannelConfigs.Add(new RecordInfo(1u, Ui.Text(1721189360), Ui.Text(1721189354)));
            Ui.Click(form, 3);
            RecordEditorForm editor = Ui.Get<RecordEditorForm>(form, "recordEditorForm");
            Assert.False(Ui.Get<GroupBox>(form, "mainGroup").Visible);
            Assert.False(Ui.Enabled(form, 3));
            DataGridView grid = Ui.Get<DataGridView>(editor, "recordGridView");
            Assert.Equal(Ui.Text(1721189354), grid.Rows[0].Cells[2].Value);
            // The edit is left uncommitted, so the value checked below depends on the editor's OK
            // calling EndEdit.
            grid.CurrentCell = grid.Rows[0].Cells[2];
            grid.BeginEdit(true);
            grid.EditingControl.Text = "7E0";
            Ui.Answering(() => Ui.Get<Button>(editor, "okButton").PerformClick());
            Assert.Equal("7E0", MainForm.ChannelConfigs[0].Value);
            Assert.Equal(Ui.Text(1721189360), MainForm.ChannelConfigs[0].Name);
            Assert.True(editor.IsDisposed);
            Assert.True(Ui.Get<GroupBox>(form, "mainGroup").Visible);
            Assert.True(Ui.Enabled(form, 3));
        }
    }

    [Fact]
    public void OptionDialogShowsTheOptionsAndClosesThroughItsOk()
    {
        using (MainForm form = Ui.Start("/dev/null", 38400, 7, Program.ConnectionType.STN_Bluetooth_16bits))
        {
            Ui.Click(form, 4);
            OptionDialog options = Ui.Get<OptionDialog>(form, "optionDialog");
            Assert.False(Ui.Get<GroupBox>(form, "mainGroup").Visible);
            // The labels show the values passed to Ui.Start: the interface name, the port, 38400
            // and protocol 7, each as text.
            Assert.Equal(Program.ConnectionType.STN_Bluetooth_16bits.ToString(), Ui.Get<Label>(options, "interfaceValueLabel").Text);
            Assert.Equal("/dev/null", Ui.Get<Label>(options, "portValueLabel").Text);
            Assert.Equal("38400", Ui.Get<Label>(options, "baudRateValueLabel").Text);
            Assert.Equal("7", Ui.Get<Label>(options, "protocolValueLabel").Text);
            Ui.Answering(() => Ui.Get<Button>(options, "okButton").PerformClick());
            Assert.True(options.IsDisposed);
            Assert.True(Ui.Get<GroupBox>(form, "mainGroup").Visible);
        }
    }
}
