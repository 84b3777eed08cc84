// Stand-in for the host's TD-LTE power vs time numeric display: the slot or subframe table (name,
// average power, width) and the burst's powers, times and pass/fail marks beneath it, as set.
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PvTNumericResultDisplayTddLte : MetricsDisplayBase {
        private readonly Label _values = new Label();
        private bool _showOffPowerTime, _showTransientPeriod;
        private DisplayPattern _pattern;

        public PvTNumericResultDisplayTddLte() {
            SlotTable = new FlickerFreeListView { Dock = DockStyle.Fill, BackColor = Color.Black, ForeColor = Color.White };
            SlotTable.Columns.Add("Slot", 120);
            SlotTable.Columns.Add("Avg Power", 140);
            SlotTable.Columns.Add("Width", 140);
            _values.Dock = DockStyle.Bottom;
            _values.Height = 80;
            _values.ForeColor = Color.White;
            Controls.Add(SlotTable);
            Controls.Add(_values);
            DirtyMarker = new SimpleTextDisplay("*", 0, 0, 10, 10);
        }

        public FlickerFreeListView SlotTable { get; private set; }
        public SimpleTextDisplay DirtyMarker { get; private set; }

        public Color MetricsAquaColor { get; set; }
        public Color MetricsBackColor { get; set; }
        public Color MetricsRedColor { get; set; }
        public Color MetricsTextColor { get; set; }
        public Color MetricsYellowColor { get; set; }

        private double _mean, _meanSecond, _off, _offAfter, _offTime, _max, _min, _burstWidth, _triggerDiff, _rampUp, _rampDown;
        private string _offUnit = string.Empty;
        private bool _offFail, _rampUpFail, _rampDownFail;
        public double MeanPowerAnnotValue { get { return _mean; } set { _mean = value; ShowValues(); } }
        public double MeanPowerSecondAnnotValue { get { return _meanSecond; } set { _meanSecond = value; ShowValues(); } }
        public double OffPowerAnnotValue { get { return _off; } set { _off = value; ShowValues(); } }
        public double OffPowerAfterAnnotValue { get { return _offAfter; } set { _offAfter = value; ShowValues(); } }
        public double OffPowerTimeAnnotValue { get { return _offTime; } set { _offTime = value; ShowValues(); } }
        public double MaxPowerAnnotValue { get { return _max; } set { _max = value; ShowValues(); } }
        public double MinPowerAnnotValue { get { return _min; } set { _min = value; ShowValues(); } }
        public double BurstWidthTimeAnnotValue { get { return _burstWidth; } set { _burstWidth = value; ShowValues(); } }
        public double TriggerDiffTimeAnnotValue { get { return _triggerDiff; } set { _triggerDiff = value; ShowValues(); } }
        public double RampUpTimeAnnotValue { get { return _rampUp; } set { _rampUp = value; ShowValues(); } }
        public double RampDownTimeAnnotValue { get { return _rampDown; } set { _rampDown = value; ShowValues(); } }
        /// <summary>The unit suffix of the off power ("/MHz" for a density).</summary>
        public string OffPowerUnit_TxtDsply { get { return _offUnit; } set { _offUnit = value ?? string.Empty; ShowValues(); } }
        public bool OffPowerFail { get { return _offFail; } set { _offFail = value; ShowValues(); } }
        public bool RampUpTimeFail { get { return _rampUpFail; } set { _rampUpFail = value; ShowValues(); } }
        public bool RampDownTimeFail { get { return _rampDownFail; } set { _rampDownFail = value; ShowValues(); } }

        public void DisplayOffPowerTime(bool show) { _showOffPowerTime = show; ShowValues(); }
        public void DisplayTransientPeriodLabel(bool show) { _showTransientPeriod = show; ShowValues(); }
        public void SetSignalUnderTest(DisplayPattern pattern) { _pattern = pattern; ShowValues(); }

        /// <summary>Shows one row a slot or subframe.</summary>
        public void SetSlotTableValue(PvTNumericResultTableMemberTddLte[] rows) {
            SlotTable.BeginUpdate();
            SlotTable.Items.Clear();
            foreach (PvTNumericResultTableMemberTddLte row in rows)
                SlotTable.Items.Add(new ListViewItem(new[] {
                    row.SlotName,
                    row.AvgPwrAbs.ToString("0.00", CultureInfo.InvariantCulture) + " dBm",
                    (row.SlotWidth * 1e6).ToString("0.00", CultureInfo.InvariantCulture) + " us" }));
            SlotTable.EndUpdate();
            ShowValues();
        }

        private static string Fail(bool fail) { return fail ? " (Fail)" : string.Empty; }

        private void ShowValues() {
            string text = string.Format(CultureInfo.InvariantCulture,
                "Mean {0:0.00} dBm  Off {1:0.00} dBm{2}{3}  Max {4:0.00} dBm  Min {5:0.00} dBm\nBurst width {6:0.00} us  Trigger diff {7:0.00} us  Ramp up {8:0.00} us{9}  Ramp down {10:0.00} us{11}",
                _mean, _off, _offUnit, Fail(_offFail), _max, _min, _burstWidth * 1e6, _triggerDiff * 1e6, _rampUp * 1e6, Fail(_rampUpFail), _rampDown * 1e6, Fail(_rampDownFail));
            if (_pattern != DisplayPattern.TDD_Common)
                text += string.Format(CultureInfo.InvariantCulture, "\nMean (2nd) {0:0.00} dBm  Off after {1:0.00} dBm{2}", _meanSecond, _offAfter, _offUnit);
            if (_showOffPowerTime)
                text += string.Format(CultureInfo.InvariantCulture, "  Off power time {0:0.00} us", _offTime * 1e6);
            if (_showTransientPeriod)
                text += "  (transient period excluded)";
            _values.Text = text;
        }
    }
}
