using System;

namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// Names what a cdma2000 code domain view asks its result controls to refresh ("TraceResults",
    /// "ScalarResults").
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
