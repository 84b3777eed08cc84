/*
 * Builds the Marker To panel, which holds one immediate-action key that moves the center frequency
 * to the selected marker. The constructor reads the marker parameters from the data dictionary and
 * wires the key's click. ConnectEvents and DisconnectEvents attach and detach a shared handler on
 * the selected-marker parameter and on the trace parameter of markers 1 to 12. That handler
 * enables the key only while the selected marker sits on the Avg trace.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Types;

using Keysight.SA.Data;
using SoftKeyInfoFactory = Agilent.SA.Application.SoftKeyInfoFactory;

namespace Agilent.SA.Measurements.ADemod
{
    internal class MarkerToPanel : SoftPanelInfo
    {
        private IDataDictionary m_data;
        IImmediateActionSoftKeyInfo m_markerToCFsoftKey;
        IIntParameter m_selectedMarker;
        IEnumParameterArray m_markerModes;
        ITimeFreqParameterArray m_markerX;
        IEnumParameterArray m_markerTrace;
        /// <summary>
        /// A single handler instance is kept so that DisconnectEvents removes the same delegate
        /// that ConnectEvents added.
        /// </summary>
        EventHandler m_eh;

        /// <summary>
        /// Callers without extra arguments pass null for args. The args value is never read in this
        /// class.
        /// </summary>
        public MarkerToPanel(IDataDictionary data)
            : this(data, null)
        {
        }

        public MarkerToPanel(IDataDictionary data, object[] args)
            : base(data)
        {
            m_data = data;
            Name = "MarkerToPanel";
            Title = SoftpanelResources.MarkerToTitle;
            HelpContext = 27164; //Marker To CF Panel

            m_markerModes = m_data.SafeGet<IEnumParameterArray>("MarkerMode");
            m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
            // Fetched here but not read by any method in this class.
            m_markerX = m_data.SafeGet<ITimeFreqParameterArray>("MarkerX");
            m_markerTrace = m_data.SafeGet<IEnumParameterArray>("MarkerTraceNum");

            m_markerToCFsoftKey = SoftKeyInfoFactory.CreateInstance(m_markerToCFsoftKey);
            m_markerToCFsoftKey.SetMultilineLabels(SoftpanelResources.MarkerToCF);        
            m_markerToCFsoftKey.HelpContext = 27165; //Marker To CF
            m_markerToCFsoftKey.Position = 0;
            m_markerToCFsoftKey.UserEnabled = true;
            Add(m_markerToCFsoftKey);

            m_markerToCFsoftKey.Click += new EventHandler(MkrToCFClick);

            m_eh = new EventHandler(SelectedMarker_ValueChanged);
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // Runs the handler once before subscribing, so the key's enabled state matches the
            // current marker as soon as the panel connects, not only after the next change.
            SelectedMarker_ValueChanged(null, null);

            m_selectedMarker.AfterValueChanged += m_eh;
            // Subscribes to the trace parameter of 12 markers, indices 0 to 11, so moving any
            // marker to or from the Avg trace re-evaluates the key.
            for(int i = 0; i < 12; i++)
            {
                m_markerTrace[i].AfterValueChanged += m_eh;
            }
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            m_selectedMarker.AfterValueChanged -= m_eh;
            for (int i = 0; i < 12; i++)
            {
                m_markerTrace[i].AfterValueChanged -= m_eh;
            }
        }

        private void MkrToCFClick(object sender, EventArgs e)
        {
            MarkerToCFImmAction action = new MarkerToCFImmAction(m_data);
            // Passes the 1-based selected marker number on to the action.
            action.Execute(m_selectedMarker.Value);
        }

        private void SelectedMarker_ValueChanged(object sender, EventArgs e)
        {
            // The selected marker is 1-based and the array is 0-based. For example, marker 3 reads
            // m_markerTrace[2].
            int mkNum = m_selectedMarker.Value - 1;

            // The trace array's enum type depends on the measurement, so the value is cast to the
            // matching enum before comparing with Avg. If the type name matches neither branch,
            // the key's enabled state is left unchanged.
            if (m_markerTrace.EnumType.Name == "MarkerTrace") 
            {
                if (((MarkerTrace)m_markerTrace[mkNum].Value) != MarkerTrace.Avg)
                {
                    m_markerToCFsoftKey.Enabled = false;
                }
                else
                {
                    m_markerToCFsoftKey.Enabled = true;
                }
            }
            else if (m_markerTrace.EnumType.Name == "MarkerTrace_Stereo")
            {
                if (((MarkerTrace_Stereo)m_markerTrace[mkNum].Value) != MarkerTrace_Stereo.Avg)
                {
                    m_markerToCFsoftKey.Enabled = false;
                }
                else
                {
                    m_markerToCFsoftKey.Enabled = true;
                }
            }
        }
    }
}
