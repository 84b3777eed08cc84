// Stand-in for the host's RF input coupling choices ("Input Coupling").
namespace Agilent.SA.Types {
    public enum InputCoupling {
        AC,
        DC,
    }
}
