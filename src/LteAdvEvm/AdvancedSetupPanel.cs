/*
 * Builds the advanced demodulation softkey menu for one LTE-Advanced component carrier and keeps
 * its key bindings and readbacks in step with that carrier's parameters. InitializePanel picks the
 * carrier's dictionary by indexing LteAdvEvmNameStrings.LteAdvParamSet with the selected-carrier
 * value, binds keys to parameters in that dictionary, and lays the keys out over pages. Link type
 * and duplex mode come from the shared dictionary instead. ConnectEvents relies on _SelectedCC and
 * _dataDictionaryCC, which InitializePanel sets, and then subscribes handlers that rewrite
 * readback text. A carrier change moves those handlers to the new dictionary, rebinds the keys and
 * retitles the page.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.Display;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.Lte;
using Agilent.SA.UI.VSA.Common;
using Agilent.SA.Application.ResourceCatalog;
using System;
using System.Collections;
using System.Resources;
using Agilent.SA.Mathematics;
using Agilent.SA.Types;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    /// <summary>
    /// Advanced setup management panel
    /// </summary>
    internal class AdvancedSetupPanel : Agilent.SA.UI.VSA.Common.VsaPanelBase
    {
        #region Softkey declarations
        /// <summary>
        /// Only _phaseNoiseOpt is assigned in this class, through SoftKeyInfoFactory in
        /// AddPhNoiseOptButton; the other keys are configured in InitializePanel as they stand.
        /// </summary>
        private IAutoOneOfNSoftKeyInfo _CpLengthMode;
        private IRotarySoftKeyInfo _extFreqLockRange;
        private IBranchSoftKeyInfo _eqTraining;//Equalize training sequence
        private IRotarySoftKeyInfo _homEnabledKey;
        private IBranchSoftKeyInfo _symTimeAdj;
        private IBranchSoftKeyInfo _evmWindowLength;
        private IBranchSoftKeyInfo _resultFormat;
        private IActiveFunctionSoftKeyInfo _timeScaleFactor;
        private IRotarySoftKeyInfo _multiCarrierFilter;
        private IOneOfNBranchSoftKeyInfo _phaseNoiseOpt;
        private IOneOfNMenuSoftKeyInfo _evmMinimization;
        private IBranchSoftKeyInfo _evmMinimizationItems;
        private IRotarySoftKeyInfo _excludeEvmTransTime;
        private IRotarySoftKeyInfo _oppositeDirecActive;
        private IActiveFunctionSoftKeyInfo _antElementSpacing;
        private IActiveFunctionSoftKeyInfo _antElementNumber;
        private IBranchSoftKeyInfo _limits;
        private IImmediateActionSoftKeyInfo _storeEqChFreqResp;
        private IOneOfNMenuSoftKeyInfo _pdschIqRefModeKey;
        #endregion

        /// <summary>
        /// Selected component carrier; its Value is cast to int to index LteAdvParamSet, and its
        /// string form starts every page title.
        /// </summary>
        private IEnumParameter _SelectedCC = null;
        /// <summary>
        /// Parameter dictionary of the carrier currently selected; SelectedCC_ValueChanged replaces
        /// it, and every per-carrier accessor below reads through it.
        /// </summary>
        private IDataDictionary _dataDictionaryCC = null;

        #region parameters accesser
        /// <summary>
        /// The per-carrier accessors look the parameter up on each call rather than caching it, so
        /// after a carrier switch they return the new carrier's parameter; the as cast gives null
        /// when the entry has another type, which ConnectEvents checks for.
        /// </summary>
        public IEnumParameter EqTraining
        {
            get
            {
                IEnumParameter param = _dataDictionaryCC["DemodLTEEqTraining"] as IEnumParameter;
                return param;
            }
        }
        public IEnumParameter SymbolTimingAdjustMode
        {
            get
            {
                IEnumParameter param = _dataDictionaryCC["DemodLTESymTimeAdjMode"] as IEnumParameter;
                return param;
            }
        }
        public INumericParameter SymbolTimingAdjust
        {
            get
            {
                INumericParameter param = _dataDictionaryCC["DemodLTESymTimeAdjust"] as INumericParameter;
                return param;
            }
        }
        public INumericParameter EvmWindowLength
        {
            get
            {
                INumericParameter param = _dataDictionaryCC["DemodLTEEvmWindowLengthSamp"] as INumericParameter;
                return param;
            }
        }
        public IEnumParameter EvmWindowLengthMode
        {
            get
            {
                IEnumParameter param = _dataDictionaryCC["DemodLTEEvmWindowLengthMode"] as IEnumParameter;
                return param;
            }
        }
        /// <summary>
        /// Read from the shared dictionary, so the link type is the same for every carrier and a
        /// carrier switch leaves its subscription in place.
        /// </summary>
        public IEnumParameter DemodLTELinkType
        {
            get
            {
                IEnumParameter param = _dataDictionary["DemodLTELinkType"] as IEnumParameter;
                return param;
            }
        }
        /// <summary>
        /// Also shared across carriers; InitializePanel compares it with Tdd to decide whether the
        /// opposite-direction key is shown.
        /// </summary>
        public IEnumParameter DuplexMode
        {
            get
            {
                IEnumParameter param = _dataDictionary["DemodLTEDuplexMode"] as IEnumParameter;
                return param;
            }
        }
        /// <summary>
        /// Uses SafeGet and an as cast, so a carrier without a PhNoiseOpt integer parameter yields
        /// null.
        /// </summary>
        public IIntParameter PhaseNoiseOpt
        {
            get
            {
                IIntParameter p = _dataDictionaryCC.SafeGet("PhNoiseOpt") as IIntParameter;
                return p;
            }
        }
        #endregion

        #region Ctor
        /// <summary>
        /// Only passes the dictionary on; keys are bound later in InitializePanel.
        /// </summary>
        public AdvancedSetupPanel(IDataDictionary data) : base(data) { }
        #endregion

        /// <summary>
        /// Initialize the contents of the panel
        /// </summary>
        /// 
        protected override void InitializePanel()
        {
            base.InitializePanel();

            // The carrier dictionary must be resolved here because every accessor and key binding
            // below reads _dataDictionaryCC.
            _SelectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);

            // The TDD flag feeds the licence check, which decides whether the HOM key and the
            // final PDSCH IQ reference page are added.
            LteDuplexMode mode = (LteDuplexMode)(_dataDictionary.SafeGet<IEnumParameter>("DemodLTEDuplexMode")).Value;
            bool tddMode = mode == LteDuplexMode.Tdd;
            bool isLteAdvLicensed = LteAdvEvmParamsChecker.IsLteAdvLicensed(tddMode);

            ResourceManager res = ResourceMgr;
            //Ext Freq Lock Range
            _extFreqLockRange.ButtonStyle = RotaryStyle.TwoState;
            // A two-state rotary key takes its On and Off labels from AddElement and toggles the
            // bound Boolean parameter.
            _extFreqLockRange.AddElement(LteResources.On, LteResources.Off);
            _extFreqLockRange.SelectedBooleanParameter = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEExtendFreqLockRange");
            _extFreqLockRange.HelpContext = 929233;//Extend Freq Lock Range

            //EqTraining
            _eqTraining.ButtonStyle = BranchStyle.UserText;
            // Branch keys open a sub-panel of the given type; their supplemental text is written
            // by the value-changed handlers, not here.
            _eqTraining.BranchContext = new SoftPanelActivationInfo(typeof(EqTrainingPanel));

            _eqTraining.HelpContext = 929236;

            _symTimeAdj.ButtonStyle = BranchStyle.UserText;
            _symTimeAdj.BranchContext = new SoftPanelActivationInfo(typeof(SymTimeAdjPanel));

            _symTimeAdj.HelpContext = 929348;

            _evmWindowLength.ButtonStyle = BranchStyle.UserText;
            _evmWindowLength.BranchContext = new SoftPanelActivationInfo(typeof(EvmWindowLengthPanel));

            _evmWindowLength.HelpContext = 930804;

            _resultFormat.ButtonStyle = BranchStyle.Generic;
            _resultFormat.BranchContext = new SoftPanelActivationInfo(typeof(ResultFormatPanel));

            _resultFormat.HelpContext = 929327;

            // Numeric active-function key editing the carrier's time scale factor directly.
            _timeScaleFactor.ButtonStyle = ActiveFunctionStyle.Numeric;
            _timeScaleFactor.SelectedDataParameter = _dataDictionaryCC.SafeGet<IDoubleParameter>("DemodLTETimeScaleFactor");
            _timeScaleFactor.HelpContext = 929245;//Time Scale Factor

            //Use Multicarrier Filter
            _multiCarrierFilter.ButtonStyle = RotaryStyle.TwoState;
            _multiCarrierFilter.AddElement(LteResources.On, LteResources.Off);
            _multiCarrierFilter.SelectedBooleanParameter = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEUseMulticarrierFilter");
            _multiCarrierFilter.HelpContext = 929328;

            // The CP length key is bound to the local auto flag, while its readback comes from the
            // separate mode parameter.
            _CpLengthMode.SelectedBooleanParameter = _dataDictionaryCC.SafeGet<IBooleanParameter>("CpLengthModeAutoLocal");
            _CpLengthMode.BranchContext = new SoftPanelActivationInfo(typeof(CyclicPrefixLengthPanel));
            IEnumParameter param = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTECpLengthMode");
            // The resource key is "CPLengthMode" followed by the mode value's string form; the
            // readback is set here and in UpdatePanelContextParams only, not on mode changes.
            _CpLengthMode.Readback1 = ResString(res, "CPLengthMode" + param.Value.ToString());

            _evmMinimization.ButtonStyle = OneOfNBranchStyle.Compact;
            _evmMinimization.Param = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEEVMMinimization");
            // The label, value and help arrays are parallel: entry i of each describes the same
            // choice, so all three must stay the same length and order.
            AddOneOfNMembers(
                typeof(LteEvmMinimization),
                new string[] { LteResources.Off, LteResources.ThreeGPP, LteResources.Tracking },
                new object[] { LteEvmMinimization.Off, LteEvmMinimization.ThreeGpp, LteEvmMinimization.Tracking },
                new int[] { 940852, 940852, 940852 },
                _evmMinimization);
            _evmMinimization.MenuTitle = LteResources.EvmMinimizationTitle;
            _evmMinimization.HelpContext = 940852;//Evm Minimization

            _evmMinimizationItems.ButtonStyle = BranchStyle.Submenu;
            _evmMinimizationItems.BranchContext = new SoftPanelActivationInfo(typeof(EvmMinimizationItemPanel));

            _excludeEvmTransTime.ButtonStyle = RotaryStyle.TwoState;
            _excludeEvmTransTime.AddElement(LteResources.On, LteResources.Off);
            _excludeEvmTransTime.SelectedBooleanParameter = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEEvmTransTimeExclude");
            // Allowed by the user but disabled at first; DemodLTELinkType_ValueChanged enables it
            // only for uplink.
            _excludeEvmTransTime.UserEnabled = true;
            _excludeEvmTransTime.Enabled = false;
            _excludeEvmTransTime.HelpContext = 940868;

            _oppositeDirecActive.ButtonStyle = RotaryStyle.TwoState;
            _oppositeDirecActive.AddElement(LteResources.On, LteResources.Off);
            _oppositeDirecActive.SelectedBooleanParameter = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEOppDirectionPresent");
            _oppositeDirecActive.HelpContext = 940869;


            _antElementSpacing.ButtonStyle = ActiveFunctionStyle.Numeric;
            // Bound through the indexer with an as cast, so a missing or non-numeric entry leaves
            // the key with a null parameter.
            _antElementSpacing.SelectedDataParameter = _dataDictionaryCC["DemodLTEAntennaElementSpacing"] as INumericParameter;
            _antElementSpacing.UserEnabled = true;
            _antElementSpacing.Enabled = true;
            _antElementSpacing.HelpContext = 940870;


            _antElementNumber.ButtonStyle = ActiveFunctionStyle.Numeric;
            _antElementNumber.SelectedDataParameter = _dataDictionaryCC["DemodLTENumElementsPerAntennaGroup"] as INumericParameter;
            _antElementNumber.UserEnabled = true;
            _antElementNumber.Enabled = true;
            _antElementNumber.HelpContext = 940960;

            _limits.ButtonStyle = BranchStyle.Generic;
            _limits.BranchContext = new SoftPanelActivationInfo(typeof(LimitsPanel));
            _limits.UserEnabled = true;
            _limits.HelpContext = 940961;


            _storeEqChFreqResp.ButtonStyle = ImmediateActionStyle.Action;
            // The action is fetched from the shared dictionary at click time, and its callback
            // runs with no arguments; if no action is found, the click does nothing.
            _storeEqChFreqResp.Click += (sender, args) =>
                {
                    ImmediateAction act = _dataDictionary.SafeGet<ImmediateAction>("StoreEqChanFreqResp") as ImmediateAction;
                    if (act != null)
                    {
                        act.CallbackDelegate.DynamicInvoke();
                    }
                };
            // Clicking while disabled posts an advisory message instead of running the action.
            _storeEqChFreqResp.DisabledClick = (sender, e) => { this.DisabledMessage(); };
            _storeEqChFreqResp.HelpContext = 940973;
            // Enabled and visible state is computed once here from the current traces and platform
            // data.
            this.ControlStoreEqChanFreqRespButtonState();

            _homEnabledKey.ButtonStyle = RotaryStyle.TwoState;
            _homEnabledKey.AddElement(LteResources.On, LteResources.Off);
            _homEnabledKey.SelectedBooleanParameter = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEHOMEnabled");
            _homEnabledKey.HelpContext = 55066;

            this._pdschIqRefModeKey.ButtonStyle = OneOfNBranchStyle.Standard;
            this._pdschIqRefModeKey.Param = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEPdschIqRefGenMode");
            // The help context array of -1 values keeps the arrays parallel without giving each
            // choice its own help entry.
            this.AddOneOfNMembers(
                typeof(PdschIQReferenceGenerationMode),
                new string[] { SoftpanelResources.Demod, SoftpanelResources.Decode, SoftpanelResources.AllZeros },
                new object[] 
                { 
                    PdschIQReferenceGenerationMode.Demod, 
                    PdschIQReferenceGenerationMode.Decode, 
                    PdschIQReferenceGenerationMode.AllZeros
                },
                new int[] { -1, -1, -1 },
                this._pdschIqRefModeKey);
            this._pdschIqRefModeKey.MenuTitle = SoftpanelResources.PdschIqRef;
            this._pdschIqRefModeKey.LabelText1 = SoftpanelResources.PdschIqRef;
            this._pdschIqRefModeKey.HelpContext = 55067;
            this._pdschIqRefModeKey.UserEnabled = true;
            // Starts disabled; the link-type handler enables it for downlink.
            this._pdschIqRefModeKey.Enabled = false;

            this.HelpContext = 929232;

            // For example, a selected carrier whose value prints as X gets the title "X " followed
            // by the Advanced text.
            Title = _SelectedCC.Value.ToString() + " " + LteResources.Advanced;

            // The order of Add calls sets each key's position; blank keys stand in for keys left
            // out, so later keys keep the same slots in every configuration.
            this.Add(_CpLengthMode);
            this.Add(_extFreqLockRange);
            this.Add(_eqTraining);
            // The HOM key is shown only when LTE-Advanced is licensed for the current duplex mode.
            if (isLteAdvLicensed)
                this.Add(_homEnabledKey);
            else
                this.AddBlankKey();
            this.Add(_symTimeAdj);
            this.Add(_evmWindowLength);
            AddPageBreak();
            this.Add(_resultFormat);
            this.Add(_timeScaleFactor);
            this.Add(_multiCarrierFilter);
            // AddPhNoiseOptButton adds its own key, placing it between the multicarrier filter and
            // EVM minimization keys.
            this.AddPhNoiseOptButton(res);
            this.Add(_evmMinimization);
            this.Add(_evmMinimizationItems);
            AddPageBreak();
            this.Add(_excludeEvmTransTime);
            // Same duplex parameter used for tddMode above, read through the DuplexMode accessor.
            if ((LteDuplexMode)DuplexMode.Value == LteDuplexMode.Tdd)
                this.Add(_oppositeDirecActive);
            else
                this.AddBlankKey();
            this.Add(_antElementSpacing);
            this.Add(_antElementNumber);
            this.Add(_limits);
            this.Add(_storeEqChFreqResp);
            // The PDSCH IQ reference key gets a page of its own, added only when licensed.
            if (isLteAdvLicensed)
            {
                AddPageBreak();
                this.Add(_pdschIqRefModeKey);
            }
        }

        #region Initialized during  InitializePanel()

        /// <summary>
        /// Each read builds a new ResourceManager over the LteResources assembly; ResString uses it
        /// to resolve the CP length readback.
        /// </summary>
        protected ResourceManager ResourceMgr
        {
            get
            {
                return new ResourceManager(
                    "Agilent.SA.MeasCore.VxaMeas.LteMeasurement.LteResources",
                   typeof(LteResources).Assembly);
            }
        }
        #endregion


        /// <summary>
        /// Connects the value-changed events of all adjustable parameters
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Each accessor may return null for a carrier that lacks the parameter, so every
            // subscription is guarded.
            if (EqTraining != null)
            {
                EqTraining.AfterValueChanged += new EventHandler(EqTraining_ValueChanged);
            }
            if (SymbolTimingAdjustMode != null)
            {
                SymbolTimingAdjustMode.AfterValueChanged += new EventHandler(SymbolTimingAdjustMode_ValueChanged);
            }
            if (SymbolTimingAdjust != null)
            {
                // The numeric offset shares the mode handler because the FFT readback includes
                // this value.
                SymbolTimingAdjust.AfterValueChanged += new EventHandler(SymbolTimingAdjustMode_ValueChanged);
            }
            if (EvmWindowLengthMode != null)
            {
                EvmWindowLengthMode.AfterValueChanged += new EventHandler(EvmWindowLengthMode_ValueChanged);
            }
            if (EvmWindowLength != null)
            {
                // The window length shares the mode handler because the custom readback shows the
                // length.
                EvmWindowLength.AfterValueChanged += new EventHandler(EvmWindowLengthMode_ValueChanged);
            }
            if (DemodLTELinkType != null)
            {
                DemodLTELinkType.AfterValueChanged += new EventHandler(DemodLTELinkType_ValueChanged);
            }
            IIntParameter p = PhaseNoiseOpt;
            if (p != null)
            {
                // Removing before adding keeps a repeated ConnectEvents from stacking a second
                // subscription.
                p.AfterValueChanged -= this.UpdatePhaseReadback;
                p.AfterValueChanged += this.UpdatePhaseReadback;
            }

            // Not null-checked: _SelectedCC is expected to be set by InitializePanel.
            this._SelectedCC.AfterValueChanged += new EventHandler(SelectedCC_ValueChanged);

            // Handlers are run once directly, with null event args, so the readbacks and enabled
            // states match current values as soon as the panel connects.
            EqTraining_ValueChanged(EqTraining, null);
            SymbolTimingAdjustMode_ValueChanged(SymbolTimingAdjustMode, null);
            EvmWindowLengthMode_ValueChanged(EvmWindowLengthMode, null);
            DemodLTELinkType_ValueChanged(DemodLTELinkType, null);
            UpdatePhaseReadback(PhaseNoiseOpt, null);
        }

        /// <summary>
        /// Disconnects the value-changed events of all adjustable parameters
        /// </summary>
        protected override void DisconnectEvents()
        {
            // Removing a freshly created EventHandler works because delegates compare equal when
            // their target and method match.
            base.DisconnectEvents();
            if (SymbolTimingAdjustMode != null)
            {
                SymbolTimingAdjustMode.AfterValueChanged -= new EventHandler(SymbolTimingAdjustMode_ValueChanged);
            }
            if (SymbolTimingAdjust != null)
            {
                SymbolTimingAdjust.AfterValueChanged -= new EventHandler(SymbolTimingAdjustMode_ValueChanged);
            }
            if (EvmWindowLengthMode != null)
            {
                EvmWindowLengthMode.AfterValueChanged -= new EventHandler(EvmWindowLengthMode_ValueChanged);
            }
            if (EvmWindowLength != null)
            {
                EvmWindowLength.AfterValueChanged -= new EventHandler(EvmWindowLengthMode_ValueChanged);
            }
            if (EqTraining != null)
            {
                EqTraining.AfterValueChanged -= new EventHandler(EqTraining_ValueChanged);
            }
            if (DemodLTELinkType != null)
            {
                DemodLTELinkType.AfterValueChanged -= new EventHandler(DemodLTELinkType_ValueChanged);
            }
            // This looks up PhNoiseOpt in the current carrier dictionary, where a carrier change
            // has moved the handler.
            IIntParameter p = _dataDictionaryCC.SafeGet("PhNoiseOpt") as IIntParameter;
            if (p != null)
            {
                p.AfterValueChanged -= this.UpdatePhaseReadback;
            }
            this._SelectedCC.AfterValueChanged -= new EventHandler(SelectedCC_ValueChanged);

        }

        #region Event processing

        /// <summary>
        /// The readback follows the integer value: 2 shows wide offset, 3 shows fast tuning, and
        /// any other value, including a missing entry's default, falls to close-in.
        /// </summary>
        private void UpdatePhaseReadback(object sender, EventArgs args)
        {
            string readback;
            // Reads through the accessor, not the sender, so it always reflects the current
            // carrier.
            switch (((IIntParameter)PhaseNoiseOpt).Value)
            {
                case 2:
                    readback = SoftpanelResources.PhNoiseOpt_WideOffset;
                    break;
                case 3:
                    readback = SoftpanelResources.PhNoiseOpt_FastTuning;
                    break;
                default:
                    readback = SoftpanelResources.PhNoiseOpt_CloseIn;
                    break;
            }
            this._phaseNoiseOpt.Readback1 = readback;
        }

        /// <summary>
        /// Off and RS get their own labels; any other training value is shown as RS plus data.
        /// </summary>
        private void EqTraining_ValueChanged(object sender, EventArgs e)
        {
            ResourceManager res = this.ResourceMgr;
            if ((LteEqTraining)EqTraining.Value == LteEqTraining.Off)
            {
                 _eqTraining.SupplementalText = "[" + LteResources.Off + "]";
            }
            else if ((LteEqTraining)EqTraining.Value == LteEqTraining.Rs)
            {
                _eqTraining.SupplementalText = "[" + LteResources.RS + "]";
            }
            else
            {
                _eqTraining.SupplementalText = "[" + LteResources.RSPlusData + "]";
            }
        }

        /// <summary>
        /// The four named modes show a fixed label; any other mode shows the FFT label with
        /// SymbolTimingAdjust, so a value of 50 gives "[" + Fft + ", 50 %]".
        /// </summary>
        private void SymbolTimingAdjustMode_ValueChanged(object sender, EventArgs e)
        {
            ResourceManager res = this.ResourceMgr;
            if ((LteSymbolTimeAdj)SymbolTimingAdjustMode.Value == LteSymbolTimeAdj.MaxEvm)
            {
                _symTimeAdj.SupplementalText = "[" + LteResources.MaxEvmWin + "]";
            }
            else if ((LteSymbolTimeAdj)SymbolTimingAdjustMode.Value == LteSymbolTimeAdj.MinEvm)
            {
                _symTimeAdj.SupplementalText = "[" + LteResources.MinEvmWin + "]";
            }
            else if ((LteSymbolTimeAdj)SymbolTimingAdjustMode.Value == LteSymbolTimeAdj.Manual1)
            {
                _symTimeAdj.SupplementalText = "[" + LteResources.EvmWinStart + "]";
            }
            else if ((LteSymbolTimeAdj)SymbolTimingAdjustMode.Value == LteSymbolTimeAdj.Manual2)
            {
                _symTimeAdj.SupplementalText = "[" + LteResources.EvmWindowEnd + "]";
            }
            else if ((LteSymbolTimeAdj)SymbolTimingAdjustMode.Value == LteSymbolTimeAdj.Manual3)
            {
                _symTimeAdj.SupplementalText = "[" + LteResources.EvmWindowCenter + "]";
            }
            else
            {
                _symTimeAdj.SupplementalText = "[" + LteResources.Fft + ", " + SymbolTimingAdjust.Value.ToString() + " %]";
            }
        }

        /// <summary>
        /// ThreeGpp shows the 3GPP label; any other mode shows the custom label and the window
        /// length in samples, for example 100 gives ", 100]" after the label.
        /// </summary>
        private void EvmWindowLengthMode_ValueChanged(object sender, EventArgs e)
        {
            ResourceManager res = this.ResourceMgr;
            if ((LteEvmWindowLength)EvmWindowLengthMode.Value == LteEvmWindowLength.ThreeGpp)
            {
                _evmWindowLength.SupplementalText = "[" + LteResources.ThreeGPP + "]";
            }
            else
            {
                _evmWindowLength.SupplementalText = "[" + LteResources.Custome + ", " + EvmWindowLength.Value.ToString() + "]";
            }
        }

        /// <summary>
        /// Uplink enables transition-time exclusion and limits and disables the antenna and PDSCH
        /// keys; any other link type is treated as downlink and reverses all five.
        /// </summary>
        private void DemodLTELinkType_ValueChanged(object sender, EventArgs e)
        {
            if((LteLinkType)DemodLTELinkType.Value == LteLinkType.Uplink)
            {
                this._excludeEvmTransTime.Enabled = true;
                this._antElementSpacing.Enabled = false;
                this._antElementNumber.Enabled = false;
                this._limits.Enabled = true;
                this._pdschIqRefModeKey.Enabled = false;
            }
            else //DL
            {
                this._excludeEvmTransTime.Enabled = false;
                this._antElementSpacing.Enabled = true;
                this._antElementNumber.Enabled = true;
                this._limits.Enabled = false;
                this._pdschIqRefModeKey.Enabled = true;
            }
        }

        private void AddPhNoiseOptButton(ResourceManager res)
        {
            // The factory is given the current field and its result replaces that field, so the
            // key exists before it is configured.
            _phaseNoiseOpt = SoftKeyInfoFactory.CreateInstance(_phaseNoiseOpt);
            _phaseNoiseOpt.ButtonStyle = OneOfNBranchStyle.Standard;
            _phaseNoiseOpt.HelpContext = 940849;
            _phaseNoiseOpt.LabelText1 = SoftpanelResources.PhNoiseOptTitle;
            _phaseNoiseOpt.Name = "m_PhNoiseOptButton";
            // These values are passed as arguments to the PhNoiseOptPanelInfoLteAdv panel when it
            // opens.
            _phaseNoiseOpt.BranchContext = new SoftPanelActivationInfo(
                typeof(PhNoiseOptPanelInfoLteAdv),
                new object[] { 940849, 0, 940850, 940851, 55022 });
            _phaseNoiseOpt.UserEnabled = true;
            // Enabled and Visible both follow the PhaseNoiseOptAvail flag in the platform
            // database, so the key is either fully shown and usable or hidden.
            var hash = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            var pnoise = hash.SafeGet<bool>("PhaseNoiseOptAvail");
            _phaseNoiseOpt.Enabled = pnoise;
            _phaseNoiseOpt.Visible = pnoise;
            this.Add(_phaseNoiseOpt);
        }

        private void SelectedCC_ValueChanged(object sender, EventArgs e)
        {
            int v = (int)((IEnumParameter)sender).Value;

            // Detaching first is needed because the accessors follow _dataDictionaryCC; once it is
            // swapped, the old carrier's parameters can no longer be reached to unsubscribe.
            this.SetCarrierHandlers(false);
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);

            // The per-carrier event handlers are moved to the new carrier's parameters, then the
            // key bindings and readbacks are refreshed.
            this.SetCarrierHandlers(true);
            // Rebinding must come after the dictionary swap so every key points at the new
            // carrier's parameters.
            this.UpdatePanelContextParams();
            // Only the current page is retitled here; other pages get their title when NextPage
            // moves to them.
            this.UpdatePageTitle(CurrentPage);
        }

        #endregion

        #region overrides
        public override void NextPage()
        {
            // The next page's title is set from the selected carrier before the base class
            // switches pages.
            SoftPanelInfo.PageInfo currPage = this.PageInfoList(CurrentPage);
            UpdatePageTitle(currPage.NextPage);
            base.NextPage();
        }

        /// <summary>
        /// Update page title corresponding to ccNumber
        /// </summary>
        /// <param name="pageNumber">page number</param>
        private void UpdatePageTitle(int pageNumber)
        {
            // Writes the carrier-specific title into the page info, then ApplyProperties pushes
            // the change to the display.
            SoftPanelInfo.PageInfo pageInfo = this.PageInfoList(pageNumber);
            pageInfo.Title = _SelectedCC.Value.ToString() + " " + LteResources.Advanced;
            ApplyProperties();
        }

        #endregion

        /// <summary>
        /// Rebinds every per-carrier key and refreshes their readbacks; link-type enablement is
        /// left alone because that parameter is shared.
        /// </summary>
        private void UpdatePanelContextParams()
        {
            ResourceManager res = this.ResourceMgr;

            _extFreqLockRange.SelectedBooleanParameter = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEExtendFreqLockRange");

            _timeScaleFactor.SelectedDataParameter = _dataDictionaryCC.SafeGet<IDoubleParameter>("DemodLTETimeScaleFactor");

            _multiCarrierFilter.SelectedBooleanParameter = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEUseMulticarrierFilter");

            _CpLengthMode.SelectedBooleanParameter = _dataDictionaryCC.SafeGet<IBooleanParameter>("CpLengthModeAutoLocal");
            IEnumParameter param = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTECpLengthMode");
            _CpLengthMode.Readback1 = ResString(res, "CPLengthMode" + param.Value.ToString());

            _evmMinimization.Param = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEEVMMinimization");
            // The branch keys hold no parameter binding, so their readbacks are refreshed by
            // calling the handlers directly.
            EqTraining_ValueChanged(EqTraining, null);
            SymbolTimingAdjustMode_ValueChanged(SymbolTimingAdjustMode, null);
            EvmWindowLengthMode_ValueChanged(EvmWindowLengthMode, null);
            UpdatePhaseReadback(PhaseNoiseOpt, null);

            this._excludeEvmTransTime.SelectedBooleanParameter = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEEvmTransTimeExclude");
            this._oppositeDirecActive.SelectedBooleanParameter = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEOppDirectionPresent");

            this._antElementSpacing.SelectedDataParameter = _dataDictionaryCC["DemodLTEAntennaElementSpacing"] as INumericParameter;
            this._antElementNumber.SelectedDataParameter = _dataDictionaryCC["DemodLTENumElementsPerAntennaGroup"] as INumericParameter;

            this._homEnabledKey.SelectedBooleanParameter = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEHOMEnabled");

            this._pdschIqRefModeKey.Param = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEPdschIqRefGenMode");
        }

        /// <summary>
        /// Starts disabled and is enabled only when a trace has the display name built for "Demod
        /// Eq Chan Freq Resp1" and the selected carrier.
        /// </summary>
        private void ControlStoreEqChanFreqRespButtonState()
        {
            this._storeEqChFreqResp.Enabled = false;
            if (this.Measurement != null && Traces != null)
            {
                for (int index = 0; index < Traces.Length; index++)
                {
                    if (Traces[index].Name == DisplayNames.GetRightName("Demod Eq Chan Freq Resp1", (int)_SelectedCC.Value))
                    {
                        this._storeEqChFreqResp.Enabled = true;
                        break;
                    }
                }
            }

            // Visibility follows the MEQ hardware capability; with no platform database it is left
            // as it was.
            Hashtable hash = _dataDictionary["PlatformDatabase"] as Hashtable;
            if (hash != null)
            {
                this._storeEqChFreqResp.Visible = PlatformUtils.IsMEQHardwareCapabilityAvailable(hash);
            }
        }

        /// <summary>
        /// Always removes each handler first and adds it back only when attach is true, so calling
        /// with true twice leaves one subscription and false fully detaches.
        /// </summary>
        private void SetCarrierHandlers(bool attach)
        {
            // The accessors are read once so that removal and addition act on the same parameter
            // objects from the current dictionary.
            IEnumParameter eq = EqTraining, symMode = SymbolTimingAdjustMode, winMode = EvmWindowLengthMode;
            INumericParameter sym = SymbolTimingAdjust, win = EvmWindowLength;
            IIntParameter p = PhaseNoiseOpt;
            if (eq != null) { eq.AfterValueChanged -= new EventHandler(EqTraining_ValueChanged); if (attach) eq.AfterValueChanged += new EventHandler(EqTraining_ValueChanged); }
            if (symMode != null) { symMode.AfterValueChanged -= new EventHandler(SymbolTimingAdjustMode_ValueChanged); if (attach) symMode.AfterValueChanged += new EventHandler(SymbolTimingAdjustMode_ValueChanged); }
            if (sym != null) { sym.AfterValueChanged -= new EventHandler(SymbolTimingAdjustMode_ValueChanged); if (attach) sym.AfterValueChanged += new EventHandler(SymbolTimingAdjustMode_ValueChanged); }
            if (winMode != null) { winMode.AfterValueChanged -= new EventHandler(EvmWindowLengthMode_ValueChanged); if (attach) winMode.AfterValueChanged += new EventHandler(EvmWindowLengthMode_ValueChanged); }
            if (win != null) { win.AfterValueChanged -= new EventHandler(EvmWindowLengthMode_ValueChanged); if (attach) win.AfterValueChanged += new EventHandler(EvmWindowLengthMode_ValueChanged); }
            if (p != null) { p.AfterValueChanged -= this.UpdatePhaseReadback; if (attach) p.AfterValueChanged += this.UpdatePhaseReadback; }
        }

        /// <summary>
        /// Shown when the disabled store key is clicked, because no equalizer channel frequency
        /// response trace is available.
        /// </summary>
        private void DisabledMessage()
        {            
            MessageService.PostAdvisoryMsg(SoftpanelResources.LteMsgNoEqChanFreqRespTrace);
        }
    }
}
