/*
 * Builds a marker search soft panel with two immediate-action keys: next peak at position 0 and
 * minimum search at position 3. When clicked, each key reads the selected marker number from the
 * data dictionary and passes it, together with the dictionary, to MarkerImmediate. The constructor
 * looks up the marker parameters before it creates and adds the keys.
 */
using System;

using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MAC;
using Agilent.SA.Utils;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Measurements;

// String literal not localized

namespace Agilent.SA.Measurements.Waveform
{
    /// <summary>
    /// Peak search panel.
    /// Contains Next Peak and Min Search keys
    /// </summary>
    class PeakSearchPanelInfo : Agilent.SA.Application.SoftPanelInfo
    {
        #region Fields
     
        private IImmediateActionSoftKeyInfo _nextPeakBtn;
        private IImmediateActionSoftKeyInfo _minSearchBtn;

        /// <summary>
        /// These are protected and available to subclasses. The click handlers here re-read
        /// WAV_SelectedMarker from the dictionary instead of using this field.
        /// </summary>
        protected IIntParameter m_selectedMarker;
        protected IEnumParameterArray m_markerTraceArray;
        #endregion

        #region Construction
        public PeakSearchPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            Name = "PeakSearchPanelInfo";
            Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.PeakSearchTitle;
            HelpContext = 9544;
            m_markerTraceArray = data.SafeGet<IEnumParameterArray>( "WAV_MarkerTrace");
            m_selectedMarker = data.SafeGet<IIntParameter>("WAV_SelectedMarker");
            CreateKeys(args);
            AddKeys(args);
        }
        #endregion

        #region Methods for the Softpanels

        protected virtual void CreateKeys(object[] args)
        {
            _nextPeakBtn = (IImmediateActionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_nextPeakBtn);
            _nextPeakBtn.Name = "nextpeakkey";
            _nextPeakBtn.ButtonStyle = ImmediateActionStyle.Universal;
            _nextPeakBtn.SetMultilineLabels(SoftpanelResources.NextPeak);
            _nextPeakBtn.Position = 0;
            _nextPeakBtn.HelpContext = 9543;
            // Assignment replaces any handler already on the key rather than adding one.
            _nextPeakBtn.Click = NextPeakClick;

            _minSearchBtn = (IImmediateActionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_minSearchBtn);
            _minSearchBtn.Name = "minsearchkey";
            _minSearchBtn.ButtonStyle = ImmediateActionStyle.Universal;
            _minSearchBtn.SetMultilineLabels(SoftpanelResources.MinSearch);
            _minSearchBtn.Position = 3;
            _minSearchBtn.HelpContext = 9545;
            _minSearchBtn.Click = MinSearchClick;

        }

        /// <summary>
        /// Adds only the keys that are non-null, so an overriding CreateKeys may leave either key
        /// unset.
        /// </summary>
        protected virtual void AddKeys(object[] args)
        {
            if (_nextPeakBtn != null)
                Add(_nextPeakBtn);
            if (_minSearchBtn != null)
                Add(_minSearchBtn);
        }

        private void NextPeakClick(object sender, EventArgs e)
        {
            IIntParameter markerNum = _dataDictionary.SafeGet<IIntParameter>("WAV_SelectedMarker");
            // The marker number is read at click time, so the search uses whichever marker is
            // selected at that moment.
            MarkerImmediate.DoMarkerNext(_dataDictionary, markerNum.Value);
        }

        private void MinSearchClick(object sender, EventArgs e)
        {
            IIntParameter markerNum = _dataDictionary.SafeGet<IIntParameter>("WAV_SelectedMarker");
            // Same lookup as NextPeakClick, so both searches act on the same selected marker.
            MarkerImmediate.DoMarkerMin(_dataDictionary,  markerNum.Value);
        }
        #endregion
    }
}
