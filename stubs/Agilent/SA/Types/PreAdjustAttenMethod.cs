// Stand-in for the host's PreAdjustAttenMethod enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum PreAdjustAttenMethod {
        Off,
        MinLoss,
        AdjustPreRFInputAtten,
        ElecAtten,
        MechAndElecAtten,
        Auto,
    }
}
