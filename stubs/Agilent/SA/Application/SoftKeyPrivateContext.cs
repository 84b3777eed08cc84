// Stand-in for the host's SoftKeyPrivateContext: the key styles a private (measurement's own) soft panel uses.
namespace Agilent.SA.Application {
    public static class SoftKeyPrivateContext {
        public static class General {
            public static readonly AppCommon.BranchStyle BranchStyle = AppCommon.BranchStyle.Normal;
            public static readonly AppCommon.ImmediateActionStyle ImmediateActionStyle = AppCommon.ImmediateActionStyle.Normal;
        }

        public static class ActiveFunction {
            public static readonly AppCommon.ActiveFunctionStyle ActiveFunctionStyle = AppCommon.ActiveFunctionStyle.Normal;
        }
    }
}
