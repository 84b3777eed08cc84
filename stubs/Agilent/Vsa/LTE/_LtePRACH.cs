// Stand-in for the VSA LTE library's PRACH of an uplink user.
namespace Agilent.Vsa.LTE {
    public class _LtePRACH : LteObject {
        public bool Active { get; set; }
    }
}
