// Stand-in for the VSA LTE library's PUCCH channel of an uplink user: its allocations and couplings.
namespace Agilent.Vsa.LTE {
    public class _LtePUCCH : LteObject {
        public _LteAllocations Allocations { get; } = new LteAllocations { IsPUCCH = true };
        public bool Active { get; set; }
        public bool RBStartCouple { get; set; } = true;
        public bool PowerBoostCouple { get; set; } = true;
        public bool DmrsGroupCouple { get; set; } = true;
        public bool DmrsPowerBoostCouple { get; set; } = true;
        public bool CyclicShiftCouple { get; set; } = true;
        public bool OSCouple { get; set; } = true;
        public bool FormatCouple { get; set; } = true;
        public bool N1Couple { get; set; } = true;
        public bool N3Couple { get; set; } = true;
    }
}
