/*
 * Monitors bus frames through either a text-command serial adapter or a pass-thru device, and
 * Program.SelectedInterface picks the path at each step. The toolbar connects, starts or stops
 * monitoring, opens child setup forms and clears data. Incoming frames arrive on the serial port's
 * event thread or on a BackgroundWorker, pass through AddFrame into the shared FrameGroups list
 * under tableLock, and timer2_Tick copies each group's count and latest bytes into the received
 * grid every 500 ms. OkButton_Click builds one frame from the edit boxes, records it in the sent
 * grid and writes it out. Every step is appended to a text log.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;

using CanMonitor;

/// <summary>
/// Main MDI window. Its public static fields let code outside this form reach the open port, the
/// frame lists and the last replies, so connection state lives partly here and partly in Program.
/// </summary>
public sealed class MainForm : Form
{
    /// <summary>
    /// Created anew each time pass-thru monitoring starts. Its DoWork loop runs until monitoring
    /// turns false.
    /// </summary>
    private BackgroundWorker backgroundWorker;

    /// <summary>
    /// Serial text that has not yet formed a complete line. Port_DataReceived appends to it on the
    /// port's event thread. ProcessReceiveBuffer turns complete lines into frames and keeps the
    /// unfinished tail here. OkButton_Click empties it after it sees a reply.
    /// </summary>
    private string receiveBuffer = string.Empty;

    private OptionDialog optionDialog;
    private ConnectionForm connectionForm;
    private RecordEditorForm recordEditorForm;

    /// <summary>
    /// ProcessReceiveBuffer sets this when a complete line holds either of its two marker strings.
    /// OkButton_Click polls it after writing its first command and clears it after each data write.
    /// </summary>
    private bool responseReceived;

    /// <summary>
    /// Open port for the text-command adapter. ConnectSerial replaces it once at the start and may
    /// replace it again at a new baud rate partway through the dialogue. ReadResponses and every
    /// write read it from here.
    /// </summary>
    public static SerialPort Port;
    /// <summary>
    /// Received frames grouped by their first space-separated token. AddFrame builds it and
    /// timer2_Tick reads it, both under tableLock. ClearData swaps in a new list together with
    /// clearing the grids, so the group indices stored in grid rows start again from zero.
    /// </summary>
    public static List<PortGroup> FrameGroups;
    /// <summary>
    /// Every frame that AddFrame accepts, in arrival order. The code here only appends to it, and
    /// ClearData replaces it.
    /// </summary>
    public static List<LabeledCode> Frames;
    /// <summary>
    /// When the serial dialogue succeeds, ConnectSerial replaces its contents with the single
    /// record that matches Program.ProtocolId.
    /// </summary>
    public static List<RecordInfo> ChannelConfigs;
    /// <summary>
    /// Reply lines from the last ReadResponses call. It always has eight entries, and only the
    /// first actualLines of them are filled.
    /// </summary>
    public static LabeledCode[] Responses;
    /// <summary>
    /// Log file path, set in MainForm_Load. Before that, AppendLog fails inside its own try and the
    /// line is lost.
    /// </summary>
    public static string LogPath;

    /// <summary>
    /// Tick count that timestamps are measured from. It is reset when the serial port opens and
    /// again when monitoring starts, so serial frames are stamped in milliseconds from that moment.
    /// </summary>
    private static long startTicks;

    /// <summary>
    /// Count passed by reference to ReadResponses or ReadMessages. It is set to the wanted number
    /// before each call and holds the number actually read afterwards, so it must be reset before
    /// every call.
    /// </summary>
    public uint responseCount;
    /// <summary>
    /// Status of the last device call or ReadResponses call. Every check in this form treats zero
    /// as success.
    /// </summary>
    public uint lastError;

    private DataSet receivedDataSet;
    private DataSet sentDataSet;

    /// <summary>
    /// Bound to dataGridView1 and dataGridView2 in MainForm_Load. Both tables have a column with
    /// the same name, which timer2_Tick and OkButton_Click search to find the row for an
    /// identifier: it is column 1 in receivedTable and column 0 in sentTable.
    /// </summary>
    private DataTable receivedTable;
    private DataTable sentTable;

    /// <summary>
    /// connected records whether toolbar button 0 last connected or disconnected. monitoring
    /// chooses the branch of toolbar button 1 and keeps the pass-thru worker's loop alive.
    /// </summary>
    private bool connected;
    private bool monitoring;

    private IContainer components;
    private Button OkButton;
    private Label CanIdLabel;
    private Label CanCountLabel;
    private Label CanMessageLabel;
    private TextBox CanMsgTextBox1;
    private TextBox CanMsgTextBox2;
    private TextBox CanMsgTextBox3;
    private TextBox CanMsgTextBox4;
    private TextBox CanMsgTextBox6;
    private DataGridView dataGridView1;
    private TextBox CanMsgTextBox5;
    private TextBox CanMsgTextBox7;
    private TextBox CanMsgTextBox8;
    private TextBox CanMessageTextBox;
    private GroupBox groupBox5;
    private TextBox textBox1;
    private ToolBar toolBar1;
    private ToolBarButton ConnectToolBarButton;
    private ToolBarButton toolStripButton6;
    private ToolBarButton OpenToolStripMenuItem;
    private ToolBarButton SetupToolStripMenuItem;
    private ToolBarButton ConnectDeviceToolStripMenuItem;
    private ToolBarButton ResetToolStripMenuItem;
    private ToolBarButton ExitToolStripMenuItem;
    private ImageList imageList1;
    private ToolStripStatusLabel StatusLabel;
    private DataGridView dataGridView2;
    private Timer timer1;
    private GroupBox groupBox4;
    private GroupBox groupBox1;
    private StatusStrip MainStatusStrip;
    public GroupBox mainGroup;
    /// <summary>
    /// While monitoring, ticks every 500 ms so timer2_Tick can copy FrameGroups into receivedTable.
    /// It is stopped before monitoring ends.
    /// </summary>
    private Timer timer2;

    /// <summary>
    /// tableLock guards FrameGroups between the pass-thru worker thread or the serial port's event
    /// thread and timer2_Tick on the UI thread.
    /// </summary>
    private readonly object tableLock = new object();
    /// <summary>
    /// Serializes pass-thru channel calls. The worker's ReadMessages and OkButton_Click's
    /// clear-and-write sequence both hold it, so a send does not interleave with a read on the same
    /// channel.
    /// </summary>
    private readonly object deviceLock = new object();

    /// <summary>
    /// Identifier the serial adapter was last set to. ConnectSerial starts it at the default
    /// identifier text, and OkButton_Click resends the header commands only when a new identifier
    /// differs from it.
    /// </summary>
    private string lastHeader = string.Empty;

    /// <summary>
    /// Cleared only when ConnectSerial exits on an unsupported ProtocolId, so that
    /// MainForm_FormClosing closes without asking.
    /// </summary>
    private bool confirmExit = true;

    /// <summary>
    /// Replaces the three static lists after building the controls, so a new form starts with no
    /// frames or configs left over from earlier.
    /// </summary>
    public MainForm()
    {
        this.InitializeComponent();
        MainForm.FrameGroups = new List<PortGroup>();
        MainForm.Frames = new List<LabeledCode>();
        MainForm.ChannelConfigs = new List<RecordInfo>();
    }

    /// <summary>
    /// Uppercase digit table used by ToHexString and ParseHex. A digit's index in the table is its
    /// value.
    /// </summary>
    public static char[] HexDigits = new char[]
    {
        '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F'
    };

    /// <summary>
    /// Formats value as three uppercase hex digits by dividing first by 256 and then by 16. For
    /// 421, DivRem(421, 256) gives 1 remainder 165, and DivRem(165, 16) gives 10 remainder 5, so
    /// the result is 1, A, 5. The first quotient indexes the table directly, so value must stay
    /// below 4096.
    /// </summary>
    public static string ToHexString(int value)
    {
        string str = string.Empty;
        int x, r;
        x = Math.DivRem(value, 256, out r);
        str = str + MainForm.HexDigits[x];
        x = Math.DivRem(r, 16, out r);
        return str + MainForm.HexDigits[x] + MainForm.HexDigits[r];
    }

    /// <summary>
    /// Reads the first three characters of str as an uppercase hex number and ignores the rest. A
    /// string shorter than three characters returns 0. For 1A5 the loops find 1, 10 and 5, giving
    /// 1*256 + 10*16 + 5 = 421. A character missing from HexDigits, including a lowercase letter,
    /// walks k to 16, and the next table read throws IndexOutOfRangeException. OkButton_Click
    /// catches that and treats it as bad input.
    /// </summary>
    public static int ParseHex(string str)
    {
        int i = 0;
        if (str.Length < 3)
            return 0;
        char c = str[0];
        int k = 0;
        while (MainForm.HexDigits[k] != c && k < 16)
        {
            k = k + 1;
        }
        i = (256 * k);
        c = str[1];
        k = 0;
        while (MainForm.HexDigits[k] != c && k < 16)
        {
            k = k + 1;
        }
        i = i + (16 * k);
        c = str[2];
        k = 0;
        while (MainForm.HexDigits[k] != c && k < 16)
        {
            k = k + 1;
        }
        i = i + k;
        return i;
    }

    /// <summary>
    /// Writes the status bar label. Because it touches a control, the pass-thru worker reaches it
    /// through Invoke.
    /// </summary>
    public void SetStatus(string s)
    {
        this.StatusLabel.Text = s;
    }

    /// <summary>
    /// Opens the log, appends one line and closes it on every call, so the file is complete after
    /// each write. Any failure, including a null LogPath before MainForm_Load runs, is swallowed so
    /// that logging never throws into its caller.
    /// </summary>
    public static void AppendLog(string s)
    {
        try
        {
            StreamWriter writer = new StreamWriter(MainForm.LogPath, true);
            writer.WriteLine(s);
            writer.Close();
        }
        catch
        {
        }
    }

    /// <summary>
    /// Starts a fresh log, builds both grids, and decides whether the connection form must be shown
    /// before the user can connect.
    /// </summary>
    private void MainForm_Load(object sender, EventArgs e)
    {
        MainForm.LogPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + StringLookup.GetString(1721195199);

        // Deleting first means the log holds only this session. If the delete fails, the failure
        // is ignored and later lines are appended to the old file.
        try
        {
            File.Delete(MainForm.LogPath);
        }
        catch
        {
        }

        MainForm.AppendLog(StringLookup.GetString(1721195098));
        MainForm.AppendLog(StringLookup.GetString(1721195072));
        MainForm.AppendLog(StringLookup.GetString(1721195098));
        MainForm.AppendLog(DateTime.Now.ToString());

        // Program.ArgsParsed tells whether settings came in before the form loaded. For the
        // pass-thru interface only a fixed status is shown. Otherwise the port, baud rate,
        // interface and protocol are shown and logged.
        if (Program.ArgsParsed)
        {
            MainForm.AppendLog(StringLookup.GetString(1721195126));
            MainForm.AppendLog(StringLookup.GetString(1721195031) + Program.SelectedInterface);

            if (Program.SelectedInterface == Program.ConnectionType.MVCI_32bits)
            {
                this.SetStatus(StringLookup.GetString(1721195065));
                MainForm.AppendLog(StringLookup.GetString(1721195065));
            }
            else
            {
                this.SetStatus(string.Concat(new object[] { Program.PortName, StringLookup.GetString(1721195486), Program.BaudRate.ToString(), StringLookup.GetString(1721195479), Program.SelectedInterface, StringLookup.GetString(1721195516), Program.ProtocolId.ToString(), StringLookup.GetString(1721195488) }));
                MainForm.AppendLog(string.Concat(new object[] { Program.PortName, StringLookup.GetString(1721195486), Program.BaudRate.ToString(), StringLookup.GetString(1721195479), Program.SelectedInterface, StringLookup.GetString(1721195516), Program.ProtocolId.ToString(), StringLookup.GetString(1721195488) }));
            }
        }
        else
        {
            MainForm.AppendLog(StringLookup.GetString(1721195416));
        }

        this.receivedDataSet = new DataSet();

        // Column names for the received grid. The second name is the key column that timer2_Tick
        // matches, and columns 3 to 10 hold up to eight data tokens.
        string[] columnNames =
        {
            StringLookup.GetString(1721195444), StringLookup.GetString(1721195436), StringLookup.GetString(1721195353), StringLookup.GetString(1721195350), StringLookup.GetString(1721195343), StringLookup.GetString(1721195384), StringLookup.GetString(1721195377), StringLookup.GetString(1721195370), StringLookup.GetString(1721195363), StringLookup.GetString(1721195292), StringLookup.GetString(1721195285)
        };
        // Pixel widths for the same eleven columns, applied by ConfigureColumns. A zero would hide
        // its column, and none of these is zero.
        int[] columnWidths = { 67, 67, 67, 30, 30, 30, 30, 30, 30, 30, 30 };

        this.receivedTable = new DataTable();
        this.receivedTable.TableName = StringLookup.GetString(1721192691);

        DataColumn[] columns = new DataColumn[columnNames.Length];

        // Every column gets the same data type, taken from a type name that is looked up at
        // runtime.
        for (int i = 0; i < columnNames.Length; i++)
        {
            columns[i] = new DataColumn(columnNames[i], Type.GetType(StringLookup.GetString(1721192674)));
            columns[i].ColumnName = columnNames[i];
            this.receivedTable.Columns.Add(columns[i]);
        }

        // ConfigureColumns indexes the grid's Columns by position, so it runs only after the table
        // is bound and the grid has generated a column for each table column.
        this.dataGridView1.DataSource = this.receivedTable;

        this.ConfigureColumns(this.dataGridView1, columnNames, columnWidths);

        this.sentDataSet = new DataSet();

        // Column names for the sent grid. The key column moves to index 0 to match OkButton_Click,
        // and index 1 holds the data length instead of a group number.
        columnNames = new string[] { StringLookup.GetString(1721195436), StringLookup.GetString(1721195278), StringLookup.GetString(1721195353), StringLookup.GetString(1721195350), StringLookup.GetString(1721195343), StringLookup.GetString(1721195384), StringLookup.GetString(1721195377), StringLookup.GetString(1721195370), StringLookup.GetString(1721195363), StringLookup.GetString(1721195292), StringLookup.GetString(1721195285) };
        columnWidths = new int[] { 67, 40, 67, 35, 35, 35, 35, 35, 35, 35, 35 };

        this.sentTable = new DataTable();
        this.sentTable.TableName = StringLookup.GetString(1721195320);

        DataColumn[] columns2 = new DataColumn[columnNames.Length];
        for (int i = 0; i < columnNames.Length; i++)
        {
            columns2[i] = new DataColumn(columnNames[i], Type.GetType(StringLookup.GetString(1721192674)));
            columns2[i].ColumnName = columnNames[i];
            this.sentTable.Columns.Add(columns2[i]);
        }

        this.dataGridView2.DataSource = this.sentTable;

        this.ConfigureColumns(this.dataGridView2, columnNames, columnWidths);

        // When no arguments were parsed, or ProtocolId is outside 6 to 10, the protocol falls back
        // to 6 and the connection form opens so settings can be chosen before connecting.
        if ((Program.ArgsParsed == false) | ((Program.ProtocolId != 6) && (Program.ProtocolId != 7) && (Program.ProtocolId != 8) && (Program.ProtocolId != 9) && (Program.ProtocolId != 10)))
        {
            if (Program.ArgsParsed == true)
            {
                MainForm.AppendLog(StringLookup.GetString(1721195296));
            }

            MainForm.AppendLog(StringLookup.GetString(1721194740));

            Program.ProtocolId = 6;

            MainForm.AppendLog(StringLookup.GetString(1721194637));

            // The child form is shown inside this MDI window while mainGroup is hidden.
            // OnChildClosed, subscribed below, closes the child and shows mainGroup again. The
            // button that opens this form stays disabled until then.
            this.connectionForm = new ConnectionForm();
            this.connectionForm.MdiParent = this;
            this.connectionForm.Show();
            this.connectionForm.Focus();

            this.mainGroup.Visible = false;

            this.connectionForm.Connection.Subscribe(new NamedItem.ItemChangedHandler(this.OnChildClosed));

            MainForm.AppendLog(StringLookup.GetString(1721194658));

            this.OpenToolStripMenuItem.Enabled = false;
        }

        // Protocols 6 and 8 take a four-character identifier, and the others take eight. MaxLength
        // and the default text set here must agree with the padding and range checks in
        // OkButton_Click and with the header split in ConnectSerial.
        if ((Program.ProtocolId == 6) | (Program.ProtocolId == 8))
        {
            this.textBox1.MaxLength = 4;
            this.textBox1.Text = StringLookup.GetString(1721194617);
            MainForm.AppendLog(StringLookup.GetString(1721194612) + Program.ProtocolId.ToString());
        }
        else
        {
            this.textBox1.MaxLength = 8;
            this.textBox1.Text = StringLookup.GetString(1721194527);
            MainForm.AppendLog(StringLookup.GetString(1721194510) + Program.ProtocolId.ToString());
        }
    }

    /// <summary>
    /// Replaces both frame lists with new empty ones and empties both grids. timer2_Tick then
    /// builds rows again from scratch as new frames arrive.
    /// </summary>
    private void ClearData()
    {
        MainForm.FrameGroups = new List<PortGroup>();
        MainForm.Frames = new List<LabeledCode>();

        this.receivedTable.Clear();
        this.sentTable.Clear();
    }

    /// <summary>
    /// Acts on the clicked button's position in toolBar1.Buttons: 0 connects or disconnects, 1
    /// starts or stops monitoring, 2 opens the connection form, 3 the record editor, 4 the option
    /// dialog, 5 clears data and 6 exits. These positions follow the AddRange order in
    /// InitializeComponent, so reordering the buttons there changes which case runs.
    /// </summary>
    private void toolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
    {
        int buttonIndex = this.toolBar1.Buttons.IndexOf(e.Button);
        switch (buttonIndex)
        {
            case 0:
                {
                    // connected becomes true before the attempt. ReadResponses and DelayMs pump
                    // messages, so a click that arrives during the slow dialogue already sees
                    // connected as true. A failed attempt restores the disconnected image, text
                    // and flag.
                    if (this.connected == false)
                    {
                        this.ConnectToolBarButton.ImageIndex = 0;
                        this.ConnectToolBarButton.Text = StringLookup.GetString(1721194537);

                        this.connected = true;
                        this.ConnectToolBarButton.ToolTipText = StringLookup.GetString(1721194532);
                        this.toolBar1.Refresh();
                        this.OkButton.Enabled = false;

                        bool found;

                        if (Program.SelectedInterface != Program.ConnectionType.MVCI_32bits)
                        {
                            found = this.ConnectSerial();
                        }
                        else
                        {
                            found = this.ConnectPassThru();
                        }

                        if (!found)
                        {
                            this.ConnectToolBarButton.ImageIndex = 1;
                            this.ConnectToolBarButton.Text = StringLookup.GetString(1721194999);
                            this.connected = false;
                            this.toolBar1.Refresh();
                            this.OkButton.Enabled = false;
                            return;
                        }
                        // On success, monitoring (button 1) and setup (button 3) are enabled and
                        // the connection form (button 2) is disabled. Sending stays disabled until
                        // monitoring starts.
                        this.SetupToolStripMenuItem.Enabled = true;
                        this.toolStripButton6.Enabled = true;
                        this.OpenToolStripMenuItem.Enabled = false;
                        this.OkButton.Enabled = false;
                        this.toolBar1.Refresh();
                    }
                    else
                    {
                        // Clearing monitoring makes the pass-thru worker leave its loop at its
                        // next check. The serial path writes one command and then closes the port;
                        // a failed write is ignored, so the port is closed either way.
                        this.monitoring = false;
                        this.connected = false;

                        this.SetupToolStripMenuItem.Enabled = false;
                        this.toolStripButton6.Enabled = false;
                        this.OpenToolStripMenuItem.Enabled = true;
                        this.toolStripButton6.ImageIndex = 9;
                        this.toolStripButton6.Text = StringLookup.GetString(1721194983);
                        this.toolBar1.Refresh();

                        if (Program.SelectedInterface != Program.ConnectionType.MVCI_32bits)
                        {
                            try
                            {
                                MainForm.Port.WriteLine(StringLookup.GetString(1721194899));
                            }
                            catch
                            {
                            }

                            MainForm.Port.Close();
                            MainForm.Port.Dispose();
                        }
                        else
                        {
                            // Pass-thru teardown disconnects the channel first and then closes the
                            // device. Each error is shown and logged, but the next step still
                            // runs.
                            this.lastError = WrapperClickJ2534.Disconnect(Program.ChannelId);

                            if (this.lastError != 0u)
                            {
                                this.SetStatus(string.Concat(new object[] { StringLookup.GetString(1721194893), this.lastError.ToString(StringLookup.GetString(1721192493)), StringLookup.GetString(1721192486), (WrapperClickJ2534.PassThruError)this.lastError }));
                                MainForm.AppendLog(string.Concat(new object[] { StringLookup.GetString(1721194893), this.lastError.ToString(StringLookup.GetString(1721192493)), StringLookup.GetString(1721192486), (WrapperClickJ2534.PassThruError)this.lastError }));
                            }

                            MainForm.AppendLog(StringLookup.GetString(1721194935));

                            this.lastError = WrapperClickJ2534.Close(Program.DeviceId);

                            if (this.lastError != 0u)
                            {
                                this.SetStatus(string.Concat(new object[] { StringLookup.GetString(1721194843), this.lastError.ToString(StringLookup.GetString(1721192493)), StringLookup.GetString(1721192486), (WrapperClickJ2534.PassThruError)this.lastError }));
                                MainForm.AppendLog(string.Concat(new object[] { StringLookup.GetString(1721194843), this.lastError.ToString(StringLookup.GetString(1721192493)), StringLookup.GetString(1721192486), (WrapperClickJ2534.PassThruError)this.lastError }));
                            }

                            MainForm.AppendLog(StringLookup.GetString(1721194816));
                        }

                        this.ConnectToolBarButton.ImageIndex = 1;
                        this.ConnectToolBarButton.Text = StringLookup.GetString(1721194999);
                        this.ConnectToolBarButton.ToolTipText = StringLookup.GetString(1721194879);

                        this.toolBar1.Refresh();

                        this.SetStatus(StringLookup.GetString(1721194753));
                    }
                    break;
                }
            case 1:
                {
                    // Starting monitoring resets startTicks so frame timestamps count from now,
                    // and enables the send button.
                    if (this.monitoring == false)
                    {
                        this.toolStripButton6.ImageIndex = 10;
                        this.toolStripButton6.Text = StringLookup.GetString(1721194537);
                        this.ConnectDeviceToolStripMenuItem.Enabled = false;
                        this.SetupToolStripMenuItem.Enabled = false;
                        this.ResetToolStripMenuItem.Enabled = true;
                        this.OkButton.Enabled = true;
                        this.toolBar1.Refresh();

                        MainForm.startTicks = DateTime.Now.Ticks;
                        this.monitoring = true;
                        this.responseReceived = false;

                        // The pass-thru path polls the device on a new BackgroundWorker. The
                        // serial path instead reacts to DataReceived and sends one command to the
                        // adapter. Either way, frames reach FrameGroups and timer2 shows them.
                        if (Program.SelectedInterface == Program.ConnectionType.MVCI_32bits)
                        {
                            this.backgroundWorker = new BackgroundWorker();
                            this.backgroundWorker.DoWork += new DoWorkEventHandler(this.backgroundWorker_DoWork);
                            this.backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
                            this.backgroundWorker.RunWorkerAsync();
                        }
                        else
                        {
                            MainForm.Port.DataReceived += new SerialDataReceivedEventHandler(this.Port_DataReceived);
                            MainForm.Port.WriteLine(StringLookup.GetString(1721194790));
                        }

                        this.timer2.Enabled = true;
                        this.timer2.Start();

                        this.SetStatus(StringLookup.GetString(1721190097));
                        MainForm.AppendLog(StringLookup.GetString(1721190097));
                    }
                    else
                    {
                        // Stopping halts timer2 first so the grid stops changing.
                        this.timer2.Stop();
                        this.timer2.Enabled = false;

                        if (Program.SelectedInterface != Program.ConnectionType.MVCI_32bits)
                        {
                            // Detaching the handler first leaves the reply, and the port's data
                            // until monitoring starts again, to ReadResponses.
                            MainForm.Port.DataReceived -= new SerialDataReceivedEventHandler(this.Port_DataReceived);
                            MainForm.Port.WriteLine(StringLookup.GetString(1721190137));
                            MainForm.Port.WriteLine(StringLookup.GetString(1721190137));
                            MainForm.AppendLog(StringLookup.GetString(1721190137));
                            // Only one reply line is wanted, with 3000 ms allowed. On a nonzero
                            // status the number of lines actually read is logged, and then each
                            // stored line is logged with its timestamp.
                            this.responseCount = 1u;
                            this.lastError = MainForm.ReadResponses(out MainForm.Responses, ref this.responseCount, 3000u);
                            if (this.lastError != 0u)
                            {
                                MainForm.AppendLog(StringLookup.GetString(1721192948) + this.responseCount.ToString());
                            }
                            for (uint j = 0u; j < this.responseCount; j++)
                            {
                                MainForm.AppendLog(StringLookup.GetString(1721192852) + j.ToString() + StringLookup.GetString(1721192836) + MainForm.Responses[j].Code.ToString() + StringLookup.GetString(1721192886) + MainForm.Responses[j].Name);
                            }
                        }

                        this.toolStripButton6.ImageIndex = 9;
                        this.toolStripButton6.Text = StringLookup.GetString(1721194983);
                        this.ConnectDeviceToolStripMenuItem.Enabled = true;
                        this.SetupToolStripMenuItem.Enabled = true;
                        this.OkButton.Enabled = false;
                        this.toolBar1.Refresh();

                        // For pass-thru, monitoring turns false only here, after the buttons are
                        // reset. The worker sees it once its current ReadMessages call, which has
                        // a 100 ms timeout, returns. RunWorkerCompleted then clears the buffers.
                        this.monitoring = false;

                        this.SetStatus(StringLookup.GetString(1721190131));
                        MainForm.AppendLog(StringLookup.GetString(1721190131));
                    }
                    break;
                }
            case 2:
                {
                    // Opens the connection form as an MDI child. OnChildClosed restores the view
                    // and re-enables button 2.
                    this.connectionForm = new ConnectionForm();

                    this.connectionForm.MdiParent = this;
                    this.connectionForm.Show();
                    this.connectionForm.Focus();

                    this.mainGroup.Visible = false;

                    this.connectionForm.Connection.Subscribe(new NamedItem.ItemChangedHandler(this.OnChildClosed));

                    MainForm.AppendLog(StringLookup.GetString(1721194658));

                    this.OpenToolStripMenuItem.Enabled = false;
                    break;
                }
            case 3:
                {
                    // Same pattern for the record editor: it subscribes through the editor's
                    // selectedItem and keeps button 3 disabled until the editor closes.
                    this.recordEditorForm = new RecordEditorForm();
                    this.recordEditorForm.MdiParent = this;

                    this.recordEditorForm.Show();
                    this.recordEditorForm.Focus();

                    this.mainGroup.Visible = false;

                    this.recordEditorForm.selectedItem.Subscribe(new NamedItem.ItemChangedHandler(this.OnChildClosed));

                    MainForm.AppendLog(StringLookup.GetString(1721190042));

                    this.SetupToolStripMenuItem.Enabled = false;
                    break;
                }
            case 4:
                {
                    // Same pattern for the option dialog, except that no toolbar button is
                    // disabled.
                    this.optionDialog = new OptionDialog();
                    this.optionDialog.MdiParent = this;

                    this.optionDialog.Show();
                    this.optionDialog.Focus();

                    this.mainGroup.Visible = false;

                    this.optionDialog.SelectedItem.Subscribe(new NamedItem.ItemChangedHandler(this.OnChildClosed));

                    MainForm.AppendLog(StringLookup.GetString(1721190078));
                    break;
                }
            case 5:
                {
                    // Data is cleared only after the user confirms with OK.
                    DialogResult answer = MessageBox.Show(StringLookup.GetString(1721189969), StringLookup.GetString(1721189987), MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (answer == DialogResult.OK)
                    {
                        this.ClearData();
                        MainForm.AppendLog(StringLookup.GetString(1721189909));
                    }
                    break;
                }
            case 6:
                {
                    // Application.Exit raises MainForm_FormClosing. That handler asks again while
                    // confirmExit is true, then closes the serial port.
                    Application.Exit();
                    break;
                }
        }
    }

    /// <summary>
    /// Handles the close notice from all three child forms and tells them apart by comparing
    /// e.ToString() with three looked-up names. Each branch closes its child and shows mainGroup.
    /// The connection and record branches also re-enable the button that opened them. The
    /// connection branch reads Program.ProtocolId again, resizes and resets the identifier box to
    /// whatever value it now holds, and shows the current settings.
    /// </summary>
    public void OnChildClosed(object s, StatusEventArgs e)
    {
        string item = e.ToString();
        if (item == StringLookup.GetString(1721190364))
        {
            this.connectionForm.Close();

            this.mainGroup.Visible = true;
            MainForm.AppendLog(StringLookup.GetString(1721190395));

            this.OpenToolStripMenuItem.Enabled = true;

            if ((Program.ProtocolId == 6) | (Program.ProtocolId == 8))
            {
                this.textBox1.MaxLength = 4;
                this.textBox1.Text = StringLookup.GetString(1721194617);
                MainForm.AppendLog(StringLookup.GetString(1721194612) + Program.ProtocolId.ToString());
            }
            else
            {
                this.textBox1.MaxLength = 8;
                this.textBox1.Text = StringLookup.GetString(1721194527);
                MainForm.AppendLog(StringLookup.GetString(1721194510) + Program.ProtocolId.ToString());
            }

            this.SetStatus(string.Concat(new object[] { Program.PortName, StringLookup.GetString(1721195486), Program.BaudRate.ToString(), StringLookup.GetString(1721195479), Program.SelectedInterface, StringLookup.GetString(1721195516), Program.ProtocolId.ToString(), StringLookup.GetString(1721195488) }));
            MainForm.AppendLog(string.Concat(new object[] { Program.PortName, StringLookup.GetString(1721195486), Program.BaudRate.ToString(), StringLookup.GetString(1721195479), Program.SelectedInterface, StringLookup.GetString(1721195516), Program.ProtocolId.ToString(), StringLookup.GetString(1721195488) }));
        }

        if (item == StringLookup.GetString(1721193280))
        {
            this.recordEditorForm.Close();

            this.mainGroup.Visible = true;
            MainForm.AppendLog(StringLookup.GetString(1721190292));
            this.SetupToolStripMenuItem.Enabled = true;
        }

        if (item == StringLookup.GetString(1721194296))
        {
            this.optionDialog.Close();

            this.mainGroup.Visible = true;
            MainForm.AppendLog(StringLookup.GetString(1721190313));
        }
    }

    /// <summary>
    /// Runs on a thread-pool thread. It clears the channel's receive and transmit buffers, then
    /// loops while monitoring is true, reading up to 20 messages per call with a 100 ms timeout.
    /// Status text goes through Invoke because SetStatus touches a control. An exception ends the
    /// loop and is only logged, and an early return after a failed clear also ends the work;
    /// RunWorkerCompleted runs in every case.
    /// </summary>
    private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
    {
        try
        {
            MainForm.AppendLog(StringLookup.GetString(1721190222));

            this.lastError = WrapperClickJ2534.ClearRxBuffer(Program.ChannelId);

            if (this.lastError != 0u)
            {
                this.Invoke(new Action<string>(this.SetStatus), string.Concat(new object[] { StringLookup.GetString(1721190243), this.lastError.ToString(StringLookup.GetString(1721192493)), StringLookup.GetString(1721192486), (WrapperClickJ2534.PassThruError)this.lastError }));
                MainForm.AppendLog(string.Concat(new object[] { StringLookup.GetString(1721190243), this.lastError.ToString(StringLookup.GetString(1721192493)), StringLookup.GetString(1721192486), (WrapperClickJ2534.PassThruError)this.lastError }));
                return;
            }

            MainForm.AppendLog(StringLookup.GetString(1721190144));
            this.lastError = WrapperClickJ2534.ClearTxBuffer(Program.ChannelId);
            if (this.lastError != 0u)
            {
                this.Invoke(new Action<string>(this.SetStatus), string.Concat(new object[] { StringLookup.GetString(1721190185), this.lastError.ToString(StringLookup.GetString(1721192493)), StringLookup.GetString(1721192486), (WrapperClickJ2534.PassThruError)this.lastError }));
                MainForm.AppendLog(string.Concat(new object[] { StringLookup.GetString(1721190185), this.lastError.ToString(StringLookup.GetString(1721192493)), StringLookup.GetString(1721192486), (WrapperClickJ2534.PassThruError)this.lastError }));
                return;
            }

            MainForm.AppendLog(StringLookup.GetString(1721189590));
            while (this.monitoring)
            {
                // ReadMessages overwrites responseCount with the number read, so it is reset to
                // the 20-message capacity before each call.
                this.responseCount = 20u;

                // deviceLock keeps OkButton_Click's clear-and-write sequence from running in the
                // middle of a read on the same channel.
                lock (this.deviceLock)
                {
                    this.lastError = WrapperClickJ2534.ReadMessages(Program.ChannelId, out Program.ReadMessages, ref this.responseCount, 100u);
                }

                if (this.responseCount >= 1u)
                {
                    for (int i = 0; i < this.responseCount; i++)
                    {
                        Program.ReceivedMessage = Program.ReadMessages[i];

                        bool show = true;

                        // A message is not shown when its RxStatus has the flag value 8 or the
                        // flag value 2 set.
                        if ((Program.ReceivedMessage.RxStatus & 8u) == 8u)
                            show = false;

                        if ((Program.ReceivedMessage.RxStatus & 2u) == 2u)
                            show = false;

                        if (show)
                        {
                            Program.ReceivedFrame.Name = string.Empty;

                            // Payloads under five bytes get an empty name, which AddFrame rejects
                            // because its first token is shorter than three characters. Longer
                            // payloads are named from byte 2 in one format, then byte 3 in the
                            // byte format followed by a separator, then one formatted token per
                            // byte from index 4 on. For Data 00 00 07 E8 02 41 00, the key comes
                            // from bytes 2 and 3, and the tokens come from 02, 41 and 00.
                            if (Program.ReceivedMessage.DataSize < 5u)
                            {
                                Program.ReceivedFrame.Name = string.Empty;
                            }
                            else
                            {
                                Program.ReceivedFrame.Name = Program.ReceivedMessage.Data[2].ToString(StringLookup.GetString(1721189631));
                                Program.ReceivedFrame.Name += Program.ReceivedMessage.Data[3].ToString(StringLookup.GetString(1721196106)) + StringLookup.GetString(1721189608);

                                for (int byteIndex = 4; byteIndex < Program.ReceivedMessage.DataSize; byteIndex++)
                                {
                                    Program.ReceivedFrame.Name += Program.ReceivedMessage.Data[byteIndex].ToString(StringLookup.GetString(1721196106)) + StringLookup.GetString(1721189608);
                                }
                            }

                            // Code carries the device's own timestamp, whereas the serial path
                            // stamps frames with milliseconds since startTicks.
                            Program.ReceivedFrame.Code = Program.ReceivedMessage.Timestamp;

                            // AddFrame runs under tableLock so timer2_Tick does not read a group
                            // list while it is being changed.
                            lock (this.tableLock)
                            {
                                this.AddFrame(Program.ReceivedFrame);
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            MainForm.AppendLog(StringLookup.GetString(1721189600) + ex.ToString());
        }
    }

    /// <summary>
    /// Runs after DoWork ends, on the thread that started the worker, which is the UI thread here,
    /// so SetStatus is called directly. It clears both channel buffers again so frames left from
    /// monitoring do not carry into a send or into the next session.
    /// </summary>
    private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        MainForm.AppendLog(StringLookup.GetString(1721189515));
        this.lastError = WrapperClickJ2534.ClearRxBuffer(Program.ChannelId);

        if (this.lastError != 0u)
        {
            this.SetStatus(string.Concat(new object[] { StringLookup.GetString(1721190243), this.lastError.ToString(StringLookup.GetString(1721192493)), StringLookup.GetString(1721192486), (WrapperClickJ2534.PassThruError)this.lastError }));
            MainForm.AppendLog(string.Concat(new object[] { StringLookup.GetString(1721190243), this.lastError.ToString(StringLookup.GetString(1721192493)), StringLookup.GetString(1721192486), (WrapperClickJ2534.PassThruError)this.lastError }));
            return;
        }

        MainForm.AppendLog(StringLookup.GetString(1721190144));

        this.lastError = WrapperClickJ2534.ClearTxBuffer(Program.ChannelId);
        if (this.lastError != 0u)
        {
            this.SetStatus(string.Concat(new object[] { StringLookup.GetString(1721190185), this.lastError.ToString(StringLookup.GetString(1721192493)), StringLookup.GetString(1721192486), (WrapperClickJ2534.PassThruError)this.lastError }));
            MainForm.AppendLog(string.Concat(new object[] { StringLookup.GetString(1721190185), this.lastError.ToString(StringLookup.GetString(1721192493)), StringLookup.GetString(1721192486), (WrapperClickJ2534.PassThruError)this.lastError }));
            return;
        }

        MainForm.AppendLog(StringLookup.GetString(1721189590));
    }

    /// <summary>
    /// Runs the serial adapter's setup dialogue. Each step writes one command line, collects a
    /// fixed number of reply lines with ReadResponses and logs them. Only two replies decide the
    /// result: the gate check and the final protocol command; the others are only logged. It
    /// returns true with ChannelConfigs replaced, or false after closing the port at the gate, or
    /// false with the port left open at the final check.
    /// </summary>
    private bool ConnectSerial()
    {
        // Carriage return, set below as NewLine, so WriteLine ends each command with it and
        // ReadLine splits replies on it.
        char ch = Convert.ToChar(13);

        try
        {
            MainForm.Port = new SerialPort(Program.PortName, Program.BaudRate);
            MainForm.Port.Open();
            MainForm.Port.NewLine = ch.ToString();
            // A 75 ms read timeout makes each ReadLine in ReadResponses give up quickly.
            // ReadResponses swallows the timeout, treats it as an empty line and checks its own
            // overall limit.
            MainForm.Port.ReadTimeout = 75;

            MainForm.startTicks = DateTime.Now.Ticks;

            this.SetStatus(StringLookup.GetString(1721189536));
        }
        catch
        {
            // A port that cannot be opened ends the attempt here, and the caller restores the
            // disconnected buttons.
            MainForm.AppendLog(StringLookup.GetString(1721189463));

            this.SetStatus(StringLookup.GetString(1721189463));

            return false;
        }

        MainForm.Port.WriteLine(StringLookup.GetString(1721194899));
        MainForm.AppendLog(StringLookup.GetString(1721194899));

        // Two reply lines are expected for this first command, with 3000 ms allowed. Later steps
        // mostly expect one line within 1000 ms.
        this.responseCount = 2u;

        this.lastError = MainForm.ReadResponses(out MainForm.Responses, ref this.responseCount, 3000u);

        if (this.lastError != 0u)
        {
            MainForm.AppendLog(StringLookup.GetString(1721192948) + this.responseCount.ToString());
        }

        for (uint i = 0u; i < this.responseCount; i++)
        {
            MainForm.AppendLog(StringLookup.GetString(1721192852) + i.ToString() + StringLookup.GetString(1721192836) + MainForm.Responses[i].Code.ToString() + StringLookup.GetString(1721192886) + MainForm.Responses[i].Name);
        }

        this.SetStatus(StringLookup.GetString(1721189402));

        MainForm.Port.WriteLine(StringLookup.GetString(1721189378));

        MainForm.AppendLog(StringLookup.GetString(1721189378));

        this.responseCount = 2u;

        this.lastError = MainForm.ReadResponses(out MainForm.Responses, ref this.responseCount, 1000u);

        if (this.lastError != 0u)
        {
            MainForm.AppendLog(StringLookup.GetString(1721192948) + this.responseCount.ToString());
        }

        for (uint i = 0u; i < this.responseCount; i++)
        {
            MainForm.AppendLog(StringLookup.GetString(1721192852) + i.ToString() + StringLookup.GetString(1721192836) + MainForm.Responses[i].Code.ToString() + StringLookup.GetString(1721192886) + MainForm.Responses[i].Name);
        }

        this.SetStatus(StringLookup.GetString(1721189437));

        MainForm.Port.WriteLine(StringLookup.GetString(1721189414));

        MainForm.AppendLog(StringLookup.GetString(1721189414));

        this.responseCount = 1u;

        this.lastError = MainForm.ReadResponses(out MainForm.Responses, ref this.responseCount, 1000u);

        if (this.lastError != 0u)
        {
            MainForm.AppendLog(StringLookup.GetString(1721192948) + this.responseCount.ToString());
        }

        for (uint i = 0u; i < this.responseCount; i++)
        {
            MainForm.AppendLog(StringLookup.GetString(1721192852) + i.ToString() + StringLookup.GetString(1721192836) + MainForm.Responses[i].Code.ToString() + StringLookup.GetString(1721192886) + MainForm.Responses[i].Name);
        }

        this.SetStatus(StringLookup.GetString(1721189843));

        // Unless SelectedInterface is STN_Bluetooth_16bits, the two commands below are sent at the
        // starting rate. The port is then closed and reopened at 1,000,000 baud with a 50 ms read
        // timeout, and an empty line is written and one reply read at the new rate.
        if (Program.SelectedInterface != Program.ConnectionType.STN_Bluetooth_16bits)
        {
            MainForm.Port.WriteLine(StringLookup.GetString(1721189885));

            MainForm.AppendLog(StringLookup.GetString(1721189885));
            this.responseCount = 1u;

            this.lastError = MainForm.ReadResponses(out MainForm.Responses, ref this.responseCount, 1000u);

            if (this.lastError != 0u)
            {
                MainForm.AppendLog(StringLookup.GetString(1721192948) + this.responseCount.ToString());
            }

            for (uint i = 0u; i < this.responseCount; i++)
            {
                MainForm.AppendLog(StringLookup.GetString(1721192852) + i.ToString() + StringLookup.GetString(1721192836) + MainForm.Responses[i].Code.ToString() + StringLookup.GetString(1721192886) + MainForm.Responses[i].Name);
            }

            this.SetStatus(StringLookup.GetString(1721189870));
            MainForm.Port.WriteLine(StringLookup.GetString(1721189769));
            MainForm.AppendLog(StringLookup.GetString(1721189769));

            this.responseCount = 1u;

            this.lastError = MainForm.ReadResponses(out MainForm.Responses, ref this.responseCount, 100u);

            if (this.lastError != 0u)
            {
                MainForm.AppendLog(StringLookup.GetString(1721192948) + this.responseCount.ToString());
            }

            for (uint i = 0u; i < this.responseCount; i++)
            {
                MainForm.AppendLog(StringLookup.GetString(1721192852) + i.ToString() + StringLookup.GetString(1721192836) + MainForm.Responses[i].Code.ToString() + StringLookup.GetString(1721192886) + MainForm.Responses[i].Name);
            }

            this.SetStatus(StringLookup.GetString(1721189820));
            MainForm.Port.Close();
            MainForm.Port.Dispose();

            // A new SerialPort object replaces the disposed one, so NewLine and ReadTimeout have
            // to be set again.
            MainForm.Port = new SerialPort(Program.PortName, 1000000);
            MainForm.Port.Open();

            MainForm.Port.NewLine = ch.ToString();
            MainForm.Port.ReadTimeout = 50;

            MainForm.Port.WriteLine(string.Empty);

            MainForm.AppendLog(StringLookup.GetString(1721189720));

            this.responseCount = 1u;
            this.lastError = MainForm.ReadResponses(out MainForm.Responses, ref this.responseCount, 1000u);
            if (this.lastError != 0u)
            {
                MainForm.AppendLog(StringLookup.GetString(1721192948) + this.responseCount.ToString());
            }
            for (uint i = 0u; i < this.responseCount; i++)
            {
                MainForm.AppendLog(StringLookup.GetString(1721192852) + i.ToString() + StringLookup.GetString(1721192836) + MainForm.Responses[i].Code.ToString() + StringLookup.GetString(1721192886) + MainForm.Responses[i].Name);
            }

            this.SetStatus(StringLookup.GetString(1721189704));
        }

        // The first reply line to this command feeds the gate check below. Because ReadResponses
        // always allocates eight entries, a missing reply reaches the check as an empty name, not
        // as an index error.
        MainForm.Port.WriteLine(StringLookup.GetString(1721190137));

        MainForm.AppendLog(StringLookup.GetString(1721190137));

        this.responseCount = 1u;

        this.lastError = MainForm.ReadResponses(out MainForm.Responses, ref this.responseCount, 1000u);

        if (this.lastError != 0u)
        {
            MainForm.AppendLog(StringLookup.GetString(1721192948) + this.responseCount.ToString());
        }

        for (uint i = 0u; i < this.responseCount; i++)
        {
            MainForm.AppendLog(StringLookup.GetString(1721192852) + i.ToString() + StringLookup.GetString(1721192836) + MainForm.Responses[i].Code.ToString() + StringLookup.GetString(1721192886) + MainForm.Responses[i].Name);
        }

        // This is the gate for the whole dialogue. If the first reply line lacks the expected
        // text, the connection is reported as failed, the port is closed and the caller restores
        // the disconnected state.
        if (MainForm.Responses[0].Name.Contains(StringLookup.GetString(1721189749)))
        {
            this.SetStatus(StringLookup.GetString(1721189743));
        }
        else
        {
            this.SetStatus(StringLookup.GetString(1721189634));

            MessageBox.Show(StringLookup.GetString(1721189667), StringLookup.GetString(1721189053), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            MainForm.Port.Close();
            MainForm.Port.Dispose();
            return false;
        }

        this.SetStatus(StringLookup.GetString(1721188956));

        // The protocol number is formatted with a looked-up format string and appended to the
        // command.
        MainForm.Port.WriteLine(StringLookup.GetString(1721188986) + Program.ProtocolId.ToString(StringLookup.GetString(1721193797)));
        MainForm.AppendLog(StringLookup.GetString(1721188986) + Program.ProtocolId.ToString(StringLookup.GetString(1721193797)));

        this.responseCount = 1u;

        this.lastError = MainForm.ReadResponses(out MainForm.Responses, ref this.responseCount, 1000u);

        if (this.lastError != 0u)
        {
            MainForm.AppendLog(StringLookup.GetString(1721192948) + this.responseCount.ToString());
        }

        for (uint i = 0u; i < this.responseCount; i++)
        {
            MainForm.AppendLog(StringLookup.GetString(1721192852) + i.ToString() + StringLookup.GetString(1721192836) + MainForm.Responses[i].Code.ToString() + StringLookup.GetString(1721192886) + MainForm.Responses[i].Name);
        }

        this.SetStatus(StringLookup.GetString(1721188982));

        MainForm.Port.WriteLine(StringLookup.GetString(1721188885));

        MainForm.AppendLog(StringLookup.GetString(1721188885));

        this.responseCount = 1u;

        this.lastError = MainForm.ReadResponses(out MainForm.Responses, ref this.responseCount, 1000u);
        if (this.lastError != 0u)
        {
            MainForm.AppendLog(StringLookup.GetString(1721192948) + this.responseCount.ToString());
        }
        for (uint i = 0u; i < this.responseCount; i++)
        {
            MainForm.AppendLog(StringLookup.GetString(1721192852) + i.ToString() + StringLookup.GetString(1721192836) + MainForm.Responses[i].Code.ToString() + StringLookup.GetString(1721192886) + MainForm.Responses[i].Name);
        }

        // lastHeader starts as the same default identifier text that MainForm_Load puts in
        // textBox1, so sending to that default identifier skips the header commands in
        // OkButton_Click.
        this.lastHeader = ((Program.ProtocolId == 6) | (Program.ProtocolId == 8)) ? StringLookup.GetString(1721194617) : StringLookup.GetString(1721194527);
        MainForm.AppendLog(StringLookup.GetString(1721188864));

        // A four-character identifier sends characters 1 to 3 and drops the first, so 07E0 sends
        // 7E0. An eight-character identifier is split over two commands: characters 2 to 7 first,
        // then characters 0 and 1, so 18DAF110 sends DAF110 and then 18. Each write waits 250 ms
        // before its reply is read.
        if ((Program.ProtocolId == 6) | (Program.ProtocolId == 8))
        {
            MainForm.Port.WriteLine(StringLookup.GetString(1721188902) + this.lastHeader.Substring(1, 3));
            MainForm.AppendLog(StringLookup.GetString(1721188902) + this.lastHeader.Substring(1, 3));
            MainForm.DelayMs(250);
            this.responseCount = 1u;
            this.lastError = MainForm.ReadResponses(out MainForm.Responses, ref this.responseCount, 100u);
            if (this.lastError != 0u)
            {
                MainForm.AppendLog(StringLookup.GetString(1721192948) + this.responseCount.ToString());
            }
            for (uint i = 0u; i < this.responseCount; i++)
            {
                MainForm.AppendLog(StringLookup.GetString(1721192852) + i.ToString() + StringLookup.GetString(1721192836) + MainForm.Responses[i].Code.ToString() + StringLookup.GetString(1721192886) + MainForm.Responses[i].Name);
            }
        }
        else
        {
            MainForm.Port.WriteLine(StringLookup.GetString(1721188902) + this.lastHeader.Substring(2, 6));
            MainForm.AppendLog(StringLookup.GetString(1721188902) + this.lastHeader.Substring(2, 6));
            MainForm.DelayMs(250);
            this.responseCount = 1u;
            this.lastError = MainForm.ReadResponses(out MainForm.Responses, ref this.responseCount, 100u);
            if (this.lastError != 0u)
            {
                MainForm.AppendLog(StringLookup.GetString(1721192948) + this.responseCount.ToString());
            }
            for (uint i = 0u; i < this.responseCount; i++)
            {
                MainForm.AppendLog(StringLookup.GetString(1721192852) + i.ToString() + StringLookup.GetString(1721192836) + MainForm.Responses[i].Code.ToString() + StringLookup.GetString(1721192886) + MainForm.Responses[i].Name);
            }
            MainForm.Port.WriteLine(StringLookup.GetString(1721189329) + this.lastHeader.Substring(0, 2));
            MainForm.AppendLog(StringLookup.GetString(1721189329) + this.lastHeader.Substring(0, 2));
            MainForm.DelayMs(250);
            this.responseCount = 1u;
            this.lastError = MainForm.ReadResponses(out MainForm.Responses, ref this.responseCount, 100u);
            if (this.lastError != 0u)
            {
                MainForm.AppendLog(StringLookup.GetString(1721192948) + this.responseCount.ToString());
            }
            for (uint i = 0u; i < this.responseCount; i++)
            {
                MainForm.AppendLog(StringLookup.GetString(1721192852) + i.ToString() + StringLookup.GetString(1721192836) + MainForm.Responses[i].Code.ToString() + StringLookup.GetString(1721192886) + MainForm.Responses[i].Name);
            }
        }

        MainForm.Port.WriteLine(StringLookup.GetString(1721192903));
        MainForm.AppendLog(StringLookup.GetString(1721192903));

        this.responseCount = 1u;
        this.lastError = MainForm.ReadResponses(out MainForm.Responses, ref this.responseCount, 1000u);
        if (this.lastError != 0u)
        {
            MainForm.AppendLog(StringLookup.GetString(1721192948) + this.responseCount.ToString());
        }
        for (uint i = 0u; i < this.responseCount; i++)
        {
            MainForm.AppendLog(StringLookup.GetString(1721192852) + i.ToString() + StringLookup.GetString(1721192836) + MainForm.Responses[i].Code.ToString() + StringLookup.GetString(1721192886) + MainForm.Responses[i].Name);
        }

        MainForm.Port.WriteLine(StringLookup.GetString(1721192870));
        MainForm.AppendLog(StringLookup.GetString(1721192870));

        this.responseCount = 1u;
        this.lastError = MainForm.ReadResponses(out MainForm.Responses, ref this.responseCount, 1000u);
        if (this.lastError != 0u)
        {
            MainForm.AppendLog(StringLookup.GetString(1721192948) + this.responseCount.ToString());
        }
        for (uint i = 0u; i < this.responseCount; i++)
        {
            MainForm.AppendLog(StringLookup.GetString(1721192852) + i.ToString() + StringLookup.GetString(1721192836) + MainForm.Responses[i].Code.ToString() + StringLookup.GetString(1721192886) + MainForm.Responses[i].Name);
        }

        MainForm.Port.WriteLine(StringLookup.GetString(1721192787));
        MainForm.AppendLog(StringLookup.GetString(1721192787));

        this.responseCount = 1u;
        this.lastError = MainForm.ReadResponses(out MainForm.Responses, ref this.responseCount, 1000u);
        if (this.lastError != 0u)
        {
            MainForm.AppendLog(StringLookup.GetString(1721192948) + this.responseCount.ToString());
        }
        for (uint i = 0u; i < this.responseCount; i++)
        {
            MainForm.AppendLog(StringLookup.GetString(1721192852) + i.ToString() + StringLookup.GetString(1721192836) + MainForm.Responses[i].Code.ToString() + StringLookup.GetString(1721192886) + MainForm.Responses[i].Name);
        }

        // command and item start with the protocol 6 choice, and the switch then picks by
        // ProtocolId: 6 and 8 share one command and record, and 7, 9 and 10 share the other.
        string command = StringLookup.GetString(1721189324);

        RecordInfo item = new RecordInfo(1u, StringLookup.GetString(1721189360), StringLookup.GetString(1721189354));

        switch (Program.ProtocolId)
        {
            case 6:
                command = StringLookup.GetString(1721189324);
                item = new RecordInfo(1u, StringLookup.GetString(1721189360), StringLookup.GetString(1721189354));
                break;
            case 7:
                command = StringLookup.GetString(1721189348);
                item = new RecordInfo(1u, StringLookup.GetString(1721189250), StringLookup.GetString(1721194527));
                break;
            case 8:
                command = StringLookup.GetString(1721189324);
                item = new RecordInfo(1u, StringLookup.GetString(1721189360), StringLookup.GetString(1721189354));
                break;
            case 9:
                command = StringLookup.GetString(1721189348);
                item = new RecordInfo(1u, StringLookup.GetString(1721189250), StringLookup.GetString(1721194527));
                break;
            case 10:
                command = StringLookup.GetString(1721189348);
                item = new RecordInfo(1u, StringLookup.GetString(1721189250), StringLookup.GetString(1721194527));
                break;
            // An unsupported protocol shows an error and exits, with confirmExit cleared so
            // FormClosing does not ask first. On this path command and item keep their protocol 6
            // values.
            default:
                MessageBox.Show(StringLookup.GetString(1721189297), StringLookup.GetString(1721189240), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.confirmExit = false;
                Application.Exit();
                break;
        }

        MainForm.Port.WriteLine(command);

        MainForm.AppendLog(command);

        this.responseCount = 1u;

        this.lastError = MainForm.ReadResponses(out MainForm.Responses, ref this.responseCount, 1000u);
        if (this.lastError != 0u)
        {
            MainForm.AppendLog(StringLookup.GetString(1721192948) + this.responseCount.ToString());
        }
        for (uint i = 0u; i < this.responseCount; i++)
        {
            MainForm.AppendLog(StringLookup.GetString(1721192852) + i.ToString() + StringLookup.GetString(1721192836) + MainForm.Responses[i].Code.ToString() + StringLookup.GetString(1721192886) + MainForm.Responses[i].Name);
        }

        // The reply to the protocol command must contain the expected text. Only then is
        // ChannelConfigs reset to the single record for this protocol and true returned.
        if (!MainForm.Responses[0].Name.Contains(StringLookup.GetString(1721194335)))
        {
            this.SetStatus(StringLookup.GetString(1721189228));
            return false;
        }
        else
        {
            this.SetStatus(StringLookup.GetString(1721189173));

            MainForm.ChannelConfigs.Clear();
            MainForm.ChannelConfigs.Add(item);
            return true;
        }
    }

    /// <summary>
    /// Opens the pass-thru device, logs its versions, connects a channel at 500000, installs one
    /// filter and clears both buffers. Each call returns a status, with zero meaning success. The
    /// first failure sets the status bar, logs and returns false. Errors are shown as the number in
    /// a looked-up format followed by its PassThruError name.
    /// </summary>
    private bool ConnectPassThru()
    {
        uint status = WrapperClickJ2534.OpenDevice(out Program.DeviceId);
        if (status != 0u)
        {
            this.SetStatus(string.Concat(new object[] { StringLookup.GetString(1721188575), status.ToString(StringLookup.GetString(1721192493)), StringLookup.GetString(1721192486), (WrapperClickJ2534.PassThruError)status }));
            MainForm.AppendLog(string.Concat(new object[] { StringLookup.GetString(1721188575), status.ToString(StringLookup.GetString(1721192493)), StringLookup.GetString(1721192486), (WrapperClickJ2534.PassThruError)status }));
            return false;
        }

        MainForm.AppendLog(StringLookup.GetString(1721188547) + Program.DeviceId.ToString());

        string firmwareVersion;
        string dllVersion;
        string apiVersion;
        status = WrapperClickJ2534.ReadVersion(Program.DeviceId, out firmwareVersion, out dllVersion, out apiVersion);

        if (status != 0u)
        {
            this.SetStatus(string.Concat(new object[] { StringLookup.GetString(1721188577), status.ToString(StringLookup.GetString(1721192493)), StringLookup.GetString(1721192486), (WrapperClickJ2534.PassThruError)status }));
            MainForm.AppendLog(string.Concat(new object[] { StringLookup.GetString(1721188577), status.ToString(StringLookup.GetString(1721192493)), StringLookup.GetString(1721192486), (WrapperClickJ2534.PassThruError)status }));
            return false;
        }

        MainForm.AppendLog(StringLookup.GetString(1721188492) + firmwareVersion);
        MainForm.AppendLog(StringLookup.GetString(1721188531) + dllVersion);
        MainForm.AppendLog(StringLookup.GetString(1721188518) + apiVersion);

        // The channel opened here is the first argument of every later pass-thru call in this
        // form.
        status = WrapperClickJ2534.Connect(Program.DeviceId, 5u, 0u, 500000u, out Program.ChannelId);

        if (status != 0u)
        {
            this.SetStatus(string.Concat(new object[] { StringLookup.GetString(1721188425), status.ToString(StringLookup.GetString(1721192493)), StringLookup.GetString(1721192486), (WrapperClickJ2534.PassThruError)status }));
            MainForm.AppendLog(string.Concat(new object[] { StringLookup.GetString(1721188425), status.ToString(StringLookup.GetString(1721192493)), StringLookup.GetString(1721192486), (WrapperClickJ2534.PassThruError)status }));
            return false;
        }

        MainForm.AppendLog(StringLookup.GetString(1721188464) + Program.ChannelId.ToString());

        // Existing filters are removed first, so the channel ends up with only the filter started
        // below.
        status = WrapperClickJ2534.ClearMessageFilters(Program.ChannelId);
        if (status != 0u)
        {
            MainForm.AppendLog(string.Concat(new object[] { StringLookup.GetString(1721192460), status.ToString(StringLookup.GetString(1721192493)), StringLookup.GetString(1721192486), (WrapperClickJ2534.PassThruError)status }));
            this.SetStatus(string.Concat(new object[] { StringLookup.GetString(1721192460), status.ToString(StringLookup.GetString(1721192493)), StringLookup.GetString(1721192486), (WrapperClickJ2534.PassThruError)status }));
            return false;
        }

        MainForm.AppendLog(StringLookup.GetString(1721192913));

        // The mask, pattern and flow-control messages each carry four zero data bytes. With an
        // all-zero mask, any identifier ANDed with it gives zero, which equals the all-zero
        // pattern, so the filter lets every frame on the channel through.
        Program.MaskMessage = new WrapperClickJ2534.PASSTHRU_MSG(4128);
        Program.PatternMessage = new WrapperClickJ2534.PASSTHRU_MSG(4128);
        Program.FlowControlMessage = new WrapperClickJ2534.PASSTHRU_MSG(4128);

        Program.MaskMessage.ProtocolID = 5u;
        Program.MaskMessage.RxStatus = 0u;
        Program.MaskMessage.TxFlags = 0u;
        Program.MaskMessage.Timestamp = 0u;
        Program.MaskMessage.DataSize = 4u;
        Program.MaskMessage.ExtraDataIndex = 0u;
        Program.MaskMessage.Data[0] = 0;
        Program.MaskMessage.Data[1] = 0;
        Program.MaskMessage.Data[2] = 0;
        Program.MaskMessage.Data[3] = 0;

        Program.PatternMessage.ProtocolID = 5u;
        Program.PatternMessage.RxStatus = 0u;
        Program.PatternMessage.TxFlags = 0u;
        Program.PatternMessage.Timestamp = 0u;
        Program.PatternMessage.DataSize = 4u;
        Program.PatternMessage.ExtraDataIndex = 0u;
        Program.PatternMessage.Data[0] = 0;
        Program.PatternMessage.Data[1] = 0;
        Program.PatternMessage.Data[2] = 0;
        Program.PatternMessage.Data[3] = 0;

        Program.FlowControlMessage.ProtocolID = 5u;
        Program.FlowControlMessage.RxStatus = 0u;
        Program.FlowControlMessage.TxFlags = 0u;
        Program.FlowControlMessage.Timestamp = 0u;
        Program.FlowControlMessage.DataSize = 4u;
        Program.FlowControlMessage.ExtraDataIndex = 0u;
        Program.FlowControlMessage.Data[0] = 0;
        Program.FlowControlMessage.Data[1] = 0;
        Program.FlowControlMessage.Data[2] = 0;
        Program.FlowControlMessage.Data[3] = 0;

        // Program.FilterId receives the handle of the new filter, which is logged below.
        status = WrapperClickJ2534.StartMessageFilter(Program.ChannelId, 1u, Program.MaskMessage, Program.PatternMessage, Program.FlowControlMessage, out Program.FilterId);

        if (status != 0u)
        {
            MainForm.AppendLog(string.Concat(new object[] { StringLookup.GetString(1721196262), status.ToString(StringLookup.GetString(1721192493)), StringLookup.GetString(1721192486), (WrapperClickJ2534.PassThruError)status }));
            this.SetStatus(string.Concat(new object[] { StringLookup.GetString(1721196262), status.ToString(StringLookup.GetString(1721192493)), StringLookup.GetString(1721192486), (WrapperClickJ2534.PassThruError)status }));
            return false;
        }

        MainForm.AppendLog(StringLookup.GetString(1721188370));

        MainForm.AppendLog(StringLookup.GetString(1721196148) + Program.FilterId.ToString());

        // Both buffers are emptied last so monitoring starts without frames that were queued
        // during setup.
        status = WrapperClickJ2534.ClearRxBuffer(Program.ChannelId);

        if (status != 0u)
        {
            this.SetStatus(string.Concat(new object[] { StringLookup.GetString(1721190243), status.ToString(StringLookup.GetString(1721192493)), StringLookup.GetString(1721192486), (WrapperClickJ2534.PassThruError)status }));
            MainForm.AppendLog(string.Concat(new object[] { StringLookup.GetString(1721190243), status.ToString(StringLookup.GetString(1721192493)), StringLookup.GetString(1721192486), (WrapperClickJ2534.PassThruError)status }));
            return false;
        }

        MainForm.AppendLog(StringLookup.GetString(1721190144));

        status = WrapperClickJ2534.ClearTxBuffer(Program.ChannelId);
        if (status != 0u)
        {
            this.SetStatus(string.Concat(new object[] { StringLookup.GetString(1721190185), status.ToString(StringLookup.GetString(1721192493)), StringLookup.GetString(1721192486), (WrapperClickJ2534.PassThruError)status }));
            MainForm.AppendLog(string.Concat(new object[] { StringLookup.GetString(1721190185), status.ToString(StringLookup.GetString(1721192493)), StringLookup.GetString(1721192486), (WrapperClickJ2534.PassThruError)status }));
            return false;
        }
        MainForm.AppendLog(StringLookup.GetString(1721189590));

        this.SetStatus(StringLookup.GetString(1721188386));
        return true;
    }

    /// <summary>
    /// Turns the complete lines in receiveBuffer into frames. Nothing happens until the buffer
    /// holds the marker text, so partial data waits for more. For a buffer of A, CR, B, CR, C the
    /// split gives three elements: A and B are checked and cleaned up and become frames, and C
    /// stays as the new buffer. All frames from one call get the same timestamp. Callers hold
    /// tableLock, because AddFrame changes FrameGroups.
    /// </summary>
    private void ProcessReceiveBuffer()
    {
        LabeledCode item;

        // Milliseconds since startTicks, from 100 ns ticks divided by 10000. For example, 2.5 s
        // after monitoring starts gives 2500.
        uint timestamp = (uint)((DateTime.Now.Ticks - MainForm.startTicks) / 10000L);

        if (!this.receiveBuffer.Contains(StringLookup.GetString(1721188806)))
        {
            return;
        }

        // Splitting on '\r' alone leaves any '\n' inside the elements; Trim below removes it from
        // the ends of each complete line.
        string[] array = this.receiveBuffer.Split(new char[] { '\r' });

        for (int i = 0; i < array.Length - 1; i++)
        {
            if (array[i].Contains(StringLookup.GetString(1721188862)) || array[i].Contains(StringLookup.GetString(1721188844)))
            {
                this.responseReceived = true;
            }

            // '>' is turned into a space and the line trimmed, so '>' characters and whitespace at
            // the edges do not reach AddFrame's group key.
            array[i] = array[i].Replace('>', ' ').Trim();
        }

        switch (array.Length)
        {
            case 0:
                {
                    return;
                }
            // With no '\r' in the buffer, the single element was skipped by the cleanup loop
            // above. It becomes a frame as it is, and the buffer is emptied.
            case 1:
                {
                    item = new LabeledCode(array[0], timestamp);

                    this.AddFrame(item);

                    this.receiveBuffer = string.Empty;

                    return;
                }
            default:
                {
                    // Elements 0 to Length-2 are complete lines and become frames here. The last
                    // element is kept below as the start of the next buffer.
                    for (int i = 0; i < array.Length - 1; i++)
                    {
                        item = new LabeledCode(array[i], timestamp);
                        this.AddFrame(item);
                    }
                    this.receiveBuffer = array[array.Length - 1];
                    return;
                }
        }
    }

    /// <summary>
    /// Runs on the serial port's event thread, not on the UI thread. A failed read leaves the
    /// buffer unchanged, and processing still runs.
    /// </summary>
    private void Port_DataReceived(object sender, SerialDataReceivedEventArgs e)
    {
        try
        {
            this.receiveBuffer += MainForm.Port.ReadExisting();
        }
        catch
        {
        }

        // tableLock keeps the frames added here from racing timer2_Tick, as in the pass-thru
        // worker.
        lock (this.tableLock)
        {
            this.ProcessReceiveBuffer();
        }
    }

    /// <summary>
    /// Files one frame under the group named by the text before its first space. A frame whose key
    /// is shorter than three characters, including an empty name, is logged and dropped before it
    /// reaches Frames. Otherwise it is appended to Frames and to the matching group, found by a
    /// linear search on GroupName, or to a new group added at the end. Every caller here holds
    /// tableLock. Exceptions are logged and swallowed.
    /// </summary>
    private void AddFrame(LabeledCode data)
    {
        try
        {
            string[] array = data.Name.Split(new char[] { ' ' });

            if (array.Length == 0)
            {
                MainForm.AppendLog(StringLookup.GetString(1721188836));
                return;
            }

            if (array[0].Length < 3)
            {
                MainForm.AppendLog(StringLookup.GetString(1721188836));
                return;
            }

            MainForm.Frames.Add(data);
            string text = array[0];

            int index = 0;

            bool found = false;

            if (MainForm.FrameGroups.Count != 0)
            {
                index = 0;
                while (index < MainForm.FrameGroups.Count)
                {
                    if (MainForm.FrameGroups[index].GroupName == text)
                    {
                        found = true;

                        break;
                    }
                    index++;
                }
            }

            if (found)
            {
                MainForm.FrameGroups[index].Ports.Add(data);
            }
            else
            {
                PortGroup item = new PortGroup(text);
                MainForm.FrameGroups.Add(item);
                MainForm.FrameGroups[MainForm.FrameGroups.Count - 1].Ports.Add(data);
            }
        }
        catch (Exception ex)
        {
            MainForm.AppendLog(StringLookup.GetString(1721188749) + ex.ToString());
        }
    }

    /// <summary>
    /// Reads up to actualLines reply lines from Port into parsedStringData, then waits for the
    /// marker text that ends a reply. timeout is in milliseconds, counts from entry and covers both
    /// phases. It returns 0 when the lines and the marker both arrived, 1 when the lines arrived
    /// but the marker did not, 2 or 3 when time ran out before all lines with or without the marker
    /// in the leftover data, and 7 when no line was requested. actualLines always comes back as the
    /// number of lines stored.
    /// </summary>
    public static uint ReadResponses(out LabeledCode[] parsedStringData, ref uint actualLines, uint timeout)
    {
        long ticks = DateTime.Now.Ticks;

        string text = string.Empty;

        uint sinceStart, elapsed;
        uint lineCount = 0u;
        uint status = 7u;

        // Eight empty entries are created up front so callers can read Responses[0] even after a
        // timeout. At most eight lines can be requested.
        parsedStringData = new LabeledCode[8];
        for (int i = 0; i < 8; i++)
        {
            parsedStringData[i] = new LabeledCode(string.Empty, 0u);
        }

        // A request for zero lines returns 7 at once, with no lines stored and nothing read from
        // the port.
        if (actualLines < 1u)
        {
            actualLines = 0u;
            return 7u;
        }

        while (true)
        {
            text = string.Empty;
            try
            {
                // ReadLine waits up to Port.ReadTimeout for a CR-terminated line. The timeout
                // exception is swallowed, so the attempt counts as an empty line.
                text = MainForm.Port.ReadLine();
            }
            catch
            {
            }

            long ticks2 = DateTime.Now.Ticks;

            // Ticks are 100 ns, so dividing by 10000 gives milliseconds. sinceStart, measured from
            // startTicks, stamps each line, and elapsed, measured from entry, drives the timeout.
            sinceStart = (uint)(ticks2 - MainForm.startTicks) / 10000u;

            elapsed = (uint)(ticks2 - ticks) / 10000u;
            // An empty read ends the call only once elapsed has passed timeout. The leftover data
            // is then checked for the marker to choose between 2 and 3.
            if (text == string.Empty)
            {
                if (elapsed > timeout)
                {
                    actualLines = lineCount;
                    text = string.Empty;
                    try
                    {
                        text = MainForm.Port.ReadExisting();
                    }
                    catch
                    {
                    }
                    if (text.Contains(StringLookup.GetString(1721188844)))
                    {
                        status = 2u;
                    }
                    else
                    {
                        status = 3u;
                    }
                    return status;
                }
                // DoEvents lets the UI, timers and toolbar clicks run between attempts, so
                // handlers such as timer2_Tick can run while a read is in progress.
                Application.DoEvents();
            }
            else
            {
                // Line endings and '>' become spaces and are trimmed away, so a raw line of '>'
                // followed by 41 00 is stored as 41 00.
                text = text.Replace('\r', ' ');

                text = text.Replace('\n', ' ');

                text = text.Replace('>', ' ');

                text = text.Trim();

                parsedStringData[(int)lineCount] = new LabeledCode(text, sinceStart);

                lineCount += 1u;

                // Reading stops as soon as the requested count is reached, even if more lines are
                // waiting.
                if (lineCount == actualLines)
                {
                    break;
                }
            }
        }

        // Second phase: ReadExisting is polled for the marker until the same overall timeout, so
        // getting the lines on time is not enough for status 0.
        while (true)
        {
            text = string.Empty;

            try
            {
                text = MainForm.Port.ReadExisting();
            }
            catch
            {
            }

            long ticks3 = DateTime.Now.Ticks;

            elapsed = (uint)(ticks3 - ticks) / 10000u;

            if (text.Contains(StringLookup.GetString(1721188844)))
            {
                status = 0u;

                actualLines = lineCount;

                return status;
            }

            if (elapsed >= timeout)
            {
                break;
            }

            Application.DoEvents();
        }

        status = 1u;
        actualLines = lineCount;
        return status;
    }

    /// <summary>
    /// Sets the width and name of each generated column by position, or hides the column when its
    /// width is 0. dgv must already have at least as many columns as ColWidth has entries, and
    /// ColName must be at least as long.
    /// </summary>
    public void ConfigureColumns(DataGridView dgv, string[] ColName, int[] ColWidth)
    {
        for (int i = 0; i < ColWidth.Length; i++)
        {
            if (ColWidth[i] != 0)
            {
                dgv.Columns[i].Width = ColWidth[i];
                dgv.Columns[i].Name = ColName[i];
            }
            else
            {
                dgv.Columns[i].Visible = false;
            }
        }
    }

    /// <summary>
    /// Gives a grid a plain read-only look: no header row or header column, a white grid, single
    /// full-row selection and centred cells.
    /// </summary>
    public void StyleGrid(DataGridView dgv)
    {
        dgv.AllowUserToResizeColumns = false;
        dgv.AllowUserToResizeRows = false;
        dgv.BackgroundColor = Color.White;
        dgv.ColumnHeadersVisible = false;
        dgv.GridColor = Color.White;
        dgv.ReadOnly = true;
        dgv.RowHeadersVisible = false;
        dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        dgv.MultiSelect = false;
        dgv.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
    }

    /// <summary>
    /// Asks before closing unless confirmExit was cleared, and a No answer cancels the close. It
    /// then writes one command to the serial adapter, reads one reply within 1000 ms and closes the
    /// port. All of this is in one try, so an error at any step, for example a Port that is null or
    /// already closed, silently skips the rest and the form still closes.
    /// </summary>
    private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        if (this.confirmExit && DialogResult.No == MessageBox.Show(StringLookup.GetString(1721188780), StringLookup.GetString(1721194340), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
        {
            e.Cancel = true;
            return;
        }

        try
        {
            MainForm.AppendLog(StringLookup.GetString(1721188728));

            MainForm.Port.WriteLine(StringLookup.GetString(1721194899));

            MainForm.AppendLog(StringLookup.GetString(1721194899));

            this.responseCount = 1u;

            this.lastError = MainForm.ReadResponses(out MainForm.Responses, ref this.responseCount, 1000u);

            if (this.lastError != 0u)
            {
                MainForm.AppendLog(StringLookup.GetString(1721192948) + this.responseCount.ToString());
            }

            for (uint i = 0u; i < this.responseCount; i += 1u)
            {
                MainForm.AppendLog(StringLookup.GetString(1721192852) + i.ToString() + StringLookup.GetString(1721192836) + MainForm.Responses[i].Code.ToString() + StringLookup.GetString(1721192886) + MainForm.Responses[i].Name);
            }

            MainForm.Port.Close();
            MainForm.Port.Dispose();
        }
        catch
        {
        }
    }

    /// <summary>
    /// Copies FrameGroups into receivedTable under tableLock, so no frame is added during the copy.
    /// Each group that has frames gets one row keyed by a prefix plus its GroupName. Column 0 holds
    /// the group index, column 2 the frame count, and columns 3 to 10 the tokens after the key in
    /// the group's latest frame. Existing rows are updated in place, so the grid shows one line per
    /// identifier, not one per frame.
    /// </summary>
    private void timer2_Tick(object sender, EventArgs e)
    {
        lock (this.tableLock)
        {
            for (int i = 0; i < MainForm.FrameGroups.Count; i++)
            {
                if (MainForm.FrameGroups[i].Ports.Count > 0)
                {
                    int j = 0;
                    bool found = true;
                    string text = StringLookup.GetString(1721188705) + MainForm.FrameGroups[i].GroupName;
                    // found stays true while rows differ, so on a match the loop stops one row
                    // past it and the decrement steps back onto it. With no match, found stays
                    // true and a new row is added.
                    while (j < this.receivedTable.Rows.Count & found)
                    {
                        found = (string)this.receivedTable.Rows[j][StringLookup.GetString(1721195436)] != text;

                        j++;
                    }

                    j--;
                    if (found)
                    {
                        DataRow dataRow = this.receivedTable.NewRow();

                        dataRow[0] = i.ToString();

                        dataRow[1] = StringLookup.GetString(1721188705) + MainForm.FrameGroups[i].GroupName;

                        dataRow[2] = MainForm.FrameGroups[i].Ports.Count;

                        // The latest frame is split on spaces, and token 0 is the key. For 7E8 02
                        // 41 00 the array has four tokens, byteCount is min(8, 3) = 3, and columns
                        // 3, 4 and 5 get 02, 41 and 00. Tokens beyond eight data bytes are not
                        // shown.
                        string[] array = MainForm.FrameGroups[i].Ports[MainForm.FrameGroups[i].Ports.Count - 1].Name.Trim().Split(new char[]
                        {
                            ' '
                        });
                        int byteCount = Math.Min(8, array.Length - 1);
                        for (int k = 0; k < byteCount; k++)
                        {
                            dataRow[k + 3] = array[k + 1];
                        }

                        this.receivedTable.Rows.Add(dataRow);
                    }
                    else
                    {
                        // The update path rewrites the count and as many byte columns as the
                        // latest frame has. Columns past that byte count keep their earlier
                        // values.
                        this.receivedTable.Rows[j][2] = MainForm.FrameGroups[i].Ports.Count;

                        string[] array2 = MainForm.FrameGroups[i].Ports[MainForm.FrameGroups[i].Ports.Count - 1].Name.Trim().Split(new char[]
                        {
                            ' '
                        });
                        int byteCount = Math.Min(8, array2.Length - 1);
                        for (int k = 0; k < byteCount; k++)
                        {
                            this.receivedTable.Rows[j][k + 3] = array2[k + 1];
                        }
                    }
                }
            }
        }
    }

    private void timer1_Tick(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Sends one frame built from the edit boxes: it asks for confirmation, parses the length and
    /// data bytes, checks and pads the identifier, records the frame in sentTable, then writes it
    /// through the active interface. The button stays disabled while the method runs, and every
    /// exit path enables it again.
    /// </summary>
    private void OkButton_Click(object sender, EventArgs e)
    {
        this.OkButton.Enabled = false;
        if (MessageDialog.Confirm(StringLookup.GetString(1721194340)) != DialogResult.OK)
        {
            this.OkButton.Enabled = true;
            this.SetStatus(StringLookup.GetString(1721188634));

            return;
        }

        string dataText;

        string identifier;

        byte[] data = new byte[8];

        uint dataLength;

        try
        {
            // ParseHex needs three characters, so the one-character length box is parsed behind a
            // prefix. A character outside the hex table throws, and the box is reset to its
            // default text.
            dataLength = (uint)MainForm.ParseHex(StringLookup.GetString(1721195630) + this.CanMessageTextBox.Text);
        }
        catch
        {
            this.CanMessageTextBox.Text = StringLookup.GetString(1721188668);
            this.OkButton.Enabled = true;
            return;
        }

        string pad = StringLookup.GetString(1721196270);
        string hexFormat = StringLookup.GetString(1721196106);

        try
        {
            // data[0] comes from CanMsgTextBox8, the leftmost box, down to data[7] from
            // CanMsgTextBox1, so a length of n reads the first n boxes from the left. A length
            // outside 1 to 8 fills nothing and data stays all zero. A bad hex digit throws, and
            // the catch below shows an error.
            switch (dataLength)
            {
                case 1u:
                    data[0] = (byte)MainForm.ParseHex(pad + this.CanMsgTextBox8.Text);
                    break;
                case 2u:
                    data[0] = (byte)MainForm.ParseHex(pad + this.CanMsgTextBox8.Text);
                    data[1] = (byte)MainForm.ParseHex(pad + this.CanMsgTextBox7.Text);
                    break;
                case 3u:
                    data[0] = (byte)MainForm.ParseHex(pad + this.CanMsgTextBox8.Text);
                    data[1] = (byte)MainForm.ParseHex(pad + this.CanMsgTextBox7.Text);
                    data[2] = (byte)MainForm.ParseHex(pad + this.CanMsgTextBox6.Text);
                    break;
                case 4u:
                    data[0] = (byte)MainForm.ParseHex(pad + this.CanMsgTextBox8.Text);
                    data[1] = (byte)MainForm.ParseHex(pad + this.CanMsgTextBox7.Text);
                    data[2] = (byte)MainForm.ParseHex(pad + this.CanMsgTextBox6.Text);
                    data[3] = (byte)MainForm.ParseHex(pad + this.CanMsgTextBox5.Text);
                    break;
                case 5u:
                    data[0] = (byte)MainForm.ParseHex(pad + this.CanMsgTextBox8.Text);
                    data[1] = (byte)MainForm.ParseHex(pad + this.CanMsgTextBox7.Text);
                    data[2] = (byte)MainForm.ParseHex(pad + this.CanMsgTextBox6.Text);
                    data[3] = (byte)MainForm.ParseHex(pad + this.CanMsgTextBox5.Text);
                    data[4] = (byte)MainForm.ParseHex(pad + this.CanMsgTextBox4.Text);
                    break;
                case 6u:
                    data[0] = (byte)MainForm.ParseHex(pad + this.CanMsgTextBox8.Text);
                    data[1] = (byte)MainForm.ParseHex(pad + this.CanMsgTextBox7.Text);
                    data[2] = (byte)MainForm.ParseHex(pad + this.CanMsgTextBox6.Text);
                    data[3] = (byte)MainForm.ParseHex(pad + this.CanMsgTextBox5.Text);
                    data[4] = (byte)MainForm.ParseHex(pad + this.CanMsgTextBox4.Text);
                    data[5] = (byte)MainForm.ParseHex(pad + this.CanMsgTextBox3.Text);
                    break;
                case 7u:
                    data[0] = (byte)MainForm.ParseHex(pad + this.CanMsgTextBox8.Text);
                    data[1] = (byte)MainForm.ParseHex(pad + this.CanMsgTextBox7.Text);
                    data[2] = (byte)MainForm.ParseHex(pad + this.CanMsgTextBox6.Text);
                    data[3] = (byte)MainForm.ParseHex(pad + this.CanMsgTextBox5.Text);
                    data[4] = (byte)MainForm.ParseHex(pad + this.CanMsgTextBox4.Text);
                    data[5] = (byte)MainForm.ParseHex(pad + this.CanMsgTextBox3.Text);
                    data[6] = (byte)MainForm.ParseHex(pad + this.CanMsgTextBox2.Text);
                    break;
                case 8u:
                    data[0] = (byte)MainForm.ParseHex(pad + this.CanMsgTextBox8.Text);
                    data[1] = (byte)MainForm.ParseHex(pad + this.CanMsgTextBox7.Text);
                    data[2] = (byte)MainForm.ParseHex(pad + this.CanMsgTextBox6.Text);
                    data[3] = (byte)MainForm.ParseHex(pad + this.CanMsgTextBox5.Text);
                    data[4] = (byte)MainForm.ParseHex(pad + this.CanMsgTextBox4.Text);
                    data[5] = (byte)MainForm.ParseHex(pad + this.CanMsgTextBox3.Text);
                    data[6] = (byte)MainForm.ParseHex(pad + this.CanMsgTextBox2.Text);
                    data[7] = (byte)MainForm.ParseHex(pad + this.CanMsgTextBox1.Text);
                    break;
            }

            dataText = string.Empty;

            // dataText is the data bytes in hex, each followed by a separator. For example,
            // length 2 with bytes 02 and 10 gives two hex pairs, each with a separator after it.
            for (int i = 0; i < dataLength; i++)
            {
                dataText = dataText + data[i].ToString(hexFormat) + StringLookup.GetString(1721189608);
            }
        }
        catch
        {
            MessageBox.Show(StringLookup.GetString(1721188660), StringLookup.GetString(1721192172), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            this.OkButton.Enabled = true;
            return;
        }

        // Identifier checks depend on the protocol. Protocols 6 and 8 take four hex characters
        // with the first byte at most 7, so the largest value is 07FF, which fits in 11 bits. The
        // others take eight characters with the first byte at most 31, so the largest is 1FFFFFFF,
        // which fits in 29 bits. Short text is left-padded first, and the padded text is written
        // back into textBox1.
        if (Program.ProtocolId == 6 | Program.ProtocolId == 8)
        {
            if (this.textBox1.Text.Length < 4)
            {
                // The count is fixed when the loop starts, so one pad string is prepended for each
                // missing character.
                for (int j = 4 - this.textBox1.Text.Length; j > 0; j--)
                {
                    this.textBox1.Text = pad + this.textBox1.Text;
                }
            }
            byte idByte0, idByte1;
            try
            {
                idByte0 = (byte)MainForm.ParseHex(pad + this.textBox1.Text.Substring(0, 2));
                if (idByte0 > 7)
                {
                    MessageBox.Show(StringLookup.GetString(1721192085), StringLookup.GetString(1721192172), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.OkButton.Enabled = true;
                    return;
                }
                idByte1 = (byte)MainForm.ParseHex(pad + this.textBox1.Text.Substring(2, 2));
            }
            catch
            {
                MessageBox.Show(StringLookup.GetString(1721192085), StringLookup.GetString(1721192172), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.OkButton.Enabled = true;
                return;
            }
            // identifier is rebuilt from the parsed bytes, so the table and send code use this
            // byte-formatted text, not the text the user typed.
            identifier = idByte0.ToString(hexFormat) + idByte1.ToString(hexFormat);
        }
        else
        {
            if (this.textBox1.Text.Length < 8)
            {
                for (int k = 8 - this.textBox1.Text.Length; k > 0; k--)
                {
                    this.textBox1.Text = pad + this.textBox1.Text;
                }
            }
            byte idByte0, idByte1, idByte2, idByte3;
            try
            {
                idByte0 = (byte)MainForm.ParseHex(pad + this.textBox1.Text.Substring(0, 2));
                if (idByte0 > 31)
                {
                    MessageBox.Show(StringLookup.GetString(1721192018), StringLookup.GetString(1721192172), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.OkButton.Enabled = true;
                    return;
                }
                idByte1 = (byte)MainForm.ParseHex(pad + this.textBox1.Text.Substring(2, 2));
                idByte2 = (byte)MainForm.ParseHex(pad + this.textBox1.Text.Substring(4, 2));
                idByte3 = (byte)MainForm.ParseHex(pad + this.textBox1.Text.Substring(6, 2));
            }
            catch
            {
                MessageBox.Show(StringLookup.GetString(1721192018), StringLookup.GetString(1721192172), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.OkButton.Enabled = true;
                return;
            }
            identifier = idByte0.ToString(hexFormat) + idByte1.ToString(hexFormat) + idByte2.ToString(hexFormat) + idByte3.ToString(hexFormat);
        }

        int rowIndex = 0;

        bool isNew = true;

        string rowId = StringLookup.GetString(1721188705) + identifier;

        // This is the same find-or-append search as in timer2_Tick. rowIndex-- lands on the
        // matching row when isNew is false.
        while (rowIndex < this.sentTable.Rows.Count & isNew)
        {
            isNew = (string)this.sentTable.Rows[rowIndex][StringLookup.GetString(1721195436)] != rowId;
            rowIndex++;
        }

        rowIndex--;

        // A new identifier gets a row with its length, a starting count from a lookup string, and
        // its bytes. The update branch reads column 2 with Convert.ToInt16 and adds one, so that
        // column must always hold a number. It also blanks the byte columns past the new length,
        // so a shorter frame leaves no old bytes behind.
        if (isNew)
        {
            DataRow dataRow = this.sentTable.NewRow();
            dataRow[0] = StringLookup.GetString(1721188705) + identifier;
            dataRow[1] = dataLength.ToString();
            dataRow[2] = StringLookup.GetString(1721191945);
            switch (dataLength)
            {
                case 1u:
                    dataRow[3] = data[0].ToString(hexFormat);
                    break;
                case 2u:
                    dataRow[3] = data[0].ToString(hexFormat);
                    dataRow[4] = data[1].ToString(hexFormat);
                    break;
                case 3u:
                    dataRow[3] = data[0].ToString(hexFormat);
                    dataRow[4] = data[1].ToString(hexFormat);
                    dataRow[5] = data[2].ToString(hexFormat);
                    break;
                case 4u:
                    dataRow[3] = data[0].ToString(hexFormat);
                    dataRow[4] = data[1].ToString(hexFormat);
                    dataRow[5] = data[2].ToString(hexFormat);
                    dataRow[6] = data[3].ToString(hexFormat);
                    break;
                case 5u:
                    dataRow[3] = data[0].ToString(hexFormat);
                    dataRow[4] = data[1].ToString(hexFormat);
                    dataRow[5] = data[2].ToString(hexFormat);
                    dataRow[6] = data[3].ToString(hexFormat);
                    dataRow[7] = data[4].ToString(hexFormat);
                    break;
                case 6u:
                    dataRow[3] = data[0].ToString(hexFormat);
                    dataRow[4] = data[1].ToString(hexFormat);
                    dataRow[5] = data[2].ToString(hexFormat);
                    dataRow[6] = data[3].ToString(hexFormat);
                    dataRow[7] = data[4].ToString(hexFormat);
                    dataRow[8] = data[5].ToString(hexFormat);
                    break;
                case 7u:
                    dataRow[3] = data[0].ToString(hexFormat);
                    dataRow[4] = data[1].ToString(hexFormat);
                    dataRow[5] = data[2].ToString(hexFormat);
                    dataRow[6] = data[3].ToString(hexFormat);
                    dataRow[7] = data[4].ToString(hexFormat);
                    dataRow[8] = data[5].ToString(hexFormat);
                    dataRow[9] = data[6].ToString(hexFormat);
                    break;
                case 8u:
                    dataRow[3] = data[0].ToString(hexFormat);
                    dataRow[4] = data[1].ToString(hexFormat);
                    dataRow[5] = data[2].ToString(hexFormat);
                    dataRow[6] = data[3].ToString(hexFormat);
                    dataRow[7] = data[4].ToString(hexFormat);
                    dataRow[8] = data[5].ToString(hexFormat);
                    dataRow[9] = data[6].ToString(hexFormat);
                    dataRow[10] = data[7].ToString(hexFormat);
                    break;
            }
            this.sentTable.Rows.Add(dataRow);
        }
        else
        {
            this.sentTable.Rows[rowIndex][1] = dataLength.ToString();
            this.sentTable.Rows[rowIndex][2] = Convert.ToString(Convert.ToInt16(this.sentTable.Rows[rowIndex][2]) + 1);
            switch (dataLength)
            {
                case 1u:
                    this.sentTable.Rows[rowIndex][3] = data[0].ToString(hexFormat);
                    this.sentTable.Rows[rowIndex][4] = string.Empty;
                    this.sentTable.Rows[rowIndex][5] = string.Empty;
                    this.sentTable.Rows[rowIndex][6] = string.Empty;
                    this.sentTable.Rows[rowIndex][7] = string.Empty;
                    this.sentTable.Rows[rowIndex][8] = string.Empty;
                    this.sentTable.Rows[rowIndex][9] = string.Empty;
                    this.sentTable.Rows[rowIndex][10] = string.Empty;
                    break;

                case 2u:
                    this.sentTable.Rows[rowIndex][3] = data[0].ToString(hexFormat);
                    this.sentTable.Rows[rowIndex][4] = data[1].ToString(hexFormat);
                    this.sentTable.Rows[rowIndex][5] = string.Empty;
                    this.sentTable.Rows[rowIndex][6] = string.Empty;
                    this.sentTable.Rows[rowIndex][7] = string.Empty;
                    this.sentTable.Rows[rowIndex][8] = string.Empty;
                    this.sentTable.Rows[rowIndex][9] = string.Empty;
                    this.sentTable.Rows[rowIndex][10] = string.Empty;
                    break;

                case 3u:
                    this.sentTable.Rows[rowIndex][3] = data[0].ToString(hexFormat);
                    this.sentTable.Rows[rowIndex][4] = data[1].ToString(hexFormat);
                    this.sentTable.Rows[rowIndex][5] = data[2].ToString(hexFormat);
                    this.sentTable.Rows[rowIndex][6] = string.Empty;
                    this.sentTable.Rows[rowIndex][7] = string.Empty;
                    this.sentTable.Rows[rowIndex][8] = string.Empty;
                    this.sentTable.Rows[rowIndex][9] = string.Empty;
                    this.sentTable.Rows[rowIndex][10] = string.Empty;
                    break;

                case 4u:
                    this.sentTable.Rows[rowIndex][3] = data[0].ToString(hexFormat);
                    this.sentTable.Rows[rowIndex][4] = data[1].ToString(hexFormat);
                    this.sentTable.Rows[rowIndex][5] = data[2].ToString(hexFormat);
                    this.sentTable.Rows[rowIndex][6] = data[3].ToString(hexFormat);
                    this.sentTable.Rows[rowIndex][7] = string.Empty;
                    this.sentTable.Rows[rowIndex][8] = string.Empty;
                    this.sentTable.Rows[rowIndex][9] = string.Empty;
                    this.sentTable.Rows[rowIndex][10] = string.Empty;
                    break;

                case 5u:
                    this.sentTable.Rows[rowIndex][3] = data[0].ToString(hexFormat);
                    this.sentTable.Rows[rowIndex][4] = data[1].ToString(hexFormat);
                    this.sentTable.Rows[rowIndex][5] = data[2].ToString(hexFormat);
                    this.sentTable.Rows[rowIndex][6] = data[3].ToString(hexFormat);
                    this.sentTable.Rows[rowIndex][7] = data[4].ToString(hexFormat);
                    this.sentTable.Rows[rowIndex][8] = string.Empty;
                    this.sentTable.Rows[rowIndex][9] = string.Empty;
                    this.sentTable.Rows[rowIndex][10] = string.Empty;
                    break;

                case 6u:
                    this.sentTable.Rows[rowIndex][3] = data[0].ToString(hexFormat);
                    this.sentTable.Rows[rowIndex][4] = data[1].ToString(hexFormat);
                    this.sentTable.Rows[rowIndex][5] = data[2].ToString(hexFormat);
                    this.sentTable.Rows[rowIndex][6] = data[3].ToString(hexFormat);
                    this.sentTable.Rows[rowIndex][7] = data[4].ToString(hexFormat);
                    this.sentTable.Rows[rowIndex][8] = data[5].ToString(hexFormat);
                    this.sentTable.Rows[rowIndex][9] = string.Empty;
                    this.sentTable.Rows[rowIndex][10] = string.Empty;
                    break;

                case 7u:
                    this.sentTable.Rows[rowIndex][3] = data[0].ToString(hexFormat);
                    this.sentTable.Rows[rowIndex][4] = data[1].ToString(hexFormat);
                    this.sentTable.Rows[rowIndex][5] = data[2].ToString(hexFormat);
                    this.sentTable.Rows[rowIndex][6] = data[3].ToString(hexFormat);
                    this.sentTable.Rows[rowIndex][7] = data[4].ToString(hexFormat);
                    this.sentTable.Rows[rowIndex][8] = data[5].ToString(hexFormat);
                    this.sentTable.Rows[rowIndex][9] = data[6].ToString(hexFormat);
                    this.sentTable.Rows[rowIndex][10] = string.Empty;
                    break;

                case 8u:
                    this.sentTable.Rows[rowIndex][3] = data[0].ToString(hexFormat);
                    this.sentTable.Rows[rowIndex][4] = data[1].ToString(hexFormat);
                    this.sentTable.Rows[rowIndex][5] = data[2].ToString(hexFormat);
                    this.sentTable.Rows[rowIndex][6] = data[3].ToString(hexFormat);
                    this.sentTable.Rows[rowIndex][7] = data[4].ToString(hexFormat);
                    this.sentTable.Rows[rowIndex][8] = data[5].ToString(hexFormat);
                    this.sentTable.Rows[rowIndex][9] = data[6].ToString(hexFormat);
                    this.sentTable.Rows[rowIndex][10] = data[7].ToString(hexFormat);
                    break;
            }
        }

        // The serial path runs the loop body twice, so the frame is written twice. firstPass lets
        // the second pass break. The pass-thru path breaks after one pass.
        bool firstPass = true;
        while (true)
        {
            MainForm.AppendLog(StringLookup.GetString(1721191937) + identifier + StringLookup.GetString(1721189608) + dataText);

            int polls;
            // Pass-thru path: under deviceLock, which the reader worker also takes, it clears both
            // buffers, writes one message with a 200 ms timeout and clears both buffers again,
            // then leaves the loop after one pass. Each failure shows the status, enables the
            // button and returns.
            if (Program.SelectedInterface == Program.ConnectionType.MVCI_32bits)
            {
                MainForm.AppendLog(StringLookup.GetString(1721191970));

                lock (this.deviceLock)
                {
                    this.lastError = WrapperClickJ2534.ClearRxBuffer(Program.ChannelId);
                    if (this.lastError != 0u)
                    {
                        this.SetStatus(string.Concat(new object[] { StringLookup.GetString(1721190243), this.lastError.ToString(StringLookup.GetString(1721192493)), StringLookup.GetString(1721192486), (WrapperClickJ2534.PassThruError)this.lastError }));
                        MainForm.AppendLog(string.Concat(new object[] { StringLookup.GetString(1721190243), this.lastError.ToString(StringLookup.GetString(1721192493)), StringLookup.GetString(1721192486), (WrapperClickJ2534.PassThruError)this.lastError }));
                        this.OkButton.Enabled = true;
                        return;
                    }
                    MainForm.AppendLog(StringLookup.GetString(1721190144));
                    this.lastError = WrapperClickJ2534.ClearTxBuffer(Program.ChannelId);
                    if (this.lastError != 0u)
                    {
                        this.SetStatus(string.Concat(new object[] { StringLookup.GetString(1721190185), this.lastError.ToString(StringLookup.GetString(1721192493)), StringLookup.GetString(1721192486), (WrapperClickJ2534.PassThruError)this.lastError }));
                        MainForm.AppendLog(string.Concat(new object[] { StringLookup.GetString(1721190185), this.lastError.ToString(StringLookup.GetString(1721192493)), StringLookup.GetString(1721192486), (WrapperClickJ2534.PassThruError)this.lastError }));
                        this.OkButton.Enabled = true;
                        return;
                    }
                    MainForm.AppendLog(StringLookup.GetString(1721189590));
                    Program.SendMessages = new WrapperClickJ2534.PASSTHRU_MSG[1];
                    Program.SendMessages[0] = new WrapperClickJ2534.PASSTHRU_MSG(4128);
                    Program.SendMessages[0].ProtocolID = 5u;
                    Program.SendMessages[0].TxFlags = 0u;
                    // The first four data bytes carry the identifier: two zero bytes and two
                    // identifier bytes for protocols 6 and 8, or four identifier bytes otherwise.
                    // The payload follows from index 4. For identifier 07E0 with data 02 10 that
                    // gives 00 00 07 E0 02 10 and a DataSize of 6.
                    if (Program.ProtocolId == 6 | Program.ProtocolId == 8)
                    {
                        Program.SendMessages[0].Data[0] = 0;
                        Program.SendMessages[0].Data[1] = 0;
                        Program.SendMessages[0].Data[2] = (byte)MainForm.ParseHex(pad + identifier.Substring(0, 2));
                        Program.SendMessages[0].Data[3] = (byte)MainForm.ParseHex(pad + identifier.Substring(2, 2));
                    }
                    else
                    {
                        Program.SendMessages[0].Data[0] = (byte)MainForm.ParseHex(pad + identifier.Substring(0, 2));
                        Program.SendMessages[0].Data[1] = (byte)MainForm.ParseHex(pad + identifier.Substring(2, 2));
                        Program.SendMessages[0].Data[2] = (byte)MainForm.ParseHex(pad + identifier.Substring(4, 2));
                        Program.SendMessages[0].Data[3] = (byte)MainForm.ParseHex(pad + identifier.Substring(6, 2));
                    }
                    Program.SendMessages[0].DataSize = Convert.ToByte(dataLength + 4u);
                    for (int i = 0; i < dataLength; i++)
                    {
                        Program.SendMessages[0].Data[i + 4] = data[i];
                    }
                    uint pbNumMsgs = 1u;
                    this.lastError = WrapperClickJ2534.WriteMessages(Program.ChannelId, Program.SendMessages, ref pbNumMsgs, 200u);
                    if (this.lastError != 0u)
                    {
                        MainForm.AppendLog(string.Concat(new object[] { StringLookup.GetString(1721192399), this.lastError.ToString(StringLookup.GetString(1721192493)), StringLookup.GetString(1721192486), (WrapperClickJ2534.PassThruError)this.lastError }));
                        this.SetStatus(string.Concat(new object[] { StringLookup.GetString(1721192399), this.lastError.ToString(StringLookup.GetString(1721192493)), StringLookup.GetString(1721192486), (WrapperClickJ2534.PassThruError)this.lastError }));
                        this.OkButton.Enabled = true;
                        return;
                    }
                    this.lastError = WrapperClickJ2534.ClearRxBuffer(Program.ChannelId);
                    if (this.lastError != 0u)
                    {
                        this.SetStatus(string.Concat(new object[] { StringLookup.GetString(1721190243), this.lastError.ToString(StringLookup.GetString(1721192493)), StringLookup.GetString(1721192486), (WrapperClickJ2534.PassThruError)this.lastError }));
                        MainForm.AppendLog(string.Concat(new object[] { StringLookup.GetString(1721190243), this.lastError.ToString(StringLookup.GetString(1721192493)), StringLookup.GetString(1721192486), (WrapperClickJ2534.PassThruError)this.lastError }));
                        this.OkButton.Enabled = true;
                        return;
                    }
                    MainForm.AppendLog(StringLookup.GetString(1721190144));
                    this.lastError = WrapperClickJ2534.ClearTxBuffer(Program.ChannelId);
                    if (this.lastError != 0u)
                    {
                        this.SetStatus(string.Concat(new object[] { StringLookup.GetString(1721190185), this.lastError.ToString(StringLookup.GetString(1721192493)), StringLookup.GetString(1721192486), (WrapperClickJ2534.PassThruError)this.lastError }));
                        MainForm.AppendLog(string.Concat(new object[] { StringLookup.GetString(1721190185), this.lastError.ToString(StringLookup.GetString(1721192493)), StringLookup.GetString(1721192486), (WrapperClickJ2534.PassThruError)this.lastError }));
                        this.OkButton.Enabled = true;
                        return;
                    }
                    MainForm.AppendLog(StringLookup.GetString(1721189590));
                }
                MainForm.AppendLog(StringLookup.GetString(1721192439));

                break;
            }

            // Serial path: writes one command, then waits up to 15 polls of 20 ms, about 300 ms,
            // for ProcessReceiveBuffer on the port thread to set responseReceived. When a reply is
            // seen, receiveBuffer is also emptied, which drops any partial line left after it.
            polls = 0;

            MainForm.AppendLog(StringLookup.GetString(1721192333));
            MainForm.Port.WriteLine(StringLookup.GetString(1721192363));
            while (!this.responseReceived && polls < 15)
            {
                polls++;
                MainForm.DelayMs(20);
                Application.DoEvents();
            }

            if (this.responseReceived)
            {
                MainForm.AppendLog(StringLookup.GetString(1721192355));
                this.responseReceived = false;
                this.receiveBuffer = string.Empty;
            }
            else
            {
                MainForm.AppendLog(StringLookup.GetString(1721192278));
            }

            // Header commands are sent only when the identifier has changed since the last send,
            // split the same way as in ConnectSerial. After the data line, the monitoring command
            // is written again and responseReceived is cleared. On the second pass lastHeader
            // already equals identifier, so only the data line is written.
            if (this.lastHeader != identifier)
            {
                this.lastHeader = identifier;

                MainForm.AppendLog(StringLookup.GetString(1721192296));

                if (Program.ProtocolId == 6 | Program.ProtocolId == 8)
                {
                    MainForm.Port.WriteLine(StringLookup.GetString(1721188902) + identifier.Substring(1, 3));

                    MainForm.AppendLog(StringLookup.GetString(1721188902) + identifier.Substring(1, 3));

                    this.responseCount = 1u;

                    this.lastError = MainForm.ReadResponses(out MainForm.Responses, ref this.responseCount, 250u);

                    if (this.lastError != 0u)
                    {
                        MainForm.AppendLog(StringLookup.GetString(1721192948) + this.responseCount.ToString());
                    }
                    for (uint l = 0u; l < this.responseCount; l += 1u)
                    {
                        MainForm.AppendLog(StringLookup.GetString(1721192852) + l.ToString() + StringLookup.GetString(1721192836) + MainForm.Responses[l].Code.ToString() + StringLookup.GetString(1721192886) + MainForm.Responses[l].Name);
                    }
                }
                else
                {
                    MainForm.Port.WriteLine(StringLookup.GetString(1721188902) + identifier.Substring(2, 6));
                    MainForm.AppendLog(StringLookup.GetString(1721188902) + identifier.Substring(2, 6));
                    this.responseCount = 1u;
                    this.lastError = MainForm.ReadResponses(out MainForm.Responses, ref this.responseCount, 250u);
                    if (this.lastError != 0u)
                    {
                        MainForm.AppendLog(StringLookup.GetString(1721192948) + this.responseCount.ToString());
                    }
                    for (uint l = 0u; l < this.responseCount; l += 1u)
                    {
                        MainForm.AppendLog(StringLookup.GetString(1721192852) + l.ToString() + StringLookup.GetString(1721192836) + MainForm.Responses[l].Code.ToString() + StringLookup.GetString(1721192886) + MainForm.Responses[l].Name);
                    }
                    MainForm.Port.WriteLine(StringLookup.GetString(1721189329) + identifier.Substring(0, 2));
                    MainForm.AppendLog(StringLookup.GetString(1721189329) + identifier.Substring(0, 2));
                    MainForm.DelayMs(250);
                    this.responseCount = 1u;
                    this.lastError = MainForm.ReadResponses(out MainForm.Responses, ref this.responseCount, 250u);
                    if (this.lastError != 0u)
                    {
                        MainForm.AppendLog(StringLookup.GetString(1721192948) + this.responseCount.ToString());
                    }
                    for (uint l = 0u; l < this.responseCount; l += 1u)
                    {
                        MainForm.AppendLog(StringLookup.GetString(1721192852) + l.ToString() + StringLookup.GetString(1721192836) + MainForm.Responses[l].Code.ToString() + StringLookup.GetString(1721192886) + MainForm.Responses[l].Name);
                    }
                }
                // The data line is the hex bytes with separators, built earlier in this method.
                // One reply line is then read within 250 ms.
                MainForm.Port.WriteLine(dataText);
                MainForm.AppendLog(StringLookup.GetString(1721192213));
                this.responseCount = 1u;
                this.lastError = MainForm.ReadResponses(out MainForm.Responses, ref this.responseCount, 250u);
                if (this.lastError != 0u)
                {
                    MainForm.AppendLog(StringLookup.GetString(1721192948) + this.responseCount.ToString());
                }
                for (uint l = 0u; l < this.responseCount; l += 1u)
                {
                    MainForm.AppendLog(StringLookup.GetString(1721192852) + l.ToString() + StringLookup.GetString(1721192836) + MainForm.Responses[l].Code.ToString() + StringLookup.GetString(1721192886) + MainForm.Responses[l].Name);
                }
                MainForm.Port.WriteLine(StringLookup.GetString(1721194790));
                this.responseReceived = false;

                MainForm.AppendLog(StringLookup.GetString(1721192250));
            }
            else
            {
                MainForm.Port.WriteLine(dataText);
                MainForm.AppendLog(StringLookup.GetString(1721192213));
                this.responseReceived = false;
            }
            if (!firstPass)
            {
                break;
            }
            firstPass = false;
        }

        // Both paths finish here with the log and status set and the button enabled again.
        MainForm.AppendLog(StringLookup.GetString(1721192235));

        this.SetStatus(StringLookup.GetString(1721192235));

        this.OkButton.Enabled = true;
    }

    /// <summary>
    /// Limits the length box to 0 to 8 and enables that many byte boxes from the left, starting
    /// with CanMsgTextBox8; 0 enables all eight. Text that is not a decimal number, including the
    /// empty text left after deleting the digit, or a value above 8, shows a warning and resets the
    /// box to its default text, which raises this handler again.
    /// </summary>
    private void CanMessageTextBox_TextChanged(object sender, EventArgs e)
    {
        int dataLength;

        try
        {
            dataLength = Convert.ToInt16(this.CanMessageTextBox.Text);
        }
        catch
        {
            MessageBox.Show(StringLookup.GetString(1721191628), StringLookup.GetString(1721191576), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            this.CanMessageTextBox.Text = StringLookup.GetString(1721188668);
            return;
        }
        if (dataLength > 8)
        {
            MessageBox.Show(StringLookup.GetString(1721191628), StringLookup.GetString(1721191576), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            this.CanMessageTextBox.Text = StringLookup.GetString(1721188668);
            return;
        }
        switch (dataLength)
        {
            default:
                return;
            case 0:
                this.CanMsgTextBox8.Enabled = true;
                this.CanMsgTextBox7.Enabled = true;
                this.CanMsgTextBox6.Enabled = true;
                this.CanMsgTextBox5.Enabled = true;
                this.CanMsgTextBox4.Enabled = true;
                this.CanMsgTextBox3.Enabled = true;
                this.CanMsgTextBox2.Enabled = true;
                this.CanMsgTextBox1.Enabled = true;
                return;
            case 1:
                this.CanMsgTextBox8.Enabled = true;
                this.CanMsgTextBox7.Enabled = false;
                this.CanMsgTextBox6.Enabled = false;
                this.CanMsgTextBox5.Enabled = false;
                this.CanMsgTextBox4.Enabled = false;
                this.CanMsgTextBox3.Enabled = false;
                this.CanMsgTextBox2.Enabled = false;
                this.CanMsgTextBox1.Enabled = false;
                return;
            case 2:
                this.CanMsgTextBox8.Enabled = true;
                this.CanMsgTextBox7.Enabled = true;
                this.CanMsgTextBox6.Enabled = false;
                this.CanMsgTextBox5.Enabled = false;
                this.CanMsgTextBox4.Enabled = false;
                this.CanMsgTextBox3.Enabled = false;
                this.CanMsgTextBox2.Enabled = false;
                this.CanMsgTextBox1.Enabled = false;
                return;
            case 3:
                this.CanMsgTextBox8.Enabled = true;
                this.CanMsgTextBox7.Enabled = true;
                this.CanMsgTextBox6.Enabled = true;
                this.CanMsgTextBox5.Enabled = false;
                this.CanMsgTextBox4.Enabled = false;
                this.CanMsgTextBox3.Enabled = false;
                this.CanMsgTextBox2.Enabled = false;
                this.CanMsgTextBox1.Enabled = false;
                return;
            case 4:
                this.CanMsgTextBox8.Enabled = true;
                this.CanMsgTextBox7.Enabled = true;
                this.CanMsgTextBox6.Enabled = true;
                this.CanMsgTextBox5.Enabled = true;
                this.CanMsgTextBox4.Enabled = false;
                this.CanMsgTextBox3.Enabled = false;
                this.CanMsgTextBox2.Enabled = false;
                this.CanMsgTextBox1.Enabled = false;
                return;
            case 5:
                this.CanMsgTextBox8.Enabled = true;
                this.CanMsgTextBox7.Enabled = true;
                this.CanMsgTextBox6.Enabled = true;
                this.CanMsgTextBox5.Enabled = true;
                this.CanMsgTextBox4.Enabled = true;
                this.CanMsgTextBox3.Enabled = false;
                this.CanMsgTextBox2.Enabled = false;
                this.CanMsgTextBox1.Enabled = false;
                return;
            case 6:
                this.CanMsgTextBox8.Enabled = true;
                this.CanMsgTextBox7.Enabled = true;
                this.CanMsgTextBox6.Enabled = true;
                this.CanMsgTextBox5.Enabled = true;
                this.CanMsgTextBox4.Enabled = true;
                this.CanMsgTextBox3.Enabled = true;
                this.CanMsgTextBox2.Enabled = false;
                this.CanMsgTextBox1.Enabled = false;
                return;
            case 7:
                this.CanMsgTextBox8.Enabled = true;
                this.CanMsgTextBox7.Enabled = true;
                this.CanMsgTextBox6.Enabled = true;
                this.CanMsgTextBox5.Enabled = true;
                this.CanMsgTextBox4.Enabled = true;
                this.CanMsgTextBox3.Enabled = true;
                this.CanMsgTextBox2.Enabled = true;
                this.CanMsgTextBox1.Enabled = false;
                return;
            case 8:
                this.CanMsgTextBox8.Enabled = true;
                this.CanMsgTextBox7.Enabled = true;
                this.CanMsgTextBox6.Enabled = true;
                this.CanMsgTextBox5.Enabled = true;
                this.CanMsgTextBox4.Enabled = true;
                this.CanMsgTextBox3.Enabled = true;
                this.CanMsgTextBox2.Enabled = true;
                this.CanMsgTextBox1.Enabled = true;
                return;
        }
    }

    /// <summary>
    /// Waits Wait milliseconds by calling DoEvents in a loop, so the UI keeps handling events,
    /// including toolbar clicks and timer ticks, during the wait. The loop keeps the CPU busy the
    /// whole time.
    /// </summary>
    public static void DelayMs(int Wait)
    {
        DateTime dateTime = DateTime.Now + new TimeSpan(0, 0, 0, 0, Wait);
        while (DateTime.Now < dateTime)
        {
            Application.DoEvents();
        }
    }

    /// <summary>
    /// Disposes the designer components, including both timers and the image list, before the base
    /// form disposes itself.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. The rest of the form relies on these settings: the AddRange order of the
    /// toolbar buttons fixes the positions toolBar1_ButtonClick switches on; the byte boxes run
    /// left to right from CanMsgTextBox8 at x 153 to CanMsgTextBox1 at x 356; timer2 ticks every
    /// 500 ms; the form is an MDI container so the child forms can open inside it; and the OK,
    /// monitoring, setup, device and reset buttons all start disabled.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
        this.OkButton = new Button();
        this.CanIdLabel = new Label();
        this.CanCountLabel = new Label();
        this.CanMessageLabel = new Label();
        this.CanMsgTextBox1 = new TextBox();
        this.CanMsgTextBox2 = new TextBox();
        this.CanMsgTextBox3 = new TextBox();
        this.CanMsgTextBox4 = new TextBox();
        this.CanMsgTextBox6 = new TextBox();
        this.dataGridView1 = new DataGridView();
        this.CanMsgTextBox5 = new TextBox();
        this.CanMsgTextBox7 = new TextBox();
        this.CanMsgTextBox8 = new TextBox();
        this.CanMessageTextBox = new TextBox();
        this.groupBox5 = new GroupBox();
        this.textBox1 = new TextBox();
        this.toolBar1 = new ToolBar();
        this.ConnectToolBarButton = new ToolBarButton();
        this.toolStripButton6 = new ToolBarButton();
        this.OpenToolStripMenuItem = new ToolBarButton();
        this.SetupToolStripMenuItem = new ToolBarButton();
        this.ConnectDeviceToolStripMenuItem = new ToolBarButton();
        this.ResetToolStripMenuItem = new ToolBarButton();
        this.ExitToolStripMenuItem = new ToolBarButton();
        this.imageList1 = new ImageList(this.components);
        this.StatusLabel = new ToolStripStatusLabel();
        this.dataGridView2 = new DataGridView();
        this.timer1 = new Timer(this.components);
        this.groupBox4 = new GroupBox();
        this.groupBox1 = new GroupBox();
        this.MainStatusStrip = new StatusStrip();
        this.mainGroup = new GroupBox();
        this.timer2 = new Timer(this.components);

        ((ISupportInitialize)(this.dataGridView1)).BeginInit();
        this.groupBox5.SuspendLayout();
        ((ISupportInitialize)(this.dataGridView2)).BeginInit();
        this.groupBox4.SuspendLayout();
        this.groupBox1.SuspendLayout();
        this.MainStatusStrip.SuspendLayout();
        this.mainGroup.SuspendLayout();
        this.SuspendLayout();
        // 
        // OkButton
        // 
        this.OkButton.Enabled = false;
        this.OkButton.Location = new Point(400, 21);
        this.OkButton.Name = StringLookup.GetString(1721191553);
        this.OkButton.Size = new Size(93, 30);
        this.OkButton.TabIndex = 38;
        this.OkButton.Text = StringLookup.GetString(1721191607);
        this.OkButton.UseVisualStyleBackColor = true;
        this.OkButton.Click += new EventHandler(this.OkButton_Click);
        // 
        // CanIdLabel
        // 
        this.CanIdLabel.AutoSize = true;
        this.CanIdLabel.Location = new Point(150, 11);
        this.CanIdLabel.Name = StringLookup.GetString(1721194084);
        this.CanIdLabel.Size = new Size(30, 13);
        this.CanIdLabel.TabIndex = 37;
        this.CanIdLabel.Text = StringLookup.GetString(1721191590);
        // 
        // CanCountLabel
        // 
        this.CanCountLabel.AutoSize = true;
        this.CanCountLabel.Location = new Point(97, 11);
        this.CanCountLabel.Name = StringLookup.GetString(1721194077);
        this.CanCountLabel.Size = new Size(28, 13);
        this.CanCountLabel.TabIndex = 36;
        this.CanCountLabel.Text = StringLookup.GetString(1721195278);
        // 
        // CanMessageLabel
        // 
        this.CanMessageLabel.AutoSize = true;
        this.CanMessageLabel.Location = new Point(6, 11);
        this.CanMessageLabel.Name = StringLookup.GetString(1721191505);
        this.CanMessageLabel.Size = new Size(18, 13);
        this.CanMessageLabel.TabIndex = 35;
        this.CanMessageLabel.Text = StringLookup.GetString(1721191503);
        // 
        // CanMsgTextBox1
        // 
        this.CanMsgTextBox1.Location = new Point(356, 27);
        this.CanMsgTextBox1.MaxLength = 2;
        this.CanMsgTextBox1.Name = StringLookup.GetString(1721191544);
        this.CanMsgTextBox1.Size = new Size(23, 20);
        this.CanMsgTextBox1.TabIndex = 34;
        this.CanMsgTextBox1.Text = StringLookup.GetString(1721195630);
        this.CanMsgTextBox1.TextAlign = HorizontalAlignment.Center;
        // 
        // CanMsgTextBox2
        // 
        this.CanMsgTextBox2.Location = new Point(327, 27);
        this.CanMsgTextBox2.MaxLength = 2;
        this.CanMsgTextBox2.Name = StringLookup.GetString(1721191532);
        this.CanMsgTextBox2.Size = new Size(23, 20);
        this.CanMsgTextBox2.TabIndex = 33;
        this.CanMsgTextBox2.Text = StringLookup.GetString(1721195630);
        this.CanMsgTextBox2.TextAlign = HorizontalAlignment.Center;
        // 
        // CanMsgTextBox3
        // 
        this.CanMsgTextBox3.Location = new Point(298, 27);
        this.CanMsgTextBox3.MaxLength = 2;
        this.CanMsgTextBox3.Name = StringLookup.GetString(1721191440);
        this.CanMsgTextBox3.Size = new Size(23, 20);
        this.CanMsgTextBox3.TabIndex = 32;
        this.CanMsgTextBox3.Text = StringLookup.GetString(1721195630);
        this.CanMsgTextBox3.TextAlign = HorizontalAlignment.Center;
        // 
        // CanMsgTextBox4
        // 
        this.CanMsgTextBox4.Location = new Point(269, 27);
        this.CanMsgTextBox4.MaxLength = 2;
        this.CanMsgTextBox4.Name = StringLookup.GetString(1721191428);
        this.CanMsgTextBox4.Size = new Size(23, 20);
        this.CanMsgTextBox4.TabIndex = 31;
        this.CanMsgTextBox4.Text = StringLookup.GetString(1721195630);
        this.CanMsgTextBox4.TextAlign = HorizontalAlignment.Center;
        // 
        // CanMsgTextBox6
        // 
        this.CanMsgTextBox6.Location = new Point(211, 27);
        this.CanMsgTextBox6.MaxLength = 2;
        this.CanMsgTextBox6.Name = StringLookup.GetString(1721191464);
        this.CanMsgTextBox6.Size = new Size(23, 20);
        this.CanMsgTextBox6.TabIndex = 29;
        this.CanMsgTextBox6.Text = StringLookup.GetString(1721195630);
        this.CanMsgTextBox6.TextAlign = HorizontalAlignment.Center;
        // 
        // dataGridView1
        // 
        this.dataGridView1.AllowUserToAddRows = false;
        this.dataGridView1.AllowUserToDeleteRows = false;
        this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.dataGridView1.Location = new Point(6, 19);
        this.dataGridView1.MultiSelect = false;
        this.dataGridView1.Name = StringLookup.GetString(1721196306);
        this.dataGridView1.ReadOnly = true;
        this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        this.dataGridView1.Size = new Size(500, 230);
        this.dataGridView1.TabIndex = 16;
        // 
        // CanMsgTextBox5
        // 
        this.CanMsgTextBox5.Location = new Point(240, 27);
        this.CanMsgTextBox5.MaxLength = 2;
        this.CanMsgTextBox5.Name = StringLookup.GetString(1721191900);
        this.CanMsgTextBox5.Size = new Size(23, 20);
        this.CanMsgTextBox5.TabIndex = 30;
        this.CanMsgTextBox5.Text = StringLookup.GetString(1721195630);
        this.CanMsgTextBox5.TextAlign = HorizontalAlignment.Center;
        // 
        // CanMsgTextBox7
        // 
        this.CanMsgTextBox7.Location = new Point(182, 27);
        this.CanMsgTextBox7.MaxLength = 2;
        this.CanMsgTextBox7.Name = StringLookup.GetString(1721191872);
        this.CanMsgTextBox7.Size = new Size(23, 20);
        this.CanMsgTextBox7.TabIndex = 28;
        this.CanMsgTextBox7.Text = StringLookup.GetString(1721191924);
        this.CanMsgTextBox7.TextAlign = HorizontalAlignment.Center;
        // 
        // CanMsgTextBox8
        // 
        this.CanMsgTextBox8.Location = new Point(153, 27);
        this.CanMsgTextBox8.MaxLength = 2;
        this.CanMsgTextBox8.Name = StringLookup.GetString(1721191917);
        this.CanMsgTextBox8.Size = new Size(23, 20);
        this.CanMsgTextBox8.TabIndex = 27;
        this.CanMsgTextBox8.Text = StringLookup.GetString(1721191825);
        this.CanMsgTextBox8.TextAlign = HorizontalAlignment.Center;
        // 
        // CanMessageTextBox
        // 
        this.CanMessageTextBox.Location = new Point(100, 27);
        this.CanMessageTextBox.MaxLength = 1;
        this.CanMessageTextBox.Name = StringLookup.GetString(1721191818);
        this.CanMessageTextBox.Size = new Size(23, 20);
        this.CanMessageTextBox.TabIndex = 26;
        this.CanMessageTextBox.Text = StringLookup.GetString(1721188668);
        this.CanMessageTextBox.TextAlign = HorizontalAlignment.Center;
        this.CanMessageTextBox.TextChanged += new EventHandler(this.CanMessageTextBox_TextChanged);
        // 
        // groupBox5
        // 
        this.groupBox5.Controls.Add(this.OkButton);
        this.groupBox5.Controls.Add(this.CanIdLabel);
        this.groupBox5.Controls.Add(this.CanCountLabel);
        this.groupBox5.Controls.Add(this.CanMessageLabel);
        this.groupBox5.Controls.Add(this.CanMsgTextBox1);
        this.groupBox5.Controls.Add(this.CanMsgTextBox2);
        this.groupBox5.Controls.Add(this.CanMsgTextBox3);
        this.groupBox5.Controls.Add(this.CanMsgTextBox4);
        this.groupBox5.Controls.Add(this.CanMsgTextBox5);
        this.groupBox5.Controls.Add(this.CanMsgTextBox6);
        this.groupBox5.Controls.Add(this.CanMsgTextBox7);
        this.groupBox5.Controls.Add(this.CanMsgTextBox8);
        this.groupBox5.Controls.Add(this.CanMessageTextBox);
        this.groupBox5.Controls.Add(this.textBox1);
        this.groupBox5.Location = new Point(6, 448);
        this.groupBox5.Name = StringLookup.GetString(1721196029);
        this.groupBox5.Size = new Size(510, 68);
        this.groupBox5.TabIndex = 39;
        this.groupBox5.TabStop = false;
        // 
        // textBox1
        // 
        this.textBox1.Location = new Point(9, 27);
        this.textBox1.MaxLength = 8;
        this.textBox1.Name = StringLookup.GetString(1721191868);
        this.textBox1.Size = new Size(64, 20);
        this.textBox1.TabIndex = 25;
        this.textBox1.Text = StringLookup.GetString(1721191853);
        this.textBox1.TextAlign = HorizontalAlignment.Center;
        // 
        // toolBar1
        // 
        this.toolBar1.Buttons.AddRange(
            new ToolBarButton[]
            {
                this.ConnectToolBarButton,
                this.toolStripButton6,
                this.OpenToolStripMenuItem,
                this.SetupToolStripMenuItem,
                this.ConnectDeviceToolStripMenuItem,
                this.ResetToolStripMenuItem,
                this.ExitToolStripMenuItem
            });
        this.toolBar1.ButtonSize = new Size(300, 36);
        this.toolBar1.DropDownArrows = true;
        this.toolBar1.ImageList = this.imageList1;
        this.toolBar1.Location = new Point(0, 0);
        this.toolBar1.Name = StringLookup.GetString(1721191768);
        this.toolBar1.ShowToolTips = true;
        this.toolBar1.Size = new Size(541, 42);
        this.toolBar1.TabIndex = 42;
        this.toolBar1.ButtonClick += new ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
        // 
        // ConnectToolBarButton
        // 
        this.ConnectToolBarButton.ImageIndex = 1;
        this.ConnectToolBarButton.Name = StringLookup.GetString(1721191766);
        this.ConnectToolBarButton.Text = StringLookup.GetString(1721194999);
        this.ConnectToolBarButton.ToolTipText = StringLookup.GetString(1721194879);
        // 
        // toolStripButton6
        // 
        this.toolStripButton6.Enabled = false;
        this.toolStripButton6.ImageIndex = 9;
        this.toolStripButton6.Name = StringLookup.GetString(1721191794);
        this.toolStripButton6.Text = StringLookup.GetString(1721194983);
        // 
        // OpenToolStripMenuItem
        // 
        this.OpenToolStripMenuItem.ImageIndex = 6;
        this.OpenToolStripMenuItem.Name = StringLookup.GetString(1721191708);
        this.OpenToolStripMenuItem.Text = StringLookup.GetString(1721191736);
        this.OpenToolStripMenuItem.ToolTipText = StringLookup.GetString(1721191721);
        // 
        // SetupToolStripMenuItem
        // 
        this.SetupToolStripMenuItem.Enabled = false;
        this.SetupToolStripMenuItem.ImageIndex = 8;
        this.SetupToolStripMenuItem.Name = StringLookup.GetString(1721191106);
        this.SetupToolStripMenuItem.Text = StringLookup.GetString(1721191149);
        this.SetupToolStripMenuItem.ToolTipText = StringLookup.GetString(1721191067);
        // 
        // ConnectDeviceToolStripMenuItem
        // 
        this.ConnectDeviceToolStripMenuItem.Enabled = false;
        this.ConnectDeviceToolStripMenuItem.ImageIndex = 5;
        this.ConnectDeviceToolStripMenuItem.Name = StringLookup.GetString(1721191082);
        this.ConnectDeviceToolStripMenuItem.Text = StringLookup.GetString(1721190997);
        this.ConnectDeviceToolStripMenuItem.ToolTipText = StringLookup.GetString(1721190980);
        // 
        // ResetToolStripMenuItem
        // 
        this.ResetToolStripMenuItem.Enabled = false;
        this.ResetToolStripMenuItem.ImageIndex = 4;
        this.ResetToolStripMenuItem.Name = StringLookup.GetString(1721190937);
        this.ResetToolStripMenuItem.Text = StringLookup.GetString(1721190915);
        this.ResetToolStripMenuItem.ToolTipText = StringLookup.GetString(1721190961);
        // 
        // ExitToolStripMenuItem
        // 
        this.ExitToolStripMenuItem.ImageIndex = 7;
        this.ExitToolStripMenuItem.Name = StringLookup.GetString(1721191361);
        this.ExitToolStripMenuItem.Text = StringLookup.GetString(1721191402);
        this.ExitToolStripMenuItem.ToolTipText = StringLookup.GetString(1721191320);
        // 
        // imageList1
        // 
        this.imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject(StringLookup.GetString(1721191302))));
        this.imageList1.TransparentColor = Color.Transparent;
        this.imageList1.Images.SetKeyName(0, StringLookup.GetString(1721191331));
        this.imageList1.Images.SetKeyName(1, StringLookup.GetString(1721191253));
        this.imageList1.Images.SetKeyName(2, StringLookup.GetString(1721191290));
        this.imageList1.Images.SetKeyName(3, StringLookup.GetString(1721191264));
        this.imageList1.Images.SetKeyName(4, StringLookup.GetString(1721191180));
        this.imageList1.Images.SetKeyName(5, StringLookup.GetString(1721191221));
        this.imageList1.Images.SetKeyName(6, StringLookup.GetString(1721190618));
        this.imageList1.Images.SetKeyName(7, StringLookup.GetString(1721190603));
        this.imageList1.Images.SetKeyName(8, StringLookup.GetString(1721190653));
        this.imageList1.Images.SetKeyName(9, StringLookup.GetString(1721190637));
        this.imageList1.Images.SetKeyName(10, StringLookup.GetString(1721190549));
        // 
        // StatusLabel
        // 
        this.StatusLabel.Name = StringLookup.GetString(1721190588);
        this.StatusLabel.Size = new Size(239, 17);
        this.StatusLabel.Text = StringLookup.GetString(1721190567);
        // 
        // dataGridView2
        // 
        this.dataGridView2.AllowUserToAddRows = false;
        this.dataGridView2.AllowUserToDeleteRows = false;
        this.dataGridView2.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.dataGridView2.Location = new Point(8, 19);
        this.dataGridView2.MultiSelect = false;
        this.dataGridView2.Name = StringLookup.GetString(1721190508);
        this.dataGridView2.ReadOnly = true;
        this.dataGridView2.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        this.dataGridView2.Size = new Size(500, 150);
        this.dataGridView2.TabIndex = 16;
        // 
        // timer1
        // 
        this.timer1.Interval = 500;
        this.timer1.Tick += new EventHandler(this.timer1_Tick);
        // 
        // groupBox4
        // 
        this.groupBox4.Controls.Add(this.dataGridView2);
        this.groupBox4.Location = new Point(8, 273);
        this.groupBox4.Name = StringLookup.GetString(1721195758);
        this.groupBox4.Size = new Size(510, 183);
        this.groupBox4.TabIndex = 22;
        this.groupBox4.TabStop = false;
        this.groupBox4.Text = StringLookup.GetString(1721190408);
        // 
        // groupBox1
        // 
        this.groupBox1.Controls.Add(this.dataGridView1);
        this.groupBox1.Location = new Point(6, 10);
        this.groupBox1.Name = StringLookup.GetString(1721193205);
        this.groupBox1.Size = new Size(510, 257);
        this.groupBox1.TabIndex = 21;
        this.groupBox1.TabStop = false;
        this.groupBox1.Text = StringLookup.GetString(1721190460);
        // 
        // MainStatusStrip
        // 
        this.MainStatusStrip.Items.AddRange(
            new ToolStripItem[]
            {
                this.StatusLabel
            });
        this.MainStatusStrip.Location = new Point(0, 568);
        this.MainStatusStrip.Name = StringLookup.GetString(1721190433);
        this.MainStatusStrip.Size = new Size(541, 22);
        this.MainStatusStrip.TabIndex = 43;
        this.MainStatusStrip.Text = StringLookup.GetString(1721190867);
        // 
        // mainGroup
        // 
        this.mainGroup.Controls.Add(this.groupBox5);
        this.mainGroup.Controls.Add(this.groupBox4);
        this.mainGroup.Controls.Add(this.groupBox1);
        this.mainGroup.Location = new Point(0, 35);
        this.mainGroup.Name = StringLookup.GetString(1721190854);
        this.mainGroup.Size = new Size(533, 526);
        this.mainGroup.TabIndex = 44;
        this.mainGroup.TabStop = false;
        // 
        // timer2
        // 
        this.timer2.Interval = 500;
        this.timer2.Tick += new EventHandler(this.timer2_Tick);
        // 
        // MainForm
        // 
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(541, 590);
        this.Controls.Add(this.toolBar1);
        this.Controls.Add(this.MainStatusStrip);
        this.Controls.Add(this.mainGroup);
        this.FormBorderStyle = FormBorderStyle.FixedSingle;
        this.Icon = ((Icon)(resources.GetObject(StringLookup.GetString(1721194312))));
        this.IsMdiContainer = true;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = StringLookup.GetString(1721190892);
        this.Text = StringLookup.GetString(1721194340);
        this.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
        this.Load += new EventHandler(this.MainForm_Load);
        ((ISupportInitialize)(this.dataGridView1)).EndInit();
        this.groupBox5.ResumeLayout(false);
        this.groupBox5.PerformLayout();
        ((ISupportInitialize)(this.dataGridView2)).EndInit();
        this.groupBox4.ResumeLayout(false);
        this.groupBox1.ResumeLayout(false);
        this.MainStatusStrip.ResumeLayout(false);
        this.MainStatusStrip.PerformLayout();
        this.mainGroup.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
