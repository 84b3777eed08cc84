/*
 * Defines two marker-trace soft panels for the channel power measurement. One offers three trace
 * choices, and the other offers those three plus a spectrum-with-mask choice. Each builds its keys
 * into a single one-of-N list and binds that list to the marker-trace array entry of the currently
 * selected marker. It rebinds when the selected marker changes and whenever the panel becomes
 * active. Clicking any choice key calls Previous().
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using System;

namespace Agilent.SA.Measurements.ChannelPower
{
    public class ChpMarkerTrace3PanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_RFSpectrumButton;
        private IOneOfNSelectionSoftKeyInfo m_LeftShouAttenButton;
        private IOneOfNSelectionSoftKeyInfo m_RightShouAttenButton;
        /// <summary>
        /// Holds one trace enum per marker, indexed by marker number minus one.
        /// </summary>
        private IEnumParameterArray m_MarkerTraceArray;
        private IIntParameter m_SelectedMarker;

        public ChpMarkerTrace3PanelInfo(IDataDictionary data)
            : base(data)
        {
            m_MarkerTraceArray = data.SafeGet<IEnumParameterArray>(nameof(MeasPresentationDictionaryKey.MarkerTraceEnum));
            m_SelectedMarker = data.SafeGet<IIntParameter>(nameof(MeasPresentationDictionaryKey.SelectedMarker));

            AddKeys();

            // Subscribed after AddKeys because the handler indexes OneOfNInfoListCollection[0],
            // which only exists once AddKeys has added it.
            AddEventInfo(m_SelectedMarker, OnSelectedMarkerChanged, nameof(IParameterArray.AfterValueChanged), true);
            // Rebinding on activation makes the list follow the current selected marker each time
            // the panel is shown, not only on change events.
            ActiveContext = delegate (object sender, EventArgs args)
            {
                OnSelectedMarkerChanged(sender, args);
            };
        }

        private void OnSelectedMarkerChanged(object sender, EventArgs args)
        {
            // Marker numbers start at 1 and the array at 0, so selected marker 3 binds array
            // element 2. Index 0 is the only list, the one AddKeys adds.
            OneOfNInfoListCollection[0].BindParameter = m_MarkerTraceArray[m_SelectedMarker.Value - 1];
        }

        private void AddKeys()
        {
            Title = SoftpanelResources.MarkerTraceTitle;
            Name = "_MarkerTrace";

            HelpContext = 6030;

            // The first argument becomes the key's Name and the second its label; the labels here
            // are literal strings.
            m_RFSpectrumButton = AddOneOfN("m_RFSpectrumButton", "RF Spectrum");
            m_LeftShouAttenButton = AddOneOfN("m_LeftShouAttenButton", "Left Shoulder");
            m_RightShouAttenButton = AddOneOfN("m_RightShouAttenButton", "Right Shoulder");

            // ButtonData carries the enum value that each key stands for within the one-of-N list.
            m_RFSpectrumButton.ButtonData = ChpMarkerTrace3.RFSpectrum;
            m_LeftShouAttenButton.ButtonData = ChpMarkerTrace3.LeftShouAtten;
            m_RightShouAttenButton.ButtonData = ChpMarkerTrace3.RightShouAtten;

            // The array order sets the order of the choices in the list.
            var oneOfNInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] {
m_RFSpectrumButton, m_LeftShouAttenButton, m_RightShouAttenButton });

            OneOfNInfoListCollection.Add(oneOfNInfoList);
        }

        private IOneOfNSelectionSoftKeyInfo AddOneOfN(string name, string label)
        {
            IOneOfNSelectionSoftKeyInfo keyInfo = null;
            // keyInfo is still null here; it is passed only so the factory resolves an
            // IOneOfNSelectionSoftKeyInfo instance.
            keyInfo = SoftKeyInfoFactory.CreateInstance(keyInfo);
            keyInfo.Name = name;
            keyInfo.ButtonStyle = ImmediateActionStyle.Normal;
            keyInfo.SetMultilineLabels(label);
            // Every choice key calls Previous() when clicked.
            keyInfo.Click = delegate (object sender, EventArgs e)
            {
                Previous();
            };

            // Keys are added to the panel in the order AddKeys creates them.
            Add(keyInfo);
            return keyInfo;
        }

    }

    /// <summary>
    /// Same structure and marker binding as ChpMarkerTrace3PanelInfo, with a fourth
    /// spectrum-with-mask choice and labels taken from SoftpanelResources instead of literal
    /// strings.
    /// </summary>
    public class ChpMarkerTrace4PanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_RFSpectrumButton;
        private IOneOfNSelectionSoftKeyInfo m_LeftShouAttenButton;
        private IOneOfNSelectionSoftKeyInfo m_RightShouAttenButton;
        private IOneOfNSelectionSoftKeyInfo m_SpectrumWithMaskButton;
        private IEnumParameterArray m_MarkerTraceArray;
        private IIntParameter m_SelectedMarker;

        public ChpMarkerTrace4PanelInfo(IDataDictionary data)
            : base(data)
        {
            m_MarkerTraceArray = data.SafeGet<IEnumParameterArray>(nameof(MeasPresentationDictionaryKey.MarkerTraceEnum));
            m_SelectedMarker = data.SafeGet<IIntParameter>(nameof(MeasPresentationDictionaryKey.SelectedMarker));

            AddKeys();

            AddEventInfo(m_SelectedMarker, OnSelectedMarkerChanged, nameof(IParameterArray.AfterValueChanged), true);
            ActiveContext = delegate (object sender, EventArgs args)
            {
                OnSelectedMarkerChanged(sender, args);
            };
        }

        private void OnSelectedMarkerChanged(object sender, EventArgs args)
        {
            // Same index mapping as the three-choice panel: marker 1 binds array element 0.
            OneOfNInfoListCollection[0].BindParameter = m_MarkerTraceArray[m_SelectedMarker.Value - 1];
        }

        private void AddKeys()
        {
            Title = SoftpanelResources.MarkerTraceTitle;
            Name = "_MarkerTrace";
            HelpContext = 6030;

            m_RFSpectrumButton = AddOneOfN("m_RFSpectrumButton", SoftpanelResources.RfSpectrum);
            m_LeftShouAttenButton = AddOneOfN("m_LeftShouAttenButton", SoftpanelResources.LeftShoulder);
            m_RightShouAttenButton = AddOneOfN("m_RightShouAttenButton", SoftpanelResources.RightShoulder);
            m_SpectrumWithMaskButton = AddOneOfN("m_SpectrumWithMaskButton", SoftpanelResources.SpectrumMask);

            m_RFSpectrumButton.ButtonData = ChpMarkerTrace4.RFSpectrum;
            m_LeftShouAttenButton.ButtonData = ChpMarkerTrace4.LeftShouAtten;
            m_RightShouAttenButton.ButtonData = ChpMarkerTrace4.RightShouAtten;
            m_SpectrumWithMaskButton.ButtonData = ChpMarkerTrace4.SpectrumWithMask;

            // Four entries here, matching the four ChpMarkerTrace4 values assigned above.
            var oneOfNInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] {
m_RFSpectrumButton, m_LeftShouAttenButton, m_RightShouAttenButton, m_SpectrumWithMaskButton});

            OneOfNInfoListCollection.Add(oneOfNInfoList);
        }

        private IOneOfNSelectionSoftKeyInfo AddOneOfN(string name, string label)
        {
            IOneOfNSelectionSoftKeyInfo keyInfo = null;
            keyInfo = SoftKeyInfoFactory.CreateInstance(keyInfo);
            keyInfo.Name = name;
            keyInfo.ButtonStyle = ImmediateActionStyle.Normal;
            keyInfo.SetMultilineLabels(label);
            keyInfo.Click = delegate (object sender, EventArgs e)
            {
                Previous();
            };

            Add(keyInfo);
            return keyInfo;
        }
    }
}
