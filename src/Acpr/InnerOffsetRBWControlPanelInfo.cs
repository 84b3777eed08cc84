/*
 * Sets up the base RBW control panel for inner offsets by giving it the names of the inner-offset
 * dictionary entries (MS and BS filter bandwidth, filter type, RBW mode and selected offset), then
 * assigns help IDs.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MAC;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Acpr
{
    internal class InnerOffsetRBWControlPanelInfo : OffsetRBWControlPanelInfoBase
    {
        /// <summary>
        /// The names are strings, not parameters; they are set after the base constructor returns,
        /// so the base constructor itself cannot use them.
        /// </summary>
        public InnerOffsetRBWControlPanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
        {
            OffsetFilterBwArrayMs = "AcpInnerOffsetFilterBandwidthArrayMS";
            OffsetFilterTypeArrayMs = "AcpInnerOffsetFilterTypeArrayMS";
            OffsetFilterBwArrayBs = "AcpInnerOffsetFilterBandwidthArrayBS";
            OffsetFilterTypeArrayBs = "AcpInnerOffsetFilterTypeArrayBS";
            OffsetResBwModeArrayMs = "AcpInnerOffsetResolutionBandwidthModeArrayMS";
            OffsetResBwModeArrayBs = "AcpInnerOffsetResolutionBandwidthModeArrayBS";
            SelectedOffset = "AcpSelectedInnerOffset";
        }

        /// <summary>
        /// Help 7123 for the filter type key, 7124 for the filter bandwidth key and 7122 for the
        /// panel.
        /// </summary>
        protected override void AddHelpMapIDs()
        {
            _filterType.HelpContext = 7123;
            _filterBw.HelpContext = 7124;
            HelpContext = 7122;
        }
    }
}
