/*
 * Sets up the TD-SCDMA PvT marker panel by handing MarkerPanelInfo a fixed argument array in place
 * of the caller's args. The array holds help-context IDs for the marker, properties, select-marker
 * and relative-to panels, plus the MarkerTracePanelInfo type.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using static Agilent.SA.Application.ResourceCatalog.SoftpanelResources;

namespace Agilent.SA.Measurements.TdPvT
{
    public class TdscdmaPvTMarkerPanelInfo : MarkerPanelInfo
    {
        /// <summary>
        /// The args parameter is ignored; the static myArg is always passed to the base.
        /// </summary>
        public TdscdmaPvTMarkerPanelInfo(IDataDictionary data, object[] args) : base(data, myArg)
        {
        }

        /// <summary>
        /// Six help IDs; the inline note says every perspective uses the same help.
        /// </summary>
        private static int[] MarkerPanelHelpID  //same help for all perspectives
            = { 26469, 26471, 26471, 26471, 8031, 8032 };

        private static int[] PropertiesPanelHelpID = { -1 };
        /// <summary>
        /// Thirteen entries: 26470 first, then 8054 repeated twelve times; RelativeToPanelHelpID
        /// has the same shape with 26475 and 8029.
        /// </summary>
        private static int[] SelectMarkerPanelHelpID 
            = { 26470, 8054, 8054, 8054, 8054, 8054, 8054, 8054, 8054, 8054, 8054, 8054, 8054};
        private static int[] RelativeToPanelHelpID
            = { 26475, 8029, 8029, 8029, 8029, 8029, 8029, 8029, 8029, 8029, 8029, 8029, 8029};

        private static Type MarkerTracePanel = typeof(MarkerTracePanelInfo);

        /// <summary>
        /// Static initializers run in text order, so myArg must stay below the arrays and the Type
        /// it captures, or it would hold nulls.
        /// </summary>
        private static object[] myArg = new object[]{MarkerPanelHelpID,
                                                     PropertiesPanelHelpID,
                                                     SelectMarkerPanelHelpID,
                                                     RelativeToPanelHelpID,
                                                     MarkerTracePanel};
    }//end of class
}
