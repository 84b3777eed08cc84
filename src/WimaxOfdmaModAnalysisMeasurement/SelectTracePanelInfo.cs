/*
 * Builds a fourteen-key "Select Trace" panel whose keys form one one-of-N choice of a MarkerTrace
 * value. That choice is bound to the entry of the "MarkerTraceEnum" array that belongs to the
 * currently selected marker. The constructor creates the keys and the list, runs any EventHandler
 * passed in its args, and then binds the list. While connected, the panel re-binds the list each
 * time "SelectedMarker" changes, so the highlighted trace follows the active marker.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    /// <summary>
    /// Implementation of SelectTracePanelInfo
    /// </summary>
    internal class SelectTracePanelInfo : SoftPanelInfo
    {
        #region Construction

        /// <summary>
        /// This overload forwards a null args array, so no callback runs during construction.
        /// </summary>
        public SelectTracePanelInfo(IDataDictionary dic) : this(dic, null) { }
        /// <summary>
        /// Any EventHandler found in args is invoked once; entries of any other type are ignored.
        /// </summary>
        public SelectTracePanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
        {
            // The keys and the one-of-N list must exist before the handlers run and before
            // BindParameter, which reads OneOfNInfoListCollection[0].
            Initialize();

            if (args != null)
            {
                foreach (object o in args)
                {
                    EventHandler handler = o as EventHandler;
                    if (handler != null)
                    {
                        // Each handler runs synchronously, in array order, with this panel as
                        // sender. Handlers see the fully built panel, but the list is not yet
                        // bound to a marker's parameter.
                        handler.Invoke(this, EventArgs.Empty);
                    }
                }
            }
            // Binding comes last, so the list reflects the marker that is selected once the
            // callbacks have finished.
            BindParameter();
        }
        #endregion

        #region Public Methods

        /////////////////////////////////////
        //Overriden Function@SelectTracePanelInfo
        /////////////////////////////////////
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            IIntParameter selectedMarker = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
            // Re-binding on every marker change keeps the list tied to that marker's own trace
            // setting.
            selectedMarker.AfterValueChanged += selectedMarker_ValueChanged;
        }
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            IIntParameter selectedMarker = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
            // This detaches the handler attached in ConnectEvents, so marker changes stop
            // re-binding the list while the panel is disconnected.
            selectedMarker.AfterValueChanged -= selectedMarker_ValueChanged;
        }

        /// <summary>
        /// The sender and arguments are unused; BindParameter rereads "SelectedMarker" from the
        /// dictionary.
        /// </summary>
        private void selectedMarker_ValueChanged(object sender, EventArgs e)
        {
            BindParameter();
        }

        #endregion

        #region Private Methods

        private void Initialize()
        {
            // The variables are still null when passed to the factory, so only their declared type
            // reaches it.
            IOneOfNSelectionSoftKeyInfo symbTraceKey = null;
            IOneOfNSelectionSoftKeyInfo polarTraceKey = null;
            IOneOfNSelectionSoftKeyInfo errVsCarrTraceKey = null;
            IOneOfNSelectionSoftKeyInfo rmsErrVsCarrTraceKey = null;
            IOneOfNSelectionSoftKeyInfo errVsSymbolTraceKey = null;
            IOneOfNSelectionSoftKeyInfo rmsErrVsSymbolTraceKey = null;

            symbTraceKey = SoftKeyInfoFactory.CreateInstance(symbTraceKey);
            polarTraceKey = SoftKeyInfoFactory.CreateInstance(polarTraceKey);
            errVsCarrTraceKey = SoftKeyInfoFactory.CreateInstance(errVsCarrTraceKey);
            rmsErrVsCarrTraceKey = SoftKeyInfoFactory.CreateInstance(rmsErrVsCarrTraceKey);
            errVsSymbolTraceKey = SoftKeyInfoFactory.CreateInstance(errVsSymbolTraceKey);
            rmsErrVsSymbolTraceKey = SoftKeyInfoFactory.CreateInstance(rmsErrVsSymbolTraceKey);

            // ButtonData gives each key its distinct MarkerTrace value within the one-of-N list.
            symbTraceKey.ButtonData = MarkerTrace.SymbolTrace;
            // This is the only key given the NonActive style; the other keys that set a style use
            // Active or ActiveFull.
            symbTraceKey.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.NonActive;
            // Every key in the panel uses ReturnToPrevious as its branch context.
            symbTraceKey.BranchContext = SoftPanelInfo.ReturnToPrevious;
            // All fourteen keys, and the panel itself, share help context 20322.
            symbTraceKey.HelpContext = 20322;
            symbTraceKey.LabelText1 = "Symbol Traces";
            symbTraceKey.Name = "m_SymbolTraceButton";

            polarTraceKey.ButtonData = MarkerTrace.PolarTrace;
            polarTraceKey.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Active;
            polarTraceKey.BranchContext = SoftPanelInfo.ReturnToPrevious;
            polarTraceKey.HelpContext = 20322;
            polarTraceKey.LabelText1 = "IQ Measured";
            polarTraceKey.LabelText2 = "Polar Constln";
            polarTraceKey.Name = "m_PolarTraceButton";

            errVsCarrTraceKey.ButtonData = MarkerTrace.ErrVsCarrTrace;
            errVsCarrTraceKey.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Active;
            errVsCarrTraceKey.BranchContext = SoftPanelInfo.ReturnToPrevious;
            errVsCarrTraceKey.HelpContext = 20322;
            errVsCarrTraceKey.LabelText1 = "Error Vector";
            errVsCarrTraceKey.LabelText2 = "Carrier";
            errVsCarrTraceKey.Name = "m_ErrVsCarrButton";

            rmsErrVsCarrTraceKey.ButtonData = MarkerTrace.RmsErrVsCarrTrace;
            rmsErrVsCarrTraceKey.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Active;
            rmsErrVsCarrTraceKey.BranchContext = SoftPanelInfo.ReturnToPrevious;
            rmsErrVsCarrTraceKey.HelpContext = 20322;
            rmsErrVsCarrTraceKey.LabelText1 = "RMS Error";
            rmsErrVsCarrTraceKey.LabelText2 = "Vector Carrier";
            rmsErrVsCarrTraceKey.Name = "m_RmsErrVsCarrButton";

            errVsSymbolTraceKey.ButtonData = MarkerTrace.ErrVsSymbTrace;
            errVsSymbolTraceKey.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Active;
            errVsSymbolTraceKey.BranchContext = SoftPanelInfo.ReturnToPrevious;
            errVsSymbolTraceKey.HelpContext = 20322;
            errVsSymbolTraceKey.LabelText1 = "Error Vector";
            errVsSymbolTraceKey.LabelText2 = "Symbol";
            errVsSymbolTraceKey.Name = "m_ErrVsSymbolButton";

            rmsErrVsSymbolTraceKey.ButtonData = MarkerTrace.RmsErrVsSymbTrace;
            rmsErrVsSymbolTraceKey.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Active;
            rmsErrVsSymbolTraceKey.BranchContext = SoftPanelInfo.ReturnToPrevious;
            rmsErrVsSymbolTraceKey.HelpContext = 20322;
            rmsErrVsSymbolTraceKey.LabelText1 = "RMS Error";
            rmsErrVsSymbolTraceKey.LabelText2 = "Symbol";
            rmsErrVsSymbolTraceKey.Name = "m_RmsErrVsSymbolButton";

            // The second group of keys covers power and flatness traces and follows the same
            // set-up pattern as the first group.
            IOneOfNSelectionSoftKeyInfo carrPowerTraceKey = null;
            IOneOfNSelectionSoftKeyInfo rmsCarrPowerTraceKey = null;
            IOneOfNSelectionSoftKeyInfo symbPowerTraceKey = null;
            IOneOfNSelectionSoftKeyInfo rmsSymbPowerTraceKey = null;
            IOneOfNSelectionSoftKeyInfo spectralFlatnessTraceKey = null;
            IOneOfNSelectionSoftKeyInfo diffusedFlatnessTraceKey = null;

            carrPowerTraceKey = SoftKeyInfoFactory.CreateInstance(carrPowerTraceKey);
            rmsCarrPowerTraceKey = SoftKeyInfoFactory.CreateInstance(rmsCarrPowerTraceKey);
            symbPowerTraceKey = SoftKeyInfoFactory.CreateInstance(symbPowerTraceKey);
            rmsSymbPowerTraceKey = SoftKeyInfoFactory.CreateInstance(rmsSymbPowerTraceKey);
            spectralFlatnessTraceKey = SoftKeyInfoFactory.CreateInstance(spectralFlatnessTraceKey);
            diffusedFlatnessTraceKey = SoftKeyInfoFactory.CreateInstance(diffusedFlatnessTraceKey);


            carrPowerTraceKey.ButtonData = MarkerTrace.CarrPowerTrace;
            carrPowerTraceKey.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Active;
            carrPowerTraceKey.BranchContext = SoftPanelInfo.ReturnToPrevious;
            carrPowerTraceKey.HelpContext = 20322;
            carrPowerTraceKey.LabelText1 = "Symbol Power";
            carrPowerTraceKey.LabelText2 = "Vector Carrier";
            carrPowerTraceKey.Name = "m_PowerVsCarrButton";

            rmsCarrPowerTraceKey.ButtonData = MarkerTrace.RmsCarrPowerTrace;
            // ActiveFull is used only on the two RMS symbol power keys, which are also the only
            // keys with a third label line.
            rmsCarrPowerTraceKey.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.ActiveFull;
            rmsCarrPowerTraceKey.BranchContext = SoftPanelInfo.ReturnToPrevious;
            rmsCarrPowerTraceKey.HelpContext = 20322;
            rmsCarrPowerTraceKey.LabelText1 = "RMS Symbol";
            rmsCarrPowerTraceKey.LabelText2 = "Power Vector";
            rmsCarrPowerTraceKey.LabelText3 = "Carrier";
            rmsCarrPowerTraceKey.Name = "m_RmsPowerVsCarrButton";

            symbPowerTraceKey.ButtonData = MarkerTrace.SymbPowerTrace;
            symbPowerTraceKey.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Active;
            symbPowerTraceKey.BranchContext = SoftPanelInfo.ReturnToPrevious;
            symbPowerTraceKey.HelpContext = 20322;
            symbPowerTraceKey.LabelText1 = "Symbol Power";
            symbPowerTraceKey.LabelText2 = "Vector Symbol";
            symbPowerTraceKey.Name = "m_PowerVsSymbButton";

            rmsSymbPowerTraceKey.ButtonData = MarkerTrace.RmsSymbPowerTrace;
            rmsSymbPowerTraceKey.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.ActiveFull;
            rmsSymbPowerTraceKey.BranchContext = SoftPanelInfo.ReturnToPrevious;
            rmsSymbPowerTraceKey.HelpContext = 20322;
            rmsSymbPowerTraceKey.LabelText1 = "RMS Symbol";
            rmsSymbPowerTraceKey.LabelText2 = "Power Vector";
            rmsSymbPowerTraceKey.LabelText3 = "Symbol";
            rmsSymbPowerTraceKey.Name = "m_RmsPowerVsSymbButton";

            // The key labelled "Spectral / Flatness" selects AbsoluteFlatnessTrace, and the
            // "Flatness Diff" key selects DifferentialFlatnessTrace.
            spectralFlatnessTraceKey.ButtonData = MarkerTrace.AbsoluteFlatnessTrace;
            spectralFlatnessTraceKey.BranchContext = SoftPanelInfo.ReturnToPrevious;
            spectralFlatnessTraceKey.HelpContext = 20322;
            spectralFlatnessTraceKey.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Active;
            spectralFlatnessTraceKey.LabelText1 = "Spectral";
            spectralFlatnessTraceKey.LabelText2 = "Flatness";
            spectralFlatnessTraceKey.Name = "m_AbsFlatnessButton";

            diffusedFlatnessTraceKey.ButtonData = MarkerTrace.DifferentialFlatnessTrace;
            diffusedFlatnessTraceKey.BranchContext = SoftPanelInfo.ReturnToPrevious;
            diffusedFlatnessTraceKey.HelpContext = 20322;
            diffusedFlatnessTraceKey.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Active;
            diffusedFlatnessTraceKey.LabelText1 = "Spectral";
            diffusedFlatnessTraceKey.LabelText2 = "Flatness Diff";
            diffusedFlatnessTraceKey.Name = "m_DiffFlatnessButton";

            IOneOfNSelectionSoftKeyInfo pvtTraceKey = null;
            IOneOfNSelectionSoftKeyInfo spectrumTraceKey = null;

            pvtTraceKey = SoftKeyInfoFactory.CreateInstance(pvtTraceKey);
            spectrumTraceKey = SoftKeyInfoFactory.CreateInstance(spectrumTraceKey);

            // The PvT and Spectrum keys set no ButtonStyle, so they keep whatever style the
            // factory gave them.
            pvtTraceKey.ButtonData = MarkerTrace.PvTTrace;
            pvtTraceKey.BranchContext = SoftPanelInfo.ReturnToPrevious;
            pvtTraceKey.HelpContext = 20322;
            pvtTraceKey.LabelText1 = "PvT";
            pvtTraceKey.Name = "m_PvTButton";

            spectrumTraceKey.ButtonData = MarkerTrace.SpectrumTrace;
            spectrumTraceKey.BranchContext = SoftPanelInfo.ReturnToPrevious;
            spectrumTraceKey.HelpContext = 20322;
            spectrumTraceKey.LabelText1 = "Spectrum";
            spectrumTraceKey.Name = "m_SpectrumButton";

            // The order of these calls is the order of the keys on the panel.
            Add(symbTraceKey);
            Add(polarTraceKey);
            Add(errVsCarrTraceKey);
            Add(rmsErrVsCarrTraceKey);
            Add(errVsSymbolTraceKey);
            Add(rmsErrVsSymbolTraceKey);
            Add(carrPowerTraceKey);
            Add(rmsCarrPowerTraceKey);
            Add(symbPowerTraceKey);
            Add(rmsSymbPowerTraceKey);
            Add(spectralFlatnessTraceKey);
            Add(diffusedFlatnessTraceKey);
            Add(pvtTraceKey);
            Add(spectrumTraceKey);

            this.Name = "SelectTracePanelInfo";
            this.Title = "Select Trace";

            this.HelpContext = 20322;

            // The list holds the same fourteen keys in the same order, which makes them a single
            // mutually exclusive choice.
            OneOfNInfoList traceList = new OneOfNInfoList();
            traceList.AddRange(new IOneOfNSelectionInfo[]
                {
                    symbTraceKey, polarTraceKey, errVsCarrTraceKey,
                    rmsErrVsCarrTraceKey, errVsSymbolTraceKey, rmsErrVsSymbolTraceKey,
                    carrPowerTraceKey, rmsCarrPowerTraceKey, symbPowerTraceKey,
                    rmsSymbPowerTraceKey, spectralFlatnessTraceKey, diffusedFlatnessTraceKey,
                    pvtTraceKey, spectrumTraceKey,
                });

            // This is the only list added, so it sits at index 0, where BindParameter reads it.
            OneOfNInfoListCollection.Add(traceList);
        }

        private void BindParameter()
        {
            IIntParameter selectedMarker = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
            OneOfNInfoList traceCollection = OneOfNInfoListCollection[0];
            // "SelectedMarker" is treated as 1-based, so marker 1 uses array element 0 and marker
            // 4 uses element 3. A marker value of 0 or less would give a negative index.
            traceCollection.BindParameter = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum")[(int)selectedMarker.Value - 1];
        }

        #endregion
    }
}
