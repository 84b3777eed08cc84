// Stand-in for the host's green key: a press runs its Click handlers.
using Agilent.SA.AppCommon;

namespace Agilent.SA.Application {
    public class GreenSoftKeyInfo : SoftKeyInfo, IGreenSoftKeyInfo {
        public GreenButtonStyle ButtonStyle { get; set; }
    }
}
