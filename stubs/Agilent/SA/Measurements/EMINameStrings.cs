// Stand-in for the host's names of the EMI measurements' shared parameters.
namespace Agilent.SA.Measurements {
    public static class EMINameStrings {
        /// <summary>The frequency axis scale (linear or logarithmic).</summary>
        public const string ScaleType = "ScaleType";
        public const string DeleteAllLimits = "DeleteAllLimits";
    }
}
