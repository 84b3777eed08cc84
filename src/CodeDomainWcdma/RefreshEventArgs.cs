/*
 * Carries a refresh type name to the result controls; the code domain metrics redraw only when it
 * equals "ScalarResults".
 */
using System;

namespace Agilent.SA.Measurements.CodeDomainWcdma
{
    [System.ComponentModel.DesignerCategory("")]
    public class RefreshEventArgs : EventArgs
    {
        /// <summary>
        /// Set only by the constructor, so the type stays fixed for the event's lifetime.
        /// </summary>
        private string _refreshType;

        public RefreshEventArgs(string type)
        {
            _refreshType = type;
        }

        public string RefreshType
        {
            get { return _refreshType; }
        }
    }
}
