using System;

namespace InitDatabase
{
    /// <summary>
    /// Carries the value chosen in a ReportFilter, as an int (e.g. a Diagnose.Device code).
    /// </summary>
    public class FilterEventArgs : EventArgs
    {
        public int index;

        public FilterEventArgs(int index)
        {
            this.index = index;
        }
    }
}
