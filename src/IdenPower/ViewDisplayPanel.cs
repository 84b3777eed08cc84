/*
 * Offers four preset-view keys for IdenPower and enables each one only when the tests its view
 * needs are on. Each key carries its view as an IdenPowerPresetViewEnum in ButtonData. All four
 * share one click handler, which forwards that value to the PresetView action in the data
 * dictionary. ConnectEvents subscribes OnTestsChanged to the OBW and ACP test flags and runs it
 * once. Because that handler sets the keys assigned in InitializePanel, InitializePanel has to run
 * before ConnectEvents.
 */
namespace Agilent.SA.Measurements.IdenPower
{
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.Graph.DrawEngine;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measurements.VSA;
    using Agilent.SA.Types;
    using Agilent.SA.UI.VSA.Common;
    using System;
    using System.Resources;


    /// <summary>
    /// Preset View panel. It's based on view selection panel.
    /// </summary>
    class ViewDisplayPanel : Agilent.SA.UI.VSA.Common.ViewDisplayPanel
    {
        /// <summary>
        /// These keys are assigned in InitializePanel, and their Enabled state is driven by
        /// OnTestsChanged.
        /// </summary>
        private IImmediateActionSoftKeyInfo _stdView;
        private IImmediateActionSoftKeyInfo _acpView;
        private IImmediateActionSoftKeyInfo _obwAcpView;
        private IImmediateActionSoftKeyInfo _acpBrstView;


        /// <summary>
        /// Constructor of preset view panel
        /// </summary>
        /// <param name="data"></param>
        /// <param name="args"></param>
        public ViewDisplayPanel(IDataDictionary data, object[] args)
            : base(data, args)
        {
        }

        /// <summary>
        /// Connect events
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            
            if (_dataDictionary != null)
            {
                string[] pname = {NameStringPowerIden.TestObw, 
                                          NameStringPowerIden.TestAcp};

                foreach (string p in pname)
                {
                    // The SafeGet result is used without a check, so both test flags must be in
                    // the dictionary when the panel connects.
                    _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>(p).AfterValueChanged += OnTestsChanged;
                }
                // Called with null arguments to set the initial enabled state from the current
                // flags; the handler ignores both arguments.
                OnTestsChanged(null, null);
            }
        }

        /// <summary>
        /// Disconnect events
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            if (_dataDictionary != null)
            {
                string[] pname = {NameStringPowerIden.TestObw, 
                                          NameStringPowerIden.TestAcp};

                foreach (string p in pname)
                {
                    // Flags that are missing from the dictionary are skipped during
                    // unsubscription.
                    if (_dataDictionary[p] != null)
                    {
                        _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>(p).AfterValueChanged -= OnTestsChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Initializes this soft panel's properties and adds its soft keys
        /// </summary>
        protected override void InitializePanel()
        {
            base.InitializePanel();

            ResourceManager rMgr = this.ResourceMgr;

            // Set up the panel properties.
            this.HelpContext = 24213;   // "IdenPower_ViewDisplay.htm";  

            // Each key comes from SoftKeyInfoFactory and gets a Name matching its field, a view
            // value in ButtonData and the shared OnPresetViewClick handler; a new view key has to
            // follow the same pattern to be routed.
            _stdView = SoftKeyInfoFactory.CreateInstance<IImmediateActionSoftKeyInfo>(_stdView);
            _stdView.Name = "_stdView";
            _stdView.ButtonStyle = ImmediateActionStyle.Wide;
            _stdView.ButtonData = IdenPowerPresetViewEnum.StdView;
            _stdView.Click = OnPresetViewClick;
            _stdView.LabelText1 = ResString(rMgr, "_stdView_LabelText1"); // Standard View
            _stdView.LabelText2 = ResString(rMgr, "_stdView_LabelText2"); // "OccBW,ACP,Mask Pt"
            _stdView.HelpContext = 24216;    //IdenPwr_ViewDisplay.htm#StandardView
            this.Add(_stdView);

            _acpView = SoftKeyInfoFactory.CreateInstance<IImmediateActionSoftKeyInfo>(_acpView);
            _acpView.Name = "_acpView";
            _acpView.ButtonStyle = ImmediateActionStyle.Wide;
            _acpView.ButtonData = IdenPowerPresetViewEnum.AcpView;
            _acpView.Click = OnPresetViewClick;
            _acpView.LabelText1 = ResString(rMgr, "_acpView_LabelText1"); // ACP View
            _acpView.LabelText2 = ResString(rMgr, "_acpView_LabelText2"); // ACP
            _acpView.HelpContext = 24270;    // IdenPwr_ViewDisplay.htm#ACPView
            this.Add(_acpView);

            _obwAcpView = SoftKeyInfoFactory.CreateInstance<IImmediateActionSoftKeyInfo>(_obwAcpView);
            _obwAcpView.Name = "_obwAcpView";
            _obwAcpView.ButtonStyle = ImmediateActionStyle.Wide;
            _obwAcpView.ButtonData = IdenPowerPresetViewEnum.ObwAcpView;
            _obwAcpView.Click = OnPresetViewClick;
            _obwAcpView.LabelText1 = ResString(rMgr, "_obwAcpView_LabelText1"); // OccBW & ACP View
            _obwAcpView.LabelText2 = ResString(rMgr, "_obwAcpView_LabelText2"); // OBW&ACP
            _obwAcpView.HelpContext = 24271;    // IdenPwr_ViewDisplay.htm#obwAcpView
            this.Add(_obwAcpView);

            _acpBrstView = SoftKeyInfoFactory.CreateInstance<IImmediateActionSoftKeyInfo>(_acpBrstView);
            _acpBrstView.Name = "_acpBrstView";
            _acpBrstView.ButtonStyle = ImmediateActionStyle.Wide;
            _acpBrstView.ButtonData = IdenPowerPresetViewEnum.AcpBrstView;
            _acpBrstView.Click = OnPresetViewClick;
            _acpBrstView.LabelText1 = ResString(rMgr, "_acpBrstView_LabelText1"); // ACP Burst View
            _acpBrstView.LabelText2 = ResString(rMgr, "_acpBrstView_LabelText2"); // ACP Brst
            _acpBrstView.HelpContext = 24272;    // IdenPwr_ViewDisplay.htm#
            this.Add(_acpBrstView);
        }

        /// <summary>
        /// Get the resource manager for this panel's resources
        /// </summary>
        private ResourceManager ResourceMgr
        {
            get
            {
                // Resource strings come from ViewDisplayPanel's own resource set, while the other
                // IdenPower panels use MeasSetupPanel's.
                return new ResourceManager(typeof(ViewDisplayPanel));
            }
        }

        // Preset screens using better names than "StdView".
        private void OnPresetViewClick(object sender, EventArgs e)
        {
            // The handler depends on being raised by a button whose ButtonData holds an
            // IdenPowerPresetViewEnum, and that value picks the view.
            ImmediateActionButton button = sender as ImmediateActionButton;
            VsaImmediateActionEnum<IdenPowerPresetViewEnum> descViewChanged;
            descViewChanged = _dataDictionary[NameStringPowerIden.PresetView] as VsaImmediateActionEnum<IdenPowerPresetViewEnum>;
            // For example, pressing the ACP View key passes IdenPowerPresetViewEnum.AcpView to the
            // PresetView callback.
            descViewChanged.DoCallback((IdenPowerPresetViewEnum)button.ButtonData);
        }

        private void OnTestsChanged(object sender, EventArgs e)
        {
            bool testObw = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStringPowerIden.TestObw).Value;
            bool testAcp = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStringPowerIden.TestAcp).Value;

            // The non-short-circuit | and & still give the ordinary logical result. With OBW on
            // and ACP off, only Standard View is enabled; with both on, all four keys are enabled;
            // with both off, none are.
            _stdView.Enabled = testObw | testAcp;
            _acpView.Enabled = testAcp;
            _obwAcpView.Enabled = testObw & testAcp;
            _acpBrstView.Enabled = testAcp;
        }
    }
}
