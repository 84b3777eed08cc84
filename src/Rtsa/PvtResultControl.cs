/*
 * Displays power-versus-time results through a PvtDisplay built with twelve traces. The
 * constructor initializes that display and replaces m_sweptMeasResultData with a PvtResultData
 * bound to it.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.GPSA;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.Rtsa
{
  [DesignerCategory("")]
  public class PvtResultControl : SweptMeasResultControl
  {
    #region Private members
    private Container components = null;
    #endregion Private members

    /// <summary>
    /// Constructor for the PvtResultControl class.
    /// </summary>
    /// <param name="theMeas">IMeasurement object.</param>
    public PvtResultControl(IMeasurement theMeas) :
      base(theMeas, (GpsaViewType)(Int32)ViewProperties.ViewType.Pvt, new PvtDisplay(GetNumTraces()))
    {
      Name = "PvtResultControl";
      // The base constructor was given a PvtDisplay, so this cast yields that same display.
      PvtDisplay display = m_gpsaDisplay as PvtDisplay;
      display.Initialize();
      m_sweptMeasResultData = new PvtResultData(theMeas, display);
    }

    /// <summary>
    /// Static because it is called in the base constructor's argument list; the trace count is
    /// fixed at 12.
    /// </summary>
    private static int GetNumTraces()
    {
      int numTraces = 12;
      return numTraces;
    }

    #region Dispose

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion Dispose
  }
}
