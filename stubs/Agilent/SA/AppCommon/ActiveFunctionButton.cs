// Stand-in for the host's ActiveFunctionButton: an active-function key control, with its binary (Auto/Man) readout shown or hidden.
namespace Agilent.SA.AppCommon {
    [System.ComponentModel.DesignerCategory("")]
    public class ActiveFunctionButton : SoftKey {
        public bool BinaryDataVisible { get; set; }
        /// <summary>Which half of a two-way key is lit (kept).</summary>
        public bool BinaryToggle { get; set; }
        /// <summary>The two words of the binary readout (Auto/Man, On/Off) and which one is lit.</summary>
        public string BinaryLeftText { get; set; }
        public string BinaryRightText { get; set; }
    }
}
