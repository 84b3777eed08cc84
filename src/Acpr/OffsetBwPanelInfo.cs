/*
 * Sets up the ACP offset-bandwidth panel by giving its base class the data-dictionary key names
 * for paired MS and BS offset arrays, the selected-offset key and the RBW control panel type. It
 * also assigns help context IDs to its keys.
 */
using Agilent.SA.GpsaTypes;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Application;

using Agilent.SA.MAC;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.Acpr
{
    class OffsetBwPanelInfo : OffsetBwPanelInfoBase
    {
        /// <summary>
        /// Each name must match its dictionary entry exactly; MS and BS entries come in pairs per
        /// array.
        /// </summary>
        public OffsetBwPanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
        {
            OffsetVideoBwArrayMsKeyName = "AcpOffsetVideoBandwidthArray_MS";
            OffsetResBwArrayUiMsKeyName = "AcpOffsetResolutionBandwidthArrayUI_MS";

            OffsetVideoBwArrayBsKeyName = "AcpOffsetVideoBandwidthArray_BS";
            OffsetResBwArrayUiBsKeyName = "AcpOffsetResolutionBandwidthArrayUI_BS";

            OffsetFilterBwArrayMsKeyName = "AcpOffsetFilterBandwidthArrayMS";
            OffsetFilterTypeArrayMsKeyName = "AcpOffsetFilterTypeArrayMS";
            OffsetVideoBwStateArrayMsKeyName = "AcpOffsetVideoBandwidthStateArrayMS";
            OffsetResBwModeArrayMsKeyName = "AcpOffsetResolutionBandwidthModeArrayMS";

            OffsetFilterBwArrayBsKeyName = "AcpOffsetFilterBandwidthArrayBS";
            OffsetFilterTypeArrayBsKeyName = "AcpOffsetFilterTypeArrayBS";
            OffsetVideoBwStateArrayBsKeyName = "AcpOffsetVideoBandwidthStateArrayBS";
            OffsetResBwModeArrayBsKeyName = "AcpOffsetResolutionBandwidthModeArrayBS";

            SelectedOffsetKeyName = "AcpSelectedOffset";

            // Panel type used for the RBW control.
            SoftPanelInfoOfRbwControl = typeof(OffsetRBWControlPanelInfo);
        }

        /// <summary>
        /// Sets help contexts for the resolution-bandwidth, video-bandwidth and RBW-control keys
        /// and for the panel itself.
        /// </summary>
        protected override void AssignHelpMapIDs()
        {
            _resBw.HelpContext = 7031;
            _videoBw.HelpContext = 7032;
            _rbwControl.HelpContext = 7089;
            HelpContext = 7088;
        }
    }
}
