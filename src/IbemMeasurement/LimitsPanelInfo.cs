/*
 * Builds the Limits softpanel that the Meas Setup panel's Limits key opens. It holds an On/Off
 * Limit Test key bound to the boolean LimitTestState parameter, a Far Limit key bound to FarLimit,
 * and one near-limit key. The constructor configures and adds every key before it sets the panel's
 * name, title and help context. A Bluetooth MeasurementSync licence check picks the near-limit
 * key: with the licence the panel gets a branch key that opens the Near Limits panel, and without
 * it a single Near Limit key bound to NearLimit.
 */
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.IbemMeasurement
{
	internal class LimitsPanelInfo : SoftPanelInfo
	{
		#region Members
		IRotarySoftKeyInfo m_LimitTestButton;

		IActiveFunctionSoftKeyInfo m_FarLimitButton;

		IActiveFunctionSoftKeyInfo m_NearLimitButton;

        IBranchSoftKeyInfo m_nearLimitBranchButton;

		#endregion

		#region Properties
		#endregion

		#region Constructors
		public LimitsPanelInfo(IDataDictionary dd) : base(dd)
		{
            InitializeSoftkeys();
			Name = "LimitsPanel";
			Title = "Limits";
            HelpContext = 42643;
		}
		#endregion

		#region Functions

        private void InitializeSoftkeys()
        {
            // The fields are still null at this point, so each argument only supplies its declared
            // interface for the factory call, and the returned instance replaces the null.
            m_LimitTestButton = SoftKeyInfoFactory.CreateInstance(m_LimitTestButton);
            m_FarLimitButton = SoftKeyInfoFactory.CreateInstance(m_FarLimitButton);
            m_NearLimitButton = SoftKeyInfoFactory.CreateInstance(m_NearLimitButton);
            m_nearLimitBranchButton = SoftKeyInfoFactory.CreateInstance(m_nearLimitBranchButton);

            this.m_LimitTestButton.ButtonStyle = RotaryStyle.OnOffMenu;
            ((ISoftKeyInfo)this.m_LimitTestButton).Enabled = true;
            ((ISoftKeyInfo)this.m_LimitTestButton).Name = "m_LimitTestState";
            this.m_LimitTestButton.LabelText1 = "Limit Test";
            ((ISoftKeyInfo)this.m_LimitTestButton).HelpContext = 42644;
            ((ISoftKeyInfo)this.m_LimitTestButton).Visible = true;
            // These two elements map the rotary key's positions to the boolean written to
            // LimitTestState: On writes true and Off writes false.
            this.m_LimitTestButton.AddElement("On", true);
            this.m_LimitTestButton.AddElement("Off", false);
            this.m_LimitTestButton.SelectedBooleanParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("LimitTestState");

            this.m_FarLimitButton.ButtonStyle = ActiveFunctionStyle.OneOfN;
            ((ISoftKeyInfo)this.m_FarLimitButton).Enabled = true;
            ((ISoftKeyInfo)this.m_FarLimitButton).HelpContext = 42645;
            this.m_FarLimitButton.LabelText1 = "Far Limit";
            ((ISoftKeyInfo)this.m_FarLimitButton).Name = "m_FarLimitButton";
            // SelectedDataParameter ties the key's shown value to the FarLimit parameter in this
            // panel's data dictionary.
            this.m_FarLimitButton.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>("FarLimit");
            ((ISoftKeyInfo)this.m_FarLimitButton).UserEnabled = true;
            ((ISoftKeyInfo)this.m_FarLimitButton).Visible = true;

            this.m_NearLimitButton.ButtonStyle = ActiveFunctionStyle.OneOfN;
            ((ISoftKeyInfo)this.m_NearLimitButton).Enabled = true;
            ((ISoftKeyInfo)this.m_NearLimitButton).HelpContext = 42646;
            this.m_NearLimitButton.LabelText1 = "Near Limit";
            ((ISoftKeyInfo)this.m_NearLimitButton).Name = "m_NearLimitButton";
            this.m_NearLimitButton.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>("NearLimit");
            ((ISoftKeyInfo)this.m_NearLimitButton).UserEnabled = true;
            ((ISoftKeyInfo)this.m_NearLimitButton).Visible = true;

            this.m_nearLimitBranchButton.ButtonStyle = BranchStyle.BranchTo;
            ((ISoftKeyInfo)this.m_nearLimitBranchButton).HelpContext = 42682;
            m_nearLimitBranchButton.LabelText1 = "Near Limits";
            ((ISoftKeyInfo)this.m_nearLimitBranchButton).Name = "m_limitBranchKey";
            ((IBranchInfo)m_nearLimitBranchButton).BranchContext = new SoftPanelActivationInfo(typeof(NearLimitsPanelInfo));

            Add(m_LimitTestButton);
            Add(m_FarLimitButton);
            // Both near-limit keys are configured above, but this method adds only one, so it adds
            // three keys in all; when licensed, the branch key takes the third place instead of
            // the direct Near Limit key.
            if (BluetoothUtilities.IsLicensed(Agilent.SA.LogicalLicenseInterfaces.BluetoothType.MeasurementSync))
            {
                Add(m_nearLimitBranchButton);
            }
            else
            {
                Add(m_NearLimitButton);
            }
        }

		#endregion
	}
}
