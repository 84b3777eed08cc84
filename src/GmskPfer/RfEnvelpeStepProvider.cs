using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.GmskPfer
{
    /// <summary>
    /// Step of a marker on the RF envelope: one division of the envelope's time axis.
    /// </summary>
    public class RfEnvelpeStepProvider : IStepProvider
    {
        private readonly IDataDictionary m_data;

        public RfEnvelpeStepProvider(IDataDictionary data)
        {
            m_data = data;
        }

        public double GetStep(double value)
        {
            return ((IDoubleParameter)m_data.SafeGet("XScaleDiv_RF Envelope")).Value;
        }
    }
}
