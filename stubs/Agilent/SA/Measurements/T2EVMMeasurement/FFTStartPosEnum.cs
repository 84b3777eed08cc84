// Stand-in for the host's FFTStartPosEnum: the DVB-T2 FFT start position within the guard interval, under the names the code gives them.
namespace Agilent.SA.Measurements.T2EVMMeasurement {
    public enum FFTStartPosEnum {
        CP0of8,
        CP1of8,
        CP2of8,
        CP3of8,
        CP4of8,
        CP5of8,
        CP6of8,
        CP7of8,
        CP8of8,
        BW_0_DIV_8,
        BW_1_DIV_8,
        BW_2_DIV_8,
        BW_3_DIV_8,
        BW_4_DIV_8,
        BW_5_DIV_8,
        BW_6_DIV_8,
        BW_7_DIV_8,
        BW_8_DIV_8,
    }
}
