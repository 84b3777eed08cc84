/*
 * RRC filter panel for inner offsets: it points the base class at the inner-offset filter alpha
 * arrays for BS and MS and at the selected inner offset, and gives the panel and its alpha key the
 * same help ID.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.MAC;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Acpr
{
    internal class InnerRrcFilterPanelInfo : RRCFilterPanelInfoBase
    {
		public InnerRrcFilterPanelInfo(IDataDictionary dic, object[] args)
			: base(dic, args)
		{ }

        /// <summary>
        /// Looked up by name on every read, like the MS array and the selected offset below.
        /// </summary>
        protected override IDoubleParameterArray OffsetFilterAlphaBS
        {
            get
            {
                return _dataDictionary.SafeGet<IDoubleParameterArray>("AcpInnerOffsetFilterAlphaArrayBS");
            }
        }

        protected override IDoubleParameterArray OffsetFilterAlphaMS
        {
            get
            {
                return _dataDictionary.SafeGet<IDoubleParameterArray>("AcpInnerOffsetFilterAlphaArrayMS");
            }
        }

        protected override IEnumParameter SelectedOffset
        {
            get
            {
                return _dataDictionary.SafeGet<IEnumParameter>("AcpSelectedInnerOffset");
            }
        }

        /// <summary>
        /// The panel and its alpha key share help context 7132, which is also the help ID of the
        /// limits panel's method key.
        /// </summary>
        protected override void AddHelpMapIDs()
        {
            HelpContext = 7132;
            _filterAlpha.HelpContext = 7132;
        }
    }
}
