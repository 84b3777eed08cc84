/*
 * Makes the marker panel's Properties key open Rho1xevMarkerPropertiesPanelInfo, passing along the
 * help IDs, trace panel info and marker name strings from the base panel.
 */
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using System.Resources;
using System.Reflection;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
    class Rho1xevMarkerPanelInfo : MarkerPanelInfo
    {
        private ResourceManager _res;

        public Rho1xevMarkerPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            _res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());
        }

        protected override void CreateProperties()
        {
            //marker properties
            object[] markerArgs = new object[]
			{
                        _propertiesPanelHelpIDs, 
                        _selectMarkerPanelHelpIDs,
                        _relativeToPanelHelpIDs, 
                        _selectTracePanelInfo, 
                        _markerTraceKeyHelpID, 
                        m_MarkerStrings
			};
            _properties = SoftKeyInfoFactory.CreateInstance(_properties);
            // Pressing Properties opens a Rho1xevMarkerPropertiesPanelInfo built from markerArgs.
            _properties.BranchContext = new SoftPanelActivationInfo(typeof(Rho1xevMarkerPropertiesPanelInfo), markerArgs);
            _properties.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Properties);
            _properties.Name = ResourceCatalog.SoftpanelResources.Properties;
            // The key's help uses the first entry of the properties help ID array.
            _properties.HelpContext = _propertiesPanelHelpIDs[0];
        }
    }
}
