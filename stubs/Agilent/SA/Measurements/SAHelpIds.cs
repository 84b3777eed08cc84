// Stand-in for the host's help topic ids of the multi-standard radio (MSR) setup menus (the topics named).
namespace Agilent.SA.Measurements {
    public static class SAHelpIds {
        public const int LteMeasSetupSoftkeys = 45100;
        public const int LteMeasSetupSoftkeysAllocationBreakPt = 45101;
        public const int LteMeasSetupSoftkeysBW = 45102;
        public const int LteMeasSetupSoftkeysCDMA = 45103;
        public const int LteMeasSetupSoftkeysCDMAFormatParameterList = 45104;
        public const int LteMeasSetupSoftkeysCDMAName = 45105;
        public const int LteMeasSetupSoftkeysCDMASelectcdma2000 = 45106;
        public const int LteMeasSetupSoftkeysEVDO = 45107;
        public const int LteMeasSetupSoftkeysEVDOName = 45108;
        public const int LteMeasSetupSoftkeysEVDOSelect1xEVDO = 45109;
        public const int LteMeasSetupSoftkeysFormat = 45110;
        public const int LteMeasSetupSoftkeysGSM = 45111;
        public const int LteMeasSetupSoftkeysGSMFormatParameterList = 45112;
        public const int LteMeasSetupSoftkeysGSMName = 45113;
        public const int LteMeasSetupSoftkeysGSMSelectGSM = 45114;
        public const int LteMeasSetupSoftkeysNonContiguous = 45115;
        public const int LteMeasSetupSoftkeysRadio = 45116;
        public const int LteMeasSetupSoftkeysTDSCDMA = 45117;
        public const int LteMeasSetupSoftkeysTDSCDMAFormatParameterList = 45118;
        public const int LteMeasSetupSoftkeysTDSCDMAName = 45119;
        public const int LteMeasSetupSoftkeysTDSCDMASelectTDSCDMA = 45120;
        public const int LteMeasSetupSoftkeysWCDMA = 45121;
        public const int LteMeasSetupSoftkeysWCDMAFormatParameterList = 45122;
        public const int LteMeasSetupSoftkeysWCDMAName = 45123;
        public const int LteMeasSetupSoftkeysWCDMASelectWCDMA = 45124;
    }
}
