/*
 * Shows Bluetooth transmit-analysis numeric results in six metric graph controls: a basic and an
 * EDR variant for each of the summary, dual and quad layouts. The constructor builds the graphs
 * and binds every result array, limit value and limit-test verdict from the parent measurement's
 * data dictionary by name. UpdateGraphforNumericControl makes exactly one graph visible from the
 * radio standard and the view selection. DrawResults then fills the matching graphs with the
 * current burst's values, skipping hidden ones, and adds limits to the summary graph.
 * ControlActivate and ControlInactivate attach and detach a dirty-marker handler that toggles the
 * marker on all six graphs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Security;


using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Measurements;
using Agilent.SA.MAC;
using Keysight.SA.Data;
using PacketTypeEnum = Agilent.SA.MAC.BTEnums.PacketTypeEnum;



namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement
{
    /// <summary>
    /// Numeric results metrics display for the transmit analysis measurement.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class NumericResultsMetricControl : ResultControl
    {
        /// <summary>
        /// Container for designer components; Dispose releases it only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Parent measurement passed to the constructor; it is cast to IDataContainer to reach the
        /// data dictionary, so the parent must implement that interface.
        /// </summary>
        private IMeasurement m_ParentMeas;
        // Hold Basic Data basic measurement results metrics
        private BlueTNumericResultsBasic m_basicResultMetricsSummary;

        // Hold Basic Data EDR measurement results metrics
        private BlueTNumericResultsEDR m_EDRResultMetricsSummary;

        // Default one metric graph, Graph object to hold basic metrics that display in "Dual" view
        private BlueTDualViewNumericResultsBasic m_basicMetricForDualView;
        // Graph object to hold EDR metrics that display in "Dual" view
        private BlueTDualViewNumericResultsEDR m_EDRMetricForDualView;

        // Graph object to hold basic metrics that display in "Quad" view
        private BlueTQuadViewNumericResultsBasic m_basicMetricForQuadView;
        // Graph object to hold EDR metrics that display in "Quad" view
        private BlueTQuadViewNumericResultsEDR m_EDRMetricForQuadView;

        // DataDictionary holding the measurement data.
        IDataDictionary m_data;

        /// <summary>
        /// Index of the burst whose results are drawn; the draw methods turn it into an array
        /// offset of four slots per burst.
        /// </summary>
        IIntParameter m_CurrentBurst;
        /// <summary>
        /// Radio standard selector; it decides between the EDR and basic graphs, and inside the
        /// basic graphs it chooses labels, payload names and limits.
        /// </summary>
        IEnumParameter m_RadioStd;
        /// <summary>
        /// LE PHY selector, read only when the radio standard is low energy, to pick the DF2
        /// threshold label text.
        /// </summary>
        IEnumParameter _LEPhy;
        /// <summary>
        /// Indexed directly by burst number, not by the four-slot offset used for most result
        /// arrays.
        /// </summary>
        IIntParameterArray m_PayloadLength;
        IEnumParameter m_PacketType;
        /// <summary>
        /// Payload code per result slot; only slot 4 * burst is read, and it is turned into a
        /// pattern name.
        /// </summary>
        IIntParameterArray m_Payload;
        IEnumParameter m_ViewSelect;
        /// <summary>
        /// This and the following result arrays are read at offsets 4 * burst + 1, + 2 and + 3,
        /// which fill the max, min and avg text boxes of a row.
        /// </summary>
        IAmplitudeParameterArray m_PeakPower;
        IAmplitudeParameterArray m_AvgPower;
        IFrequencyParameterArray m_CarrierFreq;
        IFrequencyParameterArray m_DeltaF1Avg;
        IIntParameterArray m_DeltaF1Groups;
        IFrequencyParameterArray m_DeltaF2Avg;
        IDoubleParameterArray m_DeltaF2Passes;
        IFrequencyParameterArray m_MaxDF1Max;
        IFrequencyParameterArray m_MaxDF2Max;
        IFrequencyParameterArray m_MinDF1Max;
        IFrequencyParameterArray m_MinDF2Max;
        IFrequencyParameterArray m_MaxDrift;
        IFrequencyParameterArray m_MaxDriftRate;
        IDoubleParameterArray m_Df2Df1Ratio;
        IFrequencyParameterArray m_OffsetOmegaI;
        IFrequencyParameterArray m_OffsetOmegaO;
        IFrequencyParameterArray m_OffsetOmegaIPlusO;
        IDoubleParameterArray m_DEVMrms;
        IDoubleParameterArray m_DEVMpeak;
        /// <summary>
        /// Read at the burst number itself, not at a four-slot offset.
        /// </summary>
        IDoubleParameterArray m_DEVM99Pc;
        IDoubleParameterArray m_DEVM99PassPc;
        IIntParameterArray m_ErrorBits;
        IDoubleParameterArray m_BER;
        IAmplitudeParameterArray m_GFSKAvgPower;
        IAmplitudeParameterArray m_DPSKAvgPower;
        ITimeParameterArray m_GuardInterval;
        IRelativeAmplitudeParameterArray m_RelAvgPower;

        /// <summary>
        /// Limit-test verdicts. Each one is cast to LimitTestResult, and only a FAIL value changes
        /// the display, by showing the matching red fail label.
        /// </summary>
        IEnumParameter m_AvgPowerTestUpper;
        IEnumParameter m_AvgPowerTestLower;
        IEnumParameter m_PeakPowerTestUpper;
        IEnumParameter m_ICFTTestUpper;
        IEnumParameter m_ICFTTestLower;
        IEnumParameter m_DF1AvgTestUpper;
        IEnumParameter m_DF1AvgTestLower;
        IEnumParameter m_DF2MaxTestLower;
        IEnumParameter m_DF2DF1RatioTestLower;
        IEnumParameter m_DriftTestUpper;
        IEnumParameter m_DriftTestLower;
        IEnumParameter m_DriftRateTestUpper;
        IEnumParameter m_DriftRateTestLower;
        IEnumParameter m_RelPowerTestUpper;
        IEnumParameter m_RelPowerTestLower;
        IEnumParameter m_FreqOffsetWITestUpper;
        IEnumParameter m_FreqOffsetWITestLower;
        IEnumParameter m_FreqOffsetWOTestUpper;
        IEnumParameter m_FreqOffsetWOTestLower;
        IEnumParameter m_TotalFreqOffsetTestUpper;
        IEnumParameter m_TotalFreqOffsetTestLower;
        IEnumParameter m_RmsDevmTest;
        IEnumParameter m_PeakDevmTest;
        IEnumParameter m_Pcnt99DevmTest;

        /// <summary>
        /// Limit values shown only on the two summary graphs, with bracket text added by
        /// DrawBasicLimit and DrawEDRLimit.
        /// </summary>
        IAmplitudeParameter m_AvgPowerUpper;
        IAmplitudeParameter m_AvgPowerLower;
        IAmplitudeParameter m_PeakPowerUpper;
        /// <summary>
        /// Peak power limit relative to the average power; it is shown instead of m_PeakPowerUpper
        /// when the radio standard is low energy.
        /// </summary>
        IRelativeAmplitudeParameter m_PeakPwrUpperRel;
        IFrequencyParameter m_ICFTUpper;
        IFrequencyParameter m_ICFTLower;
        IFrequencyParameter m_DF1AvgUpper;
        IFrequencyParameter m_DF1AvgLower;
        IFrequencyParameter m_DF2MaxLower;
        IDoubleParameter m_DF2DF1RatioLower;
        /// <summary>
        /// Drift limits come in sets for DH1, DH3, DH5 and LE packets; DrawBasicLimit shows the set
        /// that matches the detected packet type.
        /// </summary>
        IFrequencyParameter m_DH1DriftUpper;
        IFrequencyParameter m_DH1DriftLower;
        IFrequencyParameter m_DH1DriftRateUpper;
        IFrequencyParameter m_DH1DriftRateLower;
        IFrequencyParameter m_DH3DriftUpper;
        IFrequencyParameter m_DH3DriftLower;
        IFrequencyParameter m_DH3DriftRateUpper;
        IFrequencyParameter m_DH3DriftRateLower;
        IFrequencyParameter m_DH5DriftUpper;
        IFrequencyParameter m_DH5DriftLower;
        IFrequencyParameter m_DH5DriftRateUpper;
        IFrequencyParameter m_DH5DriftRateLower;
        IFrequencyParameter m_LEDriftUpper;
        IFrequencyParameter m_LEDriftLower;
        IFrequencyParameter m_LEDriftRateUpper;
        IFrequencyParameter m_LEDriftRateLower;
        IRelativeAmplitudeParameter m_RelPowerUpper;
        IRelativeAmplitudeParameter m_RelPowerLower;
        IFrequencyParameter m_FreqOffsetWIUpper;
        IFrequencyParameter m_FreqOffsetWILower;
        IFrequencyParameter m_FreqOffsetWOUpper;
        IFrequencyParameter m_FreqOffsetWOLower;
        IFrequencyParameter m_TotalFreqOffsetUpper;
        IFrequencyParameter m_TotalFreqOffsetLower;
        /// <summary>
        /// DEVM upper limits in DQPSK and D8PSK forms; DrawEDRLimit picks the form from the packet
        /// type.
        /// </summary>
        IDoubleParameter m_RmsDevmDQPSKUpper;
        IDoubleParameter m_RmsDevmD8PSKUpper;
        IDoubleParameter m_PeakDevmDQPSKUpper;
        IDoubleParameter m_PeakDevmD8PSKUpper;
        IDoubleParameter m_Pcnt99DevmDQPSKUpper;
        IDoubleParameter m_Pcnt99DevmD8PSKUpper;

        /// <summary>
        /// Shared flag behind the marker on all six graphs; its change event drives
        /// DirtyMarkerValueChanged while the control is active.
        /// </summary>
        private IBooleanParameter m_dirtyMarker;

        /// <summary>
        /// Text shown in place of a NaN double, a -1 integer, a negative payload code or a null
        /// packet type.
        /// </summary>
        string nullResult = "---";
        /// <summary>
        /// Prepended to lower limits, and rightBracket is appended to upper limits, so the two
        /// limits of a metric read as a bracketed range.
        /// </summary>
        string leftBracket = "(";
        string rightBracket = ")";

        /// <summary>
        /// Licence check done once at construction; DrawEDRMetrics uses it to show or hide the DEVM
        /// 99% rate row.
        /// </summary>
        private bool m_DEVM99Enable;

        // Constructor
        public NumericResultsMetricControl(IMeasurement parent)
        {
            // The data dictionary and dirty marker are fetched before InitParameters runs, because
            // that method reads every parameter from m_data.
            m_ParentMeas = parent;

            m_data = ((IDataContainer)m_ParentMeas).DataDictionary;
            // Fetched here rather than in InitParameters, so ControlActivate has a parameter to
            // subscribe to.
            m_dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");

            // Must come before the DefaultMetrics and ActiveControl lines, since it creates the
            // graph objects they refer to.
            InitializeComponent();

            // initial graph, register parameters
            InitParameters();

            // Read once, so a licence change after construction is not reflected in the DEVM 99%
            // rate row.
            m_DEVM99Enable = BluetoothUtilities.IsLicensed(LogicalLicenseInterfaces.BluetoothType.BRLicense);

            // set default value for metric drawing
            DefaultMetrics = m_basicMetricForDualView;
            // The basic dual-view graph is both the default metric graph and the initially focused
            // child control.
            this.ActiveControl = m_basicMetricForDualView;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, not when called from a
            // finalizer; the base class is disposed in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_basicResultMetricsSummary = new Agilent.SA.Graph.BlueTNumericResultsBasic();
            this.m_EDRResultMetricsSummary = new Agilent.SA.Graph.BlueTNumericResultsEDR();

            this.m_basicMetricForDualView = new Agilent.SA.Graph.BlueTDualViewNumericResultsBasic();
            this.m_EDRMetricForDualView = new Agilent.SA.Graph.BlueTDualViewNumericResultsEDR();

            this.m_basicMetricForQuadView = new Agilent.SA.Graph.BlueTQuadViewNumericResultsBasic();
            this.m_EDRMetricForQuadView = new Agilent.SA.Graph.BlueTQuadViewNumericResultsEDR();

            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(840, 616);

            // 
            // m_basicResultMetricsSummary
            // 
            this.m_basicResultMetricsSummary.AnnotationOn = true;
            this.m_basicResultMetricsSummary.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_basicResultMetricsSummary.CausesValidation = false;
            this.m_basicResultMetricsSummary.DirtyMarkerFont = new Font("Arial", 30);
            this.m_basicResultMetricsSummary.Location = new System.Drawing.Point(0, 0);
            this.m_basicResultMetricsSummary.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_basicResultMetricsSummary.MetricsBackColor = System.Drawing.Color.Black;
            this.m_basicResultMetricsSummary.MetricsRedColor = System.Drawing.Color.Red;
            this.m_basicResultMetricsSummary.MetricsTextColor = System.Drawing.Color.White;
            this.m_basicResultMetricsSummary.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_basicResultMetricsSummary.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_basicResultMetricsSummary.Name = "m_basicResultMetricsSummary";
            this.m_basicResultMetricsSummary.Size = new System.Drawing.Size(855, 649);
            this.m_basicResultMetricsSummary.TabIndex = 1;
            this.m_basicResultMetricsSummary.Theme = Themes.Dark;
            // 
            // m_EDRResultMetricsSummary
            // 
            this.m_EDRResultMetricsSummary.AnnotationOn = true;
            this.m_EDRResultMetricsSummary.AutoSize = true;
            this.m_EDRResultMetricsSummary.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_EDRResultMetricsSummary.CausesValidation = false;
            this.m_EDRResultMetricsSummary.DirtyMarkerFont = new Font("Arial", 30);
            this.m_EDRResultMetricsSummary.Location = new System.Drawing.Point(0, 0);
            this.m_EDRResultMetricsSummary.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_EDRResultMetricsSummary.MetricsBackColor = System.Drawing.Color.Black;
            this.m_EDRResultMetricsSummary.MetricsRedColor = System.Drawing.Color.Red;
            this.m_EDRResultMetricsSummary.MetricsTextColor = System.Drawing.Color.White;
            this.m_EDRResultMetricsSummary.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_EDRResultMetricsSummary.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_EDRResultMetricsSummary.Name = "m_EDRResultMetricsSummary";
            this.m_EDRResultMetricsSummary.Size = new System.Drawing.Size(855, 649);
            this.m_EDRResultMetricsSummary.TabIndex = 2;
            this.m_EDRResultMetricsSummary.Theme = Themes.Dark;

            // 
            // m_basicMetricForDualView
            // 
            this.m_basicMetricForDualView.AnnotationOn = true;
            this.m_basicMetricForDualView.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_basicMetricForDualView.CausesValidation = false;
            this.m_basicMetricForDualView.DirtyMarkerFont = new Font("Arial", 30);
            this.m_basicMetricForDualView.Location = new System.Drawing.Point(0, 0);
            this.m_basicMetricForDualView.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_basicMetricForDualView.MetricsBackColor = System.Drawing.Color.Black;
            this.m_basicMetricForDualView.MetricsRedColor = System.Drawing.Color.Red;
            this.m_basicMetricForDualView.MetricsTextColor = System.Drawing.Color.White;
            this.m_basicMetricForDualView.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_basicMetricForDualView.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_basicMetricForDualView.Name = "m_basicMetricForDualView";
            this.m_basicMetricForDualView.Size = new System.Drawing.Size(855, 649);
            this.m_basicMetricForDualView.TabIndex = 3;
            this.m_basicMetricForDualView.Theme = Themes.Dark;
            // 
            // m_EDRMetricForDualView
            // 
            this.m_EDRMetricForDualView.AnnotationOn = true;
            this.m_EDRMetricForDualView.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_EDRMetricForDualView.CausesValidation = false;
            this.m_EDRMetricForDualView.DirtyMarkerFont = new Font("Arial", 30);
            this.m_EDRMetricForDualView.Location = new System.Drawing.Point(0, 0);
            this.m_EDRMetricForDualView.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_EDRMetricForDualView.MetricsBackColor = System.Drawing.Color.Black;
            this.m_EDRMetricForDualView.MetricsRedColor = System.Drawing.Color.Red;
            this.m_EDRMetricForDualView.MetricsTextColor = System.Drawing.Color.White;
            this.m_EDRMetricForDualView.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_EDRMetricForDualView.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_EDRMetricForDualView.Name = "m_EDRMetricForDualView";
            this.m_EDRMetricForDualView.Size = new System.Drawing.Size(855, 649);
            this.m_EDRMetricForDualView.TabIndex = 4;
            this.m_EDRMetricForDualView.Theme = Themes.Dark;

            // 
            // m_basicMetricForQuadView
            // 
            this.m_basicMetricForQuadView.AnnotationOn = true;
            this.m_basicMetricForQuadView.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_basicMetricForQuadView.CausesValidation = false;
            this.m_basicMetricForQuadView.DirtyMarkerFont = new Font("Arial", 30);
            this.m_basicMetricForQuadView.Location = new System.Drawing.Point(0, 0);
            this.m_basicMetricForQuadView.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_basicMetricForQuadView.MetricsBackColor = System.Drawing.Color.Black;
            this.m_basicMetricForQuadView.MetricsRedColor = System.Drawing.Color.Red;
            this.m_basicMetricForQuadView.MetricsTextColor = System.Drawing.Color.White;
            this.m_basicMetricForQuadView.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_basicMetricForQuadView.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_basicMetricForQuadView.Name = "m_basicMetricForQuadView";
            this.m_basicMetricForQuadView.Size = new System.Drawing.Size(427,300);
            this.m_basicMetricForQuadView.TabIndex = 5;
            this.m_basicMetricForQuadView.Theme = Themes.Dark;
            // 
            // m_EDRMetricForQuadView
            // 
            this.m_EDRMetricForQuadView.AnnotationOn = true;
            this.m_EDRMetricForQuadView.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_EDRMetricForQuadView.CausesValidation = false;
            this.m_EDRMetricForQuadView.DirtyMarkerFont = new Font("Arial", 30);
            this.m_EDRMetricForQuadView.Location = new System.Drawing.Point(0, 0);
            this.m_EDRMetricForQuadView.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_EDRMetricForQuadView.MetricsBackColor = System.Drawing.Color.Black;
            this.m_EDRMetricForQuadView.MetricsRedColor = System.Drawing.Color.Red;
            this.m_EDRMetricForQuadView.MetricsTextColor = System.Drawing.Color.White;
            this.m_EDRMetricForQuadView.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_EDRMetricForQuadView.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_EDRMetricForQuadView.Name = "m_EDRMetricForQuadView";
            this.m_EDRMetricForQuadView.Size = new System.Drawing.Size(427,300);
            this.m_EDRMetricForQuadView.TabIndex = 6;
            this.m_EDRMetricForQuadView.Theme = Themes.Dark;


            // 
            // NumericResultsMetricControl
            // 
            this.Controls.Add(this.m_basicResultMetricsSummary);
            this.Controls.Add(this.m_EDRResultMetricsSummary);

            this.Controls.Add(this.m_basicMetricForDualView);
            this.Controls.Add(this.m_EDRMetricForDualView);

            this.Controls.Add(this.m_basicMetricForQuadView);
            this.Controls.Add(this.m_EDRMetricForQuadView);


            this.Name = "NumericResultsMetric";
            this.Size = new System.Drawing.Size(855, 649);
            this.Controls.SetChildIndex(_border, 0);
            this.Controls.SetChildIndex(m_basicResultMetricsSummary, 0);
            this.Controls.SetChildIndex(m_EDRResultMetricsSummary, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Call after construction when the control is shown, and pair it with ControlInactivate to
        /// detach the same handler.
        /// </summary>
        public void ControlActivate()
        {
            // The handler is invoked once right after subscribing, so the markers match the flag's
            // current value without waiting for a change.
            EventConnectionManager.Add(m_dirtyMarker, DirtyMarkerValueChanged);
            // force an update
            this.DirtyMarkerValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Detaches the dirty-marker handler, so later changes to the flag no longer touch the
        /// graphs until ControlActivate is called again.
        /// </summary>
        public void ControlInactivate()
        {
            EventConnectionManager.Remove(m_dirtyMarker);
        }


        /// <summary>
        /// Initial parameters either from the DataDictionary or object constructed
        /// </summary>
        private void InitParameters()
        {
            // Each field keeps the parameter object it gets here, and the draw methods later read
            // its current Value. A dictionary entry that is swapped for a new object is therefore
            // not seen, but a value changed in place is.
            m_RadioStd = (IEnumParameter)m_data.SafeGet("RadioMode");
            _LEPhy = (IEnumParameter)m_data.SafeGet("LEPhy");
            m_PayloadLength = (IIntParameterArray)m_data.SafeGet("PayloadLength");
            m_PacketType = (IEnumParameter)m_data.SafeGet("DetectPacketType");
            m_Payload = (IIntParameterArray)m_data.SafeGet("Payload");
            m_PeakPower = m_data.SafeGet<IAmplitudeParameterArray>("PeakPower");
            m_AvgPower = m_data.SafeGet<IAmplitudeParameterArray>("AvgPower");
            m_CarrierFreq = m_data.SafeGet<IFrequencyParameterArray>("CarrierFreq");
            m_DeltaF1Avg = m_data.SafeGet<IFrequencyParameterArray>("DeltaF1Avg");
            m_DeltaF1Groups = (IIntParameterArray)m_data.SafeGet("DeltaF1Groups");
            m_DeltaF2Avg = m_data.SafeGet<IFrequencyParameterArray>("DeltaF2Avg");
            m_DeltaF2Passes = (IDoubleParameterArray)m_data.SafeGet("DeltaF2Passes");
            m_Df2Df1Ratio = (IDoubleParameterArray)m_data.SafeGet("DeltaF2F1Ratio");
            m_MaxDF1Max = m_data.SafeGet<IFrequencyParameterArray>("MaxDF1Max");
            m_MaxDF2Max = m_data.SafeGet<IFrequencyParameterArray>("MaxDF2Max");
            m_MinDF1Max = m_data.SafeGet<IFrequencyParameterArray>("MinDF1Max");
            m_MinDF2Max = m_data.SafeGet<IFrequencyParameterArray>("MinDF2Max");
            m_MaxDrift = m_data.SafeGet<IFrequencyParameterArray>("MaxDrift");
            m_MaxDriftRate = m_data.SafeGet<IFrequencyParameterArray>("MaxDriftRate");
            m_OffsetOmegaI = m_data.SafeGet<IFrequencyParameterArray>("OffsetOmegaI");
            m_OffsetOmegaO = m_data.SafeGet<IFrequencyParameterArray>("OffsetOmegaO");
            m_OffsetOmegaIPlusO = m_data.SafeGet<IFrequencyParameterArray>("OffsetOmegaIPlusO");
            m_DEVMrms = (IDoubleParameterArray)m_data.SafeGet("DEVMrms");
            m_DEVMpeak = (IDoubleParameterArray)m_data.SafeGet("DEVMpeak");
            m_DEVM99Pc = (IDoubleParameterArray)m_data.SafeGet("DEVM99Pc");
            m_DEVM99PassPc = (IDoubleParameterArray)m_data.SafeGet("DEVM99PassPc");
            m_ErrorBits = (IIntParameterArray)m_data.SafeGet("ErrorBits");
            m_BER = (IDoubleParameterArray)m_data.SafeGet("BER");
            m_GFSKAvgPower = m_data.SafeGet<IAmplitudeParameterArray>("GFSKAvgPower");
            m_DPSKAvgPower = m_data.SafeGet<IAmplitudeParameterArray>("DPSKAvgPower");
            m_RelAvgPower = m_data.SafeGet<IRelativeAmplitudeParameterArray>("RelativePower");
            m_GuardInterval = m_data.SafeGet<ITimeParameterArray>("GuardInterval");

            // Test verdict parameters, all fetched as enum parameters and cast later to
            // LimitTestResult in the draw methods.
            m_AvgPowerTestUpper = (IEnumParameter)m_data.SafeGet("AvgPowerTestUpper");
            m_AvgPowerTestLower = (IEnumParameter)m_data.SafeGet("AvgPowerTestLower");
            m_PeakPowerTestUpper = (IEnumParameter)m_data.SafeGet("PeakPowerTestUpper");
            m_ICFTTestUpper = (IEnumParameter)m_data.SafeGet("ICFTTestUpper");
            m_ICFTTestLower = (IEnumParameter)m_data.SafeGet("ICFTTestLower");
            m_DF1AvgTestUpper = (IEnumParameter)m_data.SafeGet("DF1AvgTestUpper");
            m_DF1AvgTestLower = (IEnumParameter)m_data.SafeGet("DF1AvgTestLower");
            m_DF2MaxTestLower = (IEnumParameter)m_data.SafeGet("DF2MaxTestLower");
            m_DF2DF1RatioTestLower = (IEnumParameter)m_data.SafeGet("DF2DF1RatioTestLower");
            m_DriftTestUpper = (IEnumParameter)m_data.SafeGet("DriftTestUpper");
            m_DriftTestLower = (IEnumParameter)m_data.SafeGet("DriftTestLower");
            m_DriftRateTestUpper = (IEnumParameter)m_data.SafeGet("DriftRateTestUpper");
            m_DriftRateTestLower = (IEnumParameter)m_data.SafeGet("DriftRateTestLower");
            m_RelPowerTestUpper = (IEnumParameter)m_data.SafeGet("RelPowerTestUpper");
            m_RelPowerTestLower = (IEnumParameter)m_data.SafeGet("RelPowerTestLower");
            m_FreqOffsetWITestUpper = (IEnumParameter)m_data.SafeGet("FreqOffsetWITestUpper");
            m_FreqOffsetWITestLower = (IEnumParameter)m_data.SafeGet("FreqOffsetWITestLower");
            m_FreqOffsetWOTestUpper = (IEnumParameter)m_data.SafeGet("FreqOffsetWOTestUpper");
            m_FreqOffsetWOTestLower = (IEnumParameter)m_data.SafeGet("FreqOffsetWOTestLower");
            m_TotalFreqOffsetTestUpper = (IEnumParameter)m_data.SafeGet("TotalFreqOffsetTestUpper");
            m_TotalFreqOffsetTestLower = (IEnumParameter)m_data.SafeGet("TotalFreqOffsetTestLower");
            m_RmsDevmTest = (IEnumParameter)m_data.SafeGet("RmsDevmTest");
            m_PeakDevmTest = (IEnumParameter)m_data.SafeGet("PeakDevmTest");
            m_Pcnt99DevmTest = (IEnumParameter)m_data.SafeGet("Pcnt99DevmTest");

            // Limit values are fetched with the typed SafeGet overload; they are read only when a
            // summary graph is visible.
            m_AvgPowerUpper = m_data.SafeGet<IAmplitudeParameter>("AvgPowerUpper");
            m_AvgPowerLower = m_data.SafeGet<IAmplitudeParameter>("AvgPowerLower");
            m_PeakPowerUpper = m_data.SafeGet<IAmplitudeParameter>("PeakPowerUpper");
            m_PeakPwrUpperRel = m_data.SafeGet<IRelativeAmplitudeParameter>("PeakPowerRel");
            m_ICFTUpper = m_data.SafeGet<IFrequencyParameter>("ICFTUpper");
            m_ICFTLower = m_data.SafeGet<IFrequencyParameter>("ICFTLower");
            m_DF1AvgUpper = m_data.SafeGet<IFrequencyParameter>("DF1AvgUpper");
            m_DF1AvgLower = m_data.SafeGet<IFrequencyParameter>("DF1AvgLower");
            m_DF2MaxLower = m_data.SafeGet<IFrequencyParameter>("DF2MaxLower");
            m_DF2DF1RatioLower = m_data.SafeGet<IDoubleParameter>("DF2DF1RatioLower");
            m_DH1DriftUpper = m_data.SafeGet<IFrequencyParameter>("DH1DriftUpper");
            m_DH1DriftLower = m_data.SafeGet<IFrequencyParameter>("DH1DriftLower");
            m_DH1DriftRateUpper = m_data.SafeGet<IFrequencyParameter>("DH1DriftRateUpper");
            m_DH1DriftRateLower = m_data.SafeGet<IFrequencyParameter>("DH1DriftRateLower");
            m_DH3DriftUpper = m_data.SafeGet<IFrequencyParameter>("DH3DriftUpper");
            m_DH3DriftLower = m_data.SafeGet<IFrequencyParameter>("DH3DriftLower");
            m_DH3DriftRateUpper = m_data.SafeGet<IFrequencyParameter>("DH3DriftRateUpper");
            m_DH3DriftRateLower = m_data.SafeGet<IFrequencyParameter>("DH3DriftRateLower");
            m_DH5DriftUpper = m_data.SafeGet<IFrequencyParameter>("DH5DriftUpper");
            m_DH5DriftLower = m_data.SafeGet<IFrequencyParameter>("DH5DriftLower");
            m_DH5DriftRateUpper = m_data.SafeGet<IFrequencyParameter>("DH5DriftRateUpper");
            m_DH5DriftRateLower = m_data.SafeGet<IFrequencyParameter>("DH5DriftRateLower");
            m_LEDriftUpper = m_data.SafeGet<IFrequencyParameter>("LEDriftUpper");
            m_LEDriftLower = m_data.SafeGet<IFrequencyParameter>("LEDriftLower");
            m_LEDriftRateUpper = m_data.SafeGet<IFrequencyParameter>("LEDriftRateUpper");
            m_LEDriftRateLower = m_data.SafeGet<IFrequencyParameter>("LEDriftRateLower");
            m_RelPowerUpper = m_data.SafeGet<IRelativeAmplitudeParameter>("RelPowerUpper");
            m_RelPowerLower = m_data.SafeGet<IRelativeAmplitudeParameter>("RelPowerLower");
            m_FreqOffsetWIUpper = m_data.SafeGet<IFrequencyParameter>("FreqOffsetWIUpper");
            m_FreqOffsetWILower = m_data.SafeGet<IFrequencyParameter>("FreqOffsetWILower");
            m_FreqOffsetWOUpper = m_data.SafeGet<IFrequencyParameter>("FreqOffsetWOUpper");
            m_FreqOffsetWOLower = m_data.SafeGet<IFrequencyParameter>("FreqOffsetWOLower");
            m_TotalFreqOffsetUpper = m_data.SafeGet<IFrequencyParameter>("TotalFreqOffsetUpper");
            m_TotalFreqOffsetLower = m_data.SafeGet<IFrequencyParameter>("TotalFreqOffsetLower");
            m_RmsDevmDQPSKUpper = m_data.SafeGet<IDoubleParameter>("RmsDevmDQPSKUpper");
            m_RmsDevmD8PSKUpper = m_data.SafeGet<IDoubleParameter>("RmsDevmD8PSKUpper");
            m_PeakDevmDQPSKUpper = m_data.SafeGet<IDoubleParameter>("PeakDevmDQPSKUpper");
            m_PeakDevmD8PSKUpper = m_data.SafeGet<IDoubleParameter>("PeakDevmD8PSKUpper");
            m_Pcnt99DevmDQPSKUpper = m_data.SafeGet<IDoubleParameter>("Pcnt99DevmDQPSKUpper");
            m_Pcnt99DevmD8PSKUpper = m_data.SafeGet<IDoubleParameter>("Pcnt99DevmD8PSKUpper");

            // CurrentBurst drives every array index, and ViewSelect drives which graph layout
            // UpdateGraphforNumericControl shows.
            m_CurrentBurst = m_data.SafeGet<IIntParameter>("CurrentBurst");
            m_ViewSelect = (IEnumParameter)m_data.SafeGet(SAMParameterNameString.ViewSelect);

        }

        /// <summary>
        /// Hides all eleven EDR fail labels, so that each draw starts from a clean state and
        /// EnableLimitFlag only has to show failures.
        /// </summary>
        private void InitEDRPassFailIndicator(BlueTBaseNumericResultsEDR edrMetric)
        {
            // Without this reset, a fail label shown for an earlier failed burst would stay
            // visible after the test passes, because EnableLimitFlag never hides one.
            edrMetric.fail_Max_DEVMpeak.Visible = false;
            edrMetric.fail_Max_DEVMrms.Visible = false;
            edrMetric.fail_Max_OffsetI.Visible = false;
            edrMetric.fail_Max_OffsetIplusO.Visible = false;
            edrMetric.fail_Max_OffsetO.Visible = false;
            edrMetric.fail_Max_PwrRel.Visible = false;

            edrMetric.fail_Min_OffsetI.Visible = false;
            edrMetric.fail_Min_OffsetIplusO.Visible = false;
            edrMetric.fail_Min_OffsetO.Visible = false;
            edrMetric.fail_Min_PwrRel.Visible = false;
            edrMetric.fail_DEVM99.Visible = false;
        }

        /// <summary>
        /// Same reset for the thirteen basic fail labels; DrawBasicMetrics calls it right before
        /// enabling the flags that failed.
        /// </summary>
        private void InitBasicPassFailIndicator(BlueTBaseNumericResultsBasic basicMetric)
        {
            basicMetric.fail_Max_CFTolerance.Visible = false;
            basicMetric.fail_Max_DF1Avg.Visible = false;
            basicMetric.fail_Max_DriftRate.Visible = false;
            basicMetric.fail_Max_FreqDrift.Visible = false;
            basicMetric.fail_Max_PwrAvg.Visible = false;
            basicMetric.fail_Max_PwrPeak.Visible = false;
            basicMetric.fail_Min_CFTolerance.Visible = false;
            basicMetric.fail_Min_DF1Avg.Visible = false;
            basicMetric.fail_Min_DF2DF1Ratio.Visible = false;
            basicMetric.fail_Min_DF2Max.Visible = false;
            basicMetric.fail_Min_DriftRate.Visible = false;
            basicMetric.fail_Min_FreqDrift.Visible = false;
            basicMetric.fail_Min_PwrAvg.Visible = false;
        }

        /// <summary>
        /// A NaN value means no result, so "---" is shown; any other value uses the parameter's own
        /// formatted text, units included.
        /// </summary>
        private string SetDoubleValue(IDoubleParameter inputParam)
        {
            // Example: a value of NaN returns "---", while a value of 3.5 returns whatever
            // FormattedValue gives for 3.5.
            if(double.IsNaN(inputParam.Value))
            {
                return nullResult;
            }
            return inputParam.FormattedValue;
        }

        /// <summary>
        /// For integers -1 stands for no result and is shown as "---"; other negative values are
        /// still formatted as numbers.
        /// </summary>
        private string SetIntValue(IIntParameter inputParam)
        {
            if (inputParam.Value == -1)
            {
                return nullResult;
            }
            return inputParam.FormattedValue;
        }

        /// <summary>
        /// Fills one EDR graph with the current burst's values and fail flags. It returns at once
        /// for a hidden graph, so only the visible layout is updated.
        /// </summary>
        private void DrawEDRMetrics(BlueTBaseNumericResultsEDR edrMetric)
        {
            if (!edrMetric.Visible)
                return; // nothing to do

            // The DEVM 99% rate label and value are shown or hidden together, following the
            // licence result cached at construction.
            if (m_DEVM99Enable)
            {
                edrMetric.label_DEVM99Rate.Visible = true;
                edrMetric.value_DEVMRate.Visible = true;
            }
            else
            {
                edrMetric.label_DEVM99Rate.Visible = false;
                edrMetric.value_DEVMRate.Visible = false;
            }

            // A null packet type is shown as "---"; otherwise the parameter's formatted text is
            // used.
            if (m_PacketType.Value == null)
            {
                edrMetric.value_PacketType.Text = "---";
            }
            else
            {
                edrMetric.value_PacketType.Text = m_PacketType.FormattedValue;
            }

            // Four slots per burst: slot 0 holds the payload code, and slots 1 to 3 feed the max,
            // min and avg boxes. Example: burst 2 gives index 8, so the payload is read from 8 and
            // the rows from 9, 10 and 11.
            int index = 4 * m_CurrentBurst.Value;

            // Payload length has one entry per burst, so it is indexed by the burst number itself,
            // not by the four-slot offset.
            edrMetric.value_PacketLength.Text = SetIntValue(m_PayloadLength[m_CurrentBurst.Value]);

            #region Metrics Draw EDR Payload

            // A negative code means no payload result and shows "---". Specific codes map to fixed
            // pattern names, and any non-negative code not listed becomes "User Defined Bits".
            if (m_Payload[index].Value < 0)
            {
                edrMetric.value_Payload.Text = nullResult;
            }
            else if (m_Payload[index].Value == 65411)
                edrMetric.value_Payload.Text = "PRBS9";
            else if (m_Payload[index].Value == 0)
                edrMetric.value_Payload.Text = "0x00";
            else if (m_Payload[index].Value == 1)
                edrMetric.value_Payload.Text = "PRBS15";
            else if (m_Payload[index].Value == 3855)
                edrMetric.value_Payload.Text = "0x0F";
            else if (m_Payload[index].Value == 61680)
                edrMetric.value_Payload.Text = "0xF0";
            else if (m_Payload[index].Value == 65535)
                edrMetric.value_Payload.Text = "0xFF";
            else if (m_Payload[index].Value == 21845)
                edrMetric.value_Payload.Text = "0x55";
            else if (m_Payload[index].Value == 43690)
                edrMetric.value_Payload.Text = "0xAA";
            else
                edrMetric.value_Payload.Text = "User Defined Bits";

            #endregion

            #region Metrics Draw EDR Offset I, Offset O, Offset IplusO
            // Each row takes max, min and avg from slots index + 1, + 2 and + 3 of the same array.
            edrMetric.max_OffsetI.Text = SetDoubleValue(m_OffsetOmegaI[index + 1]);
            edrMetric.min_OffsetI.Text = SetDoubleValue(m_OffsetOmegaI[index + 2]);
            edrMetric.avg_OffsetI.Text = SetDoubleValue(m_OffsetOmegaI[index + 3]);

            edrMetric.max_OffsetO.Text = SetDoubleValue(m_OffsetOmegaO[index + 1]);
            edrMetric.min_OffsetO.Text = SetDoubleValue(m_OffsetOmegaO[index + 2]);
            edrMetric.avg_OffsetO.Text = SetDoubleValue(m_OffsetOmegaO[index + 3]);
                
            edrMetric.max_OffsetIplusO.Text = SetDoubleValue(m_OffsetOmegaIPlusO[index + 1]);
            edrMetric.min_OffsetIplusO.Text = SetDoubleValue(m_OffsetOmegaIPlusO[index + 2]);
            edrMetric.avg_OffsetIplusO.Text = SetDoubleValue(m_OffsetOmegaIPlusO[index + 3]);
                #endregion

                #region Metrics Draw EDR DEVM

            // Both DEVM rows follow the same max, min, avg slot order as the offset rows above.
            edrMetric.max_DEVMrms.Text = SetDoubleValue(m_DEVMrms[index + 1]);
            edrMetric.min_DEVMrms.Text = SetDoubleValue(m_DEVMrms[index + 2]);
            edrMetric.avg_DEVMrms.Text = SetDoubleValue(m_DEVMrms[index + 3]);

            edrMetric.max_DEVMpeak.Text = SetDoubleValue(m_DEVMpeak[index + 1]);
            edrMetric.min_DEVMpeak.Text = SetDoubleValue(m_DEVMpeak[index + 2]);
            edrMetric.avg_DEVMpeak.Text = SetDoubleValue(m_DEVMpeak[index + 3]);
                #endregion

                #region Metrics Draw EDR DPSK Power & GFSK Power
            // GFSK and DPSK average power rows, using the same slot order.
            edrMetric.max_PwrGFSK.Text = SetDoubleValue(m_GFSKAvgPower[index + 1]);
            edrMetric.min_PwrGFSK.Text = SetDoubleValue(m_GFSKAvgPower[index + 2]);
            edrMetric.avg_PwrGFSK.Text = SetDoubleValue(m_GFSKAvgPower[index + 3]);

            edrMetric.max_PwrDPSK.Text = SetDoubleValue(m_DPSKAvgPower[index + 1]);
            edrMetric.min_PwrDPSK.Text = SetDoubleValue(m_DPSKAvgPower[index + 2]);
            edrMetric.avg_PwrDPSK.Text = SetDoubleValue(m_DPSKAvgPower[index + 3]);
                #endregion

                #region Metrics Draw EDR Power relative
            // Relative power row; its failures are flagged by the RelPower upper and lower tests
            // further down.
            edrMetric.max_PwrRel.Text = SetDoubleValue(m_RelAvgPower[index + 1]);
            edrMetric.min_PwrRel.Text = SetDoubleValue(m_RelAvgPower[index + 2]);
            edrMetric.avg_PwrRel.Text = SetDoubleValue(m_RelAvgPower[index + 3]);
                #endregion

                #region Metrics Draw EDR Errror Bits
            // BER goes through SetDoubleValue, so NaN shows "---", while the error-bit counts
            // below use SetIntValue and the -1 rule.
            edrMetric.max_BER.Text = SetDoubleValue(m_BER[index + 1]);
            edrMetric.min_BER.Text = SetDoubleValue(m_BER[index + 2]);
            edrMetric.avg_BER.Text = SetDoubleValue(m_BER[index + 3]);

            edrMetric.max_BitError.Text = SetIntValue(m_ErrorBits[index + 1]);
            edrMetric.min_BitError.Text = SetIntValue(m_ErrorBits[index + 2]);
            edrMetric.avg_BitError.Text = SetIntValue(m_ErrorBits[index + 3]);
                #endregion

                #region Metrics Draw EDR Gaurd Interval
            // Guard interval row, read from the time-parameter array at the same offsets.
            edrMetric.max_GaurdIntvl.Text = SetDoubleValue(m_GuardInterval[index + 1]);
            edrMetric.min_GaurdIntvl.Text = SetDoubleValue(m_GuardInterval[index + 2]);
            edrMetric.avg_GaurdIntvl.Text = SetDoubleValue(m_GuardInterval[index + 3]);
                #endregion

            // The DEVM 99% value and its pass rate have one entry per burst, like payload length,
            // and are indexed by the burst number.
            edrMetric.value_DEVM99.Text = SetDoubleValue(m_DEVM99Pc[m_CurrentBurst.Value]);
            edrMetric.value_DEVMRate.Text = SetDoubleValue(m_DEVM99PassPc[m_CurrentBurst.Value]);

            // Reset before enabling: every EDR fail label is hidden first, then only the tests
            // whose verdict is FAIL turn their label back on.
            InitEDRPassFailIndicator(edrMetric);
            EnableLimitFlag((LimitTestResult)m_Pcnt99DevmTest.Value, edrMetric.fail_DEVM99);
            EnableLimitFlag((LimitTestResult)m_FreqOffsetWITestUpper.Value, edrMetric.fail_Max_OffsetI);
            EnableLimitFlag((LimitTestResult)m_FreqOffsetWITestLower.Value, edrMetric.fail_Min_OffsetI);
            EnableLimitFlag((LimitTestResult)m_FreqOffsetWOTestUpper.Value, edrMetric.fail_Max_OffsetO);
            EnableLimitFlag((LimitTestResult)m_FreqOffsetWOTestLower.Value, edrMetric.fail_Min_OffsetO);
            EnableLimitFlag((LimitTestResult)m_TotalFreqOffsetTestUpper.Value, edrMetric.fail_Max_OffsetIplusO);
            EnableLimitFlag((LimitTestResult)m_TotalFreqOffsetTestLower.Value, edrMetric.fail_Min_OffsetIplusO);
            EnableLimitFlag((LimitTestResult)m_PeakDevmTest.Value, edrMetric.fail_Max_DEVMpeak);
            EnableLimitFlag((LimitTestResult)m_RmsDevmTest.Value, edrMetric.fail_Max_DEVMrms);
            EnableLimitFlag((LimitTestResult)m_RelPowerTestUpper.Value, edrMetric.fail_Max_PwrRel);
            EnableLimitFlag((LimitTestResult)m_RelPowerTestLower.Value, edrMetric.fail_Min_PwrRel);
        }

        /// <summary>
        /// Writes limit text on the EDR summary graph; it returns early when that graph is hidden.
        /// </summary>
        private void DrawEDRLimit(BlueTNumericResultsEDR edrMetric)
        {
            if (!edrMetric.Visible)
                return; // nothing to do

            // Upper limits get a closing bracket and lower limits an opening one. Example: limits
            // 5 and -5 show as "5)" and "(-5", each in its formatted style.
            edrMetric.limit_PwrRelUpper.Text = SetDoubleValue(m_RelPowerUpper) + rightBracket;
            edrMetric.limit_PwrRelLower.Text =  leftBracket + SetDoubleValue(m_RelPowerLower);

            edrMetric.limit_OffsetIUpper.Text = SetDoubleValue(m_FreqOffsetWIUpper) + rightBracket;
            edrMetric.limit_OffsetILower.Text = leftBracket + SetDoubleValue(m_FreqOffsetWILower);

            edrMetric.limit_OffsetOUpper.Text = SetDoubleValue(m_FreqOffsetWOUpper) + rightBracket;
            edrMetric.limit_OffsetOLower.Text = leftBracket + SetDoubleValue(m_FreqOffsetWOLower);

            edrMetric.limit_OffsetIplusOUpper.Text = SetDoubleValue(m_TotalFreqOffsetUpper) + rightBracket;
            edrMetric.limit_OffsetIplusOLower.Text = leftBracket + SetDoubleValue(m_TotalFreqOffsetLower);

            // Use edr dqpsk devm limit
            if ((PacketTypeEnum)m_PacketType.Value == PacketTypeEnum.EDR_2DH1 ||
                (PacketTypeEnum)m_PacketType.Value == PacketTypeEnum.EDR_2DH3 ||
                (PacketTypeEnum)m_PacketType.Value == PacketTypeEnum.EDR_2DH5 ||
                (PacketTypeEnum)m_PacketType.Value == PacketTypeEnum.EDR_2EV3 ||
                (PacketTypeEnum)m_PacketType.Value == PacketTypeEnum.EDR_2EV5)
            {
                // DQPSK DEVM limits apply only to the five 2-Mb packet types listed above; any
                // other packet type falls to the D8PSK limits below.
                edrMetric.limit_DEVMpeakUpper.Text = SetDoubleValue(m_PeakDevmDQPSKUpper);
                edrMetric.limit_DEVMrmsUpper.Text = SetDoubleValue(m_RmsDevmDQPSKUpper);
            }
            else // use edr d8psk devm limit
            {
                edrMetric.limit_DEVMpeakUpper.Text = SetDoubleValue(m_PeakDevmD8PSKUpper);
                edrMetric.limit_DEVMrmsUpper.Text = SetDoubleValue(m_RmsDevmD8PSKUpper);
            }
        }


        /// <summary>
        /// Writes limit text on the basic summary graph; the quad and dual graphs never receive
        /// limits.
        /// </summary>
        private void DrawBasicLimit(BlueTNumericResultsBasic basicMetric)
        {
            //check if Graph is visible
            if (!basicMetric.Visible)
                return; // nothing to do

            // Average power limits use the same bracket style as the other range limits.
            basicMetric.limit_PwrAvgUpper.Text = SetDoubleValue(m_AvgPowerUpper) + rightBracket;
            basicMetric.limit_PwrAvgLower.Text = leftBracket + SetDoubleValue(m_AvgPowerLower);

            // For low energy the peak limit is relative and shown as "<value> + Avg Pwr". The
            // limit box and label6 both move 70 pixels left, from 750 to 680 and from 723 to 653,
            // to fit the longer text.
            if ((BtModeStateFactory.RadioStd)m_RadioStd.Value == BtModeStateFactory.RadioStd.CCBT_LowEnergy)
            {
                basicMetric.limit_PwrPeakUpper.Location = new System.Drawing.Point(680, 100);
                basicMetric.label6.Location = new System.Drawing.Point(653, 100);
                basicMetric.limit_PwrPeakUpper.Text = SetDoubleValue(m_PeakPwrUpperRel) + " + Avg Pwr";
            }
            else
            {
                // Other standards show the absolute peak limit and move both controls back, so
                // switching standards in either direction lands in the right place.
                basicMetric.limit_PwrPeakUpper.Location = new System.Drawing.Point(750, 100);
                basicMetric.label6.Location = new System.Drawing.Point(723, 100);
                basicMetric.limit_PwrPeakUpper.Text = SetDoubleValue(m_PeakPowerUpper);
            }

            // The carrier frequency tolerance and DF1 average limits are written as bracketed
            // ranges.
            basicMetric.limit_CFToleranceUpper.Text = SetDoubleValue(m_ICFTUpper) + rightBracket;
            basicMetric.limit_CFToleranceLower.Text = leftBracket + SetDoubleValue(m_ICFTLower);

            basicMetric.limit_DF1AvgUpper.Text = SetDoubleValue(m_DF1AvgUpper) + rightBracket;
            basicMetric.limit_DF1AvgLower.Text = leftBracket + SetDoubleValue(m_DF1AvgLower);

            // DF2/DF1 ratio and DF2 max have only lower limits, so no bracket is added.
            basicMetric.limit_DF2DF1RatioLower.Text = SetDoubleValue(m_DF2DF1RatioLower);
            basicMetric.limit_DF2MaxLower.Text = SetDoubleValue(m_DF2MaxLower);

            // The drift and drift-rate limits are chosen by packet type from the DH1, DH3, DH5 and
            // LE sets. For any other packet type these four labels keep whatever text they had
            // before.
            if ((PacketTypeEnum)m_PacketType.Value == PacketTypeEnum.DH1)
            {
                basicMetric.limit_DriftRateUpper.Text = SetDoubleValue(m_DH1DriftRateUpper) + rightBracket;
                basicMetric.limit_DriftRateLower.Text = leftBracket + SetDoubleValue(m_DH1DriftRateLower);
                basicMetric.limit_FreqDriftUpper.Text = SetDoubleValue(m_DH1DriftUpper) + rightBracket;
                basicMetric.limit_FreqDriftLower.Text = leftBracket + SetDoubleValue(m_DH1DriftLower);
            }
            else if ((PacketTypeEnum)m_PacketType.Value == PacketTypeEnum.DH3)
            {
                basicMetric.limit_DriftRateUpper.Text = SetDoubleValue(m_DH3DriftRateUpper) + rightBracket;
                basicMetric.limit_DriftRateLower.Text = leftBracket + SetDoubleValue(m_DH3DriftRateLower);
                basicMetric.limit_FreqDriftUpper.Text = SetDoubleValue(m_DH3DriftUpper) + rightBracket;
                basicMetric.limit_FreqDriftLower.Text = leftBracket + SetDoubleValue(m_DH3DriftLower);
            }
            else if ((PacketTypeEnum)m_PacketType.Value == PacketTypeEnum.DH5)
            {
                basicMetric.limit_DriftRateUpper.Text = SetDoubleValue(m_DH5DriftRateUpper) + rightBracket;
                basicMetric.limit_DriftRateLower.Text = leftBracket + SetDoubleValue(m_DH5DriftRateLower);
                basicMetric.limit_FreqDriftUpper.Text = SetDoubleValue(m_DH5DriftUpper) + rightBracket;
                basicMetric.limit_FreqDriftLower.Text = leftBracket + SetDoubleValue(m_DH5DriftLower);
            }
            else if ((PacketTypeEnum)m_PacketType.Value == PacketTypeEnum.LE1mU ||
                (PacketTypeEnum)m_PacketType.Value == PacketTypeEnum.LE1mS ||
                (PacketTypeEnum)m_PacketType.Value == PacketTypeEnum.LE2m)
            {
                basicMetric.limit_DriftRateUpper.Text = SetDoubleValue(m_LEDriftRateUpper) + rightBracket;
                basicMetric.limit_DriftRateLower.Text = leftBracket + SetDoubleValue(m_LEDriftRateLower);
                basicMetric.limit_FreqDriftUpper.Text = SetDoubleValue(m_LEDriftUpper) + rightBracket;
                basicMetric.limit_FreqDriftLower.Text = leftBracket + SetDoubleValue(m_LEDriftLower);
            }
        }

        /// <summary>
        /// Fills one basic graph for the current burst; it returns early when the graph is hidden.
        /// </summary>
        private void DrawBasicMetrics(BlueTBaseNumericResultsBasic basicMetric)
        {
            //check if Graph is visible
            if (!basicMetric.Visible)
                return; // nothing to do

            // Picks the DF2 threshold label text: low energy with the 1M or CTE PHY gives
            // "185KHz", any other LE PHY gives "370KHz", and any non-LE standard gives "115KHz".
            if ((BtModeStateFactory.RadioStd)m_RadioStd.Value == BtModeStateFactory.RadioStd.CCBT_LowEnergy)
            {
                if((BtModeStateFactory.LEPhyEnum)_LEPhy.Value == BtModeStateFactory.LEPhyEnum.CCBT_LE_Phy1M ||
                    (BtModeStateFactory.LEPhyEnum)_LEPhy.Value == BtModeStateFactory.LEPhyEnum.CCBT_LE_PhyCTE)
                    basicMetric.label_DF2vsLimit2.Text = "185KHz";
                else
                    basicMetric.label_DF2vsLimit2.Text = "370KHz";
            }
            else
            {
                basicMetric.label_DF2vsLimit2.Text = "115KHz";
            }

            // A null packet type shows "---"; otherwise the parameter's formatted text is used.
            if (m_PacketType.Value == null)
            {
                basicMetric.value_PacketType.Text = "---";
            }
            else
            {
                basicMetric.value_PacketType.Text = m_PacketType.FormattedValue;
            }

            // Same four-slot layout as the EDR graphs: slot 0 holds the payload code, and slots 1
            // to 3 feed the max, min and avg boxes.
            int index = 4 * m_CurrentBurst.Value;

            // Indexed by burst number, one entry per burst.
            basicMetric.value_PacketLength.Text = SetIntValue(m_PayloadLength[m_CurrentBurst.Value]);

            #region Metrics Draw Basic Payload

            // A negative code shows "---". LE packets use a compact code set from 0 to 7, and
            // other packets use the larger code set shared with the EDR graphs.
            if (m_Payload[index].Value < 0)
            {
                basicMetric.value_Payload.Text = nullResult;
            }
            else if ((PacketTypeEnum)m_PacketType.Value == PacketTypeEnum.LE1mU ||
                (PacketTypeEnum)m_PacketType.Value == PacketTypeEnum.LE1mS ||
                (PacketTypeEnum)m_PacketType.Value == PacketTypeEnum.LE2m)
            {
                // LE code-to-name table; any code above 7 shows "User Defined Bits".
                if (m_Payload[index].Value == 0)
                    basicMetric.value_Payload.Text = "PRBS9";
                else if (m_Payload[index].Value == 1)
                    basicMetric.value_Payload.Text = "0xF0";
                else if (m_Payload[index].Value == 2)
                    basicMetric.value_Payload.Text = "0xAA";
                else if (m_Payload[index].Value == 3)
                    basicMetric.value_Payload.Text = "PRBS15";
                else if (m_Payload[index].Value == 4)
                    basicMetric.value_Payload.Text = "0xFF";
                else if (m_Payload[index].Value == 5)
                    basicMetric.value_Payload.Text = "0x00";
                else if (m_Payload[index].Value == 6)
                    basicMetric.value_Payload.Text = "0x0F";
                else if (m_Payload[index].Value == 7)
                    basicMetric.value_Payload.Text = "0x55";
                else
                    basicMetric.value_Payload.Text = "User Defined Bits";

            }
            else
            {
                // Non-LE code-to-name table, identical to the one in DrawEDRMetrics; unlisted
                // codes show "User Defined Bits".
                if (m_Payload[index].Value == 65411)
                    basicMetric.value_Payload.Text = "PRBS9";
                else if (m_Payload[index].Value == 0)
                    basicMetric.value_Payload.Text = "0x00";
                else if (m_Payload[index].Value == 1)
                    basicMetric.value_Payload.Text = "PRBS15";
                else if (m_Payload[index].Value == 3855)
                    basicMetric.value_Payload.Text = "0x0F";
                else if (m_Payload[index].Value == 61680)
                    basicMetric.value_Payload.Text = "0xF0";
                else if (m_Payload[index].Value == 65535)
                    basicMetric.value_Payload.Text = "0xFF";
                else if (m_Payload[index].Value == 21845)
                    basicMetric.value_Payload.Text = "0x55";
                else if (m_Payload[index].Value == 43690)
                    basicMetric.value_Payload.Text = "0xAA";
                else
                    basicMetric.value_Payload.Text = "User Defined Bits";
            }

            #endregion

            #region Metrics Draw Basic Power
            // Average and peak power rows use slots index + 1, + 2 and + 3 for max, min and avg.
            basicMetric.max_PwrAvg.Text = SetDoubleValue(m_AvgPower[index + 1]);
            basicMetric.min_PwrAvg.Text = SetDoubleValue(m_AvgPower[index + 2]);
            basicMetric.avg_PwrAvg.Text = SetDoubleValue(m_AvgPower[index + 3]);

            basicMetric.max_PwrPeak.Text = SetDoubleValue(m_PeakPower[index + 1]);
            basicMetric.min_PwrPeak.Text = SetDoubleValue(m_PeakPower[index + 2]);
            basicMetric.avg_PwrPeak.Text = SetDoubleValue(m_PeakPower[index + 3]);
            #endregion
            #region Metrics Draw Basic DF1avg, DF2avg
            // DF1 and DF2 average rows use the same slot order.
            basicMetric.max_DF1Avg.Text = SetDoubleValue(m_DeltaF1Avg[index + 1]);
            basicMetric.min_DF1Avg.Text = SetDoubleValue(m_DeltaF1Avg[index + 2]);
            basicMetric.avg_DF1Avg.Text = SetDoubleValue(m_DeltaF1Avg[index + 3]);

            basicMetric.max_DF2Avg.Text = SetDoubleValue(m_DeltaF2Avg[index + 1]);
            basicMetric.min_DF2Avg.Text = SetDoubleValue(m_DeltaF2Avg[index + 2]);
            basicMetric.avg_DF2Avg.Text = SetDoubleValue(m_DeltaF2Avg[index + 3]);
            #endregion

            #region Metrics Draw Basic DF1max, df2max, df2vsDF1, DF2/DF1

            // The DF1 max and DF2 max rows read max and min from two separate arrays, and their
            // avg boxes always show "---".
            basicMetric.max_DF1Max.Text = SetDoubleValue(m_MaxDF1Max[index + 1]);
            basicMetric.min_DF1Max.Text = SetDoubleValue(m_MinDF1Max[index + 2]);
            basicMetric.avg_DF1Max.Text = "---";

            basicMetric.max_DF2Max.Text = SetDoubleValue(m_MaxDF2Max[index + 1]);
            basicMetric.min_DF2Max.Text = SetDoubleValue(m_MinDF2Max[index + 2]);
            basicMetric.avg_DF2Max.Text = "---";

            // DF2 pass rows and DF2/DF1 ratio rows, each filled from one array in max, min, avg
            // order.
            basicMetric.max_DF2vsLimit.Text = SetDoubleValue(m_DeltaF2Passes[index + 1]);
            basicMetric.min_DF2vsLimit.Text = SetDoubleValue(m_DeltaF2Passes[index + 2]);
            basicMetric.avg_DF2vsLimit.Text = SetDoubleValue(m_DeltaF2Passes[index + 3]);

            basicMetric.max_DF2DF1Ratio.Text = SetDoubleValue(m_Df2Df1Ratio[index + 1]);
            basicMetric.min_DF2DF1Ratio.Text = SetDoubleValue(m_Df2Df1Ratio[index + 2]);
            basicMetric.avg_DF2DF1Ratio.Text = SetDoubleValue(m_Df2Df1Ratio[index + 3]);
            #endregion

            #region Metrics Draw Basic df1/df2/frq drift 
            // Frequency drift and drift rate rows; all three boxes of each row come from a single
            // array.
            basicMetric.max_FreqDrift.Text = SetDoubleValue(m_MaxDrift[index + 1]);
            basicMetric.min_FreqDrift.Text = SetDoubleValue(m_MaxDrift[index + 2]);
            basicMetric.avg_FreqDrift.Text = SetDoubleValue(m_MaxDrift[index + 3]);

            basicMetric.max_DriftRate.Text = SetDoubleValue(m_MaxDriftRate[index + 1]);
            basicMetric.min_DriftRate.Text = SetDoubleValue(m_MaxDriftRate[index + 2]);
            basicMetric.avg_DriftRate.Text = SetDoubleValue(m_MaxDriftRate[index + 3]);
            #endregion

            #region Metrics Draw Basic CF Tolerance
            // Carrier frequency tolerance row. Its caption is "ICFT" for basic rate and "Freq
            // Offset" for low energy; any other standard keeps the previous caption.
            basicMetric.max_CFTolerance.Text = SetDoubleValue(m_CarrierFreq[index + 1]);
            basicMetric.min_CFTolerance.Text = SetDoubleValue(m_CarrierFreq[index + 2]);
            basicMetric.avg_CFTolerance.Text = SetDoubleValue(m_CarrierFreq[index + 3]);

            if ((BtModeStateFactory.RadioStd)m_RadioStd.Value == BtModeStateFactory.RadioStd.CCBT_BasicRate)
                basicMetric.label_CFTolerance.Text = "ICFT";
            else if ((BtModeStateFactory.RadioStd)m_RadioStd.Value == BtModeStateFactory.RadioStd.CCBT_LowEnergy)
                basicMetric.label_CFTolerance.Text = "Freq Offset";
            #endregion
			
            // Every basic fail label is reset first, so only tests that currently report FAIL end
            // up visible.
            InitBasicPassFailIndicator(basicMetric);
            EnableLimitFlag((LimitTestResult)m_AvgPowerTestUpper.Value, basicMetric.fail_Max_PwrAvg);
            EnableLimitFlag((LimitTestResult)m_AvgPowerTestLower.Value, basicMetric.fail_Min_PwrAvg);
            EnableLimitFlag((LimitTestResult)m_PeakPowerTestUpper.Value, basicMetric.fail_Max_PwrPeak);
            EnableLimitFlag((LimitTestResult)m_DF1AvgTestUpper.Value, basicMetric.fail_Max_DF1Avg);
            EnableLimitFlag((LimitTestResult)m_DF1AvgTestLower.Value, basicMetric.fail_Min_DF1Avg);
            EnableLimitFlag((LimitTestResult)m_DF2MaxTestLower.Value, basicMetric.fail_Min_DF2Max);
            EnableLimitFlag((LimitTestResult)m_DF2DF1RatioTestLower.Value, basicMetric.fail_Min_DF2DF1Ratio);
            EnableLimitFlag((LimitTestResult)m_DriftTestUpper.Value, basicMetric.fail_Max_FreqDrift);
            EnableLimitFlag((LimitTestResult)m_DriftTestLower.Value, basicMetric.fail_Min_FreqDrift);
            EnableLimitFlag((LimitTestResult)m_DriftRateTestUpper.Value, basicMetric.fail_Max_DriftRate);
            EnableLimitFlag((LimitTestResult)m_DriftRateTestLower.Value, basicMetric.fail_Min_DriftRate);
            EnableLimitFlag((LimitTestResult)m_ICFTTestUpper.Value, basicMetric.fail_Max_CFTolerance);
            EnableLimitFlag((LimitTestResult)m_ICFTTestLower.Value, basicMetric.fail_Min_CFTolerance);
        }

        /// <summary>
        /// Redraws the current results after a measurement update. EDR fills the three EDR graphs,
        /// and any other standard fills the three basic graphs; each draw skips a hidden graph.
        /// </summary>
        public void DrawResults()
        {
            // Call UpdateGraphforNumericControl first after a view or standard change, because
            // visibility decides which of these calls do any work.
            if ((BtModeStateFactory.RadioStd)m_RadioStd.Value == BtModeStateFactory.RadioStd.CCBT_EDR)
            {
                DrawEDRMetrics(m_EDRMetricForQuadView);
                DrawEDRMetrics(m_EDRMetricForDualView);
                DrawEDRMetrics(m_EDRResultMetricsSummary);
                // Limits go only to the summary graph, which is the only layout that shows them.
                DrawEDRLimit(m_EDRResultMetricsSummary);
            }
            else
            {
                DrawBasicMetrics(m_basicMetricForQuadView);
                DrawBasicMetrics(m_basicMetricForDualView);
                DrawBasicMetrics(m_basicResultMetricsSummary);
                DrawBasicLimit(m_basicResultMetricsSummary);
            }
            
            // The EDR summary's back colour is used in both branches; InitializeComponent sets it
            // to black.
            this.BackColor = m_EDRResultMetricsSummary.MetricsBackColor;
            this.Invalidate();
        }

        /// <summary>
        /// Shows the label in red when the verdict is FAIL and does nothing for any other verdict.
        /// Hiding is left to the InitPassFailIndicator methods that run first.
        /// </summary>
        private void EnableLimitFlag(LimitTestResult limit, Label label)
        {
            if (limit == LimitTestResult.FAIL)
            {
                label.Visible = true;
                label.ForeColor = Color.Red;
            }
        }
        /// <summary>
        /// Runs on every dirty-marker change while the control is active, and once from
        /// ControlActivate. It wraps the six updates in a MethodInvoker passed to
        /// ControlsHelper.SafeBeginInvoke with this control.
        /// </summary>
        private void DirtyMarkerValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                UpdateDirtyMarker(m_EDRResultMetricsSummary);
                UpdateDirtyMarker(m_EDRMetricForDualView);
                UpdateDirtyMarker(m_EDRMetricForQuadView);
                UpdateDirtyMarker(m_basicResultMetricsSummary);
                UpdateDirtyMarker(m_basicMetricForDualView);
                UpdateDirtyMarker(m_basicMetricForQuadView);
        }));
        }

        /// <summary>
        /// Copies the shared flag to the graph's marker even when the graph is hidden, so a graph
        /// made visible later already shows the right state.
        /// </summary>
        internal void UpdateDirtyMarker(MetricsDisplayBase graph)
        {
            // Only a visible graph is repainted; a hidden one picks up the new marker when it is
            // next shown.
            graph.DirtyMarker.Visible = m_dirtyMarker.Value;
            if (graph.Visible)
            {
                graph.Invalidate(false);
            }
        }

        /// <summary>
        /// Shows exactly one graph for basic rate, low energy or EDR and hides the other five. Quad
        /// and Numeric select their own layouts, and any other view value selects the dual layout.
        /// Any other radio standard leaves visibility unchanged.
        /// </summary>
        public void UpdateGraphforNumericControl()
        {
            // Basic rate and low energy share the basic graphs; they differ only in labels and
            // limits chosen inside DrawBasicMetrics and DrawBasicLimit.
            if ((BtModeStateFactory.RadioStd)m_RadioStd.Value == BtModeStateFactory.RadioStd.CCBT_BasicRate || (BtModeStateFactory.RadioStd)m_RadioStd.Value == BtModeStateFactory.RadioStd.CCBT_LowEnergy)
            {
                // hide all edr metric graphs
                m_EDRMetricForQuadView.Visible = false;
                // All EDR graphs are hidden before a basic graph is chosen, so at most one graph
                // is visible when this branch ends.
                m_EDRMetricForDualView.Visible = false;
                m_EDRResultMetricsSummary.Visible = false;

                // show one of the basic metric graph
                if ((ViewSelect)m_ViewSelect.Value == ViewSelect.Quad)
                {
                    // Quad view shows the half-size basic graph, which is 427 by 300 against 855
                    // by 649 for the others.
                    m_basicMetricForQuadView.Visible = true;
                    m_basicMetricForDualView.Visible = false;
                    m_basicResultMetricsSummary.Visible = false;
                }
                else if ((ViewSelect)m_ViewSelect.Value == ViewSelect.Numeric)
                {
                    // Numeric view shows the basic summary, the only basic graph that
                    // DrawBasicLimit fills with limits.
                    m_basicResultMetricsSummary.Visible = true;
                    m_basicMetricForQuadView.Visible = false;
                    m_basicMetricForDualView.Visible = false;
                }
                else
                {
                    // Dual view and any other view value fall here, showing the default basic
                    // dual-view graph.
                    m_basicMetricForDualView.Visible = true;
                    m_basicMetricForQuadView.Visible = false;
                    m_basicResultMetricsSummary.Visible = false;
                }
            }
            else if ((BtModeStateFactory.RadioStd)m_RadioStd.Value == BtModeStateFactory.RadioStd.CCBT_EDR)
            {
                // hide all basic metric graphs
                m_basicMetricForQuadView.Visible = false;
                // All basic graphs are hidden for EDR, so DrawBasicMetrics returns early for each
                // of them.
                m_basicMetricForDualView.Visible = false;
                m_basicResultMetricsSummary.Visible = false;


                // show one of the edr metric graph
                if ((ViewSelect)m_ViewSelect.Value == ViewSelect.Quad)
                {
                    // Quad view shows the half-size EDR graph.
                    m_EDRMetricForQuadView.Visible = true;
                    m_EDRMetricForDualView.Visible = false;
                    m_EDRResultMetricsSummary.Visible = false;
                }
                else if ((ViewSelect)m_ViewSelect.Value == ViewSelect.Numeric)
                {
                    // Numeric view shows the EDR summary, which DrawEDRLimit fills with limits.
                    m_EDRResultMetricsSummary.Visible = true;
                    m_EDRMetricForDualView.Visible = false;
                    m_EDRMetricForQuadView.Visible = false;
                }
                else
                {
                    // Dual view and any other view value show the EDR dual-view graph.
                    m_EDRMetricForDualView.Visible = true;
                    m_EDRMetricForQuadView.Visible = false;
                    m_EDRResultMetricsSummary.Visible = false;
                }
            }
        }
    }
}
