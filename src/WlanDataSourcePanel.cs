namespace Agilent.SA.Measurements
{
    using System.ComponentModel;
    using Agilent.SA.Application;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Types;
    using Keysight.SA.Data;

    /// <summary>
    /// Panel for WLAN measurement
    /// </summary>
    [DesignerCategory("")]
    public class WlanDataSourcePanel : Agilent.SA.Measurements.DataSourcePanel
    {
        private Agilent.SA.Application.IApplication m_application;
        
        /// <summary>
        /// initializes a new instance of the WlanDataSourcePanel
        /// </summary>
        /// <param name="app">Application</param>
        /// <param name="data">Data dictionary.</param>
        public WlanDataSourcePanel(IApplication app, IDataDictionary data)
            :base(app, data)
        {
            this.m_application = app;
        }

        /// <summary>
        /// Method used to check measurement type
        /// </summary>
        /// <returns>Whether measurement is IQ capture measurement</returns>
        protected override bool IsIqCaptureMeasurement()
        {
            // Capture-buffer data sources are offered only for IQ-capture measurements whose WLAN
            // radio standard is neither A_11J nor P_OFDM.
            var m_checkIQCaptureMeasurement = this.m_application.CurrentMeasurement as IIQCaptureMeasurement;
            // "WLANRadioStd" must be present; its Value is cast straight to WLANRadioStandard.
            var wlanRadioStd = this.m_data.SafeGet<IEnumParameter>("WLANRadioStd");
            if (m_checkIQCaptureMeasurement != null && (WLANRadioStandard)wlanRadioStd.Value != WLANRadioStandard.A_11J && (WLANRadioStandard)wlanRadioStd.Value != WLANRadioStandard.P_OFDM)
            {
                return true;
            }
             
            return false;
        }
    }
}
