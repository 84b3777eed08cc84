/*
 * Builds the marker function menu for the selected marker: a marker selector, four mutually
 * exclusive function choices (integrated RMS noise, residual FM, averaged noise density, off) and
 * a branch to band adjustment. The four choices form one OneOfNInfoList bound to the selected
 * marker's element of the function type array. One handler, OnMarkerFuncTypeChanged, is attached
 * to every element of the function type and RMS noise type arrays and to the selected marker. It
 * refreshes the binding, the readbacks and band adjust enablement whenever any of them changes.
 * The RMS noise key opens LogPlotRmsNoisePanelInfo and the band adjust key opens
 * LogPlotBandAdjustPanelInfo.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Keysight.SA.Data;
using Agilent.SA.Measurements.PhaseNoiseUtils;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.LogPlot
{
    class LogPlotMarkerFunctionPanelInfo : SoftPanelInfo
    {
        IOneOfNBranchSoftKeyInfo _selectMarkerButton;
        IOneOfNSelectionBranchSoftKeyInfo _rmsNoiseButton;
        IOneOfNSelectionSoftKeyInfo _residualFMButton;
        IOneOfNSelectionSoftKeyInfo _averageButton;
        IOneOfNSelectionSoftKeyInfo _offButton;
        IBranchSoftKeyInfo _bandAdjustButton;
        /// <summary>
        /// Groups the four function keys into one choice bound to a single marker's function type
        /// element; OnMarkerFuncTypeChanged moves that binding.
        /// </summary>
        OneOfNInfoList _keyList;
        /// <summary>
        /// Function type per marker, indexed by marker number minus one.
        /// </summary>
        IEnumParameterArray _markerFuncType;
        IIntParameter _selectedMarker;
        /// <summary>
        /// RMS noise unit per marker, with the same indexing; its value is shown as supplemental
        /// text on the RMS noise key.
        /// </summary>
        IEnumParameterArray _rmsNoiseType;

        public LogPlotMarkerFunctionPanelInfo(IDataDictionary data)
            : base(data)
        {
            _markerFuncType = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.MarkerFunctionType);
            _selectedMarker = _dataDictionary.SafeGet<IIntParameter>(DataDictionaryConstants.SelectedMarker);
            _rmsNoiseType = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.MarkerRmsNoiseType);
            AddKeys();
        }

        void AddKeys()
        {
            Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MarkerFunction;

            _selectMarkerButton = SoftKeyInfoFactory.CreateInstance(_selectMarkerButton);
            _rmsNoiseButton = SoftKeyInfoFactory.CreateInstance(_rmsNoiseButton);
            _bandAdjustButton = SoftKeyInfoFactory.CreateInstance(_bandAdjustButton);
            _averageButton = SoftKeyInfoFactory.CreateInstance(_averageButton);
            _residualFMButton = SoftKeyInfoFactory.CreateInstance(_residualFMButton);
            _offButton = SoftKeyInfoFactory.CreateInstance(_offButton);

            HelpContext = (int)SoftKeyIDs.MarkerFunction;

            _residualFMButton.HelpContext = (int)SoftKeyIDs.MarkerFunctionSpot;
            _averageButton.HelpContext = (int)SoftKeyIDs.MarkerFunctionSpot;
            _offButton.HelpContext = (int)SoftKeyIDs.MarkerFunctionSpot;
            _bandAdjustButton.HelpContext = (int)SoftKeyIDs.MarkerFunctionBandAdjust;

            _selectMarkerButton.Name = "_selectMarkerButton";
            _selectMarkerButton.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.SmallCombo;
            _selectMarkerButton.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.SelectMarker);

            // The selector is bound to the same SelectedMarker dictionary entry that
            // _selectedMarker holds. Choosing a marker here therefore fires the AfterValueChanged
            // subscription made in ConnectEvents.
            _selectMarkerButton.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>(DataDictionaryConstants.SelectedMarker);
            _selectMarkerButton.Readback1 = _selectedMarker.Value.ToString();
            // These values are passed as they stand to OneOfNSelectPanelInfo, ending with the
            // selected-marker parameter.
            _selectMarkerButton.BranchContext = new SoftPanelActivationInfo(typeof(OneOfNSelectPanelInfo), new object[] {
				_dataDictionary,
                12,
				"Select Marker",
				"Marker",
				18037,
				_selectedMarker});

            Add(_selectMarkerButton);

            _rmsNoiseButton.Name = "_rmsNoiseButton";
            _rmsNoiseButton.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.NoIcon;
            _rmsNoiseButton.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.IntegratedRmsNoise);
            // Shows the marker's current RMS noise unit on the key; for marker 2 this reads
            // element 1 of the RMS noise type array.
            _rmsNoiseButton.SupplementalText = _rmsNoiseType[_selectedMarker.Value - 1].Value.ToString();
            _rmsNoiseButton.BranchContext = new SoftPanelActivationInfo(typeof(LogPlotRmsNoisePanelInfo));
            // ButtonData pairs each key with the MarkerFunctionType value it stands for within
            // _keyList.
            _rmsNoiseButton.ButtonData = MarkerFunctionType.RmsNoise;
            Add(_rmsNoiseButton);

            _residualFMButton.Name = "_residualFMButton";
            _residualFMButton.ButtonStyle = ImmediateActionStyle.SmallNoIcon;
            _residualFMButton.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.ResidualFM);
            _residualFMButton.ButtonData = MarkerFunctionType.ResidualFm;
            Add(_residualFMButton);

            _averageButton.Name = "_averageButton";
            _averageButton.ButtonStyle = ImmediateActionStyle.SmallNoIcon;
            _averageButton.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.AveragedNoiseDensity);
            _averageButton.ButtonData = MarkerFunctionType.AveragedNoiseDensity;
            Add(_averageButton);

            _offButton.Name = "_offButton";
            _offButton.ButtonStyle = ImmediateActionStyle.SmallNoIcon;
            _offButton.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MarkerFunctionOff);
            _offButton.ButtonData = MarkerFunctionType.Off;
            Add(_offButton);

            _bandAdjustButton.Name = "_bandAdjustButton";
            _bandAdjustButton.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.SmallNoIcon;
            _bandAdjustButton.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.BandAdjust);
            _bandAdjustButton.BranchContext = new SoftPanelActivationInfo(typeof(LogPlotBandAdjustPanelInfo));
            Add(_bandAdjustButton);

            // Reads the marker number from the dictionary's SelectedMarker entry, the same entry
            // _selectedMarker was taken from.
            int bindMarkerIndex = _dataDictionary.SafeGet<IIntParameter>(DataDictionaryConstants.SelectedMarker).Value;
            // The band adjust key is not in the list. It is a branch key rather than a selection,
            // so it does not take part in the one-of-N choice.
            _keyList = new OneOfNInfoList(new IOneOfNSelectionInfo[] {
                _rmsNoiseButton, _residualFMButton, _averageButton, _offButton});
            // The binding starts at the marker selected when the panel is built and is
            // rebound when the selected marker changes later.
            _keyList.BindParameter = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.MarkerFunctionType)[bindMarkerIndex - 1];
            OneOfNInfoListCollection.Add(_keyList);
        }

        protected override void ConnectEvents()
        {
            // Both loops and the marker subscription share this one handler. DisconnectEvents
            // builds an equal delegate from the same method and target, and C# delegate removal
            // matches by method and target, so each -= undoes its +=.
            EventHandler markerFuncAfterValueChanged = OnMarkerFuncTypeChanged;
            // Every marker's element is watched, not only the selected one. A change to any marker
            // triggers a refresh, although the refresh reads only the selected marker's values.
            foreach (IEnumParameter markerFuncTypeParam in _markerFuncType)
            {
                markerFuncTypeParam.AfterValueChanged += markerFuncAfterValueChanged;
            }

            foreach (IEnumParameter markerRmsNoiseTypeParam in _rmsNoiseType)
            {
                markerRmsNoiseTypeParam.AfterValueChanged += markerFuncAfterValueChanged;
            }

            // A change of selected marker must move _keyList and both readbacks to another array
            // element.
            _selectedMarker.AfterValueChanged += markerFuncAfterValueChanged;
            base.ConnectEvents();
            // Runs once after subscribing so the panel reflects values that changed while it was
            // disconnected.
            OnMarkerFuncTypeChanged(this, EventArgs.Empty);
        }

        protected override void DisconnectEvents()
        {
            EventHandler markerFuncAfterValueChanged = OnMarkerFuncTypeChanged;
            foreach (IEnumParameter markerFuncTypeParam in _markerFuncType)
            {
                markerFuncTypeParam.AfterValueChanged -= markerFuncAfterValueChanged;
            }

            foreach (IEnumParameter markerRmsNoiseTypeParam in _rmsNoiseType)
            {
                markerRmsNoiseTypeParam.AfterValueChanged -= markerFuncAfterValueChanged;
            }

            _selectedMarker.AfterValueChanged -= markerFuncAfterValueChanged;
            base.DisconnectEvents();
        }

        void OnMarkerFuncTypeChanged(object sender, EventArgs e)
        {
            // Band adjust is disabled while the selected marker's function is Off. For example, if
            // marker 3 is Off, element 2 equals Off and Enabled becomes false.
            _bandAdjustButton.Enabled = !_markerFuncType[_selectedMarker.Value - 1].Value.Equals(MarkerFunctionType.Off);
            _selectMarkerButton.Readback1 = _selectedMarker.Value.ToString();
            _rmsNoiseButton.SupplementalText = _rmsNoiseType[_selectedMarker.Value - 1].Value.ToString();
            // Moves the one-of-N binding to the current marker's element so the function keys read
            // and write that marker's function type.
            _keyList.BindParameter = _markerFuncType[_selectedMarker.Value - 1];
        }
    }
}
