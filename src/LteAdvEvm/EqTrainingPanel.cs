/*
 * Builds the equalizer training panel for the carrier currently selected in the LTE-Advanced EVM
 * measurement. InitializePanel sets up a one-of-N group (Off, RS, RS+Data) bound to the carrier's
 * DemodLTEEqTraining parameter. It also adds a moving-average filter key, a MIMO channel-frequency
 * normalization toggle and an equalizer training mode menu, all taken from the carrier dictionary.
 * While the panel is connected, changes to link direction, training, transmit antenna count or
 * uplink sync type recompute which keys are enabled. When the selected carrier changes, the panel
 * moves its subscriptions and bindings to the new carrier's parameters and re-marks the selected
 * training key.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Lte;
using Agilent.SA.Types;
using System.Resources;
using System.Reflection;

namespace Agilent.SA.Measurements.LteAdvEvm
{
	#region EquTraing softpanel

	class EqTrainingPanel : VsaSoftPanelInfo
	{
		#region Constructor

        public EqTrainingPanel(IDataDictionary data) : base(data) { }

		#endregion

		#region Panel Initialization

		protected override void InitializePanel()
		{
			base.InitializePanel();

            // The selected carrier's value indexes LteAdvParamSet to find that carrier's own
            // dictionary; most parameters below are read from it rather than from _dataDictionary.
            _SelectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);

            ResourceManager rm = ResourceMgr;

            // Link direction comes from the measurement-wide dictionary, unlike the three carrier
            // parameters that follow.
            _direction = _dataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType");
            _eqTraining = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEEqTraining");
            _numTxAntenna = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTENumTxAntenna");
            _ulSyncType = _dataDictionaryCC.SafeGet<IEnumParameter>("ULSyncType");

			#region EqTraining

			_off.ButtonStyle = ImmediateActionStyle.OneOfN;
			_off.ButtonData = LteEqTraining.Off;
			// Only the Off key sets ReturnToPrevious; the RS and RS+Data keys leave their branch
			// context unset here.
			_off.BranchContext = SoftPanelInfo.ReturnToPrevious;
			_off.HelpContext = 929237;
			Add(_off);

			_rs.ButtonStyle = ImmediateActionStyle.OneOfN;
			_rs.ButtonData = LteEqTraining.Rs;
			_rs.HelpContext = 929238;
			Add(_rs);

			_rs_data.ButtonStyle = ImmediateActionStyle.OneOfN;
			_rs_data.ButtonData = LteEqTraining.RsData;
			_rs_data.HelpContext = 940847;
			_rs_data.UserEnabled = true;
			Add(_rs_data);

			OneOfNInfoList oneOfN = new OneOfNInfoList();
			oneOfN.AddRange(new ISoftKeyInfo[] {_off,	_rs,_rs_data});
			oneOfN.BindParameter = _eqTraining;
			OneOfNInfoListCollection.Add(oneOfN);
			// Kept so UpdatePanelContextParams can rebind this group when the carrier changes.
			_eqTrainingOneOfN = oneOfN;

            #endregion

            // StateOnOff pairs the on/off boolean with the numeric filter length; both come from
            // the carrier dictionary.
            _movingAvgFilter.ButtonStyle = ActiveFunctionStyle.StateOnOff;
            // The as-cast leaves the parameter null if the entry is not an IBooleanParameter.
            _movingAvgFilter.SelectedBooleanParameter = _dataDictionaryCC["DemodLTEEqTrainingMovingAvg"] as IBooleanParameter;
            _movingAvgFilter.SelectedDataParameter = _dataDictionaryCC["DemodLTEEqTrainingMovingAvgLength"] as INumericParameter;
            _movingAvgFilter.HelpContext = 930797;
			_movingAvgFilter.UserEnabled = true;
			Add(_movingAvgFilter);

			_mimoChanFreqNormalize.ButtonStyle = RotaryStyle.List;
			_mimoChanFreqNormalize.AddElement(LteResources.On, LteResources.Off);
            _mimoChanFreqNormalize.SelectedBooleanParameter = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTENormalizeEqChanFreqResp");
            _mimoChanFreqNormalize.HelpContext = 929325;
			_mimoChanFreqNormalize.UserEnabled = true;
			Add(_mimoChanFreqNormalize);

			_eqTngMode.ButtonStyle = OneOfNBranchStyle.List;
            _eqTngMode.Param = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEEqTrainingMode");
			// Adds two menu members that map the Zero Forcing and Least Squares labels to their
			// LteULEqTrainingMode values, both with the same help ID.
			AddOneOfNMembers(typeof(LteULEqTrainingMode),
							 new[] { LteResources.ZeroForcing, LteResources.LeastSquares },
							 new object[] { LteULEqTrainingMode.ZeroForcing, LteULEqTrainingMode.LeastSquares },
							 new[] { 29326, 29326 },
							 _eqTngMode);
			_eqTngMode.MenuTitle = LteResources.EqTrainingTitle;
			_eqTngMode.HelpContext = 929326;
			Add(_eqTngMode);

			HelpContext = 929236;

			// Sets the initial enabled states from the current parameter values, before any
			// handler is attached.
			AdjustButtonsEnabled();
		}

		/// <summary>
		/// Resource manager for Lte measurement
		/// </summary>
		protected ResourceManager ResourceMgr
		{
			get { return new ResourceManager("Agilent.SA.MeasCore.VxaMeas.LteMeasurement.LteResources", Assembly.GetAssembly(typeof(LteResources))); }
		}

		#endregion

		#region Event handling

		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			// A new delegate over the same target and method compares equal to one subscribed
			// earlier. This is why DisconnectEvents and UpdatePanelContextParams can remove
			// handlers using fresh locals.
			EventHandler relatedParamChanged = OnRelatedParameter_ValueChanged;
			// _eqTraining and the other carrier parameters are subscribed here. If they are
			// reassigned while the panel is open, the handlers are moved to the new
			// carrier's parameter objects.
			_direction.AfterValueChanged += relatedParamChanged;
			_eqTraining.AfterValueChanged += relatedParamChanged;
			_numTxAntenna.AfterValueChanged += relatedParamChanged;
            _ulSyncType.AfterValueChanged += relatedParamChanged;
            _SelectedCC.AfterValueChanged += SelectedCC_ValueChanged;
            // Recomputes enabled states on open, since parameters may have changed while no
            // handler was attached.
            AdjustButtonsEnabled();
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			EventHandler relatedParamChanged = OnRelatedParameter_ValueChanged;
			// Removes handlers from the parameter objects the fields hold now. Because
			// UpdatePanelContextParams moves subscriptions along with the fields, these are the
			// objects currently subscribed.
			_direction.AfterValueChanged -= relatedParamChanged;
			_eqTraining.AfterValueChanged -= relatedParamChanged;
			_numTxAntenna.AfterValueChanged -= relatedParamChanged;
            _ulSyncType.AfterValueChanged -= relatedParamChanged;
            _SelectedCC.AfterValueChanged -= SelectedCC_ValueChanged;
		}

		void OnRelatedParameter_ValueChanged(object sender, EventArgs e)
		{
			AdjustButtonsEnabled();
		}

		private void AdjustButtonsEnabled()
		{
			// The moving-average filter is enabled only for Uplink with training not Off. For
			// example, Uplink with RS gives true, while Uplink with Off, or any Downlink, gives
			// false.
			_movingAvgFilter.Enabled = ((LteLinkType)_direction.Value == LteLinkType.Uplink && ((LteEqTraining)_eqTraining.Value != LteEqTraining.Off));
			// RS+Data is enabled for Uplink with one transmit antenna, or for Downlink when the
			// sync type is not Csrs. For example, Uplink with two antennas disables it whatever
			// the sync type.
			_rs_data.Enabled = ((LteLinkType)_direction.Value == LteLinkType.Uplink && ((LteNumTxAntenna)_numTxAntenna.Value == LteNumTxAntenna.One)) ||
							   ((LteLinkType)_direction.Value == LteLinkType.Downlink && (LteCevmUlSyncType)_ulSyncType.Value != LteCevmUlSyncType.Csrs);
			_mimoChanFreqNormalize.Enabled = ((LteLinkType)_direction.Value == LteLinkType.Uplink);
			// Normalization is uplink-only. The training mode menu follows the same
			// Downlink-and-not-Csrs rule as the downlink half of the RS+Data test.
			_eqTngMode.Enabled = ((LteLinkType)_direction.Value == LteLinkType.Downlink && (LteCevmUlSyncType)_ulSyncType.Value != LteCevmUlSyncType.Csrs);
		}

        private void SelectedCC_ValueChanged(object sender, EventArgs e)
        {
            // The handler is attached only to _SelectedCC, so the sender is that enum parameter
            // and its value is the new carrier index.
            int ccIndex = (int)((IEnumParameter)sender).Value;

            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);
            UpdatePanelContextParams();
        }

        private void UpdatePanelContextParams()
        {
            EventHandler relatedParamChanged = OnRelatedParameter_ValueChanged;
            // Handlers come off the old carrier's parameters before the fields are replaced.
            // Otherwise the old carrier would keep triggering updates, and DisconnectEvents could
            // no longer reach those subscriptions.
            _eqTraining.AfterValueChanged -= relatedParamChanged;
            _numTxAntenna.AfterValueChanged -= relatedParamChanged;
            _ulSyncType.AfterValueChanged -= relatedParamChanged;
            _eqTraining = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEEqTraining");
            _numTxAntenna = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTENumTxAntenna");
            _ulSyncType = _dataDictionaryCC.SafeGet<IEnumParameter>("ULSyncType");
            _eqTraining.AfterValueChanged += relatedParamChanged;
            _numTxAntenna.AfterValueChanged += relatedParamChanged;
            _ulSyncType.AfterValueChanged += relatedParamChanged;
            _eqTrainingOneOfN.BindParameter = _eqTraining;

            // Key states are set explicitly to show the new carrier's training value; a value
            // outside the three cases leaves them as they were.
            switch ((LteEqTraining)_eqTraining.Value)
            {
                case LteEqTraining.Off:
                    _off.KeyState = SoftKeyStates.Selected;
                    _rs.KeyState = SoftKeyStates.NotSelected;
                    _rs_data.KeyState = SoftKeyStates.NotSelected;
                    break;
                case LteEqTraining.Rs:
                    _rs.KeyState = SoftKeyStates.Selected;
                    _off.KeyState = SoftKeyStates.NotSelected;
                    _rs_data.KeyState = SoftKeyStates.NotSelected;
                    break;
                case LteEqTraining.RsData:
                    _rs_data.KeyState = SoftKeyStates.Selected;
                    _off.KeyState = SoftKeyStates.NotSelected;
                    _rs.KeyState = SoftKeyStates.NotSelected;
                    break;
            }
            // The direction parameter is measurement-wide and is not refreshed here.
            _movingAvgFilter.SelectedBooleanParameter = _dataDictionaryCC["DemodLTEEqTrainingMovingAvg"] as IBooleanParameter;
            _mimoChanFreqNormalize.SelectedBooleanParameter = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTENormalizeEqChanFreqResp");
            _movingAvgFilter.SelectedDataParameter = _dataDictionaryCC["DemodLTEEqTrainingMovingAvgLength"] as INumericParameter;
            _eqTngMode.Param = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEEqTrainingMode");

            // Direction is unchanged, but the training, antenna and sync values now come from the
            // new carrier.
            AdjustButtonsEnabled();
        }
		#endregion // Event handling

		#region Private members
		private IOneOfNSelectionSoftKeyInfo _off = null;
		private IOneOfNSelectionSoftKeyInfo _rs = null;
		private IOneOfNSelectionSoftKeyInfo _rs_data = null;
		private IActiveFunctionSoftKeyInfo _movingAvgFilter = null;
		private IRotarySoftKeyInfo _mimoChanFreqNormalize = null;
		private IOneOfNMenuSoftKeyInfo _eqTngMode = null;

        private IEnumParameter _SelectedCC;
        private IDataDictionary _dataDictionaryCC;
        private IEnumParameter _direction;
        private IEnumParameter _eqTraining;
        private IEnumParameter _numTxAntenna;
        private IEnumParameter _ulSyncType;
        private OneOfNInfoList _eqTrainingOneOfN;


		#endregion
	}
	#endregion // EqTraining softpanel


}
