// Stand-in for the VSA LTE library's PUSCH channel of an uplink user: its allocations and couplings.
namespace Agilent.Vsa.LTE {
    public class _LtePUSCH : LteObject {
        public _LteAllocations Allocations { get; } = new LteAllocations { IsPUSCH = true };
        public bool Active { get; set; } = true;
        public bool RBStartCouple { get; set; } = true;
        public bool RBEndCouple { get; set; } = true;
        public bool ModTypeCouple { get; set; } = true;
        public bool PowerBoostCouple { get; set; } = true;
        public bool DmrsGroupCouple { get; set; } = true;
        public bool DmrsSeqCouple { get; set; } = true;
        public bool DmrsCyclicShiftCouple { get; set; } = true;
        public bool DmrsPowerBoostCouple { get; set; } = true;
        public bool MirroringCouple { get; set; } = true;
    }
}
