/*
 * Extends the marker-trace softkey panel for RTSA with six PVT trace keys next to the six spectrum
 * trace keys, so a marker can be placed on either kind of trace. The keys form one one-of-N list,
 * bound to the trace-number entry of the currently selected marker. RebindSelectedTrace moves that
 * binding whenever the selected marker or any marker's trace number changes. Page changes and
 * panel activation set the title to the RTS or PVT heading for the page shown. ConnectEvents and
 * DisconnectEvents subscribe and unsubscribe these handlers as a pair.
 */
using System;

using Agilent.SA.Application;
using Agilent.SA.GPSA;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Rtsa
{
    /// <summary>
    /// This is the MarkerTrace panel info widget for RTSA.
    /// Inherits from MarkerTracePanelInfo
    /// </summary>
    public class RtsaMarkerTracePanelInfo : Agilent.SA.GPSA.MarkerTracePanelInfo
    {
        /// <summary>
        /// The six PVT trace keys; each stays null until AddKeys creates it, and InitializeKeyText
        /// needs all of them to exist.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_pvt1 = null;
        protected IOneOfNSelectionSoftKeyInfo m_pvt2 = null;
        protected IOneOfNSelectionSoftKeyInfo m_pvt3 = null;
        protected IOneOfNSelectionSoftKeyInfo m_pvt4 = null;
        protected IOneOfNSelectionSoftKeyInfo m_pvt5 = null;

        protected IOneOfNSelectionSoftKeyInfo m_pvt6 = null;

        /// <summary>
        /// Selected marker number, 1-based, so it is reduced by one before indexing the per-marker
        /// arrays.
        /// </summary>
        private IIntParameter m_selectMarker;

        /// <summary>
        /// One trace-number parameter per marker, indexed from 0.
        /// </summary>
        private IIntParameterArray m_markerTraceNum;


        /// <summary>
        /// Constructor for RtsaMarkerTracePanelInfo
        /// </summary>        
        public RtsaMarkerTracePanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data, System.Collections.Hashtable theParamGroup)
               : base(data, theParamGroup)
        {            
            m_selectMarker = data.SafeGet<IIntParameter>(Parameters.SelectedMarker);
            m_markerTraceNum = data.SafeGet<IIntParameterArray>(Parameters.MarkerTraceNum);
            // InitializeKeyText writes labels onto both the spectrum and PVT keys, so every key it
            // touches must already have been created at this point.
            InitializeKeyText();

            // Activation refreshes the title for the page currently shown, since PageChanged
            // reports only later page moves.
            ActiveContext += (sender, e) =>
            {
                OnRtsaMarkerTracePanelInfo_PageChanged(this, EventArgs.Empty);
            };
        }

        /// <summary>
        /// This function is to add extended keys.
        /// </summary>
        protected override void AddKeys()
        {
            base.AddKeys();
            m_pvt1 = SoftKeyInfoFactory.CreateInstance(m_pvt1);
            m_pvt2 = SoftKeyInfoFactory.CreateInstance(m_pvt2);
            m_pvt3 = SoftKeyInfoFactory.CreateInstance(m_pvt3);
            m_pvt4 = SoftKeyInfoFactory.CreateInstance(m_pvt4);
            m_pvt5 = SoftKeyInfoFactory.CreateInstance(m_pvt5);
            m_pvt6 = SoftKeyInfoFactory.CreateInstance(m_pvt6);

            _keyList.Add(m_pvt1);
            _keyList.Add(m_pvt2);
            _keyList.Add(m_pvt3);
            _keyList.Add(m_pvt4);
            _keyList.Add(m_pvt5);
            _keyList.Add(m_pvt6);
            // Assumes base.AddKeys left six keys in _keyList, so the PVT keys just appended sit at
            // indices 6 to 11. For i = 6: j = 1, the label uses 1, ButtonData is 7 and the name is
            // PvtTrace1. For i = 11: j = 6, ButtonData is 12 and the name is PvtTrace6.
            for (int i = 6; i < 12; i++)
            {
                IOneOfNSelectionSoftKeyInfo button = _keyList[i] as IOneOfNSelectionSoftKeyInfo;
                int j = i - 5;
                button.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Default;
                button.SetMultilineLabels(string.Format(
                             ResourceCatalog.SoftpanelResources.TraceFormat, j));
                button.ButtonData = i + 1;
                button.Name = "PvtTrace" + j;
                // Choosing a PVT trace returns to the previous panel, and Insert places the key at
                // panel slot i.
                button.BranchContext = SoftPanelInfo.ReturnToPrevious;
                this.Insert(i, button);
            }

            // Marker numbers are 1-based: selected marker 3 binds the list to MarkerTrace[2], so
            // the highlighted key follows that marker's trace.
            int currentMarker = m_markerParam.SelectMarker.Value - 1;
            _keyList.BindParameter = m_markerParam.MarkerTrace[currentMarker];
        }

        /// <summary>
        /// override parent's ConnectEvents to add event handling code
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // Both the selected marker and each marker's trace number trigger a rebind, so the
            // list follows a switch to another marker as well as a trace change on the current
            // one.
            m_selectMarker.AfterValueChanged += RebindSelectedTrace;

            foreach (IIntParameter m in m_markerTraceNum)
            {
                m.AfterValueChanged += RebindSelectedTrace;
            }

            PageChanged += OnRtsaMarkerTracePanelInfo_PageChanged;

            if (this != null)
            {
                // Syncs the binding at once, since the subscriptions above fire only on later
                // changes.
                RebindSelectedTrace(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// override parent's DisconnectEvents to remove event handling code
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            m_selectMarker.AfterValueChanged -= RebindSelectedTrace;
            foreach (IIntParameter m in m_markerTraceNum)
            {
                m.AfterValueChanged -= RebindSelectedTrace;
            }

            PageChanged -= OnRtsaMarkerTracePanelInfo_PageChanged;
        }

        /// <summary>
        /// This event is triggered when selected marker is changed.
        /// </summary>
        private void RebindSelectedTrace(object sender, EventArgs e)
        {
            // Indexes m_markerTraceNum with the 1-based selection minus one; selected marker 1
            // binds element 0.
            _keyList.BindParameter = m_markerTraceNum[m_selectMarker.Value - 1];
        }

        private void OnRtsaMarkerTracePanelInfo_PageChanged(object sender, EventArgs e)
        {
            // Page 1 shows the RTS title, page 2 the PVT title, and any other page the generic
            // marker-trace title.
            switch (CurrentPage)
            {
                case 1:
                    Title = ResourceCatalog.SoftpanelResources.RtsMarkerTrace;
                    break;

                case 2:
                    Title = ResourceCatalog.SoftpanelResources.PvtMarkerTrace;
                    break;

                default:
                    Title = ResourceCatalog.SoftpanelResources.MarkerTraceTitle;
                    break;
            }
        }

        private void InitializeKeyText()
        {
            // Labels the six spectrum keys with the spectrum-trace format and the six PVT keys
            // with the PVT-trace format, each filled with its number 1 to 6.
            m_btn1.SetMultilineLabels(string.Format(ResourceCatalog.SoftpanelResources.SpectrumTraceFormat, 1));
            m_btn2.SetMultilineLabels(string.Format(ResourceCatalog.SoftpanelResources.SpectrumTraceFormat, 2));
            m_btn3.SetMultilineLabels(string.Format(ResourceCatalog.SoftpanelResources.SpectrumTraceFormat, 3));
            m_btn4.SetMultilineLabels(string.Format(ResourceCatalog.SoftpanelResources.SpectrumTraceFormat, 4));
            m_btn5.SetMultilineLabels(string.Format(ResourceCatalog.SoftpanelResources.SpectrumTraceFormat, 5));
            m_btn6.SetMultilineLabels(string.Format(ResourceCatalog.SoftpanelResources.SpectrumTraceFormat, 6));

            m_pvt1.SetMultilineLabels(string.Format(ResourceCatalog.SoftpanelResources.PvtTraceFormat, 1));
            m_pvt2.SetMultilineLabels(string.Format(ResourceCatalog.SoftpanelResources.PvtTraceFormat, 2));
            m_pvt3.SetMultilineLabels(string.Format(ResourceCatalog.SoftpanelResources.PvtTraceFormat, 3));
            m_pvt4.SetMultilineLabels(string.Format(ResourceCatalog.SoftpanelResources.PvtTraceFormat, 4));
            m_pvt5.SetMultilineLabels(string.Format(ResourceCatalog.SoftpanelResources.PvtTraceFormat, 5));
            m_pvt6.SetMultilineLabels(string.Format(ResourceCatalog.SoftpanelResources.PvtTraceFormat, 6));

        }
    }
}
