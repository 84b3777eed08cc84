using System;
using System.Collections.Generic;
using System.Windows;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Vsa;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Waveform
{
    /// <summary>
    /// the panelInfo class for WAV Marker panel
    /// </summary>
    /// <remarks>
    /// all the markers have multiple properties, so the panel has multiple buttons, the first one is fixed, which is used  to specify marker mode. 
    /// The rest are 'Select Marker' and 'Properties' button to facilitate access of all the marker property. 
    /// </remarks>
    public class WAVMarkerPanelInfo : MarkerPanelInfo
    {
        #region HelpID
        /// <summary>
        /// Read by position in the base class: the first entry is the marker mode key, then its
        /// choices, then the remaining keys.
        /// </summary>
        static int[] MarkerPanel_HelpID = {
            9533, 9534,
        9534, 9534,
            9540,    9541
        };
        /// <summary>
        /// A single help ID for the Properties panel.
        /// </summary>
        static int[] PropertiesPanel_HelpID = { 9562 };
        static int[] SelectMarkerPanel_HelpID = {
            9563, 9563,
            9563, 9563,
            9563, 9563,
            9563, 9563,
            9563, 9563,
            9563, 9563,
            9563
        };

        static int[] RelativeToPanel_HelpID = {
            9538, 9538,
            9538, 9538,
            9538, 9538,
            9538, 9538,
            9538, 9538,
            9538, 9538,
            9538
        };
        #endregion

        #region Delegate definitions
        private static Type WavSelectTracePanel = typeof(MarkerTracePanelInfo);
        /// <summary>
        /// True enables the couple-markers key in the base panel.
        /// </summary>
        private static bool supportCoupleMarkers = true;
        #endregion

        /// <summary>
        /// Order matters: the base class reads help arrays, trace panel type and couple flag by
        /// position.
        /// </summary>
        static object[] myArg = new object[] { 
            MarkerPanel_HelpID,
            PropertiesPanel_HelpID, 
            SelectMarkerPanel_HelpID,
            RelativeToPanel_HelpID,
            WavSelectTracePanel,
            supportCoupleMarkers
        };
        #region public
        /// <summary>
        /// the constructor for the WAV Marker panel.
        /// </summary>
        /// <param name="data">the main data dictionary</param>
        /// <param name="args"> the hepID arrays before passing to its</param>
        public WAVMarkerPanelInfo(IDataDictionary data, object[] args)
            : base(data, myArg)
        {
        }
        #endregion
        #region protected
        /// <summary>
        /// Implementation of the virtual method to initialize the marker strings used in this panel.
        /// </summary>
        protected override void CreateMarkerStrings()
        {
            // Keys are names the base class looks up; values are the WAV parameter names in the
            // data dictionary.
            m_MarkerStrings = new Dictionary<string, string>();
            m_MarkerStrings.Add("SelectedMarker", "WAV_SelectedMarker");
            m_MarkerStrings.Add("CoupleMarkers", "WAV_MarkerCoupleState");
            m_MarkerStrings.Add("MarkerTypeEnum", "WAV_MarkerMode");
            m_MarkerStrings.Add("ReferenceTo", "WAV_RelativeTo");
            m_MarkerStrings.Add("MarkerTraceEnum", "WAV_MarkerTrace");
        }

        /// <summary>
        /// get the marker normal mode for the wav measurement
        /// </summary>
        /// <returns>the specified measurement's normal mode</returns>
        protected override object GetNormal()
        {
            return eMarkerMode.Normal;
        }

        /// <summary>
        /// get the marker delta mode for the wav measurement
        /// </summary>
        /// <returns>the specified measurement's delta mode</returns>
        protected override object GetDelta()
        {
            return eMarkerMode.Delta;
        }
        /// <summary>
        /// get the marker off mode for the wav measurement
        /// </summary>
        /// <returns>the specified measurement's off mode</returns>
        protected override object GetOff()
        {
            return eMarkerMode.Off;
        }

        #endregion
    }
}
