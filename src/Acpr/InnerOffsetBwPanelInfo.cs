/*
 * Configures the offset bandwidth panel for the inner offsets of the ACP measurement by giving the
 * base class the dictionary key names it should use and the panel type for RBW control. Each
 * quantity has an MS and a BS key. The help override sets help contexts on the resolution, video
 * and RBW control keys and on the panel itself.
 */
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.Acpr
{
    /// <summary>
    /// Offset bandwidth panel info for the inner offsets of acpr measurements
    /// </summary>
    internal class InnerOffsetBwPanelInfo : OffsetBwPanelInfoBase
    {
        /// <summary>
        /// Constructor for the offset bandwidth panel for the inner acp offsets
        /// </summary>
        /// <param name="dic"> data dictionary </param>
        /// <param name="args"> panel arguments </param>
        public InnerOffsetBwPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // These names select which dictionary entries the base panel works on. They must name
            // existing inner-offset parameters.
            OffsetVideoBwArrayMsKeyName = "AcpInnerOffsetVideoBandwidthArray_MS";
            OffsetResBwArrayUiMsKeyName = "AcpInnerOffsetResolutionBandwidthArrayUI_MS";
            OffsetVideoBwArrayBsKeyName = "AcpInnerOffsetVideoBandwidthArray_BS";
            OffsetResBwArrayUiBsKeyName = "AcpInnerOffsetResolutionBandwidthArrayUI_BS";
            OffsetFilterBwArrayMsKeyName = "AcpInnerOffsetFilterBandwidthArrayMS";
            OffsetFilterTypeArrayMsKeyName = "AcpInnerOffsetFilterTypeArrayMS";
            OffsetVideoBwStateArrayMsKeyName = "AcpInnerOffsetVideoBandwidthStateArrayMS";
            OffsetResBwModeArrayMsKeyName = "AcpInnerOffsetResolutionBandwidthModeArrayMS";
            OffsetFilterBwArrayBsKeyName = "AcpInnerOffsetFilterBandwidthArrayBS";
            OffsetFilterTypeArrayBsKeyName = "AcpInnerOffsetFilterTypeArrayBS";
            OffsetVideoBwStateArrayBsKeyName = "AcpInnerOffsetVideoBandwidthStateArrayBS";
            OffsetResBwModeArrayBsKeyName = "AcpInnerOffsetResolutionBandwidthModeArrayBS";
            // Names the parameter that holds which inner offset is currently being edited.
            SelectedOffsetKeyName = "AcpSelectedInnerOffset";
            // The base opens this panel type from its RBW control key.
            SoftPanelInfoOfRbwControl = typeof(InnerOffsetRBWControlPanelInfo);
        }

        /// <summary>
        /// Fills in help contexts for keys created by the base, so those keys must already exist
        /// when the base calls this.
        /// </summary>
        protected override void AssignHelpMapIDs()
        {
            _resBw.HelpContext = 7120;
            _videoBw.HelpContext = 7121;
            _rbwControl.HelpContext = 7122;
            base.HelpContext = 7119;
        }
    }
}
