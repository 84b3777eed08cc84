/*
 * Hosts the multi-carrier channel power display: a spectrum graph with one bar entry per carrier,
 * plus a power-results control and a carrier-info table, chosen by the McView parameter. The
 * constructor reads the common-parameters adapter and the carrier count. It then replaces the base
 * container's Integ BW and Center Frequency subscriptions with handlers on the carrier count,
 * per-carrier state and offset, LTE bandwidths, reference frequency, center frequency and view.
 * Each handler only queues work through SafeBeginInvoke, so graph and control updates run later on
 * the control's invoke queue. The per-carrier bar list is rebuilt when the carrier count changes
 * and updated in place otherwise.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.ChannelPower;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.Interfaces.MultiCarrier;
using Agilent.SA.MeasPresentation.Common;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using System;
using System.Windows.Forms;
using Xsa.Presentation.DrawEngineBase;

namespace Agilent.SA.Measurements.ChannelPower
{
    public class McChpViewContainer : ChpViewContainer
    {
        /// <summary>
        /// Set from the constructor argument. It serves as the default panel and is reopened by
        /// ProcessFrequencyKey.
        /// </summary>
        private SoftPanelActivationInfo _FreqPanelActiveInfo;
        /// <summary>
        /// Created in AddDisplays, shown by UpdateLayout for the PowerResults view, and disposed in
        /// Dispose.
        /// </summary>
        private McChpResultControl _mcChpResultControl;
        /// <summary>
        /// Created in AddDisplays, shown for the CarrierInfo view, and refreshed by DrawResults,
        /// UpdateView and UpdateLayout.
        /// </summary>
        private McChpCarrierInfoResultControl _chpCarrierInfoResultControl;
        private ICommonParametersAdapter _paramsAdapter;
        private IIntParameter _numOfCarriers;

        public McChpViewContainer(IMeasurement theMeas, IApplicationView parentView, SoftPanelActivationInfo freqPanelActiveInfo)
            : base(theMeas, parentView)
        {
            // Must run before RegisterEventHandlers, which reads both _paramsAdapter and
            // _numOfCarriers.
            GetAdapterAndCommonParameters();

            RegisterEventHandlers(this.EventConnectionManager);

            _FreqPanelActiveInfo = freqPanelActiveInfo;

            this.DefaultPanel = _FreqPanelActiveInfo;

            this.EventConnectionManager.ConnectEvents();
        }

        #region Overrides

        /// <summary>
        /// The result controls are released only when disposing is true. Each field is nulled so
        /// that a later call does not dispose the same control twice.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_mcChpResultControl != null)
                {
                    _mcChpResultControl.Dispose();
                    _mcChpResultControl = null;
                }

                if (_chpCarrierInfoResultControl != null)
                {
                    _chpCarrierInfoResultControl.Dispose();
                    _chpCarrierInfoResultControl = null;
                }
            }

            base.Dispose(disposing);
        }
        #endregion Overrides

        #region Helpers

        private void GetAdapterAndCommonParameters()
        {
            // The null check lets InitializeGraph call this method as well without fetching the
            // adapter again.
            if (_paramsAdapter == null)
            {
                this._paramsAdapter = (ICommonParametersAdapter)_dataDictionary.SafeGet("CommonParametersAdapterRef", true);

                this._numOfCarriers = _paramsAdapter.NumOfCarriers;
            }
        }

        /// <summary>
        /// The per-carrier loop bound is read once at registration time. Only carriers 0 to count
        /// minus one get state and offset handlers here, even if the count changes later.
        /// </summary>
        protected virtual void RegisterEventHandlers(EventConnectionManager manager)
        {
            // Remove unwanted event connections from base class (ChpViewContainer):
            manager.Remove(_dataDictionary.SafeGet<IFrequencyParameter>("Integ BW"));
            manager.Remove(_dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency"));

            manager.Add(this._numOfCarriers, OnNumOfCarrierValueChanged);

            EventHandler vvbarUpdated = this.OnBarUpdated;

            // Both arrays are indexed from 0 to the current carrier count minus one, so each must
            // have at least that many elements.
            var carrierStateArray = this._paramsAdapter.CarrierStateArray;
            var carrierFreqOffsetArray = this._paramsAdapter.CarrierFreqOffsetArray;
            for (int i = 0; i < _numOfCarriers.Value; i++)
            {
                manager.Add(carrierStateArray[i], vvbarUpdated);
                manager.Add(carrierFreqOffsetArray[i], vvbarUpdated);
            }

            // LTE bandwidth parameters are subscribed per parameter set, which is a count separate
            // from the carrier count.
            for (int i = 0; i < this._paramsAdapter.NumParameterSets; i++)
            {
                manager.Add(this._paramsAdapter.DemodLteBw(i), vvbarUpdated);
            }

            var carrierRefFreq = this._paramsAdapter.CarrierRefFreq;
            manager.Add(carrierRefFreq, vvbarUpdated);

            // CarrierRefFreq is wired to both the bar refresh and the x-range recalculation.
            // McChpCenterFrequency is wired to the x-range recalculation only.
            EventHandler ccallback = OnXRangeValueChanged;
            manager.Add(carrierRefFreq, ccallback);

            IFrequencyParameter centerFrequency = m_data.SafeGet<IFrequencyParameter>("McChpCenterFrequency");
            manager.Add(centerFrequency, ccallback);

            IEnumParameter viewParameter;
            viewParameter = m_data.SafeGet<IEnumParameter>("McView");
            manager.Add(viewParameter, this.OnViewSwitch);

            // final thing, connect events
            manager.ConnectEvents();
        }

        private void OnNumOfCarrierValueChanged(object sender, EventArgs e)
        {
            // Queued rather than run inline, so the list is rebuilt on the control's invoke queue
            // after this event returns.
            this.SafeBeginInvoke(this.ResizeResultPerCarrierList);
        }

        private void ResizeResultPerCarrierList()
        {
            // Clearing first makes the list length equal the new carrier count, which UpdateBar
            // checks before writing. Example: going from 3 to 2 carriers leaves two entries, each
            // built from the adapter's integration bandwidth and frequency for its index.
            this.GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList.Clear();
            for (int i = 0; i < _numOfCarriers.Value; i++)
            {
                this.GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList.Add(
                    new ResultsPerCarrier(this._paramsAdapter.CarrierChpIntegBw(i), this._paramsAdapter.CarrierFreq(i)));
                this.GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[i].MeasureOn = this._paramsAdapter.CarrierState(i);
                // A trailing newline is appended to each annotation, just as in UpdateBar,
                // InitializeGraph and UpdateTrace.
                this.GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[i].CarrierName = this._paramsAdapter.CarrierAttributeAnnotation(i) + "\n";
            }
        }

        private void OnBarUpdated(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(this.UpdateBar);
        }

        private void UpdateBar()
        {
            // A state or offset event can be handled before the queued resize. Example: a count of
            // 4 with 3 list entries returns at once, and the writes resume once the lengths match.
            if (this._numOfCarriers.Value != this.GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList.Count)
            {
                // we are not synced up yet, return.
                return;
            }
            for (int i = 0; i < _numOfCarriers.Value; i++)
            {
                this.GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[i].X = this._paramsAdapter.CarrierFreq(i);
                this.GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[i].ReferenceBw = this._paramsAdapter.CarrierChpIntegBw(i);
                this.GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[i].MeasureOn = this._paramsAdapter.CarrierState(i);
                this.GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[i].CarrierName = this._paramsAdapter.CarrierAttributeAnnotation(i) + "\n";
            }
        }

        private void OnXRangeValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(this.CalculateSpectrumXRange);
        }

        /// <summary>
        /// Computes the x range from McChpCenterFrequency rather than the base Center Frequency.
        /// Example: a 1 GHz center and a 20 MHz span give start 990 MHz and stop 1010 MHz.
        /// </summary>
        protected override void CalculateSpectrumXRange()
        {
            double[] startStop = new double[2];
            double cf = m_data.SafeGet<IFrequencyParameter>("McChpCenterFrequency").Value;
            double span = m_data.SafeGet<IFrequencyParameter>("Span").Value;

            startStop[0] = cf - span / 2;
            startStop[1] = cf + span / 2;

            this.GraphControl.ChpSpectrumGraph.SetStartStopFreq(startStop);
        }

        protected override void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            // The spectrum graph's marker always follows the flag. The power-results metrics
            // marker is updated only while the PowerResults view is selected.
            this.SafeBeginInvoke(() =>
            {
                this.GraphControl.ChpSpectrumGraph.DirtyMarker.Visible = this.DirtyMarkerFlag.Value;
                this.GraphControl.ChpSpectrumGraph.Invalidate();

                IEnumParameter viewParameter;
                viewParameter = m_data.SafeGet<IEnumParameter>("McView");
                var view = (McView)viewParameter.Value;
                if (view == McView.PowerResults)
                {
                    this._mcChpResultControl.ResultMetrics.DirtyMarker.Visible =
                        this.DirtyMarkerFlag.Value;
                    this._mcChpResultControl.ResultMetrics.Invalidate();
                }
            });
        }

        protected override void InitializeGraph()
        {
            base.InitializeGraph();
            // Fetches the adapter and carrier count if they are not set yet, because the loop
            // below needs both.
            this.GetAdapterAndCommonParameters();

            this.GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList.Clear();

            for (int i = 0; i < _numOfCarriers.Value; i++)
            {
                // MeasureOn is not set here. UpdateBar and ResizeResultPerCarrierList set it
                // later.
                this.GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList.Add(new ResultsPerCarrier());
                this.GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[i].X = this._paramsAdapter.CarrierFreq(i);
                this.GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[i].ReferenceBw = this._paramsAdapter.CarrierChpIntegBw(i);
                this.GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[i].CarrierName = this._paramsAdapter.CarrierAttributeAnnotation(i) + "\n";
            }

            // The bar graph layer and its arrows start out visible, with the bars themselves
            // hidden.
            this.GraphControl.ChpSpectrumGraph.DrawBarGraph.BarVisible = false;
            this.GraphControl.ChpSpectrumGraph.DrawBarGraph.Visible = true;
            this.GraphControl.ChpSpectrumGraph.DrawBarGraph.ArrowVisible = true;
        }

        protected override void UpdateTrace()
        {
            double startFreq = m_theMeasurement.ResultTraceHolder.StartFrequency;

            // Point spacing is span divided by (points − 1). Example: 1001 points across 10 MHz
            // gives 10 kHz steps.
            double delta = m_theMeasurement.ResultTraceHolder.Span / (m_theMeasurement.ResultTraceHolder.NumberOfPoints - 1);
            this.GraphControl.ChpSpectrumGraph.Traces[0].Update(startFreq, delta, this.TraceArray[0].Value, m_theMeasurement.ResultTraceHolder.NumberOfPoints,
                m_theMeasurement.ResultTraceHolder.ValidNumberOfPoints);

            for (int i = 0; i < GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList.Count; i++)
            {
                ResultsPerCarrier res = GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[i];
                // Element 3 of the results array is read as one value per carrier, and it is
                // fetched again on every loop pass. An entry beyond its length keeps its previous
                // Value but still gets its frequency, bandwidth and name updated.
                SAListValue<float> resultPerCarrier = this.m_data.SafeGet<SAListParameterArray<float>>("MEAS/READ/FETC Results")[3].Value;
                if (i < resultPerCarrier.Length)
                {
                    res.Value = resultPerCarrier[i];
                }
                res.X = this._paramsAdapter.CarrierFreq(i);
                res.ReferenceBw = this._paramsAdapter.CarrierChpIntegBw(i);
                res.CarrierName = this._paramsAdapter.CarrierAttributeAnnotation(i) + "\n";
            }
            // Refreshes data first, then display. Each cast converts one RefreshType enum to the
            // other by its underlying value.
            this.GraphControl.ChpSpectrumGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.Data);
            this.GraphControl.ChpSpectrumGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.Display);
        }

        protected override void UpdateMetircs()
        {
            IEnumParameter viewParameter;
            viewParameter = m_data.SafeGet<IEnumParameter>("McView");
            var view = (McView)viewParameter.Value;
            // Metrics are pushed to the power-results control only while that view is active.
            if (view != McView.PowerResults)
            {
                return;
            }

            this._mcChpResultControl.UpdateMetrics();
        }

        protected override void AddDisplays()
        {
            base.AddDisplays();

            // Both result controls are created whatever the current view. UpdateLayout decides
            // which one is placed in the layout.
            this._mcChpResultControl = new McChpResultControl(this.m_data);
            this._mcChpResultControl.Name = this._mcChpResultControl.ResultName
                = "PowerResults";

            this._chpCarrierInfoResultControl = new McChpCarrierInfoResultControl(this.m_data);
            this._chpCarrierInfoResultControl.Name = this._chpCarrierInfoResultControl.ResultName
                = "ChpCarrierInfoResultControl";
        }

        protected override void ProcessTriggerKey()
        {
            // The three booleans are passed to TriggerPanelInfoEx as its activation arguments.
            SoftPanelActivationInfo activationInfo = new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx),
                new Object[] { true, false, true });
            this.PanelBase.SetContext(activationInfo);
        }

        protected override void DrawResults()
        {
            IEnumParameter viewParameter = m_data.SafeGet<IEnumParameter>("McView");
            var view = (McView)viewParameter.Value;
            // The carrier-info table is refreshed before the base class draws its results.
            if (view == McView.CarrierInfo)
            {
                this._chpCarrierInfoResultControl.UpdateTable();
            }
            base.DrawResults();
        }

        protected override void UpdateView()
        {
            IEnumParameter viewParameter = m_data.SafeGet<IEnumParameter>("McView");
            // McView values other than these two leave the view unchanged.
            switch ((McView)viewParameter.Value)
            {
                case McView.PowerResults:
                    this.UpdateResults();
                    break;

                case McView.CarrierInfo:
                    this.UpdateResults();
                    this._chpCarrierInfoResultControl.UpdatePowerResults();
                    break;
            }
        }

        protected override void ProcessSpanKey()
        {
            SoftPanelActivationInfo activationInfo = new SoftPanelActivationInfo(typeof(McChpSpanPanelInfo), this);
            this.PanelBase.SetContext(activationInfo);
        }

        protected override void ProcessMeasSetupKey()
        {
            // The measurement object is passed as the panel's argument, unlike the span and view
            // panels, which receive this container.
            SoftPanelActivationInfo activationInfo = new SoftPanelActivationInfo(typeof(McChpMeasSetupPanelInfo), m_theMeasurement);
            this.PanelBase.SetContext(activationInfo);
        }

        protected override void ProcessViewDisplayKey()
        {
            SoftPanelActivationInfo activationInfo = new SoftPanelActivationInfo(typeof(McViewDisplayPanelInfo), this);
            this.PanelBase.SetContext(activationInfo);
        }

        private void OnViewSwitch(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(this.UpdateLayout);
        }

        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(_FreqPanelActiveInfo);
        }

        protected override void UpdateLayout()
        {
            IEnumParameter viewParameter;
            viewParameter = m_data.SafeGet<IEnumParameter>("McView");
            var view = (McView)viewParameter.Value;
            switch (view)
            {
                case McView.PowerResults:
                    // Each call passes two layout names and the control to place. Both views then
                    // resize and refresh their results. The carrier-info view also updates its
                    // table and power results.
                    this.AddChpControls("McChpGateLayout", "McChpNoGateLayout", this._mcChpResultControl);
                    this.SetSize();
                    this.UpdateResults();
                    break;

                case McView.CarrierInfo:
                    this.AddChpControls("McChpCarrierInfoWithGateLayout", "McChpCarrierInfoWithoutGateLayout", this._chpCarrierInfoResultControl);
                    this.SetSize();
                    this.UpdateResults();
                    this._chpCarrierInfoResultControl.UpdateTable();
                    this._chpCarrierInfoResultControl.UpdatePowerResults();
                    break;
            }
        }
        #endregion Helpers
    }
}
