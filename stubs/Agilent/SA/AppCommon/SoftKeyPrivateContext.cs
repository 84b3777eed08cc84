// Stand-in for the host's SoftKeyPrivateContext: the key styles a private (measurement's own) soft panel uses.
namespace Agilent.SA.AppCommon {
    public static class SoftKeyPrivateContext {
        public static class General {
            public static readonly BranchStyle BranchStyle = AppCommon.BranchStyle.Normal;
            public static readonly ImmediateActionStyle ImmediateActionStyle = AppCommon.ImmediateActionStyle.Normal;
        }

        public static class ActiveFunction {
            public static readonly ActiveFunctionStyle ActiveFunctionStyle = AppCommon.ActiveFunctionStyle.Normal;
        }
    }
}
