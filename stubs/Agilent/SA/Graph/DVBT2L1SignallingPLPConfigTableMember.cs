// Stand-in for the host's DVBT2L1SignallingPLPConfigTableMember: one PLP's row of the L1 signalling table, its fields as shown.
namespace Agilent.SA.Graph {
    public struct DVBT2L1SignallingPLPConfigTableMember {
        public string ID, Type, PayloadType, GroupID, FEC_Type, ModFormat, ConstellationRotation, Code_Rate, FEC_Block, Start, TimeILLen, TimeILType, Static;
    }
}
