/*
 * Builds the panel that picks the measurement type. Three selection keys, each tagged with a
 * MeasTypeEnum value, are grouped in a OneOfNInfoList whose BindParameter is the Meas Type
 * parameter; the setup panel reads that same parameter when it lays out its keys. The panel and
 * every key share help topic 16023, the same topic as the type key on the setup panel.
 */
using Keysight.SA.Data;
using InstrumentConfiguration;
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.Scpi;
using Agilent.SA.Application.QuickSave;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Application.Controls;
using Agilent.SA.MAC.PowerStep;

namespace Agilent.SA.Measurements.PowerStep
{
    internal class MeasTypePanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_SlotPowerBtn;
        private IOneOfNSelectionSoftKeyInfo m_PRACHPowerBtn;
        private IOneOfNSelectionSoftKeyInfo m_SlotPhaseBtn;
        private IEnumParameter _measType;

        public MeasTypePanelInfo(IDataDictionary data)
            : base(data)
        {
            _measType = data.SafeGet<IEnumParameter>("Meas Type");
            AddKeys();
        }

        private void AddKeys()
        {
            Title = "Meas Type";
            Name = "_measType";
            m_SlotPowerBtn = AddOneOfN("m_SlotPowerBtn", "Slot Power");
            m_PRACHPowerBtn = AddOneOfN("m_PRACHPowerBtn", "PRACH Power");
            // Only Slot Phase passes supplemental text, which switches its style to
            // LabelAboveFunction.
            m_SlotPhaseBtn = AddOneOfN("m_SlotPhaseBtn", "Slot Phase", "(Phase Discon)");
            // ButtonData carries the enum value each key stands for within the bound list.
            m_SlotPowerBtn.ButtonData = MeasTypeEnum.SlotPower;
            m_PRACHPowerBtn.ButtonData = MeasTypeEnum.PRACHPower;
            m_SlotPhaseBtn.ButtonData = MeasTypeEnum.SlotPhase;
            HelpContext = 16023;
            m_SlotPowerBtn.HelpContext = 16023;
            m_PRACHPowerBtn.HelpContext = 16023;
            m_SlotPhaseBtn.HelpContext = 16023;

            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[]
							{
								m_SlotPowerBtn,
								m_PRACHPowerBtn,
								m_SlotPhaseBtn
							});
            list.BindParameter = _measType;
            OneOfNInfoListCollection.Add(list);
        }

        /// <summary>
        /// Builds one selection key. With no supplemental text it uses the default style, and
        /// otherwise it shows the text with the label above the function. Every key made here also
        /// calls the inherited Previous() when clicked.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo AddOneOfN(string name, string label, string supp = null)
        {
            IOneOfNSelectionSoftKeyInfo btn = null;
            btn = SoftKeyInfoFactory.CreateInstance(btn);
            btn.Name = name;
            btn.LabelText1 = label;
            if (supp == null)
            {
                btn.ButtonStyle = ImmediateActionStyle.Default;
            }
            else
			{
				btn.ButtonStyle = ImmediateActionStyle.LabelAboveFunction;
				btn.SupplementalText = supp;
			}
				btn.Click = delegate
			{
				Previous();
			};
            Add(btn);
            return btn;
        }


    }
}
