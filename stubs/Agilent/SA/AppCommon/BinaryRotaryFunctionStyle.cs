// Stand-in for the host's BinaryRotaryFunctionStyle enum: the looks of a two-way rotary key the code names.
namespace Agilent.SA.AppCommon {
    public enum BinaryRotaryFunctionStyle {
        Normal,
        Soft,
        YellowBigButton,
        Soft2State,
    }
}
