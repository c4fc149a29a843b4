/*
 * Event argument carrying one value; the parameterless constructor leaves Value at default(T).
 */
using System;

namespace MobileClientXT.Foundation
{
    public class EventArgs<T> : EventArgs
    {
        public EventArgs()
        {
        }

        public EventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; set; }
    }
}
