/*
 * Adds four one-press keys to the view panel, each applying a preset display layout: basic, EVM,
 * power or diagnostic. Every key stores its ViewPresets value in ButtonData and shares one click
 * handler. That handler turns the value back into the enum and writes it to the preset-view enum
 * parameter in the data dictionary. Labels come from this panel's resources, keyed by each key's
 * Name.
 */
using System;
using Agilent.SA.UI.VSA.Common;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.Wimax
{
    class ViewDisplayPanel : Agilent.SA.UI.VSA.Common.ViewDisplayPanel
    {
        public ViewDisplayPanel(Agilent.SA.InstInterfaces.IDataDictionary data, object[] args)
            : base(data, args) { }

        protected override void InitializePanel()
        {
            base.InitializePanel();
            System.Resources.ResourceManager resourceMgr = ResourceMgr;
            HelpContext = 27671;

            // One delegate instance is shared by all four keys; OnPresetClick tells them apart by
            // the sender's ButtonData, not by which handler fired.
            EventHandler ev = new EventHandler(OnPresetClick);

            _presetBasic = SoftKeyInfoFactory.CreateInstance(_presetBasic);
            // Name is also the resource key prefix: "_presetBasic" reads "_presetBasic_LabelText1"
            // and "_presetBasic_LabelText2", so renaming a key means renaming its resource
            // entries.
            _presetBasic.Name = "_presetBasic";
            _presetBasic.ButtonStyle = ImmediateActionStyle.MultiLine;        
            // ButtonData carries the preset the click handler will write; it has to be a
            // ViewPresets value whose ToString gives a member name that Enum.Parse accepts.
            _presetBasic.ButtonData = ViewPresets.PresetBasic;
            _presetBasic.LabelText1 = ResString(resourceMgr, _presetBasic.Name + "_LabelText1");
            _presetBasic.LabelText2 = ResString(resourceMgr, _presetBasic.Name + "_LabelText2");
            _presetBasic.Click = ev;
            _presetBasic.HelpContext = 27673;
            this.Add(_presetBasic);

            _presetEVM = SoftKeyInfoFactory.CreateInstance(_presetEVM);
            _presetEVM.Name = "_presetEVM";
            _presetEVM.ButtonStyle = ImmediateActionStyle.MultiLine;
            _presetEVM.ButtonData = ViewPresets.PresetEVM;
            _presetEVM.LabelText1 = ResString(resourceMgr, _presetEVM.Name + "_LabelText1");
            _presetEVM.LabelText2 = ResString(resourceMgr, _presetEVM.Name + "_LabelText2");
            _presetEVM.Click = ev;
            _presetEVM.HelpContext = 27674;
            this.Add(_presetEVM);

            _presetPower = SoftKeyInfoFactory.CreateInstance(_presetPower);
            _presetPower.Name = "_presetPower";
            _presetPower.ButtonStyle = ImmediateActionStyle.MultiLine;
            _presetPower.ButtonData = ViewPresets.PresetPower;
            _presetPower.LabelText1 = ResString(resourceMgr, _presetPower.Name + "_LabelText1");
            _presetPower.LabelText2 = ResString(resourceMgr, _presetPower.Name + "_LabelText2");
            _presetPower.Click = ev;
            _presetPower.HelpContext = 27675;
            this.Add(_presetPower);

            _presetDiag = SoftKeyInfoFactory.CreateInstance(_presetDiag);
            _presetDiag.Name = "_presetDiag";
            _presetDiag.ButtonStyle = ImmediateActionStyle.MultiLine;
            _presetDiag.ButtonData = ViewPresets.PresetDiag;
            _presetDiag.LabelText1 = ResString(resourceMgr, _presetDiag.Name + "_LabelText1");
            _presetDiag.LabelText2 = ResString(resourceMgr, _presetDiag.Name + "_LabelText2");
            _presetDiag.Click = ev;
            _presetDiag.HelpContext = 27676;
            this.Add(_presetDiag);
        }

        private System.Resources.ResourceManager ResourceMgr
        {
            get
            {
                return new System.Resources.ResourceManager
                    (typeof(SoftPanels.ViewDisplayPanel));
            }
        }

        private void OnPresetClick(object sender, EventArgs e)
        {
            // Set the preset view parameter based on the button that was pressed.
            ImmediateActionButton button = sender as ImmediateActionButton;
            // The value round-trips through its name: ViewPresets.PresetEVM stored in ButtonData
            // becomes the string "PresetEVM" and is parsed back to PresetEVM.
            ViewPresets presetType = (ViewPresets)Enum.Parse(typeof(ViewPresets), button.ButtonData.ToString());
            Keysight.SA.Data.IEnumParameter view = _dataDictionary[NameStringDemodWMAN.PresetView]
                as Keysight.SA.Data.IEnumParameter;
            // Assigning Value sets the preset-view parameter in the shared dictionary, which is
            // the only effect the click has here.
            view.Value = presetType;
        }

        private IImmediateActionSoftKeyInfo _presetBasic;
        private IImmediateActionSoftKeyInfo _presetEVM;
        private IImmediateActionSoftKeyInfo _presetPower;
        private IImmediateActionSoftKeyInfo _presetDiag;
    }
}
