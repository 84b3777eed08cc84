// Stand-in for the host's ExternalSourceTrigger enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum ExternalSourceTrigger {
        Ext1,
        Ext2,
        Ext3,
        Ext4,
        Pxi,
        TstInBaseband,
    }
}
