using System;
using System.Collections;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.GuiFramework;
using Agilent.SA.Logging;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Drawing = System.Drawing;
using Agilent.SA.Measurements.ChannelPower;
using Agilent.SA.Framework.Application.Forms;
using Agilent.SA.GpsaInstrument;
using ScpiNames = Agilent.SA.Framework.Instrument.Scpi.ScpiKeywordNames;
using Common = Agilent.SA.Framework.Common;
using Agilent.SA.Framework.Common;
using Agilent.SA.Firmware.Global;

namespace Agilent.SA.Measurements.ChannelPower
{
	/// <summary>
    /// Defines the Default Measurement view for the Channel Power Measurement
    /// </summary>
#if LOGGER
	[TraceLog]
#endif

    public class WlanChpViewContainer : ChpViewContainer
    {
        WlanChpResultControl _wlanChpResultControl;
        IEnumParameter m_radioStd = null;

        IDoubleParameter m_firstChpResult = null;
        IDoubleParameter m_firstPsdResult = null;
        IDoubleParameter m_secondChpResult = null;
        IDoubleParameter m_secondPsdResult = null;
        IFrequencyParameter m_cfSegment1 = null;
        IFrequencyParameter m_cfSegment2 = null;
        IBooleanParameter m_psdLimitFailSeg1 = null;
        IBooleanParameter m_powerLimitFailSeg1 = null;
        IBooleanParameter m_psdLimitFailSeg2 = null;
        IBooleanParameter m_powerLimitFailSeg2 = null;

        public delegate void UpdateAfunDel(IFrequencyParameter cf,IFrequencyParameter cf1,IFrequencyParameter cf2,IEnumParameter radio);

        public WlanChpViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            DefaultPanel = new SoftPanelActivationInfo(typeof(WlanTwo80MFreqPanelInfo), new object[] { Measurement, true, false });
        }

        protected override void AddDisplays()
        {
            base.AddDisplays();
            _wlanChpResultControl = new WlanChpResultControl();
            _wlanChpResultControl.Name = _wlanChpResultControl.ResultName = "WLanChpPowerResult";
        }

        protected override void UpdateLayout()
        {
            AddChpControls("WlanChpGateLayout", "WlanChpNoGateLayout", _wlanChpResultControl);
			SetSize();
        }
        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(WlanTwo80MFreqPanelInfo), new object[] { Measurement, true ,false}));
            
        }

        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(WlanChpMeasSetupPanelInfo), new object[] { m_theMeasurement }));
        }

        protected override void InitializeDataObject()
        {
            base.InitializeDataObject();
            m_radioStd = m_data.SafeGet("WLANRadioStd") as IEnumParameter;
            if (m_radioStd != null)
            {
                EventConnectionManager.Add(m_radioStd, WlanRadioStandardValueChanged);
                
            }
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
            if (m_cfSegment1 != null)
            {
                EventConnectionManager.Add(m_cfSegment1,OnCenterFrequencyValueChanged );
            }
            if(m_cfSegment2!=null)
            {
                EventConnectionManager.Add(m_cfSegment2, OnCenterFrequencyValueChanged);
            }
        }
        protected override void InitializeGraph()
        {
            base.InitializeGraph();
            WlanRadioStandardValueChanged(null, null); 
        }
        protected override void ProcessInputOutputKey()
        {
            if (((MeasurementBase)m_theMeasurement).MeasConfig.SupportAmpcor) 
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), new object[] {
                // Panel Factory hint:
                this, KeyState.Shown/* external mixer */, null, KeyState.Hidden, KeyState.Shown/* agc */, KeyState.Hidden, KeyState.Normal 
            }));
            else
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), new object[] {
                // Panel Factory hint:
                this, KeyState.Hidden/* external mixer */, null, null, KeyState.Hidden/* agc */, KeyState.Hidden/* attenuation */, KeyState.Normal 
            })); 
        }
        void WlanRadioStandardValueChanged(object sender, EventArgs e)
        {
            MethodInvoker dele = new MethodInvoker((
                () =>
                {
                    if (((WLANRadioStandard)m_radioStd.Value) == WLANRadioStandard.T_80P11ac_80MHz ||
                       ((WLANRadioStandard)m_radioStd.Value) == WLANRadioStandard.T_80P11ac_160MHz)
                    {
                        if (GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList.Count != 2)
                        {
                            GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList.Clear();
                            GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList.Add(new Graph.ChannelPower.ResultsPerCarrier());
                            GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList.Add(new Graph.ChannelPower.ResultsPerCarrier());
                        }
                        GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[0].X = m_cfSegment1.Value;
                        GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[0].ReferenceBw = IntegBW.Value;
                        GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[1].X = m_cfSegment2.Value;
                        GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[1].ReferenceBw = IntegBW.Value;
                    }
                    else
                    {
                        if (GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList.Count != 1)
                        {
                            GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList.Clear();
                            GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList.Add(new Graph.ChannelPower.ResultsPerCarrier());
                        }
                        GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[0].X = CenterFrequency.Value;
                        GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[0].ReferenceBw = IntegBW.Value;
                    }
                    IFrequencyParameter seg1Cf = base.DataDictionary.SafeGet("Center Frequency") as IFrequencyParameter;
                    IFrequencyParameter seg1 = base.DataDictionary.SafeGet("CarrierFreqSegment1") as IFrequencyParameter;
                    IFrequencyParameter seg2 = base.DataDictionary.SafeGet("CarrierFreqSegment2") as IFrequencyParameter;
                    IEnumParameter wlanStdMode = base.DataDictionary.SafeGet<IEnumParameter>("WLANRadioStd");

                    if (seg1 == null || seg2 == null)
                        return;
                    if (base.ActiveFunction == null)
                        return;
                    if (base.ActiveFunction.SelectedObject == seg1Cf)
                    {
                        if (((WLANRadioStandard)wlanStdMode.Value) == WLANRadioStandard.T_80P11ac_80MHz ||
                            ((WLANRadioStandard)wlanStdMode.Value) == WLANRadioStandard.T_80P11ac_160MHz)
                        {
                            base.ActiveFunction.SelectedObject = seg1;
                        }
                    }
                    if ((base.ActiveFunction.SelectedObject == seg1 || base.ActiveFunction.SelectedObject == seg2))
                    {
                        if (((WLANRadioStandard)wlanStdMode.Value) != WLANRadioStandard.T_80P11ac_80MHz 
                            && ((WLANRadioStandard)wlanStdMode.Value) != WLANRadioStandard.T_80P11ac_160MHz)
                        {
                            base.ActiveFunction.SelectedObject = seg1Cf; 
                        }
                    }
                }));
            this.SafeBeginInvoke(dele);
        }

        void OnRadioValueChanged(object sender, EventArgs e)
        {
        }

        protected override void OnCenterFrequencyValueChanged(object sender, EventArgs e)
        {
            if (((WLANRadioStandard)m_radioStd.Value) != WLANRadioStandard.T_80P11ac_80MHz
                           && ((WLANRadioStandard)m_radioStd.Value) != WLANRadioStandard.T_80P11ac_160MHz)
            {
                base.OnCenterFrequencyValueChanged(sender, e);
                return;
            }
            MethodInvoker dele = new MethodInvoker((
           () =>
           {
               CalculateSpectrumXRange();
               if (GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList.Count == 2)
               {
                   GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[0].X = m_cfSegment1.Value;
                   GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[1].X = m_cfSegment2.Value;
               }
           }));
            
            this.SafeBeginInvoke(dele);
        }

        protected override void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke((MethodInvoker)(() =>
            {
                GraphControl.ChpSpectrumGraph.DirtyMarker.Visible = DirtyMarkerFlag.Value;
                GraphControl.ChpSpectrumGraph.Invalidate(false);
                _wlanChpResultControl.ResultMetrics.DirtyMarker.Visible = DirtyMarkerFlag.Value;
                _wlanChpResultControl.ResultMetrics.Invalidate(false);
            }));
        }
        protected override void ProcessTriggerKey()
        {
            Hashtable platformTable = base.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            bool isSweepable = (bool)platformTable["LOCanSweep"];
            if (isSweepable == false)
            {
                base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), new object[] {
                    base.DataDictionary,
                    // Panel Factory hint:
                    true,
                    false,
                    true
                }));
                return;

            }
            base.ProcessTriggerKey();
        }

        protected override void UpdateIntegBW()
        {
            foreach (Agilent.SA.Graph.ChannelPower.ResultsPerCarrier perCarrierData in GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList)
            {
                perCarrierData.ReferenceBw = IntegBW.Value;
            }
        }
        protected override void UpdateMetircs()
        {
            if (DirtyMarkerFlag.Value == false)
            {
                
                if (((WLANRadioStandard)m_radioStd.Value) == WLANRadioStandard.T_80P11ac_80MHz ||
                    ((WLANRadioStandard)m_radioStd.Value) == WLANRadioStandard.T_80P11ac_160MHz)
                {
                    _wlanChpResultControl.ResultMetrics.SecondCarrierResultVisible = true;
                    _wlanChpResultControl.ResultMetrics.ChannelPower.FormatedString = m_firstChpResult.FormattedValue;
                    _wlanChpResultControl.ResultMetrics.PowerSpectralDensity.FormatedString = m_firstPsdResult.FormattedValue;
                    _wlanChpResultControl.ResultMetrics.PsdUnit = (PowerSpectralDensityUnit)PsdUnit.Value == PowerSpectralDensityUnit.Dbm_MHz ? "/MHz" : "/Hz";

                    _wlanChpResultControl.ResultMetrics.SecondChannelPower.FormatedString = m_secondChpResult.FormattedValue;
                    _wlanChpResultControl.ResultMetrics.SecondPsd.FormatedString = m_secondPsdResult.FormattedValue;
                    _wlanChpResultControl.ResultMetrics.SecondPsdUnit = (PowerSpectralDensityUnit)PsdUnit.Value == PowerSpectralDensityUnit.Dbm_MHz ? "/MHz" : "/Hz";
                    if (IntegBW.Value >= 1000 && IntegBW.Value < 1e6)
                    {
                        _wlanChpResultControl.ResultMetrics.IntegBwUnit = "kHz";
                        _wlanChpResultControl.ResultMetrics.IntegBw = BandwidthParameter.Value * 1e-3;
                        _wlanChpResultControl.ResultMetrics.SecondIntegBwUnit = "kHz";
                        _wlanChpResultControl.ResultMetrics.SecondIntegBw = BandwidthParameter.Value * 1e-3;
                    }
                    else if (IntegBW.Value >= 1e6 && IntegBW.Value < 1e9)
                    {
                        _wlanChpResultControl.ResultMetrics.IntegBwUnit = "MHz";
                        _wlanChpResultControl.ResultMetrics.IntegBw = BandwidthParameter.Value * 1e-6;
                        _wlanChpResultControl.ResultMetrics.SecondIntegBwUnit = "MHz";
                        _wlanChpResultControl.ResultMetrics.SecondIntegBw = BandwidthParameter.Value * 1e-6;
                    }
                    else if (IntegBW.Value >= 1e9 && IntegBW.Value < 1e12)
                    {
                        _wlanChpResultControl.ResultMetrics.IntegBwUnit = "GHz";
                        _wlanChpResultControl.ResultMetrics.IntegBw = BandwidthParameter.Value * 1e-9;
                        _wlanChpResultControl.ResultMetrics.SecondIntegBwUnit = "GHz";
                        _wlanChpResultControl.ResultMetrics.SecondIntegBw = BandwidthParameter.Value * 1e-9;
                    }
                    else
                    {
                        _wlanChpResultControl.ResultMetrics.IntegBwUnit = "Hz";
                        _wlanChpResultControl.ResultMetrics.IntegBw = BandwidthParameter.Value;
                        _wlanChpResultControl.ResultMetrics.SecondIntegBwUnit = "Hz";
                        _wlanChpResultControl.ResultMetrics.SecondIntegBw = BandwidthParameter.Value;
                    }
                    _wlanChpResultControl.ResultMetrics.SetPSDFail = m_psdLimitFailSeg1.Value;
                    _wlanChpResultControl.ResultMetrics.SetPowerFail = m_powerLimitFailSeg1.Value;
                    _wlanChpResultControl.ResultMetrics.SetPsdFailSeg2 = m_psdLimitFailSeg2.Value;
                    _wlanChpResultControl.ResultMetrics.SetPowerFailSeg2 = m_powerLimitFailSeg2.Value;
                }
                else
                {
                    _wlanChpResultControl.ResultMetrics.SecondCarrierResultVisible = false;
                    _wlanChpResultControl.ResultMetrics.ChannelPower.FormatedString = ChpResult.FormattedValue;
                    _wlanChpResultControl.ResultMetrics.PowerSpectralDensity.FormatedString = PsdResult.FormattedValue;
                    _wlanChpResultControl.ResultMetrics.PsdUnit = (PowerSpectralDensityUnit)PsdUnit.Value == PowerSpectralDensityUnit.Dbm_MHz ? "/MHz" : "/Hz";
                    if (IntegBW.Value >= 1000 && IntegBW.Value < 1e6)
                    {
                        _wlanChpResultControl.ResultMetrics.IntegBwUnit = "kHz";
                        _wlanChpResultControl.ResultMetrics.IntegBw = BandwidthParameter.Value * 1e-3;
                    }
                    else if (IntegBW.Value >= 1e6 && IntegBW.Value < 1e9)
                    {
                        _wlanChpResultControl.ResultMetrics.IntegBwUnit = "MHz";
                        _wlanChpResultControl.ResultMetrics.IntegBw = BandwidthParameter.Value * 1e-6;
                    }
                    else if (IntegBW.Value >= 1e9 && IntegBW.Value < 1e12)
                    {
                        _wlanChpResultControl.ResultMetrics.IntegBwUnit = "GHz";
                        _wlanChpResultControl.ResultMetrics.IntegBw = BandwidthParameter.Value * 1e-9;
                    }
                    else
                    {
                        _wlanChpResultControl.ResultMetrics.IntegBwUnit = "Hz";
                        _wlanChpResultControl.ResultMetrics.IntegBw = BandwidthParameter.Value;
                    }
                    _wlanChpResultControl.ResultMetrics.SetPSDFail = m_PSDLimitFail.Value;
                    _wlanChpResultControl.ResultMetrics.SetPowerFail = m_PowerLimitFail.Value;
                }
                
                _wlanChpResultControl.ResultMetrics.Refresh();
            }
        }
        protected override void UpdateTrace()
        {
            ChpMeasurement measurement = m_theMeasurement as ChpMeasurement;

            GraphTraceHolder traceHolder = measurement.ResultTraceHolder;
            double traceStartFreq = traceHolder.StartFrequency;
            double traceSpacing = traceHolder.Span / (traceHolder.NumberOfPoints - 1);

            GraphControl.ChpSpectrumGraph.Traces[0].Update(traceStartFreq, traceSpacing, 
                TraceArray[0].Value, traceHolder.NumberOfPoints, traceHolder.ValidNumberOfPoints);

            if (GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList.Count == 2)
            {
                GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[0].Value = m_firstChpResult.Value;
                GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[1].Value = m_secondChpResult.Value;
            }
            else
            {
                GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[0].Value = ChpResult.Value;
            }
            GraphControl.ChpSpectrumGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.LocalData);
            GraphControl.ChpSpectrumGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Full);
        }
    }
}
