using System;
using System.Globalization;
using Agilent.SA.Graph;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WlanEvm
{
    public static partial class Utilities
    {
        private static string Std(IEnumParameter radioStd)
        {
            return radioStd == null || radioStd.Value == null ? "" : radioStd.Value.ToString();
        }

        public static bool Is11ac(IEnumParameter radioStd) { return Std(radioStd).Contains("11ac"); }
        public static bool Is11af(IEnumParameter radioStd) { return Std(radioStd).Contains("11af"); }
        public static bool Is11ah(IEnumParameter radioStd) { return Std(radioStd).Contains("11ah"); }
        public static bool Is11n(IEnumParameter radioStd) { return Std(radioStd).Contains("11n"); }

        /// <summary>Whether the standard is a legacy 802.11a/g OFDM one.</summary>
        public static bool Is11ag_OFDM(IEnumParameter radioStd)
        {
            switch (Std(radioStd))
            {
                case "IEEE802_11a": case "IEEE802_11g": case "IEEE80211a": case "IEEE80211g":
                case "OFDM11aRC": case "OFDM11agRC": case "OFDM11gBurst":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>Whether the standard has two 80 MHz segments (80+80).</summary>
        public static bool IsTwo80(this IEnumParameter radioStd)
        {
            string std = Std(radioStd);
            return std.Contains("80_80") || std.Contains("80p80");
        }

        /// <summary>
        /// A result as shown: the named parameter's value, or for a list (kind "Array") or an array of
        /// parameters its value at index (the first where index is negative); "---" where there is none.
        /// </summary>
        public static string GetFormattedValue(Agilent.SA.InstInterfaces.IDataDictionary data, string name, string kind = "", int index = -1)
        {
            object item = data == null || !data.Contains(name) ? null : data[name];
            Agilent.SA.InstInterfaces.IParameterArray array = item as Agilent.SA.InstInterfaces.IParameterArray;
            if (array != null)
                return Math.Max(index, 0) < array.Size ? array[Math.Max(index, 0)].FormattedValue : "---";
            IDataObject obj = item as IDataObject;
            if (obj == null)
                return "---";
            ListValue list = obj.Value as ListValue;
            if (list != null)
            {
                int at = index < 0 ? 0 : index;
                return at < list.Length ? list.GetDouble(at).ToString("F2", CultureInfo.InvariantCulture) : "---";
            }
            IParameter parameter = obj as IParameter;
            if (parameter != null)
                return parameter.FormattedValue;
            return obj.Value == null ? "---" : obj.Value.ToString();
        }

        /// <summary>A field's value in hexadecimal, "---" where there is none.</summary>
        public static string GetFormattedHexValue(Agilent.SA.InstInterfaces.IDataDictionary data, string name, string kind = "", int index = -1)
        {
            object item = data == null || !data.Contains(name) ? null : data[name];
            IDataObject obj = item as IDataObject;
            if (obj == null)
                return "---";
            ListValue list = obj.Value as ListValue;
            double value;
            if (list != null)
            {
                int at = index < 0 ? 0 : index;
                if (at >= list.Length)
                    return "---";
                value = list.GetDouble(at);
            }
            else
            {
                value = Convert.ToDouble(obj.Value, CultureInfo.InvariantCulture);
            }
            return "0x" + ((long)value).ToString("X");
        }

        /// <summary>A clock or frequency error in ppm, "---" where it has not been measured.</summary>
        public static string ShowClockError(IDoubleParameter error)
        {
            if (error == null || double.IsNaN(error.Value))
                return "---";
            return error.Value.ToString("F3", CultureInfo.InvariantCulture);
        }

        /// <summary>The modulation a user's modulation code stands for.</summary>
        public static string GetModType(int modType)
        {
            string[] names = { "BPSK", "QPSK", "16QAM", "64QAM", "256QAM", "1024QAM" };
            return modType >= 0 && modType < names.Length ? names[modType] : "---";
        }

        /// <summary>The sample time of the preamble frequency error trace: 50 ns at 20 MHz, scaled by the channel's width.</summary>
        public static double GetPFESampleTime(IEnumParameter radioStd)
        {
            string std = Std(radioStd);
            foreach (int width in new[] { 160, 80, 40, 16, 8, 4, 2, 1 })
                if (std.Contains(width + "MHz") || std.EndsWith("_" + width))
                    return 50e-9 * 20 / width;
            return 50e-9;
        }

        /// <summary>The points the preamble frequency error trace leaves out before its first result: the short training field's first symbol.</summary>
        public static int GetPFEByPassPoints(IEnumParameter radioStd)
        {
            return (int)Math.Round(0.8e-6 / GetPFESampleTime(radioStd));
        }

        /// <summary>The X range across ten divisions with the reference at the left, centre or right.</summary>
        public static void AdjustXScale(DisplayBase graph, double xRef, double xScaleDiv, XRefPositionIQ xRefPos, bool setEdgeTexts = false)
        {
            double left = xRef;
            if (xRefPos == XRefPositionIQ.Center)
                left = xRef - 5 * xScaleDiv;
            else if (xRefPos == XRefPositionIQ.Right)
                left = xRef - 10 * xScaleDiv;
            double right = left + 10 * xScaleDiv;
            graph.SetUpXRange(left, right);
            if (setEdgeTexts)
            {
                graph.XLeftText.Value = left;
                graph.XRightText.Value = right;
            }
        }

        /// <summary>The Y range across ten divisions with the reference at the top, centre or bottom.</summary>
        public static void AdjustYScale(DisplayBase graph, double yRef, double yScaleDiv, YRefPosition yRefPos)
        {
            double top = yRef;
            if (yRefPos == YRefPosition.Center)
                top = yRef + 5 * yScaleDiv;
            else if (yRefPos == YRefPosition.Bottom)
                top = yRef + 10 * yScaleDiv;
            graph.SetUpYRange(top - 10 * yScaleDiv, top);
        }

        /// <summary>A limit modulation's label: the constellation and the code rate ("64QAM 3/4").</summary>
        public static string GetLimitModulation(LimitModulation modulation)
        {
            string name = modulation.ToString();
            int rate = name.IndexOf('_');
            if (rate < 0)
                return name.ToUpperInvariant();
            string constellation = name.Substring(0, rate);
            if (constellation.StartsWith("Qam"))
                constellation = constellation.Substring(3) + "QAM";
            return constellation.ToUpperInvariant() + " " + name.Substring(rate + 1).Replace('_', '/');
        }
    }
}
