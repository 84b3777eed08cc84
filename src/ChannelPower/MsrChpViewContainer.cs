/*
 * Hosts the MSR channel power view: a spectrum graph with per-carrier bars and arrows, plus either
 * a power summary or a carrier information table, chosen by the MsrView parameter. The constructor
 * subscribes handlers to the view selection, the carrier count, per-carrier settings, LTE
 * bandwidths, CarrierRefFreq and MsrChpCenterFrequency. Each handler only queues the real work
 * through ControlsHelper.SafeBeginInvoke on this control. The graph's ResultsPerCarrierList holds
 * one entry per active carrier, mirroring the frequency, reference bandwidth and measure state of
 * the matching MsrEntireCarrierInfo.MsrCarrierInfoList item, and UpdateTrace copies each entry's
 * power value from the measurement results. Key overrides route the hardware keys to MSR-specific
 * panels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph.ChannelPower;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.Msr;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Application = System.Windows.Application;

namespace Agilent.SA.Measurements.ChannelPower
{
    public class MsrChpViewContainer : ChpViewContainer
    {
        /// <summary>
        /// Built once and reused both as the default panel and for the Frequency key.
        /// </summary>
        private readonly SoftPanelActivationInfo _FreqPanelActiveInfo;

        internal MsrChpCarrierInfoResultControl MsrChpCarrierInfoResultControl { get; private set; }
        internal MsrChpResultControl MsrChpResultControl { get; private set; }

        public MsrChpViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            _FreqPanelActiveInfo = new SoftPanelActivationInfo(typeof(MsrFreqPanelInfo), new object[] { false });
            DefaultPanel = _FreqPanelActiveInfo;
            IEnumParameter eventView = m_data.SafeGet<IEnumParameter>("MsrView");
            EventConnectionManager.Add(eventView, OnViewSwitch);

            //these parameters are disabled in multi carrier mode
            EventConnectionManager.Remove(_dataDictionary.SafeGet<IFrequencyParameter>("Integ BW"));
            EventConnectionManager.Remove(_dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency"));

            //Subscribe the parameters' change in CarrierTable
            IIntParameter numOfCarriers = m_data.SafeGet<IIntParameter>("NumOfCarriers");
            EventConnectionManager.Add(numOfCarriers, OnNumOfCarrierValueChanged);
            var measureCarriers = m_data.SafeGet<IBooleanParameterArray>("MeasureCarrier");
            var carrierFreqOffsets = m_data.SafeGet<IFrequencyParameterArray>("CarrierFreqOffset");
            var carrierFreqs = m_data.SafeGet<IEnumParameterArray>("CarrierRadioFormatAndSet");

            //Handle IBW parameters change
            EventHandler barUpdateEventHandler = OnBarUpdated;
            // Loops over every carrier slot in MsrCarrierInfoList rather than NumOfCarriers, so
            // carriers that become active later are already subscribed; the three parameter arrays
            // must hold at least that many elements.
            for (int i = 0; i < MsrEntireCarrierInfo.MsrCarrierInfoList.Count; i++)
            {
                EventConnectionManager.Add(measureCarriers[i], barUpdateEventHandler);
                EventConnectionManager.Add(carrierFreqOffsets[i], barUpdateEventHandler);
                EventConnectionManager.Add(carrierFreqs[i], barUpdateEventHandler);
            }

            //Handle radio format changes
            foreach (string key in MsrKeyStrings.LteFddParamSet)
            {
                IDataDictionary paramset = m_data.SafeGet<IDataDictionary>(key);
                // A change to DemodLTEBW in any LTE FDD parameter set also triggers a bar update.
                IEnumParameter carrierBwParm = paramset.SafeGet<IEnumParameter>("DemodLTEBW");
                EventConnectionManager.Add(carrierBwParm, barUpdateEventHandler);
            }

            //Handle CarrierRefFreq and MsrChpCenterFrequency changes
            IFrequencyParameter carrierRefFreq = m_data.SafeGet<IFrequencyParameter>("CarrierRefFreq");
            EventConnectionManager.Add(carrierRefFreq, barUpdateEventHandler);
            EventHandler xRangeUpdateEventHandler = OnXRangeValueChanged;
            // CarrierRefFreq gets two handlers: one moves the carrier bars and the other
            // recomputes the spectrum's start and stop frequencies.
            EventConnectionManager.Add(carrierRefFreq, xRangeUpdateEventHandler);
            IFrequencyParameter centerFrequency = m_data.SafeGet<IFrequencyParameter>("MsrChpCenterFrequency");
            EventConnectionManager.Add(centerFrequency, xRangeUpdateEventHandler);

            // Runs once every subscription in this constructor has been registered.
            EventConnectionManager.ConnectEvents();
        }

        protected override void InitializeGraph()
        {
            base.InitializeGraph();
            int numOfCarriers = m_data.SafeGet<IIntParameter>("NumOfCarriers").Value;
            // The list is rebuilt from scratch with one entry per active carrier; MeasureOn keeps
            // its default here until UpdateBar or ResizeResultPerCarrierList sets it.
            GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList.Clear();
            for (int i = 0; i < numOfCarriers; i++)
            {
                GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList.Add(new ResultsPerCarrier());
                GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[i].X = MsrEntireCarrierInfo.MsrCarrierInfoList[i].CarrierFrequency;
                GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[i].ReferenceBw = MsrEntireCarrierInfo.MsrCarrierInfoList[i].ChpIntegBw;
            }

            GraphControl.ChpSpectrumGraph.DrawBarGraph.BarVisible = false;
            GraphControl.ChpSpectrumGraph.DrawBarGraph.Visible = true;
            GraphControl.ChpSpectrumGraph.DrawBarGraph.ArrowVisible = true;
        }

        protected override void AddDisplays()
        {
            base.AddDisplays();
            MsrChpCarrierInfoResultControl = new MsrChpCarrierInfoResultControl(m_data);
            // Name and ResultName get the same string through a chained assignment.
            MsrChpCarrierInfoResultControl.Name = MsrChpCarrierInfoResultControl.ResultName = "MsrChpCarrierInfoResultControl";
            MsrChpResultControl = new MsrChpResultControl(m_data);
            MsrChpResultControl.Name = MsrChpResultControl.ResultName = "MsrChpResultControl";
        }

        protected override void DrawResults()
        {
            MsrView CurrentMsrView = (MsrView)m_data.SafeGet<IEnumParameter>("MsrView").Value;
            // The carrier table is refreshed only while it is the selected view, and before the
            // base drawing runs.
            if (CurrentMsrView == MsrView.CarrierInfo)
            {
                MsrChpCarrierInfoResultControl.UpdateTable();
            }

            base.DrawResults();
        }

        protected override void UpdateView()
        {
            MsrView CurrentMsrView = (MsrView)m_data.SafeGet<IEnumParameter>("MsrView").Value;
            switch (CurrentMsrView)
            {
                // The carrier view also refreshes its own power columns after the shared results
                // update; any other view value updates nothing.
                case MsrView.CarrierInfo:
                    UpdateResults();
                    MsrChpCarrierInfoResultControl.UpdatePowerResults();
                    break;
                case MsrView.PowerResults:
                    UpdateResults();
                    break;
                default:
                    break;
            }
        }

        protected override void UpdateTrace()
        {
            double startFrequency = m_theMeasurement.ResultTraceHolder.StartFrequency;
            // Spacing between trace points; for example, a 10 MHz span over 1001 points gives 10
            // kHz per point.
            double step = m_theMeasurement.ResultTraceHolder.Span / (m_theMeasurement.ResultTraceHolder.NumberOfPoints - 1);
            GraphControl.ChpSpectrumGraph.Traces[0].Update(startFrequency, step, TraceArray[0].Value,
                                                           m_theMeasurement.ResultTraceHolder.NumberOfPoints,
                                                           m_theMeasurement.ResultTraceHolder.ValidNumberOfPoints);

            for (int i = 0; i < GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList.Count; i++)
            {
                var resultPerCarrier = GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[i];
                // Element 3 of the results array supplies one value per carrier, and it is fetched
                // again on every pass of the loop.
                var resultsParam = m_data.SafeGet<SAListParameterArray<float>>("MEAS/READ/FETC Results")[3].Value;
                // When the list has fewer values than there are bars, the remaining bars keep
                // their previous Value.
                if (i < resultsParam.Length)
                {
                    resultPerCarrier.Value = resultsParam[i];
                }
                // Assumes MsrCarrierInfoList has at least as many entries as the bar list;
                // position and reference bandwidth are refreshed even when no new value arrived.
                var carrierInfo = MsrEntireCarrierInfo.MsrCarrierInfoList[i];
                resultPerCarrier.X = carrierInfo.CarrierFrequency;
                resultPerCarrier.ReferenceBw = carrierInfo.ChpIntegBw;
            }

            //Refresh graph to show results-per-carrier part
            GraphControl.ChpSpectrumGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Graph.DrawEngine.RefreshType.Measurement);
            //Refresh DrawBar to show reference bandwidth
            GraphControl.ChpSpectrumGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Graph.DrawEngine.RefreshType.DisplayObjects);
        }

        protected override void UpdateMetircs()
        {
            IEnumParameter currentMenuItem = m_data.SafeGet<IEnumParameter>("MsrView");
            var menuItemValue = (MsrView)currentMenuItem.Value;
            // The power summary exists only in the PowerResults view, so other views skip the
            // metrics update.
            if (menuItemValue != MsrView.PowerResults)
            {
                return;
            }

            MsrChpResultControl.UpdateMetrics();
        }

        protected override void ProcessTriggerKey()
        {
            // Opens the trigger panel with three boolean arguments whose meaning is defined by
            // TriggerPanelInfoEx.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), new object[] { true, false, true }));
        }

        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(_FreqPanelActiveInfo);
        }

        protected override void ProcessSpanKey()
        {
            // The Span key opens a blank panel labelled Span, with help context 6044.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { "Span", 6044 }));
        }

        protected override void ProcessMeasSetupKey()
        {
            // The Meas Setup panel receives the measurement object as its only argument.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MsrChpMeasSetupPanelInfo), new object[] { m_theMeasurement }));
        }

        protected override void ProcessViewDisplayKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MsrViewDisplayPanelInfo), new object[] { this }));
        }

        void OnViewSwitch(object sender, EventArgs e)
        {
            // The layout change touches controls, so it is queued through SafeBeginInvoke instead
            // of running inside the parameter event.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(UpdateLayout));
        }

        protected override void UpdateLayout()
        {
            var currentView = m_data.SafeGet<IEnumParameter>("MsrView");
            MsrView currentViewValue = (MsrView)currentView.Value;
            // Each view installs its own result control with a pair of layout names, then resizes
            // and redraws; a view value not listed here leaves the layout unchanged.
            switch (currentViewValue)
            {
                case MsrView.PowerResults:
                    AddChpControls("MsrChpGateLayout", "MsrChpNoGateLayout", MsrChpResultControl);
                    SetSize();
                    UpdateResults();
                    break;

                case MsrView.CarrierInfo:
                    AddChpControls("MsrChpCarrierInfoGateLayout", "MsrChpCarrierInfoNoGateLayout", MsrChpCarrierInfoResultControl);
                    SetSize();
                    UpdateResults();
                    // The carrier view also refreshes its table and power columns, as it does in
                    // DrawResults and UpdateView.
                    MsrChpCarrierInfoResultControl.UpdateTable();
                    MsrChpCarrierInfoResultControl.UpdatePowerResults();
                    break;
            }
        }

        protected override void CalculateSpectrumXRange()
        {
            double[] frequencies = new double[2];
            // Centres the spectrum on MsrChpCenterFrequency rather than the plain Center Frequency
            // parameter; for example, 2 GHz with a 20 MHz span shows 1.99 GHz to 2.01 GHz.
            double centerFrequency = m_data.SafeGet<IFrequencyParameter>("MsrChpCenterFrequency").Value;
            double span = m_data.SafeGet<IFrequencyParameter>("Span").Value;
            frequencies[0] = centerFrequency - (span / 2.0);
            frequencies[1] = centerFrequency + (span / 2.0);
            GraphControl.ChpSpectrumGraph.SetStartStopFreq(frequencies);
        }

        protected override void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            // All control updates are queued through SafeBeginInvoke, like the other handlers
            // here.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                IEnumParameter currentView = m_data.SafeGet<IEnumParameter>("MsrView");
                MsrView viewValue = (MsrView)currentView.Value;
                switch (viewValue)
                {
                    case MsrView.PowerResults:
                        // The power view shows the dirty marker on both the graph and the summary;
                        // Invalidate(false) repaints each control without invalidating its
                        // children.
                        GraphControl.ChpSpectrumGraph.DirtyMarker.Visible = DirtyMarkerFlag.Value;
                        GraphControl.ChpSpectrumGraph.Invalidate(false);
                        MsrChpResultControl.ResultMetrics.DirtyMarker.Visible = DirtyMarkerFlag.Value;
                        MsrChpResultControl.ResultMetrics.Invalidate(false);
                        break;
                    case MsrView.CarrierInfo:
                        // The carrier view has no summary marker, so only the graph's marker
                        // follows the flag.
                        GraphControl.ChpSpectrumGraph.DirtyMarker.Visible = DirtyMarkerFlag.Value;
                        GraphControl.ChpSpectrumGraph.Invalidate(false);
                        break;
                    default:
                        break;
                }
            }));
        }

        /// <summary>
        /// Called when a carrier setting, a radio format bandwidth or CarrierRefFreq changes
        /// </summary>
        private void OnBarUpdated(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(UpdateBar));
        }

        /// <summary>
        /// Updates the carriers' frequency, reference bandwidth and measure state on the bar graph
        /// </summary>
        private void UpdateBar()
        {

            int numOfCarriers = m_data.SafeGet<IIntParameter>("NumOfCarriers").Value;
            // A mismatch means ResizeResultPerCarrierList has not yet rebuilt the list for a new
            // carrier count; that method copies the same fields itself.
            if (numOfCarriers != GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList.Count)
            {
                return; //do not update if dimention mismatches
            }

            // Copies frequency, reference bandwidth and measure state for each active carrier;
            // power values are left to UpdateTrace.
            for (int i = 0; i < numOfCarriers; i++)
            {
                GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[i].X = MsrEntireCarrierInfo.MsrCarrierInfoList[i].CarrierFrequency;
                GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[i].ReferenceBw = MsrEntireCarrierInfo.MsrCarrierInfoList[i].ChpIntegBw;
                GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[i].MeasureOn = MsrEntireCarrierInfo.MsrCarrierInfoList[i].MeasureOn;
            }
        }

        private void OnXRangeValueChanged(object sender, EventArgs e)
        {
            // Recomputes the start and stop frequencies when CarrierRefFreq or
            // MsrChpCenterFrequency changes.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(CalculateSpectrumXRange));
        }

        private void OnNumOfCarrierValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(ResizeResultPerCarrierList));
        }

        private void ResizeResultPerCarrierList()
        {
            IIntParameter numOfCarriers = m_data.SafeGet<IIntParameter>("NumOfCarriers");
            // Unlike UpdateBar, this rebuilds the list to the new NumOfCarriers; Value is not set
            // here, so new entries get a power value only at the next UpdateTrace.
            GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList.Clear();
            for (int i = 0; i < numOfCarriers.Value; i++)
            {
                GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList.Add(new ResultsPerCarrier(
                                                                                     MsrEntireCarrierInfo.MsrCarrierInfoList[i].ChpIntegBw,
                                                                                     MsrEntireCarrierInfo.MsrCarrierInfoList[i].CarrierFrequency));
                GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[i].MeasureOn = MsrEntireCarrierInfo.MsrCarrierInfoList[i].MeasureOn;
            }
        }
    }
}
