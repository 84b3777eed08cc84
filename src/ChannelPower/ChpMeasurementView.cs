/*
 * Displays a channel power measurement. The constructor looks up named parameters in the
 * measurement's data dictionary and subscribes to changes in radio standard, integration bandwidth
 * and the dirty-marker flag, and each handler queues its work through SafeBeginInvoke.
 * UpdateResults redraws the optional gate-view traces, then the spectrum traces and bar value,
 * then the numeric readout held by ChpResultControl. The readout shows channel power, power
 * spectral density, a scaled integration bandwidth with its unit and the limit-fail states, and it
 * is not rewritten while the dirty marker is set.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Fpga.Control;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.MeasControls;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Xsa.Presentation.DrawEngineBase;


namespace Agilent.SA.Measurements.ChannelPower
{
    [System.ComponentModel.DesignerCategory("")]
    public class ChpMeasurementView : ChpMeasurementViewBase,IGraphContainer
	{
        #region Constructor and Destructor

        /// <summary>
        /// theMeas must be a ChpMeasurement that also implements IDataContainer, otherwise the cast
        /// or the DataDictionary access throws. ParentMeas is set first because every later lookup
        /// goes through its dictionary.
        /// </summary>
        public ChpMeasurementView(IMeasurement theMeas, EventConnectionManager manager, ChpGraphControl graph = null)
            : base(theMeas, manager, graph)
        {
            InitializeComponent();

            ParentMeas = (ChpMeasurement)theMeas;

            IDataContainer dataContainer = ParentMeas as IDataContainer;
            m_data = dataContainer.DataDictionary;

            m_radioStandard = m_data.SafeGet<IEnumParameter>(Names.RadioStandard);
            // The radio standard parameter is subscribed only when the dictionary has it, while
            // the IntegBW and DirtyMarker subscriptions are made unconditionally.
            if (m_radioStandard != null)
            {
                manager.Add(m_radioStandard, RadioStandard_ValueChanged);
            }

            IntegBW = m_data.SafeGet<IFrequencyParameter>("Integ BW");
            manager.Add(IntegBW, OnIntegBWValueChanged);

            PsdUnit = m_data.SafeGet<IEnumParameter>("PSD Unit");

            DirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            manager.Add(DirtyMarkerFlag,OnDirtyMarkerFlag_ValueChanged);

            // IntegBW, PsdUnit and DirtyMarkerFlag are already assigned here, so any base setup
            // path that reaches InitializeGraph or UpdateIntegBW can read IntegBW.
            Initialize(manager);

            Name = "Channel Power View";

            TraceArray = m_data.SafeGet<SAListParameterArray<float>>("ResultTraceArray");

            m_chpResult = m_data.SafeGet<IDoubleParameter>("ChannelPowerResult");
            m_psdResult = m_data.SafeGet<IDoubleParameter>("PowerSpecralDensityResult");

            m_activatePassFail = m_data.SafeGet<IBooleanParameter>("Limit State");
            m_passFailStatus = m_data.SafeGet<IBooleanParameter>("PassFailStatus");
            m_PSDLimitFail = m_data.SafeGet<IBooleanParameter>("PSD Limit Fail");
            m_PowerLimitFail = m_data.SafeGet<IBooleanParameter>("Power Limit Fail");

        }
        #endregion

        #region IDispose
        /// <summary>
        /// The graph, the designer container and the result control are disposed only on explicit
        /// disposal, and the base class always gets to release its own resources afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if ( disposing )
            {
                if ( GraphControl != null ) 
                    GraphControl.Dispose();
                if ( components != null )
                    components.Dispose();
                if ( ChpResultControl != null )
                    ChpResultControl.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region AssignResultControls

        /// <summary>
        /// Creates the result control and places it in LowerResult before the base implementation
        /// runs.
        /// </summary>
        protected override void AssignResultControls()
        {
	        ChpResultControl = new ChpResultControl();
            LowerResult = ChpResultControl;
	        base.AssignResultControls();
        }

        #endregion

        #region GraphControl

        /// <summary>
        /// After the base graph is built, the first carrier entry of the bar overlay is placed at
        /// the center frequency with the integration bandwidth as its reference bandwidth. The bar
        /// itself is hidden while the overlay and its arrow are shown, and the carrier list must
        /// already hold at least one entry.
        /// </summary>
        protected override void InitializeGraph()
        {
            base.InitializeGraph();

            GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[0].X
                        = m_centerFrequency.Value;
            GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[0].ReferenceBw
                        = IntegBW.Value;
            
            GraphControl.ChpSpectrumGraph.DrawBarGraph.BarVisible = false;
            GraphControl.ChpSpectrumGraph.DrawBarGraph.Visible = true;
            GraphControl.ChpSpectrumGraph.DrawBarGraph.ArrowVisible = true;

        }


        #endregion    

        #region Intialize Component

        protected override void InitializeComponent()
        {
	        base.InitializeComponent();
        }

        #endregion   
     
        #region DirtyMaker
        /// <summary>
        /// Supplies the number shown as the readout's bandwidth in UpdateMetircs. A derived view
        /// can override it, but the unit thresholds there still test IntegBW.
        /// </summary>
        protected virtual IFrequencyParameter BandwidthParameter
        {
            get { return IntegBW; }
        }


        /// <summary>
        /// Queues the update through SafeBeginInvoke so the graph is changed on the control's
        /// thread rather than on the thread raising the event.
        /// </summary>
        private void OnIntegBWValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(UpdateIntegBW);
        }
        
        /// <summary>
        /// Keeps the overlay's reference bandwidth in step with IntegBW after InitializeGraph has
        /// set the first value.
        /// </summary>
        protected virtual void UpdateIntegBW()
        {   
            GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[0].ReferenceBw = IntegBW.Value;
        }


        /// <summary>
        /// Shows or hides the dirty marker on both the spectrum graph and the result readout from
        /// the same flag value, invalidating each so it repaints. While the flag is true,
        /// UpdateMetircs also leaves the readout values as they were.
        /// </summary>
        protected virtual void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
           this.SafeBeginInvoke(() =>
           { 
                GraphControl.ChpSpectrumGraph.DirtyMarker.Visible
                            = DirtyMarkerFlag.Value;

                GraphControl.ChpSpectrumGraph.Invalidate(false);

                ChpResultControl.ResultMetrics.DirtyMarker.Visible
                            = DirtyMarkerFlag.Value;
                ChpResultControl.ResultMetrics.Invalidate(false);  
	        });
        }

        #endregion

        #region IGraphContainer Members

        /// <summary>
        /// Releases trace resources of the spectrum graph only.
        /// </summary>
        public void ReleaseResources()
        {
            GraphControl.ChpSpectrumGraph.Traces.ReleaseResources();
        }

        public ArrayList Graphs
        {
            get { return null; }
        }

        #endregion

        #region UpdateResult

        /// <summary>
        /// EventHandler for View to process updating results events
        /// It update tarces and Charnnel Power and PSD results
        /// </summary>

        public void UpdateResults()
        {
            // The gate graph is fed only when the sweep gate view is on and the gate trace holds
            // at least one point.
            if (m_sweepGateView.Value)
            {
                if (m_data.SafeGet<SAListParameter<float>>("GateViewTrace").Value.Length > 0)
                {
                    m_gateControl.m_gateGraph.SweepTime = ParentMeas.ZeroSpanTraceHolder.SweepTime;
                    // Time per point is the sweep time over the gaps between points, so a 1 ms
                    // sweep with 1001 points gives 1 µs per point.
                    m_gateControl.m_gateGraph.SelectedTraceData.Update( 
                                        m_data.SafeGet<ITimeParameter>("GateViewStartTime").Value, 
                                        ParentMeas.ZeroSpanTraceHolder.SweepTime / (ParentMeas.ZeroSpanTraceHolder.DataAmount - 1),
                                        m_data.SafeGet<SAListParameter<float>>("GateViewTrace").Value,
                                        ParentMeas.ZeroSpanTraceHolder.DataAmount,
                                        ParentMeas.ZeroSpanTraceHolder.NumberOfValidPoints);

                    // The second gate trace plots GateSyncTrace with every point counted valid,
                    // and it is switched off when the holder does not enable it.
                    if (ParentMeas.ZeroSpanTraceHolder.EnableUnseenTrace)
                    {
                        m_gateControl.m_gateGraph.Traces[1].On = true;
                         m_gateControl.m_gateGraph.Traces[1].Update(
                                        m_data.SafeGet<ITimeParameter>("GateViewStartTime").Value,
                                        ParentMeas.ZeroSpanTraceHolder.SweepTime / (ParentMeas.ZeroSpanTraceHolder.DataAmount - 1),
                                        m_data.SafeGet<SAListParameter<float>>("GateSyncTrace").Value,
                                        ParentMeas.ZeroSpanTraceHolder.DataAmount,
                                        ParentMeas.ZeroSpanTraceHolder.DataAmount);
                    }
                    else
                    {
                        m_gateControl.m_gateGraph.Traces[1].On = false;
                    }
                }
            }

	        // Spectrum traces and metrics are updated before the gate graph is rescaled and
	        // repainted.
	        UpdateTrace();
	        UpdateMetircs();

            if (m_sweepGateView.Value)
            {
                m_gateControl.m_gateGraph.Refresh((RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.RescaleAndRedraw);
                m_gateControl.m_gateGraph.Invalidate(false);
            }
            
        }

        /// <summary>
        /// Update tarces
        /// </summary>

        protected virtual void UpdateTrace()
        {
            double startFreq = ParentMeas.ResultTraceHolder.StartFrequency;
            // Point spacing is the span over the gaps between points: a 10 MHz span with 1001
            // points gives 10 kHz per point.
            double stepSize = ParentMeas.ResultTraceHolder.Span / (ParentMeas.ResultTraceHolder.NumberOfPoints - 1);

            GraphControl.ChpSpectrumGraph.Traces[0].Update(startFreq, stepSize,
                                                TraceArray[0].Value,
                                                ParentMeas.ResultTraceHolder.NumberOfPoints,
                                                ParentMeas.ResultTraceHolder.ValidNumberOfPoints);

            // The bar overlay carries the channel power result as its value.
            GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[0].Value = m_chpResult.Value;

            // The second trace is drawn only while Limit State is on. If it has no data, the
            // method returns before the refresh calls below, so the spectrum graph is not rescaled
            // on that update.
            if (m_activatePassFail.Value)
            {
                if (TraceArray[1].Value == null)
                {
                    return;
                }

                // This trace uses its own length for both total and valid point counts, but it
                // shares the start frequency and step of the result trace.
                GraphControl.ChpSpectrumGraph.Traces[1].Update(startFreq, stepSize,
                                                TraceArray[1].Value,
                                                TraceArray[1].Value.Length,
                                                TraceArray[1].Value.Length);

            }
           // Autoscale is requested first, and then a rescale and redraw.
           GraphControl.ChpSpectrumGraph.Refresh((RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.AutoScale);
           GraphControl.ChpSpectrumGraph.Refresh((RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.RescaleAndRedraw);

        }
        /// <summary>
        /// Update Channel Power and PSD Resutls
        /// </summary>
        protected virtual void UpdateMetircs()
        {
            // While the dirty marker is set, the readout keeps its previous values and is not
            // refreshed.
            if (DirtyMarkerFlag.Value == false)
            {

                ChpResultControl.ResultMetrics.ChannelPower.FormatedString
                = m_chpResult.FormattedValue;

                // The unit is chosen by thousands: 2.5e6 Hz falls in [1e6, 1e9) and shows as 2.5
                // MHz. Values below 1 kHz, and those at or above 1e12 Hz, fall through to Hz
                // without scaling.
                if (IntegBW.Value >= 1e3 && IntegBW.Value < 1e6)
                {
                    ChpResultControl.ResultMetrics.IntegBwUnit = "kHz";
                    ChpResultControl.ResultMetrics.IntegBw = BandwidthParameter.Value * 1e-3;
                }
                else if (IntegBW.Value >= 1e6 && IntegBW.Value < 1e9)
                {
                    ChpResultControl.ResultMetrics.IntegBwUnit = "MHz";
                    ChpResultControl.ResultMetrics.IntegBw = BandwidthParameter.Value * 1e-6;
                }
                else if (IntegBW.Value >= 1e9 && IntegBW.Value < 1e12)
                {
                    ChpResultControl.ResultMetrics.IntegBwUnit = "GHz";
                    ChpResultControl.ResultMetrics.IntegBw = BandwidthParameter.Value * 1e-9;
                }
                else
                {
                    ChpResultControl.ResultMetrics.IntegBwUnit = "Hz";
                    ChpResultControl.ResultMetrics.IntegBw = BandwidthParameter.Value;
                }

                // Any PSD unit other than PerMHz is labelled per hertz.
                if (((PowerSpectralDensityUnit)(PsdUnit.Value)) == PowerSpectralDensityUnit.PerMHz)
                {
                    ChpResultControl.ResultMetrics.PsdUnit = "/MHz";
                }
                else
                {
                    ChpResultControl.ResultMetrics.PsdUnit = "/Hz";
                }

                if (IntegBW.Value >= 1e3 && IntegBW.Value < 1e6)
                {
                    ChpResultControl.ResultMetrics.IntegBwUnit = "kHz";
                    ChpResultControl.ResultMetrics.IntegBw = BandwidthParameter.Value * 1e-3;
                }
                else if (IntegBW.Value >= 1e6 && IntegBW.Value < 1e9)
                {
                    ChpResultControl.ResultMetrics.IntegBwUnit = "MHz";
                    ChpResultControl.ResultMetrics.IntegBw = BandwidthParameter.Value * 1e-6;
                }
                else if (IntegBW.Value >= 1e9 && IntegBW.Value < 1e12)
                {
                    ChpResultControl.ResultMetrics.IntegBwUnit = "GHz";
                    ChpResultControl.ResultMetrics.IntegBw = BandwidthParameter.Value * 1e-9;
                }
                else
                {
                    ChpResultControl.ResultMetrics.IntegBwUnit = "Hz";
                    ChpResultControl.ResultMetrics.IntegBw = BandwidthParameter.Value;
                }

                // The PSD text comes preformatted from the result parameter, so its number is not
                // scaled here.
                ChpResultControl.ResultMetrics.PowerSpectralDensity.FormatedString
                = m_psdResult.FormattedValue;

                if (((PowerSpectralDensityUnit)(PsdUnit.Value)) == PowerSpectralDensityUnit.PerMHz)
                {
                    ChpResultControl.ResultMetrics.PsdUnit = "/MHz";
                }
                else
                {
                    ChpResultControl.ResultMetrics.PsdUnit = "/Hz";
                }

                // The limit-fail states are copied to the readout before Refresh, so the redraw
                // sees every value set above.
                ChpResultControl.ResultMetrics.SetPSDFail = m_PSDLimitFail.Value;
                ChpResultControl.ResultMetrics.SetPowerFail = m_PowerLimitFail.Value;

                ChpResultControl.ResultMetrics.Refresh();
            }
        }


        /// <summary>
        /// Radio standard changes are queued to the control's thread like the other handlers.
        /// </summary>
        private void RadioStandard_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(UpdateRadioStandard);
        }
         private void UpdateRadioStandard()
        {
            // Trace 1 is turned on for TDScdma, WCDMA_3GPPFDD and CDMA2000 and off for every other
            // standard.
            switch ((RadioStandard)m_radioStandard.Value)
            {
                case RadioStandard.TDScdma:
                case RadioStandard.WCDMA_3GPPFDD:
                case RadioStandard.CDMA2000:
                    {
                        GraphControl.ChpSpectrumGraph.Traces[1].On = true;
                    }
                    break;
                default:
                    {
                        GraphControl.ChpSpectrumGraph.Traces[1].On = false;
                    }
                    break;
            }
        }

	    #endregion

        #region Data

        #region UI

        // UI References
        protected ChpResultControl ChpResultControl { get; set; }

        // Enumeration Parameter References 
        private IEnumParameter m_radioStandard = null;

        // Double Parameter References 
        protected IDoubleParameter m_chpResult = null;
        protected IDoubleParameter m_psdResult = null;

        // Boolean Parameter References 
        private IBooleanParameter m_activatePassFail = null;
        private IBooleanParameter m_passFailStatus = null;
        protected IBooleanParameter m_PSDLimitFail = null;
        protected IBooleanParameter m_PowerLimitFail = null;

        // Measurement
        protected ChpMeasurement ParentMeas { get; private set; }

        /// <summary>
        /// Parameter references are fetched by name once in the constructor, and their private
        /// setters let derived views read them but not reassign them.
        /// </summary>
        protected IFrequencyParameter IntegBW { get; private set; }
        protected IEnumParameter PsdUnit { get; private set; }

        /// <summary>
        /// TraceArray[0] holds the result spectrum and TraceArray[1] the trace drawn only while
        /// Limit State is on.
        /// </summary>
        protected SAListParameterArray<float> TraceArray { get; private set; }
        protected IBooleanParameter DirtyMarkerFlag { get; private set; }

        private System.ComponentModel.Container components;

        #endregion
        #endregion

        #region Event
        public EventHandler TraceRefreshed;
        #endregion
    }
}
