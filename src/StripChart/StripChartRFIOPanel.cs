/*
 * Customizes the shared RF input/output setup panel for the strip chart. Pressing the RF input
 * port key while it is disabled posts an advisory message taken from the "EMIReceiver" resources.
 * On EMI receiver instruments, the inherited RF preselector key is also enabled and shown.
 */
#region Using directives

using System;
using System.Diagnostics.CodeAnalysis;

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Display;
using Agilent.SA.GpsaEngine;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Instrument;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Kernel;
using Agilent.SA.Measurements.SpecAn.ResourceCatalog;
using Agilent.SA.Pal.Vc;
using Agilent.SA.Utils;
using Agilent.SA.InstConfiguration;

using Keysight.SA.Data;
using Agilent.SA.Application.Resources;

#endregion

namespace Agilent.SA.Measurements.StripChart
{
    /// <summary>
    /// Strip chart RF IO panel info class
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class StripChartRFIOPanel : IoRfSetupPanelInfo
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
        /// <param name="dd">Reference to data dictionary instance</param>
        public StripChartRFIOPanel(IDataDictionary dd) : base(dd)
        {
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            // m_resources must be set before any disabled click, because OnButton_DisabledClick
            // reads the message from it.
            m_resources = factory.GetResourceManager("EMIReceiver");
            //Set disabledclick
            m_rfInputPortBtn.DisabledClick += OnButton_DisabledClick;

            // For other product families, the preselector button keeps whatever state the base
            // panel gave it.
            if ((LicenseUtil.InstrumentProductFamily == Keysight.SA.InstConfInterfaces.ProductFamilyEnum.EMI_Receiver))
            {
                m_RFPreselectorButton.Enabled = true;
                m_RFPreselectorButton.Visible = true;
            }

        }

        /// <summary>
        /// OnButton_DisabledClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnButton_DisabledClick(object sender, EventArgs e)
        {
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            // If no message service is registered, the disabled press is ignored silently.
            if (msgService != null)
            {
                // The text is looked up by the "EMIReceiver.MeasurementRunning" key each time, so
                // resource changes show without rebuilding the panel.
                msgService.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.MeasurementRunning"));
            }

        }
        #endregion
    }
}
