// Stand-in for the host's IOneOfNMenuSoftKeyInfo: a key showing a parameter's choice, with the menu of labelled choices (and sub-menu or blank keys) it offers.
using System.Drawing;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public interface IOneOfNMenuSoftKeyInfo : ISoftKeyInfo, IBranchInfo {
        OneOfNBranchStyle ButtonStyle { get; set; }
        new SoftPanelActivationInfo BranchContext { get; set; }
        string MenuTitle { get; set; }
        /// <summary>Whether (1) or not (0) choosing an entry returns to the panel the menu was opened from.</summary>
        AutoReturnValue AutoReturn { get; set; }
        IParameter Param { get; set; }
        /// <summary>The menu's entries (a List of object): each choice as its { value, label } pair, each key of its own as that key.</summary>
        System.Collections.Generic.List<object> Key { get; }
        /// <summary>The menu's choice keys as a panel (their enabled states hold for the menu).</summary>
        OneOfNMenuInfo OneOfNMenuInfo { get; }
        /// <summary>Adds a choice: the value written to Param, its label lines, its supplemental text and help.</summary>
        void Add(object value, string label, string label2 = null, string supplemental = null, int helpContext = -1, Image image = null);
        void Add(object value, string label, int helpContext);
        void Add(object value, string label, string label2, int helpContext);
        /// <summary>Adds a key of its own to the menu: a sub-menu key, or a blank key.</summary>
        void Add(ISoftKeyInfo key);
        void SetMultilineReadback(params string[] lines);
        string Readback1 { get; set; }
        string Readback2 { get; set; }
        /// <summary>Shows the readback of the bound parameter's value again.</summary>
        void RefreshReadback();
        /// <summary>A choice labelled with the value's own name.</summary>
        void Add(object value, int helpContext);
        /// <summary>Adds a choice labelled with its value.</summary>
        void Add(object value);
        /// <summary>Puts the menu's name, title, style and labels into effect.</summary>
        void ApplyProperties();
    }
}
