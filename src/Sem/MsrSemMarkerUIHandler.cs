/*
 * Supplies the SEM marker UI handler with a center frequency read from the data dictionary's
 * "MsrRFBWCenterFrequency" entry; everything else comes from SemMarkerUIHandler.
 */
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Sem
{
    class MsrSemMarkerUIHandler : SemMarkerUIHandler
    {
        public MsrSemMarkerUIHandler(IDataDictionary dic, SemMeasurementViewContainer parentMeasView,
             MarkerDataHandlerBase handler) : base(dic, parentMeasView, handler)
        {
        }
        protected override IFrequencyParameter CenterFrequency
        {
            get
            {
                // Each read looks the parameter up again through SafeGet, so nothing is cached in
                // this class.
                return m_data.SafeGet<IFrequencyParameter>("MsrRFBWCenterFrequency");
            }
        }
    }
}
