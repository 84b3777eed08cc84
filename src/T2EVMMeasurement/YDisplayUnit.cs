/*
 * Maps the measurement's amplitude unit onto the graph's Y unit type, so axis values are shown in
 * the unit chosen by the user. AdjustAmptdYAxis-style callers such as OnRefLevelUIChanged call it
 * before reading the graph's CurrentUnit.
 */
namespace Agilent.SA.Measurements.T2EVMMeasurement
{
	using Agilent.SA.Graph;
    using Agilent.SA.Physics;
	using Agilent.SA.Types;

    using Keysight.SA.Data;

    public class YDisplayUnit
    {
        /// <summary>
        /// Sets display.YUnitConversion.CurrentUnit from the parameter's value with one case per
        /// known unit; each case writes one fixed YUnitType and nothing else.
        /// </summary>
        public static void Update(IqErrorVsSymbolGraph display, IAmplitudeUnitParameter unit)
        {
            switch (unit.Value)
            {
                case AntennaAmplitudeUnit.Volt:
                    display.YUnitConversion.CurrentUnit = YUnitType.Volt;
                    break;

                case AntennaAmplitudeUnit.dBm:
                    display.YUnitConversion.CurrentUnit = YUnitType.dBm;
                    break;

                case AntennaAmplitudeUnit.dBmV:
                    display.YUnitConversion.CurrentUnit = YUnitType.dBmV;
                    break;

                case AntennaAmplitudeUnit.dBV_R:
                    display.YUnitConversion.CurrentUnit = YUnitType.dBmV_50;
                    break;

                case AntennaAmplitudeUnit.W:
                    display.YUnitConversion.CurrentUnit = YUnitType.Watt;
                    break;

                case AntennaAmplitudeUnit.Am:
                    display.YUnitConversion.CurrentUnit = YUnitType.Ampere;
                    break;

                case AntennaAmplitudeUnit.Dam:
                    display.YUnitConversion.CurrentUnit = YUnitType.dBmA;
                    break;

                case AntennaAmplitudeUnit.Dw:
                    display.YUnitConversion.CurrentUnit = YUnitType.dBmW;
                    break;

                case AntennaAmplitudeUnit.Em:
                    display.YUnitConversion.CurrentUnit = YUnitType.fieldstrength_V_m;
                    break;

                case AntennaAmplitudeUnit.Pm:
                    display.YUnitConversion.CurrentUnit = YUnitType.Power_W_m;
                    break;

                case AntennaAmplitudeUnit.DePm:
                    display.YUnitConversion.CurrentUnit = YUnitType.powerdensity_dB;
                    break;

                case AntennaAmplitudeUnit.DEm:
                    display.YUnitConversion.CurrentUnit = YUnitType.dBuV_m;
                    break;

                case AntennaAmplitudeUnit.DuVm:
                    display.YUnitConversion.CurrentUnit = YUnitType.dBuV;
                    break;

                // dB, None and any value without a case leave CurrentUnit as it was, so the graph
                // keeps the previous unit, including the dB that normalize mode forces.
                case AntennaAmplitudeUnit.dB:
                case AntennaAmplitudeUnit.None:
                default:
                    break;
            }
        }
    }
}
