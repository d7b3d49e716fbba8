/*
 * Generic event arguments carrying one read-only value fixed at construction.
 */
using System;

namespace SELBERO.DTM.General
{
    public class BaseEventArgs<TValue> : EventArgs
    {
        public readonly TValue Value;

        public BaseEventArgs(TValue value)
        {
            Value = value;
        }
    }
}
