// Stand-in for the VSA LTE library's sounding reference signal of an uplink user.
namespace Agilent.Vsa.LTE {
    public class _LteSRS : LteObject {
        public bool Active { get; set; }
    }
}
