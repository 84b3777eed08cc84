/*
 * Builds the Include Users soft panel for the component carrier currently selected. It has a
 * user-index key, include keys for that user's PDSCH and decoded PDSCH, and include keys for QPSK,
 * 16QAM, 64QAM and, with HOM enabled, 256QAM. All bound parameters come from the per-carrier
 * dictionary held in _dataDictionaryCC. A user-index change re-runs UpdatePanel through the
 * SoftPanel. A carrier change re-fetches every binding from the new carrier's dictionary.
 * UpdatePanel decides which keys are usable from the RB auto-detect flag, its mode and the total
 * PDSCH allocation count.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Utils;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Lte;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    /// <summary>
    /// Panel for selecting which downlink users and modulation types are included
    /// </summary>
    internal class IncludeUsersPanelDownlink : SoftPanelInfo
    {
        #region Fields
        IActiveFunctionSoftKeyInfo _PDSCHUserSelection;
        IRotarySoftKeyInfo _PDSCHInclude;
		IRotarySoftKeyInfo _DecodedPDSCHInclude;
        IRotarySoftKeyInfo _QPSKInclude;
        IRotarySoftKeyInfo _QAM16Include;
        IRotarySoftKeyInfo _QAM64Include;
        IRotarySoftKeyInfo _QAM256Include;
        /// <summary>
        /// Two user indexes exist; which one drives the user selection key depends on the
        /// auto-detect mode.
        /// </summary>
        IIntParameter _dlUserIndex;
		IIntParameter _dlDecodedUserIndex;
        /// <summary>
        /// Both include arrays are indexed by a 1-based user index minus one.
        /// </summary>
        IEnumParameterArray _pdschUserIncludeArrayParam;
		IEnumParameterArray _decodedPdschIncludeArrayParam;
        IEnumParameter _SelectedCC;
        IDataDictionary _dataDictionaryCC;
        /// <summary>
        /// Read once at construction and not refreshed on a carrier change. When it is false,
        /// _QAM256Include is never created, so every later use is guarded by this flag.
        /// </summary>
        bool _HOMEnabled;
        #endregion

        #region Contstructors
        public IncludeUsersPanelDownlink(IDataDictionary data)
            : base(data)
        {
            // SelectedCC parameter is contained in the main panel
            // So, access it before accessing the _dataDictionaryCC
            _SelectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
            // The carrier enum value, cast to int, indexes LteAdvParamSet to find the dictionary
            // name. For example, a value of 1 selects LteAdvParamSet[1].
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);

            _dlUserIndex = _dataDictionaryCC.SafeGet<IIntParameter>("DownlinkUserIndex");
			_dlDecodedUserIndex = _dataDictionaryCC.SafeGet<IIntParameter>("DownlinkDecodedUserIndex");
            _pdschUserIncludeArrayParam = _dataDictionaryCC.SafeGet<IEnumParameterArray>(NameStringLte.GetArrayKey("_Include", true));
			// The extra true argument yields the key of the decoded-PDSCH include array, separate
			// from the plain PDSCH array above.
			_decodedPdschIncludeArrayParam = _dataDictionaryCC.SafeGet<IEnumParameterArray>(NameStringLte.GetArrayKey("_Include", true, true));
            _HOMEnabled = ((IParameter<bool>)_dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEHOMEnabled")).Value;

            IBooleanParameter o_aAutoDetectEnabled = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTERbAutoDetectEnabled");
            IEnumParameter o_aAutoDetectMode = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTERbAutoDetectMode");

            _PDSCHUserSelection = SoftKeyInfoFactory.CreateInstance(_PDSCHUserSelection);
            _PDSCHUserSelection.ButtonStyle = ActiveFunctionStyle.OnOffCtrl;
            _PDSCHUserSelection.LabelText1 = LteResources.User;
            // The decoded user index is bound only when auto-detect is on with mode DecodePDSCH.
            // The same test appears in UpdatePanel and UpdatePanelContextParams, and all three
            // must stay in step.
            if (o_aAutoDetectEnabled.Value && (LteDLAutoDetectMode)o_aAutoDetectMode.Value == LteDLAutoDetectMode.DecodePDSCH)
            {
                _PDSCHUserSelection.SelectedDataParameter = _dlDecodedUserIndex;
            }
            else
            {
                _PDSCHUserSelection.SelectedDataParameter = _dlUserIndex;
            }
            _PDSCHUserSelection.HelpContext = MeasurementHelp.LteIncludeUsersPDSCHUser;
            _PDSCHUserSelection.UserEnabled = true;
            Add(_PDSCHUserSelection);

            _PDSCHInclude = SoftKeyInfoFactory.CreateInstance(_PDSCHInclude);
            _PDSCHInclude.ButtonStyle = RotaryStyle.ThreeValuesLabelText;
            _PDSCHInclude.AddElement(ChanProfileSetupPanel.LteIncludeEnums);
            // The user index is 1-based here: a value of 3 binds element 2.
            _PDSCHInclude.SelectedEnumParameter = _pdschUserIncludeArrayParam[_dlUserIndex.Value - 1];
            _PDSCHInclude.HelpContext = MeasurementHelp.LteIncludePDSCHUsers;
            _PDSCHInclude.LabelText1 = LteResources.Pdsch;
            _PDSCHInclude.UserEnabled = true;
            Add(_PDSCHInclude);

			_DecodedPDSCHInclude = SoftKeyInfoFactory.CreateInstance(_DecodedPDSCHInclude);
			// The two title lines come from LabelText1 and LabelText2 below.
			_DecodedPDSCHInclude.ButtonStyle = RotaryStyle.ThreeValuesLabelText | RotaryStyle.TwoLinesOfTitleText;
			_DecodedPDSCHInclude.AddElement(ChanProfileSetupPanel.LteIncludeEnums);
			_DecodedPDSCHInclude.SelectedEnumParameter = _decodedPdschIncludeArrayParam[_dlDecodedUserIndex.Value - 1];
			_DecodedPDSCHInclude.HelpContext = MeasurementHelp.LteIncludeDecodePdsch;
			_DecodedPDSCHInclude.LabelText1 = LteResources.Decoded;
			_DecodedPDSCHInclude.LabelText2 = LteResources.Pdsch;
			_DecodedPDSCHInclude.UserEnabled = true;
			Add(_DecodedPDSCHInclude);

            _QPSKInclude = SoftKeyInfoFactory.CreateInstance(_QPSKInclude);
            _QPSKInclude.ButtonStyle = RotaryStyle.ThreeValuesLabelTextWithSupplemental;
            _QPSKInclude.AddElement(ChanProfileSetupPanel.LteIncludeEnums);
            _QPSKInclude.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("QPSKInclude");
            _QPSKInclude.HelpContext = MeasurementHelp.LteIncludeQPSK;
            _QPSKInclude.LabelText1 = LteResources.QPSK;
            _QPSKInclude.SupplementalText = "(" + LteResources.Pdsch + ")";
            _QPSKInclude.UserEnabled = true;
            Add(_QPSKInclude);
            
            _QAM16Include = SoftKeyInfoFactory.CreateInstance(_QAM16Include);
            _QAM16Include.ButtonStyle = RotaryStyle.ThreeValuesLabelTextWithSupplemental;
            _QAM16Include.AddElement(ChanProfileSetupPanel.LteIncludeEnums);
            _QAM16Include.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("QAM16Include");
            _QAM16Include.HelpContext = MeasurementHelp.LteIncludeQAM16;
            _QAM16Include.LabelText1 = LteResources.QAM16;
            _QAM16Include.SupplementalText = "(" + LteResources.Pdsch + ")";
            _QAM16Include.UserEnabled = true;
            Add(_QAM16Include);

            _QAM64Include = SoftKeyInfoFactory.CreateInstance(_QAM64Include);
            _QAM64Include.ButtonStyle = RotaryStyle.ThreeValuesLabelTextWithSupplemental;
            _QAM64Include.AddElement(ChanProfileSetupPanel.LteIncludeEnums);
            _QAM64Include.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("QAM64Include");
            _QAM64Include.HelpContext = MeasurementHelp.LteIncludeQAM64;
            _QAM64Include.LabelText1 = LteResources.QAM64;
            _QAM64Include.SupplementalText = "(" + LteResources.Pdsch + ")";
            _QAM64Include.UserEnabled = true;
            Add(_QAM64Include);

            // The 256QAM key is created and added only when HOM is enabled.
            if (_HOMEnabled)
            {
                _QAM256Include = SoftKeyInfoFactory.CreateInstance(_QAM256Include);
                _QAM256Include.ButtonStyle = RotaryStyle.ThreeValuesLabelTextWithSupplemental;
                _QAM256Include.AddElement(ChanProfileSetupPanel.LteIncludeEnums);
                _QAM256Include.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("QAM256Include");
                _QAM256Include.HelpContext = MeasurementHelp.LteIncludeQAM256;
                _QAM256Include.LabelText1 = LteResources.QAM256;
                _QAM256Include.SupplementalText = "(" + LteResources.Pdsch + ")";
                _QAM256Include.UserEnabled = true;
                Add(_QAM256Include);
            }

            HelpContext = MeasurementHelp.LteIncludeUsers;
            Title = LteResources.IncludeUsers;
            // OnActiveContext runs whenever the panel becomes active, so each activation rechecks
            // the link type and refreshes enablement.
            ActiveContext = new EventHandler(OnActiveContext);
        }
        #endregion

        #region Event handling
        void OnActiveContext(object sender, EventArgs e)
        {
            // don't show this panel if the link type is stand-alone
            if ((LteLinkType)_dataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType").Value == LteLinkType.StandAlone)
            {
                Previous();
            }
            else
            {
                UpdatePanel();
            }
        }

        /// <summary>
        /// DisconnectEvents must remove exactly these handlers. After a carrier change the two
        /// user-index fields point at the new carrier's parameters, so those are the ones detached.
        /// _SelectedCC is never re-fetched, because it lives in the main dictionary.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            _dlUserIndex.AfterValueChanged += UserIndex_ValueChanged;
            _dlDecodedUserIndex.AfterValueChanged += UserIndex_ValueChanged;
            _SelectedCC.AfterValueChanged += SelectedCC_ValueChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            _dlUserIndex.AfterValueChanged -= UserIndex_ValueChanged;
            _dlDecodedUserIndex.AfterValueChanged -= UserIndex_ValueChanged;
            _SelectedCC.AfterValueChanged -= SelectedCC_ValueChanged;
        }

        void UserIndex_ValueChanged(object sender, EventArgs e)
        {
            // UpdatePanel is posted through ControlsHelper.SafeBeginInvoke against SoftPanel
            // rather than called inline from the event.
            ControlsHelper.SafeBeginInvoke(SoftPanel, new MethodInvoker(UpdatePanel));
        }
        #endregion

        #region Methods
        #region ProtectedMethods
        /// <summary>
        /// Recomputes bindings and enablement. The auto-detect parameters are re-read on each call
        /// from whichever carrier dictionary is current.
        /// </summary>
        private void UpdatePanel()
        {
            IBooleanParameter o_aAutoDetectEnabled = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTERbAutoDetectEnabled");
            IEnumParameter o_aAutoDetectMode = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTERbAutoDetectMode");

            IIntParameter i_dlCountParam = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTE_DL_Count");
            IIntParameterArray i_dlPdschEnumParmArray = _dataDictionaryCC.SafeGet<IIntParameterArray>(NameStringLte.GetArrayKey("_Count", true));
            // The selection key is rebound on every update, because the auto-detect mode may have
            // changed since construction.
            _PDSCHUserSelection.SelectedDataParameter = (o_aAutoDetectEnabled.Value && (LteDLAutoDetectMode)o_aAutoDetectMode.Value == LteDLAutoDetectMode.DecodePDSCH) ? _dlDecodedUserIndex : _dlUserIndex;
            int i_pdschAllocations = 0;
            // Sums the first DemodLTE_DL_Count entries of the per-user count array. Example: a
            // count of 2 with entries 3 and 0 gives 3, which enables the PDSCH keys when
            // auto-detect is off.
            for (int i = 0; i < i_dlCountParam.Value; i++)
            {
                i_pdschAllocations += i_dlPdschEnumParmArray[i].Value;
            }

            // With auto-detect on, the plain PDSCH include is always off. DecodeBCH also disables
            // user selection and decoded PDSCH, while any other mode enables both and rebinds the
            // decoded include to the current decoded user.
            if (o_aAutoDetectEnabled.Value)
            {
                _PDSCHInclude.Enabled = false;
                if ((LteDLAutoDetectMode)o_aAutoDetectMode.Value == LteDLAutoDetectMode.DecodeBCH)
                {
                    _PDSCHUserSelection.Enabled = false;
					_DecodedPDSCHInclude.Enabled = false;
				}
                else
                {
                    _PDSCHUserSelection.Enabled = true;
					_DecodedPDSCHInclude.Enabled = true;
					_DecodedPDSCHInclude.SelectedEnumParameter = _decodedPdschIncludeArrayParam[_dlDecodedUserIndex.Value - 1];
				}
			}
            else
            {
                // With auto-detect off, the user and PDSCH keys depend only on whether any
                // allocation exists, and decoded PDSCH is always off.
                if (i_pdschAllocations > 0)
                {
                    _PDSCHUserSelection.Enabled = true;
                    _PDSCHInclude.Enabled = true;
                    _PDSCHInclude.SelectedEnumParameter = _pdschUserIncludeArrayParam[_dlUserIndex.Value - 1];
                }
                else
                {
                    _PDSCHUserSelection.Enabled = false;
                    _PDSCHInclude.Enabled = false;
				}
				_DecodedPDSCHInclude.Enabled = false;
            }


            // The modulation include keys are usable only with auto-detect on and mode DecodeBCH;
            // every other combination disables them.
            bool b_AfterDecodeEnable = (o_aAutoDetectEnabled.Value) && ((LteDLAutoDetectMode)o_aAutoDetectMode.Value == LteDLAutoDetectMode.DecodeBCH);
            _QPSKInclude.Enabled = b_AfterDecodeEnable;
            _QAM16Include.Enabled = b_AfterDecodeEnable;
            _QAM64Include.Enabled = b_AfterDecodeEnable;
            if (_HOMEnabled)
            {
                _QAM256Include.Enabled = b_AfterDecodeEnable;
            }
        }
        #endregion
        #region PrivateMethods
        /// <summary>
        /// On a carrier change every bound parameter is re-fetched from the new carrier's
        /// dictionary. The user-index handlers are moved to the new carrier's parameters.
        /// </summary>
        private void SelectedCC_ValueChanged(object sender, EventArgs e)
        {
            // The cast assumes this handler is attached only to the carrier enum parameter.
            IEnumParameter o_aCCBiPar = (IEnumParameter)sender;
            int i_ccIndex = (int)o_aCCBiPar.Value;
            // Handlers must be removed before UpdatePanelContextParams overwrites the fields,
            // since the old carrier's parameter objects are no longer held afterwards. Without
            // this, index changes on the old carrier would keep triggering updates.
            _dlUserIndex.AfterValueChanged -= UserIndex_ValueChanged;
            _dlDecodedUserIndex.AfterValueChanged -= UserIndex_ValueChanged;
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[i_ccIndex]);
            UpdatePanelContextParams();
            _dlUserIndex.AfterValueChanged += UserIndex_ValueChanged;
            _dlDecodedUserIndex.AfterValueChanged += UserIndex_ValueChanged;
        }

        /// <summary>
        /// Repeats the constructor's bindings against the current _dataDictionaryCC. It then calls
        /// UpdatePanel directly, not through the SoftPanel.
        /// </summary>
        private void UpdatePanelContextParams()
        {
            _dlUserIndex = _dataDictionaryCC.SafeGet<IIntParameter>("DownlinkUserIndex");
			_dlDecodedUserIndex = _dataDictionaryCC.SafeGet<IIntParameter>("DownlinkDecodedUserIndex");
			_pdschUserIncludeArrayParam = _dataDictionaryCC.SafeGet<IEnumParameterArray>(NameStringLte.GetArrayKey("_Include", true));
			_decodedPdschIncludeArrayParam = _dataDictionaryCC.SafeGet<IEnumParameterArray>(NameStringLte.GetArrayKey("_Include", true, true));

			IBooleanParameter o_aAutoDetectEnabled = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTERbAutoDetectEnabled");
			IEnumParameter o_aAutoDetectMode = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTERbAutoDetectMode");
			if (o_aAutoDetectEnabled.Value && (LteDLAutoDetectMode)o_aAutoDetectMode.Value == LteDLAutoDetectMode.DecodePDSCH)
			{
				_PDSCHUserSelection.SelectedDataParameter = _dlDecodedUserIndex;
			}
			else
			{
				_PDSCHUserSelection.SelectedDataParameter = _dlUserIndex;
			}

			// These indexes use the new carrier's user-index values, read just above.
			_PDSCHInclude.SelectedEnumParameter = _pdschUserIncludeArrayParam[_dlUserIndex.Value - 1];
            _DecodedPDSCHInclude.SelectedEnumParameter = _decodedPdschIncludeArrayParam[_dlDecodedUserIndex.Value - 1];
			_QPSKInclude.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("QPSKInclude");
			_QAM16Include.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("QAM16Include");
			_QAM64Include.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("QAM64Include");

			// _HOMEnabled is not re-read, so the 256QAM key is rebound only if it was created at
			// construction.
			if (_HOMEnabled)
            {
                _QAM256Include.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("QAM256Include");
            }
            UpdatePanel();
        }

        #endregion
        #endregion
    }
}
