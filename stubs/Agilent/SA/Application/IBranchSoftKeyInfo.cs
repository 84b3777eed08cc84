// Stand-in for the host's IBranchSoftKeyInfo: a key that opens another soft panel (its BranchContext) through the panel manager;
// in a one-of-N group it shows as chosen while the bound value is among its ButtonData.
using Agilent.SA.AppCommon;

namespace Agilent.SA.Application {
    public interface IBranchSoftKeyInfo : ISoftKeyInfo, IOneOfNSelectionInfo {
        BranchStyle ButtonStyle { get; set; }
        System.Collections.Generic.List<string> RotaryTexts { get; set; }
        SoftPanelActivationInfo BranchContext { get; set; }
        string IndirectText { get; set; }
        OneOfNMenuInfo OneOfNMenuInfo { get; set; }
        bool AutoExpandOneOfNMenu { get; set; }
    }
}
