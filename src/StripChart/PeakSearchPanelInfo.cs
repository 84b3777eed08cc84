/*
 * Builds the peak-search panel, which has a Next Peak key at position 0 and a Min Search key at
 * position 3. The constructor takes the measurement from args[0] and the view container from
 * args[1], builds the keys, and then points the view container's active function at the selected
 * marker's X value. Each key click looks up an ImmediateAction in the data dictionary, under
 * "m_nextPeak" or "m_minSearch". It invokes that action's callback with the one-based selected
 * marker number and does nothing when the action or callback is absent.
 */
using Keysight.SA.Data;
using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.StripChart
{
    /// <summary>
    /// The peak search panel info.
    /// </summary>
    public class PeakSearchPanelInfo : SoftPanelInfo
    {
        //Soft Key members
        private IImmediateActionSoftKeyInfo m_nextLower;
        private IImmediateActionSoftKeyInfo m_minSearch;

        private StripChartMeasurement m_meas;
        private StripChartViewContainer m_vc;

        /// <summary>
        /// register soft-key, function, etc..
        /// </summary>
        public PeakSearchPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            Name = "PeakSearchPanelInfo";
            Title = SoftpanelResources.PeakSearch;
            HelpContext = 32446;
            // These casts must precede UpdateActiveFunction, which reads both m_meas and m_vc.
            m_meas = (StripChartMeasurement)args[0];
            m_vc = (StripChartViewContainer)args[1];
            InitPeakSearchPage1();
            // Runs once at construction, so the active function shows the marker that is selected
            // when the panel is built.
            UpdateActiveFunction();
        }

        /// <summary>
        /// Initialize Function
        /// </summary>
        private void InitPeakSearchPage1()
        {
            //Add the Soft Key objects.
            m_nextLower = SoftKeyInfoFactory.CreateInstance(m_nextLower);
            m_minSearch = SoftKeyInfoFactory.CreateInstance(m_minSearch);

            m_nextLower = AddImmediateActionKey(ImmediateActionStyle.Blue, SoftpanelResources.NextPeak);
            m_nextLower.HelpContext = 32447;
            m_nextLower.KeyState = SoftKeyStates.Off;
            m_nextLower.UserEnabled = false;
            m_nextLower.Position = 0;
            m_nextLower.Click = OnNextLowerClick;

            m_minSearch = AddImmediateActionKey(ImmediateActionStyle.Blue, SoftpanelResources.MinSearch);
            m_minSearch.HelpContext = 32450;
            m_minSearch.KeyState = SoftKeyStates.Off;
            m_minSearch.UserEnabled = false;
            m_minSearch.Position = 3;
            m_minSearch.Click = OnMinSearchClick;
        }

        /// <summary>
        /// On lower next button.
        /// </summary>
        private void OnNextLowerClick(object sender, System.EventArgs e)
        {
            // Nothing happens when the dictionary holds no such action or the action has no
            // callback.
            ImmediateAction nextPeak = _dataDictionary.SafeGet<ImmediateAction>("m_nextPeak");
            if (nextPeak != null && nextPeak.CallbackDelegate != null)
            {
                nextPeak.CallbackDelegate.DynamicInvoke(new object[] { m_meas.MarkerDataHandler.GetSelectedMarker() });
            }
        }

        /// <summary>
        /// On min search button.
        /// </summary>
        private void OnMinSearchClick(object sender, System.EventArgs e)
        {
            ImmediateAction nextPeak = _dataDictionary.SafeGet<ImmediateAction>("m_minSearch");
            if (nextPeak != null && nextPeak.CallbackDelegate != null)
            {
                // Same call shape as the Next Peak handler; only the dictionary key differs.
                nextPeak.CallbackDelegate.DynamicInvoke(new object[] { m_meas.MarkerDataHandler.GetSelectedMarker() });
            }
        }

        //Updates the active function in the special view that mirrors the marker.
        private void UpdateActiveFunction()
        {
            // The "as" cast yields null when "MarkerXValue" is not a double array, and the active
            // function is then left unchanged.
            IDoubleParameterArray markers = _dataDictionary["MarkerXValue"] as IDoubleParameterArray;
            if (markers != null) 
            {
                // Converts the one-based marker number to an array index, so selected marker 2
                // reads element 1.
                IParameter selectMrk = (IParameter)markers[m_meas.MarkerDataHandler.GetSelectedMarker() - 1];
                m_vc.ActiveFunction.SelectedObject = selectMrk;
            }
        }
    }
}
