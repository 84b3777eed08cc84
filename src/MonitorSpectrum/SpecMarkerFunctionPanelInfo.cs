/*
 * Two soft panels work on the currently selected marker. The function panel has a marker-select
 * branch, four one-of-N keys for Noise, Band Power, Band Density and Off, and a Band Adjust branch
 * that opens the second panel. The band-adjust panel edits that marker's band span, left edge and
 * right edge. Both panels index per-marker arrays with SelectedMarker - 1. While their events are
 * connected, both rebind on every SelectedMarker change and refresh once on connect. The function
 * panel also listens to every marker's function type, so Band Adjust stays enabled only while the
 * selected marker's function is not Off.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.MonitorSpectrum
{
	internal class SpecMarkerFunctionPanelInfo : SoftPanelInfo
	{
		private IOneOfNBranchSoftKeyInfo m_selectMarkerButton;
		private IBranchSoftKeyInfo m_bandAdjustButton;
		private IOneOfNSelectionSoftKeyInfo m_bandDensityButton;
		private IOneOfNSelectionSoftKeyInfo m_bandPowerButton;
		private IOneOfNSelectionSoftKeyInfo m_noiseButton;
		private IOneOfNSelectionSoftKeyInfo m_offButton;
		
		/// <summary>
		/// The four function keys are grouped here so a single bound enum parameter decides which
		/// one is selected. Rebinding the list moves all four keys to another marker at once.
		/// </summary>
		private OneOfNInfoList _keyList;
		private IEnumParameterArray m_markerFuncType;
		private IIntParameter m_selectedMarker;

		public SpecMarkerFunctionPanelInfo(IDataDictionary data) : base(data)
		{
			m_markerFuncType = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.MarkerFunctionType);

			m_selectedMarker = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");

			AddKeys();
		}

		private void AddKeys()
		{
			Title = SoftpanelResources.MarkerFunction;

			m_selectMarkerButton = SoftKeyInfoFactory.CreateInstance(m_selectMarkerButton);

			m_bandAdjustButton = SoftKeyInfoFactory.CreateInstance(m_bandAdjustButton);

			m_bandDensityButton = SoftKeyInfoFactory.CreateInstance(m_bandDensityButton);

			m_bandPowerButton = SoftKeyInfoFactory.CreateInstance(m_bandPowerButton);

			m_noiseButton = SoftKeyInfoFactory.CreateInstance(m_noiseButton);

			m_offButton = SoftKeyInfoFactory.CreateInstance(m_offButton);

			HelpContext = 18053;
			m_noiseButton.HelpContext = 18054;
			m_bandPowerButton.HelpContext = 18054;
			m_bandDensityButton.HelpContext = 18054;
			m_offButton.HelpContext = 18054;
			m_bandAdjustButton.HelpContext = 18070;

			m_selectMarkerButton.Name = "m_selectMarkerButton";
			m_selectMarkerButton.ButtonStyle = OneOfNBranchStyle.Generic;
			m_selectMarkerButton.SetMultilineLabels(SoftpanelResources.SelectMarker);
			m_selectMarkerButton.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
			// This readback shows the marker number as text. OnMarkerFuncTypeChanged rewrites it
			// whenever the marker or a function type changes.
			m_selectMarkerButton.Readback1 = m_selectedMarker.Value.ToString();
			// The array follows the argument order that MarkerTracePanelInfo passes to its base:
			// dictionary, key count, title, label, help context, parameter. Here there are 12
			// keys, and the parameter is SelectedMarker, so choosing a key sets the marker.
			m_selectMarkerButton.BranchContext =
				new SoftPanelActivationInfo(
				typeof(OneOfNSelectPanelInfo),
				new object[] { _dataDictionary, 12, "Select Marker",
				"Marker", 18037, m_selectedMarker });
			Add(m_selectMarkerButton);

			m_noiseButton.Name = "m_noiseButton";
			m_noiseButton.ButtonStyle = ImmediateActionStyle.OneOfMany;
			m_noiseButton.SetMultilineLabels(SoftpanelResources.MarkerNoise);
			Add(m_noiseButton);

			m_bandPowerButton.Name = "m_bandPowerButton";
			m_bandPowerButton.ButtonStyle = ImmediateActionStyle.TwoState;
			m_bandPowerButton.SetMultilineLabels(SoftpanelResources.BandIntervalPower);
			Add(m_bandPowerButton);

			m_bandDensityButton.Name = "m_bandDensityButton";
			m_bandDensityButton.ButtonStyle = ImmediateActionStyle.TwoState;
			m_bandDensityButton.SetMultilineLabels(SoftpanelResources.BandIntervalDensity);
			Add(m_bandDensityButton);

			m_offButton.Name = "m_offButton";
			m_offButton.ButtonStyle = ImmediateActionStyle.TwoState;
			m_offButton.SetMultilineLabels(SoftpanelResources.MarkerFunctionOff);
			Add(m_offButton);

			m_bandAdjustButton.Name = "m_bandAdjustButton";
			m_bandAdjustButton.ButtonStyle = BranchStyle.OneOfMany;
			m_bandAdjustButton.SetMultilineLabels(SoftpanelResources.BandAdjust);
			m_bandAdjustButton.BranchContext = new SoftPanelActivationInfo(typeof(SpecBandAdjustPanelInfo));
			Add(m_bandAdjustButton);

			// ButtonData links each key in _keyList to the MarkerFunctionType value it stands for.
			m_noiseButton.ButtonData = MarkerFunctionType.NOISE;
			m_bandPowerButton.ButtonData = MarkerFunctionType.BAND_POWER;
			m_bandDensityButton.ButtonData = MarkerFunctionType.BAND_DENSITY;
			m_offButton.ButtonData = MarkerFunctionType.OFF;

			int curMarker = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker").Value;
			_keyList = new OneOfNInfoList(m_noiseButton,
																			m_bandPowerButton,
																			m_bandDensityButton,
																			m_offButton);
			// Binds the function keys to the entry of the selected marker (1-based index into a
			// 0-based array). OnMarkerFuncTypeChanged redoes this binding when the marker changes.
			_keyList.BindParameter = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.MarkerFunctionType)[curMarker - 1];
			OneOfNInfoListCollection.Add(_keyList);
		}

		protected override void ConnectEvents()
		{
			EventHandler handler = new EventHandler(OnMarkerFuncTypeChanged);
			// Any marker's function change fires the handler. The handler then reads only the
			// selected marker's entry, so a change on another marker just refreshes the same
			// state.
			foreach (IEnumParameter markerFuncType in m_markerFuncType)
			{
				markerFuncType.AfterValueChanged += handler;
			}

			m_selectedMarker.AfterValueChanged += handler;

			base.ConnectEvents();

			// This call runs once after subscribing, so Band Adjust, the readback and the binding
			// match the current marker even if it changed while events were disconnected.
			OnMarkerFuncTypeChanged(this, EventArgs.Empty);
		}

		protected override void DisconnectEvents()
		{
			// A new delegate over the same method and target compares equal, so this fresh handler
			// still removes the ones added in ConnectEvents.
			EventHandler handler = new EventHandler(OnMarkerFuncTypeChanged);
			foreach (IEnumParameter markerFuncType in m_markerFuncType)
			{
				markerFuncType.AfterValueChanged -= handler;
			}

			m_selectedMarker.AfterValueChanged -= handler;

			base.DisconnectEvents();
		}

		private void OnMarkerFuncTypeChanged(object sender, EventArgs e)
		{
			// Example: with SelectedMarker at 2, entry 1 is read, and Band Adjust is disabled only
			// when that entry equals OFF.
			m_bandAdjustButton.Enabled = !((MarkerFunctionType)m_markerFuncType[m_selectedMarker.Value - 1].Value).Equals(MarkerFunctionType.OFF);
			m_selectMarkerButton.Readback1 = m_selectedMarker.Value.ToString();
			// This repeats the binding made in AddKeys, now for whichever marker is selected.
			_keyList.BindParameter = m_markerFuncType[m_selectedMarker.Value - 1];
		}
	}

	/// <summary>
	/// Each of the three keys is bound to the selected marker's element in its own frequency array
	/// from the dictionary.
	/// </summary>
	internal class SpecBandAdjustPanelInfo : SoftPanelInfo
	{
		private IActiveFunctionSoftKeyInfo m_bandSpanButton;
		private IActiveFunctionSoftKeyInfo m_bandLeftButton;
		private IActiveFunctionSoftKeyInfo m_bandRightButton;
		private IIntParameter _selectedMarker;

		public SpecBandAdjustPanelInfo(IDataDictionary data) : base(data)
		{
			_selectedMarker = data.SafeGet<IIntParameter>("SelectedMarker");
			AddKeys();
			Name = typeof(SpecBandAdjustPanelInfo).Name;
		}

		private void AddKeys()
		{
			Title = SoftpanelResources.BandAdjustTitle;

			m_bandLeftButton = SoftKeyInfoFactory.CreateInstance(m_bandLeftButton);

			m_bandRightButton = SoftKeyInfoFactory.CreateInstance(m_bandRightButton);

			m_bandSpanButton = SoftKeyInfoFactory.CreateInstance(m_bandSpanButton);

			HelpContext = 18070;
			m_bandSpanButton.HelpContext = 18055;
			m_bandLeftButton.HelpContext = 18056;
			m_bandRightButton.HelpContext = 18057;

			m_bandSpanButton.Name = "m_bandSpanButton";
			m_bandLeftButton.Name = "m_bandLeftButton";
			m_bandRightButton.Name = "m_bandRightButton";

			m_bandSpanButton.ButtonStyle = ActiveFunctionStyle.Two;
			m_bandSpanButton.SetMultilineLabels(SoftpanelResources.BandIntervalSpan);
			Add(m_bandSpanButton);

			m_bandLeftButton.ButtonStyle = ActiveFunctionStyle.Two;
			m_bandLeftButton.SetMultilineLabels(SoftpanelResources.BandIntervalLeft);
			Add(m_bandLeftButton);

			m_bandRightButton.ButtonStyle = ActiveFunctionStyle.Two;
			m_bandRightButton.SetMultilineLabels(SoftpanelResources.BandIntervalRight);
			Add(m_bandRightButton);

			// Converts the 1-based marker number to a 0-based index, so marker 1 reads element 0
			// of all three arrays.
			int curMarker = _selectedMarker.Value - 1;

			m_bandSpanButton.SelectedDataParameter =
				_dataDictionary.SafeGet<IFrequencyParameterArray>(NameStrings.MarkerBandSpan)[curMarker];

			m_bandLeftButton.SelectedDataParameter =
				_dataDictionary.SafeGet<IFrequencyParameterArray>(NameStrings.MarkerBandLeft)[curMarker];

			m_bandRightButton.SelectedDataParameter =
				_dataDictionary.SafeGet<IFrequencyParameterArray>(NameStrings.MarkerBandRight)[curMarker];
		}

    protected override void ConnectEvents()
    {
      _selectedMarker.AfterValueChanged += OnSelectMarkerChanged;
      base.ConnectEvents();
      // Refreshing on connect covers a marker change made while this panel's events were
      // disconnected.
      OnSelectMarkerChanged(this, EventArgs.Empty);
    }

    protected override void DisconnectEvents()
    {
      _selectedMarker.AfterValueChanged -= OnSelectMarkerChanged;
      base.DisconnectEvents();
    }

    /// <summary>
    /// This rebinds the same three keys as AddKeys. Each array is fetched from the dictionary again
    /// on every call rather than kept in a field.
    /// </summary>
    void OnSelectMarkerChanged(object sender, EventArgs e)
    {
      int curMarker = _selectedMarker.Value - 1;
      m_bandSpanButton.SelectedDataParameter =
        _dataDictionary.SafeGet<IFrequencyParameterArray>(NameStrings.MarkerBandSpan)[curMarker];

      m_bandLeftButton.SelectedDataParameter =
        _dataDictionary.SafeGet<IFrequencyParameterArray>(NameStrings.MarkerBandLeft)[curMarker];

      m_bandRightButton.SelectedDataParameter =
        _dataDictionary.SafeGet<IFrequencyParameterArray>(NameStrings.MarkerBandRight)[curMarker];
    }
  }
}
