// Stand-in for the host's AmplitudeParameter: holds an amplitude (dBm, or the unit of its AmplitudeUnit parameter) within its limits.
namespace Keysight.SA.Data {
    public class AmplitudeParameter : NumericParameter<double>, IAmplitudeParameter {
        public AmplitudeParameter() : this("", 0, double.MinValue, double.MaxValue) {
        }

        public AmplitudeParameter(string name, double value, double min, double max) : base(name, value, min, max, "dBm") {
        }

        public IAmplitudeUnitParameter AmplitudeUnit { get; set; }
        public IImpedanceParameter Impedance { get; set; }
        /// <summary>The unit the value is held in (dBm unless set).</summary>
        public AntennaAmplitudeUnit InternalUnit { get; set; }

        public override string FormattedValue {
            get {
                if (AmplitudeUnit == null) return base.FormattedValue;
                string v = Accuracy != null ? Accuracy.Format(Value) : UnitFormat.Format(Value, "");
                return v + " " + AmplitudeUnit.FormattedValue;
            }
        }

        string IAmplitudeParameter.FormattedValue {
            get { return FormattedValue; }
            set {
                System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(value ?? "", @"^\s*[-+]?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?");
                double v;
                if (m.Success && double.TryParse(m.Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v)) Value = v;
            }
        }
    }
}
