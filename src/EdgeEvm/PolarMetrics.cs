/*
 * Shows the scalar EVM, phase, frequency, offset and limit-test results of a measurement as text
 * in a ConstellationMetricsEdgeEvm panel that fills this control. InitializeParameters must run
 * before any handler fires: it stores the data dictionary, binds the setting and result parameters
 * by name, and subscribes to changes of the time offset unit. OnTraceDataUpdate writes every bound
 * result into its panel field on the control's thread, then refreshes the two offset fields and
 * the fail indicators and invalidates the panel. A change of time offset unit redraws only the
 * offset fields, and OnRefresh repaints the panel when it gets a "ScalarResults" refresh.
 */
namespace Agilent.SA.Measurements.EdgeEvm
{
    #region usings
    using System.Windows.Forms;
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Graph;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Types;
    using Agilent.SA.Utils;
    using Keysight.SA.Data;
    #endregion usings

    #region PolarMetrics
    /// <summary>
    /// PolarMetrics
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("")]
    public class PolarMetrics : ResultControl
    {
        #region Private Data
        /// <summary>
        /// Child panel created in InitializeComponent and used as DefaultMetrics; every value and
        /// fail indicator this control writes goes to one of its fields.
        /// </summary>
        private ConstellationMetricsEdgeEvm m_constellationMetrics;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Dictionary passed to InitializeParameters; it stays null until then, and every binding
        /// below is looked up in it.
        /// </summary>
        private Agilent.SA.InstInterfaces.IDataDictionary m_data;
        /// <summary>Data.</summary>
        private SAListParameterArray<double> m_traceArray = null;
        /// <summary>Data.</summary>
        private double[] m_trace = null;
        private IEnumParameter m_averageMode = null;
        /// <summary>
        /// Chooses between time and symbol units for the T0 and AM/PM offset fields;
        /// ConnectEventsToMgr subscribes to its changes.
        /// </summary>
        private IEnumParameter m_timeOffsetUnit = null;
        /// <summary>
        /// When true, the fail indicators follow the flags in the trace array; when false,
        /// UpdatePassFailFlags hides all seven.
        /// </summary>
        private IBooleanParameter m_limitTest = null;     
        /// <summary>
        /// Scalar results bound by name in InitializeResultObjects and read again on every
        /// OnTraceDataUpdate, so each field shows the value current at that moment.
        /// </summary>
        private IDoubleParameter m_sresEvm95th = null;
        private IDoubleParameter m_sresEvmRms = null;
        private IDoubleParameter m_sresEvmRmsMax = null;
        private IDoubleParameter m_sresEvmPeak = null;
        private IDoubleParameter m_sresEvmPeakMax = null;
        private IDoubleParameter m_sresEvmPeakSym = null;        
        private IDoubleParameter m_sresMagErr = null;
        private IDoubleParameter m_sresPhaseErrRms = null;
        private IDoubleParameter m_sresPhaseErrRmsMax = null;
        private IDoubleParameter m_sresFreqErr = null;
        private IDoubleParameter m_sresIqOffset = null;
        private IDoubleParameter m_sresAmpDroop = null;
        /// <summary>
        /// T0 and AM/PM offsets come in pairs, a time form here and a symbol form below;
        /// UpdateTimeOffsetResults shows one form of each pair.
        /// </summary>
        private IDoubleParameter m_sresT0Offset = null;
        private IDoubleParameter m_sresTsc = null;
        private IDoubleParameter m_sresAMPMOffset = null;
        private IDoubleParameter m_sresT0OffsetSym = null;
        private IDoubleParameter m_sresAMPMOffsetSym = null;
        /// <summary>
        /// Shown as text, and also passed to the TSC display; it decides whether the TSC field is
        /// shifted left.
        /// </summary>
        private IStringParameter m_sresModScheme = null;
        private IDoubleParameter m_sresPhaseErrPeak = null;
        private IDoubleParameter m_sresPhaseErrPeakMax = null;
        private IDoubleParameter m_sresPhaseErrPeakSym = null;        
        #endregion

        #region Delegates
        private delegate void TraceUpdateDel(object sender, System.EventArgs e);
        #endregion Delegates

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public PolarMetrics() : base()
        {
            // Must come before the DefaultMetrics assignment, because InitializeComponent is what
            // creates m_constellationMetrics; otherwise DefaultMetrics would be set to null.
            InitializeComponent();
            DefaultMetrics = m_constellationMetrics;
        }

        #endregion

        #region Destructors and Initializers

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            // The components container is released only on an explicit dispose, but the base class
            // is called in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion Dispose

        #region Get Properties

        /// <summary>
        /// Read only parameter for the m_constellationMetrics member.
        /// </summary>
        public ConstellationMetricsEdgeEvm ConstellationMetrics
        {
            get { return m_constellationMetrics; }
        }

        #endregion Get Properties

        #region InitializeParameters method

        /// <summary>
        /// Initialize the array handles and listen for trace data updates.
        /// </summary>
        /// <param name="data">Where to get the initial parameter values.</param>
        public void InitializeParameters(IDataDictionary data)
        {
            // Order matters: the binding methods read m_data, and ConnectEventsToMgr subscribes to
            // m_timeOffsetUnit, so that parameter must be bound before the subscription.
            m_data = data;
            InitializeParameterObjects();
            InitializeResultObjects();
            ConnectEventsToMgr();
        }

        private void InitializeParameterObjects()
        {
            // Each setting is looked up by name and requested as the interface type, then cast to
            // that interface.
            m_averageMode = (IEnumParameter)m_data.SafeBind("Average Mode", typeof(IEnumParameter));
            m_timeOffsetUnit = (IEnumParameter)m_data.SafeBind("TimeOffsetUnit", typeof(IEnumParameter));
            m_limitTest = (IBooleanParameter)m_data.SafeBind("LimistTest", typeof(IBooleanParameter));
        }


        private void InitializeResultObjects()
        {
            // The trace array is fetched as a typed object rather than bound; UpdatePassFailFlags
            // reads one of its entries.
            m_traceArray = m_data.SafeGet<SAListParameterArray<double>>("TraceArray");

            m_sresEvm95th = (IDoubleParameter)m_data.SafeBind("SresEvm95th", typeof(IDoubleParameter));
            m_sresEvmRms = (IDoubleParameter)m_data.SafeBind("SresEvmRms", typeof(IDoubleParameter));
            m_sresEvmRmsMax = (IDoubleParameter)m_data.SafeBind("SresEvmRmsMax", typeof(IDoubleParameter));
            m_sresEvmPeak = (IDoubleParameter)m_data.SafeBind("SresEvmPeak", typeof(IDoubleParameter));
            m_sresEvmPeakMax = (IDoubleParameter)m_data.SafeBind("SresEvmPeakMax", typeof(IDoubleParameter));
            m_sresEvmPeakSym = (IDoubleParameter)m_data.SafeBind("SresEvmPeakSym", typeof(IDoubleParameter));

            m_sresMagErr = (IDoubleParameter)m_data.SafeBind("SresMagErr", typeof(IDoubleParameter));
            m_sresPhaseErrRms = (IDoubleParameter)m_data.SafeBind("SresPhaseErrRms", typeof(IDoubleParameter));
            m_sresPhaseErrRmsMax = (IDoubleParameter)m_data.SafeBind("SresPhaseErrRmsMax", typeof(IDoubleParameter));
            m_sresPhaseErrPeak = (IDoubleParameter)m_data.SafeBind("SresPhaseErrPeak", typeof(IDoubleParameter));
            m_sresPhaseErrPeakMax = (IDoubleParameter)m_data.SafeBind("SresPhaseErrPeakMax", typeof(IDoubleParameter));
            m_sresPhaseErrPeakSym = (IDoubleParameter)m_data.SafeBind("SresPhaseErrPeakSym", typeof(IDoubleParameter));

            m_sresFreqErr = (IDoubleParameter)m_data.SafeBind("SresFreqErr", typeof(IDoubleParameter));
            m_sresIqOffset = (IDoubleParameter)m_data.SafeBind("SresIqOffset", typeof(IDoubleParameter));
            m_sresAmpDroop = (IDoubleParameter)m_data.SafeBind("SresAmpDroop", typeof(IDoubleParameter));
            m_sresT0Offset = (IDoubleParameter)m_data.SafeBind("SresT0Offset", typeof(IDoubleParameter));
            m_sresTsc = (IDoubleParameter)m_data.SafeBind("SresTsc", typeof(IDoubleParameter));
            m_sresAMPMOffset = (IDoubleParameter)m_data.SafeBind("SresAMPMOffset", typeof(IDoubleParameter));
            m_sresT0OffsetSym = (IDoubleParameter)m_data.SafeBind("SresT0OffsetSym", typeof(IDoubleParameter));
            m_sresAMPMOffsetSym = (IDoubleParameter)m_data.SafeBind("SresAMPMOffsetSym", typeof(IDoubleParameter));
            m_sresModScheme = (IStringParameter)m_data.SafeBind("SresModScheme", typeof(IStringParameter));
        }


        private void ConnectEventsToMgr()
        {
            // The handler is registered through the inherited EventConnectionManager rather than
            // with += on the parameter.
            EventConnectionManager.Add(m_timeOffsetUnit, OnTimeOffsetUnit_ValueChanged);
        }
        #endregion InitializeParameters method
        #endregion Destructors and Initializers

        #region Event Handlers

        ///<summary>
        /// When the trace data is updated, update the area drawn on the screen.
        ///</summary>
        public void OnTraceDataUpdate(object sender, System.EventArgs e)
        {
            // All field writes run inside the delegate passed to SafeBeginInvoke with this
            // control, not directly on the caller's thread.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // "F2" gives two decimals, so an EVM of 1.236 is shown as "1.24".
                DisplayUtil.SetTextDisplayDoubleValue(this.m_constellationMetrics.ValueEvmRmsAvg, m_sresEvmRms.Value, "F2");
                DisplayUtil.SetTextDisplayDoubleValue(this.m_constellationMetrics.ValueEvmRmsMax, m_sresEvmRmsMax.Value, "F2");
                DisplayUtil.SetTextDisplayDoubleValue(this.m_constellationMetrics.ValueEvmPeakAvg, m_sresEvmPeak.Value, "F2");
                DisplayUtil.SetTextDisplayDoubleValue(this.m_constellationMetrics.ValueEvmPeakMax, m_sresEvmPeakMax.Value, "F2");

                // The symbol location is built as plain text, so 42 becomes "at symbol 42.00".
                DisplayUtil.SetTextDisplayString(this.m_constellationMetrics.ValuePeakEvmSymbolLocation, "at symbol " + m_sresEvmPeakSym.Value.ToString("F2"));

                DisplayUtil.SetTextDisplayDoubleValue(this.m_constellationMetrics.Value95PercentEvm, m_sresEvm95th.Value, "F2");

                DisplayUtil.SetTextDisplayDoubleValue(this.m_constellationMetrics.ValueMagError, m_sresMagErr.Value, "F2");
                // These four phase-error calls and the frequency call below pass double.MinValue
                // as an extra argument that the EVM calls do not.
                DisplayUtil.SetTextDisplayDoubleValue(this.m_constellationMetrics.ValuePhaseErrRmsAvg, m_sresPhaseErrRms.Value, "F2", double.MinValue);
                DisplayUtil.SetTextDisplayDoubleValue(this.m_constellationMetrics.ValuePhaseErrRmsMax, m_sresPhaseErrRmsMax.Value, "F2", double.MinValue);
                DisplayUtil.SetTextDisplayDoubleValue(this.m_constellationMetrics.ValuePhaseErrPeakAvg, m_sresPhaseErrPeak.Value, "F2", double.MinValue);
                DisplayUtil.SetTextDisplayDoubleValue(this.m_constellationMetrics.ValuePhaseErrPeakMax, m_sresPhaseErrPeakMax.Value, "F2", double.MinValue);

                DisplayUtil.SetTextDisplayString(this.m_constellationMetrics.ValuePeakPhaseErrSymbolLocation, "at symbol " + m_sresPhaseErrPeakSym.Value.ToString("F2"));
                // Frequency error goes through the frequency formatter instead of the plain double
                // formatter.
                DisplayUtil.SetTextDisplayFreqValue(this.m_constellationMetrics.ValueFreqError, m_sresFreqErr.Value, "F2", double.MinValue);

                DisplayUtil.SetTextDisplayDoubleValue(m_constellationMetrics.ValueIqOriginOffset, m_sresIqOffset.Value, "F2");
                DisplayUtil.SetTextDisplayDoubleValue(this.m_constellationMetrics.ValueAmplitudeDroop, m_sresAmpDroop.Value, "F2");
                DisplayUtil.SetTextDisplayString(this.m_constellationMetrics.ValueModScheme, m_sresModScheme.Value);

                // The TSC result is truncated by the int cast, so 3.9 is shown as 3; the
                // modulation scheme goes to the formatter with it.
                DisplayUtil.SetTextDisplayTscValue(m_constellationMetrics.ValueTsc, (int)m_sresTsc.Value, m_sresModScheme.Value);
                // X is reset to the normal position on every update before any shift, so the shift
                // below does not build up: with "NB AQPSK" the field ends 15 left of
                // XLocationNormalResult, and with any other scheme it stays there.
                this.m_constellationMetrics.ValueTsc.X = m_constellationMetrics.XLocationNormalResult;

                if (m_sresModScheme.Value == "NB AQPSK") {
                    this.m_constellationMetrics.ValueTsc.X = this.m_constellationMetrics.ValueTsc.X - 15;
                }

                // These run after the plain fields are written, and Invalidate comes last so the
                // repaint sees every new value.
                UpdateTimeOffsetResults();
                UpdatePassFailFlags();
                ConstellationMetrics.Invalidate();
            });
        }

       
        /// <summary>
        /// Shared by the trace update and the unit-change handler, so both show the offsets in the
        /// same format.
        /// </summary>
        private void UpdateTimeOffsetResults()
        {
           // The enum value is cast to TimeOffsetUnitType; Time uses the time-valued results, and
           // every other unit uses the symbol-valued ones.
           if ((TimeOffsetUnitType)m_timeOffsetUnit.Value == TimeOffsetUnitType.Time)
            {
                // Time values are shown with three decimals through the time formatter.
                DisplayUtil.SetTextDisplayTimeValue(m_constellationMetrics.ValueT0Offset, m_sresT0Offset.Value, "F3");
                DisplayUtil.SetTextDisplayTimeValue(m_constellationMetrics.ValueAmPmOffset,
                    m_sresAMPMOffset.Value,
                    "F3");
            }
            else
            {
                // Symbol values are built as text with a suffix, so 0.5 becomes "0.500 symb"; the
                // raw value is also passed as the third argument.
                DisplayUtil.SetTextDisplayString(m_constellationMetrics.ValueT0Offset, m_sresT0OffsetSym.Value.ToString("F3") + " symb", m_sresT0OffsetSym.Value);
                DisplayUtil.SetTextDisplayString(m_constellationMetrics.ValueAmPmOffset, m_sresAMPMOffsetSym.Value.ToString("F3") + " symb", m_sresAMPMOffsetSym.Value);


            }                      
        }

        private void UpdatePassFailFlags()
        {
            // The flags are read only while limit testing is on.
            if (m_limitTest.Value)
            {
                // Entry 25 of the trace array holds the pass/fail flags.
                Keysight.Ccl.Api.UI.ListValue metricsPassFail = m_traceArray[25].Value;

                // Needs at least seven flags; when the list is null or shorter, the method returns
                // before any indicator is touched, so every indicator keeps its previous
                // visibility.
                if (metricsPassFail == null || metricsPassFail.Length < 7)
                {
                    return;
                }

                // The flags are copied into m_trace, passed by ref. Indices 0 to 6 map in order to
                // EVM RMS, EVM peak, EVM 95th, IQ offset, frequency error, phase error RMS and
                // phase error peak. Only a value of exactly 1.0 shows an indicator; 0.0 or 0.5
                // hides it.
                ArrayUtil.CopyToArray(metricsPassFail, ref m_trace);
                // EVM Rms 
                if (m_trace[0] == 1.0)
                    m_constellationMetrics.FailIndEvmRms.Visible = true;
                else
                    m_constellationMetrics.FailIndEvmRms.Visible = false;
                //EVM Peak
                if (m_trace[1] == 1.0)
                    m_constellationMetrics.FailIndEvmPeak.Visible = true;
                else
                    m_constellationMetrics.FailIndEvmPeak.Visible = false;
                // EVM 95th percentil
                if (m_trace[2] == 1.0)
                    m_constellationMetrics.FailIndEvm95Tile.Visible = true;
                else
                    m_constellationMetrics.FailIndEvm95Tile.Visible = false;
                //IQ Origin Offset
                if (m_trace[3] == 1.0)
                    m_constellationMetrics.FailIndIqOffset.Visible = true;
                else
                    m_constellationMetrics.FailIndIqOffset.Visible = false;

                //Freq Error
                if (m_trace[4] == 1.0)
                    m_constellationMetrics.FailIndFreqErr.Visible = true;
                else
                    m_constellationMetrics.FailIndFreqErr.Visible = false;

                //Phase Error Rms
                if (m_trace[5] == 1.0) 
                    m_constellationMetrics.FailIndPhaseErrRms.Visible = true;
                else
                    m_constellationMetrics.FailIndPhaseErrRms.Visible = false;
                //Phase Error Peak
                if (m_trace[6] == 1.0)
                    m_constellationMetrics.FailIndPhaseErrPeak.Visible = true;
                else
                    m_constellationMetrics.FailIndPhaseErrPeak.Visible = false;
            }
            else
            {
                // With limit testing off, all seven indicators are hidden whatever the trace array
                // holds.
                m_constellationMetrics.FailIndEvmRms.Visible = false;
                m_constellationMetrics.FailIndEvmPeak.Visible = false;
                m_constellationMetrics.FailIndEvm95Tile.Visible = false;
                m_constellationMetrics.FailIndIqOffset.Visible = false;
                m_constellationMetrics.FailIndFreqErr.Visible = false;
                m_constellationMetrics.FailIndPhaseErrRms.Visible = false;
                m_constellationMetrics.FailIndPhaseErrPeak.Visible = false;
            }

        }


        ///<summary>
        ///Handle the refresh event
        ///</summary>
        public void OnRefresh(object sender, System.EventArgs e)
        {
            // The cast throws InvalidCastException if the event args are not RefreshEventArgs.
            RefreshEventArgs eventArgs = (RefreshEventArgs)e;
            string refreshType = eventArgs.RefreshType;

            // Only "ScalarResults" causes a repaint; any other refresh type, such as
            // "TraceResults", is ignored here.
            switch (refreshType)
            {
                case "ScalarResults":
                    m_constellationMetrics.Invalidate();
                    break;
            }
        }
        #endregion Event Handlers

        #region Methods

        #region Time Offset Unit Handler
        /// <summary>
        /// Only the two offset fields are rewritten, on the control's thread, and the panel
        /// repainted; every other field keeps the value from the last trace update.
        /// </summary>
        private void OnTimeOffsetUnit_ValueChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                UpdateTimeOffsetResults();
                ConstellationMetrics.Invalidate();
            });
        } // OnTimeOffsetUnit_ValueChanged
        #endregion Time Offset Unit Handler

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_constellationMetrics = new Agilent.SA.Graph.ConstellationMetricsEdgeEvm();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(277, 540);
            // 
            // m_constellationMetrics
            // 
            this.m_constellationMetrics.BackColor = System.Drawing.Color.Black;
            this.m_constellationMetrics.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_constellationMetrics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_constellationMetrics.Location = new System.Drawing.Point(0, 0);
            this.m_constellationMetrics.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_constellationMetrics.MetricsBackColor = System.Drawing.Color.Black;
            this.m_constellationMetrics.MetricsRedColor = System.Drawing.Color.Red;
            this.m_constellationMetrics.MetricsTextColor = System.Drawing.Color.White;
            this.m_constellationMetrics.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_constellationMetrics.Name = "m_constellationMetrics";
            this.m_constellationMetrics.Size = new System.Drawing.Size(277, 540);
            this.m_constellationMetrics.TabIndex = 1;
            this.m_constellationMetrics.Theme = Agilent.SA.Types.Themes.Dark;
            // 
            // PolarMetrics
            // 
            this.Controls.Add(this.m_constellationMetrics);
            this.Name = "PolarMetrics";
            this.Size = new System.Drawing.Size(277, 540);
            this.Controls.SetChildIndex(this.m_constellationMetrics, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }
        #endregion
        #endregion Methods
    }
    #endregion PolarMetrics
}
