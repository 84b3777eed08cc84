/*
 * Event arguments carrying one read-only string naming the kind of refresh, set once in the
 * constructor and never changed.
 */
using System;
using System.ComponentModel;

namespace Agilent.SA.Measurements.CombinedWlan
{
    [DesignerCategory("")]
    public class RefreshEventArgs : EventArgs
    {
        private string _refreshType;

        public string RefreshType
        {
            get
            {
                return _refreshType;
            }
        }

        public RefreshEventArgs(string type)
        {
            _refreshType = type;
        }
    }


}
