/*
 * Builds the basic phase and frequency error setup menu. It has two keys bound directly to
 * data-dictionary parameters: an increment/decrement key for the digital IF bandwidth and an
 * on/off key for the frequency error limit. Unlike the filter-type menus, it subscribes to no
 * change events; its keys get their values only through the parameters assigned to them.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using System.Resources;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    internal class BasicPhaseFreqErrorSoftPanelInfo : SoftPanelInfo
    {
        private ResourceManager m_ResourceManager;

        private IActiveFunctionSoftKeyInfo m_DigitalIFBwSoftKey;

        private IActiveFunctionSoftKeyInfo m_FreqErrorLimitSoftkey;

        public BasicPhaseFreqErrorSoftPanelInfo(IDataDictionary dd) : base(dd)
        {
            this.m_ResourceManager = new ResourceManager(typeof(FlexCapBasicMeasSetupPanelInfo));
            this.InitializeSoftkeys();
            base.Name = "BasicPhaseFreqErrorSoftPanelInfo";
            base.Title = this.m_ResourceManager.GetString("BasicPhaseFreqError");
        }

        private void InitializeSoftkeys()
        {
            this.m_DigitalIFBwSoftKey = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(this.m_DigitalIFBwSoftKey);
            this.m_DigitalIFBwSoftKey.ButtonStyle = ActiveFunctionStyle.IncDecButton;
            this.m_DigitalIFBwSoftKey.LabelText1 = this.m_ResourceManager.GetString("DigitalIFBW");
            // SafeGet fetches the parameter by name as an IParameter, and the key takes it as its
            // selected data.
            this.m_DigitalIFBwSoftKey.SelectedDataParameter = this._dataDictionary.SafeGet<IParameter>("Basic Phase Frequency Error Digital IF BW");
            this.m_DigitalIFBwSoftKey.Position = 0;
            this.m_DigitalIFBwSoftKey.HelpContext = 35190;
            base.Add(this.m_DigitalIFBwSoftKey);
            this.m_FreqErrorLimitSoftkey = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(this.m_FreqErrorLimitSoftkey);
            this.m_FreqErrorLimitSoftkey.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.OnOffButton;
            this.m_FreqErrorLimitSoftkey.BinaryLeftText = this.m_ResourceManager.GetString("On");
            this.m_FreqErrorLimitSoftkey.BinaryRightText = this.m_ResourceManager.GetString("Off");
            this.m_FreqErrorLimitSoftkey.LabelText1 = this.m_ResourceManager.GetString("LimitFreqError");
            // The limit key is tied to two parameters: the numeric limit as data, and a separate
            // boolean for its on/off state, labelled with the On and Off resource strings.
            this.m_FreqErrorLimitSoftkey.SelectedDataParameter = this._dataDictionary.SafeGet<IParameter>("Basic Freq Error Limit");
            this.m_FreqErrorLimitSoftkey.SelectedBooleanParameter = this._dataDictionary.SafeGet<IBooleanParameter>("Basic Freq Error Limit State");
            this.m_FreqErrorLimitSoftkey.Position = 1;
            this.m_FreqErrorLimitSoftkey.HelpContext = 35193;
            base.Add(this.m_FreqErrorLimitSoftkey);
            // This is the help id for the panel as a whole, separate from the per-key ids above.
            base.HelpContext = 35189;
        }
    }
}
