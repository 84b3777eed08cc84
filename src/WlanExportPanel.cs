namespace Agilent.SA.Measurements
{
    using System;
    using System.ComponentModel;
    using Agilent.SA.Application;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Types;
    using Keysight.SA.Data;

    /// <summary>
    /// Export Panel for WLan measurment
    /// </summary>
    [DesignerCategory("")]
    public class WlanExportPanel : Agilent.SA.Measurements.SoappExportPanel
    {
        private Agilent.SA.Application.IApplication m_application;

        /// <summary>
        /// initializes a new instance of the WlanExportPanel
        /// </summary>
        /// <param name="data">Data dictionary.</param>
        /// <param name="app">Application</param>
        public WlanExportPanel(IDataDictionary data, IApplication app)
            : base(data, app)
        {
            this.m_application = app;
            // setup helpContext
            MeasResultBtn.HelpContext = 45561;
            CaptureBufferBtn.HelpContext = 45562;
        }

        /// <summary>
        /// Method executed when panel is on top
        /// </summary>
        /// <param name="sender">Sender Object</param>
        /// <param name="e">EventArgs for panel activation</param>
        protected override void OnActiveContext(object sender, EventArgs e)
        {
            IIQCaptureMeasurement checkIQCaptureMeasurement = null;
            // m_application may be null, and then the capture buffer is treated as unavailable.
            if (m_application != null)
            {
                checkIQCaptureMeasurement = this.m_application.CurrentMeasurement as IIQCaptureMeasurement;
            }
            
            var wlanRadioStd = this.m_data.SafeGet<IEnumParameter>("WLANRadioStd");
            // This uses the same rule as WlanDataSourcePanel: an IQ-capture measurement and
            // neither A_11J nor P_OFDM.
            if (checkIQCaptureMeasurement != null && (WLANRadioStandard)wlanRadioStd.Value != WLANRadioStandard.A_11J && (WLANRadioStandard)wlanRadioStd.Value != WLANRadioStandard.P_OFDM)
            {
                m_captureBufferBtn.Enabled = true;
            }
            else
            {
                m_captureBufferBtn.Enabled = false;
            }

            // The file-type key is refreshed after the capture buffer is enabled or disabled, so
            // it reflects the current choice, and events are subscribed only after that.
            UpdateDataFileTypeSelectKey();
            SubscribeEvents();
        }

        /// <summary>
        /// To update data source selection
        /// </summary>
        /// <param name="isCaptureBuffValid">Is Capture Buffer valid flag</param>
        protected override void UpdateDataSourceSelection(bool isCaptureBuffValid)
        {
            if (isCaptureBuffValid)
            {
                m_captureBufferBtn.Enabled = true;
                UpdateDataFileTypeSelectKey();
            }
            else
            {
                // Without a valid capture buffer, the file type is forced back to IQ before the
                // key is refreshed, so the key never shows a capture-buffer-only type.
                m_captureBufferBtn.Enabled = false;
                m_dataFileType = DataFileType.IQ;
                UpdateDataFileTypeSelectKey();
            }
        }
    }
}
