// Stand-in for the host draw engine's DrawLimitType: a drawing setting the graphs are given and keep.
namespace Xsa.Presentation.DrawEngineBase {
    public enum DrawLimitType {
        DRL_NONE,
        LimitOff,
        off,
        MIN,
        FavorSymbols,
        NoLimits,
        Pass,
        UpperLimit,
        none,
        evm,
        DrawLimits,
        Clip = 900,
        LimitAll = 901,
        LimitTypeNone = 902,
        Unlimited = 903,
        DrawLimit_Failed,
        LimitByYValue,
        None,
        Both,
    }
}
