// Stand-in for the host's AntennaAmplitudeUnit enum: one value a unit, with every spelling the code names as an alias.
// The Y axis unit readback compares the value's name (DecibelMilliwatt, Watt, ...). The members are written in value
// order, so the runtime does not sort them and finds a value's name by a binary search over this order: each such name
// stands where that search lands.
namespace Keysight.SA.Data {
    public enum AntennaAmplitudeUnit {
        DBm = DecibelMilliwatt, Dbm = DecibelMilliwatt, dbm = DecibelMilliwatt, DBM = DecibelMilliwatt, DecibelMilliwatt = 0,
        Watts = Watt, W = Watt, Watt = 1,
        DBmV = DecibelMillivolt, Dbmv = DecibelMillivolt, DecibelMillivolt = 2, dBmV = DecibelMillivolt, DBMV = DecibelMillivolt,
        DBmA = DecibelMilliampere, Dbma = DecibelMilliampere, DecibelMilliampere = 3, dBmA = DecibelMilliampere, dBmicroA2 = DecibelMilliampere, dBMA = DecibelMilliampere, DBMA = DecibelMilliampere, Dam = DecibelMilliampere,
        DecibelMicrovolt = 4, DBuV = DecibelMicrovolt, DbuV = DecibelMicrovolt, dBuV = DecibelMicrovolt, dBmicroV = DecibelMicrovolt, dBUV = DecibelMicrovolt, DBUV = DecibelMicrovolt, DuVm = DecibelMicrovolt,
        Unknown = 5,
        DBuA = DecibelMicroampere, DbuA = DecibelMicroampere, DecibelMicroampere = 6, dBuA = DecibelMicroampere, dBmicroA = DecibelMicroampere, dBUA = DecibelMicroampere, DBUA = DecibelMicroampere,
        Volt = 7, Volts = Volt, V = Volt,
        Amperes = Ampere, A = Ampere, AMP = Ampere, Ampere = 8, Am = Ampere,
        DBpW = DecibelPicowatt, DbpW = DecibelPicowatt, dBpW = DecibelPicowatt, DecibelPicowatt = 9, DBPW = DecibelPicowatt,
        DBuV_meter = DecibelMicrovoltPerMeter, dBuVm = DecibelMicrovoltPerMeter, dbuVm = DecibelMicrovoltPerMeter, dBUVpm = DecibelMicrovoltPerMeter, DecibelMicrovoltPerMeter = 10, dBmicroV_per_m = DecibelMicrovoltPerMeter, dBuV_per_m = DecibelMicrovoltPerMeter, DBUV_PER_M = DecibelMicrovoltPerMeter, DEm = DecibelMicrovoltPerMeter,
        DBuA_meter = DecibelMicroamperePerMeter, dBuAm = DecibelMicroamperePerMeter, dbuAm = DecibelMicroamperePerMeter, dBmicroA_per_m = DecibelMicroamperePerMeter, dBUApm = DecibelMicroamperePerMeter, dBuA_per_m = DecibelMicroamperePerMeter, DecibelMicroamperePerMeter = 11, DBUA_PER_M = DecibelMicroamperePerMeter,
        DBpT = DecibelpicoTesla, dBpT = DecibelpicoTesla, DBPT = DecibelpicoTesla, DecibelpicoTesla = 12,
        DBG = DecibelGauss, dBg = DecibelGauss, DecibelGauss = 13, dBG = DecibelGauss,
        dbuA_Antenna = dBuA_Antenna, dBuA_Antenna = 14,
        dBm = 15,
        Pm = WATT_PER_SQ_M, WATT_PER_SQ_M = 16,
        RAD = 17,
        DEG = 18,
        dBV_R = 19,
        Dw = 20,
        Em = 21,
        DePm = 22,
        None = 23,
        dB = 40,
    }
}
