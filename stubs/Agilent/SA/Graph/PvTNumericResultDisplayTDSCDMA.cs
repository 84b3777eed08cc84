// Stand-in for the host's TD-SCDMA power vs time numeric display: the slot table (name, average
// power, width) and the burst's power and timing values beneath it.
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PvTNumericResultDisplayTDSCDMA : MetricsDisplayBase {
        private readonly Label _values = new Label();

        public PvTNumericResultDisplayTDSCDMA() {
            SlotTable = new FlickerFreeListView { Dock = DockStyle.Fill, BackColor = Color.Black, ForeColor = Color.White };
            SlotTable.Columns.Add("Slot", 120);
            SlotTable.Columns.Add("Avg Power", 140);
            SlotTable.Columns.Add("Width", 140);
            _values.Dock = DockStyle.Bottom;
            _values.Height = 60;
            _values.ForeColor = Color.White;
            Controls.Add(SlotTable);
            Controls.Add(_values);
            MeanPowerAnnotValue = new TextDisplay("Mean Power", "dBm");
            OffPowerAnnotValue = new TextDisplay("Off Power", "dBm");
            MaxPowerAnnotValue = new TextDisplay("Max Power", "dBm");
            MinPowerAnnotValue = new TextDisplay("Min Power", "dBm");
            DirtyMarker = new SimpleTextDisplay("*", 0, 0, 10, 10);
        }

        public FlickerFreeListView SlotTable { get; private set; }
        public SimpleTextDisplay DirtyMarker { get; private set; }

        public TextDisplay MeanPowerAnnotValue { get; private set; }
        public TextDisplay OffPowerAnnotValue { get; private set; }
        public TextDisplay MaxPowerAnnotValue { get; private set; }
        public TextDisplay MinPowerAnnotValue { get; private set; }

        private double _burstWidth, _triggerDiff, _rampUp, _rampDown;
        public double BurstWidthTimeAnnotValue { get { return _burstWidth; } set { _burstWidth = value; ShowValues(); } }
        public double TriggerDiffTimeAnnotValue { get { return _triggerDiff; } set { _triggerDiff = value; ShowValues(); } }
        public double RampUpTimeAnnotValue { get { return _rampUp; } set { _rampUp = value; ShowValues(); } }
        public double RampDownTimeAnnotValue { get { return _rampDown; } set { _rampDown = value; ShowValues(); } }

        public Color MetricsAquaColor { get; set; }
        public Color MetricsBackColor { get; set; }
        public Color MetricsRedColor { get; set; }
        public Color MetricsTextColor { get; set; }
        public Color MetricsYellowColor { get; set; }

        /// <summary>Shows one row a slot.</summary>
        public void SetSlotTableValue(PvTNumericResultTableMemberTDSCDMA[] rows) {
            SlotTable.BeginUpdate();
            SlotTable.Items.Clear();
            foreach (PvTNumericResultTableMemberTDSCDMA row in rows)
                SlotTable.Items.Add(new ListViewItem(new[] {
                    row.SlotName,
                    row.AvgPwrAbs.ToString("0.00", CultureInfo.InvariantCulture) + " dBm",
                    (row.SlotWidth * 1e6).ToString("0.00", CultureInfo.InvariantCulture) + " us" }));
            SlotTable.EndUpdate();
            ShowValues();
        }

        private void ShowValues() {
            _values.Text = string.Format(CultureInfo.InvariantCulture,
                "Mean {0}  Off {1}  Max {2}  Min {3}\nBurst width {4:0.00} us  Trigger diff {5:0.00} us  Ramp up {6:0.00} us  Ramp down {7:0.00} us",
                MeanPowerAnnotValue.FormatedString, OffPowerAnnotValue.FormatedString, MaxPowerAnnotValue.FormatedString, MinPowerAnnotValue.FormatedString,
                _burstWidth * 1e6, _triggerDiff * 1e6, _rampUp * 1e6, _rampDown * 1e6);
        }
    }
}
