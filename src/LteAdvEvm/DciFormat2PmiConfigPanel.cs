/*
 * Builds a soft-key panel with four sticky active-function keys. Each key edits an integer PMI
 * report parameter, for 1 to 4 layers, held in the data dictionary of the selected component
 * carrier. That dictionary is found by indexing LteAdvEvmNameStrings.LteAdvParamSet with the
 * carrier selection. The carrier's DemodLTENumTxAntenna value decides which keys are enabled.
 * ConnectEvents subscribes to both the carrier selection and the antenna parameter, and a carrier
 * change rebinds every key and the antenna subscription to the new carrier's dictionary before
 * re-evaluating enablement.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Lte;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.LteAdvEvm
{
	class DciFormat2PmiConfigPanel : SoftPanelInfo
	{
		private IActiveFunctionSoftKeyInfo _pmiReport1Layer;
		private IActiveFunctionSoftKeyInfo _pmiReport2Layer;
		private IActiveFunctionSoftKeyInfo _pmiReport3Layer;
		private IActiveFunctionSoftKeyInfo _pmiReport4Layer;
		private IEnumParameter _numTxAntenna;
		/// <summary>
		/// The carrier selection comes from the panel's top-level dictionary and is assigned only
		/// in the constructor, so it stays the same object while the per-carrier parameters below
		/// are swapped.
		/// </summary>
		IEnumParameter _SelectedCC;
		/// <summary>
		/// Every per-carrier lookup goes through this dictionary; it is reassigned whenever the
		/// carrier selection changes.
		/// </summary>
		IDataDictionary _dataDictionaryCC;

		public DciFormat2PmiConfigPanel(IDataDictionary data) : base(data)
		{
			_SelectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
			// The enum value is cast to int to index LteAdvParamSet, which yields the key of this
			// carrier's own dictionary; for example, a selection value of 1 uses the second entry.
			_dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);

			// This is kept as a field so its change handler can later be detached from this exact
			// object when the carrier changes.
			_numTxAntenna = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTENumTxAntenna");

			_pmiReport1Layer = SoftKeyInfoFactory.CreateInstance(_pmiReport1Layer);
			_pmiReport1Layer.ButtonStyle = ActiveFunctionStyle.Sticky;
			_pmiReport1Layer.LabelText1 = LteResources.LatestPmi;
			_pmiReport1Layer.LabelText2 = LteResources.Report1Layer;
			_pmiReport1Layer.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEDciFmt2PuschPmiReport1Layer");
			_pmiReport1Layer.HelpContext = 940776;
			_pmiReport1Layer.UserEnabled = true;
			Add(_pmiReport1Layer);

			_pmiReport2Layer = SoftKeyInfoFactory.CreateInstance(_pmiReport2Layer);
			_pmiReport2Layer.ButtonStyle = ActiveFunctionStyle.Sticky;
			_pmiReport2Layer.LabelText1 = LteResources.LatestPmi;
			_pmiReport2Layer.LabelText2 = LteResources.Report2Layers;
			_pmiReport2Layer.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEDciFmt2PuschPmiReport2Layer");
			_pmiReport2Layer.HelpContext = 940777;
		    _pmiReport2Layer.UserEnabled = true;
            Add(_pmiReport2Layer);

			_pmiReport3Layer = SoftKeyInfoFactory.CreateInstance(_pmiReport3Layer);
			_pmiReport3Layer.ButtonStyle = ActiveFunctionStyle.Sticky;
			_pmiReport3Layer.LabelText1 = LteResources.LatestPmi;
			_pmiReport3Layer.LabelText2 = LteResources.Report3Layers;
			_pmiReport3Layer.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEDciFmt2PuschPmiReport3Layer");
			_pmiReport3Layer.HelpContext = 940778;
			_pmiReport3Layer.UserEnabled = true;
			Add(_pmiReport3Layer);

			_pmiReport4Layer = SoftKeyInfoFactory.CreateInstance(_pmiReport4Layer);
			_pmiReport4Layer.ButtonStyle = ActiveFunctionStyle.Sticky;
			_pmiReport4Layer.LabelText1 = LteResources.LatestPmi;
			_pmiReport4Layer.LabelText2 = LteResources.Report4Layers;
			_pmiReport4Layer.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEDciFmt2PuschPmiReport4Layer");
			_pmiReport4Layer.HelpContext = 940780;
			_pmiReport4Layer.UserEnabled = true;
			Add(_pmiReport4Layer);

			HelpContext = 940775;
			Title = LteResources.PmiConfig;

			// This sets the initial enablement from the starting antenna count, because no change
			// event has fired yet.
			UpdatePanel();
		}

		private void UpdatePanel()
		{
			// Two or Four antennas enable the 1- and 2-layer keys, and only Four enables the 3-
			// and 4-layer keys. For example, Two enables keys 1 and 2 and disables 3 and 4, while
			// any other value disables all four.
			var HasTwoTx = LteNumTxAntenna.Two == (LteNumTxAntenna) _numTxAntenna.Value || LteNumTxAntenna.Four == (LteNumTxAntenna) _numTxAntenna.Value;
			var HasFourTx = LteNumTxAntenna.Four == (LteNumTxAntenna) _numTxAntenna.Value;

			_pmiReport1Layer.Enabled = HasTwoTx;
			_pmiReport2Layer.Enabled = HasTwoTx;
			_pmiReport3Layer.Enabled = HasFourTx;
			_pmiReport4Layer.Enabled = HasFourTx;
		}

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // The carrier selection and the selected carrier's antenna count are both watched.
            _SelectedCC.AfterValueChanged += SelectedCC_ValueChanged;
            // This subscribes to whichever antenna parameter object is current now;
            // UpdatePanelContextParams moves the subscription when that object is replaced.
            _numTxAntenna.AfterValueChanged += NumTxAntenna_ValueChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            _SelectedCC.AfterValueChanged -= SelectedCC_ValueChanged;
            _numTxAntenna.AfterValueChanged -= NumTxAntenna_ValueChanged;
        }

        void SelectedCC_ValueChanged(object sender, System.EventArgs e)
        {
            int selectedCC = (int)_SelectedCC.Value;
            // Only the dictionary is swapped here; the keys and the antenna field still point at
            // the old carrier until UpdatePanelContextParams rebinds them.
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[selectedCC]);
            UpdatePanelContextParams();
        }

        private void NumTxAntenna_ValueChanged(object sender, System.EventArgs e)
        {
            UpdatePanel();
        }

        private void UpdatePanelContextParams()
        {
            // The handler must come off the old carrier's antenna parameter before the field is
            // overwritten. Otherwise the old object would keep calling back, and DisconnectEvents
            // could then detach only from the new one.
            _numTxAntenna.AfterValueChanged -= NumTxAntenna_ValueChanged;
            _numTxAntenna = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTENumTxAntenna");
            _numTxAntenna.AfterValueChanged += NumTxAntenna_ValueChanged;
            // Each key is pointed at the same-named parameter in the new carrier's dictionary, so
            // edits land on that carrier.
            _pmiReport1Layer.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEDciFmt2PuschPmiReport1Layer");
            _pmiReport2Layer.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEDciFmt2PuschPmiReport2Layer");
            _pmiReport3Layer.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEDciFmt2PuschPmiReport3Layer");
            _pmiReport4Layer.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEDciFmt2PuschPmiReport4Layer");
            // Enablement is re-evaluated because the new carrier may have a different antenna
            // count.
            UpdatePanel();
        }
    }
}
