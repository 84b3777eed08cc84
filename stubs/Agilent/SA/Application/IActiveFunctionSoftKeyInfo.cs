// Stand-in for the host's IActiveFunctionSoftKeyInfo: a key that makes its parameter the active function and takes the value the user enters; it may also be one choice of a one-of-N list.
using Agilent.SA.AppCommon;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public interface IActiveFunctionSoftKeyInfo : IOneOfNSelectionInfo {
        ActiveFunctionStyle ButtonStyle { get; set; }
        /// <summary>Makes the key's control now, before the panel is shown.</summary>
        void CreateSoftKey();
        IParameter SelectedDataParameter { get; set; }
        /// <summary>Text shown for the value instead of the parameter's own; null shows the parameter.</summary>
        string DataText { get; set; }
        IBooleanParameter SelectedBooleanParameter { get; set; }
        /// <summary>The enum a dual (binary) active key toggles, as Abs/Rel.</summary>
        Keysight.SA.Data.IEnumParameter SelectedEnumParameter { get; set; }
        string BinaryLeftText { get; set; }
        string BinaryRightText { get; set; }
        bool BinaryToggle { get; set; }
        bool BinaryVisible { get; set; }
        /// <summary>Parses text such as "1 GHz", "1e9", "-10 dBm" or "10 ms" and writes it to the bound parameter, within its limits.</summary>
        void EnterValue(string text);
        /// <summary>A panel the key opens when pressed; null opens none.</summary>
        SoftPanelActivationInfo BranchContext { get; set; }
    }
}
