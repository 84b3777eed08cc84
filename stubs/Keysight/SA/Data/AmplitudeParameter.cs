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
                // NaN is "no value" (a marker with no reading): written as the views write an absent result.
                string v = double.IsNaN(Value) ? "---" : Accuracy != null ? Accuracy.Format(Value) : UnitFormat.Format(Value, "");
                return v + " " + AmplitudeUnit.FormattedValue;
            }
        }

        /// <summary>The value in another unit, through dBm at the parameter's impedance (50 ohm unless set).</summary>
        public double GetValue(AntennaAmplitudeUnit unit) {
            double z = Impedance != null && Impedance.Value > 0 ? Impedance.Value : 50;
            double dbuvOffset = 90 + 10 * System.Math.Log10(z);
            double dbm = Value - UnitOffset(InternalUnit, z, dbuvOffset);
            switch (unit) {
                case AntennaAmplitudeUnit.Watt: return System.Math.Pow(10, dbm / 10) / 1000;
                case AntennaAmplitudeUnit.Volt: return System.Math.Pow(10, (dbm + dbuvOffset - 120) / 20);
                case AntennaAmplitudeUnit.Ampere: return System.Math.Pow(10, (dbm + dbuvOffset - 120) / 20) / z;
                default: return dbm + UnitOffset(unit, z, dbuvOffset);
            }
        }

        /// <summary>What a logarithmic unit adds to dBm: dBpW 90, dBuV 10 log(Z mW) + 90 (107 at 50 ohm), dBmV 60 less, dBuA 20 log Z less than dBuV.</summary>
        private static double UnitOffset(AntennaAmplitudeUnit unit, double z, double dbuvOffset) {
            switch (unit) {
                case AntennaAmplitudeUnit.DecibelPicowatt: return 90;
                case AntennaAmplitudeUnit.DecibelMicrovolt: return dbuvOffset;
                case AntennaAmplitudeUnit.DecibelMillivolt: return dbuvOffset - 60;
                case AntennaAmplitudeUnit.DecibelMicroampere: return dbuvOffset - 20 * System.Math.Log10(z);
                case AntennaAmplitudeUnit.DecibelMilliampere: return dbuvOffset - 20 * System.Math.Log10(z) - 60;
                default: return 0;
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
