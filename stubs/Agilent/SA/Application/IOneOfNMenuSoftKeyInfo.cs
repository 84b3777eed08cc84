// Stand-in for the host's IOneOfNMenuSoftKeyInfo: a key showing a parameter's choice, with the menu of labelled choices it offers.
using Agilent.SA.AppCommon;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public interface IOneOfNMenuSoftKeyInfo : ISoftKeyInfo {
        OneOfNBranchStyle ButtonStyle { get; set; }
        SoftPanelActivationInfo BranchContext { get; set; }
        string MenuTitle { get; set; }
        IParameter Param { get; set; }
        void Add(string label, object value);
        void SetMultilineReadback(params string[] lines);
    }
}
