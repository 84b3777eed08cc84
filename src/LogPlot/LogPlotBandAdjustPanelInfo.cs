/*
 * Shows the span, left edge and right edge of the selected marker's band as three display-only
 * keys. Each key is bound to one element of a per-marker frequency parameter array, chosen by the
 * selected marker number minus one. The binding is made once during construction and again
 * whenever the selected marker changes while the panel's events are connected, so the three keys
 * follow whichever marker is current.
 */
using System;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Data;
using Keysight.SA.Data;


namespace Agilent.SA.Measurements.LogPlot
{
    class LogPlotBandAdjustPanelInfo : SoftPanelInfo
    {
        IActiveFunctionSoftKeyInfo _bandSpanButton;
        IActiveFunctionSoftKeyInfo _bandLeftButton;
        IActiveFunctionSoftKeyInfo _bandRightButton;
        /// <summary>
        /// Selected marker number, counted from 1; it is read to index the frequency arrays and
        /// watched for changes in ConnectEvents.
        /// </summary>
        IIntParameter _selectedMarker;

        public LogPlotBandAdjustPanelInfo(IDataDictionary data)
            : base(data)
        {
            _selectedMarker = data.SafeGet<IIntParameter>(DataDictionaryConstants.SelectedMarker);
            AddKeys();
        }

        void AddKeys()
        {
            Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.BandAdjustTitle;

            _bandLeftButton = SoftKeyInfoFactory.CreateInstance(_bandLeftButton);
            _bandRightButton = SoftKeyInfoFactory.CreateInstance(_bandRightButton);
            _bandSpanButton = SoftKeyInfoFactory.CreateInstance(_bandSpanButton);

            HelpContext = (int)SoftKeyIDs.MarkerFunctionBandAdjust;

            _bandSpanButton.HelpContext = (int)SoftKeyIDs.MarkerBandSpan;
            _bandLeftButton.HelpContext = (int)SoftKeyIDs.MarkerBandLeft;
            _bandRightButton.HelpContext = (int)SoftKeyIDs.MarkerBandRight;

            _bandSpanButton.Name = "_bandSpanButton";
            _bandLeftButton.Name = "_bandLeftButton";
            _bandRightButton.Name = "_bandRightButton";

            _bandSpanButton.ButtonStyle = ActiveFunctionStyle.DisplayOnly;
            _bandSpanButton.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.BandIntervalSpan);
            Add(_bandSpanButton);

            _bandLeftButton.ButtonStyle = ActiveFunctionStyle.DisplayOnly;
            _bandLeftButton.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.BandIntervalLeft);
            Add(_bandLeftButton);

            _bandRightButton.ButtonStyle = ActiveFunctionStyle.DisplayOnly;
            _bandRightButton.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.BandIntervalRight);
            Add(_bandRightButton);

            // Marker numbers start at 1 while the arrays start at 0, so marker 1 reads element 0
            // and marker 4 reads element 3.
            int marker = _selectedMarker.Value - 1;
            _bandSpanButton.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameterArray>(NameStrings.MarkerBandSpan)[marker];
            _bandLeftButton.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameterArray>(NameStrings.MarkerBandLeft)[marker];
            _bandRightButton.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameterArray>(NameStrings.MarkerBandRight)[marker];
        }

        protected override void ConnectEvents()
        {
            // The subscription comes before the explicit call below so no change is missed between
            // them. The call then rebinds to any marker that became selected while the panel was
            // disconnected.
            _selectedMarker.AfterValueChanged += OnSelectMarkerChanged;
            base.ConnectEvents();
            OnSelectMarkerChanged(this, EventArgs.Empty);
        }

        protected override void DisconnectEvents()
        {
            // Mirrors ConnectEvents, so after disconnect the keys are no longer rebound on marker
            // changes.
            _selectedMarker.AfterValueChanged -= OnSelectMarkerChanged;
            base.DisconnectEvents();
        }

        /// <summary>
        /// Repeats the binding done in AddKeys for the current marker. A change to which frequency
        /// arrays are used must be made in both places, or the initial and later bindings will
        /// disagree.
        /// </summary>
        void OnSelectMarkerChanged(object sender, EventArgs e)
        {
            int marker = _selectedMarker.Value - 1;
            _bandSpanButton.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameterArray>(NameStrings.MarkerBandSpan)[marker];
            _bandLeftButton.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameterArray>(NameStrings.MarkerBandLeft)[marker];
            _bandRightButton.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameterArray>(NameStrings.MarkerBandRight)[marker];
        }
    }
}
