// Stand-in for the host's carrier information table: a grid with one row a carrier (offset or
// absolute frequency, integration bandwidth, filter, power present, parameter set, sub-block, density, power); rows
// follow Count, and each row's fields write its cells.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    public class CarrierInfoTable : DataGridView {
        public enum CarrierFreqAnnotType {
            Absolute,
            Offset,
        }

        private static readonly string[] Columns = { "Carrier", "Freq", "Integ BW", "Filter", "Power Present", "Param Set", "Sub-block", "PSD", "Power" };
        private CarrierFreqAnnotType _freqType = CarrierFreqAnnotType.Offset;

        public CarrierInfoTable() {
            ReadOnly = true;
            AllowUserToAddRows = false;
            RowHeadersVisible = false;
            foreach (string c in Columns)
                base.Columns.Add(c.Replace(" ", ""), c);
            // The density column shows only where the screen turns it on (a PSD measurement), as it fills it only then.
            CarrierPSDVisible = false;
            UpdateHeader();
        }

        public int Count {
            get { return Rows.Count; }
            set {
                while (Rows.Count > value) Rows.RemoveAt(Rows.Count - 1);
                while (Rows.Count < value) Rows[Rows.Add()].Cells[0].Value = (Rows.Count).ToString();
            }
        }

        public Row this[int index] {
            get { return new Row(Rows[index]); }
        }

        public int SelectedIndex {
            get { return CurrentRow == null ? -1 : CurrentRow.Index; }
            set { ClearSelection(); if (value >= 0 && value < Rows.Count) Rows[value].Selected = true; }
        }

        public CarrierFreqAnnotType CarrierFreqType {
            get { return _freqType; }
            set { _freqType = value; UpdateHeader(); }
        }

        public bool ParamSetVisible { get { return base.Columns[5].Visible; } set { base.Columns[5].Visible = value; } }
        public bool CarrierPSDVisible { get { return base.Columns[7].Visible; } set { base.Columns[7].Visible = value; } }
        public bool ColumnVisibleSubBlockIndex { get { return base.Columns[6].Visible; } set { base.Columns[6].Visible = value; } }

        private void UpdateHeader() {
            base.Columns[1].HeaderText = _freqType == CarrierFreqAnnotType.Absolute ? "Freq" : "Offset";
        }

        /// <summary>One carrier's row: each field writes its cell.</summary>
        public class Row {
            private readonly DataGridViewRow _row;
            public Row(DataGridViewRow row) { _row = row; }
            private string Get(int i) { return _row.Cells[i].Value as string; }
            public string OffsetFreq { get { return Get(1); } set { _row.Cells[1].Value = value; } }
            public string IntegBW { get { return Get(2); } set { _row.Cells[2].Value = value; } }
            public string Filter { get { return Get(3); } set { _row.Cells[3].Value = value; } }
            public string PowerPresent { get { return Get(4); } set { _row.Cells[4].Value = value; } }
            public string ParamSetName { get { return Get(5); } set { _row.Cells[5].Value = value; } }
            public string SubBlockIndex { get { return Get(6); } set { _row.Cells[6].Value = value; } }
            public string CarrierPSD { get { return Get(7); } set { _row.Cells[7].Value = value; } }
            public string CarrierPower { get { return Get(8); } set { _row.Cells[8].Value = value; } }
        }
    }
}
