// Stand-in for the host's message lookup: turns a soft-key key name into its label, and passes a catalog message through.
namespace Agilent.SA.Application {
    public static class ApplicationResourceHelper {
        /// <summary>Key names of soft-key labels held in SoftpanelResources.</summary>
        public static class SoftpanelKeys {
            public const string AbsLimitLevel = "AbsLimitLevel";
            public const string XScale = "XScale";
            public const string ApplyLevel = "ApplyLevel";
            public const string CarrierRbw = "CarrierRbw";
            public const string Custom = "Custom";
            public const string DirectTime = "DirectTime";
            public const string Examine = "Examine";
            public const string Fast = "Fast";
            public const string Freq = "Freq";
            public const string FreqList = "FreqList";
            public const string FullFrameMod = "FullFrameMod";
            public const string LessThan1800Khz = "LessThan1800Khz";
            public const string MeasBw = "MeasBw";
            public const string MeasMethod = "MeasMethod";
            public const string MinFreqUsing = "MinFreqUsing";
            public const string ModAndSwitch = "ModAndSwitch";
            public const string ModAvg = "ModAvg";
            public const string ModBw = "ModBw";
            public const string ModOffsAndLim = "ModOffsAndLim";
            public const string MoreThan1800Khz = "MoreThan1800Khz";
            public const string MultiOffset = "MultiOffset";
            public const string Noise = "Noise";
            public const string Offset = "Offset";
            public const string OffsetAndLimits = "OffsetAndLimits";
            public const string OffsetFreq = "OffsetFreq";
            public const string OffsetFreqList = "OffsetFreqList";
            public const string OffsetRbw = "OffsetRbw";
            public const string PhNoiseOpt_FastTuning = "PhNoiseOpt_FastTuning";
            public const string PhNoiseOpt_WideOffset = "PhNoiseOpt_WideOffset";
            public const string RefPwrAvg = "RefPwrAvg";
            public const string RelLimitLevel = "RelLimitLevel";
            public const string ResBw = "ResBw";
            public const string RfEnvelope = "RfEnvelope";
            public const string Short = "Short";
            public const string SingleOffset = "SingleOffset";
            public const string Standard = "Standard";
            public const string SwOffsAndLim = "SwOffsAndLim";
            public const string Swept = "Swept";
            public const string SwitchBw = "SwitchBw";
            public const string SwpSpectrum = "SwpSpectrum";
            public const string Wideband = "Wideband";
            public const string ApplyCustom = "ApplyCustom";
            public const string MeasType = "MeasType";
            public const string Limit = "Limit";
            public const string HighGain = "HighGain";
            public const string AvgBurst = "AvgBurst";
            public const string BurstSync = "BurstSync";
            public const string Custm = "Custm";
            public const string Estimated = "Estimated";
            public const string Length = "Length";
            public const string LimitMask = "LimitMask";
            public const string LimitTest = "LimitTest";
            public const string LowGain = "LowGain";
            public const string FastAvg = "FastAvg";
            public const string FastPeakDet = "FastPeakDet";
            public const string Modulation = "Modulation";
            public const string Switching = "Switching";
            public const string Man = "Man";
            public const string Mask = "Mask";
            public const string MeasTime = "MeasTime";
            public const string None = "None";
            public const string PwrAvg = "PwrAvg";
            public const string RefPower = "RefPower";
            public const string RefPwrOffset = "RefPwrOffset";
            public const string RfAmptd = "RfAmptd";
            public const string Rms = "Rms";
            public const string Slot = "Slot";
            public const string Slots = "Slots";
            public const string Std = "Std";
            public const string SymbEven = "SymbEven";
            public const string SymbNotEven = "SymbNotEven";
            public const string Tailbits = "Tailbits";
            public const string Timeslot = "Timeslot";
            public const string TrainingSeq = "TrainingSeq";
            public const string UsefulPart = "UsefulPart";
            public const string Video = "Video";
            public const string Frequency = "Frequency";
            public const string CenterFreq = "CenterFreq";
            public const string LogPwrAvg = "LogPwrAvg";
            public const string Midamble = "Midamble";
            public const string RefPwrType = "RefPwrType";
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
            public const string Bw = "Bw";
            public const string DigitalIFBw = "DigitalIFBw";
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
