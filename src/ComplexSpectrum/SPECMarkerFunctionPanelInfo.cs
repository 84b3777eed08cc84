using System;
using System.Collections.Generic;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.LTE.ResourceCatalog;

namespace Agilent.SA.Measurements.ComplexSpectrum
{
    /// <summary>
    /// This class is used to set up the soft keys and the connections between
    /// the screens and the measurement code for the Marker Function panel.
    /// </summary>
    public class SPECMarkerFunctionPanelInfo : MarkerFunctionPanelInfo
    {
        /// <summary>
        /// The args argument is not used; the base class always receives the static myArg help-ID
        /// table.
        /// </summary>
        public SPECMarkerFunctionPanelInfo(IDataDictionary data, object[] args)
            : base(data, myArg)
        {            
        }

        /// <summary>
        /// Maps the generic key names used by the base class to this measurement's parameter names
        /// in the data dictionary.
        /// </summary>
        protected override void CreateMarkerStrings()
        {
            m_MarkerStrings = new Dictionary<String, String>();
            m_MarkerStrings.Add("SelectedMarker", "SPEC_SelectedMarker");
            m_MarkerStrings.Add("MarkerFunction", "SPEC_MarkerFunctionType");
            m_MarkerStrings.Add("MarkerWidth", "SPEC_MarkerFunctionBandWidthDisplay");
            m_MarkerStrings.Add("BandLeft", "SPEC_MarkerFunctionBandLeftDisplay");
            m_MarkerStrings.Add("BandRight", "SPEC_MarkerFunctionBandRightDisplay");

        }

        // respond to changes in marker effecting the band function soft key
        protected override void OnSelectedMarker_AfterValueChanged(object sender, EventArgs e)
        {
            // Selected marker numbers start at 1, so marker 1 reads element 0 of the per-marker
            // function array.
            IEnumParameter param = m_markerFunction[m_selectedMarker.Value - 1];

            // Rebinding makes the band-function keys show and set the function of the newly
            // selected marker.
            this._selections.BindParameter = param;

            eBandFunctionType type = (eBandFunctionType)param.Value;

            // Band adjustment only means something while a band function is active.
            if (type == eBandFunctionType.Off)
            {
                this._bandAdjustBtn.Enabled = false;
            }
            else
            {
                this._bandAdjustBtn.Enabled = true;
            }

        }

        /// <summary>
        /// One help ID per marker-function key, in the base class's key order.
        /// </summary>
        private static int[] MarkerFunction_HelpID = {10058, 10042, 10042, 10042, 10042};

        // define the helpids for each key, these are placed in the ERB
        // for their respective keys.
        private static int[] SelectMarkerPanel_HelpID = {10068, 10068, 10068,
                                                         10068, 10068, 10068,
                                                         10068, 10068, 10068,
                                                         10068, 10068, 10068,
                                                         10068};

        /// <summary>
        /// Help IDs for the band-adjust keys, in the base class's key order.
        /// </summary>
        private static int[] BandAdjust_HelpID = { 10059, 10043, 10044, 10045 };

        // define stuff to pass to the baseclass constructor
        private static object[] myArg = { MarkerFunction_HelpID, SelectMarkerPanel_HelpID, BandAdjust_HelpID };

        #region Band function functor methods
        /// <summary>
        /// The base class calls these to get the measurement-specific enum value written for each
        /// band-function key.
        /// </summary>
        protected override object  GetBandDensity()
        {
            return eBandFunctionType.BandDensity;
        }

        protected override object  GetBandPower()
        {
            return eBandFunctionType.BandPower;
        }

        protected override object  GetMarkerNoise()
        {
            return eBandFunctionType.Noise;
        }

        protected override object GetBandFunctionOff()
        {
            return eBandFunctionType.Off;
        }
 #endregion

    }

}
