// Stand-in for the host's ISoftKeyInfo: what every soft key of a soft panel keeps, and how the start reads and presses it.
using System;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Application {
    public interface ISoftKeyInfo {
        string Name { get; set; }
        bool Enabled { get; set; }
        bool Visible { get; set; }
        bool UserEnabled { get; set; }
        /// <summary>The key's help number (panels give it signed or unsigned).</summary>
        HelpContextId HelpContext { get; set; }
        SoftKeyInfoPosition Position { get; set; }
        /// <summary>Whether the key shows on every page of its panel.</summary>
        bool InAllPages { get; set; }
        SoftKeyStates KeyState { get; set; }
        bool SelectedKeyState { get; set; }
        string LabelText1 { get; set; }
        string LabelText2 { get; set; }
        string LabelText3 { get; set; }
        string SupplementalText { get; set; }
        string SupplementalText2 { get; set; }
        object ButtonData { get; set; }
        /// <summary>The key's style, whichever style enum its kind of key takes.</summary>
        object ButtonStyle { get; set; }
        EventHandler Click { get; set; }
        EventHandler DisabledClick { get; set; }
        SoftKey SoftKey { get; }
        SoftPanelInfo PanelInfo { get; set; }
        void SetMultilineLabels(params string[] labels);
        // Sets the label lines from the resources PREFIX + "Label", "Label2", "Label3" that exist.
        void SetPropertiesFromResource(string prefix, System.Resources.ResourceManager resources);
        void SetMultilineSupplemental(params string[] lines);
        /// <summary>The key's label lines joined with a space.</summary>
        string Label { get; }
        /// <summary>What the key shows beside its label: the bound value, the selected choice, On/Off; "" when none.</summary>
        string StateText { get; }
        /// <summary>Presses the key as a user would.</summary>
        void Press();
        /// <summary>The value text the key shows in place of its bound value (null: the value).</summary>
        string DataText { get; set; }
        /// <summary>Shows the key's present properties on its button.</summary>
        void ApplyProperties();
    }
}
