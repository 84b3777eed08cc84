using System;
using System.Diagnostics;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.SystemInternal;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// @brief the utilities class to handle the Mode Setup Panel (Menu > Mode Setup)
    /// </summary>
    public class GsmModeSetupPannelUtilities
    {
        #region private fields
        /// <summary>
        /// Helper for the Mode Setup panel that keeps the modulation scheme valid for the current
        /// EDGE Evolution setting.
        /// </summary>
        private IBooleanParameter m_edgeEvoEnable;
        private IEnumParameter m_modScheme;
        private IBooleanParameter m_modSchemeAuto;

        // dictionary data
        private IDataDictionary m_dict;

        private SoftPanelContainer m_softPanelContainer;
        private EventConnectionManager m_eventConnectionManager;

        #endregion

        /// <summary>
        /// Parameters are looked up by name before the handlers are registered, because registering
        /// needs the parameter instances.
        /// </summary>
        public GsmModeSetupPannelUtilities(IDataDictionary dict, SoftPanelContainer softPanelContainer, EventConnectionManager eventConnectionManager)
        {
            m_dict = dict;
            m_softPanelContainer = softPanelContainer;
            m_eventConnectionManager = eventConnectionManager;

            /// obtain parameter instances from outer framework by string
            BindData();
            // subscribe events
            InitializeValueChangedEvents();
        }

        /// <summary>
        /// obtain parameter instances from outer framework by string
        /// </summary>
        private void BindData()
        {
            m_edgeEvoEnable = m_dict.SafeGet<IBooleanParameter>("Edge Evo Enable");
            m_modScheme = m_dict.SafeGet<IEnumParameter>("ModScheme");
            m_modSchemeAuto = m_dict.SafeGet<IBooleanParameter>("ModSchemeAuto");
        }

        /// <summary>
        /// Subscribe the Parameters events
        /// </summary>
        private void InitializeValueChangedEvents()
        {
            // A failure to register is logged rather than thrown, so the utility is still built,
            // but the scheme check will then never run.
            try
            {
                // The scheme, its Auto flag and the EDGE Evolution flag feed the same handler, since
                // any of these changes can leave an invalid scheme selected.
                m_eventConnectionManager.Add(m_modScheme, OnModScheme_ValueChanged);
                m_eventConnectionManager.Add(m_modSchemeAuto, OnModScheme_ValueChanged);
                // A change to the EDGE Evolution flag is subscribed as well, so turning it off
                // triggers the check.
                m_eventConnectionManager.Add(m_edgeEvoEnable, OnModScheme_ValueChanged);
            }
            catch (System.Exception ex)
            {
                MessageLogger.Instance.Publish("GsmModeSetupPannelUtilities.InitializeValueChangedEvents", EventLogEntryType.Error, ex.ToString());
            }
        }

        #region Parameter Changed Listeners

        /// <summary>
        /// ModScheme Listener
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnModScheme_ValueChanged(object sender, EventArgs e)
        {
            // The check is marshalled onto the soft panel container's UI thread, because
            // value-changed events may come from another thread.
            ControlsHelper.SafeBeginInvoke(m_softPanelContainer, new MethodInvoker(() =>
            {
                CheckModSchemeRange();
            }));
        }


        #endregion

        #region Public Methods

        /// <summary>
        /// data value also reset to default in command layer,
        /// so reset UI on ACTIVECONTEXT_EVENT is released for better UX
        /// </summary>
        public void PresetKeyStates()
        { }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Handler for the ActiveContext event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Panel_ActiveContext(object sender, EventArgs e)
        {
            // Only connects when not already connected, so repeated activations do not attach the
            // handlers twice.
            if (!m_eventConnectionManager.IsConnected)
            {
                m_eventConnectionManager.ConnectEvents();
            }
           
        }

        /// <summary>
        /// Handler for the InActiveContext event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Panel_InActiveContext(object sender, EventArgs e)
        {
            m_eventConnectionManager.DisconnectEvents();
        }

        #endregion
        #region private methods

        /// <summary>
        /// if EDGE Evo is disabled and the modulation scheme is one that
        /// needs EDGE Evo, the modulation scheme is reset to its default.
        /// </summary>
        private void CheckModSchemeRange()
        {
            // The two TANAQPSK schemes are valid only while EDGE Evolution is on; with it on,
            // nothing is changed.
            if (!m_edgeEvoEnable.Value)
            {
                if ((GsmModSchemeType)m_modScheme.Value == GsmModSchemeType.TANAQPSK32 ||
                    (GsmModSchemeType)m_modScheme.Value == GsmModSchemeType.TANAQPSK16)
                {
                    // Writing the value raises ModScheme's change event again, but the default
                    // then fails the test, so the recursion stops after one round.
                    m_modScheme.Value = m_modScheme.DefaultValue;
                }
            }
        }
        #endregion
    }
}
