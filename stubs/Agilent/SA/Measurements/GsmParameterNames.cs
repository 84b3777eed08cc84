// Stand-in for the host's GsmParameterNames: the data-dictionary names of the GSM base station class settings.
namespace Agilent.SA.Measurements {
    public static class GsmParameterNames {
        public const string BtsClass = "BTS Class";
        public const string BtsClassAuto = "BTS Class Auto";
    }
}
