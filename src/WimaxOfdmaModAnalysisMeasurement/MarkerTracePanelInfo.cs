/*
 * Builds the "Marker Trace" soft-key panel, whose fourteen keys pick a trace for the currently
 * selected marker. Each key carries one MarkerTrace value as its ButtonData. All keys form a
 * single one-of-N group, and they are also added to the panel in the same order. That group is
 * bound to one element of the "MarkerTraceEnum" parameter array, chosen by the "SelectedMarker"
 * parameter. RebindSelectedTrace sets this binding once in the constructor, and again on each
 * value change once ConnectEvents has subscribed it, so the group follows whichever marker is
 * selected.
 */
using System;
using System.Diagnostics;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class MarkerTracePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Each key field holds one selectable trace. All fourteen share help context 20322 and the
        /// ReturnToPrevious branch context, and differ only in ButtonData, label lines and button
        /// style.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo _symbolKey;
        private IOneOfNSelectionSoftKeyInfo _polarKey;
        private IOneOfNSelectionSoftKeyInfo _errVsCarrKey;
        private IOneOfNSelectionSoftKeyInfo _rmsErrVsCarrKey;
        private IOneOfNSelectionSoftKeyInfo _errVsSymKey;
        private IOneOfNSelectionSoftKeyInfo _rmsErrVsSymKey;
        private IOneOfNSelectionSoftKeyInfo _powerVsCarrKey;
        private IOneOfNSelectionSoftKeyInfo _rmsPowerVsCarrKey;
        private IOneOfNSelectionSoftKeyInfo _powerVsSymKey;
        private IOneOfNSelectionSoftKeyInfo _rmsPowerVsSymKey;
        private IOneOfNSelectionSoftKeyInfo _absFlatnessKey;
        private IOneOfNSelectionSoftKeyInfo _diffFlatnessKey;
        private IOneOfNSelectionSoftKeyInfo _pvtKey;
        private IOneOfNSelectionSoftKeyInfo _spectrumKey;

        /// <summary>
        /// One-based marker number. RebindSelectedTrace subtracts 1 to index _markerTraceArray, so
        /// its value must lie between 1 and the array's length.
        /// </summary>
        private IIntParameter _selectedMarker;
        /// <summary>
        /// One enum parameter per marker, holding that marker's trace choice. The one-of-N group is
        /// bound to a single element of it at a time.
        /// </summary>
        private IEnumParameterArray _markerTraceArray;

        public MarkerTracePanelInfo(IDataDictionary dic) : base(dic)
        {
            // The field is still null when passed, so only its declared type can inform the
            // factory. The same pattern repeats for every key below.
            _symbolKey = SoftKeyInfoFactory.CreateInstance(_symbolKey);
            _symbolKey.BranchContext = ReturnToPrevious;
            _symbolKey.ButtonData = MarkerTrace.Symbol;
            // Short is used here and on the PvT and Spectrum keys, which set only LabelText1.
            // Normal keys set two label lines, and Tall keys set three.
            _symbolKey.ButtonStyle = ImmediateActionStyle.Short;
            _symbolKey.LabelText1 = "Symbol Traces";
            _symbolKey.HelpContext = 20322;

            _polarKey = SoftKeyInfoFactory.CreateInstance(_polarKey);
            _polarKey.BranchContext = ReturnToPrevious;
            _polarKey.ButtonData = MarkerTrace.PolarConstellation;
            _polarKey.ButtonStyle = ImmediateActionStyle.Normal;
            _polarKey.LabelText1 = "IQ Measured";
            _polarKey.LabelText2 = "Polar Constln";
            _polarKey.HelpContext = 20322;

            _errVsCarrKey = SoftKeyInfoFactory.CreateInstance(_errVsCarrKey);
            _errVsCarrKey.BranchContext = ReturnToPrevious;
            _errVsCarrKey.ButtonData = MarkerTrace.ErrVsCarrier;
            _errVsCarrKey.ButtonStyle = ImmediateActionStyle.Normal;
            _errVsCarrKey.LabelText1 = "Error Vector";
            _errVsCarrKey.LabelText2 = "Carrier";
            _errVsCarrKey.HelpContext = 20322;

            _rmsErrVsCarrKey = SoftKeyInfoFactory.CreateInstance(_rmsErrVsCarrKey);
            _rmsErrVsCarrKey.BranchContext = ReturnToPrevious;
            _rmsErrVsCarrKey.ButtonData = MarkerTrace.RmsErrVsCarrier;
            _rmsErrVsCarrKey.ButtonStyle = ImmediateActionStyle.Normal;
            _rmsErrVsCarrKey.LabelText1 = "RMS Error";
            _rmsErrVsCarrKey.LabelText2 = "Vector Carrier";
            _rmsErrVsCarrKey.HelpContext = 20322;

            _errVsSymKey = SoftKeyInfoFactory.CreateInstance(_errVsSymKey);
            _errVsSymKey.BranchContext = ReturnToPrevious;
            _errVsSymKey.ButtonData = MarkerTrace.ErrVsSymbol;
            _errVsSymKey.ButtonStyle = ImmediateActionStyle.Normal;
            _errVsSymKey.LabelText1 = "Error Vector";
            _errVsSymKey.LabelText2 = "Symbol";
            _errVsSymKey.HelpContext = 20322;

            _rmsErrVsSymKey = SoftKeyInfoFactory.CreateInstance(_rmsErrVsSymKey);
            _rmsErrVsSymKey.BranchContext = ReturnToPrevious;
            _rmsErrVsSymKey.ButtonData = MarkerTrace.RmsErrVsSymbol;
            _rmsErrVsSymKey.ButtonStyle = ImmediateActionStyle.Normal;
            _rmsErrVsSymKey.LabelText1 = "RMS Error";
            _rmsErrVsSymKey.LabelText2 = "Vector Symbol";
            _rmsErrVsSymKey.HelpContext = 20322;

            _absFlatnessKey = SoftKeyInfoFactory.CreateInstance(_absFlatnessKey);
            _absFlatnessKey.BranchContext = ReturnToPrevious;
            _absFlatnessKey.ButtonData = MarkerTrace.AbsFlatness;
            _absFlatnessKey.ButtonStyle = ImmediateActionStyle.Normal;
            _absFlatnessKey.LabelText1 = "Spectral";
            _absFlatnessKey.LabelText2 = "Flatness";
            _absFlatnessKey.HelpContext = 20322;

            _powerVsCarrKey = SoftKeyInfoFactory.CreateInstance(_powerVsCarrKey);
            _powerVsCarrKey.BranchContext = ReturnToPrevious;
            _powerVsCarrKey.ButtonData = MarkerTrace.PowerVsCarrier;
            _powerVsCarrKey.ButtonStyle = ImmediateActionStyle.Normal;
            _powerVsCarrKey.LabelText1 = "Symbol Power";
            _powerVsCarrKey.LabelText2 = "Vector Carrier";
            _powerVsCarrKey.HelpContext = 20322;

            _rmsPowerVsCarrKey = SoftKeyInfoFactory.CreateInstance(_rmsPowerVsCarrKey);
            _rmsPowerVsCarrKey.BranchContext = ReturnToPrevious;
            _rmsPowerVsCarrKey.ButtonData = MarkerTrace.RmsPowerVsCarrier;
            // Tall because this key sets three label lines, like the RMS power-versus-symbol key.
            _rmsPowerVsCarrKey.ButtonStyle = ImmediateActionStyle.Tall;
            _rmsPowerVsCarrKey.LabelText1 = "RMS Symbol";
            _rmsPowerVsCarrKey.LabelText2 = "Power Vector";
            _rmsPowerVsCarrKey.LabelText3 = "Carrier";
            _rmsPowerVsCarrKey.HelpContext = 20322;

            _powerVsSymKey = SoftKeyInfoFactory.CreateInstance(_powerVsSymKey);
            _powerVsSymKey.BranchContext = ReturnToPrevious;
            _powerVsSymKey.ButtonData = MarkerTrace.PowerVsSymbol;
            _powerVsSymKey.ButtonStyle = ImmediateActionStyle.Normal;
            _powerVsSymKey.LabelText1 = "Symbol Power";
            _powerVsSymKey.LabelText2 = "Vector Symbol";
            _powerVsSymKey.HelpContext = 20322;

            _rmsPowerVsSymKey = SoftKeyInfoFactory.CreateInstance(_rmsPowerVsSymKey);
            _rmsPowerVsSymKey.BranchContext = ReturnToPrevious;
            _rmsPowerVsSymKey.ButtonData = MarkerTrace.RmsPowerVsSymbol;
            _rmsPowerVsSymKey.ButtonStyle = ImmediateActionStyle.Tall;
            _rmsPowerVsSymKey.LabelText1 = "RMS Symbol";
            _rmsPowerVsSymKey.LabelText2 = "Power Vector";
            _rmsPowerVsSymKey.LabelText3 = "Symbol";
            _rmsPowerVsSymKey.HelpContext = 20322;

            _diffFlatnessKey = SoftKeyInfoFactory.CreateInstance(_diffFlatnessKey);
            _diffFlatnessKey.BranchContext = ReturnToPrevious;
            _diffFlatnessKey.ButtonData = MarkerTrace.DiffFlatness;
            _diffFlatnessKey.ButtonStyle = ImmediateActionStyle.Normal;
            _diffFlatnessKey.LabelText1 = "Spectral";
            _diffFlatnessKey.LabelText2 = "Flatness Diff";
            _diffFlatnessKey.HelpContext = 20322;

            _pvtKey = SoftKeyInfoFactory.CreateInstance(_pvtKey);
            _pvtKey.BranchContext = ReturnToPrevious;
            _pvtKey.ButtonData = MarkerTrace.PvT;
            _pvtKey.ButtonStyle = ImmediateActionStyle.Short;
            _pvtKey.LabelText1 = "PvT";
            _pvtKey.HelpContext = 20322;
			
			_spectrumKey = SoftKeyInfoFactory.CreateInstance(_spectrumKey);
            _spectrumKey.BranchContext = ReturnToPrevious;
            _spectrumKey.ButtonData = MarkerTrace.Spectrum;
            _spectrumKey.ButtonStyle = ImmediateActionStyle.Short;
            _spectrumKey.LabelText1 = "Spectrum";
            _spectrumKey.HelpContext = 20322;

            // Both parameters are looked up by name here and must exist before the rebind call
            // below, which reads both of them.
            _selectedMarker = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
            _markerTraceArray = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum");

            // Every key is in the one-of-N group and is also added to the panel below.
            OneOfNInfoList markerTracesInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] {_symbolKey, _polarKey,
                                                                                                        _errVsCarrKey,_rmsErrVsCarrKey,
                                                                                                        _errVsSymKey,_rmsErrVsSymKey, 
                                                                                                        _powerVsCarrKey, _rmsPowerVsCarrKey,
                                                                                                        _powerVsSymKey, _rmsPowerVsSymKey,
                                                                                                        _absFlatnessKey,
                                                                                                        _diffFlatnessKey,
                                                                                                        _pvtKey,
                                                                                                        _spectrumKey});
            // This list becomes entry 0 of the collection, and RebindSelectedTrace binds through
            // index 0. Adding another list ahead of it would make the rebind target the wrong
            // group.
            this.OneOfNInfoListCollection.Add(markerTracesInfoList);

            RebindSelectedTrace(this, EventArgs.Empty);

            // Panel order matches the array given to the one-of-N group, not the order of
            // construction above, where the absolute flatness key is built before the power keys.
            this.Add(_symbolKey);
            this.Add(_polarKey);
            this.Add(_errVsCarrKey);
            this.Add(_rmsErrVsCarrKey);
            this.Add(_errVsSymKey);
            this.Add(_rmsErrVsSymKey);
            this.Add(_powerVsCarrKey);
            this.Add(_rmsPowerVsCarrKey);
            this.Add(_powerVsSymKey);
            this.Add(_rmsPowerVsSymKey);
            this.Add(_absFlatnessKey);
            this.Add(_diffFlatnessKey);
            this.Add(_pvtKey);
            this.Add(_spectrumKey);

            this.Title = "Marker Trace";
            this.HelpContext = 20322;
        }

        /// <summary>
        /// Subscribes RebindSelectedTrace both to the selected marker and to each element
        /// enumerated from the trace array at this point. A change to either one therefore
        /// reassigns the group's bound parameter. The base implementation runs first.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            this._selectedMarker.AfterValueChanged += RebindSelectedTrace;
            // Element changes also trigger a rebind. When the selected marker is unchanged, this
            // simply reassigns the same element.
            foreach (IEnumParameter opt in _markerTraceArray)
            {
                opt.AfterValueChanged += RebindSelectedTrace;
                
            }
        }

        /// <summary>
        /// Mirrors ConnectEvents handler for handler. Any subscription left behind would keep this
        /// panel referenced by those parameters, and it would keep rebinding while disconnected.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            this._selectedMarker.AfterValueChanged -= RebindSelectedTrace;
            foreach (IEnumParameter opt in _markerTraceArray)
            {
                opt.AfterValueChanged -= RebindSelectedTrace;
            }
        }

        /// <summary>
        /// Matches the AfterValueChanged handler signature but ignores sender and e, which is what
        /// lets the constructor call it directly.
        /// </summary>
        private void RebindSelectedTrace(object sender, EventArgs e)
        {
            // Converts the one-based marker number to an array index and binds the panel's first
            // one-of-N group to that element. For example, SelectedMarker 3 binds
            // _markerTraceArray[2], so the keys then read and set marker 3's trace choice.
            this.OneOfNInfoListCollection[0].BindParameter = _markerTraceArray[_selectedMarker.Value - 1];
        }
    }
}
