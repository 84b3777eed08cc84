using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;


namespace Agilent.SA.Measurements.CombinedGsm
{
  /// <summary>
  /// View panel for zero span time domain display
  /// </summary>
  [System.ComponentModel.DesignerCategory("")]
  public class CGSMZeroSpanView : ResultsView
  {

    /// <summary>
    /// Created once in the constructor; this is the only window the view holds.
    /// </summary>
    private CGsmZeroSpanResultControl m_zeroSpanResultControl;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="data">Data Disctionaty Manager</param>
    /// <param name="markerDataHandler"></param>
    public CGSMZeroSpanView(IDataDictionary data, CGSMMarkerDataHandler markerDataHandler)
    {
      // The control is docked to fill the view, then registered as a window and made current.
      // Callers that reach it through ResultControl get this same instance.
      m_zeroSpanResultControl = new CGsmZeroSpanResultControl(data, markerDataHandler);
      Controls.Add(m_zeroSpanResultControl);
      m_zeroSpanResultControl.Dock = DockStyle.Fill;
      AddWindow(m_zeroSpanResultControl);
      CurrentWindow = m_zeroSpanResultControl;
    }


    /// <summary>
    /// The zero span result control shown in this view
    /// </summary>
    public CGsmZeroSpanResultControl ResultControl
    {
      get { return m_zeroSpanResultControl; }
    }
  }

}
