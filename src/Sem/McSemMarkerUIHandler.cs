namespace Agilent.SA.Measurements.Sem
{
    using Interfaces.MultiCarrier;
    using Keysight.SA.Data;
    using SA.InstInterfaces;

    /// <summary>
    /// McSemMarkerUIHandler is the delegate object for McSem data set
    /// Inherited from SemMarkerUIHandler that is generic for all SEM
    /// derived MCSem specific work such as obtaining center frequency.
    /// </summary>
    internal class McSemMarkerUIHandler : SemMarkerUIHandler
    {
        private ICommonParametersAdapter _paramsAdapter;

        /// <summary>
        /// Construct a McSemMarkerUIHandler instance.
        /// </summary>
        /// <param name="dic">The data reference object</param>
        /// <param name="parentMeasView">The parent measurement view to which the marker table belongs</param>
        /// <param name="handler">The handler used in Data Model when calculate marker</param>
        public McSemMarkerUIHandler(IDataDictionary dic, SemMeasurementViewContainer parentMeasView, MarkerDataHandlerBase handler) : base(dic, parentMeasView, handler) { }

        /// <summary>
        /// Gets the center frequency
        /// </summary>
        protected override IFrequencyParameter CenterFrequency
        {
            get
            {
                // The adapter is fetched on every read rather than kept from construction, so the
                // newest reference in the data dictionary is always used.
                _paramsAdapter = (ICommonParametersAdapter)m_data.SafeGet("CommonParametersAdapterRef", true);
                // The center frequency comes from the RF bandwidth of the carriers, not a plain
                // center frequency setting.
                return _paramsAdapter.RFBWCenterFrequencyParameter(m_data);
            }
        }
    }
}
