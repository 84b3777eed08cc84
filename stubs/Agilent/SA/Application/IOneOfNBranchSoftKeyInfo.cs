// Stand-in for the host's IOneOfNBranchSoftKeyInfo: a key showing the current choice of a parameter that opens the panel of choices; it may also be one choice of a one-of-N list.
using Agilent.SA.AppCommon;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public interface IOneOfNBranchSoftKeyInfo : IOneOfNSelectionInfo {
        OneOfNBranchStyle ButtonStyle { get; set; }
        SoftPanelActivationInfo BranchContext { get; set; }
        string Readback1 { get; set; }
        string Readback2 { get; set; }
        dynamic SelectedDataParameter { get; set; }
        OneOfNMenuInfo OneOfNMenuInfo { get; set; }
        bool AutoExpandOneOfNMenu { get; set; }
        IEnumParameter SelectedEnumParameter { get; set; }
        void SetMultilineReadback(params string[] lines);
        void CreateSoftKey();
    }
}
