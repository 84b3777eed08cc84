namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
    #region Using directives

    using System;
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.InstInterfaces;
    using Keysight.SA.Data;
    using System.Resources;
    using Agilent.SA.Measurements;

    #endregion

    /// <summary>
    /// Info for the Peak Search Soft Panel
    /// </summary>
    public class PeakSearchPanelInfo : SoftPanelInfo
    {
        #region Construction

        /// <summary>
        /// PeakSearchPanelInfo constructor
        /// </summary>
        /// <param name="data">reference to IDataDictionary instance</param>
        /// <param name="args">args[0] is the DanMeasurement, args[1] is the DanViewContainer</param>
        public PeakSearchPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            res = new ResourceManager(typeof(PeakSearchPanelInfo));

            Name = "PeakSearchPanelInfo";
            Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.PeakSearch;            
            this.HelpContext = 47067;
            // Casts fail with an exception if args is shorter than two entries or holds other
            // types, so callers must pass the measurement first and the view container second.
            m_meas = (DanMeasurement)args[0];
            m_vc = (DanViewContainer)args[1];            

            // build page 1
            InitPeakSearchPage1();

            // Called once at construction only, so the active function shows the marker selected
            // at that moment and is not refreshed later.
            UpdateActiveFunction();
        }
        
        #endregion

        #region Private implementation

        /// <summary>
        /// Peak search page 1
        /// </summary>
        private void InitPeakSearchPage1()
        {
            m_nextLower = this.AddImmediateActionKey(ImmediateActionStyle.Normal, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.NextPeak);
            m_nextLower.HelpContext = 47068;
            m_nextLower.KeyState = SoftKeyStates.Normal;
            // Both search keys start disabled, so something outside this panel must enable them
            // before a click can reach the handlers.
            m_nextLower.UserEnabled = false;
            m_nextLower.Position = 0;
            m_nextLower.Click = new EventHandler(OnNextLowerClick);

            m_minSearch = this.AddImmediateActionKey(ImmediateActionStyle.Normal, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MinSearch);
            m_minSearch.HelpContext = 47069;
            m_minSearch.KeyState = SoftKeyStates.Normal;
            m_minSearch.SetMultilineLabels(ResourceCatalog.SoftpanelResources.MinSearch);
            m_minSearch.UserEnabled = false;
            m_minSearch.Position = 1;
            m_minSearch.Click = new EventHandler(OnMinSearchClick);
        }       
                
        /// <summary>
        /// Handle the next peak button
        /// </summary>
        /// <param name="sender">normal</param>
        /// <param name="e">normal</param>
        private void OnNextLowerClick(object sender, EventArgs e)
        {
            // A missing action or an action with no callback makes the click do nothing rather
            // than fail.
            var im = _dataDictionary.SafeGet<ImmediateAction>("m_nextPeak") as ImmediateAction;
            if (im != null && im.CallbackDelegate != null)
            {
                // DynamicInvoke passes the selected marker as the single argument, so the callback
                // must take exactly one parameter of a matching type.
                im.CallbackDelegate.DynamicInvoke(this.m_meas.MarkerDataHandler.GetSelectedMarker());
            }
        }

        /// <summary>
        /// Handle the minumum search button 
        /// </summary>
        /// <param name="sender">normal</param>
        /// <param name="e">normal</param>
        private void OnMinSearchClick(object sender, EventArgs e)
        {
            var im = _dataDictionary.SafeGet<ImmediateAction>("m_minSearch") as ImmediateAction;
            if (im != null && im.CallbackDelegate != null)
            {
                im.CallbackDelegate.DynamicInvoke(this.m_meas.MarkerDataHandler.GetSelectedMarker());
            }
        }

        /// <summary>
        /// Update the active function widget based on the current mode 
        /// </summary>
        private void UpdateActiveFunction()
        {
            // get the selected marker
            var markerX = _dataDictionary["MarkerXValue"] as IDoubleParameterArray;
            if (markerX != null)
            {
                // set active function text to frequency of select marker
                this.m_vc.ActiveFunction.SelectedObject = (IParameter)markerX[(int)m_meas.MarkerDataHandler.GetSelectedMarker() - 1];
            }
        }

        #endregion

        #region Members

        private IImmediateActionSoftKeyInfo m_nextLower;
        private IImmediateActionSoftKeyInfo m_minSearch;
        private ResourceManager res;
        private DanMeasurement m_meas;
        private DanViewContainer m_vc;
        #endregion
    }
}
