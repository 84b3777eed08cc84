// Stand-in for the VSA LTE library's PUCCH orthogonal sequence index enum: the choices the code names.
namespace Agilent.Vsa.LTE {
    public enum LteOsIndexType {
        Os0,
        Os1,
        Os2,
    }
}
