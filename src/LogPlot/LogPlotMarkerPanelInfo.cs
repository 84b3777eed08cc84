/*
 * Customizes the marker menu and the marker properties menu for the log plot.
 * LogPlotMarkerPanelInfo lays out two columns of six keys and puts a marker table on/off rotary
 * key in the second column. Its Properties key points to LogPlotMarkerPropertyPanel instead of the
 * base properties panel. That panel adds a delta marker scale key when the AFP option is licensed.
 * The key's readback follows the selected marker's scale through one stored handler attached to
 * every scale element and to the selected marker.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.PhaseNoiseUtils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.LogPlot
{
	public class LogPlotMarkerPanelInfo : Agilent.SA.Measurements.MarkerPanelInfo
	{
		private IRotarySoftKeyInfo _markerTable;

		public LogPlotMarkerPanelInfo(IDataDictionary dictionary, object[] args)
           : base(dictionary, args)
		{
		}

		/// <summary>
		/// A slot whose help ID is -1 gets a blank key instead, so the remaining keys keep their
		/// row positions. Column one has six slots, and AddPageBreak starts column two.
		/// </summary>
		protected override void InitializePanel()
		{
			// First Column, rows 1-6
			if (_selectMarkerPanelHelpIDs[(int)AppPanelIndex.Panel] != -1) { CreateSelectMarker(); Add(_selectMarker); } else AddBlankKey();
			if (_markerPanelHelpIDs[1] != -1) { CreateNormal(); Add(_normal); } else AddBlankKey();
			if (_markerPanelHelpIDs[2] != -1) { CreateDelta(); Add(_delta); } else AddBlankKey();
			if (_markerPanelHelpIDs[3] != -1) { CreateOff(); Add(_off); } else AddBlankKey();
			// Row 5 of column one is always blank.
			AddBlankKey();
			if (_propertiesPanelHelpIDs[(int)AppPanelIndex.Panel] != -1) { CreateProperties(); Add(_properties); } else AddBlankKey();

			// Second Column, rows 1-6
			AddPageBreak();
			// The marker table key takes row 1 of column two; rows 2, 4 and 5 are always blank.
			CreateMarkerTable(); // Special MarkerTable for PhaseNoise

			AddBlankKey();
			// Without couple markers support, row 3 of column two stays blank.
			if (_isCoupleMarkersSupported) { CreateCoupleMarkers(); Add(_coupleMarkers); }
			else AddBlankKey();
			AddBlankKey();
			AddBlankKey();
			if (_markerPanelHelpIDs[5] != -1) { CreateAllOff(); Add(_allOff); } else AddBlankKey();

			Name = "MarkerPanel";

			// Title
			Title = ResourceCatalog.SoftpanelResources.MarkerTitle;

			// Panel Help
			HelpContext = _markerPanelHelpIDs[(int)AppPanelIndex.Panel];
		}

		private void CreateMarkerTable()
		{
			_markerTable = SoftKeyInfoFactory.CreateInstance(_markerTable);
			_markerTable.ButtonStyle = RotaryStyle.SmallOneOfN;
			_markerTable.SetMultilineLabels(ResourceCatalog.SoftpanelResources.MarkerTable);
			// Two elements, On then Off, for the two positions of the rotary key.
			_markerTable.AddElement(ResourceCatalog.SoftpanelResources.On, ResourceCatalog.SoftpanelResources.Off);
			// Rotary switch, we can bind to the toggle data.
            _markerTable.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.MarkerTable);
			_markerTable.HelpContext = (int)SoftKeyIDs.MarkerTable;
			Add(_markerTable);
		}

        protected override void CreateProperties()
        {
            // These values, in this order, become the args array passed to
            // LogPlotMarkerPropertyPanel, which hands them on to MarkerPropertiesPanelInfo.
            object[] args =                 
			{
				_propertiesPanelHelpIDs,
				_selectMarkerPanelHelpIDs,
				_relativeToPanelHelpIDs,
				_selectTracePanelInfo,
				0,
				m_MarkerStrings
			};

            // Overrides the base key so that its branch opens the log plot properties panel;
            // InitializePanel adds _properties after calling this method.
            _properties = SoftKeyInfoFactory.CreateInstance(_properties);
            _properties.BranchContext = new SoftPanelActivationInfo(
                typeof(LogPlotMarkerPropertyPanel), args);
            _properties.ButtonStyle = BranchStyle.SmallNoIcon;
            _properties.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Properties);
            _properties.Name = "_properties";
        }
	}

	public class LogPlotMarkerPropertyPanel : MarkerPropertiesPanelInfo
    {
        private IOneOfNBranchSoftKeyInfo m_deltaMarkerScaleKey;
        private IEnumParameterArray _deltaMarkerScale;
        /// <summary>
        /// Kept in a field so that DisconnectEvents removes the same delegate instance that
        /// ConnectEvents added.
        /// </summary>
        private EventHandler _deltaMarkerScaleChangedHandler;

		public LogPlotMarkerPropertyPanel(IDataDictionary dictionary, object[] args)
			: base(dictionary, args)
		{
            _deltaMarkerScale = dictionary.SafeGet<IEnumParameterArray>(NameStrings.DeltaMarkerScale);
            // The lambda writes to m_deltaMarkerScaleKey, which is assigned only in
            // InitializePanel, so it must not run before that. It reads the selected marker on
            // every call, so marker 1 shows element 0's scale.
            _deltaMarkerScaleChangedHandler =
                (a, c) =>
                {
                    IIntParameter markerNumber = _dataDictionary.SafeGet<IIntParameter>(DataDictionaryConstants.SelectedMarker);
                    DeltaMarkerScale scale = (DeltaMarkerScale)_deltaMarkerScale[markerNumber.Value - 1].Value;
                    switch (scale)
                    {
                        case DeltaMarkerScale.Absolute:
                            m_deltaMarkerScaleKey.Readback1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Absolute;
                            break;
                        case DeltaMarkerScale.Decade:
                            m_deltaMarkerScaleKey.Readback1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Decade;
                            break;
                        // Any value other than Absolute or Decade, Octave included, shows the
                        // Octave label.
                        default:
                            m_deltaMarkerScaleKey.Readback1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Octave;
                            break;
                    }
                };
		}

		protected override void InitializePanel()
		{
            m_deltaMarkerScaleKey = SoftKeyInfoFactory.CreateInstance(m_deltaMarkerScaleKey);
            m_deltaMarkerScaleKey.BranchContext = new SoftPanelActivationInfo(typeof(LogPlotDeltaMarkerScalePanelInfo));
            m_deltaMarkerScaleKey.ButtonStyle = OneOfNBranchStyle.TallCombo;
            m_deltaMarkerScaleKey.SetMultilineLabels(ResourceCatalog.SoftpanelResources.DeltaMarkerScale);
            m_deltaMarkerScaleKey.Name = "m_deltaMarkerScaleKey";

			Add(_selectedMarker);

            Add(_relativeTo);

            // Without the AFP license the scale key is still created but never added.
            // ConnectEvents still updates its readback.
            if (PhaseNoiseLicenseUtils.IsOptionAFPLicensed)
            {
                Add(m_deltaMarkerScaleKey);
            }

			// put empty blank keys in the remaining slots
			AddBlankKey();

			// The trace key is added only when the base panel provides one.
			if (_markerTrace != null)
				Add(_markerTrace);

			Name = "MarkerPropertiesPanel";
			Title = ResourceCatalog.SoftpanelResources.PropertiesTitle;
		}

        protected override void ConnectEvents()
        {
            // The base connects first. The handler is then attached to every marker's scale
            // element and to the selected marker, and is called once with a null sender to fill
            // the readback.
            base.ConnectEvents();
            
            foreach (IEnumParameter deltaScale in _deltaMarkerScale)
            {
                deltaScale.AfterValueChanged += _deltaMarkerScaleChangedHandler;
            }
            _dataDictionary.SafeGet<IIntParameter>(DataDictionaryConstants.SelectedMarker).AfterValueChanged += _deltaMarkerScaleChangedHandler;

            _deltaMarkerScaleChangedHandler(null, EventArgs.Empty);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            foreach (IEnumParameter deltaScale in _deltaMarkerScale)
            {
                deltaScale.AfterValueChanged -= _deltaMarkerScaleChangedHandler;
            }
            _dataDictionary.SafeGet<IIntParameter>(DataDictionaryConstants.SelectedMarker).AfterValueChanged -= _deltaMarkerScaleChangedHandler;
        }
    }
}
