/*
 * Provides the Result Type submenu, which chooses between RMS, Max and Min result calculation.
 * Initialize creates the three keys; each carries a CalcType as button data and returns to the
 * previous panel once pressed. The constructor then groups them into one one-of-N list bound to
 * the MeasResultCalcType enum parameter, so the selection follows that parameter's CalcType value.
 */
using System;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements.VsaResources;


namespace Agilent.SA.Measurements.ListPowerStep
{
    internal class MeasResultCalcTypePanelInfo : SoftPanelInfo
	{
        private IOneOfNSelectionSoftKeyInfo m_Rms;
        private IOneOfNSelectionSoftKeyInfo m_Min;
        private IOneOfNSelectionSoftKeyInfo m_Max;

        public MeasResultCalcTypePanelInfo(IDataDictionary data)
            : base(data)
        {
            // This must run before the list below is built, because the list is filled from the
            // key fields that Initialize assigns.
            this.Initialize();
            OneOfNInfoList oneOfNSelectionPanelInfo =
                new OneOfNInfoList(new IOneOfNSelectionInfo[] {m_Rms, m_Max, m_Min});

            oneOfNSelectionPanelInfo.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("MeasResultCalcType");
            base.OneOfNInfoListCollection.Add(oneOfNSelectionPanelInfo);
        
            this.Name = "Result Type";
            this.Title = "Result Type";
        }

        private void Initialize()
        {
            this.m_Rms = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(this.m_Rms);
            this.m_Rms.ButtonStyle = ImmediateActionStyle.Default;
            this.m_Rms.LabelText1 = "RMS";
            this.m_Rms.KeyState = SoftKeyStates.Normal;
            this.m_Rms.Name = "m_Rms";
            this.m_Rms.ButtonData = CalcType.Rms;
            // ReturnToPrevious makes a choice leave this submenu and go back to the panel that
            // opened it.
            this.m_Rms.BranchContext = ReturnToPrevious;


            this.m_Max = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(this.m_Max);
            this.m_Max.ButtonStyle = ImmediateActionStyle.Default;
            this.m_Max.LabelText1 = "Max";
            this.m_Max.KeyState = SoftKeyStates.Normal;
            this.m_Max.Name = "m_Max";
            this.m_Max.ButtonData = CalcType.Max;
            this.m_Max.BranchContext = ReturnToPrevious;

            this.m_Min = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(this.m_Min);
            this.m_Min.ButtonStyle = ImmediateActionStyle.Default;
            this.m_Min.LabelText1 = "Min";
            this.m_Min.KeyState = SoftKeyStates.Normal;
            this.m_Min.Name = "m_Min";
            this.m_Min.ButtonData = CalcType.Min;
            this.m_Min.BranchContext = ReturnToPrevious;

            // The keys are added in RMS, Max, Min order, which matches the order in the one-of-N
            // list.
            this.Add(this.m_Rms);
            this.Add(this.m_Max);
            this.Add(this.m_Min);
        }
	}
}
