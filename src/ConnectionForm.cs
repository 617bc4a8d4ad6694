using CanMonitor;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;

public sealed class ConnectionForm : Form
{
	private const int CS_NOCLOSE = 0x200;

	public NamedItem Connection;

	private IContainer components;

	private ComboBox baudRateComboBox;

	private Button okButton;

	private Button cancelButton;

	private GroupBox serialGroupBox;

	private GroupBox protocolGroupBox;

	private ComboBox protocolComboBox;

	private Label baudRateLabel;

	private Label portLabel;

	private ComboBox portComboBox;

	private GroupBox interfaceGroupBox;

	private RadioButton stnUsbRadioButton;

	private RadioButton mvciRadioButton;

	private RadioButton stnBluetoothRadioButton;

	private Program.ConnectionType shownInterface;

	public ConnectionForm()
	{
		InitializeComponent();
		Connection = new NamedItem(StringLookup.GetString(1721190814));
	}

	protected override CreateParams CreateParams
	{
		get
		{
			CreateParams createParams = base.CreateParams;
			createParams.ClassStyle = createParams.ClassStyle | CS_NOCLOSE;
			return createParams;
		}
	}

	private void RaiseStatus()
	{
		StatusEventArgs args = new StatusEventArgs(StringLookup.GetString(1721190364));
		Connection.Raise(args);
	}

	private void cancelButton_Click(object sender, EventArgs e)
	{
		Program.SelectedInterface = shownInterface;
		RaiseStatus();
	}

	private void okButton_Click(object sender, EventArgs e)
	{
		Program.ProtocolId = protocolComboBox.SelectedIndex + 6;
		if (mvciRadioButton.Checked)
		{
			Program.SelectedInterface = Program.ConnectionType.MVCI_32bits;
		}
		if (stnUsbRadioButton.Checked)
		{
			Program.SelectedInterface = Program.ConnectionType.STN_Usb_16_bits;
		}
		if (stnBluetoothRadioButton.Checked)
		{
			Program.SelectedInterface = Program.ConnectionType.STN_Bluetooth_16bits;
		}
		if (Program.SelectedInterface != Program.ConnectionType.MVCI_32bits)
		{
			try
			{
				string number = string.Empty;
				Program.PortName = (string)portComboBox.Items[portComboBox.SelectedIndex];
				int portNumber;
				try
				{
					Program.PortName.Substring(0, 3);
					number = Program.PortName.Substring(3, Program.PortName.Length - 3);
					portNumber = Convert.ToInt16(number);
				}
				catch
				{
					try
					{
						portNumber = Convert.ToInt16(number.Substring(0, number.Length - 1));
					}
					catch
					{
						MessageBox.Show(StringLookup.GetString(1721190787), StringLookup.GetString(1721190829), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return;
					}
				}
				Program.PortName = StringLookup.GetString(1721190746) + portNumber.ToString();
				Program.BaudRate = Convert.ToInt32(baudRateComboBox.Items[baudRateComboBox.SelectedIndex]);
				Program.ProtocolId = protocolComboBox.SelectedIndex + 6;
			}
			catch
			{
				MessageBox.Show(StringLookup.GetString(1721190787), StringLookup.GetString(1721190829), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
		}
		RaiseStatus();
	}

	private void ConnectionForm_Shown(object sender, EventArgs e)
	{
		shownInterface = Program.SelectedInterface;
		switch (Program.SelectedInterface)
		{
		case Program.ConnectionType.MVCI_32bits:
			mvciRadioButton.Checked = true;
			serialGroupBox.Enabled = false;
			break;
		case Program.ConnectionType.STN_Usb_16_bits:
			stnUsbRadioButton.Checked = true;
			serialGroupBox.Enabled = true;
			break;
		case Program.ConnectionType.STN_Bluetooth_16bits:
			stnBluetoothRadioButton.Checked = true;
			serialGroupBox.Enabled = true;
			break;
		}
		try
		{
			protocolComboBox.SelectedIndex = Program.ProtocolId - 6;
		}
		catch
		{
			protocolComboBox.SelectedIndex = 0;
		}
		foreach (string portName in SerialPort.GetPortNames())
		{
			portComboBox.Items.Add(portName);
		}
		bool found = false;
		for (int index = 0; index < portComboBox.Items.Count; index++)
		{
			if ((string)portComboBox.Items[index] == Program.PortName)
			{
				portComboBox.SelectedIndex = index;
				found = true;
			}
		}
		try
		{
			if (!found)
			{
				portComboBox.SelectedIndex = 0;
			}
		}
		catch
		{
		}
		found = false;
		for (int index = 0; index < baudRateComboBox.Items.Count; index++)
		{
			if ((string)baudRateComboBox.Items[index] == Program.BaudRate.ToString())
			{
				baudRateComboBox.SelectedIndex = index;
				found = true;
			}
		}
		try
		{
			if (!found)
			{
				baudRateComboBox.SelectedIndex = 0;
			}
		}
		catch
		{
		}
	}

	private void mvciRadioButton_CheckedChanged(object sender, EventArgs e)
	{
		serialGroupBox.Enabled = false;
		Program.SelectedInterface = Program.ConnectionType.MVCI_32bits;
	}

	private void stnUsbRadioButton_CheckedChanged(object sender, EventArgs e)
	{
		serialGroupBox.Enabled = true;
		Program.SelectedInterface = Program.ConnectionType.STN_Usb_16_bits;
	}

	private void stnBluetoothRadioButton_CheckedChanged(object sender, EventArgs e)
	{
		serialGroupBox.Enabled = true;
		Program.SelectedInterface = Program.ConnectionType.STN_Bluetooth_16bits;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		ComponentResourceManager resources = new ComponentResourceManager(typeof(ConnectionForm));
		baudRateComboBox = new ComboBox();
		okButton = new Button();
		cancelButton = new Button();
		serialGroupBox = new GroupBox();
		baudRateLabel = new Label();
		portLabel = new Label();
		portComboBox = new ComboBox();
		protocolGroupBox = new GroupBox();
		protocolComboBox = new ComboBox();
		interfaceGroupBox = new GroupBox();
		stnBluetoothRadioButton = new RadioButton();
		stnUsbRadioButton = new RadioButton();
		mvciRadioButton = new RadioButton();
		serialGroupBox.SuspendLayout();
		protocolGroupBox.SuspendLayout();
		interfaceGroupBox.SuspendLayout();
		SuspendLayout();
		baudRateComboBox.FormattingEnabled = true;
		baudRateComboBox.Items.AddRange(new object[]
		{
			StringLookup.GetString(1721190740),
			StringLookup.GetString(1721190735),
			StringLookup.GetString(1721190779),
			StringLookup.GetString(1721190775),
			StringLookup.GetString(1721190756),
			StringLookup.GetString(1721190674)
		});
		baudRateComboBox.Location = new Point(19, 86);
		baudRateComboBox.Name = StringLookup.GetString(1721190656);
		baudRateComboBox.Size = new Size(173, 21);
		baudRateComboBox.TabIndex = 0;
		okButton.Location = new Point(360, 253);
		okButton.Name = StringLookup.GetString(1721193773);
		okButton.Size = new Size(93, 32);
		okButton.TabIndex = 8;
		okButton.Text = StringLookup.GetString(1721193170);
		okButton.UseVisualStyleBackColor = true;
		okButton.Click += okButton_Click;
		cancelButton.Location = new Point(12, 253);
		cancelButton.Name = StringLookup.GetString(1721193152);
		cancelButton.Size = new Size(93, 32);
		cancelButton.TabIndex = 7;
		cancelButton.Text = StringLookup.GetString(1721194419);
		cancelButton.UseVisualStyleBackColor = true;
		cancelButton.Click += cancelButton_Click;
		serialGroupBox.Controls.Add(baudRateLabel);
		serialGroupBox.Controls.Add(portLabel);
		serialGroupBox.Controls.Add(portComboBox);
		serialGroupBox.Controls.Add(baudRateComboBox);
		serialGroupBox.Enabled = false;
		serialGroupBox.Location = new Point(241, 12);
		serialGroupBox.Name = StringLookup.GetString(1721195758);
		serialGroupBox.Size = new Size(212, 125);
		serialGroupBox.TabIndex = 6;
		serialGroupBox.TabStop = false;
		serialGroupBox.Text = StringLookup.GetString(1721190711);
		baudRateLabel.AutoSize = true;
		baudRateLabel.Location = new Point(76, 70);
		baudRateLabel.Name = StringLookup.GetString(1721195885);
		baudRateLabel.Size = new Size(50, 13);
		baudRateLabel.TabIndex = 4;
		baudRateLabel.Text = StringLookup.GetString(1721202385);
		portLabel.AutoSize = true;
		portLabel.Location = new Point(76, 16);
		portLabel.Name = StringLookup.GetString(1721194084);
		portLabel.Size = new Size(53, 13);
		portLabel.TabIndex = 3;
		portLabel.Text = StringLookup.GetString(1721202368);
		portComboBox.FormattingEnabled = true;
		portComboBox.Location = new Point(19, 38);
		portComboBox.Name = StringLookup.GetString(1721202431);
		portComboBox.Size = new Size(173, 21);
		portComboBox.TabIndex = 2;
		protocolGroupBox.Controls.Add(protocolComboBox);
		protocolGroupBox.Location = new Point(241, 182);
		protocolGroupBox.Name = StringLookup.GetString(1721193205);
		protocolGroupBox.Size = new Size(212, 65);
		protocolGroupBox.TabIndex = 7;
		protocolGroupBox.TabStop = false;
		protocolGroupBox.Text = StringLookup.GetString(1721202402);
		protocolComboBox.FormattingEnabled = true;
		protocolComboBox.Items.AddRange(new object[]
		{
			StringLookup.GetString(1721202315),
			StringLookup.GetString(1721202347),
			StringLookup.GetString(1721202251),
			StringLookup.GetString(1721202347),
			StringLookup.GetString(1721202283)
		});
		protocolComboBox.Location = new Point(19, 25);
		protocolComboBox.Name = StringLookup.GetString(1721202180);
		protocolComboBox.Size = new Size(173, 21);
		protocolComboBox.TabIndex = 0;
		interfaceGroupBox.Controls.Add(stnBluetoothRadioButton);
		interfaceGroupBox.Controls.Add(stnUsbRadioButton);
		interfaceGroupBox.Controls.Add(mvciRadioButton);
		interfaceGroupBox.Location = new Point(12, 12);
		interfaceGroupBox.Name = StringLookup.GetString(1721196029);
		interfaceGroupBox.Size = new Size(223, 235);
		interfaceGroupBox.TabIndex = 9;
		interfaceGroupBox.TabStop = false;
		interfaceGroupBox.Text = StringLookup.GetString(1721202221);
		stnBluetoothRadioButton.AutoSize = true;
		stnBluetoothRadioButton.Image = ImageResources.GetBluetoothImage();
		stnBluetoothRadioButton.Location = new Point(6, 152);
		stnBluetoothRadioButton.Name = StringLookup.GetString(1721202644);
		stnBluetoothRadioButton.Size = new Size(164, 64);
		stnBluetoothRadioButton.TabIndex = 2;
		stnBluetoothRadioButton.Text = StringLookup.GetString(1721202631);
		stnBluetoothRadioButton.TextAlign = ContentAlignment.MiddleRight;
		stnBluetoothRadioButton.TextImageRelation = TextImageRelation.ImageBeforeText;
		stnBluetoothRadioButton.UseVisualStyleBackColor = true;
		stnBluetoothRadioButton.CheckedChanged += stnBluetoothRadioButton_CheckedChanged;
		stnUsbRadioButton.AutoSize = true;
		stnUsbRadioButton.Image = ImageResources.GetUsbImage();
		stnUsbRadioButton.Location = new Point(6, 85);
		stnUsbRadioButton.Name = StringLookup.GetString(1721202657);
		stnUsbRadioButton.Size = new Size(148, 64);
		stnUsbRadioButton.TabIndex = 1;
		stnUsbRadioButton.Text = StringLookup.GetString(1721202580);
		stnUsbRadioButton.TextAlign = ContentAlignment.MiddleRight;
		stnUsbRadioButton.TextImageRelation = TextImageRelation.ImageBeforeText;
		stnUsbRadioButton.UseVisualStyleBackColor = true;
		stnUsbRadioButton.CheckedChanged += stnUsbRadioButton_CheckedChanged;
		mvciRadioButton.AutoSize = true;
		mvciRadioButton.Checked = true;
		mvciRadioButton.Image = ImageResources.GetMvciImage();
		mvciRadioButton.Location = new Point(6, 15);
		mvciRadioButton.Name = StringLookup.GetString(1721202616);
		mvciRadioButton.Size = new Size(165, 64);
		mvciRadioButton.TabIndex = 0;
		mvciRadioButton.TabStop = true;
		mvciRadioButton.Text = StringLookup.GetString(1721202603);
		mvciRadioButton.TextAlign = ContentAlignment.MiddleRight;
		mvciRadioButton.TextImageRelation = TextImageRelation.ImageBeforeText;
		mvciRadioButton.UseVisualStyleBackColor = true;
		mvciRadioButton.CheckedChanged += mvciRadioButton_CheckedChanged;
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(468, 294);
		Controls.Add(interfaceGroupBox);
		Controls.Add(protocolGroupBox);
		Controls.Add(okButton);
		Controls.Add(cancelButton);
		Controls.Add(serialGroupBox);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		Icon = (Icon)resources.GetObject(StringLookup.GetString(1721194312));
		MaximizeBox = false;
		MinimizeBox = false;
		Name = StringLookup.GetString(1721202526);
		ShowInTaskbar = false;
		Text = StringLookup.GetString(1721202499);
		Shown += ConnectionForm_Shown;
		serialGroupBox.ResumeLayout(false);
		serialGroupBox.PerformLayout();
		protocolGroupBox.ResumeLayout(false);
		interfaceGroupBox.ResumeLayout(false);
		interfaceGroupBox.PerformLayout();
		ResumeLayout(false);
	}
}

public sealed class StatusEventArgs : EventArgs
{
	private string message;

	public StatusEventArgs(string message)
	{
		this.message = message;
	}

	public override string ToString()
	{
		return message;
	}
}

[System.Diagnostics.DebuggerNonUserCode]
[System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
internal sealed class ImageResources
{
	private static ResourceManager resourceManager;

	private static CultureInfo resourceCulture;

	internal ImageResources()
	{
	}

	internal static ResourceManager GetResourceManager()
	{
		if (resourceManager == null)
		{
			resourceManager = new ResourceManager(StringLookup.GetString(1721202551), typeof(ImageResources).Assembly);
		}
		return resourceManager;
	}

	internal static CultureInfo GetCulture()
	{
		return resourceCulture;
	}

	internal static void SetCulture(CultureInfo culture)
	{
		resourceCulture = culture;
	}

	internal static Bitmap GetBluetoothImage()
	{
		return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(1721202445), resourceCulture);
	}

	internal static Bitmap GetSpareImageA()
	{
		return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(1721202494), resourceCulture);
	}

	internal static Bitmap GetMvciImage()
	{
		return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(1721202472), resourceCulture);
	}

	internal static Bitmap GetUsbImage()
	{
		return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(1721202467), resourceCulture);
	}

	internal static Bitmap GetSpareImageB()
	{
		return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(1721201876), resourceCulture);
	}
}

internal static class Program
{
	public enum ConnectionType
	{
		Inconnue,
		ELM_Usb_8bits,
		ELM_Bluetooth_8bits,
		STN_Usb_16_bits,
		STN_Bluetooth_16bits,
		MVCI_32bits
	}

	public static uint DeviceId;

	public static uint ChannelId;

	public static uint RxFlags;

	public static uint FilterId;

	public static uint ProtocolFlags;

	public static CanMonitor.WrapperClickJ2534.PASSTHRU_MSG MaskMessage;

	public static CanMonitor.WrapperClickJ2534.PASSTHRU_MSG PatternMessage;

	public static CanMonitor.WrapperClickJ2534.PASSTHRU_MSG FlowControlMessage;

	public static CanMonitor.WrapperClickJ2534.PASSTHRU_MSG[] ReadMessages;

	public static CanMonitor.WrapperClickJ2534.PASSTHRU_MSG ReceivedMessage;

	public static CanMonitor.WrapperClickJ2534.PASSTHRU_MSG[] SendMessages;

	public static string PortName = string.Empty;

	public static int BaudRate = 0;

	public static int ProtocolId = 0;

	public static int InterfaceCode = 0;

	public static bool ArgsParsed = false;

	public static ConnectionType SelectedInterface = ConnectionType.Inconnue;

	public static LabeledCode ReceivedFrame;

	[STAThread]
	private static void Main(string[] args)
	{
		try
		{
			PortName = args[0];
			BaudRate = Convert.ToInt32(args[1]);
			ProtocolId = Convert.ToInt32(args[2]);
			InterfaceCode = Convert.ToInt32(args[3]);
			SelectedInterface = (ConnectionType)InterfaceCode;
			ArgsParsed = true;
		}
		catch
		{
			ArgsParsed = false;
		}
		Application.EnableVisualStyles();
		Application.SetCompatibleTextRenderingDefault(false);
		Application.Run(new MainForm());
	}
}

public struct PortGroup
{
	public string GroupName;
    public List<LabeledCode> Ports;

	public PortGroup(string groupName)
	{
		GroupName = groupName;
		Ports = new List<LabeledCode>();
	}
}

internal static partial class StringLookup
{
	private static byte[] fixedKey;

	private static CallerKind callerFlags;

	private static int tamperState;

	private static byte[] publicKeyToken;

	private static ByteReader reader;

	private static int startupCheck;

	private static int sessionKey;

	private static short fixedKeyLength;

	private static StringTable cache;

	private sealed class ByteReader
	{
		private Stream stream;

		private byte[] buffer;

		public ByteReader(Stream stream)
		{
			this.stream = stream;
			buffer = new byte[4];
		}

		public Stream GetStream()
		{
			return stream;
		}

		public short ReadInt16()
		{
			Fill(2);
			return (short)(buffer[0] | buffer[1] << 8);
		}

		public int ReadInt32()
		{
			Fill(4);
			return buffer[0] | buffer[1] << 8 | buffer[2] << 16 | buffer[3] << 24;
		}

		private void ThrowEndOfStream()
		{
			throw new EndOfStreamException();
		}

		private void Fill(int count)
		{
			int offset = 0;
			int read = 0;
			if (count == 1)
			{
				read = stream.ReadByte();
				if (read == -1)
				{
					ThrowEndOfStream();
				}
				buffer[0] = (byte)read;
				return;
			}
			do
			{
				read = stream.Read(buffer, offset, count - offset);
				if (read == 0)
				{
					ThrowEndOfStream();
				}
				offset += read;
			}
			while (offset < count);
		}

		public void Close()
		{
			Stream current = stream;
			stream = null;
			if (current != null)
			{
				current.Close();
			}
			buffer = null;
		}

		public byte[] ReadBytes(int count)
		{
			if (count < 0)
			{
				throw new ArgumentOutOfRangeException();
			}
			byte[] result = new byte[count];
			int total = 0;
			do
			{
				int read = stream.Read(result, total, count);
				if (read == 0)
				{
					break;
				}
				total += read;
				count -= read;
			}
			while (count > 0);
			if (total != result.Length)
			{
				byte[] trimmed = new byte[total];
				Buffer.BlockCopy(result, 0, trimmed, 0, total);
				result = trimmed;
			}
			return result;
		}
	}

	[System.Reflection.DefaultMember("Item")]
	internal sealed class StringTable
	{
		private TableEntry[] entries;

		private int count;

		public StringTable()
		{
			entries = new TableEntry[16];
		}

		public StringTable(int capacity)
		{
			int size = 16;
			capacity <<= 1;
			while (size < capacity && size > 0)
			{
				size <<= 1;
			}
			if (size < 0)
			{
				size = 16;
			}
			entries = new TableEntry[size];
		}

		public int GetCount()
		{
			return count;
		}

		private void Grow()
		{
			TableEntry[] old = entries;
			int oldSize = old.Length;
			int newSize = oldSize * 2;
			if (newSize <= 0)
			{
				return;
			}
			TableEntry[] grown = new TableEntry[newSize];
			int used = 0;
			for (int index = 0; index < oldSize; index++)
			{
				string value = old[index].Value;
				if (value == null)
				{
					continue;
				}
				int key = old[index].Key;
				int slot = key & newSize - 1;
				while (true)
				{
					if (grown[slot].Value == null)
					{
						grown[slot].Value = value;
						grown[slot].Key = key;
						used++;
						break;
					}
					slot++;
					if (slot >= newSize)
					{
						slot = 0;
					}
				}
			}
			entries = grown;
			count = used;
		}

		public string Find(int key)
		{
			TableEntry[] table = entries;
			int size = table.Length;
			int slot = key & size - 1;
			string value = null;
			while (true)
			{
				if (table[slot].Key == key)
				{
					value = table[slot].Value;
					break;
				}
				if (table[slot].Value == null)
				{
					break;
				}
				slot++;
				if (slot >= size)
				{
					slot = 0;
				}
			}
			return value;
		}

		public void Store(int key, string value)
		{
			TableEntry[] table = entries;
			int size = table.Length;
			int limit = size >> 1;
			int slot = key & size - 1;
			while (true)
			{
				int existing = table[slot].Key;
				bool empty = table[slot].Value == null;
				if (existing == key || empty)
				{
					table[slot].Value = value;
					if (empty)
					{
						table[slot].Key = key;
						count++;
						if (count > limit)
						{
							Grow();
						}
					}
					return;
				}
				slot++;
				if (slot >= size)
				{
					slot = 0;
				}
			}
		}

		internal struct TableEntry
		{
			public int Key;

			public string Value;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	static StringLookup()
	{
		int seed = 1775393011;
		int mix = -1342512132 - seed;
		cache = new StringTable((seed ^ 804967578) - mix);
		int skip = 1;
		StackTrace trace = new StackTrace(skip, false);
		skip--;
		StackFrame frame = trace.GetFrame(skip);
		int check = ~-~-(-~~-~(seed + -102418266 ^ mix)) ^ -~~-~-(-~~-~(284127236 - seed + mix));
		MethodBase method = frame == null ? null : frame.GetMethod();
		if (frame != null)
		{
			check ^= -~-~-~~-~((seed ^ 1522324473) - mix);
		}
		Type caller = method == null ? null : method.DeclaringType;
		if (caller == typeof(RuntimeMethodHandle))
		{
			callerFlags |= CallerKind.Reflection;
			check ^= (-598331589 + seed ^ mix) + skip;
		}
		else if (caller == null)
		{
			callerFlags |= CallerKind.Unknown;
			check ^= ~-(-~~-(-~-~~(598293812 - seed + mix)));
		}
		else if (caller.Assembly != typeof(StringLookup).Assembly)
		{
			callerFlags |= CallerKind.Foreign;
			check ^= 125871359 + seed - mix;
		}
		else
		{
			callerFlags |= CallerKind.Own;
			check ^= -~~-~-~-~((-804958237 ^ seed) + mix) - skip;
		}
		startupCheck = check + startupCheck;
	}

	private static void Decompress(byte[] source, int offset, byte[] target)
	{
		int written = 0;
		int flags = 0;
		int bit = 128;
		int length = target.Length;
		while (written < length)
		{
			bit <<= 1;
			if (bit == 256)
			{
				bit = 1;
				flags = source[offset++];
			}
			if ((flags & bit) != 0)
			{
				int count = (source[offset] >> 2) + 3;
				int distance = (source[offset] << 8 | source[offset + 1]) & 1023;
				offset += 2;
				int from = written - distance;
				if (from < 0)
				{
					return;
				}
				while (--count >= 0 && written < length)
				{
					target[written++] = target[from++];
				}
			}
			else
			{
				target[written++] = source[offset++];
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static string GetString(int id)
	{
		int seed = 264449238;
		int mix = -1182711436 + seed;
		lock (cache)
		{
			int key;
			int flags;
			byte[] entryKey;
			while (true)
			{
				string cached = cache.Find(id);
				if (cached != null)
				{
					return cached;
				}
				if (reader == null)
				{
					Assembly assembly = Assembly.GetExecutingAssembly();
					tamperState |= (seed ^ -962712550) - mix;
					StringBuilder resourceName = new StringBuilder();
					int part = -116294878 - seed ^ mix;
					resourceName.Append((char)(part >> 16)).Append((char)part);
					part = seed + -645635720 - mix;
					resourceName.Append((char)(part >> 16)).Append((char)part);
					part = -427466082 ^ seed ^ mix;
					resourceName.Append((char)(part >> 16)).Append((char)part);
					part = 1719721623 - seed + mix;
					resourceName.Append((char)(part >> 16)).Append((char)part);
					part = (seed ^ -427384185) - mix;
					resourceName.Append((char)part).Append((char)(part >> 16));
					part = -116294881 - seed ^ mix;
					resourceName.Append((char)(part >> 16)).Append((char)part);
					part = (seed ^ 964205935) + mix;
					resourceName.Append((char)part);
					Stream stream = assembly.GetManifestResourceStream(resourceName.ToString());
					int skip = 1;
					StackTrace trace = new StackTrace(skip, false);
					tamperState ^= -653810718 - seed ^ mix | skip;
					skip--;
					StackFrame frame = trace.GetFrame(skip);
					MethodBase method = frame == null ? null : frame.GetMethod();
					tamperState ^= skip + (seed + -1182711308 - mix);
					Type caller = method == null ? null : method.DeclaringType;
					if (frame == null)
					{
						tamperState ^= (seed ^ 964544191) + mix;
					}
					bool suspicious = caller == typeof(RuntimeMethodHandle);
					tamperState ^= -653812800 - seed - mix;
					if (!suspicious)
					{
						suspicious = caller == null;
						if (suspicious)
						{
							tamperState ^= -1182529021 + seed ^ mix;
						}
					}
					if (suspicious == (trace != null))
					{
						tamperState ^= 32;
					}
					tamperState ^= -653806458 - seed - mix | 1 + skip;
					reader = new ByteReader(stream);
					short keyLength = (short)(reader.ReadInt16() ^ (short)~-(-~~-~-~-~(653806657 + seed + mix)));
					if (keyLength == 0)
					{
						fixedKeyLength = (short)(reader.ReadInt16() ^ (short)~-~-(-~~-~(seed ^ 964227881 ^ mix)));
					}
					else
					{
						fixedKey = reader.ReadBytes(keyLength);
					}
					AssemblyName assemblyName;
					try
					{
						assemblyName = assembly.GetName();
					}
					catch
					{
						assemblyName = new AssemblyName(assembly.FullName);
					}
					publicKeyToken = assemblyName.GetPublicKeyToken();
					if (publicKeyToken != null && publicKeyToken.Length == 0)
					{
						publicKeyToken = null;
					}
					key = startupCheck;
					key ^= -252848757 + seed - mix;
					startupCheck = 0;
					long stamp = StringTableStamp.Get();
					key ^= unchecked((int)stamp);
					key ^= seed ^ -1072981511 ^ mix;
					key ^= -236302191 - seed - mix;
					key ^= (956651070 ^ seed) + mix + ~-~-~-(-~~-~(1182711126 - seed | mix));
					key ^= -~-~-~~-(-~~(seed + -1047654972 - mix));
					tamperState = tamperState & (1232649726 ^ seed) + mix ^ -1182704648 + seed - mix;
					sessionKey = key;
					if ((callerFlags & CallerKind.Own) == 0)
					{
						tamperState = -653790522 - seed ^ mix;
					}
				}
				else
				{
					key = sessionKey;
				}
				if (tamperState == (seed ^ 964628902) + mix)
				{
					char[] marker = new char[3];
					marker[0] = (char)(-653813016 - seed ^ mix);
					marker[1] = '0';
					marker[2] = (char)((964214488 ^ seed) + mix);
					return new string(marker);
				}
				int position = id ^ (-1325637323 - seed ^ mix) ^ key;
				position ^= (-1519023154 ^ seed) + mix;
				reader.GetStream().Position = position;
				if (fixedKey != null)
				{
					entryKey = fixedKey;
				}
				else
				{
					short length;
					if (fixedKeyLength == -1)
					{
						length = (short)(reader.ReadInt16() ^ -653815672 - seed - mix ^ position);
					}
					else
					{
						length = fixedKeyLength;
					}
					if (length == 0)
					{
						entryKey = null;
					}
					else
					{
						entryKey = reader.ReadBytes(length);
						for (int index = 0; index != entryKey.Length; index++)
						{
							entryKey[index] ^= (byte)(sessionKey >> ((3 & index) << 3));
						}
					}
				}
				flags = reader.ReadInt32() ^ position ^ -~-~-~~-~(seed + 797882747 + mix) ^ key;
				if (flags != (1182711434 - seed | mix))
				{
					break;
				}
				byte[] link = reader.ReadBytes(4);
				id = (-814926490 ^ seed) - mix ^ key;
				id = (link[2] | link[3] << 16 | link[0] << 8 | link[1] << 24) ^ -id;
			}
			bool transient = (flags & 419928864 - seed - mix) != 0;
			bool singleByte = (flags & 1719582348 - seed + mix) != 0;
			bool compressed = (flags & (seed + 964772212 ^ mix)) != 0;
			flags &= seed + 922248415 + mix;
			byte[] data = XorCipher.Transform(entryKey, reader.ReadBytes(flags));
			if ((publicKeyToken != null) != (tamperState != (-652209246 - seed ^ mix)))
			{
				for (int index = 0; index < flags; index++)
				{
					byte tokenByte = publicKeyToken[index & 7];
					tokenByte = (byte)(tokenByte << 3 | tokenByte >> 5);
					data[index] = (byte)(data[index] ^ tokenByte);
				}
			}
			int state = tamperState - 12;
			byte[] plain;
			int plainLength;
			if (!compressed)
			{
				plain = data;
				plainLength = flags;
			}
			else
			{
				plainLength = data[2] | data[0] << 16 | data[3] << 8 | data[1] << 24;
				plain = new byte[plainLength];
				Decompress(data, 4, plain);
			}
			string text;
			if (singleByte && state == (seed ^ -962602478) - mix)
			{
				char[] chars = new char[plainLength];
				for (int index = 0; index < plainLength; index++)
				{
					chars[index] = (char)plain[index];
				}
				text = new string(chars);
			}
			else
			{
				text = Encoding.Unicode.GetString(plain, 0, plain.Length);
			}
			state += 653813087 + seed + mix + (state & 3) << 5;
			if (state != -652201030 - seed - mix)
			{
				int scrambled = id + flags ^ (seed + -1182337188 ^ mix) ^ state & 1182712729 - seed + mix;
				StringBuilder format = new StringBuilder();
				int formatChar = seed ^ -964214076 ^ mix;
				format.Append((char)(byte)formatChar);
				text = scrambled.ToString(format.ToString());
			}
			if (!transient)
			{
				text = string.Intern(text);
				cache.Store(id, text);
				if (cache.GetCount() == -653812608 - seed - mix)
				{
					reader.Close();
					reader = null;
					publicKeyToken = null;
					fixedKey = null;
				}
			}
			return text;
		}
	}
}

internal static class XorCipher
{
	public static byte[] Transform(byte[] key, byte[] data)

	{
		byte seed = key[1];
		int length = data.Length;
		byte previous = (byte)(length + 11 ^ seed + 7);
		uint state = (key[0] | (uint)key[2] << 8) + ((uint)previous << 3);
		ushort random = 0;
		for (int index = 0; index < length; index++)
		{
			if ((index & 1) == 0)
			{
				state = state * 214013u + 2531011u;
				random = (ushort)(state >> 16);
			}
			byte mask = (byte)random;
			random >>= 8;
			byte current = data[index];
			data[index] = (byte)(current ^ seed ^ previous + 3 ^ mask);
			previous = current;
		}
		return data;
	}
}
