// Stand-in for the host's amplitude and power conversions.
using System;

namespace Keysight.Ccl.Api.UnitConversions {
    public static class ConvertAmplitudeAndPower {
        /// <summary>The RMS voltage of a power in dBm across the impedance in ohms.</summary>
        public static double DbmToVrms(double dbm, double impedanceInOhms) {
            return Math.Sqrt(Math.Pow(10, (dbm - 30) / 10) * impedanceInOhms);
        }

        /// <summary>The power in dBm of a voltage in dBmV across the impedance in ohms.</summary>
        public static double DbmvToDbm(double dbmv, double impedanceInOhms) {
            return dbmv - 30 - 10 * Math.Log10(impedanceInOhms);
        }
    }
}
