/*
 * Shows the WCDMA Rho result metrics as a table of average and peak-hold values with pass/fail
 * marks. ResultMetricsControl binds to a measurement's data dictionary once ParentMeas is set, and
 * from then on each OnResultsUpdated call formats four parallel 16-entry string arrays: average
 * values, peak-hold values and a fail column for each. The arrays are written row by row into the
 * ResultTable of the hosted RhoWcdmaResultMetricsAll, using the public static int fields of
 * RhoResultMetricsField as row indices. ResultMetricsView hosts one such control and, when given a
 * RhoWcdmaViewContainer, shares that control instance with it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.QpskEvm;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Vsa;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WcdmaRho
{
    /// <summary>
    /// An empty designer category keeps Visual Studio from opening this class in the forms
    /// designer; the layout is built in code by InitializeComponent.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class ResultMetricsControl : ResultControl
    {
        #region InnerClass
        private delegate void ResultMetricsUpdatedDel(string[] avg, string[] max);
        #endregion // InnerClass

        #region Constants
        /// <summary>
        /// Placeholder shown in any cell whose metric does not apply to the current radio device or
        /// PRACH preamble mode.
        /// </summary>
        private const string INVALID_TEXT = "---";
        private const string INVALID_C_INFO_BS = "C(-)";
        private const string INVALID_C_INFO_MS = "C(-):-";
        /// <summary>
        /// Suffix added to the gain imbalance and quadrature error cells when the EVM Min by IQ
        /// Imbalance parameter is on.
        /// </summary>
        private const string IQ_COMP = " (IQ Comp)";
        #endregion // Constants

        #region Private Varialbes
        private IContainer components;
        /// <summary>
        /// Created in InitializeComponent, so it exists before any data is bound; it owns the
        /// ResultTable that ResultMetricsUpdated writes into.
        /// </summary>
        private RhoWcdmaResultMetricsAll m_RhoWcdmaResultMetricsAll;
        private IDataDictionary m_Data;
        /// <summary>
        /// Source of m_Data; when this is null, every parameter field below stays unset, and
        /// OnResultsUpdated would fail on m_Data.
        /// </summary>
        private IEvmMeasurement m_ParentMeas;
        private IBooleanParameter m_EvmMinByIQImbalance;

        /// <summary>
        /// Parameters read for the Average column; their order in CreateAvgResultsSet fixes which
        /// table row each value lands in.
        /// </summary>
        private IDoubleParameter m_RhoAvg;
        private IDoubleParameter m_RmsEvmAvg;
        private IDoubleParameter m_PeakEvmAvg;
        private IRelativeAmplitudeParameter m_PeakCdeAvg;
        private IRelativeAmplitudeParameter m_PeakActiveCdeAvg;
        private IDoubleParameter m_MagErrorAvg;
        private IDoubleParameter m_PhaseErrorAvg;
        private IFrequencyParameter m_FreqErrorAvg;
        private IRelativeAmplitudeParameter m_IqOffsetAvg;
        private IRelativeAmplitudeParameter m_IQGainImbalanceAvg;
        private IDoubleParameter m_IQQuadErrorAvg;
        private IDoubleParameter m_TimeOffsetAvg;
        private IRelativeAmplitudeParameter m_CpichPowerAvg;
        private IAmplitudeParameter m_TotalPowerAvg;
        private IListParameter m_PassFailListAverage;
        private IRelativeAmplitudeParameter m_Avg64QamRCdeAvg;
        private IRelativeAmplitudeParameter m_PeakRCdeAvg;

        /// <summary>
        /// Parameters read for the Peak Hold column, including the code level, code index and I/Q
        /// part used to name the code where the peak CDE and peak R-CDE occurred.
        /// </summary>
        private IDoubleParameter m_RhoMax;
        private IDoubleParameter m_RmsEvmMax;
        private IDoubleParameter m_PeakEvmMax;
        private IRelativeAmplitudeParameter m_PeakCdeMax;
        private IIntParameter m_PeakCdeCodeLevel;
        private IIntParameter m_PeakCdeCodeIndex;
        private IStringParameter m_PeakCdeIqPart;
        private IRelativeAmplitudeParameter m_PeakActiveCdeMax;
        private IIntParameter m_PeakActiveCdeCodeLevel;
        private IIntParameter m_PeakActiveCdeCodeIndex;
        private IStringParameter m_PeakActiveCdeIqPart;
        private IDoubleParameter m_MagErrorMax;
        private IDoubleParameter m_PhaseErrorMax;
        private IFrequencyParameter m_FreqErrorMax;
        private IRelativeAmplitudeParameter m_IqOffsetMax;
        private IRelativeAmplitudeParameter m_IQGainImbalanceMax;
        private IDoubleParameter m_IQQuadErrorMax;
        private IDoubleParameter m_TimeOffsetMax;
        private IRelativeAmplitudeParameter m_CpichPowerMax;
        private IAmplitudeParameter m_TotalPowerMax;
        private IListParameter m_PassFailListPeak;
        private IRelativeAmplitudeParameter m_Avg64QamRCdeMax;
        private IRelativeAmplitudeParameter m_PeakRCdeMax;
        private IDoubleParameter m_PeakRCdeMaxSymbolRate;
        private IDoubleParameter m_PeakRCdeMaxCodeIndex;
        private IDoubleParameter m_PeakRCdeMaxIqPart;

        /// <summary>
        /// Watched for changes so that the dirty marker overlay can be shown or hidden without
        /// waiting for a full result update.
        /// </summary>
        private IBooleanParameter m_dirtyMarkerFlag;

        /// <summary>
        /// Sixteen blank marks, one for each table row, returned whenever a pass/fail list is
        /// missing or too short; the same array instance is handed out on every such call.
        /// </summary>
        private string[] InitializedFailIndicator = new string[] { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
        #endregion // Private Varialbes

        /// <summary>
        /// Default ResultMetricsControl
        /// </summary>
        public ResultMetricsControl()
        {
            // DefaultMetrics is assigned after this call because m_RhoWcdmaResultMetricsAll is
            // only created inside InitializeComponent; before it, the field would be null.
            InitializeComponent();

            this.DefaultMetrics = m_RhoWcdmaResultMetricsAll;
        }

        #region Private Methods
        private void SetDataObjects()
        {
            // Setting ParentMeas to null, as the view's designer code does, skips all binding and
            // leaves the earlier references as they were.
            if (m_ParentMeas != null)
            {
                m_Data = m_ParentMeas.DataDictionary;
                m_EvmMinByIQImbalance = m_Data.SafeGet<IBooleanParameter>("EVM Min by IQ Imbalance");

                m_RhoAvg = m_Data.SafeGet<IDoubleParameter>("Rho Result Avg");
                m_RmsEvmAvg = m_Data.SafeGet<IDoubleParameter>("RMS EVM Avg");
                m_PeakEvmAvg = m_Data.SafeGet<IDoubleParameter>("Peak EVM Avg");
                m_PeakCdeAvg = m_Data.SafeGet<IRelativeAmplitudeParameter>("Peak Cde Result Avg");
                m_PeakActiveCdeAvg = m_Data.SafeGet<IRelativeAmplitudeParameter>("Peak Active CDE Averaged");
                m_MagErrorAvg = m_Data.SafeGet<IDoubleParameter>("Mag Error Avg");
                m_PhaseErrorAvg = m_Data.SafeGet<IDoubleParameter>("Phase Error Avg");
                m_FreqErrorAvg = m_Data.SafeGet<IFrequencyParameter>("Frequency Error Avg");
                m_IqOffsetAvg = m_Data.SafeGet<IRelativeAmplitudeParameter>("I/Q Offset");
                m_IQGainImbalanceAvg = m_Data.SafeGet<IRelativeAmplitudeParameter>("IQ Gain Imbalance Avg");
                m_IQQuadErrorAvg = m_Data.SafeGet<IDoubleParameter>("IQ Quad Error Avg");
                m_TimeOffsetAvg = m_Data.SafeGet<IDoubleParameter>("Time Offset Result");
                m_CpichPowerAvg = m_Data.SafeGet<IRelativeAmplitudeParameter>("CPICH Power over a Slot");
                m_TotalPowerAvg = m_Data.SafeGet<IAmplitudeParameter>("Total Power over a Slot");
                m_PassFailListAverage = m_Data.SafeGet<IListParameter>("Pass/Fail List Average");
                // These entries are fetched through DDUtil.NullCheck and cast explicitly, so a
                // stored object of another type makes the cast throw InvalidCastException.
                m_Avg64QamRCdeAvg = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_Data, "Avg 64QAM RCDE Avg");
                m_PeakRCdeAvg = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_Data, "Peak RCDE Avg");

                m_RhoMax = m_Data.SafeGet<IDoubleParameter>("Rho Result Max");
                m_RmsEvmMax = m_Data.SafeGet<IDoubleParameter>("RMS EVM Max");
                m_PeakEvmMax = m_Data.SafeGet<IDoubleParameter>("Peak EVM PeakHold Max");
                m_PeakCdeMax = m_Data.SafeGet<IRelativeAmplitudeParameter>("Peak Cde Result Max");
                m_PeakCdeCodeLevel = m_Data.SafeGet<IIntParameter>("Peak CDE Code Level");
                m_PeakCdeCodeIndex = m_Data.SafeGet<IIntParameter>("Peak Cde Channel Number");
                m_PeakCdeIqPart = m_Data.SafeGet<IStringParameter>("Peak CDE Code I/Q Type");
                m_PeakActiveCdeMax = m_Data.SafeGet<IRelativeAmplitudeParameter>("Peak Active CDE Max");
                m_PeakActiveCdeCodeLevel = m_Data.SafeGet<IIntParameter>("Peak Active CDE Code Level");
                m_PeakActiveCdeCodeIndex = m_Data.SafeGet<IIntParameter>("Peak Active CDE Code Index");
                m_PeakActiveCdeIqPart = m_Data.SafeGet<IStringParameter>("Peak Active CDE I/Q Type");
                m_PassFailListPeak = m_Data.SafeGet<IListParameter>("Pass/Fail List Peak");
                m_MagErrorMax = m_Data.SafeGet<IDoubleParameter>("Mag Error Max");
                m_PhaseErrorMax = m_Data.SafeGet<IDoubleParameter>("Phase Error Max");
                m_FreqErrorMax = m_Data.SafeGet<IFrequencyParameter>("Frequency Error Max");
                m_IqOffsetMax = m_Data.SafeGet<IRelativeAmplitudeParameter>("I/Q Offset Max");
                m_IQGainImbalanceMax = m_Data.SafeGet<IRelativeAmplitudeParameter>("IQ Gain Imbalance Max");
                m_IQQuadErrorMax = m_Data.SafeGet<IDoubleParameter>("IQ Quad Error Max");
                m_TimeOffsetMax = m_Data.SafeGet<IDoubleParameter>("Time Offset Result Max");
                m_CpichPowerMax = m_Data.SafeGet<IRelativeAmplitudeParameter>("CPICH Power over a Slot Max");
                m_TotalPowerMax = m_Data.SafeGet<IAmplitudeParameter>("Total Power over a Slot Max");
                m_Avg64QamRCdeMax = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_Data, "Avg 64QAM RCDE Max");
                m_PeakRCdeMax = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_Data, "Peak RCDE Max");
                m_PeakRCdeMaxSymbolRate = (IDoubleParameter)DDUtil.NullCheck(m_Data, "Peak RCDE Max Symbol Rate");
                m_PeakRCdeMaxCodeIndex = (IDoubleParameter)DDUtil.NullCheck(m_Data, "Peak RCDE Max Code Index");
                m_PeakRCdeMaxIqPart = (IDoubleParameter)DDUtil.NullCheck(m_Data, "Peak RCDE Max IQ Part");

                m_dirtyMarkerFlag = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");
                // Registers the handler that toggles the dirty marker whenever this flag changes.
                EventConnectionManager.Add(m_dirtyMarkerFlag, this.OnDirtyMarkerFlag_ValueChanged);

                // The inner metrics control is initialised last, with the same dictionary the
                // fields above were read from.
                m_RhoWcdmaResultMetricsAll.Initialize(m_Data);
            }
        }
        #endregion //Private Methods

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only during an explicit dispose, not from the
            // finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_RhoWcdmaResultMetricsAll = new Agilent.SA.Measurements.WcdmaRho.RhoWcdmaResultMetricsAll();
            this.SuspendLayout();
            // 
            // m_RhoWcdmaResultMetricsAll
            // 
            this.m_RhoWcdmaResultMetricsAll.AnnotationOn = true;
            this.m_RhoWcdmaResultMetricsAll.BackColor = System.Drawing.Color.Black;
            this.m_RhoWcdmaResultMetricsAll.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_RhoWcdmaResultMetricsAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_RhoWcdmaResultMetricsAll.ForeColor = System.Drawing.Color.White;
            this.m_RhoWcdmaResultMetricsAll.Location = new System.Drawing.Point(0, 0);
            this.m_RhoWcdmaResultMetricsAll.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_RhoWcdmaResultMetricsAll.MetricsBackColor = System.Drawing.Color.Black;
            this.m_RhoWcdmaResultMetricsAll.MetricsRedColor = System.Drawing.Color.Red;
            this.m_RhoWcdmaResultMetricsAll.MetricsTextColor = System.Drawing.Color.White;
            this.m_RhoWcdmaResultMetricsAll.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_RhoWcdmaResultMetricsAll.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_RhoWcdmaResultMetricsAll.Name = "m_RhoWcdmaResultMetricsAll";
            this.m_RhoWcdmaResultMetricsAll.Size = new System.Drawing.Size(150, 150);
            this.m_RhoWcdmaResultMetricsAll.TabIndex = 1;
            this.m_RhoWcdmaResultMetricsAll.Theme = Agilent.SA.Types.Themes.Light;
            // 
            // ResultMetricsControl
            // 
            this.Controls.Add(this.m_RhoWcdmaResultMetricsAll);
            this.Name = "ResultMetricsControl";
            this.Controls.SetChildIndex(this.m_RhoWcdmaResultMetricsAll, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }
        #endregion 

        /// <summary>
        /// Parent Measurement Object.
        /// </summary>
        public IEvmMeasurement ParentMeas
        {
            // Setting this property rebinds every parameter field through SetDataObjects, so it
            // must happen before the first OnResultsUpdated.
            get { return m_ParentMeas; }
            set
            {
                m_ParentMeas = value;
                SetDataObjects();
            }
        }

        /// <summary>
        /// RhoWcdmaResultMetricsAll control
        /// </summary>
        internal RhoWcdmaResultMetricsAll RhoWcdmaResultMetricsAll
        {
            get { return m_RhoWcdmaResultMetricsAll; }
        }

        /// <summary>
        /// When measurement pane is tabbed in, results are shown.
        /// </summary>
        protected override void Activate()
        {
            // Activation and inactivation are simply forwarded to the hosted metrics control.
            m_RhoWcdmaResultMetricsAll.Activate();
        }

        /// <summary>
        /// When measurement pane is tabbed away, no results are shown.
        /// </summary>
        protected override void InActivate()
        {
            m_RhoWcdmaResultMetricsAll.InActivate();
        }

        /// <summary>
        /// Indicate the measresult has been updated.
        /// </summary>
        /// <param name="sender">Sender Object.</param>
        /// <param name="e">Empty EventArgs.</param>
        public void OnResultsUpdated(object sender, EventArgs e)
        {
            // Event-handler form of the parameterless overload, so it can be attached directly to
            // a results-updated event.
            OnResultsUpdated();
        }

        /// <summary>
        /// Indicate the measresult has been updated.
        /// </summary>
        public void OnResultsUpdated()
        {
            // All four arrays are built to the same 16-entry row layout, so index n in each refers
            // to the same table row: 0 rho, 1 RMS EVM, 2 peak EVM, 3 peak CDE, 4 peak active CDE,
            // 5 to 10 magnitude, phase, frequency, I/Q offset, gain imbalance, quadrature error,
            // 11 time offset, 12 CPICH power, 13 total power, 14 64QAM R-CDE, 15 peak R-CDE.
            string[] avgResults = CreateAvgResultsSet();
            string[] maxResults = CreateMaxResultsSet();
            string[] avgFailResults = CreateAverageFailureSet();
            string[] maxFailResults = CreatePeakHoldFailureSet();

            this.ResultMetricsUpdated(avgResults, avgFailResults, maxResults, maxFailResults);
        }

        private string[] CreateAvgResultsSet()
        {
            bool isBS = true;
            // When the Radio Device parameter is absent, isBS keeps its default of true and the
            // base station layout is used.
            IEnumParameter<RadioDevice> radioTypeParam = (IEnumParameter<RadioDevice>)m_Data["Radio Device"];
            if (radioTypeParam != null)
            {
                isBS = (radioTypeParam.Value == RadioDevice.BTS);
            }

            System.Collections.ArrayList resultStringArray = new System.Collections.ArrayList();
            resultStringArray.Add(m_RhoAvg.FormattedValue);
            resultStringArray.Add(m_RmsEvmAvg.FormattedValue);
            resultStringArray.Add(m_PeakEvmAvg.FormattedValue);

            // In PRACH preamble EVM mode the two CDE rows are filled with the placeholder rather
            // than values.
            if (!DisplayUtilities.IsPrachPreambleEVM(m_Data))
            {
                resultStringArray.Add(m_PeakCdeAvg.FormattedValue);
                resultStringArray.Add(m_PeakActiveCdeAvg.FormattedValue);
            }
            else
            {
                resultStringArray.Add(INVALID_TEXT);
                resultStringArray.Add(INVALID_TEXT);
            }

            resultStringArray.Add(m_MagErrorAvg.FormattedValue);
            resultStringArray.Add(m_PhaseErrorAvg.FormattedValue);
            resultStringArray.Add(m_FreqErrorAvg.FormattedValue);
            resultStringArray.Add(m_IqOffsetAvg.FormattedValue);

            // Both entries are added in either branch, so the row count stays the same whether or
            // not the I/Q compensation suffix is used.
            if (!m_EvmMinByIQImbalance.Value)
            {
                resultStringArray.Add(m_IQGainImbalanceAvg.FormattedValue);
                resultStringArray.Add(m_IQQuadErrorAvg.FormattedValue);
            }
            else
            {
                resultStringArray.Add(m_IQGainImbalanceAvg.FormattedValue + IQ_COMP);
                resultStringArray.Add(m_IQQuadErrorAvg.FormattedValue + IQ_COMP);
            }
            resultStringArray.Add(m_TimeOffsetAvg.FormattedValue);
            // The CPICH power row holds a value only for a base station; a mobile gets the
            // placeholder.
            if (isBS)
            {
                resultStringArray.Add(m_CpichPowerAvg.FormattedValue);
            }
            else
            {
                resultStringArray.Add(INVALID_TEXT);
            }
            resultStringArray.Add(m_TotalPowerAvg.FormattedValue);
            // Rows 14 and 15 split by device: a base station fills row 14 with the 64QAM R-CDE
            // only when HSPA+ is enabled and always leaves row 15 blank, while a mobile always
            // leaves row 14 blank and fills row 15 with peak R-CDE unless in PRACH preamble mode.
            if (isBS)
            {
                IBooleanParameter hspaPlusParam = m_Data.SafeGet<IBooleanParameter>("Hspa Plus Enable");
                if (hspaPlusParam.Value)
                {
                    resultStringArray.Add(m_Avg64QamRCdeAvg.FormattedValue);
                }
                else
                {
                    resultStringArray.Add(INVALID_TEXT);
                }
                resultStringArray.Add(INVALID_TEXT);
            }
            else
            {
                resultStringArray.Add(INVALID_TEXT);
                if (!DisplayUtilities.IsPrachPreambleEVM(m_Data))
                {
                    resultStringArray.Add(m_PeakRCdeAvg.FormattedValue);
                }
                else
                {
                    resultStringArray.Add(INVALID_TEXT);
                }
            }
            // The ArrayList is converted to a typed string array; with every branch adding the
            // same number of entries, the result always has 16 elements.
            return (string[])resultStringArray.ToArray(typeof(string));
        }

        private string[] CreateMaxResultsSet()
        {
            // Unlike the average set, the radio device value is read here without a null check.
            IEnumParameter<RadioDevice> radioTypeParam = (IEnumParameter<RadioDevice>)m_Data["Radio Device"];
            bool isBS = (radioTypeParam.Value == RadioDevice.BTS);
            System.Collections.ArrayList resultStringArray = new System.Collections.ArrayList();

            resultStringArray.Add(m_RhoMax.FormattedValue);
            resultStringArray.Add(m_RmsEvmMax.FormattedValue);
            resultStringArray.Add(m_PeakEvmMax.FormattedValue);

            
            // Base station peaks name only the code, such as "V  at C8(3)" for code level 8 and
            // index 3, where V is the formatted power; a mobile appends ":" and the I/Q type
            // string, giving "V  at C8(3):I".
            if (isBS)
            {
                String peakCdeMax = m_PeakCdeMax.FormattedValue + "  at C" + m_PeakCdeCodeLevel.FormattedValue + "(" + m_PeakCdeCodeIndex.FormattedValue + ")";
                resultStringArray.Add(peakCdeMax);

                String peakActiveCdeMax = m_PeakActiveCdeMax.FormattedValue + "  at C" + m_PeakActiveCdeCodeLevel.FormattedValue + "(" + m_PeakActiveCdeCodeIndex.FormattedValue + ")";
                resultStringArray.Add(peakActiveCdeMax);
            }
            else if (!DisplayUtilities.IsPrachPreambleEVM(m_Data))
            {
                String peakCdeMax = m_PeakCdeMax.FormattedValue + "  at C" + m_PeakCdeCodeLevel.FormattedValue + "(" + m_PeakCdeCodeIndex.FormattedValue + "):" + m_PeakCdeIqPart.Value;
                resultStringArray.Add(peakCdeMax);

                String peakActiveCdeMax = m_PeakActiveCdeMax.FormattedValue + "  at C" + m_PeakActiveCdeCodeLevel.FormattedValue + "(" + m_PeakActiveCdeCodeIndex.FormattedValue + "):" + m_PeakActiveCdeIqPart.Value;
                resultStringArray.Add(peakActiveCdeMax);
            }
            else
            {
                resultStringArray.Add(INVALID_TEXT);
                resultStringArray.Add(INVALID_TEXT);
            }

            resultStringArray.Add(m_MagErrorMax.FormattedValue);
            resultStringArray.Add(m_PhaseErrorMax.FormattedValue);
            resultStringArray.Add(m_FreqErrorMax.FormattedValue);
            resultStringArray.Add(m_IqOffsetMax.FormattedValue);

            if (!m_EvmMinByIQImbalance.Value)
            {
                resultStringArray.Add(m_IQGainImbalanceMax.FormattedValue);
                resultStringArray.Add(m_IQQuadErrorMax.FormattedValue);
            }
            else
            {
                resultStringArray.Add(m_IQGainImbalanceMax.FormattedValue + IQ_COMP);
                resultStringArray.Add(m_IQQuadErrorMax.FormattedValue + IQ_COMP);
            }
            resultStringArray.Add(m_TimeOffsetMax.FormattedValue);

            if (isBS)
            {
                resultStringArray.Add(m_CpichPowerMax.FormattedValue);
            }
            else
            {
				resultStringArray.Add(INVALID_TEXT);
            }
            resultStringArray.Add(m_TotalPowerMax.FormattedValue);

            if (isBS)
            {
                IBooleanParameter hspaPlusParam = m_Data.SafeGet<IBooleanParameter>("Hspa Plus Enable");
                if (hspaPlusParam.Value)
                {
                    resultStringArray.Add(m_Avg64QamRCdeMax.FormattedValue);
                }
                else
                {
                    resultStringArray.Add(INVALID_TEXT);
                }
                resultStringArray.Add(INVALID_TEXT);
            }
            else
            {
                resultStringArray.Add(INVALID_TEXT);
                if (!DisplayUtilities.IsPrachPreambleEVM(m_Data))
                {
                    // The code level is derived from the stored symbol rate, truncated to int,
                    // through the shared WCDMA helper.
                    int maxRcdeCodeLevel = Agilent.SA.Measurements.DemodMeasUtil.WcdmaCommonUtil.GetCodeLevel((int)m_PeakRCdeMaxSymbolRate.Value);
                    // An I/Q part value of exactly 1 is shown as I; any other value, including 0,
                    // is shown as Q.
                    String maxRcdeIqType = ((double)m_PeakRCdeMaxIqPart.Value) == 1 ? "I":"Q";

                    // Built in the same "value  at Clevel(index):part" form as the mobile peak CDE
                    // entries, with the level printed as a plain decimal integer.
                    String rcdeMax = m_PeakRCdeMax.FormattedValue +"  at C" + maxRcdeCodeLevel.ToString("D") + "("+ m_PeakRCdeMaxCodeIndex.FormattedValue + "):" + maxRcdeIqType;
                    resultStringArray.Add(rcdeMax);
                }
                else
                {
                    resultStringArray.Add(INVALID_TEXT);
                }
            }

            return (string[])resultStringArray.ToArray(typeof(string));
        }

        private string[] CreateAverageFailureSet()
        {
            // The Average and Peak Hold fail columns share one builder and differ only in which
            // pass/fail list they read.
            return CreatePeakAverageFailureSet(m_PassFailListAverage);
        }

        private string[] CreatePeakHoldFailureSet()
        {
            return CreatePeakAverageFailureSet(m_PassFailListPeak);
        }

        private string[] CreatePeakAverageFailureSet(IListParameter paramList)
        {
            // A missing list or one with fewer than six entries yields all-blank marks instead of
            // reading indices that may not exist.
            if ((paramList == null)
                || (paramList.Value.Length < 6))
            {
                return InitializedFailIndicator;
            }

            System.Collections.ArrayList resultStringArray = new System.Collections.ArrayList();
            double resultCount;
            //RhoActiveAvg
            resultCount = (double)paramList.Value[(int)PassFailList.RhoActiveAve];
            // Each list entry is treated as a failure count: exactly 0.0 leaves the cell blank,
            // and any other value, even a fraction, marks it with F.
            if(resultCount == 0.0)
                resultStringArray.Add("");
            else
                resultStringArray.Add("F");
            //EvmRmsAvg
            resultCount = (double)paramList.Value[(int)PassFailList.EvmRmsAvg];
            if (resultCount == 0.0)
                resultStringArray.Add("");
            else
                resultStringArray.Add("F");
            // EvmPeakAvg
            resultCount = (double)paramList.Value[(int)PassFailList.EvmPeakAvg];
            if (resultCount == 0.0)
                resultStringArray.Add("");
            else
                resultStringArray.Add("F");
            
            //PeakCdePowerAvg
            resultCount = (double)paramList.Value[(int)PassFailList.PeakCdePowerAvg];
            if (resultCount == 0.0)
                resultStringArray.Add("");
            else
                resultStringArray.Add("F");

            // Blank marks for the peak active CDE, magnitude error and phase error rows, which
            // have no pass/fail entry here.
            resultStringArray.Add("");
            resultStringArray.Add("");
            resultStringArray.Add("");

            // Blank marks for the four rows before time offset: frequency error, I/Q offset,
            // gain imbalance and quadrature error.
            resultStringArray.Add("");
            resultStringArray.Add("");
            resultStringArray.Add("");
            resultStringArray.Add("");

            //TimeOffsetAvg
				resultCount = (double)paramList.Value[(int)PassFailList.TimeOffsetAve];
            if (resultCount == 0.0)
                resultStringArray.Add("");
            else
                resultStringArray.Add("F");

            // Blank marks for the CPICH power, total power and 64QAM R-CDE rows between time
            // offset and the R-CDE entry.
            resultStringArray.Add("");
            resultStringArray.Add("");
            resultStringArray.Add("");

            //PeakRCdePowerAvg(MSO,PRACH only)
            resultCount = (double)paramList.Value[(int)PassFailList.PeakRCdePowerAvg];
            // The last mark lands in row 15, the peak R-CDE row, bringing the set to 16 entries so
            // it lines up with the value arrays.
            if (resultCount == 0.0)
                resultStringArray.Add("");
            else
                resultStringArray.Add("F");

            // Only rows 0, 1, 2, 3, 11 and 15 can carry an F; all other rows are always blank.
            return (string[])resultStringArray.ToArray(typeof(string));
        }

        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            // The change event may arrive off the UI thread, so the overlay update is posted
            // through SafeBeginInvoke instead of touching the control directly.
            this.SafeBeginInvoke(() =>
            {
                // Visibility follows the flag's current value at the time the delegate runs, not
                // at the time the event was raised.
                this.m_RhoWcdmaResultMetricsAll.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                this.m_RhoWcdmaResultMetricsAll.Invalidate(false);
            });
        }

        private void ResultMetricsUpdated(string[] avg, string[] avgFail, string[] max, string[] maxFail)
        {
            // Read once per update to decide whether row 14 is rewritten.
            IBooleanParameter hspaPlusParam = m_Data.SafeGet<IBooleanParameter>("Hspa Plus Enable");
            DataRowCollection rowCollection = m_RhoWcdmaResultMetricsAll.ResultTable.Rows;

            // The row indices come from the public static fields of RhoResultMetricsField, so
            // adding an int field there adds a row this loop writes; each value must be below 16
            // and within the table's row count.
            System.Reflection.FieldInfo[] fieldInfoArray = typeof(RhoResultMetricsField).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);

            foreach (System.Reflection.FieldInfo fieldinfo in fieldInfoArray)
            {
                if (fieldinfo.FieldType == typeof(int))
                {
                    // GetValue ignores its instance argument for static fields, so passing this
                    // has no effect on the value read.
                    int rowCount = (int)fieldinfo.GetValue(this);
                    
                    // With HSPA+ off, row 14 is skipped and keeps whatever text it held before,
                    // rather than receiving the placeholder from the arrays.
                    if (!hspaPlusParam.Value && rowCount == 14)
                    {
                        continue; //not update for R-CDP
                    }

                    // Each row receives the same index from all four arrays, which is why the
                    // builders must keep their entries in the same order.
                    rowCollection[rowCount]["Average"] = avg[rowCount];
                    rowCollection[rowCount]["Peak Hold"] = max[rowCount];
                    rowCollection[rowCount]["FailIndicator1"] = avgFail[rowCount];
                    rowCollection[rowCount]["FailIndicator2"] = maxFail[rowCount];


                }
            }
            // Refresh repaints synchronously, so the new cell text appears before this method
            // returns.
            this.Refresh();
        }
    }

    /// <summary>
    /// Hosts a single ResultMetricsControl as the view's only window.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class ResultMetricsView : ResultsView
    {
        private IContainer components;
        private RhoWcdmaViewContainer _viewContainer;
        private ResultMetricsControl _resultMetricsControl;

        public ResultMetricsView()
        {
            InitializeComponent();
            // The control read here comes from the designer code; no view container is set yet, so
            // the property returns the locally held instance.
            AddWindow(this.ResultMetricsControl);
            CurrentWindow = this.ResultMetricsControl;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the control already exists when the
        /// container is attached.
        /// </summary>
        public ResultMetricsView(IEvmMeasurement theMeas, RhoWcdmaViewContainer viewContainer) : this()
        {
            _viewContainer = viewContainer;
            // The container must receive the control before the property getter below is used,
            // because once _viewContainer is set the getter returns the container's control.
            _viewContainer.ResultMetricsControl = _resultMetricsControl;
            // Binding the measurement here triggers SetDataObjects on the shared control.
            ResultMetricsControl.ParentMeas = theMeas;
        }
        #region View Designer Code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the components container is released here; the hosted control is left to
                // the base class.
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ResultMetricsView));
            this.ResultMetricsControl = new Agilent.SA.Measurements.WcdmaRho.ResultMetricsControl();
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this.ResultMetricsControl, "RhoWcdmaResultMetricsAllResultControl");
            this.ResultMetricsControl.Caption = "";
            this.ResultMetricsControl.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.ResultMetricsControl, true);
            this.ResultMetricsControl.Location = new System.Drawing.Point(1, 21);
            this.ResultMetricsControl.Name = "m_ResultMetricsControl";
            this.ResultMetricsControl.ParentMeas = null;
            this.ResultMetricsControl.ResultName = "RhoWcdmaResultMetricsAllResultControl";
            this.ResultMetricsControl.Size = new System.Drawing.Size(148, 128);
            this.ResultMetricsControl.TabIndex = 0;
            // 
            // ResultMetricsView
            // 
            this.Name = "ResultMetricsView";
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();

        }

        #endregion

        #endregion // View Designer Code

        /// <summary>
        /// Stored in the view container once one is set, so the view and the container
        /// share one control instance.
        /// </summary>
        public ResultMetricsControl ResultMetricsControl
        {
            // Once a container is attached it holds the single source of truth, so the view and
            // the container always hand out the same control.
            get { return _viewContainer != null ? _viewContainer.ResultMetricsControl : _resultMetricsControl; }
            set
            {
                _resultMetricsControl = value;
                // The setter stores the value locally as well, so it is still available if no
                // container is attached.
                if (_viewContainer != null) _viewContainer.ResultMetricsControl = value;
            }
        }
    }
}
