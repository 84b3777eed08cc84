namespace Agilent.SA.Measurements.IdenPower
{
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measurements.VSA;
    using Agilent.SA.UI.VSA.Common;
    using System.Resources;

    /// <summary>
    /// Test setup soft panel
    /// </summary>
    class TestSetupPanel : VsaPanelBase
    {
        private IRotarySoftKeyInfo _obw;    // occupied bandwidth 
        private IRotarySoftKeyInfo _acp;

        public TestSetupPanel(IDataDictionary data)
            : base(data)
        {
        }


        /// <summary>
        /// Each rotary key is bound to one test flag. Toggling it writes the flag that
        /// MeasSetupPanel and ViewDisplayPanel listen to.
        /// </summary>
        protected override void InitializePanel()
        {
            base.InitializePanel();
            ResourceManager rMgr = ResourceMgr;

            // Set up the panel properties.
            this.HelpContext = 24258;   // "IdenPower_MeasSetup";

            // Create the measure rotary soft key.
            _obw.ButtonStyle = RotaryStyle.Type1;
            // Both keys bind to the same parameter names the other panels watch, so a name change
            // must be made in all of them.
            _obw.SelectedBooleanParameter = _dataDictionary[NameStringPowerIden.TestObw] as Keysight.SA.Data.IBooleanParameter;
            _obw.AddElement(ResString(rMgr, "_obw_LeftLabel"), ResString(rMgr, "_obw_RightLabel"));
            _obw.HelpContext = 24224;       // "IdenPwr_Tests.htm#OccupiedBandwidth";
            this.Add(_obw);

            // Create the acp test soft key.
            _acp.ButtonStyle = RotaryStyle.Type1;
            _acp.SelectedBooleanParameter = _dataDictionary[NameStringPowerIden.TestAcp] as Keysight.SA.Data.IBooleanParameter;
            _acp.AddElement(ResString(rMgr, "_acp_LeftLabel"), ResString(rMgr, "_acp_RightLabel"));
            _acp.HelpContext = 24225;       // "IdenPwr_Tests.htm#AdjacentChanPowr";
            this.Add(_acp);
        }


        /// <summary>
        /// Get the resource manager for this panel's resources
        /// </summary>
        protected ResourceManager ResourceMgr
        {
            get
            {
                // The test labels are read from the MeasSetupPanel resources, not from resources
                // of this type.
                return new ResourceManager(typeof(MeasSetupPanel));
            }
        }
    }
}
