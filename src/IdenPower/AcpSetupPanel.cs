namespace Agilent.SA.Measurements.IdenPower
{
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.UI.VSA.Common;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measurements.VSA;
    using System;
    using System.Linq;
    using System.Resources;

    /// <summary>
    /// ACP Panel for IdenPower measurement.
    /// </summary>
    class AcpSetupPanel : AcpOffsetsBasePanel
    {
        private IActiveFunctionSoftKeyInfo _noiseBW;

        /// <summary>
        /// Initializes a new instance of the AcpSetupPanel class.
        /// </summary>
        /// <param name="data">IvsaDataDictionary.</param>
        public AcpSetupPanel(IDataDictionary data)
        : base(data)
        {
        }


        /// <summary>
        /// AcpSetup comes up from a menu within the IdenPower panel.
        /// </summary>
        public override Type AcpOffsetPanelType
        {
            // The base panel opens this measurement's own offset panel rather than the common one.
            get { return typeof(AcpOffsetPanel); }
        }

        protected override int ActiveTrcInx
        {
            // Trace 3, which is array index 2 after the 1-based adjustment below.
            get { return 3; }
        }

        /// <summary>
        /// Initializes this soft panel's properties and adds its soft keys
        /// </summary>
        protected override void InitializePanel()
        {
            base.InitializePanel();

            ResourceManager rMgr = ResourceMgr;

            // Set up the panel properties.
            this.HelpContext = 24261;   // "IdenPwr_ACPSetup.htm";

            // Create the noise bandwidth soft key.
            _noiseBW.ButtonStyle = ActiveFunctionStyle.ButtonType1;
            // Noise bandwidth edits the ACP reference bandwidth of trace 3.
            _noiseBW.SelectedDataParameter = _dataDictionary[NameStringAcp.AcpRefBwArray[ActiveTrcInx - 1]] as Keysight.SA.Data.INumericParameter;
            _noiseBW.HelpContext = 24228;   //IdenPwr_ACPSetup.htm#NoiseBandwidth;
            // Note: _noiseBW_LabelText1 in IdenPower and _LabelText1 in ACP are both "Noise BW".
            this.Add(_noiseBW);
        }

        /// <summary>
        /// Get the resource manager for this panel's resources
        /// </summary>
        protected ResourceManager ResourceMgr
        {
            get
            {
                // Labels are shared with MeasSetupPanel.
                return new ResourceManager(typeof(MeasSetupPanel));
            }
        }
    }
}
