// Stand-in for the VSA LTE library's downlink user: its name, allocations, codewords and couplings.
namespace Agilent.Vsa.LTE {
    public class _LteDownlinkUser : LteObject {
        public string Name { get; set; } = "User";
        public _LteAllocations Allocations { get; } = new LteAllocations();
        public bool CW0Enable { get; set; } = true;
        public bool CW1Enable { get; set; }
        public bool UERSActive { get; set; }
        public bool ModTypeCouple { get; set; } = true;
        public bool PowerBoostCouple { get; set; } = true;
        public bool CW1ModTypeCouple { get; set; } = true;
        public bool CW1PowerBoostCouple { get; set; } = true;
        public bool PerAntennaEPRECouple { get; set; } = true;
    }
}
