/*
 * Builds a panel of four normal active-function keys that edit the minimum and maximum of the
 * RaRnti and TpcRnti ranges. These values are stored as integer parameters in the selected
 * component carrier's dictionary, which is chosen by indexing LteAdvEvmNameStrings.LteAdvParamSet
 * with the carrier selection. ConnectEvents subscribes to that selection, so every carrier change
 * rebinds all four keys. The panel sets no enablement of its own and watches no other parameter.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements.Lte;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;


namespace Agilent.SA.Measurements.LteAdvEvm
{
    class RntiRangePanel : SoftPanelInfo
    {
        private IActiveFunctionSoftKeyInfo _raRntiMin;
        private IActiveFunctionSoftKeyInfo _raRntiMax;
        private IActiveFunctionSoftKeyInfo _tpcRntiMin;
        private IActiveFunctionSoftKeyInfo _tpcRntiMax;
        /// <summary>
        /// This top-level carrier selection is the only parameter this panel subscribes to.
        /// </summary>
        IEnumParameter _SelectedCC;
        /// <summary>
        /// This is reassigned on every carrier change, and each key's parameter is looked up
        /// through it.
        /// </summary>
        IDataDictionary _dataDictionaryCC;

        public RntiRangePanel(IDataDictionary data) : base(data)
        {
            _SelectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
            // The selection value, cast to int, indexes LteAdvParamSet to pick the dictionary key;
            // a value of 0 uses the first entry.
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);
           
			_raRntiMin = SoftKeyInfoFactory.CreateInstance(_raRntiMin);
            _raRntiMin.ButtonStyle = ActiveFunctionStyle.Normal;
            _raRntiMin.LabelText1 = LteResources.RaRntiMin;
            // Each key edits one integer parameter, and the minimum and maximum of a range are
            // separate parameters.
            _raRntiMin.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTERaRntiRangeMinVal");
            _raRntiMin.HelpContext = 929316;
            Add(_raRntiMin);

            _raRntiMax = SoftKeyInfoFactory.CreateInstance(_raRntiMax);
            _raRntiMax.ButtonStyle = ActiveFunctionStyle.Normal;
            _raRntiMax.LabelText1 = LteResources.RaRntiMax;
            _raRntiMax.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTERaRntiRangeMaxVal");
            _raRntiMax.HelpContext = 929319;
            Add(_raRntiMax);

            _tpcRntiMin = SoftKeyInfoFactory.CreateInstance(_tpcRntiMin);
            _tpcRntiMin.ButtonStyle = ActiveFunctionStyle.Normal;
            _tpcRntiMin.LabelText1 = LteResources.TpcRntiMin;
            _tpcRntiMin.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTETpcRntiRangeMinVal");
            _tpcRntiMin.HelpContext = 929320;
            Add(_tpcRntiMin);

            _tpcRntiMax = SoftKeyInfoFactory.CreateInstance(_tpcRntiMax);
            _tpcRntiMax.ButtonStyle = ActiveFunctionStyle.Normal;
            _tpcRntiMax.LabelText1 = LteResources.TpcRntiMax;
            _tpcRntiMax.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTETpcRntiRangeMaxVal");
            _tpcRntiMax.HelpContext = 929324;
            Add(_tpcRntiMax);
            
            // Unlike the decode-type and PMI panels, no UpdatePanel step follows, because no key's
            // enabled state depends on another parameter.
            HelpContext = 929315;
            Title = LteResources.RntiRange;
        }
       
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Only the carrier selection is watched, since the four range parameters are reached
            // through keys that are rebound rather than subscribed to.
            _SelectedCC.AfterValueChanged += SelectedCC_ValueChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            _SelectedCC.AfterValueChanged -= SelectedCC_ValueChanged;
        }

        void SelectedCC_ValueChanged(object sender, System.EventArgs e)
        {
            int selectedCC = (int)_SelectedCC.Value;
            // Only the dictionary is swapped here; the keys keep pointing at the previous
            // carrier's parameters until UpdatePanelContextParams runs.
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[selectedCC]);
            UpdatePanelContextParams();
        }

        private void UpdatePanelContextParams()
        {
            // All four keys are rebound to the same-named parameters of the new carrier so edits
            // go there; nothing else on this panel needs refreshing.
            _raRntiMin.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTERaRntiRangeMinVal");
            _raRntiMax.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTERaRntiRangeMaxVal");
            _tpcRntiMin.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTETpcRntiRangeMinVal");
            _tpcRntiMax.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTETpcRntiRangeMaxVal");
        }
	}
}
