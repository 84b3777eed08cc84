// Stand-in for the host's ORFS carrier information row: one carrier's frequency and power as shown texts.
namespace Agilent.SA.Graph {
    public struct OrfsCarrierInfoTableMember {
        public string CarrierFreq;
        public string CarrierPwr;
        public string CarrierPwrRefType;
        public string Index;
        public string OffsetFreq;
        public string PwrPresent;
        public string RefCarrierPwr;
        public string RefCarrierPwr2;
        public string RefCarrierPwr3;
    }
}
