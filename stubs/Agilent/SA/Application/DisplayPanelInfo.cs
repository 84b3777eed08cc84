// Stand-in for the host's DisplayPanelInfo: the base of the Display panel, with its display-line key and branch keys the measurement adds.
using Agilent.SA.AppCommon;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public class DisplayPanelInfo : SoftPanelInfo {
        public DisplayPanelInfo(IDataDictionary data, MeasurementViewContainer theView) : base(data, theView) {
            AddKeys();
        }

        /// <summary>Builds the panel's keys: the display-line key, hidden until the measurement binds it.</summary>
        protected virtual void AddKeys() {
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
    }
}
