using System;
using System.ComponentModel;

namespace Agilent.SA.Measurements.CombinedFixWimax
{
	/// <summary>
	/// Refresh Event argument for CFwimax refresh panel
	/// </summary>
	[DesignerCategory("")]
	public class RefreshEventArgs : EventArgs 
    {
		/// <summary>
		/// Text naming the kind of refresh requested. It is set once in the constructor and is
		/// read-only after that.
		/// </summary>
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
