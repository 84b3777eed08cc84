/*
 * A results view that takes the measurement's scalar results and trace arrays and shows them in
 * one MetricsAndDemodBitsEdgeEvoEvm graph control. InitializeParameters must run first: it stores
 * the data dictionary and binds every parameter and result field, which stay null until then. Each
 * trace-data update runs one delegate through ControlsHelper.SafeBeginInvoke. That delegate writes
 * the formatted metric values, time offsets and pass/fail indicators, rebuilds the
 * demodulated-bits table, and repaints once. Theme changes and activation recolor the bit text
 * boxes from the graph control's own colors. One scratch array is shared by the pass/fail and
 * bit-table steps, so the order of those steps matters.
 */
namespace Agilent.SA.Measurements.EdgeEvm
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using Agilent.SA.Application.Controls;
    using Keysight.SA.Data;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Utils;
    using Agilent.SA.Graph;
    using Agilent.SA.Types;

    /// <summary>
    /// Hosts the metrics-and-bits display inside a ResultControl. It registers that display as the
    /// control's DefaultMetrics and pushes result values into its named text fields and fail
    /// indicators.
    /// </summary>
    [DesignerCategory("")]
    public class DemodBitsTableAndMetrics : ResultControl
    {
        /// <summary>
        /// Created in InitializeComponent. It owns every value label, fail indicator and bit text
        /// box this class writes to, so every update path depends on it being non-null.
        /// </summary>
        private MetricsAndDemodBitsEdgeEvoEvm m_metricsAndDemodBits;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Source of all bound parameters; assigned only by InitializeParameters.
        /// </summary>
        private IDataDictionary m_data;
        private IEnumParameter m_timeOffsetUnit;
        private IBooleanParameter m_limitTest;
        private IEnumParameter m_burstType;
        private IEnumParameter m_modScheme;
        private IEnumParameter m_modSchemeHsr;
        /// <summary>
        /// List of result trace arrays, read by fixed position: entry 7 holds the demodulated bits,
        /// entries 16 and 17 the two-array bit variant, and entry 25 the limit-test flags.
        /// </summary>
        private SAListParameterArray<double> m_traceArray;
        private IDoubleParameter m_sresEvm95th;
        private IDoubleParameter m_sresEvmRms;
        private IDoubleParameter m_sresEvmRmsMax;
        private IDoubleParameter m_sresEvmPeak;
        private IDoubleParameter m_sresEvmPeakMax;
        private IDoubleParameter m_sresEvmPeakSym;
        private IDoubleParameter m_sresMagErr;
        private IDoubleParameter m_sresMagErrMax;
        private IDoubleParameter m_sresPhaseErrRms;
        private IDoubleParameter m_sresPhaseErrRmsMax;
        private IDoubleParameter m_sresFreqErr;
        private IDoubleParameter m_sresFreqErrMax;
        private IDoubleParameter m_sresIqOffset;
        private IDoubleParameter m_sresAmpDroop;
        private IDoubleParameter m_sresT0Offset;
        private IDoubleParameter m_sresTsc;
        private IDoubleParameter m_sresAMPMOffset;
        private IDoubleParameter m_sresT0OffsetSym;
        private IDoubleParameter m_sresAMPMOffsetSym;
        private IDoubleParameter m_sresMidambleOffset;
        private IDoubleParameter m_sresMidambleLength;
        private IStringParameter m_sresModScheme;
        private IDoubleParameter m_sresIqOffsetMax;
        private IDoubleParameter m_sresPhaseErrPeak;
        private IDoubleParameter m_sresPhaseErrPeakMax;
        private IDoubleParameter m_sresPhaseErrPeakSym;
        /// <summary>
        /// Scratch buffer reused by UpdatePassFailFlags for test flags and by UpdateDemodBits for
        /// the bits. Its contents are only meaningful right after the copy that fills it.
        /// </summary>
        private double[] m_trace;
        /// <summary>
        /// Copies of entries 16 and 17, used only when the mod scheme string is "NB AQPSK".
        /// </summary>
        private double[] m_traceOsc0;
        private double[] m_traceOsc1;
           

        #region Constructor
        /// <summary>
        /// InitializeComponent must run before DefaultMetrics is set, because it is what creates
        /// m_metricsAndDemodBits; reversing the two would register null.
        /// </summary>
        public DemodBitsTableAndMetrics()
        {
            InitializeComponent();
            DefaultMetrics = m_metricsAndDemodBits;
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Disposes designer components only when disposing is true, which is the path taken from
        /// an explicit Dispose rather than a finalizer. It then always lets the base class release
        /// its own resources.
        /// </summary>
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
        #endregion

        #region Properties

        /// <summary>
        /// Exposes the inner graph control so callers can reach its labels and colors directly.
        /// </summary>
        public MetricsAndDemodBitsEdgeEvoEvm MetricsAndDemodBits
        {
            get { return m_metricsAndDemodBits; }
        }

        #endregion

        #region Initialization Methods

        /// <summary>
        /// The call order matters: parameters and results are bound before ConnectEventsToMgr reads
        /// the Themes parameter from the same dictionary. Calling this again rebinds every field to
        /// the new dictionary.
        /// </summary>
        public void InitializeParameters(IDataDictionary data)
        {
            m_data = data;
            InitializeParameterObjects();
            InitializeResultObjects();
            ConnectEventsToMgr();
        }

        private void InitializeParameterObjects()
        {
            // Each SafeBind call binds by the exact string key and casts to the requested
            // interface.
            m_timeOffsetUnit = (IEnumParameter)m_data.SafeBind(@"TimeOffsetUnit", typeof(IEnumParameter));
            m_limitTest = (IBooleanParameter)m_data.SafeBind(@"LimistTest", typeof(IBooleanParameter));
            m_burstType = (IEnumParameter)m_data.SafeBind(@"BurstType", typeof(IEnumParameter));
            m_modScheme = (IEnumParameter)m_data.SafeBind(@"ModScheme", typeof(IEnumParameter));
            m_modSchemeHsr = (IEnumParameter)m_data.SafeBind(@"ModSchemeHsr", typeof(IEnumParameter));
        }

        private void InitializeResultObjects()
        {
            // Fetched as a typed list rather than bound, so it is accessed by index in the update
            // methods.
            m_traceArray = m_data.SafeGet<SAListParameterArray<double>>(@"TraceArray");
            m_sresEvm95th = (IDoubleParameter)m_data.SafeBind(@"SresEvm95th", typeof(IDoubleParameter));
            m_sresEvmRms = (IDoubleParameter)m_data.SafeBind(@"SresEvmRms", typeof(IDoubleParameter));
            m_sresEvmRmsMax = (IDoubleParameter)m_data.SafeBind(@"SresEvmRmsMax", typeof(IDoubleParameter));
            m_sresEvmPeak = (IDoubleParameter)m_data.SafeBind(@"SresEvmPeak", typeof(IDoubleParameter));
            m_sresEvmPeakMax = (IDoubleParameter)m_data.SafeBind(@"SresEvmPeakMax", typeof(IDoubleParameter));
            m_sresEvmPeakSym = (IDoubleParameter)m_data.SafeBind(@"SresEvmPeakSym", typeof(IDoubleParameter));
            m_sresMagErr = (IDoubleParameter)m_data.SafeBind(@"SresMagErr", typeof(IDoubleParameter));
            m_sresMagErrMax = (IDoubleParameter)m_data.SafeBind(@"SresMagErrMax", typeof(IDoubleParameter));
            m_sresPhaseErrRms = (IDoubleParameter)m_data.SafeBind(@"SresPhaseErrRms", typeof(IDoubleParameter));
            m_sresPhaseErrRmsMax = (IDoubleParameter)m_data.SafeBind(@"SresPhaseErrRmsMax", typeof(IDoubleParameter));
            m_sresPhaseErrPeak = (IDoubleParameter)m_data.SafeBind(@"SresPhaseErrPeak", typeof(IDoubleParameter));
            m_sresPhaseErrPeakMax = (IDoubleParameter)m_data.SafeBind(@"SresPhaseErrPeakMax", typeof(IDoubleParameter));
            m_sresPhaseErrPeakSym = (IDoubleParameter)m_data.SafeBind(@"SresPhaseErrPeakSym", typeof(IDoubleParameter));
            m_sresFreqErr = (IDoubleParameter)m_data.SafeBind(@"SresFreqErr", typeof(IDoubleParameter));
            m_sresFreqErrMax = (IDoubleParameter)m_data.SafeBind(@"SresFreqErrMax", typeof(IDoubleParameter));
            m_sresIqOffset = (IDoubleParameter)m_data.SafeBind(@"SresIqOffset", typeof(IDoubleParameter));
            m_sresIqOffsetMax = (IDoubleParameter)m_data.SafeBind(@"SresIqOffsetMax", typeof(IDoubleParameter));
            m_sresAmpDroop = (IDoubleParameter)m_data.SafeBind(@"SresAmpDroop", typeof(IDoubleParameter));
            m_sresT0Offset = (IDoubleParameter)m_data.SafeBind(@"SresT0Offset", typeof(IDoubleParameter));
            m_sresTsc = (IDoubleParameter)m_data.SafeBind(@"SresTsc", typeof(IDoubleParameter));
            m_sresAMPMOffset = (IDoubleParameter)m_data.SafeBind(@"SresAMPMOffset", typeof(IDoubleParameter));
            m_sresT0OffsetSym = (IDoubleParameter)m_data.SafeBind(@"SresT0OffsetSym", typeof(IDoubleParameter));
            m_sresAMPMOffsetSym = (IDoubleParameter)m_data.SafeBind(@"SresAMPMOffsetSym", typeof(IDoubleParameter));
            m_sresMidambleOffset = (IDoubleParameter)m_data.SafeBind(@"SresMidambleOffset", typeof(IDoubleParameter));
            m_sresMidambleLength = (IDoubleParameter)m_data.SafeBind(@"SresMidambleLength", typeof(IDoubleParameter));
            m_sresModScheme = (IStringParameter)m_data.SafeBind(@"SresModScheme", typeof(IStringParameter));
            m_traceArray = m_data.SafeGet<SAListParameterArray<double>>(@"TraceArray");
        }

        /// <summary>
        /// Only the Themes parameter is wired here; OnTraceDataUpdate, OnRefresh and
        /// OnTimeOffsetUnit_ValueChanged are not registered in this method.
        /// </summary>
        private void ConnectEventsToMgr()
        {
            var themes = m_data.SafeGet<IEnumParameter>(@"Themes");
            EventConnectionManager.Add(themes, new EventHandler(OnThemes_ValueChanged));
        }

        /// <summary>
        /// Maps EXPONENTIAL to "Exp"; every other enum value, present or future, yields "Repeat".
        /// </summary>
        private string GetAverageModeString(ExpRepeatParameter.ExpRepeat averageMode)
        {
            if (averageMode == ExpRepeatParameter.ExpRepeat.EXPONENTIAL)
            {
                return "Exp";
            }
            return "Repeat";
        }

        private void SetUnit()
        {

        }
        #endregion

        #region Update Methods

        private delegate void TraceUpdateDel(object sender, EventArgs e);

        /// <summary>
        /// Entry point for new results. A control with no parent returns at once, so nothing is
        /// read from the bound parameters.
        /// </summary>
        public void OnTraceDataUpdate(object sender, EventArgs e)
        {
            if (this.Parent == null)
                return;

            // UpdateMetrics must precede UpdateDemodBits. UpdateMetrics ends in
            // UpdatePassFailFlags, which overwrites m_trace with test flags, and UpdateDemodBits
            // then refills m_trace with bits before decoding. Invalidate(false) repaints the graph
            // control without invalidating its children.
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                UpdateMetrics();
                UpdateDemodBits();
                m_metricsAndDemodBits.Invalidate(false);
            });
        }

        /// <summary>
        /// Reads the current Value of each bound result and writes it, mostly with two decimals,
        /// into the matching label. Time offsets and fail indicators are delegated to the two calls
        /// at the end.
        /// </summary>
        private void UpdateMetrics()
        {
            DisplayUtil.SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValueEvmRmsAvg, m_sresEvmRms.Value, "F2");
            DisplayUtil.SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValueEvmRmsMax, m_sresEvmRmsMax.Value, "F2");
            DisplayUtil.SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValueEvmPeakAvg, m_sresEvmPeak.Value, "F2");
            DisplayUtil.SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValueEvmPeakMax, m_sresEvmPeakMax.Value, "F2");
            // The symbol index is truncated to int before formatting: a value of 41.8 becomes 41,
            // and "F2" then renders it as "at symbol 41.00".
            DisplayUtil.SetTextDisplayString(m_metricsAndDemodBits.ValuePeakEvmSymbolLocation, @"at symbol " + ((int)m_sresEvmPeakSym.Value).ToString("F2"));
            DisplayUtil.SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValuePhaseErrorAvg, m_sresPhaseErrRms.Value, "F2");
            DisplayUtil.SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValuePhaseErrorMax, m_sresPhaseErrRmsMax.Value, "F2");
            DisplayUtil.SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValuePhaseErrorPeakAvg, m_sresPhaseErrPeak.Value, "F2");
            DisplayUtil.SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValuePhaseErrorPeakMax, m_sresPhaseErrPeakMax.Value, "F2");
            DisplayUtil.SetTextDisplayString(m_metricsAndDemodBits.ValuePeakPhaseErrorSymbolLocation, @"at symbol " + ((int)m_sresPhaseErrPeakSym.Value).ToString("F2"));
            DisplayUtil.SetTextDisplayDoubleValue(m_metricsAndDemodBits.Value95PercentEvm, m_sresEvm95th.Value, "F2");
            DisplayUtil.SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValueMagErrorAvg, m_sresMagErr.Value, "F2");
            // Frequency values go through the frequency-specific formatter with double.MinValue as
            // its last argument, unlike the plain double labels.
            DisplayUtil.SetTextDisplayFreqValue(m_metricsAndDemodBits.ValueFreqErrorAvg, m_sresFreqErr.Value, "F2", double.MinValue);
            DisplayUtil.SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValueMagErrorMax, m_sresMagErrMax.Value, "F2");
            DisplayUtil.SetTextDisplayFreqValue(m_metricsAndDemodBits.ValueFreqErrorMax, m_sresFreqErrMax.Value, "F2", double.MinValue);
            DisplayUtil.SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValueAmplitudeDroop, m_sresAmpDroop.Value, "F2");
            DisplayUtil.SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValueIqOriginOffsetAvg, m_sresIqOffset.Value, "F2");
            DisplayUtil.SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValueIqOriginOffsetMax, m_sresIqOffsetMax.Value, "F2");
            // The TSC result is truncated to int and passed with the mod scheme string, so the
            // formatter can take the scheme into account.
            DisplayUtil.SetTextDisplayTscValue(m_metricsAndDemodBits.ValueTsc, (int)m_sresTsc.Value, m_sresModScheme.Value);
            DisplayUtil.SetTextDisplayString(m_metricsAndDemodBits.ValueModScheme, m_sresModScheme.Value);
            UpdateTimeOffsetResults();
            UpdatePassFailFlags();
        }

        /// <summary>
        /// Builds the bit table from entry 7 of the trace array, using the midamble offset and
        /// length results. The offset and length are truncated toward zero by the int casts, so
        /// 12.7 becomes 12.
        /// </summary>
        private void UpdateDemodBits()
        {
            double demodOffset = m_sresMidambleOffset.Value;
            double demodLength = m_sresMidambleLength.Value;
            var bits = m_traceArray[7].Value;
            // A null or empty entry 7 leaves the previous table on screen. This check runs before
            // the scheme test, so even the two-array branch needs entry 7 to be non-empty.
            if (bits == null || bits.Length == 0)
            {
                return;
            }
            // Overwrites the scratch buffer that UpdatePassFailFlags just used for test flags.
            ArrayUtil.CopyToArray(bits, ref m_trace);
            int numberOfBits = 0;
            int moduColor = 0;

            // The scheme match is an exact, case-sensitive string comparison. The seven listed
            // names use color mode 1 and the full length of entry 7 as the bit count.
            if (m_sresModScheme.Value == "NB 8PSK" || m_sresModScheme.Value == "HB QPSK" || m_sresModScheme.Value == "NB 16QAM" || m_sresModScheme.Value == "HB 16QAM" || m_sresModScheme.Value == "NB GMSK" || m_sresModScheme.Value == "SYNC GMSK" || m_sresModScheme.Value == "RACH GMSK")
            {
                moduColor = 1;
                numberOfBits = bits.Length;
                DemodBitsDecoderEdgeEvm.CreateDemodStringsTable(numberOfBits, m_trace, m_metricsAndDemodBits, (int)demodOffset, (int)demodLength, moduColor);
            }
            else if (m_sresModScheme.Value == "NB AQPSK")
            {
                // This branch decodes two arrays side by side, taking the bit count from the first
                // array only; the color mode is set here but is not passed to the two-array call.
                var bits0 = m_traceArray[16].Value;
                var bits1 = m_traceArray[17].Value;
                ArrayUtil.CopyToArray(bits0, ref m_traceOsc0);
                ArrayUtil.CopyToArray(bits1, ref m_traceOsc1);
                moduColor = 1;
                numberOfBits = m_traceOsc0.Length;
                DemodBitsDecoderEdgeEvm.CreateDemodStringsTableTwoOscs(numberOfBits, m_traceOsc0, m_traceOsc1, m_metricsAndDemodBits, (int)demodOffset, (int)demodLength);
            }
            else
            {
                // Any scheme string not matched above, including null, falls here and uses color
                // mode 2 with the same single-array decoder.
                moduColor = 2;
                numberOfBits = bits.Length;
                DemodBitsDecoderEdgeEvm.CreateDemodStringsTable(numberOfBits, m_trace, m_metricsAndDemodBits, (int)demodOffset, (int)demodLength, moduColor);
            }
        }

        /// <summary>
        /// Fills the four time-offset labels. Times go through the time formatter with three
        /// decimals, and symbol offsets are shown with four decimals and a " symb" suffix, so 1.5
        /// displays as "1.5000 symb".
        /// </summary>
        private void UpdateTimeOffsetResults()
        {
            DisplayUtil.SetTextDisplayTimeValue(m_metricsAndDemodBits.ValueT0OffsetSec, m_sresT0Offset.Value, @"F3");
            DisplayUtil.SetTextDisplayTimeValue(m_metricsAndDemodBits.ValueAmPmOffsetSec, m_sresAMPMOffset.Value, @"F3");
            // The raw value is passed alongside the text, giving the display helper the number as
            // well as its string form.
            DisplayUtil.SetTextDisplayString(m_metricsAndDemodBits.ValueT0OffsetSymb, m_sresT0OffsetSym.Value.ToString("F4") + " symb", m_sresT0OffsetSym.Value);
            DisplayUtil.SetTextDisplayString(m_metricsAndDemodBits.ValueAmPmOffsetSymb, m_sresAMPMOffsetSym.Value.ToString("F4") + " symb", m_sresAMPMOffsetSym.Value);
        }

        /// <summary>
        /// Shows or hides the seven fail indicators from entry 25 of the trace array when the
        /// limit-test parameter is on.
        /// </summary>
        private void UpdatePassFailFlags()
        {
            // Compares with true explicitly.
            if (m_limitTest.Value == true)
            {
                var testArr = m_traceArray[25].Value;
                // Fewer than seven flags, or none, returns early and leaves every indicator in its
                // previous state.
                if (testArr == null || testArr.Length < 7)
                {
                    return;
                }
                // Reuses m_trace as scratch; UpdateDemodBits refills it afterwards.
                ArrayUtil.CopyToArray(testArr, ref m_trace);

                // Only a flag exactly equal to 1 shows its indicator; 0, 2 or any other value
                // hides it. For example, flags {1,0,0,0,0,0,1} show only the EVM RMS and phase
                // error peak indicators. Flags map in order: EVM RMS, EVM peak, EVM 95th, IQ
                // offset, frequency error, phase error RMS, phase error peak.
                if (m_trace[0] == 1)
                {
                    m_metricsAndDemodBits.FailIndEvmRms.Visible = true;
                }
                else
                {
                    m_metricsAndDemodBits.FailIndEvmRms.Visible = false;
                }

                if (m_trace[1] == 1)
                {
                    m_metricsAndDemodBits.FailIndEvmPeak.Visible = true;
                }
                else
                {
                    m_metricsAndDemodBits.FailIndEvmPeak.Visible = false;
                }

                if (m_trace[2] == 1)
                {
                    m_metricsAndDemodBits.FailIndEvm95Tile.Visible = true;
                }
                else
                {
                    m_metricsAndDemodBits.FailIndEvm95Tile.Visible = false;
                }

                if (m_trace[3] == 1)
                {
                    m_metricsAndDemodBits.FailIndIqOffset.Visible = true;
                }
                else
                {
                    m_metricsAndDemodBits.FailIndIqOffset.Visible = false;
                }

                if (m_trace[4] == 1)
                {
                    m_metricsAndDemodBits.FailIndFreqErr.Visible = true;
                }
                else
                {
                    m_metricsAndDemodBits.FailIndFreqErr.Visible = false;
                }

                if (m_trace[5] == 1)
                {
                    m_metricsAndDemodBits.FailIndPhaseErrRms.Visible = true;
                }
                else
                {
                    m_metricsAndDemodBits.FailIndPhaseErrRms.Visible = false;
                }

                if (m_trace[6] == 1)
                {
                    m_metricsAndDemodBits.FailIndPhaseErrPeak.Visible = true;
                }
                else
                {
                    m_metricsAndDemodBits.FailIndPhaseErrPeak.Visible = false;
                }
            }
            else
            {
                // With limit testing off, all seven indicators are hidden whatever the flag array
                // holds.
                m_metricsAndDemodBits.FailIndEvmRms.Visible = false;
                m_metricsAndDemodBits.FailIndEvmPeak.Visible = false;
                m_metricsAndDemodBits.FailIndEvm95Tile.Visible = false;
                m_metricsAndDemodBits.FailIndIqOffset.Visible = false;
                m_metricsAndDemodBits.FailIndFreqErr.Visible = false; 
                m_metricsAndDemodBits.FailIndPhaseErrRms.Visible = false;
                m_metricsAndDemodBits.FailIndPhaseErrPeak.Visible = false;
            }
        }

        /// <summary>
        /// Only the "ScalarResults" refresh type triggers a repaint; every other type is ignored.
        /// No values are re-read here, so the display shows whatever the last trace update wrote.
        /// </summary>
        public void OnRefresh(object sender, EventArgs e)
        {
            // The explicit cast means e must be a RefreshEventArgs; any other EventArgs type
            // throws InvalidCastException.
            var args = (RefreshEventArgs)e;
            string refreshType = args.RefreshType;
            switch (refreshType)
            {
                case @"ScalarResults":
                    m_metricsAndDemodBits.Invalidate(false);
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region Activate Methods
        /// <summary>
        /// Reapplies the theme colors each time the control is activated. The handler ignores both
        /// arguments, so passing null for e is harmless.
        /// </summary>
        protected override void Activate()
        {
            OnThemes_ValueChanged(this, null);
        }
        #endregion

        #region Parameter Methods

        /// <summary>
        /// Refreshes only the time-offset labels and repaints, leaving metrics, bits and fail
        /// indicators untouched.
        /// </summary>
        private void OnTimeOffsetUnit_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                UpdateTimeOffsetResults();
                m_metricsAndDemodBits.Invalidate(false);
            });
        }

        /// <summary>
        /// The new Themes value itself is not read. Each bit text box takes its text and back
        /// colors from the graph control's MetricsTextColor and MetricsBackColor, which
        /// InitializeComponent sets to white on black.
        /// </summary>
        private void OnThemes_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                // The loop covers every box in the array, so a zero-length array makes it a no-op.
                for (int i = 0; i < m_metricsAndDemodBits.DemodBitsRichTextBox.Length; i++)
                {
                    m_metricsAndDemodBits.DemodBitsRichTextBox[i].ForeColor = m_metricsAndDemodBits.MetricsTextColor;
                    m_metricsAndDemodBits.DemodBitsRichTextBox[i].BackColor = m_metricsAndDemodBits.MetricsBackColor;
                }
            });
        }
        #endregion
		#region ResourceUtilizer Interface
        /// <summary>
        /// Nothing is acquired ahead of use; buffers are obtained during updates.
        /// </summary>
        public void PrepareResources()
        {
        }


        /// <summary>
        /// Only the main scratch buffer is dropped. The two-array copies keep their contents, and
        /// the next update passes the null reference to ArrayUtil.CopyToArray to refill.
        /// </summary>
        public void ReleaseResources()
        {
            m_trace = null;
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_metricsAndDemodBits = new Agilent.SA.Graph.MetricsAndDemodBitsEdgeEvoEvm();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(784, 608);
            // 
            // m_metricsAndDemodBits
            // 
            this.m_metricsAndDemodBits.BackColor = System.Drawing.Color.Black;
            this.m_metricsAndDemodBits.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_metricsAndDemodBits.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_metricsAndDemodBits.Location = new System.Drawing.Point(0, 0);
            this.m_metricsAndDemodBits.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_metricsAndDemodBits.MetricsBackColor = System.Drawing.Color.Black;
            this.m_metricsAndDemodBits.MetricsRedColor = System.Drawing.Color.Red;
            this.m_metricsAndDemodBits.MetricsTextColor = System.Drawing.Color.White;
            this.m_metricsAndDemodBits.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_metricsAndDemodBits.Name = "m_metricsAndDemodBits";
            this.m_metricsAndDemodBits.Size = new System.Drawing.Size(784, 608);
            this.m_metricsAndDemodBits.TabIndex = 1;
            this.m_metricsAndDemodBits.Theme = Agilent.SA.Types.Themes.Orange;
            // 
            // DemodBitsTableAndMetrics
            // 
            this.Controls.Add(this.m_metricsAndDemodBits);
            this.Name = "DemodBitsTableAndMetrics";
            this.Size = new System.Drawing.Size(784, 608);
            this.Controls.SetChildIndex(this.m_metricsAndDemodBits, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
