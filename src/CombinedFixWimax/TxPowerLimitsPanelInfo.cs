/*
 * Defines the "Limits" soft-key panel with three keys: a two-state On/Off rotary key, a Total
 * Power key with a checkbox, and a two-line Peak Power Spectrum Density key with highlight. The
 * constructor creates, configures and adds the three keys, then calls BindData, which binds
 * nothing here. All three keys are created with UserEnabled set to false, and those without a help
 * page get HelpContext -1.
 */
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Application;

namespace Agilent.SA.Measurements.CombinedFixWimax
{
    public class TxPowerLimitsPanelInfo : SoftPanelInfo
    {
        IRotarySoftKeyInfo m_limitsButton;
        IActiveFunctionSoftKeyInfo m_totalPowerButton;
        IActiveFunctionSoftKeyInfo m_peakPSDButton;


        public TxPowerLimitsPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            // BindData runs second so that it can rely on the key objects InitializePanel has just
            // created.
            InitializePanel();
            BindData();
        }

        private void BindData()
        {
            //limits is set up automatically by the infrastructure in postGuiInit
        }



        private void InitializePanel()
        {
            // The fields are still null at this point. Only the declared type of the argument
            // differs between these three calls.
            m_limitsButton = SoftKeyInfoFactory.CreateInstance(m_limitsButton);
            m_totalPowerButton = SoftKeyInfoFactory.CreateInstance(m_totalPowerButton);
            m_peakPSDButton = SoftKeyInfoFactory.CreateInstance(m_peakPSDButton);



            // Limits
            m_limitsButton.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.TwoState;
            m_limitsButton.LabelText1 = "Limits";
            m_limitsButton.Name = "m_limitsButton";
            m_limitsButton.UserEnabled = false;
            // AddElement receives the two labels in the order On, then Off.
            m_limitsButton.AddElement("On", "Off");



            // Total Power
            m_totalPowerButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.WithCheckbox;
            m_totalPowerButton.LabelText1 = "Total Power";
            m_totalPowerButton.Name = "m_totalPowerButton";
            m_totalPowerButton.UserEnabled = false;
            m_totalPowerButton.HelpContext = -1;

            // PSD
            m_peakPSDButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.WithHighlight;
            m_peakPSDButton.LabelText1 = "Peak Power";
            m_peakPSDButton.LabelText2 = "Spectrum Density";
            m_peakPSDButton.Name = "m_totalPowerButton";
            m_peakPSDButton.UserEnabled = false;
            m_peakPSDButton.HelpContext = -1;



            // add the buttons to the panel
            this.Add(m_limitsButton);
            this.Add(m_totalPowerButton);
            this.Add(m_peakPSDButton);

            // do any global initialization to get ready for pre/postInit
            this.Name = "TxPowerLimitsPanelInfo";
            this.Title = "Limits";
        }
    }
}
