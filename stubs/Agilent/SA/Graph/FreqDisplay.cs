// Stand-in for the host's frequency item of a graph: a label and a frequency value written in Hz,
// kHz, MHz or GHz.
using System;
using System.Globalization;

namespace Agilent.SA.Graph {
    public class FreqDisplay : TextDisplay {
        public FreqDisplay(string name) : base(name, "Hz") {
        }

        public override string Text {
            get {
                double v = Value;
                if (double.IsNaN(v))
                    return (Name ?? string.Empty) + " ---";
                string[] units = { "Hz", "kHz", "MHz", "GHz" };
                int u = 0;
                while (u < units.Length - 1 && Math.Abs(v) >= 1000) {
                    v /= 1000;
                    u++;
                }
                return (Name ?? string.Empty) + " " + v.ToString("0.######", CultureInfo.InvariantCulture) + " " + units[u];
            }
        }
    }
}
