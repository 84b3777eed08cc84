// Stand-in for the host's AntennaAmplitudeUnit enum: one value a unit, with every spelling the code names as an alias.
// The Y axis unit readback compares the value's name (DecibelMilliwatt, Watt, ...): the members are written in value order
// and each such name stands where the runtime's binary search over that order lands, so ToString gives it.
namespace Keysight.SA.Data {
    public enum AntennaAmplitudeUnit {
        DBm = DecibelMilliwatt, Dbm = DecibelMilliwatt, DecibelMilliwatt = 0, dbm = DecibelMilliwatt,
        Watts = Watt, Watt = 1, W = Watt,
        DBmV = DecibelMillivolt, DecibelMillivolt = 2, Dbmv = DecibelMillivolt, dBmV = DecibelMillivolt,
        DBmA = DecibelMilliampere, DecibelMilliampere = 3, Dbma = DecibelMilliampere, dBmA = DecibelMilliampere,
        DBuV = DecibelMicrovolt, DbuV = DecibelMicrovolt, dBuV = DecibelMicrovolt, DecibelMicrovolt = 4,
        Unknown = 5,
        DBuA = DecibelMicroampere, DecibelMicroampere = 6, DbuA = DecibelMicroampere, dBuA = DecibelMicroampere,
        Volts = Volt, Volt = 7, V = Volt,
        Amperes = Ampere, Ampere = 8, A = Ampere,
        DBpW = DecibelPicowatt, DecibelPicowatt = 9, DbpW = DecibelPicowatt, dBpW = DecibelPicowatt,
        DecibelMicrovoltPerMeter = 10, DBuV_meter = DecibelMicrovoltPerMeter, dBuVm = DecibelMicrovoltPerMeter, dbuVm = DecibelMicrovoltPerMeter,
        DecibelMicroamperePerMeter = 11, DBuA_meter = DecibelMicroamperePerMeter, dBuAm = DecibelMicroamperePerMeter, dbuAm = DecibelMicroamperePerMeter,
        DBpT = DecibelpicoTesla, dBpT = DecibelpicoTesla, DecibelpicoTesla = 12,
        DBG = DecibelGauss, dBg = DecibelGauss, DecibelGauss = 13, dBG = DecibelGauss,
        // The antenna correction's dBµA, beside the plain dBµA.
        dBuA_Antenna = 14, dbuA_Antenna = dBuA_Antenna,
        dBm,
        dB = 40,
        dBmicroA = DecibelMicroampere,
        dBmicroA2 = DecibelMilliampere,
        dBmicroA_per_m = DecibelMicroamperePerMeter,
        dBmicroV = DecibelMicrovolt,
        // The ISDB-T axis adapter's spellings.
        dBUV = DecibelMicrovolt, dBUA = DecibelMicroampere, dBUApm = DecibelMicroamperePerMeter, dBUVpm = DecibelMicrovoltPerMeter, AMP = Ampere, dBMA = DecibelMilliampere,
        dBmicroV_per_m = DecibelMicrovoltPerMeter,
        dBuA_per_m = DecibelMicroamperePerMeter,
        dBuV_per_m = DecibelMicrovoltPerMeter,
    }
}
