// Stand-in for the VSA LTE library's uplink user: its PUSCH, PUCCH, SRS and PRACH.
namespace Agilent.Vsa.LTE {
    public class _LteUplinkUser : LteObject {
        public string Name { get; set; } = "User";
        public _LtePUSCH PUSCH { get; } = new _LtePUSCH();
        public _LtePUCCH PUCCH { get; } = new _LtePUCCH();
        public _LteSRS SRS { get; } = new _LteSRS();
        public _LtePRACH PRACH { get; } = new _LtePRACH();
    }
}
