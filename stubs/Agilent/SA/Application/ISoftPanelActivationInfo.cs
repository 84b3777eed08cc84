// Stand-in for the host's ISoftPanelActivationInfo: what opens a soft panel, seen through its interface. Here
// it wraps an activation info and converts to and from one, so it goes wherever a panel is branched to.
namespace Agilent.SA.Application {
    public class ISoftPanelActivationInfo {
        private readonly SoftPanelActivationInfo _info;

        private ISoftPanelActivationInfo(SoftPanelActivationInfo info) {
            _info = info;
        }

        public static implicit operator ISoftPanelActivationInfo(SoftPanelActivationInfo info) {
            return info == null ? null : new ISoftPanelActivationInfo(info);
        }

        public static implicit operator SoftPanelActivationInfo(ISoftPanelActivationInfo info) {
            return info == null ? null : info._info;
        }
    }
}
