using System;

namespace CanMonitor
{
    /// <summary>
    /// One channel setting that ConnectSerial stores in MainForm.ChannelConfigs: its number, name
    /// and value. RecordEditorForm edits the name and value in place.
    /// </summary>
    public sealed class RecordInfo
    {
        public uint Number;
        public string Name;
        public string Value;

        public RecordInfo(uint number, string name, string value)
        {
            Number = number;
            Name = name;
            Value = value;
        }
    }
}
