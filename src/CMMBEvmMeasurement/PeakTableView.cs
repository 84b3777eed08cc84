namespace Agilent.SA.Measurements.CMMBEvmMeasurement
{
    #region using
    using Agilent.SA.Application.Controls;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measurements;
    using Agilent.SA.Utils;
    using Keysight.SA.Data;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    #endregion

    /// <summary>
    /// Summary description for PeakList.
    /// </summary>
    [DesignerCategory("")]
    public class PeakTableView : DualVerticalResultsView
    {
        #region private data
        private System.ComponentModel.IContainer components;
        private IDataDictionary m_data;
        private Agilent.SA.Measurements.ModAccuracyMeasurement.PeakTableResult m_peakTableResult;
        private IBooleanParameter m_peakTableState;
        private PeakSortEnumParam m_peakSort;
        private PeakReadoutEnumParam m_peakReadout;
        private IRelativeAmplitudeParameter m_dspLineVal;
        private ITimeFreqParameterArray m_peakListX;
        private IRelativeAmplitudeParameterArray m_peakListY;

        private AmpvsTimeControl m_AmpvsTimeControl = null;

        private Agilent.SA.Application.IMeasurement m_ParentMeas;
        private CMMBEvmViewContainer m_ParentDisplay = null;
        private ResultControl m_measGraphHost;

        private bool m_isFreqDomain = false;
        private bool m_shutdown = false;
        private bool[] m_peakXUpdate;
        private bool[] m_peakYUpdate;
        private bool m_activeView;
        #endregion

        #region Delegate
        private delegate void PeakElementDelegate(object sender, EventArgs e);
        private delegate void PeakTableStateChangedDelegate();
        private delegate void ProcessResultsDelegate();
        private delegate void SetActiveDelegate(IMeasurementViewContainer parent);
        #endregion

        #region public Event
        public EventHandler ViewSwitched;
        #endregion

        #region Properties
        public bool IsFreqDomain
        {
            get { return m_isFreqDomain; }
            set { m_isFreqDomain = value; }
        }
        #endregion

        public PeakTableView(Agilent.SA.Application.IMeasurement parent, CMMBEvmViewContainer display)
        {
            InitializeComponent();

            // save reference to measurement object
            m_ParentMeas = parent;
            m_ParentDisplay = display;

            // data dictionary from which data will be collected
            m_data = ((IDataContainer)m_ParentMeas).DataDictionary;

            m_measGraphHost = new ResultControl();

            m_peakTableResult = new Agilent.SA.Measurements.ModAccuracyMeasurement.PeakTableResult(m_ParentMeas);
            this.LeftResult = m_peakTableResult;

            this.Proportion = WindowProportion.PixelWidth;

            m_peakTableState = m_data.SafeGet<IBooleanParameter>("PeakTableOn");
            m_peakSort = m_data.SafeGet<PeakSortEnumParam>("PeakSort");
            m_peakReadout = m_data.SafeGet<PeakReadoutEnumParam>("PeakReadout");
            m_dspLineVal = m_data.SafeGet<IRelativeAmplitudeParameter>("DisplayLineValue");
            m_peakListX = m_data.SafeGet<ITimeFreqParameterArray>("PeakListX");
            m_peakListY = m_data.SafeGet<IRelativeAmplitudeParameterArray>("PeakListY");

            m_peakTableState.AfterValueChanged += OnPeakTableStateChanged;

            // register for events on peak list element changed
            for (int i = 0; i < m_peakListX.Size; i++)
            {
                m_peakListX[i].FormattedValueChanged += PeakXElementHandler;
                m_peakListY[i].FormattedValueChanged += PeakYElementHandler;
            }

            m_peakXUpdate = new bool[m_peakListX.Size];
            m_peakYUpdate = new bool[m_peakListX.Size];

            for (int i = 0; i < m_peakXUpdate.Length; ++i)
            {
                m_peakXUpdate[i] = true;
                m_peakYUpdate[i] = true;
            }

            AssignResultControls();
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        #region IDisposable member overrides
        protected override void Dispose(bool disposing)
        {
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
        #region Activate/inActivate AmpvsTimeControl
        protected override void Activate()
        {
            base.Activate();
            m_AmpvsTimeControl.ControlActivate();
        }
        
        protected override void InActivate()
        {
            base.InActivate();
            m_AmpvsTimeControl.ControlInactivate();
        }
        #endregion

        private void AssignResultControls()
        {
            m_AmpvsTimeControl = new AmpvsTimeControl(m_ParentMeas, m_ParentDisplay);
            ((System.ComponentModel.ISupportInitialize)this._dockingManager).BeginInit();
            this.SuspendLayout();
            // 
            // m_DigitalVideoDecodingResultsMetrics
            // 
            this.m_AmpvsTimeControl.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_AmpvsTimeControl.Location = new System.Drawing.Point(-3, -3);
            this.m_AmpvsTimeControl.Name = "m_DigitalVideoDecodingResultsMetrics";
            this.m_AmpvsTimeControl.TabIndex = 0;
            this.m_AmpvsTimeControl.Dock = DockStyle.Fill;
            this.Controls.Add(this.m_AmpvsTimeControl);

            this.Name = "AmpvsTimeControl";
            this.Size = new System.Drawing.Size(407, 541);

            ((System.ComponentModel.ISupportInitialize)this._dockingManager).EndInit();
            this.ResumeLayout(false);

            this.RightResult = m_AmpvsTimeControl;
            this.CurrentWindow = m_AmpvsTimeControl;
        }
        public AmpvsTimeControl AmpvsTimeControl
        {
            get
            {
                return m_AmpvsTimeControl;
            }
        }
        #region IResultView methods
        /// <summary>
        /// This is called at the end of new results
        /// </summary>
        public void DrawResults()
        {
            DrawResults(true);
        }

        public void DrawResults(bool refresh)
        {
            if (refresh)
            {
                // now do the refresh
                m_AmpvsTimeControl.DrawResults();

                // check for frame sync error
                IDataDictionary data = m_data;
                bool invalidLCH = data.SafeGet<IBooleanParameter>("InvalidLCH").Value;

                if (invalidLCH || ((data.SafeGet<IEnumParameter>("EVM Meas Type").Value.Equals(enumEVMMeasType.Normal)) && (!data.SafeGet<IBooleanParameter>("IsFrameSync").Value)))
                {
                    for (int i = 0; i < m_peakListX.Size; i++)
                    {
                        m_peakListX[i].Value = double.NaN;
                        m_peakListY[i].Value = double.NaN;
                    }
                }
            }
        }

        /// <summary>
        /// Not currently used - but needed for base class
        /// </summary>
        public void PrepareResources()
        {
        }

        /// <summary>
        /// Releases any resources needed to create results
        /// </summary>
        public void ReleaseResources()
        {
            this.m_AmpvsTimeControl.ReleaseResources();
        }
        #endregion
        #region Result Update Methods
        //*****************************************************************
        //
        //   Event handlers
        //
        //*****************************************************************
        private void OnPeakTableStateChanged(object sender, EventArgs e)
        {
            if (m_peakTableState.Value)
            {
                // register for value/formatvalue updates
                m_peakSort.AfterValueChanged += RefreshPeakData;
                m_peakReadout.AfterValueChanged += RefreshPeakData;
                m_dspLineVal.AfterValueChanged += RefreshPeakData;

                // call once to force an update
                ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
                { this.RefreshPeakTable(); }));
            }
            else
            {
                // deregister to prevent updates
                m_peakSort.AfterValueChanged -= RefreshPeakData;
                m_peakReadout.AfterValueChanged -= RefreshPeakData;
                m_dspLineVal.AfterValueChanged -= RefreshPeakData;
            }
        }

        private void RefreshPeakData(object sender, EventArgs e)
        {
            if (m_peakTableState.Value)
            {
                // call once to force an update
                ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
                { this.RefreshPeakTable(); }));
            }
        }

        private void RefreshPeakTable() // called from OnPeakTableStateChanged
        {
            if (m_shutdown)
                return;
        }

        public void RefreshPaintHandler(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            { this.RepaintPeakTableDisplay(); }));
        }

        private void RepaintPeakTableDisplay()
        {
            if (m_shutdown)
                return;
            if (!m_activeView)
                return;

            if (!m_peakTableState.Value)
                return;

            lock (m_peakTableResult)
            {
                UpdatePeakTable();
            }
        }

        private void UpdatePeakTable()
        {
            // get the units for x-axis, and scalar to convert time or dist to selected value
            double xAxisScalar;
            string xAxisSuffix;
            GetXSuffix(m_data, out xAxisScalar, out xAxisSuffix, m_isFreqDomain);

            // update headers
            UpdateColumnHeaders(xAxisSuffix, m_isFreqDomain);

            // update values in table that might have new formatting
            string xFormatString = "F2";
            for (int i = 0; i < m_peakXUpdate.Length; i++)
            {
                FormatXResult(i, xAxisScalar, xFormatString, m_isFreqDomain);
                FormatYResult(i);
            }
        }

        public static void GetXSuffix(IDataDictionary data, out double scalar, out string xSuffix, bool isFreqDomain)
        {
            if (isFreqDomain)
            {
                ITimeFreqParameterArray pkListDist = data.SafeGet<ITimeFreqParameterArray>("PeakListX");
                double val = Math.Abs(pkListDist[0].Value);
                if (val >= 1000)
                {
                    xSuffix = "(km)";
                    scalar = 1e-3;
                }
                else
                {
                    xSuffix = "(m)";
                    scalar = 1.0;
                }
            }
            else
            {
                ITimeFreqParameterArray pkListTime = data.SafeGet<ITimeFreqParameterArray>("PeakListX");
                if (Math.Abs(pkListTime[0].Value) < 1e-3)
                {
                    xSuffix = "(us)";
                    scalar = 1.0 * 1e6;
                }
                else if (Math.Abs(pkListTime[0].Value) < 1.0)
                {
                    xSuffix = "(ms)";
                    scalar = 1.0 * 1e3;
                }
                else if (Math.Abs(pkListTime[0].Value) < 1000)
                {
                    xSuffix = "(s)";
                    scalar = 1.0;
                }
                else
                {
                    xSuffix = "(ks)";
                    scalar = 1e-3;
                }
            }
        }

        public static string GetXFormatString(IDataDictionary data, double scalar, double span)
        {
            string xFormatString;
            bool validSpan = (span > 0.0);
            if (validSpan)
            {
                double log10span = Math.Floor(Math.Log10(span / 1000.0));
                double spanScaled = Math.Pow(10, log10span);
                double numDecPlaces = Math.Log10(1.0 / (scalar * spanScaled));
                int numFormatting = (int)numDecPlaces;
                xFormatString = "F" + numFormatting;
            }
            else
            {
                xFormatString = "F2";
            }
            return xFormatString;
        }

        private void UpdateColumnHeaders(string xSuffix, bool isFreqDomain)
        {
            StringBuilder xUnits = new StringBuilder();   // Fetch units for x-axis
            if (isFreqDomain)
            {
                xUnits.Append("Distance ");
            }
            else
            {
                xUnits.Append("Time ");
            }
            xUnits.Append(xSuffix);
            string xColHeaderText = xUnits.ToString();

            string yColHeaderText = "dB";   // Fetch units for y-axis

            if (m_peakTableResult.XColHeaderText.CompareTo(xColHeaderText) != 0)
            {
                m_peakTableResult.XColHeaderText = xColHeaderText;
                m_peakTableResult.Invalidate(true);

                // Update all rows in table.
                for (int i = 0; i < m_peakXUpdate.Length; ++i)
                {
                    m_peakXUpdate[i] = true;
                }
            }

            if (m_peakTableResult.YColHeaderText.CompareTo(yColHeaderText) != 0)
            {
                m_peakTableResult.YColHeaderText = yColHeaderText;
                m_peakTableResult.Invalidate(true);

                // Update all rows in table.
                for (int i = 0; i < m_peakYUpdate.Length; ++i)
                {
                    m_peakYUpdate[i] = true;
                }
            }
        }

        private void FormatXResult(int row, double scalar, string formatString, bool isFreqDomain)
        {
            if (m_peakXUpdate[row])
            {
                string pkResult = GetFinalXString(m_data, row, scalar, formatString, isFreqDomain);
                if (pkResult == "")
                {
                    m_peakTableResult.Data.PeakTable.Rows[row][1] = System.DBNull.Value;
                }
                else
                {
                    m_peakTableResult.Data.PeakTable.Rows[row][1] = pkResult;
                }
                m_peakTableResult.PkTableXCol.SetText(pkResult, row);
                m_peakXUpdate[row] = false;
            }
        }

        private void FormatYResult(int row)
        {
            if (m_peakYUpdate[row])
            {
                string pkResult = GetFormattedYString(m_data, row, m_peakTableResult.YColHeaderText);
                if (pkResult == "")
                {
                    m_peakTableResult.Data.PeakTable.Rows[row][2] = System.DBNull.Value;
                }
                else
                {
                    m_peakTableResult.Data.PeakTable.Rows[row][2] = pkResult;
                }
                m_peakTableResult.PkTableYCol.SetText(pkResult, row);
                m_peakYUpdate[row] = false;
            }
        }

        public static string GetFinalXString(IDataDictionary data, int row, double scalar, string formatString, bool isFreqDomain)
        {
            string pkResult = "";
            ITimeFreqParameterArray pkListX = data.SafeGet<ITimeFreqParameterArray>("PeakListX");
            if (Double.IsNaN(pkListX[row].Value))
            {
                pkResult = "";
            }
            else
            {
                pkResult = (pkListX[row].Value * scalar).ToString(formatString);
            }
            return pkResult;
        }

        public static string GetFormattedYString(IDataDictionary data, int row, string pkTableHeaderText)
        {
            string pkResult = "";
            IRelativeAmplitudeParameterArray pkListY = data.SafeGet<IRelativeAmplitudeParameterArray>("PeakListY");
            if (double.IsNaN(pkListY[row].Value))
            {
                pkResult = "";
            }
            else
            {
                int index = pkListY[row].FormattedValue.IndexOf(" ");                   // Truncate the units
                string tempString = pkListY[row].FormattedValue;
                string unit = tempString.Substring(index + 1, tempString.Length - index - 1);
                pkResult = pkListY[row].FormattedValue.Remove(index, pkListY[row].FormattedValue.Length - index);
            }
            return pkResult;
        }

        /// <summary>
        /// Called when an element of the peakList has changed values
        /// </summary>
        private void PeakXElementHandler(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            { this.PeakXChanged(sender, e); }));
        }

        private void PeakYElementHandler(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            { this.PeakYChanged(sender, e); }));
        }

        private void PeakXChanged(object sender, EventArgs e)
        {
            lock (m_peakXUpdate)
            {
                int index = m_peakListX.FindIndex(sender);
                m_peakXUpdate[index] = true;
            }
        }

        private void PeakYChanged(object sender, EventArgs e)
        {
            lock (m_peakYUpdate)
            {
                int index = m_peakListY.FindIndex(sender);
                m_peakYUpdate[index] = true;
            }
        }

        #endregion Result Update Methods
        public void RemoveDataDisplay()
        {
        }

        private void SetProportion()
        {
            int w = ClientRectangle.Width;                    // Pixel Width
            LeftWidth = (int)(w * 300 / 1000);             // peak table gets 30% of the window
        }

        public void AddDataDisplay()
        {
            m_activeView = true;
            if (m_AmpvsTimeControl != null)
            {
                if (this.m_measGraphHost.Controls.Contains(this.m_AmpvsTimeControl))
                {
                    return;
                }
                this.m_AmpvsTimeControl.Dock = System.Windows.Forms.DockStyle.Fill;
                this.m_measGraphHost.Controls.Add(this.m_AmpvsTimeControl);

                this.RightResult = m_AmpvsTimeControl;
                this.CurrentWindow = this.m_AmpvsTimeControl;
            }
        }

        #region ControlView overrides
        private void SetActive(IMeasurementViewContainer parent)
        {
            // by returning the control itself as the IWindowInfo object, this window
            // gets all top level IWindowControl method calls through the CurrentWindow property
            parent.ActiveView(this);
            SetProportion();

            // Fire event signalling that the selected view has been switched
            if (ViewSwitched != null)
                ViewSwitched(this, null);
        }

        public void SetActiveView(IMeasurementViewContainer parent)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            { this.SetActive(parent); }));
        }
        #endregion
    }
}
