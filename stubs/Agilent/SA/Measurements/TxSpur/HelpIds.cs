// Stand-in for the host's GSM and EDGE help topic numbers of the Y axis and IF gain keys: a number a topic.
namespace Agilent.SA.Measurements.TxSpur {
    public static class GSMHArdKeyHelps { public const int YAxisConfig = 15540; }
    public static class EdgeHArdKeyHelps { public const int YAxisConfig = 12040; }
    public static class GSMSoftKeyHelps {
        public const int YAxisConfig_REFVAL = 15541, YAxisConfig_SCALEPERDIV = 15542, YAxisConfig_REFPOSITION = 15543, YAxisConfig_AUTOSCALING = 15544;
    }
    public static class EdgeSoftKeyHelps {
        public const int YAxisConfig_REFVAL = 12041, YAxisConfig_SCALEPERDIV = 12042, YAxisConfig_REFPOSITION = 12043, YAxisConfig_AUTOSCALING = 12044;
    }
    public static class GsmIfGainHelpIDs {
        public const int GeneralIfGainView = 15545, IfGainAuto = 15546, IfGainHighGain = 15547, IfGainLowGain = 15548;
    }
    public static class EdgeIfGainHelpIDs {
        public const int GeneralIfGain = 12045, IfGainAuto = 12046, IfGainHighGain = 12047, IfGainLowGain = 12048;
    }
}
