// Stand-in for the host's DVB-T/H EVM code rates of the high and low priority streams.
namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement {
    public enum enumCodeRate {
        HP_One_divide_Two, HP_Two_divide_Three, HP_Three_divide_Four, HP_Five_divide_Six, HP_Seven_divide_Eight,
        LP_One_divide_Two, LP_Two_divide_Three, LP_Three_divide_Four, LP_Five_divide_Six, LP_Seven_divide_Eight,
    }
}
