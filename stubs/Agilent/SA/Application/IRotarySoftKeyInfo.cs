// Stand-in for the host's IRotarySoftKeyInfo: a toggle key that steps its bound boolean or enum parameter through its elements.
using Agilent.SA.AppCommon;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public interface IRotarySoftKeyInfo : ISoftKeyInfo {
        RotaryStyle ButtonStyle { get; set; }
        IBooleanParameter SelectedBooleanParameter { get; set; }
        IEnumParameter SelectedEnumParameter { get; set; }
        void AddElement(string label, object value);
        /// <summary>Adds each member of the enum parameter as an element, labelled with the member's display name.</summary>
        void AddElement(IEnumParameter param);
        void AddElement(params System.Enum[] values);
        void CreateSoftKey();
        /// <summary>The labels of the elements, in order (elements with no value yet are added).</summary>
        System.Collections.Generic.List<string> RotaryTexts { get; set; }
    }
}
