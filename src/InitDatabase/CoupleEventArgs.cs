using System;

namespace InitDatabase
{
    /// <summary>
    /// Carries the item of the source list (e.g. a Parameter) that is coupled to the target item.
    /// </summary>
    public class CoupleEventArgs : EventArgs
    {
        public object Source;

        public CoupleEventArgs(object source)
        {
            Source = source;
        }
    }
}
