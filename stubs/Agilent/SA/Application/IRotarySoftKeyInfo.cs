// Stand-in for the host's IRotarySoftKeyInfo: a toggle key that steps its bound boolean or enum parameter through its elements.
using Agilent.SA.AppCommon;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public interface IRotarySoftKeyInfo : ISoftKeyInfo {
        RotaryStyle ButtonStyle { get; set; }
        IBooleanParameter SelectedBooleanParameter { get; set; }
        IEnumParameter SelectedEnumParameter { get; set; }
        void AddElement(string label, object value);
        void CreateSoftKey();
    }
}
