/*
 * Supplies the marker soft panel for the power step measurement by replacing the base panel's
 * marker string table with five fixed keys, each mapped to a marker parameter name from
 * NameStringMarker.
 */
using System.Collections.Generic;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.PowerStep
{
    /// <summary>
    /// Summary description for PowerStepMarkerPanelInfo.
    /// </summary>
    public class PowerStepMarkerPanelInfo : MarkerPanelInfo
    {
        #region Constructor
        public PowerStepMarkerPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
        }
        #endregion Constructor

        protected override void CreateMarkerStrings()
        {
            // A new dictionary is built on each call, and Add throws on a repeated key, so all
            // five keys must stay distinct.
            m_MarkerStrings = new Dictionary<string, string>();
            m_MarkerStrings.Add("SelectedMarker", NameStringMarker.SelectedMarker);
            m_MarkerStrings.Add("CoupleMarkers", NameStringMarker.MarkerCoupleState);
            m_MarkerStrings.Add("MarkerTypeEnum", NameStringMarker.MarkerType);
            m_MarkerStrings.Add("ReferenceTo", NameStringMarker.RelativeTo);
            m_MarkerStrings.Add("MarkerTraceEnum", NameStringMarker.MarkerTrace);
        }


    }
}
