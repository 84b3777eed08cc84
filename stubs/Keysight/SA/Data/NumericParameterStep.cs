// Stand-in for the host's knob stepping of a numeric parameter: the value moves by its knob step (one unit where it has none) a tick.
using System;
using System.Globalization;

namespace Keysight.SA.Data {
    public static class NumericParameterStep {
        public static void RpgStep(this INumericParameter parameter, int numberOfTicks) {
            double value = Convert.ToDouble(parameter.Value, CultureInfo.InvariantCulture);
            System.Reflection.PropertyInfo rpg = parameter.GetType().GetProperty("RpgProvider");
            IStepProvider provider = rpg == null ? null : rpg.GetValue(parameter, null) as IStepProvider;
            double step = provider == null ? 1 : provider.GetStep(value);
            parameter.Value = value + numberOfTicks * step;
        }
    }
}
