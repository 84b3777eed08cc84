// Stand-in for the host's DVBT2PLPConfigTableMember: one PLP's row of the PLP configuration table, its fields as shown.
namespace Agilent.SA.Graph {
    public struct DVBT2PLPConfigTableMember {
        public string PLPID, PLPName, PLPGroupID, FECType, ModType, Rotation, CodeRate, FECBlock;
    }
}
