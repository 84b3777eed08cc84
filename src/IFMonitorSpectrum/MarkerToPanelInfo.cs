/*
 * Marker-to soft panel with one key that sets the centre frequency from the marker through the
 * measurement's marker data handler. The constructor reads the measurement from args[0] before
 * building the panel, because InitializePanel wires the key's Click to that measurement.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.IFMonitorSpectrum
{
    public class MarkerToPanelInfo : Agilent.SA.Application.SoftPanelInfo
    {
		private MonitorSpectrumMeasurement m_meas;
        private IImmediateActionSoftKeyInfo m_markerToCF;
        
        public MarkerToPanelInfo(IDataDictionary data, object[] args) : base(data, args)
        {
            if (args != null)
            {
                if (args.Length > 0)
                    m_meas = args[0] as MonitorSpectrumMeasurement;
            }
            InitializePanel();
        }

        private void InitializePanel()
        {
            HelpContext = (int)HelpTopics.Mc_ifmon_marker_peak;
            m_markerToCF = SoftKeyInfoFactory.CreateInstance(m_markerToCF);
            
             // This replaces the factory-created instance above; the key returned here is the one
             // wired, positioned and added.
             m_markerToCF = AddImmediateActionKey(ImmediateActionStyle.Default, SoftpanelResources.MarkerToCF);
             m_markerToCF.Click += m_meas.MarkerDataHandler.OnMarkerToCFClick;
             m_markerToCF.Position = 0;
             m_markerToCF.HelpContext = (int)HelpTopics.Mc_ifmon_marker_to_cf;

			Add(m_markerToCF);
	
			Name = "MarkerToPanelInfo";
			Title = SoftpanelResources.MarkerToTitle;
        }
    }
}
