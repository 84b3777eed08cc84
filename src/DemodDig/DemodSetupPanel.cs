/*
 * Builds the main digital-demodulation setup panel and keeps its user-defined filter keys
 * labelled. InitializePanel lays out the modulation-format menu, symbol rate, measurement
 * interval, points per symbol and gain-imbalance coupling. After a page break it adds the
 * measurement and reference filter menus, alpha, and branches to burst-sync search and advanced
 * setup. Each filter menu opens a FilterTypePanelInfo and is handed the menu, resources, register
 * parameter name and user-defined key; that key in turn opens a FilterSelectionPanel for the same
 * register parameter. ConnectEvents relabels the user-defined keys configured in InitializePanel
 * whenever a register parameter changes.
 */
namespace Agilent.SA.Measurements.DemodDig
{
    #region Using directives
    using System;
    using System.Resources;

    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Keysight.SA.Data;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measurements.VSA;
    using Agilent.SA.UI.VSA.Common;

    using TallalorVsaDataLib;

    #endregion

    internal class DemodSetupPanel
        : VsaPanelBase
    {
        private IOneOfNMenuSoftKeyInfo      _modFormat;
        private IActiveFunctionSoftKeyInfo  _symRate;
        private IActiveFunctionSoftKeyInfo  _measInt;
        private IActiveFunctionSoftKeyInfo  _ptsPerSym;
        private IRotarySoftKeyInfo          _gainImbCouple;
        private IOneOfNMenuSoftKeyInfo      _measFilter;
        private IOneOfNMenuSoftKeyInfo      _refFilter;
        private IActiveFunctionSoftKeyInfo  _alpha;
        private IBranchSoftKeyInfo          _brstSyncSearch;
        private IBranchSoftKeyInfo          _advanced;
        private IOneOfNSelectionBranchSoftKeyInfo _userDefMeas;
        private IOneOfNSelectionBranchSoftKeyInfo _userDefRef;

        public DemodSetupPanel(IDataDictionary data, object[] args)
            : base(data, args)
        {
        }

        protected override void InitializePanel()
        {
            base.InitializePanel();

            ResourceManager res = ResourceMgr;
            HelpContext = 22220;

            _modFormat.ButtonStyle = OneOfNBranchStyle.TextMenu;
            _modFormat.MenuTitle = ResString(res, "_modFormat_MenuTitle");
            _modFormat.Param = _dataDictionary[NameStringDemod.Type] as IEnumParameter;
            _modFormat.HelpContext = 22221;
            this.AddModulationFormats(_modFormat);
            Add(_modFormat);

            _symRate.ButtonStyle = ActiveFunctionStyle.StatusBlock;
            _symRate.SelectedDataParameter = _dataDictionary[NameStringDemod.SymbolRate] as INumericParameter;
            _symRate.HelpContext = 22222;
            Add(_symRate);

            _measInt.ButtonStyle = ActiveFunctionStyle.StatusBlock;
            _measInt.SelectedDataParameter = _dataDictionary[NameStringDemod.NumSymbols] as INumericParameter;
            _measInt.HelpContext = 22223;
            Add(_measInt);

            _ptsPerSym.ButtonStyle = ActiveFunctionStyle.StatusBlock;
            _ptsPerSym.SelectedDataParameter = _dataDictionary[NameStringDemod.OutputPtsPerSymbol] as INumericParameter;
            _ptsPerSym.HelpContext = 22224;
            Add(_ptsPerSym);

            _gainImbCouple.ButtonStyle = RotaryStyle.TwoPosition;
            _gainImbCouple.AddElement(ResString(res, "_gainImbCouple_LeftLabel"), ResString(res, "_gainImbCouple_RightLabel"));
            _gainImbCouple.SelectedBooleanParameter = _dataDictionary[NameStringDemod.PPSCoupled] as IBooleanParameter;
            _gainImbCouple.HelpContext = 22225;
            Add(_gainImbCouple);

            // Keys added after this break start a new page of the panel.
            AddPageBreak();

            // measurement filter bottom-level menu

            _measFilter.ButtonStyle = default(OneOfNBranchStyle);
            _measFilter.HelpContext = 22226;

            // The branch opens FilterTypePanelInfo, and the argument order (menu, resources,
            // register parameter name, user-defined key) must match the indices that class reads:
            // index 1 is the resource manager, 2 the name and 3 the key.
            _measFilter.BranchContext = new SoftPanelActivationInfo(
                                                typeof(FilterTypePanelInfo), 
                                                new object[] { _measFilter, res, NameStringDemod.MeasFilterReg, _userDefMeas });

            // The names are given as strings alongside the MeasFilterType enum type, so renaming
            // an enum member means updating this list as well.
            this.AddOneOfNMembers(typeof(MeasFilterType),
                    new string[] { "None", "RootRaisedCosine", "Gaussian", "Edge", "Is95BaseEq", "Rectangular", "LowPass" },
                    _measFilter, res);

            // The user-defined entry carries UserDefined1 as its value and branches to
            // FilterSelectionPanel with the register parameter name and this menu's help context,
            // which that panel reads as args[0] and args[1].
            _userDefMeas.ButtonStyle = BranchStyle.TextWithBottomText;
            _userDefMeas.ButtonData = MeasFilterType.UserDefined1;
            _userDefMeas.BranchContext = new SoftPanelActivationInfo(
                                                    typeof(FilterSelectionPanel), new object[] { NameStringDemod.MeasFilterReg, 22226 });
            _userDefMeas.HelpContext = 22226;

            // Added after the standard members, so it follows them in the measurement-filter list.
            _measFilter.Add(_userDefMeas);
            Add(_measFilter);

            // reference filter bottom-level menu

            _refFilter.ButtonStyle = default(OneOfNBranchStyle);
            _refFilter.HelpContext = 22228;
            _refFilter.BranchContext = new SoftPanelActivationInfo(
                                                typeof(FilterTypePanelInfo),
                                                new object[] { _refFilter, res, NameStringDemod.RefFilterReg, _userDefRef } );

            this.AddOneOfNMembers(typeof(RefFilterType),
                    new string[] { "RaisedCosine", "RootRaisedCosine", "Gaussian", "Edge", "Is95Baseband", "Rectangular", "HalfSine" },
                    _refFilter, res);

            _userDefRef.ButtonStyle = BranchStyle.TextWithBottomText;
            _userDefRef.ButtonData = RefFilterType.UserDefined1;
            _userDefRef.BranchContext = new SoftPanelActivationInfo(
                                                    typeof(FilterSelectionPanel), new object[] { NameStringDemod.RefFilterReg, 22228 });
            _userDefRef.HelpContext = 22228;

            // Unlike in the measurement menu, the user-defined entry sits between the two groups
            // of reference-filter types, after HalfSine and before Rectangular1Symbol.
            _refFilter.Add(_userDefRef);

            this.AddOneOfNMembers(typeof(RefFilterType),
                    new string[] { "Rectangular1Symbol", "RaisedCosine3Symbol", "SoqpskTg", "RaisedCosine4Symbol" },
                    _refFilter, res);

            Add(_refFilter);

            _alpha.ButtonStyle = ActiveFunctionStyle.StatusBlock;
            _alpha.SelectedDataParameter = _dataDictionary[NameStringDemod.FilterAlpha] as INumericParameter;
            _alpha.HelpContext = 22230;
            Add(_alpha);

            _brstSyncSearch.ButtonStyle = BranchStyle.TextNoBackground;
            // The burst-sync search panel receives this panel's own constructor arguments
            // unchanged.
            _brstSyncSearch.BranchContext = new SoftPanelActivationInfo(typeof(BurstSyncSearchPanel),
                                                ConstructorArgs);
            Add(_brstSyncSearch);

            _advanced.ButtonStyle = BranchStyle.TextNoBackground;
            // Advanced setup is opened with no constructor arguments.
            _advanced.BranchContext = new SoftPanelActivationInfo(typeof(AdvancedDemodSetupPanel));
            Add(_advanced);
        }

        protected ResourceManager ResourceMgr
        {
            get
            {
                return new ResourceManager(typeof(MeasSetupPanel));
            }
        }

        /// <summary>
        /// Fills the modulation-format menu with one submenu per family; each AddOneOfNSubmenu call
        /// takes a key prefix such as "_qam" with the resources and returns the submenu that the
        /// following AddOneOfNMembers call fills with Format enum names.
        /// </summary>
        private void AddModulationFormats(IOneOfNMenuSoftKeyInfo data)
        {
            ResourceManager res = this.ResourceMgr;
            string[] list;
            
            IOneOfNMenuSoftKeyInfo subBtn = this.AddOneOfNSubmenu(data, "_qam", res);
            list = new string[]{"QAM16", "QAM32", "QAM64", "QAM128", "QAM256", "QAM512", "QAM1024"};
            this.AddOneOfNMembers(typeof(Format), list , subBtn, res );

            subBtn = this.AddOneOfNSubmenu(data, "_psk", res);
            list = new string[] { "BPSK", "QPSK", "OffsetQPSK", "Pi4DQPSK", "DQPSK", "", "PSK8", "Pi8D8PSK", "D8PSK" };
            this.AddOneOfNMembers(typeof(Format), list, subBtn, res );

            subBtn = this.AddOneOfNSubmenu(data, "_msk", res);
            list = new string[] { "MSK", "MSK2" };
            this.AddOneOfNMembers(typeof(Format), list, subBtn, res );

            subBtn = this.AddOneOfNSubmenu(data, "_fsk", res);
            list = new string[] { "FSK2", "FSK4", "FSK8", "FSK16" };
            this.AddOneOfNMembers(typeof(Format), list, subBtn, res );

            subBtn = this.AddOneOfNSubmenu(data, "_dvb", res);
            list = new string[] { "DVBQAM16", "DVBQAM32", "DVBQAM64", "DVBQAM128", "DVBQAM256" };
            this.AddOneOfNMembers(typeof(Format), list, subBtn, res );

            subBtn = this.AddOneOfNSubmenu(data, "_vsb", res);
            list = new string[] { "VSB8", "VSB16" };
            this.AddOneOfNMembers(typeof(Format), list, subBtn, res );

            subBtn = this.AddOneOfNSubmenu(data, "_apsk", res);
            list = new string[] { "APSK16", "APSK32", "APSK16DVB", "APSK32DVB" };
            this.AddOneOfNMembers(typeof(Format), list, subBtn, res );

            subBtn = this.AddOneOfNSubmenu(data, "_other", res);
            list = new string[] { "PSKEDGE", "CPMFM", "SOQPSK" };
            this.AddOneOfNMembers(typeof(Format), list, subBtn, res );
         }
                    

        //---------- Event Connections and Handlers ----------//
        #region Event Connections and Handlers

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // Subscribe first, then call the handler once directly so that the user-defined key
            // shows the current register before any change arrives; the Param binding follows.
            IEnumParameter param = _dataDictionary[NameStringDemod.MeasFilterReg] as IEnumParameter;
            param.AfterValueChanged += new EventHandler(this.OnFilterRegChanged);
            this.OnFilterRegChanged(param, null);
            // The menu selection is bound to the filter-type parameter, while the register
            // parameter above only drives the user-defined key's text.
            _measFilter.Param = _dataDictionary[NameStringDemod.MeasFilterType] as IEnumParameter;

            param = _dataDictionary[NameStringDemod.RefFilterReg] as IEnumParameter;
            param.AfterValueChanged += new EventHandler(this.OnFilterRegChanged);
            this.OnFilterRegChanged(param, null);
            // Same pattern for the reference register, whose handler call updates _userDefRef
            // instead.
            _refFilter.Param = _dataDictionary[NameStringDemod.RefFilterType] as IEnumParameter;
        }

        /// <summary>
        /// Unsubscribing with a fresh delegate works because C# delegates compare equal when their
        /// target and method match; the null checks skip entries missing from the dictionary.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            IEnumParameter param = _dataDictionary[NameStringDemod.MeasFilterReg] as IEnumParameter;
            if (param != null)
                param.AfterValueChanged -= new EventHandler(this.OnFilterRegChanged);

            param = _dataDictionary[NameStringDemod.RefFilterReg] as IEnumParameter;
            if (param != null)
                param.AfterValueChanged -= new EventHandler(this.OnFilterRegChanged);
        }

        /// <summary>
        /// Shared by both register parameters: the parameter's key picks which user-defined key to
        /// relabel, and any key other than the measurement register goes to the reference key.
        /// </summary>
        private void OnFilterRegChanged(object sender, EventArgs e)
        {
            IEnumParameter param = sender as IEnumParameter;

            IOneOfNSelectionBranchSoftKeyInfo btn;
            if (param.Key == NameStringDemod.MeasFilterReg)
                btn = _userDefMeas;
            else
                btn = _userDefRef;

            // The register value picks the label resource; for example, a value of 3 gives
            // "_regD3_LabelText1".
            string resKey = string.Format("_regD{0}_LabelText1", (int)param.Value);
            btn.SupplementalText = ResString(ResourceMgr, resKey);
        }
        #endregion
    }
}
