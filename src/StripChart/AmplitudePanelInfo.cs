using System.Windows.Forms;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Vsa.GeneralPurpose.GpsaEngine.Data;

namespace Agilent.SA.Measurements.StripChart
{
    /// <summary>
    /// Implements the amplitude panel for the StripChart
    /// </summary>
    public class AmplitudePanelInfo : Measurements.AmplitudePanelInfo
    {
        private StripChartMeasurement m_meas;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">data dictionary</param>
        /// <param name="args">args</param>
        public AmplitudePanelInfo(IDataDictionary data, object[] args)
            : base(data, args) { }

        /// <summary>
        /// Extract arguments.
        /// </summary>
        protected override void ExtractArgs()
        {
            base.ExtractArgs();

            // The measurement is optional fourth argument. If it is absent, m_meas stays null.
            if (ConstructorArgs.Length > 3 && ConstructorArgs[3] != null)
            {
                m_meas = (StripChartMeasurement)ConstructorArgs[3];
            }
        }

        /// <summary>
        /// Add KeyHelp 
        /// </summary>
        protected override void AddHelpMapID()
        {
            base.AddHelpMapID();
            // base.AddHelpMapID must run first, because it creates the keys whose help topics are
            // overridden here.
            HelpContext = 32400;
            m_refLevel.HelpContext = 32401;
            m_scalePerDiv.HelpContext = 32402;
            m_refLevelOffset.HelpContext = 32403;
            m_internalPreamp.HelpContext = 3037;
        }

        /// <summary>
        /// Overide PresetCenter button click event.
        /// Called when Instrument Preset soft key is pressed.
        /// </summary>
        /// <param name="sender">object who sent this event</param>
        /// <param name="e">event arguments</param>
        protected override void PreselCenterButtonClick(object sender, System.EventArgs e)
        { 
            base.PreselCenterButtonClick(sender, e);
            // The traces are cleared after the base preselector action. This is skipped if no
            // measurement was passed in the constructor arguments.
            if (m_meas != null)
                m_meas.ClearTraces();
        }
    }
}
