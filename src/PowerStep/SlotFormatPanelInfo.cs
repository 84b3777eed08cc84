#define MeasureVersion22

#if MeasureVersion22


using Keysight.SA.Data;
using Agilent.SA.Frame1;
using Agilent.SCpiEngine.Frame1.Interface;
using Agilent.SA.DataLibInterface;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurement.CommonUserInterface;
using Agilent.SA.ApplicationDataLib;
using Agilent.SA.Tm.Application;
using Agilent.SA.Tm.RxInterfaces;
using Agilent.SA.Tm.Interface;
using Agilent.SA.MAC.PowerStep;
using Agilent.SA.Measurements.Nr;

namespace Agilent.SA.Measurements.PowerStep
{
    using ApplicationDataLib = Agilent.SA.ApplicationDataLib.ApplicationDataLib;
    
    internal class SlotFormatPanelInfo:SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_AutoBtn;
        private IOneOfNSelectionSoftKeyInfo m_SF0Btn;
        private IOneOfNSelectionSoftKeyInfo m_SF1Btn;
        private IOneOfNSelectionSoftKeyInfo m_SF2Btn;
        private IOneOfNSelectionSoftKeyInfo m_SF3Btn;
        private IOneOfNSelectionSoftKeyInfo m_SF4Btn;
        private IOneOfNSelectionSoftKeyInfo m_SF5Btn;
        private IEnumParameter _slotFormat;

        public SlotFormatPanelInfo(IDataDictionary data)
			: base(data)
		{
            _slotFormat = data.SafeGet<IEnumParameter>("Slot Format");
            AddKeys();
        }

          private void AddKeys()
        {
            this.Title = "Slot Format";
            this.Name = "_slotformat";

            //auto
            m_AutoBtn = AddOneOfN("m_auto", "Auto", SlotFormatEnum.AUTO);

            //sf0
            m_SF0Btn = AddOneOfN("m_sf0", "SF0", SlotFormatEnum.SF_0);

            //sf1
            m_SF1Btn = AddOneOfN("m_sf1", "SF1", SlotFormatEnum.SF_1);

            //sf2
            m_SF2Btn = AddOneOfN("m_sf2", "SF2", SlotFormatEnum.SF_2);

            //sf3
            m_SF3Btn = AddOneOfN("m_sf3", "SF3", SlotFormatEnum.SF_3);

            //sf4
            m_SF4Btn = AddOneOfN("m_sf4", "SF4", SlotFormatEnum.SF_4);

            //sf5
            m_SF5Btn = AddOneOfN("m_sf5", "SF5", SlotFormatEnum.SF_5);

            // set panel help
            this.HelpContext = (int)HelpContextIDs.SlotFormatMenu;
            m_AutoBtn.HelpContext = (int)HelpContextIDs.SlotFormatMenu;
            m_SF0Btn.HelpContext = (int)HelpContextIDs.SlotFormatMenu;
            m_SF1Btn.HelpContext = (int)HelpContextIDs.SlotFormatMenu;
            m_SF2Btn.HelpContext = (int)HelpContextIDs.SlotFormatMenu;
            m_SF3Btn.HelpContext = (int)HelpContextIDs.SlotFormatMenu;
            m_SF4Btn.HelpContext = (int)HelpContextIDs.SlotFormatMenu;
            m_SF5Btn.HelpContext = (int)HelpContextIDs.SlotFormatMenu;

            // one of n bindings
             OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_AutoBtn, m_SF0Btn, m_SF1Btn, m_SF2Btn, m_SF3Btn, m_SF4Btn, m_SF5Btn});
            list.BindParameter = _slotFormat;
            this.OneOfNInfoListCollection.Add(list);
        }

        private IOneOfNSelectionSoftKeyInfo AddOneOfN(string name, string label, SlotFormatEnum data)
        {
            IOneOfNSelectionSoftKeyInfo one = null;
            one = SoftKeyInfoFactory.CreateInstance(one);
            one.Name = name;
            one.LabelText1 = label;
            one.ButtonStyle = ImmediateActionStyle.Normal;
            one.ButtonData = data;
            one.Click = (sender, e) =>
            {
                this.Previous();
            };
            this.Add(one);
            return one;
        }
    }
}
#endif
