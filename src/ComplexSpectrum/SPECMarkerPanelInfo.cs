using System;
using System.Collections.Generic;

using Agilent.SA.Application;
using Agilent.SA.Drawing;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Measurements;
using Agilent.SA.LTE.ResourceCatalog;

namespace Agilent.SA.Measurements.ComplexSpectrum
{
    /// <summary>
    /// This class is used to set up the soft keys and the connections between
    /// the screens and the measurement code for the Marker panel.
    /// </summary>
    public class SPECMarkerPanelInfo : MarkerPanelInfo
    {
        /// <summary>
        /// The args argument is not used; the base class always receives the static myArg table.
        /// </summary>
        public SPECMarkerPanelInfo(IDataDictionary data, object[] args)
            : base(data, myArg)
        {}

        /// <summary>
        /// Maps the base class's generic key names to this measurement's parameter names.
        /// </summary>
        protected override void CreateMarkerStrings()
        {
            m_MarkerStrings = new Dictionary<String, String>();
            m_MarkerStrings.Add("SelectedMarker", "SPEC_SelectedMarker");
            m_MarkerStrings.Add("CoupleMarkers", "SPEC_MarkerCoupleState");
            m_MarkerStrings.Add("MarkerTypeEnum", "SPEC_MarkerMode");
            m_MarkerStrings.Add("ReferenceTo", "SPEC_RelativeTo");
            m_MarkerStrings.Add("MarkerTraceEnum", "SPEC_MarkerTrace");
        }

        // define the helpids for each key, these are placed in the ERB
        // for their respective keys.
        private static int[] MarkerPanel_HelpID = 
                {10056, 10031, 10031, 10031,
                10035, 10036};
        private static int[] PropertiesPanel_HelpID = {10069};
        private static int[] SelectMarkerPanel_HelpID = {10068, 10068, 10068, 10068, 
                                        10068, 10068, 10068, 10068, 10068, 10068, 10068,
                                        10068, 10068};
        private static int[] RelativeToPanel_HelpID = { 10049, 10049, 10049, 10049, 
                                            10049, 10049, 10049, 10049, 10049, 10049, 10049, 
                                            10049, 10049 };

        /// <summary>
        /// Panel type the base class opens when the user picks a marker's trace.
        /// </summary>
        private static Type SpecSelectTracePanel = typeof (MarkerTracePanelInfo);
        /// <summary>
        /// Tells the base class to offer the couple-markers key.
        /// </summary>
        private static bool supportCoupleMarkers = true;

        // define stuff to pass to the baseclass constructor
        private static object[] myArg = { MarkerPanel_HelpID, PropertiesPanel_HelpID, 
                                            SelectMarkerPanel_HelpID, RelativeToPanel_HelpID,
                                            SpecSelectTracePanel, supportCoupleMarkers};

        /// <summary>
        /// The base class calls these to get the marker-mode enum value written for each mode key.
        /// </summary>
        protected override object GetNormal()
        {
            return eMarkerMode.Normal;
        }

        protected override object GetDelta()
        {
            return eMarkerMode.Delta;
        }

        protected override object GetOff()
        {
            return eMarkerMode.Off;
        }
    }
}
