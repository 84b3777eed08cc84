// Stand-in for the host's internal preamp panel: Off, Low and Full buttons that set the
// measurement's "Internal Preamp Mode" (and "Internal Preamp" on or off) when clicked; a soft panel of keys of its own.
using System;
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application.Controls {
    public class InternalPreampPanel : Agilent.SA.AppCommon.SoftPanel {
        private readonly IDataDictionary _data;

        public InternalPreampPanel(IDataDictionary data) {
            _data = data;
            OffButton = Make("Off", PreampMode.Off);
            LowButton = Make("Low Band", PreampMode.PreampLow);
            FullButton = Make("Full Range", PreampMode.PreampFull);
            Controls.AddRange(new Control[] { FullButton, LowButton, OffButton });
        }

        public Button OffButton { get; private set; }
        public Button LowButton { get; private set; }
        public Button FullButton { get; private set; }

        private Button Make(string text, PreampMode mode) {
            Button button = new Button { Text = text, Tag = mode, Dock = DockStyle.Top };
            button.Click += (s, e) => {
                Keysight.SA.Data.IDataObject m = _data == null ? null : _data["Internal Preamp Mode"] as Keysight.SA.Data.IDataObject;
                if (m != null) m.Value = mode;
                Keysight.SA.Data.IDataObject on = _data == null ? null : _data["Internal Preamp"] as Keysight.SA.Data.IDataObject;
                if (on != null) on.Value = mode != PreampMode.Off;
            };
            return button;
        }
    }
}
