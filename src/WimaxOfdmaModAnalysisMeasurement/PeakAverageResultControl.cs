/*
 * Shows a panel of modulation-analysis results by filling the labels of one PeakAverageMetrics
 * child with text read by name from the parent measurement's data dictionary. The ParentMeas
 * setter is the only place that sets that dictionary, so it must receive a non-null measurement
 * before DrawResults, ControlActivate or ControlInActivate run, because each reads it through
 * m_Data with no check of its own. The constructor builds the panel and blanks its labels. Each
 * DrawResults call first restores text colours, then writes every value and pass/fail verdict, and
 * sets which rows are visible from Utilities.IsBase and the averaging state. ControlActivate and
 * ControlInActivate attach and detach two change handlers that toggle the dirty marker and the
 * standard-deviation labels, and those handlers set some of the same visibility flags that
 * DrawResults sets.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;

using Agilent.SA.Graph;
using Agilent.SA.Types;

using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    /// <summary>
    /// Hosts one PeakAverageMetrics panel docked to fill the control, with the ResultControl base
    /// supplying the _border control that InitializeComponent keeps in front of it. The empty
    /// DesignerCategory attribute is design-time metadata and changes nothing at run time.
    /// </summary>
    [DesignerCategory("")]
    public class PeakAverageResultControl : ResultControl
    {
        /// <summary>
        /// The panel that holds every label this class writes. It stays null until
        /// InitializeComponent creates it, so no member may touch it earlier. It is also exposed
        /// through the PeakAverageMetrics property and handed to the base as DefaultMetrics.
        /// </summary>
        private PeakAverageMetrics m_PeakAverageMetrics = null;

        /// <summary>
        /// Container released by Dispose only when disposing is true, after a null check.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Theme passed to each PassFailIndicator.Update call in DrawResults, so every verdict
        /// label is styled from this one value.
        /// </summary>
        private Themes m_DisplayTheme;
        /// <summary>
        /// Measurement set through ParentMeas; assigning a non-null one also replaces m_Data.
        /// </summary>
        private IMeasurement m_ParentMeas = null;
        /// <summary>
        /// Stored and returned unchanged by the ParentDisplay property.
        /// </summary>
        private IMeasurementViewContainer m_ParentDisplay = null;

        /// <summary>
        /// Data dictionary of the parent measurement and the single source of every value, flag and
        /// limit-test result shown here. It changes only when ParentMeas receives a non-null
        /// measurement, so assigning null leaves the previous dictionary in place.
        /// </summary>
        private IDataDictionary m_Data = null;



        /// <summary>
        /// Order matters here: InitializeComponent must run first because it creates
        /// m_PeakAverageMetrics, and both ClearResults and the DefaultMetrics assignment use that
        /// field, which would still be null before then.
        /// </summary>
        public PeakAverageResultControl()
        {
            InitializeComponent();

            // Blanks the value and pass/fail labels so nothing shows before the first DrawResults.
            // This step needs no data dictionary, so it can run before ParentMeas is set.
            ClearResults();

            // Hands the newly created panel to the ResultControl base as its DefaultMetrics.
            DefaultMetrics = m_PeakAverageMetrics;
        }

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only an explicit dispose, with disposing true, releases the components container. In
            // both cases the base Dispose runs last so that its own cleanup follows.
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_PeakAverageMetrics = new Agilent.SA.Graph.PeakAverageMetrics();

            this.SuspendLayout();

            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(800, 592);

            // 
            // m_PeakAverageMetrics
            // 
            this.m_PeakAverageMetrics.BackColor = System.Drawing.Color.Black;
            this.m_PeakAverageMetrics.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_PeakAverageMetrics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PeakAverageMetrics.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.m_PeakAverageMetrics.Location = new System.Drawing.Point(0, 0);
            this.m_PeakAverageMetrics.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_PeakAverageMetrics.MetricsBackColor = System.Drawing.Color.Black;
            this.m_PeakAverageMetrics.MetricsRedColor = System.Drawing.Color.Red;
            this.m_PeakAverageMetrics.MetricsTextColor = System.Drawing.Color.White;
            this.m_PeakAverageMetrics.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_PeakAverageMetrics.Name = "m_PeakAverageMetrics";
            this.m_PeakAverageMetrics.Size = new System.Drawing.Size(800, 592);
            this.m_PeakAverageMetrics.TabIndex = 1;

            // 
            // PeakAverageResultControl
            // 
            this.Controls.Add(this.m_PeakAverageMetrics);
            this.Name = "PeakAverageResultControl";
            this.Size = new System.Drawing.Size(800, 592);

            // critical
            // make sure this border control is still on top
            this.Controls.SetChildIndex(this.m_PeakAverageMetrics, 0);
            this.Controls.SetChildIndex(this._border, 0);

            this.ResumeLayout(false);
        }
        #endregion


        /// <summary>
        /// Refreshes every result on the panel from m_Data and must run after ParentMeas has been
        /// set. Values are copied as each parameter's FormattedValue, so units and precision come
        /// from the parameters and not from this method. Each limit-test verdict is cast to
        /// LimitTestResult and passed, together with its label and m_DisplayTheme, to
        /// PassFailIndicator.Update.
        /// </summary>
        public void DrawResults()
        {
            // Runs first so that the recoloured value labels start from MetricsTextColor. The Time
            // Offset block below then sets its own three labels, so this reset must come before
            // that block and not after it.
            UpdateColors();

            // Computed once and reused for the RSSI and preamble rows: when it is false those rows
            // are hidden and their values are replaced with "---".
            bool isBase = Utilities.IsBase(m_Data);
            // True only when averaging is on and the counter has passed 1. For example, Average
            // State on with Average Counter 1 gives false, so the RSSI and PCINR SD labels stay
            // hidden, while counter 2 lets them show. This narrows the visibility that
            // averageState_ValueChanged sets from Average State alone, and whichever of the two
            // runs last decides.
            bool isReportingAvg = (m_Data.SafeGet<IBooleanParameter>("Average State").Value) && (m_Data.SafeGet<IIntParameter>("Average Counter").Value > 1);


            // Absolute Flatness Max
            m_PeakAverageMetrics.AbsFlatnessMaxAbs.Text = m_Data.SafeGet<IDoubleParameter>("ResMaxAbsFlatness_dBm").FormattedValue;
            m_PeakAverageMetrics.AbsFlatnessMaxIndex.Text = m_Data.SafeGet<IIntParameter>("ResMaxAbsFlatness_Index").FormattedValue;
            m_PeakAverageMetrics.AbsFlatnessMaxRel.Text = m_Data.SafeGet<IDoubleParameter>("ResMaxAbsFlatness_dBc").FormattedValue;
            // Read through the indexer with an as cast rather than SafeGet, so the cast is the
            // only type check: the entry must be an IEnumParameter, or reading Value on the null
            // result throws NullReferenceException. The same holds for the other limit tests read
            // this way.
            IEnumParameter maxAbsFlatLimitTest = m_Data["LimitTestSpecFlatAbsMax"] as IEnumParameter;
            // The enum's Value is cast directly to LimitTestResult, so the parameter's values must
            // match that enum's members.
            PassFailIndicator.Update(m_PeakAverageMetrics.AbsFlatnessMaxPassFail, (LimitTestResult)maxAbsFlatLimitTest.Value, m_DisplayTheme);

            // Absolute Flatness Min
            m_PeakAverageMetrics.AbsFlatnessMinAbs.Text = m_Data.SafeGet<IDoubleParameter>("ResMinAbsFlatness_dBm").FormattedValue;
            m_PeakAverageMetrics.AbsFlatnessMinIndex.Text = m_Data.SafeGet<IIntParameter>("ResMinAbsFlatness_Index").FormattedValue;
            m_PeakAverageMetrics.AbsFlatnessMinRel.Text = m_Data.SafeGet<IDoubleParameter>("ResMinAbsFlatness_dBc").FormattedValue;
            IEnumParameter minAbsFlatLimitTest = m_Data["LimitTestSpecFlatAbsMin"] as IEnumParameter;
            PassFailIndicator.Update(m_PeakAverageMetrics.AbsFlatnessMinPassFail, (LimitTestResult)minAbsFlatLimitTest.Value, m_DisplayTheme);

            // Differential Flatness Max
            m_PeakAverageMetrics.DiffFlatnessMax.Text = m_Data.SafeGet<IDoubleParameter>("ResMaxDiffFlatness_dB").FormattedValue;
            m_PeakAverageMetrics.DiffFlatnessMaxIndex.Text = m_Data.SafeGet<IIntParameter>("ResMaxDiffFlatness_Index").FormattedValue;
            // Differential flatness has a single dB figure and its index, with no dBc counterpart.
            IEnumParameter maxDiffFlatLimitTest = m_Data["LimitTestSpecFlatDiffMax"] as IEnumParameter;
            PassFailIndicator.Update(m_PeakAverageMetrics.DiffFlatnessMaxPassFail, (LimitTestResult)maxDiffFlatLimitTest.Value, m_DisplayTheme);

            // Differential Flatness Min
            m_PeakAverageMetrics.DiffFlatnessMin.Text = m_Data.SafeGet<IDoubleParameter>("ResMinDiffFlatness_dB").FormattedValue;
            m_PeakAverageMetrics.DiffFlatnessMinIndex.Text = m_Data.SafeGet<IIntParameter>("ResMinDiffFlatness_Index").FormattedValue;
            IEnumParameter minDiffFlatLimitTest = m_Data["LimitTestSpecFlatDiffMin"] as IEnumParameter;
            PassFailIndicator.Update(m_PeakAverageMetrics.DiffFlatnessMinPassFail, (LimitTestResult)minDiffFlatLimitTest.Value, m_DisplayTheme);

            // Frequency Error
            m_PeakAverageMetrics.FreqErrorAvg.Text = m_Data.SafeGet<IFrequencyParameter>("ResFreqErrorAvg").FormattedValue;
            m_PeakAverageMetrics.FreqErrorMax.Text = m_Data.SafeGet<IFrequencyParameter>("ResFreqErrorMax").FormattedValue;
            IEnumParameter freqErrLimitTest = m_Data["LimitTestFreqErr"] as IEnumParameter;
            // Only the maximum frequency error carries a verdict; the average and SD labels are
            // plain text.
            PassFailIndicator.Update(m_PeakAverageMetrics.FreqErrorMaxPassFail, (LimitTestResult)freqErrLimitTest.Value, m_DisplayTheme);
            m_PeakAverageMetrics.FreqErrorSD.Text = m_Data.SafeGet<IFrequencyParameter>("ResFreqErrorSD").FormattedValue;

            // I/Q Offset
            m_PeakAverageMetrics.IqOffsetAvg.Text = m_Data.SafeGet<IDoubleParameter>("ResIqOffsetAvg").FormattedValue;
            IEnumParameter iqOffsetLimitTest = m_Data["LimitTestIqOffset"] as IEnumParameter;
            // For I/Q offset the verdict sits beside the average rather than the maximum.
            PassFailIndicator.Update(m_PeakAverageMetrics.IqOffsetAvgPassFail, (LimitTestResult)iqOffsetLimitTest.Value, m_DisplayTheme);
            m_PeakAverageMetrics.IqOffsetMax.Text = m_Data.SafeGet<IDoubleParameter>("ResIqOffsetMax").FormattedValue;
            m_PeakAverageMetrics.IqOffsetSD.Text = m_Data.SafeGet<IDoubleParameter>("ResIqOffsetSD").FormattedValue;

            // IQ Timing Skew
            m_PeakAverageMetrics.IqTimingSkewAvg.Text = m_Data.SafeGet<ITimeParameter>("ResIqTimingSkewAvg").FormattedValue;
            // Timing skew, quad error and gain imbalance show an average and a maximum only, with
            // no verdict and no SD label.
            m_PeakAverageMetrics.IqTimingSkewMax.Text = m_Data.SafeGet<ITimeParameter>("ResIqTimingSkewMax").FormattedValue;

            // IQ Quad Error
            m_PeakAverageMetrics.IqQuadErrorAvg.Text = m_Data.SafeGet<IDoubleParameter>("ResIqQuadErrAvg").FormattedValue;
            m_PeakAverageMetrics.IqQuadErorMax.Text = m_Data.SafeGet<IDoubleParameter>("ResIqQuadErrMax").FormattedValue;

            // IQ Gain Imbalance
            m_PeakAverageMetrics.IqGainImbAvg.Text = m_Data.SafeGet<IRelativeAmplitudeParameter>("ResIqGainImbAvg").FormattedValue;
            m_PeakAverageMetrics.IqGainImbMax.Text = m_Data.SafeGet<IRelativeAmplitudeParameter>("ResIqGainImbMax").FormattedValue;

            // Peak Rce
            m_PeakAverageMetrics.PeakRceAvgIndB.Text = m_Data.SafeGet<IDoubleParameter>("ResPkRceAvg").FormattedValue;
            // The percent labels are filled from the Evm entries and the dB labels from the Rce
            // entries, so each row pairs two separate dictionary entries.
            m_PeakAverageMetrics.PeakRceAvgInPercent.Text = m_Data.SafeGet<IDoubleParameter>("ResPkEvmAvg").FormattedValue;
            m_PeakAverageMetrics.PeakRceMaxIndB.Text = m_Data.SafeGet<IDoubleParameter>("ResPkRceMax").FormattedValue;
            m_PeakAverageMetrics.PeakRceMaxInPercent.Text = m_Data.SafeGet<IDoubleParameter>("ResPkEvmMax").FormattedValue;
            IEnumParameter maxPkRceLimitTest = m_Data["LimitTestPeakRce"] as IEnumParameter;
            // Peak RCE gets its verdict on the Max row. PeakRceAvgPassFail and PeakRceSDPassFail
            // are only blanked, by ClearResults.
            PassFailIndicator.Update(m_PeakAverageMetrics.PeakRceMaxPassFail, (LimitTestResult)maxPkRceLimitTest.Value, m_DisplayTheme);
            // Builds the location text by concatenation. With carrier and symbol values formatted
            // as 12 and 3, the label reads "at Subcarr: 12, Symbol 3".
            m_PeakAverageMetrics.PeakRceMaxIndex.Text = "at Subcarr: " +
                    m_Data.SafeGet<IIntParameter>("ResPkRcePosCarrMax").FormattedValue + ", Symbol " +
                    m_Data.SafeGet<IIntParameter>("ResPkRcePosSymbMax").FormattedValue;
            m_PeakAverageMetrics.PeakRceSDIndB.Text = m_Data.SafeGet<IDoubleParameter>("ResPkRceSD").FormattedValue;
            m_PeakAverageMetrics.PeakRceSDInPercent.Text = m_Data.SafeGet<IDoubleParameter>("ResPkEvmSD").FormattedValue;

            // Read with SafeGet, unlike the limit tests. Any value other than
            // PilotInRceResult.Exclude falls to the Included text, so after a draw the label
            // always shows one of the two strings.
            IEnumParameter setupPilotInRceResult = m_Data.SafeGet<IEnumParameter>("SetupPilotInRceResult");
            if (setupPilotInRceResult.Value.Equals(PilotInRceResult.Exclude))
            {
                m_PeakAverageMetrics.PilotIndicator.Text = "(Pilot Excluded)";
            }
            else
            {
                m_PeakAverageMetrics.PilotIndicator.Text = "(Pilot Included)";
            }

            // Pilot Rce
            m_PeakAverageMetrics.PilotRceAvgIndB.Text = m_Data.SafeGet<IDoubleParameter>("ResRmsPilotRceAvg").FormattedValue;
            m_PeakAverageMetrics.PilotRceAvgInPercent.Text = m_Data.SafeGet<IDoubleParameter>("ResRmsPilotEvmAvg").FormattedValue;
            IEnumParameter pilotRceLimitTest = m_Data["LimitTestPilotRce"] as IEnumParameter;
            // Pilot RCE carries its verdict on the average row.
            PassFailIndicator.Update(m_PeakAverageMetrics.PilotRceAvgPassFail, (LimitTestResult)pilotRceLimitTest.Value, m_DisplayTheme);
            m_PeakAverageMetrics.PilotRceMaxIndB.Text = m_Data.SafeGet<IDoubleParameter>("ResRmsPilotRceMax").FormattedValue;
            m_PeakAverageMetrics.PilotRceMaxInPercent.Text = m_Data.SafeGet<IDoubleParameter>("ResRmsPilotEvmMax").FormattedValue;
            m_PeakAverageMetrics.PilotRceSDIndB.Text = m_Data.SafeGet<IDoubleParameter>("ResRmsPilotRceSD").FormattedValue;
            m_PeakAverageMetrics.PilotRceSDInPercent.Text = m_Data.SafeGet<IDoubleParameter>("ResRmsPilotEvmSD").FormattedValue;

            // Rms Rce
            m_PeakAverageMetrics.RmsRceAvgIndB.Text = m_Data.SafeGet<IDoubleParameter>("ResRmsRceAvg").FormattedValue;
            m_PeakAverageMetrics.RmsRceAvgInPercent.Text = m_Data.SafeGet<IDoubleParameter>("ResRmsEvmAvg").FormattedValue;
            IEnumParameter rmsRceLimitTest = m_Data["LimitTestRmsRce"] as IEnumParameter;
            PassFailIndicator.Update(m_PeakAverageMetrics.RmsRceAvgPassFail, (LimitTestResult)rmsRceLimitTest.Value, m_DisplayTheme);
            m_PeakAverageMetrics.RmsRceMaxIndB.Text = m_Data.SafeGet<IDoubleParameter>("ResRmsRceMax").FormattedValue;
            m_PeakAverageMetrics.RmsRceMaxInPercent.Text = m_Data.SafeGet<IDoubleParameter>("ResRmsEvmMax").FormattedValue;
            // The Max and SD pass/fail labels for RMS RCE are blanked on every draw, so only the
            // average row shows a verdict for this metric.
            m_PeakAverageMetrics.RmsRceMaxPassFail.ResetText();
            m_PeakAverageMetrics.RmsRceSDIndB.Text = m_Data.SafeGet<IDoubleParameter>("ResRmsRceSD").FormattedValue;
            m_PeakAverageMetrics.RmsRceSDInPercent.Text = m_Data.SafeGet<IDoubleParameter>("ResRmsEVMSD").FormattedValue;
            m_PeakAverageMetrics.RmsRceSDPassFail.ResetText();

            // RSSI
            m_PeakAverageMetrics.RSSITitle.Visible = isBase;
            m_PeakAverageMetrics.RssiAvg.Visible = isBase;
            m_PeakAverageMetrics.RssiMax.Visible = isBase;
            m_PeakAverageMetrics.RssiSD.Visible = isBase && isReportingAvg;
            // A ResRssiAvg of -999.0 or below takes the placeholder branch because the test is
            // strictly greater-than. For example, -999.0 shows "---" while -80.5 shows the
            // formatted values. The same condition gates the preamble values further down.
            if ( isBase && m_Data.SafeGet<IDoubleParameter>("ResRssiAvg").Value > -999.0)
            {
                m_PeakAverageMetrics.RssiAvg.Text = m_Data.SafeGet<IDoubleParameter>("ResRssiAvg").FormattedValue;
                m_PeakAverageMetrics.RssiMax.Text = m_Data.SafeGet<IDoubleParameter>("ResRssiMax").FormattedValue;
                // The SD text is written even when its label is hidden, so the value is already in
                // place if averageState_ValueChanged later makes it visible.
                m_PeakAverageMetrics.RssiSD.Text = m_Data.SafeGet<IDoubleParameter>("ResRssiSD").FormattedValue;
            }
            else
            {
                m_PeakAverageMetrics.RssiAvg.Text = "---";
                m_PeakAverageMetrics.RssiMax.Text = "---";
                m_PeakAverageMetrics.RssiSD.Text = "---";
            }

            // Symbol Clock Error
            m_PeakAverageMetrics.SymbolClockErrAvg.Text = m_Data.SafeGet<IDoubleParameter>("ResSymbClockErrAvg").FormattedValue;
            // Symbol clock error and sync correlation are written the same way whether or not
            // isBase holds, and they carry no verdict.
            m_PeakAverageMetrics.SymbolClockErrMax.Text = m_Data.SafeGet<IDoubleParameter>("ResSymbClockErrMax").FormattedValue;
            m_PeakAverageMetrics.SymbolClockErrSD.Text = m_Data.SafeGet<IDoubleParameter>("ResSymbClockErrSD").FormattedValue;

            // Sync Correlation
            m_PeakAverageMetrics.SyncCorrAvg.Text = m_Data.SafeGet<IDoubleParameter>("ResSyncCorrAvg").FormattedValue;
            m_PeakAverageMetrics.SyncCorrMax.Text = m_Data.SafeGet<IDoubleParameter>("ResSyncCorrMax").FormattedValue;
            m_PeakAverageMetrics.SyncCorrSD.Text = m_Data.SafeGet<IDoubleParameter>("ResSyncCorrSD").FormattedValue;

            // Time Offset
            IBooleanParameter resTimeOffsetValid_BP = m_Data["ResTimeOffsetValid"] as IBooleanParameter;
            if (resTimeOffsetValid_BP.Value == true)
            {
                m_PeakAverageMetrics.TimeOffsetAvg.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
                m_PeakAverageMetrics.TimeOffsetMax.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
                m_PeakAverageMetrics.TimeOffsetSD.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            }
            else
            {
                m_PeakAverageMetrics.TimeOffsetAvg.ForeColor = Color.DarkGray;
                m_PeakAverageMetrics.TimeOffsetMax.ForeColor = Color.DarkGray;
                m_PeakAverageMetrics.TimeOffsetSD.ForeColor = Color.DarkGray;
            }

            m_PeakAverageMetrics.TimeOffsetAvg.Text = m_Data.SafeGet<ITimeParameter>("ResTimeOffsetAvg").FormattedValue;
            m_PeakAverageMetrics.TimeOffsetMax.Text = m_Data.SafeGet<ITimeParameter>("ResTimeOffsetMax").FormattedValue;
            m_PeakAverageMetrics.TimeOffsetSD.Text = m_Data.SafeGet<ITimeParameter>("ResTimeOffsetSD").FormattedValue;
            IEnumParameter timeOffsetLimitTest =  m_Data["LimitTestTimeOffset"] as IEnumParameter;
            // The verdict is drawn whether or not ResTimeOffsetValid is true.
            PassFailIndicator.Update(m_PeakAverageMetrics.TimeOffsetPassFail, (LimitTestResult)timeOffsetLimitTest.Value, m_DisplayTheme);

            // Total Power
            m_PeakAverageMetrics.TotalPowerAvg.Text = m_Data.SafeGet<IAmplitudeParameter>("ResTotalPowerAvg").FormattedValue;
            // Total power rows have no verdict.
            m_PeakAverageMetrics.TotalPowerMax.Text = m_Data.SafeGet<IAmplitudeParameter>("ResTotalPowerMax").FormattedValue;
            m_PeakAverageMetrics.TotalPowerSD.Text = m_Data.SafeGet<IAmplitudeParameter>("ResTotalPowerSD").FormattedValue;

            // Unmod Rce
            m_PeakAverageMetrics.UnmodRceAvgIndB.Text = m_Data.SafeGet<IDoubleParameter>("ResRmsUnmodRceAvg").FormattedValue;
            // Unmod RCE rows get text but no verdict here; their pass/fail labels are only blanked
            // by ClearResults.
            m_PeakAverageMetrics.UnmodRceAvgInPercent.Text = m_Data.SafeGet<IDoubleParameter>("ResRmsUnmodEvmAvg").FormattedValue;
            m_PeakAverageMetrics.UnmodRceMaxIndB.Text = m_Data.SafeGet<IDoubleParameter>("ResRmsUnmodRceMax").FormattedValue;
            m_PeakAverageMetrics.UnmodRceMaxInPercent.Text = m_Data.SafeGet<IDoubleParameter>("ResRmsUnmodEvmMax").FormattedValue;
            m_PeakAverageMetrics.UnmodRceSDIndB.Text = m_Data.SafeGet<IDoubleParameter>("ResRmsUnmodRceSD").FormattedValue;
            m_PeakAverageMetrics.UnmodRceSDInPercent.Text = m_Data.SafeGet<IDoubleParameter>("ResRmsUnmodEvmSD").FormattedValue;

            // Preamble RCE
            m_PeakAverageMetrics.PreambleRCETitle.Visible = isBase;
            m_PeakAverageMetrics.PreambleRCEAvgInPercent.Visible = isBase;
            m_PeakAverageMetrics.PreambleRCEAvgIndB.Visible = isBase;
            m_PeakAverageMetrics.PreambleRCEAvgPassFail.Visible = isBase;
            m_PeakAverageMetrics.PreambleRCEMaxInPercent.Visible = isBase;
            m_PeakAverageMetrics.PreambleRCEMaxIndB.Visible = isBase;
            m_PeakAverageMetrics.PreambleRCEMaxPassFail.Visible = isBase;

            // Preamble PCINR R1,R3 and Boosting
            m_PeakAverageMetrics.PreamblePcinrTitle.Visible = isBase;
            m_PeakAverageMetrics.PreamblePcinrR1Title.Visible = isBase;
            m_PeakAverageMetrics.PreamblePcinrR1Avg.Visible = isBase;
            m_PeakAverageMetrics.PreamblePcinrR1Max.Visible = isBase;
            // The SD labels also need isReportingAvg, matching RssiSD above.
            m_PeakAverageMetrics.PreamblePcinrR1Sd.Visible = isBase && isReportingAvg;
            m_PeakAverageMetrics.PreamblePcinrR3Title.Visible = isBase;
            m_PeakAverageMetrics.PreamblePcinrR3Avg.Visible = isBase;
            m_PeakAverageMetrics.PreamblePcinrR3Max.Visible = isBase;
            m_PeakAverageMetrics.PreamblePcinrR3Sd.Visible = isBase && isReportingAvg;
            m_PeakAverageMetrics.PreambleBoostingLabel.Visible = isBase;
            m_PeakAverageMetrics.PreambleBoostingAvg.Visible = isBase;
            m_PeakAverageMetrics.PreambleBoostingMax.Visible = isBase;

            // Preamble Number of Errors
            m_PeakAverageMetrics.PreambleNumErrLabel.Visible = isBase;
            m_PeakAverageMetrics.PreambleNumErrAvg.Visible = isBase;
            m_PeakAverageMetrics.PreambleNumErrMax.Visible = isBase;
            m_PeakAverageMetrics.PreambleNumErrPassFail.Visible = isBase;

            // Uses the same test as the RSSI values, so preamble figures appear only when isBase
            // holds and ResRssiAvg is above -999.0. Otherwise every preamble value becomes "---".
            if (isBase && m_Data.SafeGet<IDoubleParameter>("ResRssiAvg").Value > -999.0)
            {
                // Percent and dB preamble RCE come from separate entries, as with the other RCE
                // rows.
                IDoubleParameter resPmblRceAvg = m_Data.SafeGet<IDoubleParameter>("ResPmblRceAvg");
                IDoubleParameter resPmblRceMax = m_Data.SafeGet<IDoubleParameter>("ResPmblRceMax");
                m_PeakAverageMetrics.PreambleRCEAvgInPercent.Text = resPmblRceAvg.FormattedValue;
                m_PeakAverageMetrics.PreambleRCEMaxInPercent.Text = resPmblRceMax.FormattedValue;

                IDoubleParameter resPmblRceIndBAvg = m_Data.SafeGet<IDoubleParameter>("ResPmblRceIndBAvg");
                IDoubleParameter resPmblRceIndBMax = m_Data.SafeGet<IDoubleParameter>("ResPmblRceIndBMax");
                m_PeakAverageMetrics.PreambleRCEAvgIndB.Text = resPmblRceIndBAvg.FormattedValue;
                m_PeakAverageMetrics.PreambleRCEMaxIndB.Text = resPmblRceIndBMax.FormattedValue;

                IDoubleParameter resPmblPcinrR1Avg = m_Data.SafeGet<IDoubleParameter>("ResPmblPcinrR1Avg");
                IDoubleParameter resPmblPcinrR1Max = m_Data.SafeGet<IDoubleParameter>("ResPmblPcinrR1Max");
                IDoubleParameter resPmblPcinrR1Sd = m_Data.SafeGet<IDoubleParameter>("ResPmblPcinrR1Sd");
                m_PeakAverageMetrics.PreamblePcinrR1Avg.Text = resPmblPcinrR1Avg.FormattedValue;
                m_PeakAverageMetrics.PreamblePcinrR1Max.Text = resPmblPcinrR1Max.FormattedValue;
                m_PeakAverageMetrics.PreamblePcinrR1Sd.Text = resPmblPcinrR1Sd.FormattedValue;

                IDoubleParameter resPmblPcinrR3Avg = m_Data.SafeGet<IDoubleParameter>("ResPmblPcinrR3Avg");
                IDoubleParameter resPmblPcinrR3Max = m_Data.SafeGet<IDoubleParameter>("ResPmblPcinrR3Max");
                IDoubleParameter resPmblPcinrR3Sd = m_Data.SafeGet<IDoubleParameter>("ResPmblPcinrR3Sd");
                m_PeakAverageMetrics.PreamblePcinrR3Avg.Text = resPmblPcinrR3Avg.FormattedValue;
                m_PeakAverageMetrics.PreamblePcinrR3Max.Text = resPmblPcinrR3Max.FormattedValue;
                m_PeakAverageMetrics.PreamblePcinrR3Sd.Text = resPmblPcinrR3Sd.FormattedValue;

                IRelativeAmplitudeParameter resPmblBoostingAvg = m_Data.SafeGet<IRelativeAmplitudeParameter>("ResPmblBoostingAvg");
                IRelativeAmplitudeParameter resPmblBoostingMax = m_Data.SafeGet<IRelativeAmplitudeParameter>("ResPmblBoostingMax");
                m_PeakAverageMetrics.PreambleBoostingAvg.Text = resPmblBoostingAvg.FormattedValue;
                m_PeakAverageMetrics.PreambleBoostingMax.Text = resPmblBoostingMax.FormattedValue;

                // The average error count is read as a double parameter and the maximum as an int
                // parameter.
                m_PeakAverageMetrics.PreambleNumErrAvg.Text = m_Data.SafeGet<IDoubleParameter>("ResPmblNumOfErrorsAvg").FormattedValue;
                m_PeakAverageMetrics.PreambleNumErrMax.Text = m_Data.SafeGet<IIntParameter>("ResPmblNumOfErrorsMax").FormattedValue;
                // Unlike most verdicts in this method, this one is read with SafeGet instead of
                // the indexer.
                IEnumParameter resPmblNumOfErrors = m_Data.SafeGet<IEnumParameter>("LimitTestPreambleErrors");
                LimitTestResult preambleErrorLimitTest = (LimitTestResult)resPmblNumOfErrors.Value;
                PassFailIndicator.Update(m_PeakAverageMetrics.PreambleNumErrPassFail, preambleErrorLimitTest, m_DisplayTheme);
            }
            else
            {
                m_PeakAverageMetrics.PreambleRCEAvgInPercent.Text = "---";
                m_PeakAverageMetrics.PreambleRCEMaxInPercent.Text = "---";
                m_PeakAverageMetrics.PreambleRCEAvgIndB.Text = "---";
                m_PeakAverageMetrics.PreambleRCEMaxIndB.Text = "---";
                
                m_PeakAverageMetrics.PreamblePcinrR1Avg.Text = "---";
                m_PeakAverageMetrics.PreamblePcinrR1Max.Text = "---";
                m_PeakAverageMetrics.PreamblePcinrR1Sd.Text = "---";
                m_PeakAverageMetrics.PreamblePcinrR3Avg.Text = "---";
                m_PeakAverageMetrics.PreamblePcinrR3Max.Text = "---";
                m_PeakAverageMetrics.PreamblePcinrR3Sd.Text = "---";
                m_PeakAverageMetrics.PreambleBoostingAvg.Text = "---";
                m_PeakAverageMetrics.PreambleBoostingMax.Text = "---";
                
                m_PeakAverageMetrics.PreambleNumErrAvg.Text = "---";
                m_PeakAverageMetrics.PreambleNumErrMax.Text = "---";
                // Updates the indicator with LimitTestResult.None instead of skipping the call, so
                // it does not keep the verdict from an earlier draw beside the "---" values.
                PassFailIndicator.Update(m_PeakAverageMetrics.PreambleNumErrPassFail, LimitTestResult.None, m_DisplayTheme);
            }
        }


        /// <summary>
        /// Sets the ForeColor of the listed value labels to MetricsTextColor and the control's
        /// BackColor to MetricsBackColor, reading both from the panel so a colour change made there
        /// takes effect on the next DrawResults. Pass/fail labels, titles, and the IQ timing skew,
        /// quad error and gain imbalance labels are not recoloured here.
        /// </summary>
        private void UpdateColors()
        {
            m_PeakAverageMetrics.AbsFlatnessMaxAbs.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.AbsFlatnessMaxIndex.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.AbsFlatnessMaxRel.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.AbsFlatnessMinAbs.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.AbsFlatnessMinIndex.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.AbsFlatnessMinRel.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.DiffFlatnessMax.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.DiffFlatnessMaxIndex.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.DiffFlatnessMin.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.DiffFlatnessMinIndex.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.FreqErrorAvg.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.FreqErrorMax.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.FreqErrorSD.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.IqOffsetAvg.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.IqOffsetMax.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.IqOffsetSD.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.PeakRceAvgIndB.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.PeakRceAvgInPercent.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.PeakRceMaxIndB.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.PeakRceMaxInPercent.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.PeakRceMaxIndex.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.PeakRceSDIndB.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.PeakRceSDInPercent.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.PilotIndicator.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.PilotRceAvgIndB.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.PilotRceAvgInPercent.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.PilotRceMaxIndB.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.PilotRceMaxInPercent.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.PilotRceSDIndB.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.PilotRceSDInPercent.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.RmsRceAvgIndB.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.RmsRceAvgInPercent.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.RmsRceMaxIndB.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.RmsRceMaxInPercent.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.RmsRceSDIndB.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.RmsRceSDInPercent.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.RssiAvg.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.RssiMax.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.RssiSD.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.SymbolClockErrAvg.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.SymbolClockErrMax.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.SymbolClockErrSD.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.SyncCorrAvg.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.SyncCorrMax.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.SyncCorrSD.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.TimeOffsetAvg.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.TimeOffsetMax.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.TimeOffsetSD.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.TotalPowerAvg.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.TotalPowerMax.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.TotalPowerSD.ForeColor = m_PeakAverageMetrics.MetricsTextColor;

            m_PeakAverageMetrics.UnmodRceAvgIndB.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.UnmodRceAvgInPercent.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.UnmodRceMaxIndB.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.UnmodRceMaxInPercent.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.UnmodRceSDIndB.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.UnmodRceSDInPercent.ForeColor = m_PeakAverageMetrics.MetricsTextColor;

            m_PeakAverageMetrics.PreambleRCEAvgInPercent.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.PreambleRCEMaxInPercent.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.PreambleRCEAvgIndB.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.PreambleRCEMaxIndB.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.PreamblePcinrR1Avg.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.PreamblePcinrR1Max.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.PreamblePcinrR1Sd.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.PreamblePcinrR3Avg.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.PreamblePcinrR3Max.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.PreamblePcinrR3Sd.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.PreambleBoostingAvg.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.PreambleBoostingMax.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.PreambleNumErrAvg.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            m_PeakAverageMetrics.PreambleNumErrMax.ForeColor = m_PeakAverageMetrics.MetricsTextColor;
            // The host control's own background follows the panel's MetricsBackColor, which
            // InitializeComponent sets to black.
            this.BackColor = m_PeakAverageMetrics.MetricsBackColor;
        }

        #region events

        /// <summary>
        /// Subscribes to DirtyMarker and Average State changes, then calls each handler once
        /// directly so the panel matches the current values without waiting for a change. Each call
        /// adds another subscription, so it must be paired with ControlInActivate; two activations
        /// in a row would make each handler run twice per change.
        /// </summary>
        public void ControlActivate()
        {
            {
                // dirty markers
                IBooleanParameter dirtyMarkerVisible = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");
                // A method-group subscription. The matching -= in ControlInActivate removes it
                // because delegates with the same target and method compare equal.
                dirtyMarkerVisible.AfterValueChanged += dirtyMarker_ValueChanged;
                dirtyMarker_ValueChanged(this, EventArgs.Empty);
            }
            {
                // average state
                IBooleanParameter averageState = m_Data.SafeGet<IBooleanParameter>("Average State");
                // Wrapping the handler in new EventHandler is equivalent to the method-group form
                // above, and it is removed the same way.
                averageState.AfterValueChanged += new EventHandler(averageState_ValueChanged);
                averageState_ValueChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Detaches the two handlers that ControlActivate added, looking the parameters up again in
        /// m_Data. For that reason m_Data must still be the dictionary used at activation, or the
        /// removal targets other parameters and the original subscriptions remain.
        /// </summary>
        public void ControlInActivate()
        {
            {
                // dirty markers
                IBooleanParameter dirtyMarkerVisible = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");
                dirtyMarkerVisible.AfterValueChanged -= dirtyMarker_ValueChanged;
            }
            {
                // average state
                IBooleanParameter averageState = m_Data.SafeGet<IBooleanParameter>("Average State");
                averageState.AfterValueChanged -= averageState_ValueChanged;
            }
        }

        /// <summary>
        /// Resets the Text of the value and pass/fail labels to their default; within this class it
        /// is called only from the constructor, before any data exists. Total power, IQ timing
        /// skew, quad error, gain imbalance and the preamble labels are not in the list.
        /// </summary>
        private void ClearResults()
        {
            m_PeakAverageMetrics.AbsFlatnessMaxAbs.ResetText();
            m_PeakAverageMetrics.AbsFlatnessMaxIndex.ResetText();
            m_PeakAverageMetrics.AbsFlatnessMaxPassFail.ResetText();
            m_PeakAverageMetrics.AbsFlatnessMaxRel.ResetText();
            m_PeakAverageMetrics.AbsFlatnessMinAbs.ResetText();
            m_PeakAverageMetrics.AbsFlatnessMinIndex.ResetText();
            m_PeakAverageMetrics.AbsFlatnessMinPassFail.ResetText();
            m_PeakAverageMetrics.AbsFlatnessMinRel.ResetText();
            m_PeakAverageMetrics.DiffFlatnessMax.ResetText();
            m_PeakAverageMetrics.DiffFlatnessMaxIndex.ResetText();
            m_PeakAverageMetrics.DiffFlatnessMaxPassFail.ResetText();
            m_PeakAverageMetrics.DiffFlatnessMin.ResetText();
            m_PeakAverageMetrics.DiffFlatnessMinIndex.ResetText();
            m_PeakAverageMetrics.DiffFlatnessMinPassFail.ResetText();
            m_PeakAverageMetrics.FreqErrorAvg.ResetText();
            m_PeakAverageMetrics.FreqErrorMax.ResetText();
            m_PeakAverageMetrics.FreqErrorMaxPassFail.ResetText();
            m_PeakAverageMetrics.FreqErrorSD.ResetText();
            m_PeakAverageMetrics.IqOffsetAvg.ResetText();
            m_PeakAverageMetrics.IqOffsetAvgPassFail.ResetText();
            m_PeakAverageMetrics.IqOffsetMax.ResetText();
            m_PeakAverageMetrics.IqOffsetSD.ResetText();
            m_PeakAverageMetrics.PeakRceAvgIndB.ResetText();
            m_PeakAverageMetrics.PeakRceAvgInPercent.ResetText();
            m_PeakAverageMetrics.PeakRceAvgPassFail.ResetText();
            m_PeakAverageMetrics.PeakRceMaxIndB.ResetText();
            m_PeakAverageMetrics.PeakRceMaxIndex.ResetText();
            m_PeakAverageMetrics.PeakRceMaxInPercent.ResetText();
            m_PeakAverageMetrics.PeakRceMaxPassFail.ResetText();
            m_PeakAverageMetrics.PeakRceSDIndB.ResetText();
            m_PeakAverageMetrics.PeakRceSDInPercent.ResetText();
            m_PeakAverageMetrics.PeakRceSDPassFail.ResetText();
            
            // The pilot indicator is blanked too, so neither the Excluded nor the Included text
            // shows until DrawResults chooses one.
            m_PeakAverageMetrics.PilotIndicator.ResetText();
            m_PeakAverageMetrics.PilotRceAvgIndB.ResetText();
            m_PeakAverageMetrics.PilotRceAvgInPercent.ResetText();
            m_PeakAverageMetrics.PilotRceAvgPassFail.ResetText();
            m_PeakAverageMetrics.PilotRceMaxIndB.ResetText();
            m_PeakAverageMetrics.PilotRceMaxInPercent.ResetText();
            m_PeakAverageMetrics.PilotRceMaxPassFail.ResetText();
            m_PeakAverageMetrics.PilotRceSDIndB.ResetText();
            m_PeakAverageMetrics.PilotRceSDInPercent.ResetText();
            m_PeakAverageMetrics.PilotRceSDPassFail.ResetText();

            m_PeakAverageMetrics.RmsRceAvgIndB.ResetText();
            m_PeakAverageMetrics.RmsRceAvgInPercent.ResetText();
            m_PeakAverageMetrics.RmsRceAvgPassFail.ResetText();
            m_PeakAverageMetrics.RmsRceMaxIndB.ResetText();
            m_PeakAverageMetrics.RmsRceMaxInPercent.ResetText();
            m_PeakAverageMetrics.RmsRceMaxPassFail.ResetText();
            m_PeakAverageMetrics.RmsRceSDIndB.ResetText();
            m_PeakAverageMetrics.RmsRceSDInPercent.ResetText();
            m_PeakAverageMetrics.RmsRceSDPassFail.ResetText();
            m_PeakAverageMetrics.RssiAvg.ResetText();
            m_PeakAverageMetrics.RssiMax.ResetText();
            m_PeakAverageMetrics.RssiSD.ResetText();
            m_PeakAverageMetrics.SymbolClockErrAvg.ResetText();
            m_PeakAverageMetrics.SymbolClockErrMax.ResetText();
            m_PeakAverageMetrics.SymbolClockErrSD.ResetText();
            m_PeakAverageMetrics.SyncCorrAvg.ResetText();
            m_PeakAverageMetrics.SyncCorrMax.ResetText();
            m_PeakAverageMetrics.SyncCorrSD.ResetText();
            m_PeakAverageMetrics.TimeOffsetAvg.ResetText();
            m_PeakAverageMetrics.TimeOffsetMax.ResetText();
            m_PeakAverageMetrics.TimeOffsetSD.ResetText();
            m_PeakAverageMetrics.TimeOffsetPassFail.ResetText();
            
            m_PeakAverageMetrics.UnmodRceAvgIndB.ResetText();
            m_PeakAverageMetrics.UnmodRceAvgInPercent.ResetText();
            m_PeakAverageMetrics.UnmodRceAvgPassFail.ResetText();
            m_PeakAverageMetrics.UnmodRceMaxIndB.ResetText();
            m_PeakAverageMetrics.UnmodRceMaxInPercent.ResetText();
            m_PeakAverageMetrics.UnmodRceMaxPassFail.ResetText();
            m_PeakAverageMetrics.UnmodRceSDIndB.ResetText();
            m_PeakAverageMetrics.UnmodRceSDInPercent.ResetText();
            m_PeakAverageMetrics.UnmodRceSDPassFail.ResetText();
        }

        #endregion

        #region properties

        /// <summary>
        /// Setting a non-null measurement copies its DataDictionary into m_Data, which every
        /// data-reading member uses. Setting null clears m_ParentMeas but keeps the old dictionary,
        /// so the control goes on reading it.
        /// </summary>
        public IMeasurement ParentMeas
        {
            get
            {
                return m_ParentMeas;
            }

            set
            {
                m_ParentMeas = value;
                if (m_ParentMeas != null)
                {
                    m_Data = m_ParentMeas.DataDictionary;
                }
            }
        }

        /// <summary>
        /// A plain stored reference; setting it has no other effect.
        /// </summary>
        public IMeasurementViewContainer ParentDisplay
        {
            get
            {
                return m_ParentDisplay;
            }
            set
            {
                m_ParentDisplay = value;
            }
        }

        /// <summary>
        /// Read-only access to the panel, which gives callers its labels and colour properties
        /// directly.
        /// </summary>
        public PeakAverageMetrics PeakAverageMetrics
        {
            get
            {
                return m_PeakAverageMetrics;
            }
        }

        #endregion

        /// <summary>
        /// Runs on the dirty marker's change event and once from ControlActivate. The work is
        /// handed to ControlsHelper.SafeBeginInvoke with this control instead of running inline,
        /// and it reads DirtyMarker again from m_Data when it runs rather than using sender, so it
        /// shows the value current at that moment.
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                IBooleanParameter dirty = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_PeakAverageMetrics.DirtyMarker.Visible = dirty.Value;
                // Invalidate(false) repaints the panel's own surface without invalidating its
                // child controls.
                m_PeakAverageMetrics.Invalidate(false);
            }
            );
        }

        /// <summary>
        /// Sets the SD title and three SD labels from Average State alone, ignoring isBase and the
        /// average counter. So when Utilities.IsBase is false, RssiSD can become visible here until
        /// the next DrawResults hides it again.
        /// </summary>
        private void averageState_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                IBooleanParameter averaging = m_Data.SafeGet<IBooleanParameter>("Average State");
                m_PeakAverageMetrics.SdTitle.Visible = averaging.Value;
                m_PeakAverageMetrics.RssiSD.Visible = averaging.Value;
                m_PeakAverageMetrics.PreamblePcinrR1Sd.Visible = averaging.Value;
                m_PeakAverageMetrics.PreamblePcinrR3Sd.Visible = averaging.Value;
            }
            );
        }

    }

}
