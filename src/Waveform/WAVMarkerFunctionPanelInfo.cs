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
    /// the panelInfo class for WAV Marker Function panel
    /// WAV function support function types: band noise, band density, band power and off.
    /// </summary>
    /// <remarks>
    /// All the markers have function property, so the panel has multiple buttons, the first one is fixed, which is MarkerFunction and used to specify function type. 
    /// The rest are 'Select Marker' to facilitate access of all the marker property. 
    /// </remarks>
    public class WAVMarkerFunctionPanelInfo : MarkerFunctionPanelInfo
    {
        #region HelpID
        /// <summary>
        /// Help IDs are read by position in the base class: the first entry is the Marker Function
        /// key and the rest are its choices.
        /// </summary>
        static int[] MarkerFunction_HelpID = {
            9546,
            9547,
            9547,
            9547,
            9547,
        };

        /// <summary>
        /// One help ID per entry; thirteen entries, all pointing to the same Select Marker topic.
        /// </summary>
        static int[] SelectMarkerPanel_HelpID = {
            9563, //1
            9563,
            9563,
            9563,
            9563,
            9563,
            9563,
            9563,
            9563,
            9563, //10
            9563,
            9563,
            9563,
        };
        static int[] BandAdjust_HelpID = {
            9556,
            9548,
            9549,
            9550
        };
        /// <summary>
        /// Order matters: the base constructor takes function, select-marker, then band-adjust help
        /// IDs by position.
        /// </summary>
        static object[] myArg = new object[] { 
            MarkerFunction_HelpID, 
            SelectMarkerPanel_HelpID,
            BandAdjust_HelpID
        };
        #endregion

        /// <summary>
        /// the constructor for the WAV Marker Function panel.
        /// </summary>
        /// <param name="data">the main data dictionary</param>
        /// <param name="args">the hepID array</param>
        public WAVMarkerFunctionPanelInfo(IDataDictionary data, object[] args)
            : base(data, myArg)
        {
        }

        #region protected methods

        /// <summary>
        /// implementation of the virtual method to initialize the marker strings used in this panel.
        /// </summary>
        protected override void CreateMarkerStrings()
        {
            // The keys are names the base class looks up; the values are the WAV parameter names
            // in the data dictionary.
            m_MarkerStrings = new Dictionary<string, string>();
            m_MarkerStrings.Add("SelectedMarker", "WAV_SelectedMarker");
            m_MarkerStrings.Add("MarkerFunction", "WAV_MarkerFunctionType");
            m_MarkerStrings.Add("MarkerWidth", "WAV_MarkerFunctionBandWidth");
            m_MarkerStrings.Add("BandLeft", "WAV_MarkerFunctionBandLeft");
            m_MarkerStrings.Add("BandRight", "WAV_MarkerFunctionBandRight");
        }

        /// <summary>
        /// the WAV Marker Function panel does provide an additional handler to deal with the selected marker change.
        /// When those selected marker change, the band adjust button may need to be changed:
        /// When those selected marker turns to be function off, the band adjust button become disabled and vice versa.
        /// </summary>
        /// <param name="sender">the data that changed</param>
        /// <param name="e">the event raised when sender changed</param>
        protected override void OnSelectedMarker_AfterValueChanged(object sender, EventArgs e)
        {
            // WAV_SelectedMarker is 1-based, so marker 1 reads index 0 of the function array.
            IEnumParameter ip = m_markerFunction[m_selectedMarker.Value - 1];
            // Rebinding makes the function choice keys show and set the newly selected marker's
            // function.
            _selections.BindParameter = ip;
            eBandFunctionType bft = (eBandFunctionType)ip.Value;
            // Band width and edges mean nothing with the function off, so the band adjust key is
            // disabled only for Off.
            if (bft == eBandFunctionType.Off)
            {
                _bandAdjustBtn.Enabled = false;
            }
            else
            {
                _bandAdjustBtn.Enabled = true;
            }
        }

        /// <summary>
        /// get the specified enumerator in sepecified measurement: density here.
        /// </summary>
        /// <returns>the specified enumerator in the WAV measurement</returns>
        protected override object GetBandDensity()
        {
            return eBandFunctionType.Density;
        }
        /// <summary>
        /// get the specified enumerator in sepecified measurement: power here.
        /// </summary>
        /// <returns>the specified enumerator in the WAV measurement</returns>
        protected override object GetBandPower()
        {
            return eBandFunctionType.Power;
        }
        /// <summary>
        /// get the specified enumerator in sepecified measurement: noise here.
        /// </summary>
        /// <returns>the specified enumerator in the WAV measurement</returns>
        protected override object GetMarkerNoise()
        {
            return eBandFunctionType.Noise;
        }

        /// <summary>
        /// Supplies the WAV value the base class uses for the function-off choice.
        /// </summary>
        protected override object GetBandFunctionOff()
        {
            return eBandFunctionType.Off;
        }
        #endregion
    }

}
