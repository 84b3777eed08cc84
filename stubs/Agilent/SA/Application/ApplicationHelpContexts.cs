// Stand-in for the host's help-context numbers of the marker keys (ApplicationHelpContexts).
namespace Agilent.SA.Application {
    public enum ApplicationHelpContexts {
        GeneralSettingsMarkers = 5400,
        GeneralSettingsMarkersSelected = 5401,
        GeneralSettingsMarkersNormal = 5402,
        GeneralSettingsMarkersDelta = 5403,
        GeneralSettingsMarkersFixed = 5404,
        GeneralSettingsMarkersOff = 5405,
        GeneralSettingsMarkersProperties = 5406,
        GeneralSettingsMarkersMarkerCountMkcnAndFcou = 5407,
        GeneralSettingsMarkersCoupled = 5408,
        GeneralSettingsMarkersAllMarkersOff = 5409,
        GeneralSettingsMarkersMarkerOptions = 5410
    }
}
