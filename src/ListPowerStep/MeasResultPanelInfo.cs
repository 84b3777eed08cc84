/*
 * Builds the Result Metrics menu reached from the list power step View/Display menu; it holds a
 * single Result Type key.
 */
using System;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements.VsaResources;


namespace Agilent.SA.Measurements.ListPowerStep
{
    internal class MeasResultPanelInfo : SoftPanelInfo
    {
        private IOneOfNBranchSoftKeyInfo m_measResultCalcType;

        public MeasResultPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            this.m_measResultCalcType = SoftKeyInfoFactory.CreateInstance<IOneOfNBranchSoftKeyInfo>(this.m_measResultCalcType);
            this.m_measResultCalcType.ButtonStyle = OneOfNBranchStyle.Default;
            this.m_measResultCalcType.LabelText1 = "Result Type";
            this.m_measResultCalcType.KeyState = SoftKeyStates.Normal;
            this.m_measResultCalcType.Name = "m_measResultCalcType";
            // The key opens MeasResultCalcTypePanelInfo and is bound to the same
            // MeasResultCalcType enum that the submenu selects.
            this.m_measResultCalcType.BranchContext = new SoftPanelActivationInfo(typeof(MeasResultCalcTypePanelInfo));
            this.m_measResultCalcType.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("MeasResultCalcType");
            
            this.Add(this.m_measResultCalcType);

            base.Title = "Result Metrics";
        }
    }
}
