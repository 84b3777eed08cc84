// Stand-in for the host's LTE measurement help contexts.
namespace Agilent.SA.Measurements.Lte {
    public static class MeasurementHelp {
        public const int LteDlAlloc = 900000;
        public const int LteDlAllocAdd = 900001;
        public const int LteDlAllocCW1ModFmt = 900002;
        public const int LteDlAllocCW1PowerBoost = 900003;
        public const int LteDlAllocDelete = 900004;
        public const int LteDlAllocFrameIndex = 900005;
        public const int LteDlAllocPerAntennaEPRE = 900006;
        public const int LteDlEdAllocModFmt = 900007;
        public const int LteDlEdAllocModFmt0 = 900008;
        public const int LteDlEdAllocModFmt1 = 900009;
        public const int LteDlEdAllocModFmt2 = 900010;
        public const int LteDlEdAllocModFmt3 = 900011;
        public const int LteDlEdAllocPower = 900012;
        public const int LteDlEdAllocRbEnd = 900013;
        public const int LteDlEdAllocRbStart = 900014;
        public const int LteDlEdAllocSlotEnd = 900015;
        public const int LteDlEdAllocSlotStart = 900016;
        public const int LteDlEdCw0Enable = 900017;
        public const int LteDlEdCw0Enable2 = 900018;
        public const int LteDlEdCw1Enable = 900019;
        public const int LteDlEdCw1Enable2 = 900020;
        public const int LteIncludeDecodePdsch = 900021;
        public const int LteIncludePDSCHUsers = 900022;
        public const int LteIncludeQAM16 = 900023;
        public const int LteIncludeQAM256 = 900024;
        public const int LteIncludeQAM64 = 900025;
        public const int LteIncludeQPSK = 900026;
        public const int LteIncludeUsers = 900027;
        public const int LteIncludeUsersPDSCHUser = 900028;
    }
}
