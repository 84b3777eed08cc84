// Stand-in for the VSA LTE library's uplink user list.
namespace Agilent.Vsa.LTE {
    public class _LteUplinkUsers : LteList<_LteUplinkUser> {
    }
}
