// Stand-in for the host's BbiqSignalInput enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum BbiqSignalInput {
        IQ,
        IPlus,
        IMinus,
        QPlus,
        Complex,
        BBI,
        BBIAndBBQ,
        BBIQ,
        BBQ,
        CommonIQ,
        IAlongSeparateQ,
        QAlongSeparateI,
        SeparateIQ,
    }
}
