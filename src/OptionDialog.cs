/*
 * Shows the connection settings held in Program as read-only labels, filled once in the
 * constructor. It has no control box and one button, OK; the click raises SelectedItem, and
 * whoever subscribed to it does the closing.
 */
using CanMonitor;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class OptionDialog : Form
{
	public NamedItem SelectedItem;

	private IContainer components;

	private Label interfaceLabel;

	private Label interfaceValueLabel;

	private Label portLabel;

	private Label portValueLabel;

	private Label baudRateLabel;

	private Label baudRateValueLabel;

	private Label protocolLabel;

	private Label protocolValueLabel;

	private Button okButton;

	public OptionDialog()
	{
		InitializeComponent();
		SelectedItem = new NamedItem(StringLookup.GetString(1721190997));
		// The values are copied into the labels at construction, so a later change in Program is
		// not shown until a new dialog is built.
		interfaceValueLabel.Text = Program.SelectedInterface.ToString();
		portValueLabel.Text = Program.PortName;
		baudRateValueLabel.Text = Program.BaudRate.ToString();
		protocolValueLabel.Text = Program.ProtocolId.ToString();
	}

	private void okButton_Click(object sender, EventArgs e)
	{
		SelectedItem.Raise(new StatusEventArgs(StringLookup.GetString(1721194296)));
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
		interfaceLabel = new Label();
		interfaceValueLabel = new Label();
		portLabel = new Label();
		portValueLabel = new Label();
		baudRateLabel = new Label();
		baudRateValueLabel = new Label();
		protocolLabel = new Label();
		protocolValueLabel = new Label();
		okButton = new Button();
		SuspendLayout();
		interfaceLabel.AutoSize = true;
		interfaceLabel.Location = new Point(19, 25);
		interfaceLabel.Name = StringLookup.GetString(1721194084);
		interfaceLabel.Text = StringLookup.GetString(1721202221);
		interfaceValueLabel.AutoSize = true;
		interfaceValueLabel.Location = new Point(160, 25);
		interfaceValueLabel.Name = StringLookup.GetString(1721193829);
		portLabel.AutoSize = true;
		portLabel.Location = new Point(19, 65);
		portLabel.Name = StringLookup.GetString(1721194077);
		portLabel.Text = StringLookup.GetString(1721202368);
		portValueLabel.AutoSize = true;
		portValueLabel.Location = new Point(160, 65);
		portValueLabel.Name = StringLookup.GetString(1721193837);
		baudRateLabel.AutoSize = true;
		baudRateLabel.Location = new Point(19, 105);
		baudRateLabel.Name = StringLookup.GetString(1721195885);
		baudRateLabel.Text = StringLookup.GetString(1721202385);
		baudRateValueLabel.AutoSize = true;
		baudRateValueLabel.Location = new Point(160, 105);
		baudRateValueLabel.Name = StringLookup.GetString(1721193845);
		protocolLabel.AutoSize = true;
		protocolLabel.Location = new Point(19, 145);
		protocolLabel.Name = StringLookup.GetString(1721191505);
		protocolLabel.Text = StringLookup.GetString(1721202402);
		protocolValueLabel.AutoSize = true;
		protocolValueLabel.Location = new Point(160, 145);
		protocolValueLabel.Name = StringLookup.GetString(1721193853);
		okButton.Location = new Point(360, 220);
		okButton.Name = StringLookup.GetString(1721193773);
		okButton.Size = new Size(93, 32);
		okButton.TabIndex = 0;
		okButton.Text = StringLookup.GetString(1721193170);
		okButton.UseVisualStyleBackColor = true;
		okButton.Click += okButton_Click;
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(468, 294);
		ControlBox = false;
		Controls.Add(interfaceLabel);
		Controls.Add(interfaceValueLabel);
		Controls.Add(portLabel);
		Controls.Add(portValueLabel);
		Controls.Add(baudRateLabel);
		Controls.Add(baudRateValueLabel);
		Controls.Add(protocolLabel);
		Controls.Add(protocolValueLabel);
		Controls.Add(okButton);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		Name = StringLookup.GetString(1721193757);
		ShowInTaskbar = false;
		Text = StringLookup.GetString(1721190997);
		ResumeLayout(false);
		PerformLayout();
	}
}
