// Stand-in for the VSA LTE library's downlink user list.
namespace Agilent.Vsa.LTE {
    public class _LteDownlinkUsers : LteList<_LteDownlinkUser> {
    }
}
