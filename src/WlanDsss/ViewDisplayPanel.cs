using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Dsp;
using Agilent.SA.Dsp.FftTransform;
using System.Resources;
using Agilent.SA.UI.VSA.Common;
// for access to define strings
using Agilent.Sa.Vsa;
using Agilent.Sa.Vsa.Wlan;

namespace Agilent.SA.Measurements.WlanDsss
{
    /// <summary>
    /// View/display soft panel for the DSSS measurement.
    /// </summary>
    internal class ViewDisplayPanel :
         Agilent.SA.UI.VSA.Common.ViewDisplayPanel
    {
        IImmediateActionSoftKeyInfo _presetBasic, _presetEVM, _presetPower, _presetDiag;


        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="data">the passed in data interface</param>
        /// <param name="args">additional arguments</param>
        public ViewDisplayPanel(IDataDictionary data, object[] args)
            : base(data, args)
        {
        }

        /// <summary>
        /// init the panel
        /// </summary>
        protected override void InitializePanel()
        {
            base.InitializePanel();

            // ResManager doesn't work unless we pass ViewDisplayPanel
            System.Resources.ResourceManager ResManager = ResourceMgr; // temp for load speed test

            HelpContext = 44001;
            // A single handler serves all four preset keys, and ButtonData tells it which key was
            // pressed.
            EventHandler presetHandler = new EventHandler(OnPresetClick);

            // Basic Preset
            _presetBasic = SoftKeyInfoFactory.CreateInstance(_presetBasic);
            // The name is also the resource key prefix for the two label lines.
            _presetBasic.Name = "_presetBasic";
            _presetBasic.ButtonStyle = ImmediateActionStyle.ImmediateActionWithOffOnLED;
            // ButtonData needs to be either string or integer to use state file
            _presetBasic.ButtonData = ViewPresets.Basic;
            // For example, the name "_presetBasic" looks up "_presetBasic_LabelText1".
            _presetBasic.LabelText1 = ResString(ResManager, _presetBasic.Name + "_LabelText1");
            _presetBasic.LabelText2 = ResString(ResManager, _presetBasic.Name + "_LabelText2");
            _presetBasic.Click = presetHandler;
            _presetBasic.HelpContext = 44003;
            Add(_presetBasic);

            // modulation quality preset
            _presetEVM = SoftKeyInfoFactory.CreateInstance(_presetEVM);
            _presetEVM.Name = "_presetEVM";
            _presetEVM.ButtonStyle = ImmediateActionStyle.ImmediateActionWithOffOnLED;
            // ButtonData needs to be either string or integer to use state file
            _presetEVM.ButtonData = ViewPresets.EVM;
            _presetEVM.LabelText1 = ResString(ResManager, _presetEVM.Name + "_LabelText1");
            _presetEVM.LabelText2 = ResString(ResManager, _presetEVM.Name + "_LabelText2");
            _presetEVM.Click = presetHandler;
            _presetEVM.HelpContext = 44004;
            Add(_presetEVM);

            // power test preset
            _presetPower = SoftKeyInfoFactory.CreateInstance(_presetPower);
            _presetPower.Name = "_presetPower";
            _presetPower.ButtonStyle = ImmediateActionStyle.ImmediateActionWithOffOnLED;
            // ButtonData needs to be either string or integer to use state file
            _presetPower.ButtonData = ViewPresets.Power;
            _presetPower.LabelText1 = ResString(ResManager, _presetPower.Name + "_LabelText1");
            _presetPower.LabelText2 = ResString(ResManager, _presetPower.Name + "_LabelText2");
            _presetPower.Click = presetHandler;
            _presetPower.HelpContext = 44005;
            Add(_presetPower);

            // error signals preset
            _presetDiag = SoftKeyInfoFactory.CreateInstance(_presetDiag);
            _presetDiag.Name = "_presetDiag";
            _presetDiag.ButtonStyle = ImmediateActionStyle.ImmediateActionWithOffOnLED;
            // ButtonData needs to be either string or integer to use state file
            _presetDiag.ButtonData = ViewPresets.Diag;
            _presetDiag.LabelText1 = ResString(ResManager, _presetDiag.Name + "_LabelText1");
            _presetDiag.LabelText2 = ResString(ResManager, _presetDiag.Name + "_LabelText2");
            _presetDiag.Click = presetHandler;
            _presetDiag.HelpContext = 44006;
            Add(_presetDiag);

        }

        /// <summary>
        /// 
        /// </summary>
        System.Resources.ResourceManager ResourceMgr
        {
            // The resources come from ViewDisplayPanel, where this panel's labels are stored.
            get { return new System.Resources.ResourceManager(typeof(ViewDisplayPanel)); }
        }

        /// <summary>
        /// Active when one of the preset buttons is selected
        /// </summary>
        /// <param name="sender">the preset soft key</param>
        /// <param name="e">unused</param>
        void OnPresetClick(object sender, EventArgs e)
        {
            // The sender has to be an ImmediateActionButton whose ButtonData holds a ViewPresets
            // value; otherwise the cast fails.
            ImmediateActionButton preset = sender as ImmediateActionButton;
            ViewPresets which = (ViewPresets)preset.ButtonData;
            IEnumParameter presetValue =
                _dataDictionary[NameStringWlanDsss.PresetView] as IEnumParameter;
            // Writing the parameter fires the container's handlers, and those rebuild the layout.
            presetValue.Value = which;
        }


    }
}
