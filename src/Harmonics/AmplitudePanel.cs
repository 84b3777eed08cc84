using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Harmonics
{
    /// <summary>
    /// Amplitude panel of the harmonics measurement: the Y scale keys of the TOI measurement's
    /// amplitude panel, bound to the same names of the dictionary.
    /// </summary>
    public class AmplitudePanel : Agilent.SA.Measurements.Toi.AmplitudePanel
    {
        public AmplitudePanel(IDataDictionary dic, object[] args) : base(dic, args)
        {
        }
    }
}
