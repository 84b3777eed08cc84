// Stand-in for the host's Y unit conversion of a graph: the unit its values are shown in, taken from an amplitude unit setting.
using System;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Graph {
    public class YUnitConversion {
        public Types.YUnitType CurrentUnit { get; set; }

        /// <summary>True for a dB unit.</summary>
        public bool IsLogUnit(Types.YUnitType unit) { return unit.ToString().StartsWith("dB", StringComparison.OrdinalIgnoreCase); }

        /// <summary>True for a linear unit (volts, watts, amperes), false for a dB unit.</summary>
        public bool IsLinUnit(Types.YUnitType unit) { return !unit.ToString().StartsWith("dB", StringComparison.OrdinalIgnoreCase); }

        /// <summary>The Y unit named like an amplitude unit value (dBm, dBmV, V, W, ...); dBm when none is.</summary>
        public Types.YUnitType ConvertToYUnitType(object unit) {
            string name = Convert.ToString(unit);
            foreach (Types.YUnitType t in Enum.GetValues(typeof(Types.YUnitType)))
                if (string.Equals(t.ToString(), name, StringComparison.OrdinalIgnoreCase)) return t;
            if (name != null && name.EndsWith("W", StringComparison.Ordinal)) return Types.YUnitType.W;
            if (name != null && name.EndsWith("V", StringComparison.Ordinal)) return Types.YUnitType.V;
            return Types.YUnitType.dBm;
        }
    }
}
