/*
 * Builds a panel of seven mutually exclusive trace keys and binds that group to the trace setting
 * of whichever marker is currently selected. The constructor looks up the per-marker trace enum
 * array and the selected-marker parameter, creates the keys, and then arranges for a rebind both
 * when the selected marker changes and whenever the panel becomes active. Picking any trace key
 * returns straight to the previous panel.
 */
using System;
using System.Resources;
using System.Reflection;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
	class MarkerTracePanelInfo : SoftPanelInfo
	{
        private IOneOfNSelectionSoftKeyInfo m_PolarButton;

        private IOneOfNSelectionSoftKeyInfo m_EvmButton;

        private IOneOfNSelectionSoftKeyInfo m_MagErrorButton;

        private IOneOfNSelectionSoftKeyInfo m_PhaseErrorButton;

        private IOneOfNSelectionSoftKeyInfo m_IQWFButton;
		
        private IOneOfNSelectionSoftKeyInfo m_ChipPowerButton;

        private IOneOfNSelectionSoftKeyInfo m_CDPButton;

        /// <summary>
        /// Holds one trace enum parameter per marker, indexed by the marker number minus one.
        /// </summary>
        private IEnumParameterArray _markerTraceArray;
        private IIntParameter _selectedMarker;
        private ResourceManager _res;

        public MarkerTracePanelInfo(IDataDictionary data)
            : base(data)
        {
            // Used only for the polar key label, which is read from this resource set instead of
            // the shared ResourceCatalog.
            _res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());
            _markerTraceArray = data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            _selectedMarker = data.SafeGet<IIntParameter>("SelectedMarker");             
            
            // Must run before any rebinding, because OnSelectedMarkerChanged reads
            // OneOfNInfoListCollection[0], which only exists once AddKeys has added the list.
            AddKeys();

            if (_selectedMarker != null)
            {
                // Rebinds the trace group after the marker number changes.
                AddEventInfo(_selectedMarker, OnSelectedMarkerChanged, "AfterValueChanged", true);
            }

            // Rebinds again on each activation, so the keys show the trace of the marker selected
            // at that moment.
            this.ActiveContext = delegate(object sender, EventArgs e)
            {
                OnSelectedMarkerChanged(sender, EventArgs.Empty);
            };
        }

        private void AddKeys()
        {
            Title = ResourceCatalog.SoftpanelResources.MarkerTrace;
            Name = ResourceCatalog.SoftpanelResources.MarkerTrace;
            HelpContext = 28424;

            // Keys are added in this display order; the OneOfNInfoList below repeats the same
            // order.
            m_EvmButton = AddOneOfN(ResourceCatalog.SoftpanelResources.EVM);
            m_MagErrorButton = AddOneOfN(ResourceCatalog.SoftpanelResources.MagError);
            m_PhaseErrorButton = AddOneOfN(ResourceCatalog.SoftpanelResources.PhaseError);
            m_PolarButton = AddOneOfN(_res.GetString("IQPolar2"));
            m_IQWFButton = AddOneOfN(ResourceCatalog.SoftpanelResources.IQWaveform);
            m_ChipPowerButton = AddOneOfN(ResourceCatalog.SoftpanelResources.ChipPower);
			m_CDPButton = AddOneOfN(ResourceCatalog.SoftpanelResources.CodeDomain);

            // Pairs each key with the MarkerTrace value it stands for in the bound enum parameter.
            m_PolarButton.ButtonData = MarkerTrace.IQMeasuredPolar;
            m_EvmButton.ButtonData = MarkerTrace.EVM;
            m_MagErrorButton.ButtonData = MarkerTrace.MagError;
            m_PhaseErrorButton.ButtonData = MarkerTrace.PhaseError;
            m_IQWFButton.ButtonData = MarkerTrace.IQWaveform;
            m_ChipPowerButton.ButtonData = MarkerTrace.ChipPower;

			m_CDPButton.ButtonData = MarkerTrace.CodeDomainPower;

            OneOfNInfoList trace = new OneOfNInfoList(
                    m_EvmButton,
                    m_MagErrorButton,
                    m_PhaseErrorButton,
                    m_PolarButton,
                    m_IQWFButton,
                    m_ChipPowerButton,
					m_CDPButton);
            // This is the only list added here, so index 0 in OnSelectedMarkerChanged refers to
            // it.
            OneOfNInfoListCollection.Add(trace);
        }

        private IOneOfNSelectionSoftKeyInfo AddOneOfN(string name)
        {
            IOneOfNSelectionSoftKeyInfo oneOfN = null;
            oneOfN = SoftKeyInfoFactory.CreateInstance (oneOfN);
            oneOfN.Name = name;
            oneOfN.SetMultilineLabels(name);
            oneOfN.UserEnabled = true;
            // Choosing a trace closes this panel by stepping back to the previous one.
            oneOfN.Click = delegate(object sender, EventArgs e)
            {
                Previous();
            };
            Add(oneOfN);
            return oneOfN;
        }

        private void OnSelectedMarkerChanged(object sender, EventArgs e)
        {
            // Marker numbers are 1-based and array slots are 0-based, so SelectedMarker = 3 binds
            // the group to element 2.
            OneOfNInfoListCollection[0].BindParameter = _markerTraceArray[_selectedMarker.Value - 1];           
        }
	}
}
