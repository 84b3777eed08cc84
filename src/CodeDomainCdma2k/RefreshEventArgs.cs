using System;

namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// Names what a cdma2000 code domain view asks its result controls to refresh ("TraceResults",
    /// "ScalarResults"); the host's refresh event, which the metrics read it as.
    /// </summary>
    public class RefreshEventArgs : Agilent.SA.EventConnection.RefreshEventArgs
    {
        public RefreshEventArgs(string type) : base(type)
        {
        }
    }
}
