// Stand-in for the host's message lookup: turns a soft-key key name into its label, and passes a catalog message through.
namespace Agilent.SA.Application {
    public static class ApplicationResourceHelper {
        /// <summary>Key names of soft-key labels held in SoftpanelResources.</summary>
        public static class SoftpanelKeys {
            public const string Auto = "Auto";
            public const string AvgType = "AverageType";
            public const string IfGain = "IfGain";
            public const string ColorAdjust = "ColorAdjust";
            public const string Infinity = "Infinity";
            public const string ColorAdjustBottomHue = "ColorAdjustBottomHue";
            public const string ColorAdjustRefHue = "ColorAdjustRefHue";
            public const string Off = "Off";
            public const string On = "On";
            public const string Position = "Position";
            public const string Advanced = "Advanced";
            public const string AvgMode = "AvgMode";
            public const string Exp = "Exp";
            public const string FilterType = "FilterType";
            public const string Flattop = "Flattop";
            public const string Gaussaian = "Gaussaian";
            public const string Limits = "Limits";
            public const string MeasPreset = "MeasPreset";
            public const string MeasSetup = "MeasSetup";
            public const string Pause = "Pause";
            public const string Repeat = "Repeat";
            public const string Resume = "Resume";
            public const string SweepCtrl = "SweepCtrl";
        }

        /// <summary>The English text of a message (the catalogs here hold English only).</summary>
        public static string GetEnglishMessage(string message) {
            return message;
        }

        /// <summary>The label of a SoftpanelKeys key; a message text from a catalog comes back as given.</summary>
        public static string GetMessage(string message) {
            if (string.IsNullOrEmpty(message)) {
                return message;
            }
            string label = ResourceCatalog.SoftpanelResources.ResourceManager.GetString(message, ResourceCatalog.SoftpanelResources.Culture);
            return label ?? message;
        }

    }
}
