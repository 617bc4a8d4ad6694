using System;

namespace CanMonitor
{
    /// <summary>
    /// A named item that a child form raises when it is done. MainForm subscribes OnChildClosed
    /// and tells the forms apart by the status text carried in the event.
    /// </summary>
    public sealed class NamedItem
    {
        public delegate void ItemChangedHandler(object sender, StatusEventArgs e);

        public readonly string Name;

        private ItemChangedHandler handlers;

        public NamedItem(string name)
        {
            Name = name;
        }

        public void Subscribe(ItemChangedHandler handler)
        {
            handlers += handler;
        }

        /// <summary>
        /// Raises every subscribed handler, with this item as the sender.
        /// </summary>
        public void Raise(StatusEventArgs e)
        {
            ItemChangedHandler current = handlers;
            if (current != null)
            {
                current(this, e);
            }
        }
    }
}
