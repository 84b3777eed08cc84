// Stand-in for the host's value item of a graph: a label, a value with its format and unit (or a string formatted outside), drawn in its box.
using System.Globalization;

using YUnitType = Agilent.SA.Types.YUnitType;

namespace Agilent.SA.Graph {
    public class TextDisplay : SimpleTextDisplay {
        private double _value = double.NaN;

        public TextDisplay(string name, string unit) : this(name, unit, 0, 0, 0, 0) {
        }

        /// <summary>A value item placed at x, y, its box sized to its text.</summary>
        public TextDisplay(string name, string unit, int x, int y) : this(name, unit, x, y, 0, 0) {
        }

        public TextDisplay(string name, string unit, int x, int y, int width) : this(name, unit, x, y, width, 0) {
        }

        public TextDisplay(string name, string unit, int x, int y, int width, int height) : base(name, x, y, width, height) {
            Unit = unit;
            FormatType = "N2";
        }

        // Unset, the unit is that of UnitOf (a graph's Y reference reads its Y unit).
        public string Unit { get { return string.IsNullOrEmpty(_unit) && UnitOf != null ? UnitOf() : _unit; } set { _unit = value; } }
        private string _unit;
        internal System.Func<string> UnitOf { get; set; }

        /// <summary>The Y unit the value is shown in.</summary>
        public Agilent.SA.Types.YUnitType UnitType { get; set; }

        /// <summary>A .NET numeric format ("N1", "F2", ...) used for Value.</summary>
        public string FormatType { get; set; }

        /// <summary>When set, FormatedString is shown in place of the formatted Value.</summary>
        public bool UseExternalFormat { get; set; }

        public string FormatedString { get; set; } = string.Empty;

        /// <summary>The value to show: written into FormatedString with four significant digits.</summary>
        public double DisplayValue {
            get { return _displayValue; }
            set { _displayValue = value; FormatedString = value.ToString("G4", System.Globalization.CultureInfo.InvariantCulture); }
        }

        private double _displayValue;

        public double Value {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>The value written in its format.</summary>
        public string FormatValue() {
            return double.IsNaN(_value) ? "---" : _value.ToString(FormatType, CultureInfo.InvariantCulture);
        }

        public override string Text {
            get {
                string v;
                if (UseExternalFormat)
                    v = FormatedString ?? string.Empty;
                else if (double.IsNaN(_value))
                    v = "---";
                else
                    v = _value.ToString(FormatType, CultureInfo.InvariantCulture);
                string text = (Name ?? string.Empty) + v;
                if (!string.IsNullOrEmpty(Unit))
                    text += " " + Unit;
                return text;
            }
        }
    }
}
