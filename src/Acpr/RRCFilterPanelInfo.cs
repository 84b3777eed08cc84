/*
 * Supplies the ACPR pieces that the RRC filter base panel leaves abstract. It maps the offset
 * filter alpha arrays for base and mobile stations, and the selected offset parameter, to their
 * data dictionary keys. It also picks help IDs by panel type.
 */
using Agilent.SA.Types;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Measurements;
using AppCommonEnumLib = Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.Acpr
{
    /// <summary>
    /// Create the Rrc Filter panel submenu. It extends the base panel info - SoftPanelInfo, which
    /// is an abstract class for creating panel infos.
    /// </summary>
    internal class RRCFilterPanelInfo : RRCFilterPanelInfoBase
    {
        public RRCFilterPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {         
        }
        protected override IDoubleParameterArray OffsetFilterAlphaBS
        {
            get { return _dataDictionary.SafeGet<IDoubleParameterArray>("AcpOffsetFilterAlphaArrayBS"); }
        }
        protected override IDoubleParameterArray OffsetFilterAlphaMS
        {
            get { return _dataDictionary.SafeGet<IDoubleParameterArray>("AcpOffsetFilterAlphaArrayMS"); }
        }
        protected override IEnumParameter SelectedOffset
        {
            get { return _dataDictionary.SafeGet<IEnumParameter>("AcpSelectedOffset"); }
        }
        /// <summary>
        /// _type comes from args[1] in the base constructor. "ConfigCarrierPanel" gets contexts
        /// 7026/7027, and any other value, null included, gets 7108/7109.
        /// </summary>
        protected override void AddHelpMapIDs()
        {
            if (_type == "ConfigCarrierPanel")
            {
                HelpContext = 7026;
                _filterAlpha.HelpContext = 7027;
            }
            else
            {
                HelpContext = 7108;
                _filterAlpha.HelpContext = 7109;                
            }
        }
    }
}
