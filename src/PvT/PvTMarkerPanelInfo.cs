/*
 * Adapts the marker panels for PvT measurements. The marker panel's Properties key branches to
 * PvTMarkerPropertiesPanelInfo with an eight-entry argument array. Entry 6 carries the measurement
 * mode, and entry 7 carries an activation for MarkerTracePanelInfo. The properties panel reads
 * those two entries back to branch and label the help of its marker trace key.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.Common;

namespace Agilent.SA.Measurements.PvT
{
    internal class PvTMarkerPanelInfo : MarkerPanelInfo
    {
        private MeasMode _measMode;
        private MarkerDataHandler _markerDataHandler;

        public PvTMarkerPanelInfo(IDataDictionary data, object[] args) : base(data, args)
        {

        }

        protected override void CreateProperties()
        {
            // Index 7 of the constructor arguments is expected to be an object[] of {MeasMode,
            // MarkerDataHandler}. Without it, the mode keeps its default and the handler stays
            // null, and both are still passed on.
            if (ConstructorArgs.Length > 7 && ConstructorArgs[7] != null)
            {
                var markerContext = ConstructorArgs[7] as object[];
                if (markerContext != null)
                {
                    _measMode = (MeasMode) markerContext[0];
                    _markerDataHandler = markerContext[1] as MarkerDataHandler;
                }
            }
            // Positions matter: index 6 holds the mode and index 7 the trace panel activation,
            // matching the indices PvTMarkerPropertiesPanelInfo reads.
            object[] args =
            {
                _propertiesPanelHelpIDs,
                _selectMarkerPanelHelpIDs,
                _relativeToPanelHelpIDs,
                _selectTracePanelInfo,
                _markerTraceKeyHelpID,
                m_MarkerStrings,
                _measMode,
                new SoftPanelActivationInfo(typeof(MarkerTracePanelInfo), new object[] { _measMode, _markerDataHandler })
            };

            _properties = SoftKeyInfoFactory.CreateInstance(_properties);
            _properties.BranchContext = new SoftPanelActivationInfo(typeof(PvTMarkerPropertiesPanelInfo), args);
            _properties.ButtonStyle = BranchStyle.NormalBranch;
            _properties.LabelText1 = "Properties";
            _properties.Name = "_properties";
            _properties.HelpContext = _propertiesPanelHelpIDs[0];
        }
    }

    internal class PvTMarkerPropertiesPanelInfo : MarkerPropertiesPanelInfo
    {
        private MeasMode _measMode;

        public PvTMarkerPropertiesPanelInfo(IDataDictionary data, object[] args) : base(data, args)
        {
            AddMarkerTraceKey();

            _markerTrace.Visible = true;
            Add(_markerTrace);

            // Each entry is read only when present and non-null; a missing mode leaves the default
            // value for the switch below.
            if (ConstructorArgs.Length > 6 && ConstructorArgs[6] != null)
            {
                _measMode = (MeasMode)ConstructorArgs[6];
            }
            if (ConstructorArgs.Length > 7 && ConstructorArgs[7] != null)
            {
                var activInfo = ConstructorArgs[7] as SoftPanelActivationInfo;
                if (activInfo != null) _markerTrace.BranchContext = activInfo;
            }

            // Modes other than these three keep whatever help context the marker trace key already
            // had.
            switch (_measMode)
            {
                case MeasMode.EdgePvT:
                    _markerTrace.HelpContext = 15041;
                    break;
                case MeasMode.GsmPvT:
                    _markerTrace.HelpContext = 11541;
                    break;
                case MeasMode.WiMAXPvT:
                    _markerTrace.HelpContext = 20754;
                    break;
            }
        }

    }
}
