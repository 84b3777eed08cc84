using System;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.UI.VSA.Common;
using Keysight.SA.Data;
// for access to define strings
using Agilent.Sa.Vsa;
using Agilent.Sa.Vsa.Wlan;

namespace Agilent.SA.Measurements.WlanDsss
{
    /// <summary>
    /// Measurement setup soft panel for the DSSS measurement.
    /// </summary>
    internal class MeasSetupPanel : Agilent.SA.UI.VSA.Common.MeasSetupPanel
    {
        IBranchSoftKeyInfo _demod;
        IImmediateActionSoftKeyInfo _presetStd;
        IBranchSoftKeyInfo _measTime;
        IBranchSoftKeyInfo _advanced;


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">the passed in data interface</param>
        /// <param name="args">additional arguments</param>
        public MeasSetupPanel(IDataDictionary data, object[] args) : base(data, args)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        protected override void InitializePanel()
        {
            // base class adds auto freq and ref level offset
            InitializePanel(false);

            // The resource manager is fetched but not used in this method.
            System.Resources.ResourceManager ResManager = ResourceMgr; // measure how long this takes

            // Help id for the setup menu as a whole; each soft key below sets its own id.
            HelpContext = 25933;

            // number averages, averaging on/off, averaging type
            AddAverageButtons();

            // demod branch
            _demod.ButtonStyle = BranchStyle.Standard;
            // The demod key opens the demodulation submenu instead of setting a value.
            _demod.BranchContext =
                new SoftPanelActivationInfo(typeof(DemodSetupPanel));
            _demod.HelpContext = 44008;
            Add(_demod);

            _presetStd.ButtonStyle = ImmediateActionStyle.ImmediateActionWithOffOnLED;
            // This key acts right away and does not open a submenu.
            _presetStd.Click = OnPresetToStd;
            _presetStd.HelpContext = 44027;
            Add(_presetStd);

            // Meas Time branch
            _measTime.ButtonStyle = BranchStyle.Standard;
            _measTime.BranchContext =
                new SoftPanelActivationInfo(typeof(MeasTimePanel));
            _measTime.HelpContext = 44028;
            Add(_measTime);

            AddOverlapButtons();
            AddPhNoiseOptButton();
                
            // Advanced branch
            _advanced.ButtonStyle = BranchStyle.Standard;
            _advanced.BranchContext =
                new SoftPanelActivationInfo(typeof(AdvancedSetupPanel));
            // Fixes the Advanced key at position 4, whatever order the keys before it were added
            // in.
            _advanced.Position = 4;
            _advanced.HelpContext = 44034;
            Add(_advanced);

            // The base preset button is added last, and its help id is set just below.
            AddPresetButton();

            PresetHelpContext = 44045;
        }

        /// <summary>
        /// 
        /// </summary>
        protected System.Resources.ResourceManager  ResourceMgr
        {
            // Each read builds a new ResourceManager, so callers keep it in a local instead of
            // reading the property again.
            get { return new System.Resources.ResourceManager(typeof(MeasSetupPanel)); }
        }


        /// <summary>
        /// OnPreset
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        void OnPresetToStd(object sender, EventArgs e)
        {
            // force layout to reset
            IEnumParameter presetStd =
                _dataDictionary[NameStringWlanDsss.PresetToStandard] as IEnumParameter;

            // Setting the standard back to None is what makes the measurement reset its layout.
            presetStd.Value = DsssStandards.None;
        }
    }
}
