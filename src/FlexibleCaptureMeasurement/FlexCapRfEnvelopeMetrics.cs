namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    using System.ComponentModel;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.InstInterfaces;

    /// <summary>
    /// The text results under the RF envelope trace, made for the measurement's settings; the
    /// view keeps it hidden until its bottom window is shown.
    /// </summary>
    [DesignerCategory("")]
    public class FlexCapRfEnvelopeMetrics : ResultControl
    {
        private IDataDictionary m_data;

        public FlexCapRfEnvelopeMetrics(IDataDictionary data)
        {
            m_data = data;
        }
    }
}
