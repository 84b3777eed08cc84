/*
 * Builds the peak search panel with four immediate-action keys and one branch key. The four action
 * keys each move the currently selected marker through the measurement's MarkerDataHandler: to the
 * next lower peak, the next peak right, the next peak left, or the minimum. The branch key opens
 * PeakCriteriaPanelInfo. The constructor takes the measurement and view container from args,
 * builds the keys, then points the view container's active function at the selected marker's X
 * value. Every key starts with UserEnabled false. Each click handler asks GetSelectedMarker for
 * the marker number and passes it straight on.
 */
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.FrequencyScan
{
    /// <summary>
    /// Peak Search soft panel information class.
    /// </summary>
    public class PeakSearchPanelInfo : SoftPanelInfo
    {
        private IImmediateActionSoftKeyInfo m_nextLower;
        private IImmediateActionSoftKeyInfo m_nextRight;
        private IImmediateActionSoftKeyInfo m_nextLeft;
        private IBranchSoftKeyInfo m_peakCriteria;
        private IImmediateActionSoftKeyInfo m_minSearch;
        /// <summary>
        /// Taken from args[0]; supplies the marker handler used by every click handler and by
        /// UpdateActiveFunction.
        /// </summary>
        private FreqScanMeasurement m_meas;
        /// <summary>
        /// Taken from args[1]; only its ActiveFunction is used, in UpdateActiveFunction.
        /// </summary>
        private FreqScanViewContainer m_vc;
        
        /// <summary>
        /// PeakSearchPanelInfo constructor.
        /// </summary>
        /// <param name="data">the data dictionary</param>
        /// <param name="args">respectively, the measurement and the view container</param>
        public PeakSearchPanelInfo(IDataDictionary data, object[] args)
            : base(data,args)
        {
            Name = "PeakSearchPanelInfo";
            Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.PeakSearch;
            HelpContext = 32354;

            // args must hold at least two items in this order, or the index or the casts throw
            // before any key is built.
            m_meas = (FreqScanMeasurement)args[0];
            m_vc = (FreqScanViewContainer)args[1];
            InitPanel();
            // Must run after m_meas and m_vc are assigned, since it dereferences both.
            UpdateActiveFunction();
        }

        private void InitPanel()
        {
            m_nextLower = AddImmediateActionKey(ImmediateActionStyle.Normal, SoftpanelResources.NextPeak);
            m_nextLower.KeyState = SoftKeyStates.Normal;
            m_nextLower.HelpContext = 32355;
            // Starts user-disabled, as do the other four keys; this class never sets UserEnabled
            // back to true.
            m_nextLower.UserEnabled = false;
            m_nextLower.Position = 0;
            m_nextLower.Click += new System.EventHandler(OnNextLowerClick);

            m_nextRight = AddImmediateActionKey(ImmediateActionStyle.Normal, SoftpanelResources.NextPeakRight);
            m_nextRight.KeyState = SoftKeyStates.Normal;
            m_nextRight.HelpContext = 32356;
            m_nextRight.UserEnabled = false;
            m_nextRight.Position = 1;
            m_nextRight.Click += new System.EventHandler(OnNextPkRightClick);

            m_nextLeft = AddImmediateActionKey(ImmediateActionStyle.Normal, SoftpanelResources.NextPeakLeft);
            m_nextLeft.KeyState = SoftKeyStates.Normal;
            m_nextLeft.HelpContext = 32357;
            m_nextLeft.UserEnabled = false;
            m_nextLeft.Position = 2;
            m_nextLeft.Click += new System.EventHandler(OnNextPkLeftClick);

            m_minSearch = AddImmediateActionKey(ImmediateActionStyle.Normal, SoftpanelResources.MinSearch);
            m_minSearch.KeyState = SoftKeyStates.Normal;
            m_minSearch.HelpContext = 32358;
            m_minSearch.UserEnabled = false;
            m_minSearch.Position = 3;
            m_minSearch.Click += new System.EventHandler(OnMinSearchClick);

            m_peakCriteria = AddBranchKey(BranchStyle.Normal, SoftpanelResources.PeakCriteria, null, null);
            m_peakCriteria.BranchContext = new SoftPanelActivationInfo(typeof(PeakCriteriaPanelInfo));
            m_peakCriteria.KeyState = SoftKeyStates.Normal;
            m_peakCriteria.HelpContext = 32359;
            m_peakCriteria.UserEnabled = false;
            m_peakCriteria.Position = 4;
        }
        
        private void UpdateActiveFunction()
        {
            IDoubleParameterArray markerXValue = _dataDictionary["MarkerXValue"] as IDoubleParameterArray;
            // If "MarkerXValue" is missing or is not a double array, the active function is left
            // as it was.
            if (markerXValue != null)
            {
                // Treats the selected marker number as one-based: marker 1 selects element 0, and
                // marker 4 selects element 3.
                m_vc.ActiveFunction.SelectedObject = markerXValue[m_meas.MarkerDataHandler.GetSelectedMarker() - 1];
            }
        }

        private void OnNextLowerClick(object sender, System.EventArgs e)
        {
            // Passes the one-based marker number unchanged; the other three handlers follow the
            // same pattern with a different search call.
            m_meas.MarkerDataHandler.MarkerNextLower(m_meas.MarkerDataHandler.GetSelectedMarker());
        }

        private void OnNextPkRightClick(object sender, System.EventArgs e)
        {
            m_meas.MarkerDataHandler.MarkerNextRight(m_meas.MarkerDataHandler.GetSelectedMarker());
        }

        private void OnNextPkLeftClick(object sender, System.EventArgs e)
        {
            m_meas.MarkerDataHandler.MarkerNextLeft(m_meas.MarkerDataHandler.GetSelectedMarker());
        }

        private void OnMinSearchClick(object sender, System.EventArgs e)
        {
            m_meas.MarkerDataHandler.MarkerMin(m_meas.MarkerDataHandler.GetSelectedMarker());
        }
    }
}
