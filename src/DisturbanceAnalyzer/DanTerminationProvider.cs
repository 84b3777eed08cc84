/*
 * Limits amplitude unit choices for the disturbance analyzer to dBµV and -dBµV, with dBµV as the
 * default.
 */
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;


namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
    internal class DanTerminationProvider : SOAppsTerminationProvider
    {
        public DanTerminationProvider(IDataDictionary data)
            : base(data)
        {
        }

        /// <summary>
        /// The obj argument is never read, so every amplitude parameter receives the same fixed
        /// lists.
        /// </summary>
        public override void GetTermination(IAmplitudeParameter obj, out string[] displayTerms,
                                            out string[] actualTerms, out string defaultTerm)
        {
            displayTerms = new[] { "dBµV", "-dBµV"};
            actualTerms = new[] { "dBµV", "-dBµV"};
            defaultTerm = "dBµV";
        }
    }
}
