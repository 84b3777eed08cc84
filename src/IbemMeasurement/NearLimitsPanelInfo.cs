/*
 * Builds the Near Limits softpanel that the Limits panel's branch key opens when the
 * MeasurementSync licence is present. It holds three two-line keys labelled Freq Offset 2MHz, 4MHz
 * and 5MHz. Each key is bound to its own parameter: NearLimit, NearLimit4M and NearLimit5M. The
 * constructor adds all three keys before it sets the panel's name, title and help context.
 */
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.IbemMeasurement
{
	internal class NearLimitsPanelInfo : SoftPanelInfo
	{
		#region Members
        private IActiveFunctionSoftKeyInfo m_NearLimit2MButton;
        private IActiveFunctionSoftKeyInfo m_NearLimit4MButton;
        private IActiveFunctionSoftKeyInfo m_NearLimit5MButton;

		#endregion

		#region Properties
		#endregion

		#region Constructors
        public NearLimitsPanelInfo(IDataDictionary dd)
            : base(dd)
		{
            InitializeSoftkeys();
			Name = "NearLimitsPanel";
			Title = "Near Limits";
            HelpContext = 42682;
		}
		#endregion

		#region Functions

        private void InitializeSoftkeys()
        {
            // The fields are still null here, so each argument only supplies its declared
            // interface, and the factory's result replaces the null.
            m_NearLimit2MButton = SoftKeyInfoFactory.CreateInstance(m_NearLimit2MButton);
            m_NearLimit4MButton = SoftKeyInfoFactory.CreateInstance(m_NearLimit4MButton);
            m_NearLimit5MButton = SoftKeyInfoFactory.CreateInstance(m_NearLimit5MButton);
            
            this.m_NearLimit2MButton.ButtonStyle = ActiveFunctionStyle.OneOfNWithTwoLabels;
            ((ISoftKeyInfo)this.m_NearLimit2MButton).Enabled = true;
            ((ISoftKeyInfo)this.m_NearLimit2MButton).HelpContext = 42646;
            this.m_NearLimit2MButton.LabelText1 = "Freq Offset";
            this.m_NearLimit2MButton.LabelText2 = "2MHz";
            ((ISoftKeyInfo)this.m_NearLimit2MButton).Name = "m_NearLimit2MButton";
            // The 2MHz key binds NearLimit with the same help context as the single Near Limit key
            // that LimitsPanelInfo shows without the licence, so both keys show one value.
            this.m_NearLimit2MButton.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>("NearLimit");
            ((ISoftKeyInfo)this.m_NearLimit2MButton).UserEnabled = false;
            ((ISoftKeyInfo)this.m_NearLimit2MButton).Visible = true;

            this.m_NearLimit4MButton.ButtonStyle = ActiveFunctionStyle.OneOfNWithTwoLabels;
            ((ISoftKeyInfo)this.m_NearLimit4MButton).Enabled = true;
            ((ISoftKeyInfo)this.m_NearLimit4MButton).HelpContext = 42683;
            this.m_NearLimit4MButton.LabelText1 = "Freq Offset";
            this.m_NearLimit4MButton.LabelText2 = "4MHz";
            ((ISoftKeyInfo)this.m_NearLimit4MButton).Name = "m_NearLimit4MButton";
            this.m_NearLimit4MButton.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>("NearLimit4M");
            ((ISoftKeyInfo)this.m_NearLimit4MButton).UserEnabled = false;
            ((ISoftKeyInfo)this.m_NearLimit4MButton).Visible = true;

            this.m_NearLimit5MButton.ButtonStyle = ActiveFunctionStyle.OneOfNWithTwoLabels;
            ((ISoftKeyInfo)this.m_NearLimit5MButton).Enabled = true;
            ((ISoftKeyInfo)this.m_NearLimit5MButton).HelpContext = 42684;
            this.m_NearLimit5MButton.LabelText1 = "Freq Offset";
            this.m_NearLimit5MButton.LabelText2 = "5MHz";
            ((ISoftKeyInfo)this.m_NearLimit5MButton).Name = "m_NearLimit5MButton";
            this.m_NearLimit5MButton.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>("NearLimit5M");
            ((ISoftKeyInfo)this.m_NearLimit5MButton).UserEnabled = false;
            ((ISoftKeyInfo)this.m_NearLimit5MButton).Visible = true;

            // The keys are added in offset order, 2, 4, then 5 MHz, which gives their order on the
            // panel.
            Add(m_NearLimit2MButton);
            Add(m_NearLimit4MButton);
            Add(m_NearLimit5MButton);

        }
        #endregion


    }
}
