// Stand-in for the host's LteAdvComponentCarrier enum: the component carriers of an LTE-Advanced signal. Mono names a value
// that has several names (ToString) by the one its binary search over the names (by value, in the order written) finds:
// the names are ordered so that it finds CC0 ... CC4, as the screens name the carriers.
namespace Agilent.SA.Measurements {
    public enum LteAdvComponentCarrier {
        LteAdvCompCarrier0 = 0, CC0 = 0, CarrierIndexOne = 0,
        CC1 = 1, LteAdvCompCarrier1 = 1, CarrierIndexTwo = 1,
        LteAdvCompCarrier2 = 2, CC2 = 2, CarrierIndexThree = 2,
        LteAdvCompCarrier3 = 3, CarrierIndexFour = 3, CC3 = 3,
        LteAdvCompCarrier4 = 4, CC4 = 4, CarrierIndexFive = 4,
    }
}
