// Stand-in for the host's power vs time parameter set: every setting and result the power vs time screen and menus read, by name.
using System;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.PvT {
    internal static class PvTParameters {
        public static void Fill(PvTMeasurement meas, IDataDictionary d) {
        }
    }
}
