// Stand-in for the host's iDEN demodulation name strings: the data-dictionary keys of the measurement settings.
namespace Agilent.SA.Measurements.Model.VSA {
    /// <summary>
    /// Gives the iDEN demodulation settings their data-dictionary keys, each the setting's name
    /// after an IdenDemod_ prefix.
    /// </summary>
    public static class NameStringDemodIden {
        public const string BERLimit = "IdenDemod_BERLimit";
        public const string ExtFreqLockRange = "IdenDemod_ExtFreqLockRange";
        public const string FilterAlpha = "IdenDemod_FilterAlpha";
        public const string InclDroop = "IdenDemod_InclDroop";
        public const string InclSyncPilotSyms = "IdenDemod_InclSyncPilotSyms";
        public const string MqualLimit = "IdenDemod_MqualLimit";
        public const string Normalize = "IdenDemod_Normalize";
        public const string PilotTrk = "IdenDemod_PilotTrk";
        public const string PresetToStd = "IdenDemod_PresetToStd";
        public const string PresetView = "IdenDemod_PresetView";
        public const string ResLen = "IdenDemod_ResLen";
        public const string SearchLen = "IdenDemod_SearchLen";
        public const string Slot = "IdenDemod_Slot";
        public const string Subchan = "IdenDemod_Subchan";
        public const string TestBer = "IdenDemod_TestBer";
        public const string TestEvm = "IdenDemod_TestEvm";
        public const string TestPvt = "IdenDemod_TestPvt";
        public const string TimeScaleFactor = "IdenDemod_TimeScaleFactor";
        public const string UIWCarrier = "IdenDemod_UIWCarrier";
    }
}
