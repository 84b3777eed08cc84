using System.ComponentModel;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements;
using Agilent.SA.Graph;
using Agilent.SA.Types;
using Agilent.SA.Measurements.GmskPfer;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Keysight.Ccl.Api.UI;

namespace Agilent.SA.Measurements.GmskPfer
{
    [DesignerCategory("")]
    /// <summary>
    /// View Page for ratings and metrics with polar screen.
    /// </summary>
    public class PferPolarResultControl : ResultControl
    {
        #region Members
        protected IContainer components;

        protected IDataDictionary m_data;

        /// <summary>
        /// This control's metrics display member variable.  
        /// </summary>
        private PferResultMetricsPolar m_resultMetricsDisplay;

        /// <summary>
        /// Object containing the ROO Error measured equivalent to TSG RMS Phase Error
        /// </summary>
        IDoubleParameter m_rmsPhaseError;

        /// <summary>
        /// Object containing the ROO PHASEERR measured equivalent to TSG Peak Phase Error
        /// </summary>
        IDoubleParameter m_peakPhaseError;

        /// <summary>
        /// Object containing the symbol position of Peak Phase Error
        /// </summary>
        IDoubleParameter m_peakPhaseErrSymbol;

        /// <summary>
        /// Object containing ROO FREQERR measurement equivalent to TSG Freq Error
        /// </summary>
        IDoubleParameter m_freqError;

        /// <summary>
        /// Object containing the ROO IQORGNOFS measurement equivalent to TSG I/Q Origin Offset
        /// </summary>
        IDoubleParameter m_iqOffset;

        /// <summary>
        /// Object containing TSG T0 Offset measurements
        /// </summary>
        IDoubleParameter m_t0Offset;

        /// <summary>
        /// Maximum RMS Phase Error
        /// </summary>
        IDoubleParameter m_maxRmsPhaseError;

        /// <summary>
        /// Maximum Peak Phase Error
        /// </summary>
        IDoubleParameter m_maxPeakPhaseError;

        /// <summary>
        /// Symbol position of Peak Phase Error
        /// </summary>
        IDoubleParameter m_maxPeakPhaseErrSymbol;

        /// <summary>
        /// Maximum Frequency Error
        /// </summary>
        IDoubleParameter m_maxFreqError;

        /// <summary>
        /// Maximum I/Q Offset
        /// </summary>
        IDoubleParameter m_maxIqOffset;

        /// <summary>
        /// Maximum T0 offset
        /// </summary>
        IDoubleParameter m_maxT0Offset;

        /// <summary>
        /// Object containing sweep pass and fail of the current sweep.
        /// </summary>
        SAListParameter<double> m_PassFailList;
        #endregion


        #region Public methods

        /// <summary>
        /// The metrics display of this control.
        /// </summary>
        public PferResultMetricsPolar PolarResultMetrics
        {
            get
            {
                return m_resultMetricsDisplay;
            }
        }

        /// <summary>
        /// Constructor for this control. 
        /// </summary>
        /// <param name="data"> IDataDictionary containing measurement data</param>
        public PferPolarResultControl(IDataDictionary data)
        {
            // The designer code has to run before anything else, because it creates
            // m_resultMetricsDisplay, which the last line of this constructor hands to the base
            // class.
            InitializeComponent();
            m_data = data;
            // All parameters are looked up once, here, and each UpdateResults call only reads them
            // again. The data dictionary therefore needs every key to exist by the time this
            // control is built.
            InitializeDataObjects();
            // This makes the metrics display the control's default metrics. It relies on the
            // display already existing, which means after InitializeComponent.
            DefaultMetrics = m_resultMetricsDisplay;
        }
#endregion

        #region Protected/Private methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - attempt to load the visual designer.
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_resultMetricsDisplay = new Agilent.SA.Graph.PferResultMetricsPolar();
            this.SuspendLayout();
            // 
            // _border
            // 
            ((System.Windows.Forms.Control)(this._border)).Name = "_border";
            ((System.Windows.Forms.Control)(this._border)).Size = new System.Drawing.Size(840, 616);
            // 
            // m_resultMetricsDisplay
            // 
            ((Agilent.SA.Graph.MetricsDisplayBase)(this.m_resultMetricsDisplay)).AnnotationOn = true;
            this.m_resultMetricsDisplay.AvgFreqError = 0D;
            this.m_resultMetricsDisplay.AvgIqOffset = 0D;
            this.m_resultMetricsDisplay.AvgPeakPhaseErr = 0D;
            this.m_resultMetricsDisplay.AvgRmsPhaseErr = 0D;
            this.m_resultMetricsDisplay.AvgT0Offset = 0D;
            ((System.Windows.Forms.Control)(this.m_resultMetricsDisplay)).BackColor = System.Drawing.Color.Black;
            ((System.Windows.Forms.Control)(this.m_resultMetricsDisplay)).CausesValidation = false;
            ((Agilent.SA.Graph.MetricsDisplayBase)(this.m_resultMetricsDisplay)).DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            ((System.Windows.Forms.Control)(this.m_resultMetricsDisplay)).Dock = System.Windows.Forms.DockStyle.Fill;
            ((System.Windows.Forms.Control)(this.m_resultMetricsDisplay)).Location = new System.Drawing.Point(0, 0);
            this.m_resultMetricsDisplay.MaxFreqError = 0D;
            this.m_resultMetricsDisplay.MaxIqOffset = 0D;
            this.m_resultMetricsDisplay.MaxPeakPhaseErr = 0D;
            this.m_resultMetricsDisplay.MaxRmsPhaseErr = 0D;
            this.m_resultMetricsDisplay.MaxT0Offset = 0D;
            ((Agilent.SA.Graph.MetricsDisplayBase)(this.m_resultMetricsDisplay)).MetricsAquaColor = System.Drawing.Color.Aqua;
            ((Agilent.SA.Graph.MetricsDisplayBase)(this.m_resultMetricsDisplay)).MetricsBackColor = System.Drawing.Color.Black;
            ((Agilent.SA.Graph.MetricsDisplayBase)(this.m_resultMetricsDisplay)).MetricsRedColor = System.Drawing.Color.Red;
            ((Agilent.SA.Graph.MetricsDisplayBase)(this.m_resultMetricsDisplay)).MetricsTextColor = System.Drawing.Color.White;
            ((Agilent.SA.Graph.MetricsDisplayBase)(this.m_resultMetricsDisplay)).MetricsYellowColor = System.Drawing.Color.Yellow;
            ((System.Windows.Forms.Control)(this.m_resultMetricsDisplay)).Name = "m_resultMetricsDisplay";
            ((System.Windows.Forms.Control)(this.m_resultMetricsDisplay)).Size = new System.Drawing.Size(840, 616);
            ((System.Windows.Forms.Control)(this.m_resultMetricsDisplay)).TabIndex = 1;
            ((Agilent.SA.Graph.MetricsDisplayBase)(this.m_resultMetricsDisplay)).Theme = Agilent.SA.Types.Themes.Screen;
            // 
            // PferPolarResultControl
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.CausesValidation = false;
            this.Controls.Add(this.m_resultMetricsDisplay);
            this.Name = "PferPolarResultControl";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(this.m_resultMetricsDisplay, 0);
            this.Controls.SetChildIndex( this._border, 0);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Initializes data member variables of this class.
        /// </summary>
        private void InitializeDataObjects()
        {
            // Each lookup is cast directly to IDoubleParameter. If a key maps to a different
            // parameter type, the cast throws and construction fails.
            m_rmsPhaseError = (IDoubleParameter)m_data.SafeGet("Average RMS Phase Error");
            m_peakPhaseError = (IDoubleParameter)m_data.SafeGet("Average Peak Phase Error");
            m_peakPhaseErrSymbol = (IDoubleParameter)m_data.SafeGet("Average Peak Phase Error Symbol Position");
            m_freqError = (IDoubleParameter)m_data.SafeGet("Average Frequency Error");
            // Unlike the other average fields, this one reads the key "I/Q Origin Offset" with no
            // "Average" prefix.
            m_iqOffset = (IDoubleParameter)m_data.SafeGet("I/Q Origin Offset");
            m_t0Offset = (IDoubleParameter)m_data.SafeGet("Average T0 Offset");

            m_maxRmsPhaseError = (IDoubleParameter)m_data.SafeGet("Maximum RMS Phase Error");
            m_maxPeakPhaseError = (IDoubleParameter)m_data.SafeGet("Maximum Peak Phase Error");
            m_maxPeakPhaseErrSymbol = (IDoubleParameter)m_data.SafeGet("Maximum Peak Phase Error Symbol Position");
            m_maxFreqError = (IDoubleParameter)m_data.SafeGet("Maximum Frequency Error");
            m_maxIqOffset = (IDoubleParameter)m_data.SafeGet("Maximum I/Q Origin Offset");
            m_maxT0Offset = (IDoubleParameter)m_data.SafeGet("Maximum T0 Offset");

            // The pass/fail flags are taken from slot 7 of the result trace array, so this control
            // depends on that slot's position staying fixed in the array's layout.
            var data = m_data.SafeGet<SAListParameterArray<double>>("ResultTraceArray");
            m_PassFailList = data[7];
        }
#endregion

        #region Public methods

        /// <summary>
        /// This method is responsible for receiving the numeric metrics from the
        /// data dictionary and assigning them to the metrics display, both the
        /// average and the maximum values. A value still at its default is shown as NaN.
        /// </summary>
        public void UpdateResults()
        {
            //We have to pull both average and maximum values from the data dictionary.
            //The data dictionary contains whatever the user chose as Average Type in 
            //Result control, however all controls contain both average and max values and
            //we can utilize them here in the display area.

            //Maximum Metrics
            //a parameter still holding its default value has not been measured;
            //it is displayed as Double.NaN.
            m_resultMetricsDisplay.MaxRmsPhaseErr = m_maxRmsPhaseError.Value == m_maxRmsPhaseError.DefaultValue ? double.NaN:m_maxRmsPhaseError.Value;
            // A value that is exactly equal to its parameter's default is treated as not yet
            // measured and is shown as NaN. For example, if the default is 0, a genuine reading of
            // 0 also appears as NaN.
            m_resultMetricsDisplay.MaxPeakPhaseErr = m_maxPeakPhaseError.Value == m_maxPeakPhaseError.DefaultValue ? double.NaN:m_maxPeakPhaseError.Value;
            m_resultMetricsDisplay.MaxPeakPhaseSymbolPosition = m_maxPeakPhaseErrSymbol.Value == m_maxPeakPhaseErrSymbol.DefaultValue? double.NaN:m_maxPeakPhaseErrSymbol.Value;
            m_resultMetricsDisplay.MaxFreqError = m_maxFreqError.Value == m_maxFreqError.DefaultValue ? double.NaN:m_maxFreqError.Value;
            m_resultMetricsDisplay.MaxIqOffset = m_maxIqOffset.Value == m_maxIqOffset.DefaultValue ? double.NaN:m_maxIqOffset.Value;
            m_resultMetricsDisplay.MaxT0Offset = m_maxT0Offset.Value == m_maxT0Offset.DefaultValue ? double.NaN:m_maxT0Offset.Value;

            //Average Metrics
            m_resultMetricsDisplay.AvgRmsPhaseErr = m_rmsPhaseError.Value == m_rmsPhaseError.DefaultValue ? double.NaN:m_rmsPhaseError.Value;
            m_resultMetricsDisplay.AvgPeakPhaseErr = m_peakPhaseError.Value == m_peakPhaseError.DefaultValue ? double.NaN:m_peakPhaseError.Value;
            m_resultMetricsDisplay.AvgPeakPhaseSymbolPosition = m_peakPhaseErrSymbol.Value == m_peakPhaseErrSymbol.DefaultValue ? double.NaN:m_peakPhaseErrSymbol.Value;
            m_resultMetricsDisplay.AvgFreqError = m_freqError.Value == m_freqError.DefaultValue ? double.NaN:m_freqError.Value;
            m_resultMetricsDisplay.AvgIqOffset = m_iqOffset.Value == m_iqOffset.DefaultValue ? double.NaN:m_iqOffset.Value;
            m_resultMetricsDisplay.AvgT0Offset = m_t0Offset.Value == m_t0Offset.DefaultValue ? double.NaN:m_t0Offset.Value;

            // Fail markers are refreshed on every update so they stay in step with the limit-test
            // setting that applies right now.
            UpdatePassFail();
        }

        private void UpdatePassFail()
        {
            // When limit testing is off, all three fail markers are hidden, whatever the pass/fail
            // list contains.
            if (DDUtil.ExtractBoolVal(m_data, "Limit Test"))
            {
                var avgType = (IEnumParameter)m_data.SafeGet("Average Type");
                // The fail marker is placed on the maximum result only when the Average Type is
                // Fail. Every other average type clears that setting.
                if ((AverageType)avgType.Value == AverageType.Fail)
                    m_resultMetricsDisplay.ShowFailAtMaxResult = true;
                else
                    m_resultMetricsDisplay.ShowFailAtMaxResult = false;

                // Indices 0, 1 and 2 correspond to RMS phase, peak phase and frequency error. If
                // the list is shorter than 3, the markers keep whatever visibility they had
                // before.
                if (m_PassFailList.Value.Length >= 3)
                {
                    // Any nonzero entry counts as a fail. For example, the list {0, 1, 0} shows
                    // only the peak phase marker.
                    m_resultMetricsDisplay.FailIndRmsPhaseErr.Visible = ((double)m_PassFailList.Value[0] != 0) ? true : false;
                    m_resultMetricsDisplay.FailIndPeakPhaseErr.Visible = ((double)m_PassFailList.Value[1] != 0) ? true : false;
                    m_resultMetricsDisplay.FailIndFreqErr.Visible = ((double)m_PassFailList.Value[2] != 0) ? true : false;
                }
            }
            else
            {
                m_resultMetricsDisplay.FailIndRmsPhaseErr.Visible = false;
                m_resultMetricsDisplay.FailIndPeakPhaseErr.Visible = false;
                m_resultMetricsDisplay.FailIndFreqErr.Visible = false;
            }
        }
        #endregion

    }
}
