// Stand-in for the host's LteAdvComponentCarrier enum: the component carriers of an LTE-Advanced signal.
namespace Agilent.SA.Measurements {
    public enum LteAdvComponentCarrier {
        CC0, CC1, CC2, CC3, CC4,
        LteAdvCompCarrier0 = CC0, LteAdvCompCarrier1 = CC1, LteAdvCompCarrier2 = CC2, LteAdvCompCarrier3 = CC3, LteAdvCompCarrier4 = CC4,
        CarrierIndexFive = CC4,
        CarrierIndexFour = CC3,
        CarrierIndexOne = CC0,
        CarrierIndexThree = CC2,
        CarrierIndexTwo = CC1,
    }
}
