// Stand-in for the host's AntennaAmplitudeUnit enum: one value a unit, with every spelling the code names as an alias.
// The Y axis unit readback compares the value's name (DecibelMilliwatt, Watt, ...). The members are written in value
// order, so the runtime does not sort them and finds a value's name by a binary search over this order: each such name
// stands where that search lands.
namespace Keysight.SA.Data {
    public enum AntennaAmplitudeUnit {
        DBm = DecibelMilliwatt, dBm = DecibelMilliwatt, Dbm = DecibelMilliwatt, dbm = DecibelMilliwatt, DecibelMilliwatt = 0, DBM = DecibelMilliwatt,
        Watts = Watt, Watt = 1, W = Watt,
        DBmV = DecibelMillivolt, DecibelMillivolt = 2, Dbmv = DecibelMillivolt, dBmV = DecibelMillivolt, DBMV = DecibelMillivolt,
        DBmA = DecibelMilliampere, Dbma = DecibelMilliampere, Dam = DecibelMilliampere, dBmA = DecibelMilliampere, dBmicroA2 = DecibelMilliampere, dBMA = DecibelMilliampere, DBMA = DecibelMilliampere, DecibelMilliampere = 3,
        dBmicroV = DecibelMicrovolt, DBuV = DecibelMicrovolt, DbuV = DecibelMicrovolt, dBuV = DecibelMicrovolt, DecibelMicrovolt = 4, dBUV = DecibelMicrovolt, DBUV = DecibelMicrovolt, DuVm = DecibelMicrovolt,
        Unknown = 5,
        DBuA = DecibelMicroampere, DecibelMicroampere = 6, DbuA = DecibelMicroampere, dBuA = DecibelMicroampere, dBmicroA = DecibelMicroampere, dBUA = DecibelMicroampere, DBUA = DecibelMicroampere,
        V = Volt, Volts = Volt, Volt = 7,
        Amperes = Ampere, A = Ampere, Ampere = 8, AMP = Ampere, Am = Ampere,
        DBpW = DecibelPicowatt, DbpW = DecibelPicowatt, DecibelPicowatt = 9, dBpW = DecibelPicowatt, DBPW = DecibelPicowatt,
        DBuV_meter = DecibelMicrovoltPerMeter, dBuVm = DecibelMicrovoltPerMeter, dbuVm = DecibelMicrovoltPerMeter, DecibelMicrovoltPerMeter = 10, dBUVpm = DecibelMicrovoltPerMeter, dBmicroV_per_m = DecibelMicrovoltPerMeter, dBuV_per_m = DecibelMicrovoltPerMeter, DBUV_PER_M = DecibelMicrovoltPerMeter, DEm = DecibelMicrovoltPerMeter,
        DBuA_meter = DecibelMicroamperePerMeter, dBuAm = DecibelMicroamperePerMeter, dbuAm = DecibelMicroamperePerMeter, dBmicroA_per_m = DecibelMicroamperePerMeter, dBUApm = DecibelMicroamperePerMeter, DecibelMicroamperePerMeter = 11, dBuA_per_m = DecibelMicroamperePerMeter, DBUA_PER_M = DecibelMicroamperePerMeter,
        DBpT = DecibelpicoTesla, dBpT = DecibelpicoTesla, DecibelpicoTesla = 12, DBPT = DecibelpicoTesla,
        DBG = DecibelGauss, DecibelGauss = 13, dBg = DecibelGauss, dBG = DecibelGauss,
        dBuA_Antenna = 14, dbuA_Antenna = dBuA_Antenna,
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
