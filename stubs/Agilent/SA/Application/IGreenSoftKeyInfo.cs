// Stand-in for the host's IGreenSoftKeyInfo: a highlighted action key (such as mode preset) that runs its Click handlers.
using Agilent.SA.AppCommon;

namespace Agilent.SA.Application {
    public interface IGreenSoftKeyInfo : ISoftKeyInfo {
        GreenButtonStyle ButtonStyle { get; set; }
    }
}
