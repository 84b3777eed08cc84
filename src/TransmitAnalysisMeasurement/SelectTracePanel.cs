/*
 * Builds the marker-trace soft panel: three one-of-N keys, one per trace, grouped into a single
 * selection list. Whenever SelectedMarker changes, the list is rebound to that marker's entry in
 * the MarkerTraceEnum array. A RadioMode handler relabels only the demod key, so that key stands
 * for MarkerTrace.Demod in every radio standard. Each key's click calls Previous() on the panel.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Plugin.Marker;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement
{
    /// <summary>               
    /// The SoftPanelInfo object that selects the trace the current marker is placed on.  
    /// </summary>
    public class SelectTracePanel : SoftPanelInfo
    {
        #region private members
        private IOneOfNSelectionSoftKeyInfo m_DemodTraceButton;
        private IOneOfNSelectionSoftKeyInfo m_RfEnvelopeTraceButton;
        private IOneOfNSelectionSoftKeyInfo m_RfSpectrumTraceButton;
        // mode
        private IEnumParameter m_RadioStd;
        private IIntParameter m_selectedMarker;
        private IEnumParameterArray m_markerTraceArray;
        #endregion

        public SelectTracePanel(IDataDictionary data)
            : base(data)
        {
            m_selectedMarker = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
            m_markerTraceArray = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_RadioStd = (IEnumParameter)data.SafeGet("RadioMode");

            //init controls
            m_RfEnvelopeTraceButton = SoftKeyInfoFactory.CreateInstance(m_RfEnvelopeTraceButton);
            m_DemodTraceButton = SoftKeyInfoFactory.CreateInstance(m_DemodTraceButton);
            m_RfSpectrumTraceButton = SoftKeyInfoFactory.CreateInstance(m_RfSpectrumTraceButton);

            m_RfEnvelopeTraceButton = AddOneOfN("RF Envelope");
            m_DemodTraceButton = AddOneOfN("Demod\r\nWaveform");
            m_RfSpectrumTraceButton = AddOneOfN("RF Spectrum");

            // ButtonData pairs each key with the MarkerTrace value it stands for, whatever label
            // it currently shows.
            m_RfEnvelopeTraceButton.ButtonData = MarkerTrace.RfEnvelope;
            m_DemodTraceButton.ButtonData = MarkerTrace.Demod;
            m_RfSpectrumTraceButton.ButtonData = MarkerTrace.RfSpectrum;

            OneOfNInfoList onInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] {
                m_RfEnvelopeTraceButton, 
                m_DemodTraceButton,
                m_RfSpectrumTraceButton
            });

            // This is the only list added to OneOfNInfoListCollection, so OnSelectedMarkerChanged
            // can reach it as element 0.
            OneOfNInfoListCollection.Add(onInfoList);

            Name = "SelectTracePanel";
            Title = "Marker Trace";
            HelpContext = (int)HelpContextMap.SelectTracePanel;
            AddEventInfo(m_RadioStd, PacketType_RadioStd_Changed, "AfterValueChanged", true);
            AddEventInfo(m_selectedMarker, OnSelectedMarkerChanged, "AfterValueChanged", true);
        }

        /// <summary>
        /// SetMultilineLabels gets the name, so the "\r\n" in "Demod\r\nWaveform" splits that label
        /// over two lines.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo AddOneOfN(string name)
        {            
            IOneOfNSelectionSoftKeyInfo selectOneOfN = null;
            selectOneOfN = SoftKeyInfoFactory.CreateInstance(selectOneOfN); 
            selectOneOfN.Name = name;
            selectOneOfN.SetMultilineLabels(name);
            selectOneOfN.UserEnabled = false;
            selectOneOfN.Click = delegate(object sender, EventArgs e)           
            {
                Previous();
            };

            Add(selectOneOfN);
            return selectOneOfN;
        }

        /// <summary>
        /// Markers are numbered from 1 while the array is indexed from 0: SelectedMarker 1 binds
        /// the keys to m_markerTraceArray[0], and marker 3 binds them to [2].
        /// </summary>
        private void OnSelectedMarkerChanged(object sender, EventArgs e)
        {
            //update enum binding
            OneOfNInfoListCollection[0].BindParameter = m_markerTraceArray[m_selectedMarker.Value - 1];
        }

        private void PacketType_RadioStd_Changed(object sender, EventArgs e)
        {
            // BLE_1M and BLE_2M keep the Demod Waveform label, and any other radio standard shows
            // the IQ polar graph label.
            if ((BtModeStateFactory.RadioStd)m_RadioStd.Value == BtModeStateFactory.RadioStd.BLE_1M||
                (BtModeStateFactory.RadioStd)m_RadioStd.Value == BtModeStateFactory.RadioStd.BLE_2M)
            {
                m_DemodTraceButton.SetMultilineLabels("Demod\r\nWaveform");
            }
            else
            {
               m_DemodTraceButton.SetMultilineLabels("IQ Measured\r\nPolar Graph");
            }
        }
    }
}
