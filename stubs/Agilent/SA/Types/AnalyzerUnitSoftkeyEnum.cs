// Stand-in for the host's AnalyzerUnitSoftkeyEnum: help topic numbers of the analyzer's marker soft keys.
namespace Agilent.SA.Types {
    public enum AnalyzerUnitSoftkeyEnum {
        MarkerOn = 1,
        MarkerAllOff,
        AllFunctionsOff,
        MarkerTable,
        MarkerTrace,
        MarkerProperties,
    }
}
