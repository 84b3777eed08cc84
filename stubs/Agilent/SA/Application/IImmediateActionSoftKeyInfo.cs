// Stand-in for the host's IImmediateActionSoftKeyInfo: a key that runs its Click handlers when pressed.
using Agilent.SA.AppCommon;

namespace Agilent.SA.Application {
    public interface IImmediateActionSoftKeyInfo : ISoftKeyInfo, IOneOfNSelectionInfo {
        ImmediateActionStyle ButtonStyle { get; set; }
        SoftPanelActivationInfo BranchContext { get; set; }
    }
}
