namespace Agilent.SA.Measurements.IdenPower
{
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.Graph.DrawEngine;
    using Agilent.SA.Graph.Drawing;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measurements.VSA;
    using Agilent.SA.Measurements.VSA.UI;
    using Agilent.SA.Types;
    using Agilent.SA.UI.VSA.Common;
    using System.Resources;

    /// <summary>
    /// ACP Panel for IdenPower measurement.
    /// </summary>
    class AcpOffsetPanel : Agilent.SA.UI.VSA.Common.AcpOffsetPanel
    {

        public AcpOffsetPanel(IDataDictionary data, object[] args)
            : base(data, args)
        { }

        /// <summary>
        /// Initializes this soft panel's properties and adds its soft keys
        /// </summary>
        protected override void InitializePanel()
        {
            base.InitializePanel();

            this.HelpContext = 24229;   // "Idenpower/Setup_ACP_Pwr.htm";
        }

        protected override int ActiveTrcInx
        {
            // This must match AcpSetupPanel's value of 3 so that offsets and noise bandwidth edit
            // the same trace.
            get { return 3; }
        }

        /// <summary>
        /// Get the resource manager for this panel's resources
        /// </summary>
        protected ResourceManager ResourceMgr
        {
            get
            {
                return new ResourceManager(typeof(MeasSetupPanel));
            }
        }

        /// <summary>
        /// The alpha key is not offered for this measurement's offsets.
        /// </summary>
        protected override bool ShowAlphaKey { get { return false; } }
    }
}
