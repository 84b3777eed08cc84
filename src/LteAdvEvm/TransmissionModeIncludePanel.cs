/*
 * Builds a panel of nine rotary keys, TM1 to TM9, each choosing an include setting for one
 * transmission mode of the selected component carrier. The constructor resolves the carrier
 * dictionary from the selector and binds each key to that dictionary's TMnInclude enum parameter,
 * using the shared ChanProfileSetupPanel.LteIncludeEnums choices. It then registers
 * SelectedCC_ValueChanged on the selector's AfterValueChanged event through AddEventInfo rather
 * than by overriding ConnectEvents. On a change, the handler looks up the new carrier dictionary
 * and rebinds all nine keys, so the same key objects then show another carrier's values.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Vsa;
using Agilent.SA.Measurements.LteAdvEvm;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Measurements.Lte;
using System.Windows.Forms;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    internal class TransmissionModeIncludePanel : SoftPanelInfo
    {
        /// <summary>
        /// One key per transmission mode. The nine are set up the same way apart from the parameter
        /// name and the label.
        /// </summary>
        private IRotarySoftKeyInfo _TM1Include;
        private IRotarySoftKeyInfo _TM2Include;
        private IRotarySoftKeyInfo _TM3Include;
        private IRotarySoftKeyInfo _TM4Include;
        private IRotarySoftKeyInfo _TM5Include;
        private IRotarySoftKeyInfo _TM6Include;
        private IRotarySoftKeyInfo _TM7Include;
        private IRotarySoftKeyInfo _TM8Include;
        private IRotarySoftKeyInfo _TM9Include;

        /// <summary>
        /// The selector is read both here at construction and in the change handler; its value is
        /// the index into LteAdvParamSet.
        /// </summary>
        private IEnumParameter _SelectedCC;
        /// <summary>
        /// The selected carrier's dictionary; the keys are rebound to it when the panel is shown
        /// and whenever the selection changes.
        /// </summary>
        private IDataDictionary _dataDictionaryCC;

        public TransmissionModeIncludePanel(IDataDictionary data) : base(data)
        {
            // The selector value indexes LteAdvParamSet, and every TM parameter below is taken from
            // that one dictionary.
            _SelectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
            // If the selector's value falls outside LteAdvParamSet's range, the lookup fails
            // before any key is built.
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);

            HelpContext = -1;
            Title = LteResources.TransmissionIncludeTitle;  

            _TM1Include = SoftKeyInfoFactory.CreateInstance(_TM1Include);
            _TM1Include.ButtonStyle = RotaryStyle.Normal;
            // Each key takes its choices from the same LteIncludeEnums list, so all nine offer an
            // identical set of values.
            _TM1Include.AddElement(ChanProfileSetupPanel.LteIncludeEnums);
            // This name must match the one used in SelectedCC_ValueChanged; otherwise the key
            // would switch to a different parameter after the first carrier change.
            _TM1Include.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("TM1Include");
            _TM1Include.HelpContext = 55044;
            _TM1Include.LabelText1 = LteResources.TM1;
            Add(_TM1Include);

            _TM2Include = SoftKeyInfoFactory.CreateInstance(_TM2Include);
            _TM2Include.ButtonStyle = RotaryStyle.Normal;
            _TM2Include.AddElement(ChanProfileSetupPanel.LteIncludeEnums);
            // The pattern repeats for TM2 to TM9: only the parameter name and the label text
            // change.
            _TM2Include.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("TM2Include");
            _TM2Include.HelpContext = 55044;
            _TM2Include.LabelText1 = LteResources.TM2;
            Add(_TM2Include);

            _TM3Include = SoftKeyInfoFactory.CreateInstance(_TM3Include);
            _TM3Include.ButtonStyle = RotaryStyle.Normal;
            _TM3Include.AddElement(ChanProfileSetupPanel.LteIncludeEnums);
            _TM3Include.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("TM3Include");
            // All nine keys share help context 55044.
            _TM3Include.HelpContext = 55044;
            _TM3Include.LabelText1 = LteResources.TM3;
            Add(_TM3Include);

            _TM4Include = SoftKeyInfoFactory.CreateInstance(_TM4Include);
            _TM4Include.ButtonStyle = RotaryStyle.Normal;
            _TM4Include.AddElement(ChanProfileSetupPanel.LteIncludeEnums);
            _TM4Include.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("TM4Include");
            _TM4Include.HelpContext = 55044;
            _TM4Include.LabelText1 = LteResources.TM4;
            Add(_TM4Include);

            _TM5Include = SoftKeyInfoFactory.CreateInstance(_TM5Include);
            _TM5Include.ButtonStyle = RotaryStyle.Normal;
            _TM5Include.AddElement(ChanProfileSetupPanel.LteIncludeEnums);
            _TM5Include.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("TM5Include");
            _TM5Include.HelpContext = 55044;
            _TM5Include.LabelText1 = LteResources.TM5;
            Add(_TM5Include);

            _TM6Include = SoftKeyInfoFactory.CreateInstance(_TM6Include);
            _TM6Include.ButtonStyle = RotaryStyle.Normal;
            _TM6Include.AddElement(ChanProfileSetupPanel.LteIncludeEnums);
            _TM6Include.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("TM6Include");
            _TM6Include.HelpContext = 55044;
            _TM6Include.LabelText1 = LteResources.TM6;
            Add(_TM6Include);

            _TM7Include = SoftKeyInfoFactory.CreateInstance(_TM7Include);
            _TM7Include.ButtonStyle = RotaryStyle.Normal;
            _TM7Include.AddElement(ChanProfileSetupPanel.LteIncludeEnums);
            _TM7Include.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("TM7Include");
            _TM7Include.HelpContext = 55044;
            _TM7Include.LabelText1 = LteResources.TM7;
            Add(_TM7Include);

            _TM8Include = SoftKeyInfoFactory.CreateInstance(_TM8Include);
            _TM8Include.ButtonStyle = RotaryStyle.Normal;
            _TM8Include.AddElement(ChanProfileSetupPanel.LteIncludeEnums);
            _TM8Include.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("TM8Include");
            _TM8Include.HelpContext = 55044;
            _TM8Include.LabelText1 = LteResources.TM8;
            Add(_TM8Include);

            _TM9Include = SoftKeyInfoFactory.CreateInstance(_TM9Include);
            _TM9Include.ButtonStyle = RotaryStyle.Normal;
            _TM9Include.AddElement(ChanProfileSetupPanel.LteIncludeEnums);
            _TM9Include.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("TM9Include");
            _TM9Include.HelpContext = 55044;
            _TM9Include.LabelText1 = LteResources.TM9;
            Add(_TM9Include);
            // Registered only after all nine keys exist, because the handler writes to every
            // _TMnInclude field and would otherwise touch a null one.
            AddEventInfo(_SelectedCC, SelectedCC_ValueChanged, "AfterValueChanged", true);
        }

        private void SelectedCC_ValueChanged(object sender, System.EventArgs e)
        {
            // Reads the index from the _SelectedCC field rather than from sender; this is the
            // object registered above, so both give the same value.
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);
            // The dictionary is replaced first because each of these lines reads from it. The nine
            // assignments mirror the constructor's bindings, TM1 through TM9.
            _TM1Include.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("TM1Include");
            _TM2Include.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("TM2Include");
            _TM3Include.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("TM3Include");
            _TM4Include.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("TM4Include");
            _TM5Include.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("TM5Include");
            _TM6Include.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("TM6Include");
            _TM7Include.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("TM7Include");
            _TM8Include.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("TM8Include");
            // Only the bound parameters change; each key's elements, style, label and help context
            // stay as the constructor set them.
            _TM9Include.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("TM9Include");
        }
    }
}
