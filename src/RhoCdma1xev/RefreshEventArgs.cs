/*
 * Event data holding one refresh-type string, set at construction and exposed read-only.
 */
using System;


namespace Agilent.SA.Measurements.RhoCdma1xev
{
  [System.ComponentModel.DesignerCategory("")]
  public class RefreshEventArgs : EventArgs
  {
    private string _refreshType;
    public string RefreshType
    {
      get { return _refreshType; }
    }

    public RefreshEventArgs(string type)
    {
      // Stored as given; null or empty strings are not rejected.
      _refreshType = type;
    }
  }
}
