// Stand-in for the host's marker Y formatting: fills a result display from a marker's Y value, the Y axis unit and the marker's band function.
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Spectrum {
    public static class MarkerYFormat {
        public static void Update(ResultDisplay result, object display, IDataDictionary data, int marker, bool delta) {
            Update(result, display, data, marker, delta, data["MarkerY"] as IMarkerYParameterArray, false);
        }

        public static void Update(ResultDisplay result, object display, IDataDictionary data, int marker, bool delta,
            IMarkerYParameterArray y, bool bandUnits) {
            MarkerResult r = result.Result;
            IEnumParameterArray functions = data["MarkerFunction"] as IEnumParameterArray;
            BandFunctionMode function = functions != null && marker < functions.Size ? (BandFunctionMode)functions[marker].Value : BandFunctionMode.Off;
            IParameter unit = data["Y Axis Unit"] as IParameter;
            IEnumParameterArray modes = data["MarkerMode"] as IEnumParameterArray;
            bool isDelta = delta || (modes != null && marker < modes.Size && Equals(modes[marker].Value, Agilent.SA.InstInterfaces.MarkerMode.Delta));
            r.Name = function == BandFunctionMode.Off ? string.Empty : function.ToString();
            r.Value = y != null && marker < y.Size ? y[marker].Value : double.NaN;
            r.Unit = isDelta ? "dB" : (unit != null ? unit.FormattedValue : "dBm");
            if (bandUnits && function == BandFunctionMode.BandDensity) r.Unit += "/Hz";
            else if (bandUnits && function == BandFunctionMode.Noise) r.Unit += "/Hz";
            r.UseExternalFormat = false;
            r.FormatedString = r.FormatValue() + " " + r.Unit;
        }
    }
}
