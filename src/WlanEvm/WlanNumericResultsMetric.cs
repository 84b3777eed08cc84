/*
 * Shows the numeric summary of a WLAN modulation measurement on one of two stacked result panels,
 * a DSSS panel or an OFDM panel, chosen from the radio standard parameter. The constructor caches
 * parameters from the parent measurement's data dictionary and hides every fail indicator.
 * ControlActivate then subscribes to the radio standard and dirty marker parameters and runs both
 * handlers once, so the visible panel and the marker match the current values. DrawResults copies
 * formatted results from the dictionary into the active panel's labels and ends by calling
 * limitTest, which shows or hides fail indicators from boolean status parameters.
 * ControlInactivate removes the subscriptions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Data;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.WlanEvm
{
    /// <summary>
    /// The empty designer category keeps the forms designer from opening this class in design view,
    /// even though InitializeComponent below is laid out in designer style.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class WlanNumericResultsMetric : ResultControl
    {
        System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Owning measurement; only its DataDictionary is used, and it is read once in the
        /// constructor.
        /// </summary>
        private IMeasurement m_ParentMeas;
        private Agilent.SA.Graph.WLANNumericResultsOFDM m_OFDMResultMetricsSummary;
        private Agilent.SA.Graph.WLANNumericResultsDSSS m_DSSSResultMetricsSummary;
        /// <summary>
        /// Shared data dictionary of the parent measurement; every displayed value, limit and
        /// status flag is read from it by name.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// Radio standard selector. DrawResults, limitTest and RadioStdValueChanged all compare it
        /// against DSSS in the same way, so the visible panel, the drawn text and the fail
        /// indicators all follow one rule: DSSS picks the DSSS panel, and any other value picks the
        /// OFDM panel.
        /// </summary>
        private IEnumParameter m_radioStd  = null;
        /// <summary>
        /// Detected DSSS modulation format, which GetDsssModFormatDisplay turns into display text.
        /// </summary>
        private IEnumParameter m_DSSSActuralModeFormat = null;
        /// <summary>
        /// Fail flags cached by InitParameters. RmsEvm, FreqError and ClockError serve both
        /// standards, KchipsEVM and CarrSuppress serve only DSSS, and IQOffset serves only OFDM.
        /// </summary>
        private IBooleanParameter m_RmsEvmFailStatus = null;
        private IBooleanParameter m_FreqErrorFailStatus = null;
        private IBooleanParameter m_ClockErrorFailStatus = null;
        private IBooleanParameter m_IQOffsetFailStatus = null;
        private IBooleanParameter m_KchipsEVMFailStatus = null;
        private IBooleanParameter m_CarrSuppressFailStatus = null;
        /// <summary>
        /// Dirty marker flag subscribed to in ControlActivate; the handler itself re-reads the
        /// parameter by name instead of using this field.
        /// </summary>
        private IBooleanParameter m_dirtyMarker = null;
        /// <summary>
        /// Standard mode, used only in the OFDM branch of DrawResults to pick out the 1 MHz narrow
        /// band and HE cases.
        /// </summary>
        private IEnumParameter m_stdMode = null;

        /// <summary>
        /// Order matters here: InitializeComponent must create both summary panels before
        /// InitPassFailIndicator touches their indicators, and m_data must be set before any
        /// parameter lookup. No event handlers are attached yet; that happens in ControlActivate.
        /// </summary>
        public WlanNumericResultsMetric(IMeasurement parent)
        {
            InitializeComponent();
            m_ParentMeas = parent;
            m_data = m_ParentMeas.DataDictionary;

            // The radio standard, standard mode and dirty marker are looked up by literal key,
            // while InitParameters uses NameStrings constants.
            m_radioStd = m_data.SafeGet<IEnumParameter>("WLANRadioStd");
            m_stdMode = m_data.SafeGet<IEnumParameter>("ofdm11acStdMode");

            m_dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");

            InitParameters();
            InitPassFailIndicator();
            // The OFDM panel is handed to the base class as the default metrics view, whatever the
            // radio standard is at construction.
            DefaultMetrics = m_OFDMResultMetricsSummary;
        }

        /// <summary>
        /// Standard dispose pattern: the designer container is released only on an explicit dispose
        /// (disposing true), and the base class runs in every case so ResultControl can free its
        /// own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Builds both summary panels with the same dark colours and size, both placed at (0,0), so
        /// they cover the same area and only visibility decides which one is seen. Each
        /// SetChildIndex call moves a control to index 0 in turn (border, then DSSS, then OFDM).
        /// That leaves OFDM at the front, DSSS behind it and the border at the back. Layout is
        /// suspended while the properties are set and resumed once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_OFDMResultMetricsSummary = new Agilent.SA.Graph.WLANNumericResultsOFDM();
            this.m_DSSSResultMetricsSummary = new Agilent.SA.Graph.WLANNumericResultsDSSS();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(840, 616);
            // 
            // m_OFDMResultMetricsSummary
            // 
            this.m_OFDMResultMetricsSummary.AnnotationOn = true;
            this.m_OFDMResultMetricsSummary.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_OFDMResultMetricsSummary.CausesValidation = false;
            this.m_OFDMResultMetricsSummary.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_OFDMResultMetricsSummary.Location = new System.Drawing.Point(0, 0);
            this.m_OFDMResultMetricsSummary.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_OFDMResultMetricsSummary.MetricsBackColor = System.Drawing.Color.Black;
            this.m_OFDMResultMetricsSummary.MetricsRedColor = System.Drawing.Color.Red;
            this.m_OFDMResultMetricsSummary.MetricsTextColor = System.Drawing.Color.White;
            this.m_OFDMResultMetricsSummary.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_OFDMResultMetricsSummary.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_OFDMResultMetricsSummary.Name = "m_OFDMResultMetricsSummary";
            this.m_OFDMResultMetricsSummary.Size = new System.Drawing.Size(855, 649);
            this.m_OFDMResultMetricsSummary.TabIndex = 1;
            this.m_OFDMResultMetricsSummary.Theme = Agilent.SA.Types.Themes.Dark;

            // 
            // m_DSSSResultMetricsSummary
            // 
            this.m_DSSSResultMetricsSummary.AnnotationOn = true;
            this.m_DSSSResultMetricsSummary.AutoSize = true;
            this.m_DSSSResultMetricsSummary.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_DSSSResultMetricsSummary.CausesValidation = false;
            this.m_DSSSResultMetricsSummary.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_DSSSResultMetricsSummary.Location = new System.Drawing.Point(0, 0);
            this.m_DSSSResultMetricsSummary.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_DSSSResultMetricsSummary.MetricsBackColor = System.Drawing.Color.Black;
            this.m_DSSSResultMetricsSummary.MetricsRedColor = System.Drawing.Color.Red;
            this.m_DSSSResultMetricsSummary.MetricsTextColor = System.Drawing.Color.White;
            this.m_DSSSResultMetricsSummary.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_DSSSResultMetricsSummary.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_DSSSResultMetricsSummary.Name = "m_DSSSResultMetricsSummary";
            this.m_DSSSResultMetricsSummary.Size = new System.Drawing.Size(855, 649);
            this.m_DSSSResultMetricsSummary.TabIndex = 1;
            this.m_DSSSResultMetricsSummary.Theme = Agilent.SA.Types.Themes.Dark;

            //
            // WlanNumericResultsMetric
            // 
            this.Controls.Add(this.m_OFDMResultMetricsSummary);
            this.Controls.Add(this.m_DSSSResultMetricsSummary);
            this.Name = "WlanNumericResultsMetric";
            this.Size = new System.Drawing.Size(855, 649);
            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_DSSSResultMetricsSummary, 0);
            this.Controls.SetChildIndex(this.m_OFDMResultMetricsSummary, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Subscribes to both parameters, then calls each handler once with this as sender; a
        /// subscription alone would leave the panels in whatever state they had before activation.
        /// The radio standard goes first so the right panel is chosen. Both handlers pass their
        /// work to ControlsHelper.SafeBeginInvoke instead of acting inline.
        /// </summary>
        public void ControlActivate()
        {
            EventConnectionManager.Add(m_dirtyMarker, DirtyMarkerValueChanged);
            EventConnectionManager.Add(m_radioStd, RadioStdValueChanged);
            RadioStdValueChanged(this, EventArgs.Empty);
            DirtyMarkerValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Pairs with ControlActivate: after this call, changes to the radio standard or dirty
        /// marker no longer update the panels until the next activation.
        /// </summary>
        public void ControlInactivate()
        {
            EventConnectionManager.Remove(m_dirtyMarker);
            EventConnectionManager.Remove(m_radioStd);
        }

        /// <summary>
        /// Caches the fail status parameters and the detected DSSS format once. DrawResults and the
        /// DSSS branch of limitTest read these references on every refresh, so they depend on the
        /// dictionary keeping the same parameter objects for the life of the control.
        /// </summary>
        private void InitParameters()
        {
            m_RmsEvmFailStatus = m_data.SafeGet<IBooleanParameter>(NameStrings.RmsEvmFailStatus);
            m_FreqErrorFailStatus = m_data.SafeGet<IBooleanParameter>(NameStrings.FreqErrorFailStatus);
            m_ClockErrorFailStatus = m_data.SafeGet<IBooleanParameter>(NameStrings.ClockErrorFailStatus);
            m_IQOffsetFailStatus = m_data.SafeGet<IBooleanParameter>(NameStrings.IQOffsetFailStatus);
            m_CarrSuppressFailStatus = m_data.SafeGet<IBooleanParameter>(NameStrings.RfCarrSuppFailStatus);
            m_KchipsEVMFailStatus = m_data.SafeGet<IBooleanParameter>(NameStrings.ChipsEvmFailStatus);
            m_DSSSActuralModeFormat = m_data.SafeGet<IEnumParameter>(NameStrings.DSSSActuralModeFormat);
        }

        /// <summary>
        /// Starts with every fail indicator hidden on both panels, so nothing red shows before the
        /// first limitTest. The DSSS panel has five indicators and the OFDM panel four, which match
        /// the flags limitTest checks for each standard.
        /// </summary>
        private void InitPassFailIndicator()
        {
            m_DSSSResultMetricsSummary.Fail_Max_Clock.Visible = false;
            m_DSSSResultMetricsSummary.Fail_Avg_EVM.Visible = false;
            m_DSSSResultMetricsSummary.Fail_Max_Freq.Visible = false;
            m_DSSSResultMetricsSummary.Fail_Avg_Kchips_EVM.Visible = false;
            m_DSSSResultMetricsSummary.Fail_Avg_Carr_Suppress.Visible = false;

            m_OFDMResultMetricsSummary.Fail_Max_Clock.Visible = false;
            m_OFDMResultMetricsSummary.Fail_Avg_EVM.Visible = false;
            m_OFDMResultMetricsSummary.Fail_Max_Freq.Visible = false;
            m_OFDMResultMetricsSummary.Fail_Avg_IQ_Offset.Visible = false;
        }

        /// <summary>
        /// Refreshes the labels of the panel that matches the current radio standard. The other
        /// panel is left untouched and keeps whatever was last drawn on it. Nearly every field
        /// follows one pattern: GetFormattedValue is called on m_data with a result key, "Array"
        /// and -1, and the result goes into one label's Text. m_radioStd, and for OFDM also
        /// m_stdMode, must be non-null here, because their values are cast without a check.
        /// </summary>
        public void DrawResults()
        {

            if (((WLANRadioStandard)m_radioStd.Value) == WLANRadioStandard.DSSS)
            {
                #region DSSS show
                // EVM rows: average, maximum and limit, followed by peak EVM and the index at
                // which the maximum peak occurs.
                this.m_DSSSResultMetricsSummary.Avg_EVM.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.RmsEvmAvg, "Array", -1));
                this.m_DSSSResultMetricsSummary.Max_EVM.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.RmsEvmMax, "Array", -1));
                this.m_DSSSResultMetricsSummary.Limit_EVM.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.LimitRmsEvm, "Array", -1));

                this.m_DSSSResultMetricsSummary.Avg_Peak_EVM.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PeakEvmAvg, "Array", -1));
                this.m_DSSSResultMetricsSummary.Max_Peak_EVM.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PeakEvmMax, "Array", -1));
                this.m_DSSSResultMetricsSummary.Max_Peak_EVM_Index.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.MaxPeakEvmIndex, "Array", -1));

                // With network input, the average and maximum frequency error are shown as "---".
                // The frequency error limit below is drawn in either case.
                if (IoUtils.InputPortValue == SignalInput.Network)
                {
                    this.m_DSSSResultMetricsSummary.Avg_Freq.Text = "---";
                    this.m_DSSSResultMetricsSummary.Max_Freq.Text = "---";
                }
                else
                {
                    // Frequency and clock error values go through ShowClockError, which takes the
                    // parameter object itself instead of a key.
                    this.m_DSSSResultMetricsSummary.Avg_Freq.Text =
                        Utilities.ShowClockError(m_data.SafeGet<IDoubleParameter>(NameStrings.FreqErrorAvgPpm));
                    this.m_DSSSResultMetricsSummary.Max_Freq.Text =
                        Utilities.ShowClockError(m_data.SafeGet<IDoubleParameter>(NameStrings.FreqErrorMaxPpm));
                }
                this.m_DSSSResultMetricsSummary.Limit_Freq.Text =
                    Utilities.ShowClockError(m_data.SafeGet<IDoubleParameter>(NameStrings.LimitFreqError));
                
                this.m_DSSSResultMetricsSummary.Avg_Clock.Text =
                    Utilities.ShowClockError(m_data.SafeGet<IDoubleParameter>(NameStrings.ClockErrorAvg));
                this.m_DSSSResultMetricsSummary.Max_Clock.Text =
                    Utilities.ShowClockError(m_data.SafeGet<IDoubleParameter>(NameStrings.ClockErrorMax));
                this.m_DSSSResultMetricsSummary.Limit_Clock.Text =
                    Utilities.ShowClockError(m_data.SafeGet<IDoubleParameter>(NameStrings.LimitClockError));

                this.m_DSSSResultMetricsSummary.Avg_IQ_Offset.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.IQOffsetAvg, "Array", -1));
                this.m_DSSSResultMetricsSummary.Max_IQ_Offset.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.IQOffsetMax, "Array", -1));
                
                this.m_DSSSResultMetricsSummary.Avg_Gain_Imb.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.GainImbalanceAvg, "Array", -1));
                this.m_DSSSResultMetricsSummary.Max_Gain_Imb.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.GainImbalanceMax, "Array", -1));
                
                this.m_DSSSResultMetricsSummary.Avg_Quad.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.QuadrErrorAvg, "Array", -1));
                this.m_DSSSResultMetricsSummary.Max_Quad.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.QuadrErrorMax, "Array", -1));
                
                // The chip EVM row has average, maximum and limit; its fail indicator is driven by
                // m_KchipsEVMFailStatus in limitTest.
                this.m_DSSSResultMetricsSummary.Avg_Kchips_EVM.Text =
                String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.ChipPeakEvmAvg, "Array", -1));
                this.m_DSSSResultMetricsSummary.Max_Kchips_EVM.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.ChipPeakEvmMax, "Array", -1));
                this.m_DSSSResultMetricsSummary.Limit_Kchips_EVM.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.LimitChipsEvm, "Array", -1));
                
                this.m_DSSSResultMetricsSummary.Avg_RMS_Mag_Err.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.RmsMagErrorAvg, "Array", -1));
                this.m_DSSSResultMetricsSummary.Max_RMS_Mag_Err.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.RmsMagErrorMax, "Array", -1));
                
                this.m_DSSSResultMetricsSummary.Avg_Peak_Mag_Err.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PeakMagErrorAvg, "Array", -1));
                this.m_DSSSResultMetricsSummary.Max_Peak_Mag_Err.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PeakMagErrorMax, "Array", -1));
                this.m_DSSSResultMetricsSummary.Max_Peak_Mag_Err_Index.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.MaxPeakMagErrorIndex, "Array", -1));
                
                this.m_DSSSResultMetricsSummary.Avg_RMS_Phase_Err.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.RmsPhaseErrorAvg, "Array", -1));
                this.m_DSSSResultMetricsSummary.Max_RMS_Phase_Err.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.RmsPhaseErrorMax, "Array", -1));
               
                this.m_DSSSResultMetricsSummary.Avg_Peak_Phase_Err.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PeakPhaseErrorAvg, "Array", -1));
                this.m_DSSSResultMetricsSummary.Max_Peak_Phase_Err.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PeakPhaseErrorMax, "Array", -1));
                this.m_DSSSResultMetricsSummary.Max_Peak_Phase_Err_Index.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.MaxPeakPhaseErrorIndex, "Array", -1));
                
                // Carrier suppression shows a minimum instead of a maximum beside the average and
                // the limit.
                this.m_DSSSResultMetricsSummary.Avg_Carr_Suppress.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.CarrSupprAvg, "Array", -1));
                this.m_DSSSResultMetricsSummary.Min_Carrier_Suppress.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.CarrSupprMin, "Array", -1));
                this.m_DSSSResultMetricsSummary.Limit_Carr_Suppress.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.LimitRfCarrSuppress, "Array", -1));
                
                // The burst power and peak to average ratio rows list the maximum before the
                // average, the reverse of the rows above.
                this.m_DSSSResultMetricsSummary.Max_Avg_Burst_Pwr.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.AvgBurstPowerMax, "Array", -1));
                this.m_DSSSResultMetricsSummary.Avg_Avg_Burst_Pwr.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.AvgBurstPowerAvg, "Array", -1));
                this.m_DSSSResultMetricsSummary.Max_Peak_Burst_Pwr.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PeakBurstPowerMax, "Array", -1));
                this.m_DSSSResultMetricsSummary.Avg_Peak_Burst_Pwr.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PeakBurstPowerAvg, "Array", -1));
                
                this.m_DSSSResultMetricsSummary.Max_PAR.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PeakToAvgRatioMax, "Array", -1));
                this.m_DSSSResultMetricsSummary.Avg_PAR.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PeakToAvgRatioAvg, "Array", -1));

                // Modulation format is the only DSSS field not taken from GetFormattedValue: the
                // enum value is cast to WLAN11bgModFormat and mapped to short text, for example
                // Cck55M to "CCK5.5".
                this.m_DSSSResultMetricsSummary.Modulation_Format.Text =
                    GetDsssModFormatDisplay((WLAN11bgModFormat)m_DSSSActuralModeFormat.Value);
                this.m_DSSSResultMetricsSummary.Bit_Rate.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.ActuralDataRate, "Array", -1));
                #endregion DSSS Show
                // Fail indicators are updated after the text, so both reflect the same refresh.
                limitTest();
            }        
            else
            {
                // Read once, so both standard mode checks below (narrow band and HE) use the same
                // value.
                StdModeEnum stdmode = (StdModeEnum)m_stdMode.Value;
                #region OFDM Show
                this.m_OFDMResultMetricsSummary.Avg_EVM.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.RmsEvmAvg, "Array", -1));
                this.m_OFDMResultMetricsSummary.Max_EVM.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.RmsEvmMax, "Array", -1));
                // A limit whose magnitude is below 0.001 counts as no limit and is shown as "N/A".
                // For example, 0.0005 or -0.0005 shows "N/A", while 0.5 shows the formatted limit.
                // The test uses the raw double, but the shown text comes from GetFormattedValue.
                if (Math.Abs(m_data.SafeGet<IDoubleParameter>(NameStrings.LimitOFDMRmsEvm).Value) < 0.001)
                {
                    this.m_OFDMResultMetricsSummary.Limit_EVM.Text = "    N/A";
                }
                else
                {
                    this.m_OFDMResultMetricsSummary.Limit_EVM.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.LimitOFDMRmsEvm, "Array", -1));
                }


                this.m_OFDMResultMetricsSummary.Avg_Peak_EVM.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PeakEvmAvg, "Array", -1));
                this.m_OFDMResultMetricsSummary.Max_Peak_EVM.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PeakEvmMax, "Array", -1));
                this.m_OFDMResultMetricsSummary.Max_Peak_EVM_Index.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.MaxPeakEvmIndex, "Array", -1));


                // Pilot and data EVM rows exist only on the OFDM panel.
                this.m_OFDMResultMetricsSummary.Avg_Pilot_EVM.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PilotEvmAvg, "Array", -1));
                this.m_OFDMResultMetricsSummary.Max_Pilot_EVM.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PilotEvmMax, "Array", -1));
                this.m_OFDMResultMetricsSummary.Avg_Data_EVM.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.DataEvmAvg, "Array", -1));
                this.m_OFDMResultMetricsSummary.Max_Data_EVM.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.DataEvmMax, "Array", -1));

                // Same network input rule as in the DSSS branch.
                if (IoUtils.InputPortValue == SignalInput.Network)
                {
                    this.m_OFDMResultMetricsSummary.Avg_Freq.Text = "---";
                    this.m_OFDMResultMetricsSummary.Max_Freq.Text = "---";
                }
                else
                {
                    this.m_OFDMResultMetricsSummary.Avg_Freq.Text =
                        Utilities.ShowClockError(m_data.SafeGet<IDoubleParameter>(NameStrings.FreqErrorAvgPpm));
                    this.m_OFDMResultMetricsSummary.Max_Freq.Text =
                        Utilities.ShowClockError(m_data.SafeGet<IDoubleParameter>(NameStrings.FreqErrorMaxPpm));
                }
                this.m_OFDMResultMetricsSummary.Limit_Freq.Text =
                    Utilities.ShowClockError(m_data.SafeGet<IDoubleParameter>(NameStrings.LimitFreqError));

                this.m_OFDMResultMetricsSummary.Avg_Clock.Text =
                    Utilities.ShowClockError(m_data.SafeGet<IDoubleParameter>(NameStrings.ClockErrorAvg));
                this.m_OFDMResultMetricsSummary.Max_Clock.Text =
                    Utilities.ShowClockError(m_data.SafeGet<IDoubleParameter>(NameStrings.ClockErrorMax));
                this.m_OFDMResultMetricsSummary.Limit_Clock.Text =
                    Utilities.ShowClockError(m_data.SafeGet<IDoubleParameter>(NameStrings.LimitClockError));

                // OFDM also shows an IQ offset limit, which pairs with the IQ offset fail
                // indicator in limitTest; DSSS shows only the average and the maximum.
                this.m_OFDMResultMetricsSummary.Avg_IQ_Offset.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.IQOffsetAvg, "Array", -1));
                this.m_OFDMResultMetricsSummary.Max_IQ_Offset.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.IQOffsetMax, "Array", -1));
                this.m_OFDMResultMetricsSummary.Limit_IQ_Offset.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.LimitIQOffset, "Array", -1));

                this.m_OFDMResultMetricsSummary.Avg_Gain_Imb.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.GainImbalanceAvg, "Array", -1));
                this.m_OFDMResultMetricsSummary.Max_Gain_Imb.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.GainImbalanceMax, "Array", -1));

                this.m_OFDMResultMetricsSummary.Avg_Quad.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.QuadrErrorAvg, "Array", -1));
                this.m_OFDMResultMetricsSummary.Max_Quad.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.QuadrErrorMax, "Array", -1));

                this.m_OFDMResultMetricsSummary.Max_Avg_Burst_Pwr.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.AvgBurstPowerMax, "Array", -1));
                this.m_OFDMResultMetricsSummary.Avg_Avg_Burst_Pwr.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.AvgBurstPowerAvg, "Array", -1));
                this.m_OFDMResultMetricsSummary.Max_Peak_Burst_Pwr.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PeakBurstPowerMax, "Array", -1));
                this.m_OFDMResultMetricsSummary.Avg_Peak_Burst_Pwr.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PeakBurstPowerAvg, "Array", -1));

                this.m_OFDMResultMetricsSummary.Max_PAR.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PeakToAvgRatioMax, "Array", -1));
                this.m_OFDMResultMetricsSummary.Avg_PAR.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PeakToAvgRatioAvg, "Array", -1));

                // In the 1 MHz narrow band mode, both modulation format and bit rate show "---";
                // every other mode draws both from the dictionary.
                if (StdModeEnum.Draft11ahNarrowBand1MHz == stdmode)
                {
                    this.m_OFDMResultMetricsSummary.Modulation_Format.Text = "---";
                    this.m_OFDMResultMetricsSummary.Bit_Rate.Text = "---";
                }
                else
                {
                    this.m_OFDMResultMetricsSummary.Modulation_Format.Text =
                        String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.OFDMActuralModeFormat, "Array", -1));
                    this.m_OFDMResultMetricsSummary.Bit_Rate.Text =
                        String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.ActuralDataRate, "Array", -1));
                }

                // The rate unit depends on the radio standard, not on the standard mode: 11ah
                // reads Kbps and everything else reads Mbps. The unit is set even in the narrow
                // band case, where the rate itself is "---".
                if (Utilities.Is11ah(m_radioStd))
                {
                    this.m_OFDMResultMetricsSummary.Bit_Rate_Unit.Text = "Kbps";
                }
                else
                {
                    this.m_OFDMResultMetricsSummary.Bit_Rate_Unit.Text = "Mbps";
                }

                // Percent forms of RMS, peak, pilot and data EVM, each listed maximum first.
                this.m_OFDMResultMetricsSummary.Max_EVM_Pct.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.RmsEvmMaxByPercent, "Array", -1));
                this.m_OFDMResultMetricsSummary.Avg_EVM_Pct.Text = 
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.RmsEvmAvgByPercent, "Array", -1));

                this.m_OFDMResultMetricsSummary.Max_Peak_EVM_Pct.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PeakEvmMaxByPercent, "Array", -1));
                this.m_OFDMResultMetricsSummary.Avg_Peak_EVM_Pct.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PeakEvmAvgByPercent, "Array", -1));

                this.m_OFDMResultMetricsSummary.Max_Pilot_EVM_Pct.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PilotEvmMaxByPercent, "Array", -1));
                this.m_OFDMResultMetricsSummary.Avg_Pilot_EVM_Pct.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PilotEvmAvgByPercent, "Array", -1));

                this.m_OFDMResultMetricsSummary.Max_Data_EVM_Pct.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.DataEvmMaxByPercent, "Array", -1));
                this.m_OFDMResultMetricsSummary.Avg_Data_EVM_Pct.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.DataEvmAvgByPercent, "Array", -1));

                // IQ timing skew is blanked with "---" when Is11ag_OFDM holds for the radio
                // standard, and drawn from the dictionary otherwise.
                if (Utilities.Is11ag_OFDM(m_radioStd))
                {
                    this.m_OFDMResultMetricsSummary.Max_IQ_Time_Skew.Text = "---";
                    this.m_OFDMResultMetricsSummary.Avg_IQ_Time_Skew.Text = "---";
                }
                else
                {
                    this.m_OFDMResultMetricsSummary.Max_IQ_Time_Skew.Text =
                        String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.IqTimingSkewMax, "Array", -1));
                    this.m_OFDMResultMetricsSummary.Avg_IQ_Time_Skew.Text =
                        String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.IqTimingSkewAvg, "Array", -1));
                }

                // Common pilot error text is written for every OFDM standard, but
                // RadioStdValueChanged hides that row unless the standard is 11ac or 11ax, so the
                // text shows only there. These keys are literal strings rather than NameStrings
                // constants.
                this.m_OFDMResultMetricsSummary.Value_CPE_Max.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, "CommonPilotErrorMax", "Array", -1));
                this.m_OFDMResultMetricsSummary.Value_CPE_Avg.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(m_data, "CommonPilotErrorAvg", "Array", -1));

                // The unused tone error block of eleven controls is shown and filled only in the
                // HE mode. In any other mode it is hidden and its text stays as last drawn. Its
                // values come from MaxInBandEmission keys: the maximum, the symbol index and Ru
                // index where the maximum occurred, and the average.
                if (stdmode == StdModeEnum.Draft11axHe)
                {
                    this.m_OFDMResultMetricsSummary.Label_UnusedToneError.Visible = true;
                    this.m_OFDMResultMetricsSummary.Value_UnusedToneError_Max.Visible = true;
                    this.m_OFDMResultMetricsSummary.Value_UnusedToneError_Avg.Visible = true;
                    this.m_OFDMResultMetricsSummary.Unit_UnusedToneError_Max_dB.Visible = true;
                    this.m_OFDMResultMetricsSummary.Unit_UnusedToneError_Avg_dB.Visible = true;
                    this.m_OFDMResultMetricsSummary.Label_UnusedToneError_Max_At.Visible = true;
                    this.m_OFDMResultMetricsSummary.Label_UnusedToneError_Max_Sym.Visible = true;
                    this.m_OFDMResultMetricsSummary.Label_UnusedToneError_Max_Ru.Visible = true;
                    this.m_OFDMResultMetricsSummary.Value_UnusedToneError_Max_SymIdx.Visible = true;
                    this.m_OFDMResultMetricsSummary.Value_UnusedToneError_Max_RuIdx.Visible = true;
                    this.m_OFDMResultMetricsSummary.Limit_UnusedToneError_Max.Visible = true;
                    this.m_OFDMResultMetricsSummary.Value_UnusedToneError_Max.Text =
                        String.Format("{0:S}", Utilities.GetFormattedValue(m_data, "MaxInBandEmissionMax", "Array", -1));
                    this.m_OFDMResultMetricsSummary.Value_UnusedToneError_Max_SymIdx.Text =
                        String.Format("{0:S}", Utilities.GetFormattedValue(m_data, "MaxInBandEmissionSymbolIdx", "Array", -1));
                    this.m_OFDMResultMetricsSummary.Value_UnusedToneError_Max_RuIdx.Text =
                        String.Format("{0:S}", Utilities.GetFormattedValue(m_data, "MaxInBandEmissionRuIdx", "Array", -1));
                    this.m_OFDMResultMetricsSummary.Value_UnusedToneError_Avg.Text =
                        String.Format("{0:S}", Utilities.GetFormattedValue(m_data, "MaxInBandEmissionAvg", "Array", -1));
                }
                else
                {
                    this.m_OFDMResultMetricsSummary.Label_UnusedToneError.Visible = false;
                    this.m_OFDMResultMetricsSummary.Value_UnusedToneError_Max.Visible = false;
                    this.m_OFDMResultMetricsSummary.Value_UnusedToneError_Avg.Visible = false;
                    this.m_OFDMResultMetricsSummary.Unit_UnusedToneError_Max_dB.Visible = false;
                    this.m_OFDMResultMetricsSummary.Unit_UnusedToneError_Avg_dB.Visible = false;
                    this.m_OFDMResultMetricsSummary.Label_UnusedToneError_Max_At.Visible = false;
                    this.m_OFDMResultMetricsSummary.Label_UnusedToneError_Max_Sym.Visible = false;
                    this.m_OFDMResultMetricsSummary.Label_UnusedToneError_Max_Ru.Visible = false;
                    this.m_OFDMResultMetricsSummary.Value_UnusedToneError_Max_SymIdx.Visible = false;
                    this.m_OFDMResultMetricsSummary.Value_UnusedToneError_Max_RuIdx.Visible = false;
                    this.m_OFDMResultMetricsSummary.Limit_UnusedToneError_Max.Visible = false;
                }
                // limitTest also runs inside the OFDM branch, so each branch updates fail
                // indicators only for its own panel.
                limitTest();
                #endregion OFDM Show
            }


            // The control background is taken from the OFDM panel for either standard; the
            // designer sets both panels' MetricsBackColor to Black. Invalidate then asks for a
            // repaint of the whole control.
            BackColor = m_OFDMResultMetricsSummary.MetricsBackColor;
            Invalidate();
        }

        /// <summary>
        /// Maps a DSSS modulation format to short display text, where 55M formats gain a decimal
        /// point: Pbcc55M becomes "PBCC5.5" and Cck11M becomes "CCK11". The value 999 and any value
        /// not listed return "Unknown", the same as the starting text.
        /// </summary>
        private string GetDsssModFormatDisplay(WLAN11bgModFormat dsssModFormat)
        {
            string retStr = "Unknown";
            if (dsssModFormat == WLAN11bgModFormat.Auto)
            {
                retStr = "Auto";
            }
            else if (dsssModFormat == WLAN11bgModFormat.Cck11M)
            {
                retStr = "CCK11";
            }
            else if (dsssModFormat == WLAN11bgModFormat.Cck55M)
            {
                retStr = "CCK5.5";
            }
            else if (dsssModFormat == WLAN11bgModFormat.Dsss1M)
            {
                retStr = "DSSS1";
            }
            else if (dsssModFormat == WLAN11bgModFormat.Dsss2M)
            {
                retStr = "DSSS2";
            }
            else if (dsssModFormat == WLAN11bgModFormat.Pbcc11M)
            {
                retStr = "PBCC11";
            }
            else if (dsssModFormat == WLAN11bgModFormat.Pbcc22M)
            {
                retStr = "PBCC22";
            }
            else if (dsssModFormat == WLAN11bgModFormat.Pbcc33M)
            {
                retStr = "PBCC33";
            }
            else if (dsssModFormat == WLAN11bgModFormat.Pbcc55M)
            {
                retStr = "PBCC5.5";
            }
            else if ((int)dsssModFormat == 999)
            {
                retStr = "Unknown";
            }
            else
            {
                retStr = "Unknown";
            }

            return retStr;
        }


        /// <summary>
        /// Each status flag maps to one indicator: true shows it in red and false hides it. Only
        /// the panel for the current radio standard is touched, so the hidden panel keeps its
        /// earlier indicator state until a refresh runs under its own standard.
        /// </summary>
        private void limitTest()
        {
            if (((WLANRadioStandard)m_radioStd.Value) == WLANRadioStandard.DSSS)
            {
                #region DSSS
                // The DSSS branch uses the field references as they stand and checks five flags,
                // including chip EVM and carrier suppression.
                if (!m_RmsEvmFailStatus.Value)
                {
                    this.m_DSSSResultMetricsSummary.Fail_Avg_EVM.Visible = false;
                }
                else
                {
                    this.m_DSSSResultMetricsSummary.Fail_Avg_EVM.Visible = true;
                    // ForeColor is set to red each time the indicator is shown; hiding it does not
                    // reset the colour.
                    this.m_DSSSResultMetricsSummary.Fail_Avg_EVM.ForeColor = Color.Red;
                }
                if (!m_FreqErrorFailStatus.Value)
                {
                    this.m_DSSSResultMetricsSummary.Fail_Max_Freq.Visible = false;
                }
                else
                {
                    this.m_DSSSResultMetricsSummary.Fail_Max_Freq.Visible = true;
                    this.m_DSSSResultMetricsSummary.Fail_Max_Freq.ForeColor = Color.Red;
                }
                if (!m_ClockErrorFailStatus.Value)
                {
                    this.m_DSSSResultMetricsSummary.Fail_Max_Clock.Visible = false;
                }
                else
                {
                    this.m_DSSSResultMetricsSummary.Fail_Max_Clock.Visible = true;
                    this.m_DSSSResultMetricsSummary.Fail_Max_Clock.ForeColor
                        = Color.Red;
                }
                if (!m_KchipsEVMFailStatus.Value)
                {
                    this.m_DSSSResultMetricsSummary.Fail_Avg_Kchips_EVM.Visible = false;
                }
                else
                {
                    this.m_DSSSResultMetricsSummary.Fail_Avg_Kchips_EVM.Visible = true;
                    this.m_DSSSResultMetricsSummary.Fail_Avg_Kchips_EVM.ForeColor = Color.Red;
                }
                if (!m_CarrSuppressFailStatus.Value)
                {
                    this.m_DSSSResultMetricsSummary.Fail_Avg_Carr_Suppress.Visible = false;
                }
                else
                {
                    this.m_DSSSResultMetricsSummary.Fail_Avg_Carr_Suppress.Visible = true;
                    this.m_DSSSResultMetricsSummary.Fail_Avg_Carr_Suppress.ForeColor = Color.Red;
                }
                #endregion DSSS

            }
            else
            {
                #region OFDM
                // The OFDM branch fetches its four flags from the dictionary again and stores them
                // back into the fields before testing. Later DSSS refreshes therefore also use
                // these newer references for the three shared flags.
                this.m_RmsEvmFailStatus = m_data.SafeGet<IBooleanParameter>(NameStrings.RmsEvmFailStatus);
                this.m_FreqErrorFailStatus = m_data.SafeGet<IBooleanParameter>(NameStrings.FreqErrorFailStatus);
                this.m_ClockErrorFailStatus = m_data.SafeGet<IBooleanParameter>(NameStrings.ClockErrorFailStatus);
                this.m_IQOffsetFailStatus = m_data.SafeGet<IBooleanParameter>(NameStrings.IQOffsetFailStatus);

                if (!m_RmsEvmFailStatus.Value)
                {
                    this.m_OFDMResultMetricsSummary.Fail_Avg_EVM.Visible = false;
                }
                else
                {
                    this.m_OFDMResultMetricsSummary.Fail_Avg_EVM.Visible = true;
                    this.m_OFDMResultMetricsSummary.Fail_Avg_EVM.ForeColor = Color.Red;
                }
                if (!m_FreqErrorFailStatus.Value)
                {
                    this.m_OFDMResultMetricsSummary.Fail_Max_Freq.Visible = false;
                }
                else
                {
                    this.m_OFDMResultMetricsSummary.Fail_Max_Freq.Visible = true;
                    this.m_OFDMResultMetricsSummary.Fail_Max_Freq.ForeColor = Color.Red;
                }
                if (!m_ClockErrorFailStatus.Value)
                {
                    this.m_OFDMResultMetricsSummary.Fail_Max_Clock.Visible = false;
                }
                else
                {
                    this.m_OFDMResultMetricsSummary.Fail_Max_Clock.Visible = true;
                    this.m_OFDMResultMetricsSummary.Fail_Max_Clock.ForeColor
                        = Color.Red;
                }
                // IQ offset is tested only for OFDM; the DSSS panel has no IQ offset indicator.
                if (!m_IQOffsetFailStatus.Value)
                {
                    this.m_OFDMResultMetricsSummary.Fail_Avg_IQ_Offset.Visible = false;
                }
                else
                {
                    this.m_OFDMResultMetricsSummary.Fail_Avg_IQ_Offset.Visible = true;
                    this.m_OFDMResultMetricsSummary.Fail_Avg_IQ_Offset.ForeColor = Color.Red;
                }
                #endregion OFDM
            }
        }
       
        /// <summary>
        /// The UI update is passed to ControlsHelper.SafeBeginInvoke with this control. The flag is
        /// read by name inside the delegate, so the value used is the one current when the delegate
        /// runs. Both panels are updated, so the marker is right whichever panel is shown later.
        /// Invalidate(false) repaints each panel without invalidating its child controls.
        /// </summary>
        private void DirtyMarkerValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
                {
                    IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                    m_OFDMResultMetricsSummary.DirtyMarker.Visible = dirtyMarker.Value;
                    m_OFDMResultMetricsSummary.Invalidate(false);
                    m_DSSSResultMetricsSummary.DirtyMarker.Visible = dirtyMarker.Value;
                    m_DSSSResultMetricsSummary.Invalidate(false);
                }));

        }

        /// <summary>
        /// Shows exactly one panel: the DSSS panel for the DSSS standard and the OFDM panel for any
        /// other. The null check inside the delegate leaves visibility unchanged when the radio
        /// standard parameter is null. The common pilot error row (label, two values, two units and
        /// a limit) is visible only for 11ac and 11ax; DrawResults fills its text.
        /// </summary>
        private void RadioStdValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
                {
                    if (m_radioStd == null)
                    {
                        return;
                    }
                    if (((WLANRadioStandard)m_radioStd.Value) == WLANRadioStandard.DSSS)
                    {
                        m_OFDMResultMetricsSummary.Visible = false;
                        m_DSSSResultMetricsSummary.Visible = true;
                    }
                    else
                    {
                        m_DSSSResultMetricsSummary.Visible = false;
                        m_OFDMResultMetricsSummary.Visible = true;
                    }
                    if (Utilities.Is11ac(m_radioStd) ||
                        Utilities.Is11ax(m_radioStd))
                    {
                        this.m_OFDMResultMetricsSummary.Label_CPE.Visible = true;
                        this.m_OFDMResultMetricsSummary.Value_CPE_Max.Visible = true;
                        this.m_OFDMResultMetricsSummary.Value_CPE_Avg.Visible = true;
                        this.m_OFDMResultMetricsSummary.Unit_CPE_Avg_PcntRMS.Visible = true;
                        this.m_OFDMResultMetricsSummary.Unit_CPE_Max_PcntRMS.Visible = true;
                        this.m_OFDMResultMetricsSummary.Limit_CPE_Max.Visible = true;
                    }
                    else
                    {
                        this.m_OFDMResultMetricsSummary.Label_CPE.Visible = false;
                        this.m_OFDMResultMetricsSummary.Value_CPE_Max.Visible = false;
                        this.m_OFDMResultMetricsSummary.Value_CPE_Avg.Visible = false;
                        this.m_OFDMResultMetricsSummary.Unit_CPE_Avg_PcntRMS.Visible = false;
                        this.m_OFDMResultMetricsSummary.Unit_CPE_Max_PcntRMS.Visible = false;
                        this.m_OFDMResultMetricsSummary.Limit_CPE_Max.Visible = false;
                    }
                }));

        }
    }
}
