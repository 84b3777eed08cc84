#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Factories;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.MeasApp;
using Agilent.SA.Measurements.ModAccuracyMeasurement;
using Agilent.SA.Utils;
using Agilent.SA.Vsa.UI.Resources;
using Agilent.SAGraph;
using Keysight.SA.Data;
using Keysight.SA.Data.Exceptions;
using Keysight.SA.FrameworkCore.Controls;

#endregion

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    /// <summary>
    /// Code for result view used for positioning location of controls
    /// </summary>
    [DesignerCategory("")]
    public class PeakTableView : DualVerticalResultsView
    {
        #region Initialization and Termination

        /// <summary>
        /// Constructor for ModAccuracyPeakTableView which is used to display PeakTable data.
        /// </summary>
        /// <param name="parent">The parent measurement</param>
        /// <param name="display">The parent View</param>
        public PeakTableView(IMeasurement parent, ISDBTEvmViewContainer display)
        {
            InitializeComponent();

            // get measurement and device pointers
            m_ParentMeas = parent;
            m_ParentDisplay = display;
            m_data = ((IDataContainer) m_ParentMeas).DataDictionary;

            m_measGraphHost = new ResultControl();
            m_peakTableResult = new PeakTableResult(m_ParentMeas);
            // The peak table takes the left pane at 30 percent, and the chart created in
            // AssignResultControls takes the rest.
            LeftResult = m_peakTableResult;
            Proportion = WindowProportion.LeftPercent30;

            // get pointers to data
            m_peakTableState = m_data.SafeGet<IBooleanParameter>("PeakTableOn");
            m_peakSort = m_data.SafeGet<PeakSortEnumParam>("PeakSort");
            m_peakReadout = m_data.SafeGet<PeakReadoutEnumParam>("PeakReadout");
            m_dspLineVal = m_data.SafeGet<IRelativeAmplitudeParameter>("DisplayLineValue");
            m_peakListX = m_data.SafeGet<ITimeFreqParameterArray>("PeakListX");
            m_peakListY = m_data.SafeGet<IRelativeAmplitudeParameterArray>("PeakListY");

            // add callbacks for when data changes values
            m_peakTableState.AfterValueChanged += OnPeakTableStateChanged;

            // One handler is attached per element, and X and Y are walked by the X size. This
            // requires PeakListY to have at least as many elements as PeakListX.
            for (int x = 0; x < m_peakListX.Size; x++)
            {
                m_peakListX[x].FormattedValueChanged += PeakXElementHandler;
                m_peakListY[x].FormattedValueChanged += PeakYElementHandler;
            }

            // The dirty flags start as true so the first table update fills every row. Afterwards
            // a row is rewritten only when its value changes or the Y header changes.
            m_peakXUpdate = new bool[m_peakListX.Size];
            m_peakYUpdate = new bool[m_peakListX.Size];
            for (int i = 0; i < m_peakXUpdate.Length; i++)
            {
                m_peakXUpdate[i] = true;
                m_peakYUpdate[i] = true;
            }

            AssignResultControls();
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">indicates if already disposed</param>
        protected override void Dispose(bool disposing)
        {
            // Set before the base dispose so that GUI work already posted with BeginInvoke finds
            // the flag and returns instead of touching released objects.
            m_shutdown = true;
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Called when view selected
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            m_AmpvsTimeControl.ControlActivate();
        }

        /// <summary>
        /// Called when another view selected
        /// </summary>
        protected override void InActivate()
        {
            base.InActivate();
            m_AmpvsTimeControl.ControlInactivate();
        }

        private void AssignResultControls()
        {
            m_AmpvsTimeControl = new AmpvsTimeControl(m_ParentMeas, m_ParentDisplay);

            ((ISupportInitialize) _dockingManager).BeginInit();
            SuspendLayout();

            m_AmpvsTimeControl.BackColor = System.Drawing.SystemColors.ControlText;
            // An offset of -3 hides the border, though Dock set to Fill below overrides the
            // location.
            m_AmpvsTimeControl.Location = new System.Drawing.Point(-3, -3);
            m_AmpvsTimeControl.Name = "m_DigitalVideoDecodingResultsMetrics";
            m_AmpvsTimeControl.TabIndex = 0;
            m_AmpvsTimeControl.Dock = DockStyle.Fill;
            Controls.Add(m_AmpvsTimeControl);
            // 
            // AmpvsTimeControl
            // 
            Name = "AmpvsTimeControl";
            Size = new System.Drawing.Size(407, 541);
            ((ISupportInitialize) _dockingManager).EndInit();
            ResumeLayout(false);

            // The graph is placed in the right pane and also becomes the current window, which
            // Activate and InActivate forward to.
            RightResult = m_AmpvsTimeControl;
            CurrentWindow = m_AmpvsTimeControl;
        }

        /// <summary>
        /// Get the AmpvsTimeControl measurement view
        /// </summary>
        public AmpvsTimeControl AmpvsTimeControl
        {
            get { return m_AmpvsTimeControl; }
        }

        #region data manipulation

        /// <summary>
        /// Do work actual work of drawing results by invoking data update calls.
        /// </summary>
        public void DrawResults()
        {
            DrawResults(true);
        }

        /// <summary>
        /// Do work actual work of drawing results by invoking data update calls.
        /// </summary>
        public void DrawResults(bool refresh)
        {
            if (refresh)
            {
                m_AmpvsTimeControl.DrawResults();
            }
        }

        /// <summary>
        /// Called before we acquire data, to let the control load needed resources
        /// </summary>
        public void PrepareResources()
        {
        }

        /// <summary>
        /// Called after acquisition for data finished, to let the control release resources
        /// </summary>
        public void ReleaseResources()
        {
            m_AmpvsTimeControl.ReleaseResources();
        }

        /// <summary>
        /// Delegate that represents the methods used for Peak table that need cross-thread invocation
        /// </summary>
        private delegate void ProcessResultsDelegate();

        /// <summary>
        /// Handler for when Peak Table is turned on/off.
        /// Needs to do Invoke so controls will be manipulated on correct thread
        /// </summary>
        /// <param name="sender">The object that caused the event.</param>
        /// <param name="e">Any event arguments.</param>
        private void OnPeakTableStateChanged(object sender, EventArgs e)
        {
            // check state of table display setting
            if (m_peakTableState.Value)
            {
                // The sort, readout and display-line handlers are attached only while the table is
                // on, and removed when it is turned off. If the state were set on twice in a row,
                // the handlers would be added twice and each refresh would run twice.
                m_peakSort.AfterValueChanged += RefreshPeakData;
                m_peakReadout.AfterValueChanged += RefreshPeakData;
                m_dspLineVal.AfterValueChanged += RefreshPeakData;

                // Posted to the GUI thread because parameter events can arrive on other threads.
                // SafeBeginInvoke returns without waiting for the work to run.
                ControlsHelper.SafeBeginInvoke(this, delegate { RefreshPeakTable(); });
            }
            else
            {
                m_peakSort.AfterValueChanged -= RefreshPeakData;
                m_peakReadout.AfterValueChanged -= RefreshPeakData;
                m_dspLineVal.AfterValueChanged -= RefreshPeakData;
            }
        }


        /// <summary>
        /// Called whenever dsp line is changed or sort is changed to redraw peak table
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">arguments</param>
        private void RefreshPeakData(object sender, EventArgs e)
        {
            // This is checked again here in case the table was switched off after the handler was
            // attached.
            if (m_peakTableState.Value)
            {
                ControlsHelper.SafeBeginInvoke(this, delegate { RefreshPeakTable(); });
            }
        }


        /// <summary>
        /// Method to perform setup of Peak Table when Peak Table window opted up
        /// </summary>
        private void RefreshPeakTable()
        {
            //make sure not shutdown here
            if (m_shutdown)
            {
                return;
            }
        }





        /// <summary>
        /// public Refresh handler delegate that is added to ParamViewRefreshRequested handler
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">arguments</param>
        public void RefreshPaintHandler(object sender, EventArgs e)
        {
            // Repaint is posted to the GUI thread, and RepaintPeakTableDisplay decides at run time
            // whether anything is drawn.
            ControlsHelper.SafeBeginInvoke(this, delegate { RepaintPeakTableDisplay(); });
        }

        /// <summary>
        /// Delegate that repaints the Peak Table after a parameter change refresh in a cross-thread invoke
        /// </summary>
        private void RepaintPeakTableDisplay()
        {
            // check if we need to drop right out of here.
            if (m_shutdown || !m_activeView)
            {
                return;
            }

            // if Peak Table isn't showing drop out of here.
            if (!m_peakTableState.Value)
            {
                return;
            }

            // The table update locks on the result control, while PeakXChanged and PeakYChanged
            // lock on the flag arrays. These are different locks.
            lock (m_peakTableResult)
            {
                UpdatePeakTable();
            }
        }


        /// <summary>
        /// redraws the ResultControl display based in current parameter settings
        /// </summary>
        private void UpdatePeakTable()
        {
            double scalar;
            String xSuffix;
            // The scalar and suffix must be computed before the headers and cells so that all rows
            // share one unit.
            GetXSuffix(m_data, out scalar, out xSuffix, m_isFreqDomain);
            UpdateColumnHeaders(xSuffix, m_isFreqDomain);
            // The cells use a fixed two decimals; GetXFormatString is not used here.
            String formatString = "F2";

            for (int i = 0; i < m_peakXUpdate.Length; i++)
            {
                FormatXResult(i, scalar, formatString, m_isFreqDomain);
                FormatYResult(i);
            }
        }

        /// <summary>
        /// Common routine to determine axis units for Peak Table
        /// </summary>
        /// <param name="data">Reference to app's data dictionary.</param>
        /// <param name="scalar">Returned scalar to apply to numbers for display purposes.</param>
        /// <param name="xSuffix">Returned text to indicate the display x units, e.g., "(ms)".</param>
        /// <param name="isFreqDomain">Indicates if we are in FFT DSP mode.</param>
        public static void GetXSuffix(IDataDictionary data, out double scalar, out string xSuffix, bool isFreqDomain)
        {
            if (isFreqDomain)
            {
                // This indexes element 0, so the peak list must be non-empty whenever the table is
                // updated.
                ITimeFreqParameterArray xData = data.SafeGet<ITimeFreqParameterArray>("PeakListX");
                // Distance switches to km from the first peak's magnitude. Example: 1500 gives
                // 1.50 (km).
                double offsetAbs = Math.Abs(xData[0].Value);
                if (offsetAbs >= 1000.0)
                {
                    xSuffix = "(km)";
                    scalar = .001;
                }
                else
                {
                    xSuffix = "(m)";
                    scalar = 1.0;
                }
            }
            else
            {
                ITimeFreqParameterArray xData = data.SafeGet<ITimeFreqParameterArray>("PeakListX");
                // The time unit is chosen from the first peak only, and every row uses that
                // scalar. Example: 0.0042 s falls below 1.0, so it shows as 4.20 (ms).
                if (Math.Abs(xData[0].Value) < 1e-3)
                {
                    xSuffix = "(us)";
                    scalar = 1.0e6;
                }
                else if (Math.Abs(xData[0].Value) < 1.0)
                {
                    xSuffix = "(ms)";
                    scalar = 1.0e3;
                }
                else if (Math.Abs(xData[0].Value) < 1e3)
                {
                    xSuffix = "(s)";
                    scalar = 1.0;
                }
                else
                {
                    xSuffix = "(ks)";
                    scalar = .001;
                }
            }
        }

        /// <summary>
        /// Common routine to determine X axis format string suitable for formatting
        /// continually updating X offset values in the table.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="scalar"></param>
        /// <param name="span"></param>
        /// <returns></returns>
        public static string GetXFormatString(IDataDictionary data, double scalar, double span)
        {
            String formatString;

            // A zero or negative span would make Log10 return NaN or negative infinity, so a fixed
            // two decimals is used instead.
            if (span > 0.0)
            {
                // Picks a power of ten about a thousandth of the span. Example: span 0.05 s gives
                // log10(0.00005) ≈ -4.3, floored to -5, so rangeDigit is 1e-5.
                double rangeDigit = Math.Pow(10.0, Math.Floor(Math.Log10(span / 1000.0)));
                // Turns the step into a decimal count after scaling. Example: scalar 1e3 (ms) and
                // rangeDigit 1e-5 give log10(1/0.01) = 2, so the format is "F2". The cast
                // truncates toward zero, and a step larger than one display unit gives a negative
                // count.
                int tmp = (int) Math.Log10(1.0/(scalar*rangeDigit));
                formatString = "F" + tmp.ToString();
            }
            else
            {
                formatString = "F2";
            }
            return formatString;
        }


        /// <summary>
        /// Delegate to call UpdateColumnHeaders after any change to the displayed axes
        /// </summary>
        /// <param name="xSuffix"></param>
        /// <param name="isFreqDomain"></param>
        private void UpdateColumnHeaders(string xSuffix, bool isFreqDomain)
        {
            var sb = new System.Text.StringBuilder();
            if (isFreqDomain)
            {
                sb.Append("Distance ");
            }
            else
            {
                sb.Append("Time ");
            }
            sb.Append(xSuffix);
            string xString = sb.ToString();
            string yString = "dB";

            // update headers if necessary
            if (m_peakTableResult.XColHeaderText.CompareTo(xString) != 0)
            {
                m_peakTableResult.XColHeaderText = xString;
                m_peakTableResult.Invalidate(true);
                for (int i = 0; i < m_peakXUpdate.Length; i++)
                {
                    m_peakXUpdate[i] = true;
                }
            }

            if (m_peakTableResult.YColHeaderText.CompareTo(yString) != 0)
            {
                m_peakTableResult.YColHeaderText = yString;
                m_peakTableResult.Invalidate(true);
                // A new Y header marks every Y cell for reformatting, as a new X header does the
                // X cells.
                for (int i = 0; i < m_peakYUpdate.Length; i++)
                {
                    m_peakYUpdate[i] = true;
                }
            }
        }

        /// <summary>
        /// Delegate for formatting X cell value
        /// </summary>
        /// <param name="row"></param>
        /// <param name="scalar"></param>
        /// <param name="formatString"></param>
        private void FormatXResult(int row, double scalar, string formatString, bool isFreqDomain)
        {
            // Only rows flagged by PeakXChanged, or by the initial fill, are reformatted. The flag
            // is cleared once the cell and the table row are both written.
            if (m_peakXUpdate[row])
            {
                string formattedString = GetFinalXString(m_data, row, scalar, formatString, isFreqDomain);

                // An empty string means the peak is NaN. The data row then gets DBNull instead of
                // empty text, while the displayed column still receives the empty string.
                if (formattedString == "")
                {
                    m_peakTableResult.Data.PeakTable.Rows[row][1] = DBNull.Value;
                }
                else
                {
                    m_peakTableResult.Data.PeakTable.Rows[row][1] = formattedString;
                }
                m_peakTableResult.PkTableXCol.SetText(formattedString, row);
                m_peakXUpdate[row] = false;
            }
        }

        /// <summary>
        /// Delegate for formatting Y cell value
        /// </summary>
        /// <param name="row"></param>
        private void FormatYResult(int row)
        {
            if (m_peakYUpdate[row])
            {
                string formattedString = GetFormattedYString(m_data, row, m_peakTableResult.YColHeaderText);

                if (formattedString == "")
                {
                    m_peakTableResult.Data.PeakTable.Rows[row][2] = DBNull.Value;
                }
                else
                {
                    m_peakTableResult.Data.PeakTable.Rows[row][2] = formattedString;
                }
                m_peakTableResult.PkTableYCol.SetText(formattedString, row);
                m_peakYUpdate[row] = false;
            }
        }

        /// <summary>
        /// Converts values of peak table X column to the display format string.
        /// Used periodically when new measurements require change of formatting.
        /// </summary>
        /// <param name="data">reference to application's data dictionary.</param>
        /// <param name="row">row in the peak table we're reformatting.</param>
        /// <param name="scalar">factor to scale numbers with, e.g., s to ms.</param>
        /// <param name="formatString">string used to format ocontinuously varying values.</param>
        /// <returns>formatted string in display units.</returns>
        public static string GetFinalXString(IDataDictionary data, int row, double scalar, string formatString,
                                             bool isFreqDomain)
        {
            string formattedString = "";

            ITimeFreqParameterArray xVal = data.SafeGet<ITimeFreqParameterArray>("PeakListX");

            // A NaN peak position is shown as an empty cell rather than the text "NaN".
            if (double.IsNaN(xVal[row].Value))
            {
                formattedString = "";
            }
            else
            {
                formattedString = (xVal[row].Value*scalar).ToString(formatString);
            }
            return formattedString;
        }

        /// <summary>
        /// Converts value of peak table Y column to the display format string.
        /// Used periodically when new measurements require change of formatting.
        /// </summary>
        /// <param name="data">reference to application's data dictionary.</param>
        /// <param name="row">row in the peak table we're reformatting.</param>
        /// <returns>formatted string in display units.</returns>
        public static string GetFormattedYString(IDataDictionary data, int row, string pkTableHeaderText)
        {
            string formattedString = "";
            IRelativeAmplitudeParameterArray yVal = data.SafeGet<IRelativeAmplitudeParameterArray>("PeakListY");

            if (double.IsNaN(yVal[row].Value))
            {
                formattedString = "";
            }
            else
            {
                // The formatted value is split at its first space into number and unit, and only
                // the number part is kept for the cell. The column header already shows the unit.
                int firstSpace = yVal[row].FormattedValue.IndexOf(" ");
                string formattedYStringRaw = yVal[row].FormattedValue;
                // The unit text is cut out here but is not used in the returned string.
                string unit = formattedYStringRaw.Substring(firstSpace + 1, formattedYStringRaw.Length - firstSpace - 1);
                // This assumes FormattedValue contains a space. With no space, firstSpace is -1
                // and Remove throws.
                formattedString = yVal[row].FormattedValue.Remove(firstSpace,
                                                                  (yVal[row].FormattedValue.Length - firstSpace));
            }
            return formattedString;
        }

        /// <summary>
        /// Handler for any peak table X element change.
        /// </summary>
        private void PeakXElementHandler(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate { PeakXChanged(sender, e); });
        }

        /// <summary>
        /// Handler for any peak table Y element change.
        /// </summary>
        private void PeakYElementHandler(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate { PeakYChanged(sender, e); });
        }

        /// <summary>
        /// Called when one of indicidual peak X table entries changes.
        /// </summary>
        private void PeakXChanged(object sender, EventArgs e)
        {
            // The row index comes from the sender's position in the array, which is the same index
            // that UpdatePeakTable uses for the row.
            lock (m_peakXUpdate)
            {
                int row = m_peakListX.FindIndex(sender);

                // mark this entry for next table update
                m_peakXUpdate[row] = true;
            }
        }

        /// <summary>
        /// Called when one of indicidual peak Y table entries changes.
        /// </summary>
        private void PeakYChanged(object sender, EventArgs e)
        {
            lock (m_peakYUpdate)
            {
                int row = m_peakListY.FindIndex(sender);

                // mark this entry for next table update
                m_peakYUpdate[row] = true;
            }
        }

        #endregion

        /// <summary>
        /// Called to hide all DataDisplay objects
        /// </summary>
        public void RemoveDataDisplay()
        {
        }

        /// <summary>
        /// Sets the result GUI location on the screen.
        /// </summary>
        private void SetProportion()
        {
            int fullWidth = ClientRectangle.Width;
            // Integer arithmetic gives the left panel 30 percent of the width. Example: 407 wide
            // gives 122, because 122100 / 1000 truncates.
            LeftWidth = (fullWidth*300)/1000; // 0.30
        }


        /// <summary>
        /// Called by ModAccuracyMeasurement when measurement becomes active.
        /// BLOCKS UNTIL display finishes, if not finished it's removed from the list of things to do
        /// </summary>
        public void AddDataDisplay()
        {
            m_activeView = true;

            if (m_AmpvsTimeControl != null)
            {
                // This returns early if the control is already hosted, so a repeated call does not
                // add it to the host twice.
                if (m_measGraphHost.Controls.Contains(m_AmpvsTimeControl))
                {
                    return;
                }
                m_AmpvsTimeControl.Dock = DockStyle.Fill;
                m_measGraphHost.Controls.Add(m_AmpvsTimeControl);
                RightResult = m_AmpvsTimeControl;
                CurrentWindow = m_AmpvsTimeControl;
            }
        }

        /// <summary>
        /// Delegate for Routine ensures 'SetActive' is executed on GUI thread
        /// </summary>
        private delegate void SetActiveDelegate(IMeasurementViewContainer parent);

        public bool IsFreqDomain
        {
            get { return m_isFreqDomain; }
            set { m_isFreqDomain = value; }
        }

        /// <summary>
        /// Called by ModAccuracyMeasurement when measurement becomes active (to parent view of this).
        /// BLOCKS UNTIL set active finishes, if not finished it's removed from the list of things to do
        /// </summary>
        /// <param name="parent">parent control container</param>
        private void SetActive(IMeasurementViewContainer parent)
        {
            parent.ActiveView(this);
            SetProportion();

            // ViewSwitched is a public field, not an event, so outside code can replace or clear
            // it.
            if (ViewSwitched != null)
            {
                ViewSwitched(this, null);
            }
        }

        /// <summary>
        /// Called by ModAccuracyMeasurement when measurement becomes active (to parent view of this).
        /// BLOCKS UNTIL set active finishes, if not finished it's removed from the list of things to do
        /// </summary>
        /// <param name="parent">parent control container</param>
        public void SetActiveView(IMeasurementViewContainer parent)
        {
            // Posted to the GUI thread, and it returns before SetActive runs.
            ControlsHelper.SafeBeginInvoke(this, delegate { SetActive(parent); });
        }

        /// <summary>
        /// Member delegate for handling any peak table X or Y update thread issues
        /// </summary>
        private delegate void PeakElementDelegate(object sender, EventArgs e);

        /// <summary>
        /// Member delegate for PeakTableStateChangedDelegate thread issues
        /// </summary>
        private delegate void PeakTableStateChangedDelegate();

        /// <summary>
        /// Event raised when the user selects this view
        /// </summary>
        public EventHandler ViewSwitched;

        #region Member Variables

        private IContainer components;


        private IDataDictionary m_data;

        private PeakTableResult m_peakTableResult;

        private IBooleanParameter m_peakTableState;
        private PeakSortEnumParam m_peakSort;
        private PeakReadoutEnumParam m_peakReadout;
        private IRelativeAmplitudeParameter m_dspLineVal;
        private ITimeFreqParameterArray m_peakListX;
        private IRelativeAmplitudeParameterArray m_peakListY;

        private AmpvsTimeControl m_AmpvsTimeControl;


        private IMeasurement m_ParentMeas;

        private ISDBTEvmViewContainer m_ParentDisplay;

        private ResultControl m_measGraphHost;

        /// <summary>
        /// Indicates if this is FFT dsp mode (time vs dist mode).
        /// if not in this mode time offsets are displayed.
        /// </summary>
        private bool m_isFreqDomain;

        /// <summary>
        /// flag to indicate the view is shutting down so that updatetable doesn't do any updating or referencing
        /// data objects that may have been destructed or modified by preceeding changes ie key ups or code.
        /// </summary>
        private bool m_shutdown;

        /// <summary>
        /// Updated flags for individual rows on the peak table.
        /// </summary>
        private bool[] m_peakXUpdate;

        /// <summary>
        /// Updated flags for individual rows on the peak table.
        /// </summary>
        private bool[] m_peakYUpdate;

        private bool m_activeView;

        #endregion
    }
}
