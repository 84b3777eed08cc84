/*
 * Adapts the shared IO panel for the strip chart by pointing its RF key at StripChartRFIOPanel.
 * The base constructor has already run when this body executes. The body also gets the
 * "EMIReceiver" resource manager from the factory service.
 */
#region Using directives

using System.Diagnostics.CodeAnalysis;

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Graph;
using Agilent.SA.Graph.Charts;
using Agilent.SA.GpsaEngine;
using Agilent.SA.Instrument;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Kernel;
using Agilent.SA.Pal.Vc;
using Agilent.SA.Measurements.StripChart.ResourceCatalog;


using Keysight.SA.Data;
using Agilent.SA.Display;
using Agilent.SA.Utils;
using Agilent.SA.PeakSearch;

#endregion

namespace Agilent.SA.Measurements.StripChart
{
    /// <summary>
    /// Softkeyinfo class for strip chart IO soft panel
    /// </summary>
    public class StripChartIOPanelInfo : IOPanelInfo
    {
        #region Private and Protected Fields

        /// <summary>
        /// Resource manager instance
        /// </summary>
        private ISAResourceManager m_resources;
        private ISAResourceManagerFactory factory;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">data dictionary passed to branch keys</param>
        /// <param name="args">additional constructor inputs</param>
        public StripChartIOPanelInfo(IDataDictionary data, object[] args) : base(data, args)
        {
            // The factory's return value is used without a null check, so the call on the next
            // line expects the service to be registered.
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");
            _rf.BranchContext = null;
            // The RF key now opens the strip-chart RF panel, which adds a measurement-running
            // advisory on disabled presses and the preselector key on EMI receivers.
            _rf.BranchContext = new SoftPanelActivationInfo(typeof(StripChartRFIOPanel));
        }

        #endregion
    }
}
