// Stand-in for the VSA LTE library's cyclic delay diversity enum: the choices the code names.
namespace Agilent.Vsa.LTE {
    public enum LteCDDType {
        None,
        Small,
        Large,
    }
}
