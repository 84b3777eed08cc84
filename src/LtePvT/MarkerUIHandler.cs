/*
 * Connects the LTE PvT marker UI to the marker data. It takes the RF envelope, rise and fall
 * graphs from the view container. When a graph reports a marker X change, it copies that marker's
 * X into the "MarkerXValue" parameter of the selected marker. The front-panel Marker and Peak
 * Search keys first set the soft panel context and then act on the selected marker through
 * MarkerDataHandler. ConnectEvents and DisconnectEvents attach and detach the same three handlers,
 * so they belong in pairs after construction.
 */
using System;
using System.Windows.Forms;
using Agilent.SA;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Graph;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using IDataDictionary = Agilent.SA.InstInterfaces.IDataDictionary;

namespace Agilent.SA.Measurements.LtePvT
{
    public class MarkerUIHandler : IDisposable
    {
        IDataDictionary m_data;
        MarkerDataHandler m_dataHandler;
        PvTViewContainer m_pvtViewContainer;

        Agilent.SA.Graph.PvTRFEnvelopeGraphTDDLTE m_rfEnvGraph;
        Agilent.SA.Graph.PvTFallGraphTDLTE m_fallGraph;
        Agilent.SA.Graph.PvTRiseGraphTDLTE m_riseGraph;

        IIntParameter m_selectedMarker;
        IDoubleParameterArray m_markerXArray;

        /// <summary>
        /// The graphs are fetched before the parameter lookups. Because InitGraphs is virtual and
        /// called here, an override runs before any derived constructor body.
        /// </summary>
        public MarkerUIHandler(IDataDictionary dataContainer, PvTViewContainer parentMeasView, MarkerDataHandler markerDataHandler)
        {
            m_data = dataContainer;
            m_dataHandler = markerDataHandler;
            m_pvtViewContainer = parentMeasView;

            InitGraphs();

            m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
            m_markerXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
        }

        protected virtual void InitGraphs()
        {
            m_rfEnvGraph = m_pvtViewContainer.RfEnvelopeView.RfEnvelopeGraph;
            m_riseGraph = m_pvtViewContainer.RiseAndFallView.RiseGraph;
            m_fallGraph = m_pvtViewContainer.RiseAndFallView.FallGraph;
        }

        public void ConnectEvents()
        {
            m_rfEnvGraph.SelectMarkerXChanged += EnvGraph_SelectMarkerXChanged;
            m_riseGraph.SelectMarkerXChanged += RiseGraph_SelectMarkerXChanged;
            m_fallGraph.SelectMarkerXChanged += FallGraph_SelectMarkerXChanged;
        }

        public void DisconnectEvents()
        {
            m_rfEnvGraph.SelectMarkerXChanged -= EnvGraph_SelectMarkerXChanged;
            m_riseGraph.SelectMarkerXChanged -= RiseGraph_SelectMarkerXChanged;
            m_fallGraph.SelectMarkerXChanged -= FallGraph_SelectMarkerXChanged;
        }

        #region Implementation of IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases only the data, handler and container references; the graph and parameter fields
        /// keep their values.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            m_data = null;
            m_dataHandler = null;
            m_pvtViewContainer = null;
        }

        #endregion

        #region key handler

        /// <summary>
        /// Marker numbers start at 1 and the parameter arrays start at 0, so SelectedMarker 3 reads
        /// index 2. The panel context is set before any lookup, so it still changes when a
        /// parameter is missing and the method returns early.
        /// </summary>
        public void MarkerHKeyPressed()
        {
            SoftPanelActivationInfo panelInfo = null;
            panelInfo = new SoftPanelActivationInfo(
                typeof(TddLtePvTMarkerPanelInfo),
                new object[] { new[] { 40656, 40658, 40658, 40658, 40664, 40665 }, new[] { 40660 },
                    new[] { 40661, 40661, 40661, 40661, 40661, 40661, 40661, 40661, 40661, 40661, 40661, 40661, 40661 },
                    new[] { 40662, 40662, 40662, 40662, 40662, 40662, 40662, 40662, 40662, 40662, 40662, 40662, 40662 },
                    null, true, -1, new object[] { m_dataHandler, m_pvtViewContainer } });

            m_pvtViewContainer.PanelBase.SetContext(panelInfo);

            IIntParameter selectedMarker = m_data["SelectedMarker"] as IIntParameter;
            if (selectedMarker == null) return;

            // When no marker is on, the selected marker's state is switched on; when any marker is
            // already on, the states are left as they are.
            if (!m_dataHandler.IsAnyMarkerOn)
            {
                var markerState = m_data["MarkerState"] as IBooleanParameterArray;
                if (markerState == null) return;
                markerState[selectedMarker.Value - 1].Value = true;
            }

            IDoubleParameterArray markerXValue = m_data["MarkerXValue"] as IDoubleParameterArray;
            if (markerXValue == null) return;
            // The active function now edits this marker's X value, so later knob or entry input
            // goes to it.
            m_pvtViewContainer.ActiveFunction.SelectedObject = markerXValue[selectedMarker.Value - 1];

        }

        /// <summary>
        /// Shows a blank panel titled "Peak Search" with its context number, then moves the
        /// selected marker with MarkerMax.
        /// </summary>
        public void PeakSearchHKeyPressed()
        {
            int context = 40678;

            m_pvtViewContainer.PanelBase.SetContext(
                new SoftPanelActivationInfo(typeof (BlankPanelInfo), new object[] {"Peak Search", context}));

            m_dataHandler.MarkerMax(m_dataHandler.GetSelectedMarker());
        }

        #endregion

			private void EnvGraph_SelectMarkerXChanged(object sender, EventArgs e)
			{
				// The update is passed to ControlsHelper.SafeBeginInvoke on the view container
				// rather than run inside the graph's event call; the rise and fall handlers below
				// do the same.
				ControlsHelper.SafeBeginInvoke(m_pvtViewContainer, new MethodInvoker(() => SetSelectMarkerX(m_rfEnvGraph)));
			}

			private void RiseGraph_SelectMarkerXChanged(object sender, EventArgs e)
			{
				ControlsHelper.SafeBeginInvoke(m_pvtViewContainer, new MethodInvoker(() => SetSelectMarkerX(m_riseGraph)));
			}

			private void FallGraph_SelectMarkerXChanged(object sender, EventArgs e)
			{
				ControlsHelper.SafeBeginInvoke(m_pvtViewContainer, new MethodInvoker(() => SetSelectMarkerX(m_fallGraph)));
			}

			/// <summary>
			/// Copies the X of the graph marker at the selected index. For example, SelectedMarker
			/// 2 copies graph.Markers[1].X into MarkerXValue[1]. Whichever graph raised the event
			/// supplies the value.
			/// </summary>
			private void SetSelectMarkerX(DisplayBase graph)
			{
				m_markerXArray[m_selectedMarker.Value - 1].Value = graph.Markers[m_selectedMarker.Value - 1].X;
			}
    }

}
