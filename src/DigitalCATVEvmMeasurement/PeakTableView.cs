/****************************************************************************
 *              PeakTableView.cs
 *
 *  Purpose: Data for the Peak Table Measurement.
 *
 ****************************************************************************/

using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using Agilent.SA.Utils;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
  /// <summary>
  /// Class for the Amplitude vs. Time measurement view.
  /// </summary>
  // Most of the code to implement this class is inherited from
  // Agilent.SA.Application.Controls.DualVerticalResultsView.
  [DesignerCategory("")]   // Suppress C# Designer
  public class PeakTableView : Agilent.SA.Application.Controls.DualVerticalResultsView
  {
    // The required designer variable.
    private System.ComponentModel.IContainer components = null;

    // Data Items
    IDataDictionary m_data;
    Agilent.SA.Measurements.ModAccuracyMeasurement.PeakTableResult m_peakTableResult;
    IBooleanParameter m_peakTableState;
    Agilent.SA.Measurements.PeakSortEnumParam m_peakSort;
    Agilent.SA.Measurements.PeakReadoutEnumParam m_peakReadout;
    IRelativeAmplitudeParameter m_dspLineVal;
    ITimeFreqParameterArray m_peakListX;
    IRelativeAmplitudeParameterArray m_peakListY;

    /// <summary>
    /// Amplitude vs. Time results control
    /// </summary>
    AmpVsTimeResultControl m_AmpVsTimeResultControl;

    /// <summary>
    /// Interface to Parent Measurement.
    /// </summary>
    IMeasurement m_ParentMeas;

    /// <summary>
    /// ResultControl host.
    /// </summary>
    private ResultControl m_measGraphHost;

    /// <summary>
    /// Indicates if we're shutting down.
    /// </summary>
    bool m_shutdown = false;

    /// <summary>
    /// Table update support
    /// </summary>
    private bool[] m_peakXUpdate;
    private bool[] m_peakYUpdate;

    /// <summary>
    /// Flag to set if the view is active or not
    /// </summary>
    private bool m_activeView = false;

    /// <summary>
    /// This event will be fired after ViewSwitched
    /// </summary>
    public EventHandler ViewSwitched;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="parent"></param>
    public PeakTableView(IMeasurement parent)
    {
      InitializeComponent();
      m_ParentMeas = parent;
      m_data = m_ParentMeas.DataDictionary;
      m_measGraphHost = new ResultControl();
      m_peakTableResult = new Agilent.SA.Measurements.ModAccuracyMeasurement.PeakTableResult(m_ParentMeas);
      this.LeftResult = m_peakTableResult;

      this.Proportion = DualVerticalResultsView.WindowProportion.NoProportion;

      m_peakTableState = m_data.SafeGet<IBooleanParameter>("PeakTableOn");
      m_peakSort = m_data.SafeGet<Agilent.SA.Measurements.PeakSortEnumParam>("PeakSort");
      m_peakReadout = m_data.SafeGet<Agilent.SA.Measurements.PeakReadoutEnumParam>("PeakReadout");
      m_dspLineVal = m_data.SafeGet<IRelativeAmplitudeParameter>("DisplayLineValue");
      m_peakListX = m_data.SafeGet<ITimeFreqParameterArray>("PeakListX");
      m_peakListY = m_data.SafeGet<IRelativeAmplitudeParameterArray>("PeakListY");

      ((Keysight.SA.Data.IDataObject)m_peakTableState).AfterValueChanged += new EventHandler(OnPeakTableStateChanged);

      // One X and one Y handler are attached per element. This relies on PeakListY being at least
      // as long as PeakListX.
      for (int x = 0; x < ((IParameterArray)m_peakListX).Size; x++)
      {
        ((Keysight.SA.Data.IDataObject)m_peakListX[x]).FormattedValueChanged += new EventHandler(PeakXElementHandler);
        ((Keysight.SA.Data.IDataObject)m_peakListY[x]).FormattedValueChanged += new EventHandler(PeakYElementHandler);
      }

      // Create and initialize the bool arrays which indicate the update status
      m_peakXUpdate = new bool[((IParameterArray)m_peakListX).Size];
      // Both flag arrays are sized from PeakListX, so Y row indices must stay within the X size.
      m_peakYUpdate = new bool[((IParameterArray)m_peakListX).Size];
      // Every row starts stale, so the first repaint fills the whole table.
      for (int x = 0; x < m_peakXUpdate.Length; x++)
      {
        m_peakXUpdate[x] = true;
        m_peakYUpdate[x] = true;
      }

      // Finish the measurement view display charateristics.
      AssignResultControls();
    }

    // Component Designer generated code
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // This is set before base disposal so that paint and refresh calls already queued through
      // BeginInvoke return without doing anything.
      m_shutdown = true;

      if (disposing)
      {
        if ((components != null))
        {
          components.Dispose();
        }
      }

      // Call Dispose in the base class.
      base.Dispose(disposing);
    }

    /// <summary>
    /// Called when measurment view is activated.
    /// </summary>
    protected override void Activate()
    {
      // Call the base to allow the measurement
      // to be activated.
      base.Activate();

      m_AmpVsTimeResultControl.ControlActivate();
    }

    /// <summary>
    /// Called when measurment view is deactivated.
    /// </summary>
    protected override void InActivate()
    {
      // Call the base to allow the measurement
      // to be inactivated.
      base.InActivate();

      m_AmpVsTimeResultControl.ControlInactivate();
    }

    /// <summary>
    /// Assigns the result controls.  Usually called from the constructor.
    /// </summary>
    void AssignResultControls()
    {

      // The control must exist before Activate, InActivate, DrawResults or ReleaseResources are
      // called, because they use it without a null check.
      m_AmpVsTimeResultControl = new AmpVsTimeResultControl(m_ParentMeas);

      //------------------
      // Begin UserControl initialization 
      //
      ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
      SuspendLayout();

      //------------------
      // AmpVsTimeResultControl
      //
      this.m_AmpVsTimeResultControl.BackColor = System.Drawing.SystemColors.ControlText;
      this.m_AmpVsTimeResultControl.Location = new System.Drawing.Point(-3, -3);
      this.m_AmpVsTimeResultControl.Name = "AmpVsTimeResultControl";
      this.m_AmpVsTimeResultControl.TabIndex = 0;
      this.m_AmpVsTimeResultControl.Dock = DockStyle.Fill;
      this.Controls.Add(this.m_AmpVsTimeResultControl);

      //------------------
      // PeakTableView UserControl
      //
      this.Name = "AmpVsTimeResultControl";
      this.Size = new System.Drawing.Size(407, 541);

      ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
      this.ResumeLayout(false);

      //------------------
      // This call is important.  It sets the m_RightResult which
      // is used in several other important operations.
      //
      this.RightResult = m_AmpVsTimeResultControl;

      //------------------
      // This call is important as it sets the ResultsView.m_CurrentWindow property.
      //
      this.CurrentWindow = m_AmpVsTimeResultControl;
    }

    /// <summary>
    /// Amplitude vs. Time results control
    /// </summary>
    public AmpVsTimeResultControl AmpVsTimeResultControl
    {
      get
      {
        return m_AmpVsTimeResultControl;
      }
    }

    /// <summary>
    /// Draw the results.  Called from external classes as a
    /// result of some their internal actions.  This call causes
    /// an update to occur on the screen.
    /// </summary>
    public void DrawResults()
    {
      DrawResults(true);
    }

    /// <summary>
    /// Draw the results.  Called from external classes as a
    /// result of some their internal actions.  This call causes
    /// an update to occur on the screen.
    /// </summary>
    /// <param name="refresh">True to force a verbatim data update.  False to just update whats pointed to.</param>
    public void DrawResults(bool refresh)
    {
      if (refresh)
      {
        m_AmpVsTimeResultControl.DrawResults();
      }
    }

    /// <summary>
    /// Prepare resources for drawing.
    /// </summary>
    public void PrepareResources()
    {
      // Nothing Happens
    }


    /// <summary>
    /// Signals that drawing is complete, release resources.
    /// </summary>
    public void ReleaseResources()
    {
      m_AmpVsTimeResultControl.ReleaseResources();
    }

    //*******************************************************************************************************************//
    #region PeakTable Handling

    delegate void PeakElementDelegate(object sender, EventArgs e);

    /// <summary>
    /// We can get onto the GUI thread using a forms related call.  Now we come back with a delegate style function call.
    /// </summary>
    void OnPeakTableStateChanged(object sender, EventArgs e)
    {
      // The settings handlers are attached only while the table is on. Turning it off removes them
      // again. Removal works with a new delegate because delegates to the same method on the same
      // target compare as equal.
      if (m_peakTableState.Value == true)
      {
        ((Keysight.SA.Data.DataObject)m_peakSort).AfterValueChanged += new EventHandler(RefreshPeakData);
        ((Keysight.SA.Data.DataObject)m_peakReadout).AfterValueChanged += new EventHandler(RefreshPeakData);
        ((Keysight.SA.Data.IDataObject)m_dspLineVal).AfterValueChanged += new EventHandler(RefreshPeakData);

        // The change event may arrive off the GUI thread, so the refresh is posted to the
        // control's thread.
        ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate { RefreshPeakTable(); }));
      }
      else
      {
        ((Keysight.SA.Data.DataObject)m_peakSort).AfterValueChanged -= new EventHandler(RefreshPeakData);
        ((Keysight.SA.Data.DataObject)m_peakReadout).AfterValueChanged -= new EventHandler(RefreshPeakData);
        ((Keysight.SA.Data.IDataObject)m_dspLineVal).AfterValueChanged -= new EventHandler(RefreshPeakData);
      }
    }

    delegate void PeakTableStateChangedDelegate();

    /// <summary>
    /// Gets event when a peak setting changes.  Call RefreshPeakTable.
    /// </summary>
    void RefreshPeakData(object sender, System.EventArgs e)
    {
      if (m_peakTableState.Value == true)
      {
        ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate { RefreshPeakTable(); }));
      }
    }

    /// <summary>
    /// Forces the peak table to redraw by initializing it.
    /// </summary>
    void RefreshPeakTable()
    {
      if (!m_shutdown)
      {

      }
    }

    /// <summary>
    /// Have to reinitialize this dislpay because the axis params
    /// may have change, which in turn affects the size of the data.
    /// </summary>
    public void RefreshPaintHandler(object sender, System.EventArgs e)
    {
      ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate { RepaintPeakTableDisplay(); }));
    }

    /// <summary>
    /// Update the peak table display.
    /// </summary>
    void RepaintPeakTableDisplay()
    {
      // Painting is skipped after Dispose begins and until AddDataDisplay has marked this view
      // active.
      if (m_shutdown == true || m_activeView == false)
      {
        return;
      }

      // Get out quick if we're not supposed to display the peak table.
      if (m_peakTableState.Value == false)
      {
        return;
      }

      // The lock on the result object keeps the header and row writes together as one step while
      // the table is rebuilt.
      lock (m_peakTableResult)
      {
        UpdatePeakTable();
      }
    }

    /// <summary>
    /// Update the contents of the peak table if the data has changed and the peak table is on, else return.
    /// </summary>
    private void UpdatePeakTable()
    {
      double xScalar;
      string xSuffix;
      bool isFreqDomain = false; // do not use for TCA Time Domain View.
      GetXSuffix(m_data, out xScalar, out xSuffix, isFreqDomain);

      UpdateColumnHeaders(xSuffix, isFreqDomain);

      string formatString = "F2";

      // Update rows in table
      for (int pkTableRow = 0; pkTableRow < m_peakXUpdate.Length; pkTableRow++)
      {
        FormatXResult(pkTableRow, xScalar, formatString, isFreqDomain);
        FormatYResult(pkTableRow);
      }
    }

    public static void GetXSuffix(IDataDictionary data, out double scalar, out string xSuffix, bool isFreqDomain)
    {
      ITimeFreqParameterArray peakListX = data.SafeGet<ITimeFreqParameterArray>("PeakListX");

      // The unit for the whole time column is chosen from the first peak's time alone, so later
      // rows share its scale. For example, 2.5e-4 s is under 1e-3, giving "(us)" and a scalar of
      // 1e6, so a row at 2.5e-4 s shows as 250.00. Rows are only read here, so PeakListX must hold
      // at least one element. If the first value is NaN, every comparison fails and the result
      // falls through to "(ks)".
      if (Math.Abs(peakListX[0].Value) < 1e-3)
      {
        xSuffix = "(us)";
        scalar = 1e6;
        return; // microseconds
      }

      
      if (Math.Abs(peakListX[0].Value) < 1e0)
      {
        xSuffix = "(ms)";
        scalar = 1e3;
        return; // miliseconds
      }
      if (Math.Abs(peakListX[0].Value) < 1e3)
      {
        xSuffix = "(s)";
        scalar = 1e0;
        return; // seconds
      }
      xSuffix = "(ks)";
      scalar = 1e-3;
      return; // kilo seconds
    }

    public static string GetXFormatString(IDataDictionary data, double scalar, double span)
    {
      string formatString;
      if (span > 0)
      {
        // The factor is the power of ten at or below a thousandth of the span. For example, a span
        // of 0.02 s gives 2e-5, which floors to 1e-5. With a scalar of 1e3 the decimals are
        // log10(1/(1e3*1e-5)), which is 2, so the result is "F2". A span of zero or less never
        // reaches the logarithm and falls back to "F2".
        double xFactor = Math.Pow(10, Math.Floor(Math.Log10(span / 1000)));
        // The cast to int truncates toward zero, so a fractional logarithm loses its fraction.
        // When scalar*xFactor is above 1 the count comes out negative, and it is then used as-is
        // in "F" plus the number.
        int decimals = (int)Math.Log10(1 / (scalar * xFactor));
        formatString = "F" + decimals.ToString();
      }
      else
      {
        formatString = "F2";
      }

      return formatString;
    }

    /// <summary>
    /// Update the units of the X axis
    /// </summary>
    private void UpdateColumnHeaders(string xSuffix, bool isFreqDomain)
    {
      StringBuilder temp = new StringBuilder();
      temp.Append("Time ");
      temp.Append(xSuffix);
      string xColHeaderText = temp.ToString();

      string yColHeaderText = "dB";

      // The header and Invalidate are set only when the text changes, to avoid a redraw on every
      // repaint.
      if (m_peakTableResult.XColHeaderText.CompareTo(xColHeaderText) != 0)
      {
        m_peakTableResult.XColHeaderText = xColHeaderText;
        m_peakTableResult.Invalidate(true);
        for (int i = 0; i < m_peakXUpdate.Length; i++)
        {
          m_peakXUpdate[i] = true;
        }
      }

      if (m_peakTableResult.YColHeaderText.CompareTo(yColHeaderText) != 0)
      {
        m_peakTableResult.YColHeaderText = yColHeaderText;
        m_peakTableResult.Invalidate(true);

        // Needed here to force an update of the contents of the Y column
        for (int i = 0; i < m_peakYUpdate.Length; i++)
        {
          m_peakYUpdate[i] = true;
        }
      }
    }

    /// <summary>
    /// Format the X value of the results.  If some value goes
    /// from vaild to nan, then show nothing.
    /// </summary>
    private void FormatXResult(int row, double scalar, string formatString, bool isFreqDomain)
    {
      if (m_peakXUpdate[row] == true)
      {
        string finalXString = GetFinalXString(m_data, row, scalar, formatString, isFreqDomain);

        // An empty string means the value was NaN. Writing DBNull leaves the cell blank instead of
        // keeping an old time.
        if (finalXString == "")
          m_peakTableResult.Data.PeakTable.Rows[row][1] = DBNull.Value;
        else
          m_peakTableResult.Data.PeakTable.Rows[row][1] = finalXString;

        m_peakTableResult.PkTableXCol.SetText(finalXString, row);
        // The flag is cleared so that unchanged rows are skipped on the next repaint.
        m_peakXUpdate[row] = false;
      }
    }

    /// <summary>
    /// Format the Y value of the results.  Assign it to the peak table,
    /// and set the bool flag.  If some value goes from vaild to nan, then
    /// show nothing.
    /// </summary>
    private void FormatYResult(int row)
    {
      if (m_peakYUpdate[row] == true)
      {
        string finalYString = GetFormattedYString(m_data, row, m_peakTableResult.YColHeaderText);

        // An empty string means the value was NaN. Writing DBNull leaves the cell blank instead of
        // keeping an old level.
        if (finalYString == "")
          m_peakTableResult.Data.PeakTable.Rows[row][2] = DBNull.Value;
        else
          m_peakTableResult.Data.PeakTable.Rows[row][2] = finalYString;

        m_peakTableResult.PkTableYCol.SetText(finalYString, row);
        m_peakYUpdate[row] = false;
      }
    }

    public static string GetFinalXString(IDataDictionary data, int row, double scalar, string formatString, bool isFreqDomain)
    {
      string finalXString = "";
      ITimeFreqParameterArray peakListX = data.SafeGet<ITimeFreqParameterArray>("PeakListX");
      if (double.IsNaN(peakListX[row].Value))
      {
        finalXString = "";
      }
      else
      {
        finalXString = ((peakListX[row].Value) * scalar).ToString(formatString);
      }
      return finalXString;
    }

    public static string GetFormattedYString(IDataDictionary data, int row, string pkTableHeaderText)
    {
      string finalYString = "";
      IRelativeAmplitudeParameterArray peakListY = data.SafeGet<IRelativeAmplitudeParameterArray>("PeakListY");

      if (double.IsNaN(peakListY[row].Value))
      {
        finalYString = "";
      }
      else
      {
        // The readout is cut at its first space so that only the number stays and the unit text
        // after it is dropped. If the text holds no space, IndexOf returns -1 and Remove will
        // throw.
        int s = ((IParameter)peakListY[row]).FormattedValue.IndexOf(" ");
        string s2 = ((IParameter)peakListY[row]).FormattedValue;
        string s3 = s2.Substring(s + 1, s2.Length - s - 1);
        // The value is kept from the start up to the space, for example "-12.34 dB" becomes
        // "-12.34". s3 takes no part in the result.
        finalYString = ((IParameter)peakListY[row]).FormattedValue.Remove(s, ((IParameter)peakListY[row]).FormattedValue.Length - s);
      }
      return finalYString;
    }

    /// <summary>
    /// Force a re-evaluation of the Peak Data found in the Peak Table.
    /// </summary>
    private void PeakXElementHandler(object sender, EventArgs e)
    {
      ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate { PeakXChanged(sender, e); }));
    }

    /// <summary>
    /// Force a re-evaluation of the Peak Data found in the Peak Table.
    /// </summary>
    private void PeakYElementHandler(object sender, EventArgs e)
    {
      ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate { PeakYChanged(sender, e); }));
    }

    /// <summary>
    /// Respond to the change in the peak list by signaling the need to update the x column data.
    /// </summary>
    private void PeakXChanged(object sender, EventArgs e)
    {
      lock (m_peakXUpdate)
      {
        // The sender is mapped back to its row so that only that cell is marked stale. This
        // assumes the sender is an element of m_peakListX.
        int row = ((IParameterArray)m_peakListX).FindIndex(sender); // Reset the x col
        // The flag is only set here, on the GUI thread. UpdatePeakTable clears it after it redraws
        // the cell.
        m_peakXUpdate[row] = true;
      }
    }

    /// <summary>
    /// Respond to the change in the peak list by signaling the need to update the y column data.
    /// </summary>
    private void PeakYChanged(object sender, EventArgs e)
    {
      lock (m_peakYUpdate)
      {
        int row = ((IParameterArray)m_peakListY).FindIndex(sender); // Reset the y col
        m_peakYUpdate[row] = true;
      }
    }
    #endregion

    delegate void ProcessResultsDelegate();

    /// <summary>
    ///  Allows you to remove the data display.
    /// </summary>
    public void RemoveDataDisplay()
    {
      // Nothing happens here.  In fact this could go away.
    }

    private void SetProportion()
    {
      int width = ClientRectangle.Width;
      // The left pane gets 30% of the client width, using integer math. For example, a width of
      // 407 gives 122.
      this.LeftWidth = (width * 300) / 1000;
    }

    /// <summary>
    /// Allows you to show the data display when switching from
    /// one window to another.
    /// </summary>
    public void AddDataDisplay()
    {
      m_activeView = true;

      // A control already in the host is left alone, so repeated calls do not add it twice.
      if (m_AmpVsTimeResultControl != null)
      {
        // Don't do anything if already contained in the host
        if (m_measGraphHost.Controls.Contains(m_AmpVsTimeResultControl))
        {
          return;
        }

        this.m_AmpVsTimeResultControl.Dock = DockStyle.Fill;
        m_measGraphHost.Controls.Add(m_AmpVsTimeResultControl);

        this.RightResult = m_AmpVsTimeResultControl;
        this.CurrentWindow = m_AmpVsTimeResultControl;
      }
    }

    delegate void SetActiveDelegate(IMeasurementViewContainer parent);

    private void SetActive(IMeasurementViewContainer parent)
    {
      // The view is made active with the parent before the proportion is set and listeners are
      // told.
      parent.ActiveView(this);

      SetProportion();

      // ViewSwitched is read as a plain field, and listeners get null event args.
      if (ViewSwitched != null)
      {
        ViewSwitched(this, null);
      }
    }

    public void SetActiveView(IMeasurementViewContainer parent)
    {
      // The switch is marshalled onto the GUI thread because callers may be on another thread.
      ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate { SetActive(parent); }));
    }

  }


}
