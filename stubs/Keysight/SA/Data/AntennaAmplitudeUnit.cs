// Stand-in for the host's AntennaAmplitudeUnit enum: one value a unit, with every spelling the code names as an alias.
// The Y axis unit readback compares the value's name (DecibelMilliwatt, Watt, ...). The members are written in value
// order, so the runtime does not sort them and finds a value's name by a binary search over this order: each such name
// stands where that search lands.
namespace Keysight.SA.Data {
    public enum AntennaAmplitudeUnit {
        DBm = DecibelMilliwatt, Dbm = DecibelMilliwatt, dbm = DecibelMilliwatt, DecibelMilliwatt = 0, DBM = DecibelMilliwatt,
        Watt = 1, Watts = Watt, W = Watt,
        DecibelMillivolt = 2, DBmV = DecibelMillivolt, Dbmv = DecibelMillivolt, dBmV = DecibelMillivolt, DBMV = DecibelMillivolt,
        DBmA = DecibelMilliampere, Dbma = DecibelMilliampere, dBmA = DecibelMilliampere, dBmicroA2 = DecibelMilliampere, dBMA = DecibelMilliampere, DecibelMilliampere = 3, DBMA = DecibelMilliampere,
        DBuV = DecibelMicrovolt, DbuV = DecibelMicrovolt, dBuV = DecibelMicrovolt, DecibelMicrovolt = 4, dBmicroV = DecibelMicrovolt, dBUV = DecibelMicrovolt, DBUV = DecibelMicrovolt,
        Unknown = 5,
        DecibelMicroampere = 6, DBuA = DecibelMicroampere, DbuA = DecibelMicroampere, dBuA = DecibelMicroampere, dBmicroA = DecibelMicroampere, dBUA = DecibelMicroampere, DBUA = DecibelMicroampere,
        Volt = 7, Volts = Volt, V = Volt,
        Ampere = 8, Amperes = Ampere, A = Ampere, AMP = Ampere,
        DBpW = DecibelPicowatt, DecibelPicowatt = 9, DbpW = DecibelPicowatt, dBpW = DecibelPicowatt, DBPW = DecibelPicowatt,
        DBuV_meter = DecibelMicrovoltPerMeter, DecibelMicrovoltPerMeter = 10, dBuVm = DecibelMicrovoltPerMeter, dbuVm = DecibelMicrovoltPerMeter, dBUVpm = DecibelMicrovoltPerMeter, dBmicroV_per_m = DecibelMicrovoltPerMeter, dBuV_per_m = DecibelMicrovoltPerMeter, DBUV_PER_M = DecibelMicrovoltPerMeter,
        DBuA_meter = DecibelMicroamperePerMeter, dBuAm = DecibelMicroamperePerMeter, dbuAm = DecibelMicroamperePerMeter, DecibelMicroamperePerMeter = 11, dBmicroA_per_m = DecibelMicroamperePerMeter, dBUApm = DecibelMicroamperePerMeter, dBuA_per_m = DecibelMicroamperePerMeter, DBUA_PER_M = DecibelMicroamperePerMeter,
        DecibelpicoTesla = 12, DBpT = DecibelpicoTesla, dBpT = DecibelpicoTesla, DBPT = DecibelpicoTesla,
        DBG = DecibelGauss, DecibelGauss = 13, dBg = DecibelGauss, dBG = DecibelGauss,
        dBuA_Antenna = 14, dbuA_Antenna = dBuA_Antenna,
        dBm = 15,
        WATT_PER_SQ_M = 16,
        RAD = 17,
        DEG = 18,
        dB = 40,
    }
}
