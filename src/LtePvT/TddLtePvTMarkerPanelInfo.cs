/*
 * Extends the marker panel so that its Properties key opens PvTMarkerPropertiesPanelInfo, which
 * adds a marker-trace key. CreateProperties reads an optional nested array at constructor argument
 * 7, whose element 0 is a MarkerDataHandler and element 1 a PvTViewContainer. It packs both into
 * activation info for MarkerTracePanelInfo at index 6 of the properties panel's arguments.
 * PvTMarkerPropertiesPanelInfo reads index 6 back and uses it as the branch of its marker-trace
 * key.
 */
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.LtePvT
{
  internal class TddLtePvTMarkerPanelInfo : MarkerPanelInfo
  {
    private MarkerDataHandler _markerDataHandler;
    private PvTViewContainer _pvtViewContainer;

    public TddLtePvTMarkerPanelInfo(IDataDictionary data, object[] args)
      : base(data, args)
    {
    }

    protected override void CreateProperties()
    {
      // When argument 7 is absent, null, or not an object array, both fields stay null but are
      // still passed on inside the marker-trace activation info.
      if (this.ConstructorArgs.Length > 7 && this.ConstructorArgs[7] != null)
      {
        object[] localArgs = this.ConstructorArgs[7] as object[];
        if (localArgs != null)
        {
          _markerDataHandler = localArgs[0] as MarkerDataHandler;
          if (localArgs.Length > 1)
          {
            _pvtViewContainer = localArgs[1] as PvTViewContainer;
          }
        }
      }

      // Element order matters: the activation info must stay at index 6, because
      // PvTMarkerPropertiesPanelInfo reads ConstructorArgs[6].
      object[] args = new object[] {
        _propertiesPanelHelpIDs,
        _selectMarkerPanelHelpIDs,
        _relativeToPanelHelpIDs,
        _selectTracePanelInfo,
        _markerTraceKeyHelpID,
        m_MarkerStrings,
        new SoftPanelActivationInfo(typeof(MarkerTracePanelInfo),new object[] { _markerDataHandler, _pvtViewContainer })
      };

      _properties = SoftKeyInfoFactory.CreateInstance(_properties);
      _properties.BranchContext =
          new SoftPanelActivationInfo(typeof(PvTMarkerPropertiesPanelInfo), args);

      _properties.ButtonStyle = BranchStyle.Immediate;
      _properties.LabelText1 = "Properties";
      _properties.Name = "_properties";
      // The Properties key uses the first entry of the properties help-ID array.
      _properties.HelpContext = _propertiesPanelHelpIDs[0];
    }
  }

  internal class PvTMarkerPropertiesPanelInfo : MarkerPropertiesPanelInfo
  {
    public PvTMarkerPropertiesPanelInfo(IDataDictionary data, object[] args)
      : base(data, args)
    {
      this.AddMarkerTraceKey();
      this._markerTrace.Visible = true;
      this.Add(this._markerTrace);
      // If index 6 is missing or not a SoftPanelActivationInfo, the marker-trace key keeps
      // whatever branch AddMarkerTraceKey gave it.
      if (ConstructorArgs.Length > 6 && ConstructorArgs[6] != null)
      {
        SoftPanelActivationInfo markerContext = ConstructorArgs[6] as SoftPanelActivationInfo;
        if (markerContext != null)
        {
          _markerTrace.BranchContext = markerContext;
        }
      }
      this._markerTrace.HelpContext = 40663;
    }
  }
}
