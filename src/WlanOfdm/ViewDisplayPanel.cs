/*
 * Extends the shared VSA view/display panel with four preset keys for the WLAN OFDM measurement:
 * Basic, EVM, Power and Diagnostic. InitializePanel creates each key through SoftKeyInfoFactory
 * and gives it a name, which then serves as the prefix of its two label resource keys. For
 * example, "_presetEVM" reads "_presetEVM_LabelText1" and "_presetEVM_LabelText2". All four keys
 * share one click handler, which takes the clicked button's ButtonData and writes it into the
 * PresetView enum parameter.
 */
using System;
using System.Resources;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.UI.VSA.Common;

namespace Agilent.SA.Measurements.WlanOfdm
{
    internal class ViewDisplayPanel : Agilent.SA.UI.VSA.Common.ViewDisplayPanel
    {
        IImmediateActionSoftKeyInfo _presetBasic;
        IImmediateActionSoftKeyInfo _presetEVM;
        IImmediateActionSoftKeyInfo _presetPower;
        IImmediateActionSoftKeyInfo _presetDiag;

        public ViewDisplayPanel(Agilent.SA.InstInterfaces.IDataDictionary data, object[] args) : base(data, args)
        { }

        protected override void InitializePanel()
        {
            base.InitializePanel();
            ResourceManager rm = ResourceMgr;
            HelpContext = 25898;
            // A single handler instance serves all four keys. Only each key's ButtonData tells the
            // clicks apart.
            EventHandler handler = new EventHandler(OnPresetClick);

            _presetBasic = SoftKeyInfoFactory.CreateInstance(_presetBasic);
            // Name must be set before the label lookups below, because they build their resource
            // keys from it.
            _presetBasic.Name = "_presetBasic";
            _presetBasic.ButtonStyle = ImmediateActionStyle.Selection;
            _presetBasic.ButtonData = ViewPresets.Basic;
            _presetBasic.LabelText1 = ResString(rm, _presetBasic.Name + "_LabelText1");
            _presetBasic.LabelText2 = ResString(rm, _presetBasic.Name + "_LabelText2");
            _presetBasic.Click = handler;
            _presetBasic.HelpContext = 27673;
            Add(_presetBasic);

            _presetEVM = SoftKeyInfoFactory.CreateInstance(_presetEVM);
            _presetEVM.Name = "_presetEVM";
            _presetEVM.ButtonStyle = ImmediateActionStyle.Selection;
            _presetEVM.ButtonData = ViewPresets.EVM;
            _presetEVM.LabelText1 = ResString(rm, _presetEVM.Name + "_LabelText1");
            _presetEVM.LabelText2 = ResString(rm, _presetEVM.Name + "_LabelText2");
            _presetEVM.Click = handler;
            _presetEVM.HelpContext = 27674;
            Add(_presetEVM);

            _presetPower = SoftKeyInfoFactory.CreateInstance(_presetPower);
            _presetPower.Name = "_presetPower";
            _presetPower.ButtonStyle = ImmediateActionStyle.Selection;
            _presetPower.ButtonData = ViewPresets.Power;
            _presetPower.LabelText1 = ResString(rm, _presetPower.Name + "_LabelText1");
            _presetPower.LabelText2 = ResString(rm, _presetPower.Name + "_LabelText2");
            _presetPower.Click = handler;
            _presetPower.HelpContext = 27675;
            Add(_presetPower);

            _presetDiag = SoftKeyInfoFactory.CreateInstance(_presetDiag);
            _presetDiag.Name = "_presetDiag";
            _presetDiag.ButtonStyle = ImmediateActionStyle.Selection;
            _presetDiag.ButtonData = ViewPresets.Diagnostic;
            _presetDiag.LabelText1 = ResString(rm, _presetDiag.Name + "_LabelText1");
            _presetDiag.LabelText2 = ResString(rm, _presetDiag.Name + "_LabelText2");
            _presetDiag.Click = handler;
            _presetDiag.HelpContext = 27676;
            Add(_presetDiag);
        }

        /// <summary>
        /// Keyed on this WLAN OFDM ViewDisplayPanel type, so the preset label strings resolve from
        /// its own resource table.
        /// </summary>
        private ResourceManager ResourceMgr
        {
            get { return new System.Resources.ResourceManager(typeof(ViewDisplayPanel)); }
        }

        /// <summary>
        /// Applies the preset stored on the clicked key. For example, clicking the EVM key sets
        /// PresetView to ViewPresets.EVM. The sender must be an ImmediateActionButton whose
        /// ButtonData holds a ViewPresets value.
        /// </summary>
        private void OnPresetClick(object sender, EventArgs e)
        {
            ImmediateActionButton b = sender as ImmediateActionButton;
            ViewPresets vp = (ViewPresets)b.ButtonData;
            IEnumParameter presetView = _dataDictionary[NameStringWlanOfdm.PresetView] as IEnumParameter;
            presetView.Value = vp;
        }
    }
}
