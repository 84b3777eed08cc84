// Stand-in for the host's DisplayPanelInfo: the base of the Display panel, with its display-line key and branch keys the measurement adds.
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public class DisplayPanelInfo : SoftPanelInfo {
        public DisplayPanelInfo(IDataDictionary data, MeasurementViewContainer theView) : base(data, theView) {
            Name = "Display";
            Title = "Display";
            DisplayLineSoftkey = new ActiveFunctionSoftKeyInfo();
            DisplayLineSoftkey.SetMultilineLabels("Display Line");
            DisplayLineSoftkey.Visible = false;
            Add(DisplayLineSoftkey);
            ActiveFunction = DisplayLineSoftkey;
        }

        /// <summary>The display-line key; hidden until the measurement binds it.</summary>
        public IActiveFunctionSoftKeyInfo DisplayLineSoftkey { get; protected set; }

        /// <summary>Adds a branch key with the style and label that opens the context and runs the click handler (either may be null).</summary>
        protected IBranchSoftKeyInfo AddBranchKey(BranchStyle style, string label, SoftPanelActivationInfo context, EventHandler click) {
            IBranchSoftKeyInfo key = new BranchSoftKeyInfo();
            key.ButtonStyle = style;
            key.SetMultilineLabels(label);
            key.BranchContext = context;
            key.Click = click;
            Add(key);
            return key;
        }
    }
}
