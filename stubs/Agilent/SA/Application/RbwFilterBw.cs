// Stand-in for the host's RbwFilterBw enum: the choices the code names.
namespace Agilent.SA.Application {
    public enum RbwFilterBw {
        ThreeDB,
        Impulse,
        ThreeDb,
        SixDb,
        Noise,
        ThreeDbDown,
        SixDbDown,
        CispR_Noise,
        CispR_Impulse
    }
}
