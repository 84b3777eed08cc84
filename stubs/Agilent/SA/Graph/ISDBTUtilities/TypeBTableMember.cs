// Stand-in for the host's ISDB-T Type B segment table row (segment, centre sub-channel, frequency difference, frequency, modulation).
namespace Agilent.SA.Graph.ISDBTUtilities {
    public struct TypeBTableMember {
        public string SegIndex, CtrSubChan, CFDiff, CF, ModFormat;
    }
}
