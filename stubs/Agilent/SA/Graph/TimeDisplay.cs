// Stand-in for the host's time item of a graph: a label and a time value written in s, ms, us or ns.
using System;
using System.Globalization;

namespace Agilent.SA.Graph {
    public class TimeDisplay : TextDisplay {
        public TimeDisplay(string name) : base(name, "s") {
        }

        public override string Text {
            get {
                double v = Value;
                if (double.IsNaN(v))
                    return (Name ?? string.Empty) + " ---";
                string[] units = { "s", "ms", "us", "ns" };
                int u = 0;
                while (u < units.Length - 1 && v != 0 && Math.Abs(v) < 1) {
                    v *= 1000;
                    u++;
                }
                return (Name ?? string.Empty) + " " + v.ToString("0.######", CultureInfo.InvariantCulture) + " " + units[u];
            }
        }
    }
}
