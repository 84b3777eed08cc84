/*
 * Builds a limits softkey panel with a Limit Test on/off key and Far, Near and Relative limit
 * value keys, each bound to its own data-dictionary parameter. The constructor creates and
 * configures all four keys through InitializeSoftkeys, then sets the panel's name, title and help
 * context. The panel registers no event handlers of its own, so the keys only read and write their
 * bound parameters.
 */
namespace Agilent.SA.Measurements.IbspMeasurement
{
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Keysight.SA.Data;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.Measurements;
    using Agilent.SA.Measurements.BluetoothEnums;

	internal class LimitsPanelInfo : SoftPanelInfo
	{
        /// <summary>
        /// Protected, so derived panels can reach the keys; all four are created, configured and
        /// added in InitializeSoftkeys.
        /// </summary>
        protected IRotarySoftKeyInfo m_LimitTestButton;
        protected IActiveFunctionSoftKeyInfo m_FarLimitButton;
        protected IActiveFunctionSoftKeyInfo m_NearLimitButton;
        protected IActiveFunctionSoftKeyInfo m_RelativeLimitButton;
        

        public LimitsPanelInfo(IDataDictionary dd) : base(dd)
        {
            InitializeSoftkeys();
            this.Name = "LimitsPanel";
            this.Title = "Limits";
            this.HelpContext = 42380;
        }

       private void InitializeSoftkeys()
       {
            // All four instances are created before any is configured, and none is added to the
            // panel until every property has been set at the end.
            this.m_LimitTestButton = SoftKeyInfoFactory.CreateInstance(m_LimitTestButton);
            this.m_FarLimitButton = SoftKeyInfoFactory.CreateInstance(m_FarLimitButton);
            this.m_NearLimitButton = SoftKeyInfoFactory.CreateInstance(m_NearLimitButton);
            this.m_RelativeLimitButton = SoftKeyInfoFactory.CreateInstance(m_RelativeLimitButton);

            //------------------------------------
            // Limit Test
            //------------------------------------

            this.m_LimitTestButton.ButtonStyle = RotaryStyle.NamedStates;
            this.m_LimitTestButton.Enabled = true;
            this.m_LimitTestButton.Name = "m_LimitTestState";
            this.m_LimitTestButton.LabelText1 = "Limit Test";
            this.m_LimitTestButton.HelpContext = 42344;
            this.m_LimitTestButton.Visible = true;

            // On maps to true and Off to false in the LimitTestState boolean that the key is bound
            // to.
            this.m_LimitTestButton.AddElement("On", true);
            this.m_LimitTestButton.AddElement("Off", false);
            // Positions 0 to 3 order the keys as Limit Test, Far, Near, Relative.
            this.m_LimitTestButton.Position = 0;
            this.m_LimitTestButton.SelectedBooleanParameter = 
                    _dataDictionary.SafeGet<IBooleanParameter>("LimitTestState");

            //------------------------------------
            // Far Limit
            //------------------------------------
            this.m_FarLimitButton.ButtonStyle = ActiveFunctionStyle.Parameter;
            this.m_FarLimitButton.Enabled = true;
            this.m_FarLimitButton.HelpContext = 42345;
            this.m_FarLimitButton.LabelText1 = "Far Limit";
            this.m_FarLimitButton.Name = "m_FarLimitButton";
            this.m_FarLimitButton.Position = 1;
            // The Far, Near and Relative keys are enabled, visible parameter keys bound to
            // FarLimit, NearLimit and RelativeLimit; none of them changes with the limit test
            // state.
            this.m_FarLimitButton.SelectedDataParameter = 
                _dataDictionary.SafeGet<IParameter>("FarLimit");
            this.m_FarLimitButton.UserEnabled = true;
            this.m_FarLimitButton.Visible = true;

            //------------------------------------
            // Near Limit
            //------------------------------------
            this.m_NearLimitButton.ButtonStyle = ActiveFunctionStyle.Parameter;
            this.m_NearLimitButton.Enabled = true;
            this.m_NearLimitButton.HelpContext = 42346;
            this.m_NearLimitButton.LabelText1 = "Near Limit";
            this.m_NearLimitButton.Name = "m_NearLimitButton";
            this.m_NearLimitButton.Position = 2;
            this.m_NearLimitButton.SelectedDataParameter =
                _dataDictionary.SafeGet<IParameter>("NearLimit");
            this.m_NearLimitButton.UserEnabled = true;
            this.m_NearLimitButton.Visible = true;

            //------------------------------------
            // Relative Limit
            //------------------------------------
            this.m_RelativeLimitButton.ButtonStyle = ActiveFunctionStyle.Parameter;
            this.m_RelativeLimitButton.Enabled = true;
            this.m_RelativeLimitButton.HelpContext = 42347;
            this.m_RelativeLimitButton.LabelText1 = "Relative Limit";
            this.m_RelativeLimitButton.Name = "m_RelativeLimitButton";
            this.m_RelativeLimitButton.Position = 3;
            this.m_RelativeLimitButton.SelectedDataParameter =
                _dataDictionary.SafeGet<IParameter>("RelativeLimit");
            this.m_RelativeLimitButton.UserEnabled = true;
            this.m_RelativeLimitButton.Visible = true;

            this.Add(m_LimitTestButton);
            this.Add(m_FarLimitButton);
            this.Add(m_NearLimitButton);
            this.Add(m_RelativeLimitButton);
       }
    
	}
}
