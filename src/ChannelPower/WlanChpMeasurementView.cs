/*
 * Adds a WLAN flavour of the channel power view that can show either one carrier or two separate
 * segments, depending on the selected WLAN radio standard. Two standards switch it into
 * two-segment mode; every other standard keeps the single-carrier behaviour of the base view.
 * InitializeGraph resolves the WLAN parameters from the measurement data and sizes the carrier bar
 * list once, and handlers registered in the constructor then keep the bars in step with the radio
 * standard and segment center frequencies. The trace and metric updates read the bar list and the
 * radio standard to pick per-segment or single results, and WlanChpResultControl supplies the
 * result display those updates cast to.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.ChannelPower;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.ChannelPower
{
	public class WlanChpMeasurementView : ChpMeasurementView
	{
        #region Fields
        private IEnumParameter m_radioStd;
        private IDoubleParameter m_firstChpResult;
        private IDoubleParameter m_firstPsdResult;
        private IDoubleParameter m_secondChpResult;
        private IDoubleParameter m_secondPsdResult;
        private IFrequencyParameter m_cfSegment1;
        private IFrequencyParameter m_cfSegment2;
        private IBooleanParameter m_psdLimitFailSeg1;
        private IBooleanParameter m_powerLimitFailSeg1;
        private IBooleanParameter m_psdLimitFailSeg2;
        private IBooleanParameter m_powerLimitFailSeg2;
        #endregion
        
        /// <summary>
        /// Handlers are registered only for parameters already resolved when the base constructor
        /// returns; a field still null here gets no handler. Both segment frequencies share the
        /// center frequency handler, which decides by radio standard what to update.
        /// </summary>
        public WlanChpMeasurementView(IMeasurement theMeas, EventConnectionManager manager)
            : base(theMeas, manager, null)
        {
            if (this.m_radioStd != null)
                manager.Add(this.m_radioStd, new EventHandler(this.WlanRadioStandardValueChanged));
            if (this.m_cfSegment1 != null)
                manager.Add(this.m_cfSegment1, new EventHandler(this.OnCenterFrequencyValueChanged));
            if (this.m_cfSegment2 != null)
                manager.Add(this.m_cfSegment2, new EventHandler(this.OnCenterFrequencyValueChanged));
        }

        #region Protected Methods
        /// <summary>
        /// The base graph setup runs first, so the carrier bar list and result parameters it
        /// prepares exist before the WLAN parameters are looked up.
        /// </summary>
        protected override void InitializeGraph()
        {
            base.InitializeGraph();

            // Each lookup uses an "as" cast, so a parameter of the wrong type ends up null instead
            // of throwing.
            m_radioStd = m_data.SafeGet("WLANRadioStd") as IEnumParameter;
            m_firstChpResult = m_data.SafeGet("WlanFirstChannelPower") as IDoubleParameter;
            m_firstPsdResult = m_data.SafeGet("WlanFirstChannelPsd") as IDoubleParameter;
            m_secondChpResult = m_data.SafeGet("WlanSecondChannelPower") as IDoubleParameter;
            m_secondPsdResult = m_data.SafeGet("WlanSecondChannelPsd") as IDoubleParameter;
            m_cfSegment1 = m_data.SafeGet("CarrierFreqSegment1") as IFrequencyParameter;
            m_cfSegment2 = m_data.SafeGet("CarrierFreqSegment2") as IFrequencyParameter;
            m_psdLimitFailSeg1 = m_data.SafeGet("WlanFirstPsdFail") as IBooleanParameter;
            m_psdLimitFailSeg2 = m_data.SafeGet("WlanSecondPsdFail") as IBooleanParameter;
            m_powerLimitFailSeg1 = m_data.SafeGet("WlanFirstPowerFail") as IBooleanParameter;
            m_powerLimitFailSeg2 = m_data.SafeGet("WlanSecondPowerFail") as IBooleanParameter;

            // Called once by hand to size the bar list for the radio standard already selected.
            WlanRadioStandardValueChanged(null, null);
        }
        
        /// <summary>
        /// Only the count and placement of the carrier bars are set here; their heights are set
        /// later in UpdateTrace.
        /// </summary>
        void WlanRadioStandardValueChanged(object sender, EventArgs e)
        {
            MethodInvoker d = delegate
            {
                // Only these two standards use two segments; any other value falls to the
                // single-carrier branch.
                if (this.m_radioStd.Value == WLANRadioStandard.P80211n80_32MHzCh80 || this.m_radioStd.Value == WLANRadioStandard.P80211n80_20_20MHzCh80)
                {
                    // The list is rebuilt only when its size is wrong, so entries already on
                    // screen are reused when the standard changes between the two two-segment
                    // modes.
                    if (this.GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList.Count != 2)
                    {
                        this.GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList.Clear();
                        this.GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList.Add(new ResultsPerCarrier());
                        this.GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList.Add(new ResultsPerCarrier());
                    }
                    // Segment 1 is always index 0 and segment 2 is index 1; UpdateTrace fills bar
                    // values in the same order.
                    this.GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[0].X = this.m_cfSegment1.Value;
                    this.GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[0].ReferenceBw = this.IntegBW.Value;
                    this.GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[1].X = this.m_cfSegment2.Value;
                    this.GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[1].ReferenceBw = this.IntegBW.Value;
                }
                else
                {
                    if (this.GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList.Count != 1)
                    {
                        this.GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList.Clear();
                        this.GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList.Add(new ResultsPerCarrier());
                    }
                    // In single-carrier mode the bar sits at the main center frequency, not at
                    // either segment frequency.
                    this.GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[0].X = this.m_centerFrequency.Value;
                    this.GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[0].ReferenceBw = this.IntegBW.Value;
                }
            };
            // The list change runs in the deferred delegate, not inline in the event.
            this.SafeBeginInvoke(d);
        }

        protected override void AssignResultControls()
        {
            // A WlanChpResultControl is used so that ResultMetrics is a WlanChpResultDisplay,
            // which UpdateMetircs casts to without a type check.
            ChpResultControl = new WlanChpResultControl();
            this.LowerResult = ChpResultControl;
            m_gateControl = new CommonGateResultControl(m_data);
            this.SubResult = m_gateControl;
            m_chpGraphControl = new ChpGraphControl(m_data);
            this.UpperResult = m_chpGraphControl;
            // The graph control is made the current window.
            this.CurrentWindow = m_chpGraphControl;
        }

        protected override void OnCenterFrequencyValueChanged(object sender, EventArgs e)
        {
            // Outside the two-segment standards the base handling is enough.
            if (this.m_radioStd.Value != WLANRadioStandard.P80211n80_32MHzCh80 && this.m_radioStd.Value != WLANRadioStandard.P80211n80_20_20MHzCh80)
            {
                base.OnCenterFrequencyValueChanged(sender, e);
            }
            else
            {
                MethodInvoker d = delegate
                {
                    // The X range is recalculated first so the moved bars are drawn against the
                    // updated axis.
                    this.CalculateSpectrumXRange();

                    // Bars are moved only once the radio standard handler has built two entries;
                    // if the list still holds one, this step is skipped.
                    if (this.GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList.Count == 2)
                    {
                        this.GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[0].X = this.m_cfSegment1.Value;
                        this.GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[1].X = this.m_cfSegment2.Value;
                    }
                };
                this.SafeBeginInvoke(d);
            }
        }

        /// <summary>
        /// Every bar gets the same integration bandwidth, whether there is one bar or two.
        /// </summary>
        protected override void UpdateIntegBW()
        {
            foreach (ResultsPerCarrier item in this.GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList)
            {
                item.ReferenceBw = this.IntegBW.Value;
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Calculates the result and status text strings based on the total results
        /// </summary>
        protected override void UpdateMetircs()
        {
            // Metrics are left as they are while the dirty marker flag is set.
            if (!this.DirtyMarkerFlag.Value)
            {
                if (this.m_radioStd.Value == WLANRadioStandard.P80211n80_32MHzCh80 || this.m_radioStd.Value == WLANRadioStandard.P80211n80_20_20MHzCh80)
                {
                    ((WlanChpResultDisplay)ChpResultControl.ResultMetrics).SecondCarrierResultVisible = true;

                    // update metrics value
                    ChpResultControl.ResultMetrics.ChannelPower.FormatedString = m_firstChpResult.FormattedValue;
                    ChpResultControl.ResultMetrics.PowerSpectralDensity.FormatedString = m_firstPsdResult.FormattedValue;
                    // Any PSD unit other than dBm per MHz is shown as per Hz.
                    ChpResultControl.ResultMetrics.PsdUnit = PsdUnit.Value == PowerSpectralDensityUnit.DbmInMhz ? "/MHz" : "/Hz";
                    ((WlanChpResultDisplay)ChpResultControl.ResultMetrics).SecondChannelPower.FormatedString = m_secondChpResult.FormattedValue;
                    ((WlanChpResultDisplay)ChpResultControl.ResultMetrics).SecondPsd.FormatedString = m_secondPsdResult.FormattedValue;
                    ((WlanChpResultDisplay)ChpResultControl.ResultMetrics).SecondPsdUnit = PsdUnit.Value == PowerSpectralDensityUnit.DbmInMhz ? "/MHz" : "/Hz";

                    // The unit is chosen from IntegBW, but the shown number is scaled from
                    // BandwidthParameter; for example IntegBW 20e6 picks MHz, and a
                    // BandwidthParameter of 20e6 shows 20.
                    if (this.IntegBW.Value >= 1e3 && this.IntegBW.Value < 1e6)
                    {
                        ChpResultControl.ResultMetrics.IntegBwUnit = "kHz";
                        ChpResultControl.ResultMetrics.IntegBw = this.BandwidthParameter.Value * 1e-3;
                        ((WlanChpResultDisplay)ChpResultControl.ResultMetrics).SecondIntegBwUnit = "kHz";
                        ((WlanChpResultDisplay)ChpResultControl.ResultMetrics).SecondIntegBw = this.BandwidthParameter.Value * 1e-3;
                    }
                    else if (this.IntegBW.Value >= 1e6 && this.IntegBW.Value < 1e9)
                    {
                        ChpResultControl.ResultMetrics.IntegBwUnit = "MHz";
                        ChpResultControl.ResultMetrics.IntegBw = this.BandwidthParameter.Value * 1e-6;
                        ((WlanChpResultDisplay)ChpResultControl.ResultMetrics).SecondIntegBwUnit = "MHz";
                        ((WlanChpResultDisplay)ChpResultControl.ResultMetrics).SecondIntegBw = this.BandwidthParameter.Value * 1e-6;
                    }
                    else if (this.IntegBW.Value >= 1e9 && this.IntegBW.Value < 1e12)
                    {
                        ChpResultControl.ResultMetrics.IntegBwUnit = "GHz";
                        ChpResultControl.ResultMetrics.IntegBw = this.BandwidthParameter.Value * 1e-9;
                        ((WlanChpResultDisplay)ChpResultControl.ResultMetrics).SecondIntegBwUnit = "GHz";
                        ((WlanChpResultDisplay)ChpResultControl.ResultMetrics).SecondIntegBw = this.BandwidthParameter.Value * 1e-9;
                    }
                    else
                    {
                        // Values below 1 kHz, and 1 THz or above, are shown unscaled in Hz.
                        ChpResultControl.ResultMetrics.IntegBwUnit = "Hz";
                        ChpResultControl.ResultMetrics.IntegBw = this.BandwidthParameter.Value;
                        ((WlanChpResultDisplay)ChpResultControl.ResultMetrics).SecondIntegBwUnit = "Hz";
                        ((WlanChpResultDisplay)ChpResultControl.ResultMetrics).SecondIntegBw = this.BandwidthParameter.Value;
                    }

                    // Each segment has its own PSD and power fail flags, read from separate
                    // parameters.
                    ChpResultControl.ResultMetrics.SetPSDFail = this.m_psdLimitFailSeg1.Value;
                    ChpResultControl.ResultMetrics.SetPowerFail = this.m_powerLimitFailSeg1.Value;
                    ((WlanChpResultDisplay)ChpResultControl.ResultMetrics).SetPsdFailSeg2 = this.m_psdLimitFailSeg2.Value;
                    ((WlanChpResultDisplay)ChpResultControl.ResultMetrics).SetPowerFailSeg2 = this.m_powerLimitFailSeg2.Value;
                }
                else
                {
                    ((WlanChpResultDisplay)ChpResultControl.ResultMetrics).SecondCarrierResultVisible = false;

                    // update metrics value
                    ChpResultControl.ResultMetrics.ChannelPower.FormatedString = m_chpResult.FormattedValue;
                    ChpResultControl.ResultMetrics.PowerSpectralDensity.FormatedString = m_psdResult.FormattedValue;
                    ChpResultControl.ResultMetrics.PsdUnit = PsdUnit.Value == PowerSpectralDensityUnit.DbmInMhz ? "/MHz" : "/Hz";

                    if (this.IntegBW.Value >= 1e3 && this.IntegBW.Value < 1e6)
                    {
                        ChpResultControl.ResultMetrics.IntegBwUnit = "kHz";
                        ChpResultControl.ResultMetrics.IntegBw = this.BandwidthParameter.Value * 1e-3;
                    }
                    else if (this.IntegBW.Value >= 1e6 && this.IntegBW.Value < 1e9)
                    {
                        ChpResultControl.ResultMetrics.IntegBwUnit = "MHz";
                        ChpResultControl.ResultMetrics.IntegBw = this.BandwidthParameter.Value * 1e-6;
                    }
                    else if (this.IntegBW.Value >= 1e9 && this.IntegBW.Value < 1e12)
                    {
                        ChpResultControl.ResultMetrics.IntegBwUnit = "GHz";
                        ChpResultControl.ResultMetrics.IntegBw = this.BandwidthParameter.Value * 1e-9;
                    }
                    else
                    {
                        ChpResultControl.ResultMetrics.IntegBwUnit = "Hz";
                        ChpResultControl.ResultMetrics.IntegBw = this.BandwidthParameter.Value;
                    }

                    // In single-carrier mode the fail flags from the base view are used, and the
                    // second carrier block was hidden above.
                    ChpResultControl.ResultMetrics.SetPSDFail = m_PSDLimitFail.Value;
                    ChpResultControl.ResultMetrics.SetPowerFail = m_PowerLimitFail.Value;
                }

                // The display is refreshed once after all fields are set.
                ChpResultControl.ResultMetrics.Refresh();
            }
        }

        protected override void UpdateTrace()
        {
            var parentStart = ParentMeas.ResultTraceHolder.StartFrequency;
            // The point spacing spreads the span over NumberOfPoints minus one intervals; for
            // example a 100 MHz span with 1001 points gives 100 kHz.
            var parentDX = ParentMeas.ResultTraceHolder.Span / (ParentMeas.ResultTraceHolder.NumberOfPoints - 1);
            this.GraphControl.ChpSpectrumGraph.Traces[0].Update(
                parentStart,
                parentDX,
                TraceArray[0].Value,
                ParentMeas.ResultTraceHolder.NumberOfPoints,
                ParentMeas.ResultTraceHolder.ValidNumberOfPoints);

            // The branch follows the number of bars, not the radio standard, so values always
            // match the bars that exist, even before a deferred list rebuild has run.
            if (this.GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList.Count == 2)
            {
                this.GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[0].Value = this.m_firstChpResult.Value;
                this.GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[1].Value = this.m_secondChpResult.Value;
            }
            else
            {
                // This branch expects at least one bar, which InitializeGraph ensures by sizing
                // the list.
                this.GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[0].Value = this.m_chpResult.Value;
            }

            // Two refreshes are requested in a row, first FastDiscard and then InvalidateBack.
            this.GraphControl.ChpSpectrumGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.FastDiscard);
            this.GraphControl.ChpSpectrumGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.InvalidateBack);
        }
        #endregion
    }

    /// <summary>
    /// Supplies the result control used by the WLAN view, with a WlanChpResultDisplay in place of
    /// the base metrics display.
    /// </summary>
    public class WlanChpResultControl : ChpResultControl
    {
        #region Protected Methods

        /// <summary>
        /// The replacement display is created here so every later cast of ResultMetrics to
        /// WlanChpResultDisplay holds.
        /// </summary>
        protected override void InitializeComponent()
        {
            this.m_ChpResultMetrics = new Agilent.SA.Graph.ChannelPower.WlanChpResultDisplay();
            this.SuspendLayout();
            // 
            // WlanChpResultMetrics
            // 
            this.m_ChpResultMetrics.BackColor = System.Drawing.Color.Black;
            this.m_ChpResultMetrics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ChpResultMetrics.Location = new System.Drawing.Point(0, 0);
            this.m_ChpResultMetrics.Name = "WlanChpResultMetrics";
            this.m_ChpResultMetrics.Size = new System.Drawing.Size(776, 144);
            this.m_ChpResultMetrics.TabIndex = 0;
            // 
            // WlanChpResultControl
            // 
            this.Controls.Add(this.m_ChpResultMetrics);
            this.Name = "WlanChpResultControl";
            this.Size = new System.Drawing.Size(776, 144);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
