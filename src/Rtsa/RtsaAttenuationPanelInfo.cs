/*
 * Extends the attenuation soft panel so that the mechanical attenuator button is hidden while the
 * active window is a PVT window and shown otherwise. Between ConnectEvents and DisconnectEvents it
 * listens to the "ActiveWindowName" parameter and posts the visibility change to the soft panel's
 * thread.
 */
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.GPSA;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using System;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.Rtsa
{
    /// <summary>
    /// Class to contain user interface code for the Attenuation Panel.
    /// </summary>
    /// <remarks>  
    /// Class Users: Measurement code, UI Management (SoftPanel) Code.
    /// </remarks>
    public class RtsaAttenuationPanelInfo : Agilent.SA.GPSA.AttenuationPanelInfo
    {
        private DataDictionary m_data;
        private IStringParameter m_activeWindowName;

        public RtsaAttenuationPanelInfo(DataDictionary data) :
            base(data)
        {
            m_data = data;
            // Fetched once, so that ConnectEvents and DisconnectEvents subscribe and unsubscribe
            // on the same parameter instance.
            m_activeWindowName = data.SafeGet<IStringParameter>("ActiveWindowName");
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            m_activeWindowName.AfterValueChanged += OnActiveWindowName_AfterValueChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            m_activeWindowName.AfterValueChanged -= OnActiveWindowName_AfterValueChanged;
        }

        private void OnActiveWindowName_AfterValueChanged(object sender, EventArgs e)
        {
            // The window check runs inside the posted delegate, so it reads the dictionary at the
            // moment the delegate runs on the panel thread.
            MethodInvoker invoker = delegate
            {
                if (RtsaCommon.IsPvtWindow(m_data))
                {
                    m_mechAttenBtn.BinaryVisible = false;
                }
                else
                {
                    m_mechAttenBtn.BinaryVisible = true;
                }
            };
            SoftPanel.SafeBeginInvoke(invoker);
        }
    }
}
