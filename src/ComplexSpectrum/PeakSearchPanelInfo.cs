/*
 * Builds the peak-search soft key menu for the complex spectrum measurement and sends each key
 * press to a marker action on the currently selected marker. The constructor reads the marker
 * parameters from the data dictionary, then calls CreateKeys to build and configure the keys and
 * AddKeys to place them on two pages, in that order, because AddKeys only adds keys that
 * CreateKeys has already assigned. A single license check then shows or hides three of the keys.
 * Click handlers read SPEC_SelectedMarker again on every press and pass its 1-based value to
 * MarkerImmediate, while panel activation points the host's active function at that marker's X
 * value.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using System;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Utils.Localization;

namespace Agilent.SA.Measurements.ComplexSpectrum
{
    /// <summary>
    /// CreateKeys and AddKeys are virtual and are called from this constructor, so an override in a
    /// derived class runs before that class's own constructor body has executed.
    /// </summary>
    internal class PeakSearchPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Each key field stays null until CreateKeys assigns it, and AddKeys skips any key that is
        /// still null.
        /// </summary>
        private IImmediateActionSoftKeyInfo _nextPeakBtn = null;
        private IImmediateActionSoftKeyInfo _nextPeakRightBtn = null;
        private IImmediateActionSoftKeyInfo _nextPeakLeftBtn = null;
        private IImmediateActionSoftKeyInfo _markerDeltaBtn = null;
        private IImmediateActionSoftKeyInfo _markerToCFBtn = null;
        private IImmediateActionSoftKeyInfo _markerToRefLvl = null;
        private IBranchSoftKeyInfo _peakCriteriaBtn = null;
        private IRotarySoftKeyInfo _continuousPeakSearchBtn = null;
        private IImmediateActionSoftKeyInfo _pkToPkBtn = null;
        private IImmediateActionSoftKeyInfo _minSearchBtn = null;

        /// <summary>
        /// Fetched once in the constructor and read only on activation; it holds a 1-based marker
        /// number, so marker 1 maps to index 0 of the per-marker arrays.
        /// </summary>
        protected IIntParameter m_selectedMarker;
        protected IEnumParameterArray m_markerTraceArray;
        /// <summary>
        /// Per-marker X value parameters, indexed by the selected marker minus one; one element
        /// becomes the active function's selected object when the panel activates.
        /// </summary>
        protected ITimeFreqParameterArray m_markerXValueDisplay;

        public PeakSearchPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data) : base(data)
        {
            this.Name = "PeakSearchPanelInfo";
            this.Title = SoftpanelResources.PeakSearch;
            this.HelpContext = 10038;
            m_markerTraceArray = data.SafeGet<IEnumParameterArray>("SPEC_MarkerTrace");
            m_selectedMarker = data.SafeGet<IIntParameter>("SPEC_SelectedMarker");
            m_markerXValueDisplay = data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerXValueDisplay");

            this.CreateKeys();
            this.AddKeys();

            // Visible is set on these three keys with no null check, so any CreateKeys override
            // must still create them; when the feature is unlicensed the keys are still built and
            // added, but hidden.
            bool licenseIQAEnhancementsFlag = LicenseUtil.IsFeatureLicensed("LicenseIQAEnhancementsXA10");
            _peakCriteriaBtn.Visible = licenseIQAEnhancementsFlag;
            _continuousPeakSearchBtn.Visible = licenseIQAEnhancementsFlag;
            _pkToPkBtn.Visible = licenseIQAEnhancementsFlag;

            //listen for the activation of this content, this will let us know the last marker displayed
            this.ActiveContext += new EventHandler(this.OnActiveContent);
        }

        // Allow useful derivation
        protected virtual void CreateKeys()
        {

            // - Next Peak
            _nextPeakBtn = SoftKeyInfoFactory.CreateInstance(_nextPeakBtn);
            _nextPeakBtn.Name = "nextpeakkey";
            _nextPeakBtn.ButtonStyle = ImmediateActionStyle.NoHighlight;
            _nextPeakBtn.SetMultilineLabels(SoftpanelResources.NextPeak);
            _nextPeakBtn.HelpContext = 10063;
            _nextPeakBtn.Click = new EventHandler(this.NextPeakClick);

            // - Next Peak Right 
            _nextPeakRightBtn = SoftKeyInfoFactory.CreateInstance(_nextPeakRightBtn);
            _nextPeakRightBtn.Name = "_nextPeakRightBtn";
            _nextPeakRightBtn.ButtonStyle = ImmediateActionStyle.NoHighlight;
            _nextPeakRightBtn.SetMultilineLabels(SoftpanelResources.NextPeakRight);
            _nextPeakRightBtn.HelpContext = 10078;
            _nextPeakRightBtn.Click = new EventHandler(this.NextPeakRightClick);

            // - Next Peak Left 
            _nextPeakLeftBtn = SoftKeyInfoFactory.CreateInstance(_nextPeakLeftBtn);
            _nextPeakLeftBtn.Name = "_nextPeakLeftBtn";
            _nextPeakLeftBtn.ButtonStyle = ImmediateActionStyle.NoHighlight;
            _nextPeakLeftBtn.SetMultilineLabels(SoftpanelResources.NextPeakLeft);
            _nextPeakLeftBtn.HelpContext = 10079;
            _nextPeakLeftBtn.Click = new EventHandler(this.NextPeakLeftClick);

            // - Marker Delta
            _markerDeltaBtn = SoftKeyInfoFactory.CreateInstance(this._markerDeltaBtn);
            _markerDeltaBtn.Name = "_markerDeltaBtn";
            _markerDeltaBtn.ButtonStyle = ImmediateActionStyle.NoHighlight;
            _markerDeltaBtn.SetMultilineLabels(SoftpanelResources.MarkerDelta);
            _markerDeltaBtn.HelpContext = 10075;
            _markerDeltaBtn.Click = new EventHandler(this.MarkerDeltaClick);

            // - Marker to CF
            _markerToCFBtn = SoftKeyInfoFactory.CreateInstance(this._markerToCFBtn);
            _markerToCFBtn.Name = "_markerToCFBtn";
            _markerToCFBtn.ButtonStyle = ImmediateActionStyle.NoHighlight;
            _markerToCFBtn.SetMultilineLabels(SoftpanelResources.MarkerToCF);
            _markerToCFBtn.HelpContext = 10040;
            _markerToCFBtn.Click = new EventHandler(this.MarkerToCFClick);

            // - Marker to RefLvl
            _markerToRefLvl = SoftKeyInfoFactory.CreateInstance(this._markerToRefLvl);
            _markerToRefLvl.Name = "_markerToRefLvl";
            _markerToRefLvl.ButtonStyle = ImmediateActionStyle.NoHighlight;
            _markerToRefLvl.SetMultilineLabels(SoftpanelResources.MarkerToRefLvl);
            _markerToRefLvl.HelpContext = 10041;
            _markerToRefLvl.Click = new EventHandler(this.MarkerToRefLvlClick);

            // - Peak Criteria
            _peakCriteriaBtn = SoftKeyInfoFactory.CreateInstance(_peakCriteriaBtn);
            _peakCriteriaBtn.Name = "peakcrtkey";
            _peakCriteriaBtn.ButtonStyle = BranchStyle.Hollow;

            _peakCriteriaBtn.SetMultilineLabels(SoftpanelResources.PeakCriteria);
            _peakCriteriaBtn.HelpContext = 100861;
            // Branch key: pressing it activates a PeakCriteriaPanelInfo panel instead of running
            // an action.
            _peakCriteriaBtn.BranchContext = new SoftPanelActivationInfo(typeof(PeakCriteriaPanelInfo));
            // The Position values on the licensed keys (criteria 0, continuous 2, Pk-Pk 4, min 5)
            // do not follow the order in which AddKeys adds them after the page break (Pk-Pk,
            // continuous, criteria, min).
            _peakCriteriaBtn.Position = 0;

            // - Continuous Peak Search
            _continuousPeakSearchBtn = SoftKeyInfoFactory.CreateInstance(_continuousPeakSearchBtn);
            _continuousPeakSearchBtn.SetMultilineLabels(SoftpanelResources.ContPeakSearch);
            _continuousPeakSearchBtn.Position = 2;
            // The rotary key is tied to the boolean ContinuousPeakDisplay parameter, and
            // AddElement supplies the On and Off labels for its two states.
            _continuousPeakSearchBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("ContinuousPeakDisplay");
            _continuousPeakSearchBtn.ButtonStyle = RotaryStyle.Horizontal;
            _continuousPeakSearchBtn.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            _continuousPeakSearchBtn.HelpContext = 10093;

            // Pk-Pk Search
            _pkToPkBtn = SoftKeyInfoFactory.CreateInstance(this._pkToPkBtn);
            _pkToPkBtn.Name = "_pkToPkBtn";
            _pkToPkBtn.ButtonStyle = ImmediateActionStyle.NoHighlight;
            _pkToPkBtn.SetMultilineLabels(SoftpanelResources.PkToPkSearch);
            _pkToPkBtn.Position = 4;
            _pkToPkBtn.HelpContext = 10094;
            _pkToPkBtn.Click = new EventHandler(this.PkToPkSearchClick);

            // Min Search
            _minSearchBtn = SoftKeyInfoFactory.CreateInstance(this._minSearchBtn);
            _minSearchBtn.Name = "_minSearchBtn";
            _minSearchBtn.ButtonStyle = ImmediateActionStyle.NoHighlight;
            _minSearchBtn.SetMultilineLabels(SoftpanelResources.MinSearch);
            _minSearchBtn.Position = 5;
            _minSearchBtn.HelpContext = 10095;
            _minSearchBtn.Click = new EventHandler(this.MinSearchClick);
        }

        /// <summary>
        /// Places the keys in the order they are added: the six marker actions go on the first
        /// page, and the Pk-Pk, continuous search, criteria and min search keys go after the page
        /// break. The null checks let a derived CreateKeys leave a key unassigned without failing
        /// here.
        /// </summary>
        protected virtual void AddKeys()
        {
            // Add keys in the order that you want them to appear, top to bottom
            if (_nextPeakBtn != null)
            {
                base.Add(_nextPeakBtn);
            }

            if (_nextPeakRightBtn != null)
            {
                base.Add(_nextPeakRightBtn);
            }

            if (_nextPeakLeftBtn != null)
            {
                base.Add(_nextPeakLeftBtn);
            }

            if (_markerDeltaBtn != null)
            {
                base.Add(_markerDeltaBtn);
            }

            if (_markerToCFBtn != null)
            {
                base.Add(_markerToCFBtn);
            }

            if (_markerToRefLvl != null)
            {
                base.Add(_markerToRefLvl);
            }

            // Keys added after this call start the next page.
            base.AddPageBreak();

            if (_pkToPkBtn != null)
            {
                base.Add(_pkToPkBtn);
            }

            if (_continuousPeakSearchBtn != null)
            {
                base.Add(_continuousPeakSearchBtn);
            }

            if (_peakCriteriaBtn != null)
            {
                base.Add(_peakCriteriaBtn);
            }

            if (_minSearchBtn != null)
            {
                base.Add(_minSearchBtn);
            }
        }

        #region Events
        /// <summary>
        /// Runs each time the panel becomes the active context, so the marker entry follows
        /// whatever marker was last selected.
        /// </summary>
        private void OnActiveContent(object sender, EventArgs e)
        {

            // Returns early if there is no soft panel control yet, or if its parent is not a
            // SoftPanelContainer with an active function. Example: with SPEC_SelectedMarker at 3,
            // the active function is pointed at element 2 of SPEC_MarkerXValueDisplay.
            if (null == base.SoftPanel)
                return;

            // Set up the Marker Softkey to use the last selected Marker
            SoftPanelContainer hostContainer = base.SoftPanel.ParentControl as SoftPanelContainer;

            // If parent control isn't a SoftPanelContainer skip
            if (hostContainer == null || hostContainer.ActiveFunction == null)
                return;

            // Initialize the parameter with the last active one
            hostContainer.ActiveFunction.SelectedObject = m_markerXValueDisplay[m_selectedMarker.Value - 1];
        }

        /// <summary>
        /// We need to set up for the click to call the appropriate function
        /// </summary>
        private void NextPeakClick(object sender, EventArgs e)
        {
            // Reads the marker at press time, so a marker chosen after construction is used. The
            // 1-based number goes straight to DoMarkerNext, with Max here and Right or Left in the
            // two handlers below.
            IIntParameter selectedMarker = _dataDictionary.SafeGet<IIntParameter>("SPEC_SelectedMarker");
            MarkerImmediate.DoMarkerNext(_dataDictionary, selectedMarker.Value, MarkerImmediate.NextPeakType.Max);
        }

        private void NextPeakRightClick(object sender, EventArgs e)
        {
            IIntParameter selectedMarker = _dataDictionary.SafeGet<IIntParameter>("SPEC_SelectedMarker");
            MarkerImmediate.DoMarkerNext(_dataDictionary, selectedMarker.Value, MarkerImmediate.NextPeakType.Right);
        }

        private void NextPeakLeftClick(object sender, EventArgs e)
        {
            IIntParameter selectedMarker = _dataDictionary.SafeGet<IIntParameter>("SPEC_SelectedMarker");
            MarkerImmediate.DoMarkerNext(_dataDictionary, selectedMarker.Value, MarkerImmediate.NextPeakType.Left);
        }

        private void MarkerDeltaClick(object sender, EventArgs e)
        {
            // This local shadows the field of the same name, so the handler uses a fresh read from
            // the dictionary rather than the constructor's copy.
            IIntParameter m_selectedMarker = _dataDictionary.SafeGet<IIntParameter>("SPEC_SelectedMarker");
            IEnumParameterArray m_markerModeArray = _dataDictionary.SafeGet<IEnumParameterArray>("SPEC_MarkerMode");
            // Marker 2 selects element 1 of SPEC_MarkerMode; assigning Delta sets the mode
            // parameter directly instead of going through MarkerImmediate.
            IEnumParameter m_selectedMarkerMode = m_markerModeArray[m_selectedMarker.Value - 1];
            m_selectedMarkerMode.Value = eMarkerMode.Delta;
        }

        /// <summary>
        /// Centre frequency here, and reference level below, are moved to the selected marker by
        /// MarkerImmediate, using only the dictionary and the marker number.
        /// </summary>
        private void MarkerToCFClick(object sender, EventArgs e)
        {
            IIntParameter selectedMarker = _dataDictionary.SafeGet<IIntParameter>("SPEC_SelectedMarker");
            MarkerImmediate.DoCenterFreqToMarker(_dataDictionary, selectedMarker.Value);
        }

        private void MarkerToRefLvlClick(object sender, EventArgs e)
        {
            IIntParameter selectedMarker = _dataDictionary.SafeGet<IIntParameter>("SPEC_SelectedMarker");
            MarkerImmediate.DoRefLevelToMarker(_dataDictionary, selectedMarker.Value);
        }

        /// <summary>
        /// Pk-Pk and min search follow the same pattern, each passing the current 1-based marker to
        /// its own MarkerImmediate routine.
        /// </summary>
        private void PkToPkSearchClick(object sender, EventArgs e)
        {
            IIntParameter selectedMarker = _dataDictionary.SafeGet<IIntParameter>("SPEC_SelectedMarker");
            MarkerImmediate.DoMarkerPkToPk(_dataDictionary, selectedMarker.Value);
        }

        private void MinSearchClick(object sender, EventArgs e)
        {
            IIntParameter selectedMarker = _dataDictionary.SafeGet<IIntParameter>("SPEC_SelectedMarker");
            MarkerImmediate.DoMarkerMin(_dataDictionary, selectedMarker.Value);
        }
        #endregion Events
    }
}
