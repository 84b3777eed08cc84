/*
 * Builds the soft-key panel of five preset-view buttons for the iDEN demodulation measurement and
 * keeps each button's enabled state in step with the selected tests. InitializePanel creates the
 * buttons. Each button carries an IdenDemodPresetViewEnum value and shares one click handler,
 * which passes that value to the PresetView action parameter in the shared data dictionary.
 * ConnectEvents subscribes to value changes of the EVM, PVT and BER test parameters, and
 * DisconnectEvents removes those subscriptions. OnTestsChanged reads the button fields, so it
 * depends on InitializePanel having filled them.
 */
using System;
using System.Resources;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.Measurements.Model.VSA;
using Agilent.SA.Measurements.IdenDemod;
using Agilent.SA.UI.VSA.Common;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.IdenDemod
{
    /// <summary>
    /// The panel embedded within the DisplayDockableControl for this specific measurement.
    /// </summary>
    internal class ViewDisplayPanel : Agilent.SA.UI.VSA.Common.ViewDisplayPanel
    {
        /// <summary>
        /// These button fields stay null until InitializePanel assigns them, and OnTestsChanged
        /// sets their Enabled flags.
        /// </summary>
        private IImmediateActionSoftKeyInfo _stdView;
        private IImmediateActionSoftKeyInfo _pvtView;
        private IImmediateActionSoftKeyInfo _evmQuadView;
        private IImmediateActionSoftKeyInfo _evmSymView;
        private IImmediateActionSoftKeyInfo _widenPvtView;

        /// <summary>
        /// Constructor - create a panel.
        /// </summary>
        public ViewDisplayPanel(IDataDictionary data, object[] args)
            : base(data, args)
        {  
        }

        /// <summary>
        /// Hook up events - events that effect this panel.
        /// </summary>
        protected override void ConnectEvents()
        {
            // The base class hooks up its own events before this panel adds its test-parameter
            // subscriptions.
            base.ConnectEvents();

            if (_dataDictionary != null)
            {
                string[] parameterNames =
                {
                    NameStringDemodIden.TestEvm,
                    NameStringDemodIden.TestPvt,
                    NameStringDemodIden.TestBer
                };

                foreach (string parameterName in parameterNames)
                {                        
                        // After any of the three test parameters changes, OnTestsChanged runs and
                        // re-evaluates every button.
                        _dataDictionary.SafeGet<IParameter>(parameterName).AfterValueChanged += OnTestsChanged;
                }
                // This direct call with null arguments makes the buttons match the current test
                // settings at once, without waiting for a change; the handler never reads sender
                // or e.
                OnTestsChanged(null, null);
            }
        }

        /// <summary>
        /// Unhook events from this panel.
        /// </summary>
        protected override void DisconnectEvents()
        {
            // Mirrors ConnectEvents: the base class is unhooked first, then the three
            // test-parameter handlers are removed.
            base.DisconnectEvents();

            if (_dataDictionary != null)
            {
                string[] parameterNames =
                {
                    NameStringDemodIden.TestEvm,
                    NameStringDemodIden.TestPvt,
                    NameStringDemodIden.TestBer
                };

                foreach (string parameterName in parameterNames)
                {
                    // The indexer check skips any parameter that is no longer in the dictionary,
                    // so SafeGet is only reached for entries that exist.
                    if (_dataDictionary[parameterName] != null)
                    {
                        _dataDictionary.SafeGet<IParameter>(parameterName).AfterValueChanged -= OnTestsChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Create all the controls of this panel.
        /// </summary>
        protected override void InitializePanel()
        {
            base.InitializePanel();
            ResourceManager resourceMgr = ResourceMgr;
       
            this.HelpContext = 24713;

            // Every button is built the same way: create it, name it, make it a non-toggle action,
            // store the preset it selects in ButtonData, attach the shared click handler, load two
            // label lines from resources, set the help context, then Add it to the panel.
            _stdView = SoftKeyInfoFactory.CreateInstance(_stdView);
            _stdView.Name = "_stdView";
            _stdView.ButtonStyle = ImmediateActionStyle.NonToggleAction;
            // OnPresetViewClick casts ButtonData back to IdenDemodPresetViewEnum, so this value
            // must be of that enum type.
            _stdView.ButtonData = IdenDemodPresetViewEnum.StdView;
            _stdView.Click = OnPresetViewClick;
            _stdView.LabelText1 = ResString(resourceMgr, "_stdView_LabelText1");
            _stdView.LabelText2 = ResString(resourceMgr, "_stdView_LabelText2");
            _stdView.HelpContext = 24716;
            Add(_stdView);

            _pvtView = SoftKeyInfoFactory.CreateInstance(_pvtView);
            _pvtView.Name = "_pvtView";
            _pvtView.ButtonStyle = ImmediateActionStyle.NonToggleAction;
            _pvtView.ButtonData = IdenDemodPresetViewEnum.PvtView;
            _pvtView.Click = OnPresetViewClick;
            _pvtView.LabelText1 = ResString(resourceMgr, "_pvtView_LabelText1");
            _pvtView.LabelText2 = ResString(resourceMgr, "_pvtView_LabelText2");
            _pvtView.HelpContext = 24828;
            Add(_pvtView);

            _evmQuadView = SoftKeyInfoFactory.CreateInstance(_evmQuadView);
            _evmQuadView.Name = "_evmQuadView";
            _evmQuadView.ButtonStyle = ImmediateActionStyle.NonToggleAction;
            _evmQuadView.ButtonData = IdenDemodPresetViewEnum.EvmQuadView;
            _evmQuadView.Click = OnPresetViewClick;
            _evmQuadView.LabelText1 = ResString(resourceMgr, "_evmQuadView_LabelText1");
            _evmQuadView.LabelText2 = ResString(resourceMgr, "_evmQuadView_LabelText2");
            _evmQuadView.HelpContext = 24829;
            Add(_evmQuadView);

            _evmSymView = SoftKeyInfoFactory.CreateInstance(_evmSymView);
            _evmSymView.Name = "_evmSymView";
            _evmSymView.ButtonStyle = ImmediateActionStyle.NonToggleAction;
            _evmSymView.ButtonData = IdenDemodPresetViewEnum.EvmSymView;
            _evmSymView.Click = OnPresetViewClick;
            _evmSymView.LabelText1 = ResString(resourceMgr, "_evmSymView_LabelText1");
            _evmSymView.LabelText2 = ResString(resourceMgr, "_evmSymView_LabelText2");
            _evmSymView.HelpContext = 24830;
            Add(_evmSymView);

            _widenPvtView = SoftKeyInfoFactory.CreateInstance(_evmSymView);
            _widenPvtView.Name = "_widenPvtView";
            _widenPvtView.ButtonStyle = ImmediateActionStyle.NonToggleAction;
            _widenPvtView.ButtonData = IdenDemodPresetViewEnum.widenPvtView;
            _widenPvtView.Click = OnPresetViewClick;
            _widenPvtView.LabelText1 = ResString(resourceMgr, "_widenPvtView_LabelText1");
            _widenPvtView.LabelText2 = ResString(resourceMgr, "_widenPvtView_LabelText2");
            _widenPvtView.HelpContext = 24831;
            Add(_widenPvtView);
         }

        /// <summary>
        /// Each read of this property builds a new ResourceManager for this type. InitializePanel
        /// reads it once into a local and reuses it for all ten labels.
        /// </summary>
        private ResourceManager ResourceMgr { get { return new ResourceManager(typeof(ViewDisplayPanel)); } }

        /// <summary>
        /// Handle preset view button clicks.
        /// </summary>
        private void OnPresetViewClick(object sender, EventArgs e)
        {
            // The sender is taken to be the clicked button, whose ButtonData was set in
            // InitializePanel.
            ImmediateActionButton button = sender as ImmediateActionButton;
            VsaImmediateActionEnum<IdenDemodPresetViewEnum> parameter = _dataDictionary[NameStringDemodIden.PresetView] as VsaImmediateActionEnum<IdenDemodPresetViewEnum>;
            // Triggers the PresetView action with the preset stored on the clicked button.
            parameter.DoCallback((IdenDemodPresetViewEnum)button.ButtonData);
        }

        /// <summary>
        /// Handle tests list box changes and enable/disable buttons.
        /// </summary>
        private void OnTestsChanged(object sender, EventArgs e)
        {
            bool isEvm = _dataDictionary.SafeGet<IBooleanParameter>(NameStringDemodIden.TestEvm).Value;
            bool isPvt = _dataDictionary.SafeGet<IBooleanParameter>(NameStringDemodIden.TestPvt).Value;
            bool isBer = _dataDictionary.SafeGet<IBooleanParameter>(NameStringDemodIden.TestBer).Value; 
            IdenSlotFormat slot =(IdenSlotFormat) _dataDictionary.SafeGet<IEnumParameter>(NameStringSharedIden.SlotFormat).Value;
            // The wide flag is true only for the WFM and WFM_DIV2 slot formats. It gates only the
            // widen-PVT button.
            bool iswide = ((slot == IdenSlotFormat.WFM) || (slot == IdenSlotFormat.WFM_DIV2)) ? true : false;

            // Example: with only PVT selected and slot format WFM, the standard, PVT and widen-PVT
            // buttons are enabled and both EVM buttons are disabled. With no test selected, every
            // button is disabled.
            _stdView.Enabled = isEvm || isPvt || isBer;
            _pvtView.Enabled = isPvt;
            _widenPvtView.Enabled = isPvt && iswide;
            _evmQuadView.Enabled = isEvm;
            _evmSymView.Enabled = isEvm;
        }
    }
}
