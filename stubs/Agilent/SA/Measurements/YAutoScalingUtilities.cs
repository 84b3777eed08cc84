// Stand-in for the host's Y auto scaling helpers of the demodulation graphs: the range of a trace,
// whether the scale per division or the reference must change for the trace to fit the ten
// divisions, and a new scale per division (a 1, 2, 5 step) or reference value that makes it fit.
using System;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public static class YAutoScalingUtilities {
        private const int Divisions = 10;

        private static double[] Values(object trace) {
            IListParameter list = trace as IListParameter;
            ListValue v = list != null ? list.Value : trace as ListValue;
            if (v == null)
                return new double[0];
            double[] values = new double[v.Length];
            for (int i = 0; i < values.Length; i++)
                values[i] = Convert.ToDouble(v[i]);
            return values;
        }

        /// <summary>Top, Center or Bottom: the reference position a setting or value names (any of the names an enum gives
        /// its value, as a value under several names prints as any one of them).</summary>
        private static string Position(object refPos) {
            IParameter p = refPos as IParameter;
            object value = p != null ? p.Value : refPos;
            string name = Convert.ToString(value);
            if (value is Enum)
                foreach (string n in Enum.GetNames(value.GetType()))
                    if (Enum.Parse(value.GetType(), n).Equals(value)) name += " " + n;
            name = name.ToLowerInvariant();
            return name.Contains("top") || name.Contains("upper") ? "Top" : name.Contains("bottom") || name.Contains("lower") ? "Bottom" : "Center";
        }

        private static double Number(object value) {
            IParameter p = value as IParameter;
            return Convert.ToDouble(p != null ? p.Value : value);
        }

        public static double CalculateRange(object trace, object refPos) {
            double min, max;
            return CalculateRange(trace, refPos, out min, out max);
        }

        /// <summary>The span the trace needs on the screen: from its minimum to its maximum, or twice its largest magnitude when the reference is the center.</summary>
        public static double CalculateRange(object trace, object refPos, out double min, out double max) {
            min = double.PositiveInfinity;
            max = double.NegativeInfinity;
            foreach (double v in Values(trace)) {
                if (double.IsNaN(v) || double.IsInfinity(v)) continue;
                min = Math.Min(min, v);
                max = Math.Max(max, v);
            }
            if (min > max) {
                min = max = 0;
                return 0;
            }
            return Position(refPos) == "Center" ? 2 * Math.Max(Math.Abs(min), Math.Abs(max)) : max - min;
        }

        /// <summary>True when the range fills less than a fifth or more than all of the divisions.</summary>
        public static bool CheckIfDivAdjustNeeded(double range, double scaleDiv) {
            return range > Divisions * scaleDiv || range < Divisions * scaleDiv / 5;
        }

        public static bool CheckIfAdjustNeeded(double range, object scaleDiv) {
            return CheckIfDivAdjustNeeded(range, Number(scaleDiv));
        }

        /// <summary>The smallest 1, 2, 5 step per division that holds the range in the divisions.</summary>
        public static double CalculateScaleDiv(double range) {
            double need = Math.Abs(range) / Divisions;
            if (need <= 0 || double.IsNaN(need) || double.IsInfinity(need))
                return 1;
            double decade = Math.Pow(10, Math.Floor(Math.Log10(need)));
            foreach (double step in new[] { 1.0, 2, 5, 10 })
                if (step * decade >= need)
                    return step * decade;
            return 10 * decade;
        }

        /// <summary>True when the values from min to max leave the screen that the reference and scale set.</summary>
        public static bool CheckIfRefAdjustNeeded(double min, double max, double scaleDiv, double refValue, object refPos) {
            double top, bottom;
            Window(scaleDiv, refValue, Position(refPos), out top, out bottom);
            return min < bottom || max > top;
        }

        private static void Window(double scaleDiv, double refValue, string position, out double top, out double bottom) {
            double span = Divisions * scaleDiv;
            top = position == "Top" ? refValue : position == "Bottom" ? refValue + span : refValue + span / 2;
            bottom = top - span;
        }

        /// <summary>The reference value of an empty screen: zero at the center, or the screen from zero.</summary>
        public static double CalculateRefValue(double scaleDiv, object refPos) {
            string position = Position(refPos);
            return position == "Top" ? Divisions * scaleDiv : position == "Bottom" ? 0 : 0;
        }

        /// <summary>The reference value, on a division, that puts the trace on the screen.</summary>
        public static double CalculateRefValue(double scaleDiv, object refPos, object trace) {
            double min, max;
            CalculateRange(trace, refPos, out min, out max);
            string position = Position(refPos);
            if (scaleDiv <= 0) scaleDiv = 1;
            if (position == "Top") return Math.Ceiling(max / scaleDiv) * scaleDiv;
            if (position == "Bottom") return Math.Floor(min / scaleDiv) * scaleDiv;
            return Math.Round((min + max) / 2 / scaleDiv) * scaleDiv;
        }
    }
}
