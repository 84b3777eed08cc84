using System;

namespace Agilent.SA.Measurements.EdgeEvm
{
    /// <summary>
    /// Tells the EDGE EVM views which results to redraw ("ScalarResults", "TraceResults"); the type
    /// string is stored as given.
    /// </summary>
    public class RefreshEventArgs : EventArgs
    {
        private string _refreshType;

        public string RefreshType
        {
            get { return _refreshType; }
        }

        public RefreshEventArgs(string type)
        {
            _refreshType = type;
        }
    }
}
