// Stand-in for the host's ActiveFunctionButton: an active-function key control, with its binary (Auto/Man) readout shown or hidden.
namespace Agilent.SA.AppCommon {
    [System.ComponentModel.DesignerCategory("")]
    public class ActiveFunctionButton : SoftKey {
        public bool BinaryDataVisible { get; set; }
    }
}
