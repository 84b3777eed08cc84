// Stand-in for the host's help-context numbers of the sweep keys (HelpKeys).
namespace Agilent.SA.Application {
    public enum HelpKeys {
        SwpTimePage = 5100,
        SwpTimeKey = 5101,
        SweepPoints = 5102,
        SweepSetupBranch = 5103,
        GateSetup = 5104,
        TraceZoomPoints = 5105
    }
}
