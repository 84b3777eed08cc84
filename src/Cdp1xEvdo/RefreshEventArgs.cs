/*
 * Event data carrying a refresh type string, set once by the constructor and then only readable.
 */
using System;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
	[System.ComponentModel.DesignerCategory("")]
	public class RefreshEventArgs : EventArgs
	{
		private string _refreshType;

		public string RefreshType
		{
			get { return _refreshType; }
		}

		/// <summary>
		/// The type is stored without checks, so null or empty values are kept as given.
		/// </summary>
		public RefreshEventArgs(string type)
		{
			_refreshType = type;
		}
	}
}
