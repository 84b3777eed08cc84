// Stand-in for the host's CMMBLCHConfigTableMember: one logical channel's row of the CMMB channel configuration table, its fields as shown.
namespace Agilent.SA.Graph {
    public struct CMMBLCHConfigTableMember {
        public string LCHName;
        public string Range;
        public string ModType;
        public string RSCodeRate;
        public string LDPCCodeRate;
        public string Interleaving;
        public string Scramble;
    }
}
