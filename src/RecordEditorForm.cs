/*
 * Lets the user edit the names and values of MainForm.ChannelConfigs in a grid. On OK it writes
 * them back into the same RecordInfo objects and then raises selectedItem, so the subscriber can
 * close the form.
 */
using CanMonitor;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class RecordEditorForm : Form
{
	public NamedItem selectedItem;

	private IContainer components;

	private DataGridView recordGridView;

	private DataGridViewTextBoxColumn numberColumn;

	private DataGridViewTextBoxColumn nameColumn;

	private DataGridViewTextBoxColumn valueColumn;

	private Button okButton;

	public RecordEditorForm()
	{
		InitializeComponent();
		selectedItem = new NamedItem(StringLookup.GetString(1721191149));
		foreach (RecordInfo record in MainForm.ChannelConfigs)
		{
			recordGridView.Rows.Add(record.Number.ToString(), record.Name, record.Value);
		}
	}

	private void okButton_Click(object sender, EventArgs e)
	{
		recordGridView.EndEdit();
		// Row index matches list index because rows are added in list order and the grid forbids
		// adding or deleting rows. EndEdit above commits a cell that is still being edited.
		// Convert.ToString gives an empty string for an emptied cell.
		for (int index = 0; index < MainForm.ChannelConfigs.Count; index++)
		{
			MainForm.ChannelConfigs[index].Name = Convert.ToString(recordGridView.Rows[index].Cells[1].Value);
			MainForm.ChannelConfigs[index].Value = Convert.ToString(recordGridView.Rows[index].Cells[2].Value);
		}
		selectedItem.Raise(new StatusEventArgs(StringLookup.GetString(1721193280)));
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
		recordGridView = new DataGridView();
		numberColumn = new DataGridViewTextBoxColumn();
		nameColumn = new DataGridViewTextBoxColumn();
		valueColumn = new DataGridViewTextBoxColumn();
		okButton = new Button();
		((ISupportInitialize)recordGridView).BeginInit();
		SuspendLayout();
		recordGridView.AllowUserToAddRows = false;
		recordGridView.AllowUserToDeleteRows = false;
		recordGridView.Columns.AddRange(new DataGridViewColumn[]
		{
			numberColumn,
			nameColumn,
			valueColumn
		});
		recordGridView.Location = new Point(12, 12);
		recordGridView.Name = StringLookup.GetString(1721193733);
		recordGridView.Size = new Size(441, 200);
		recordGridView.TabIndex = 0;
		numberColumn.HeaderText = StringLookup.GetString(1721195444);
		numberColumn.Name = StringLookup.GetString(1721195444);
		numberColumn.ReadOnly = true;
		numberColumn.Width = 50;
		nameColumn.HeaderText = StringLookup.GetString(1721193741);
		nameColumn.Name = StringLookup.GetString(1721193741);
		nameColumn.Width = 200;
		valueColumn.HeaderText = StringLookup.GetString(1721193749);
		valueColumn.Name = StringLookup.GetString(1721193749);
		valueColumn.Width = 140;
		okButton.Location = new Point(360, 220);
		okButton.Name = StringLookup.GetString(1721193773);
		okButton.Size = new Size(93, 32);
		okButton.TabIndex = 1;
		okButton.Text = StringLookup.GetString(1721193170);
		okButton.UseVisualStyleBackColor = true;
		okButton.Click += okButton_Click;
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(468, 294);
		ControlBox = false;
		Controls.Add(recordGridView);
		Controls.Add(okButton);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		Name = StringLookup.GetString(1721193789);
		ShowInTaskbar = false;
		Text = StringLookup.GetString(1721191149);
		((ISupportInitialize)recordGridView).EndInit();
		ResumeLayout(false);
	}
}
