using System;

namespace CanMonitor
{
    /// <summary>
    /// A text with a number: a reply line or a frame with its time in milliseconds, or the frame
    /// the pass-thru worker fills in place.
    /// </summary>
    public struct LabeledCode
    {
        public string Name;
        public uint Code;

        public LabeledCode(string name, uint code)
        {
            Name = name;
            Code = code;
        }
    }
}
