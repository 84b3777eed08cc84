using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements.LteAdvCommon;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// LteAdvCcdfViewContainer
    /// </summary>
    public class LteAdvCcdfViewContainer : McCcdfViewContainer
    {
        /// <summary>
        /// Constructs a LteAdvCcdfViewContainer
        /// </summary>
        /// <param name="theMeas">The measurement this view represents.</param>
        /// <param name="parentView">The parent app view.</param>
        public LteAdvCcdfViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            // Runs after the base constructor, so DefaultPanel set by the base class is replaced
            // by the frequency panel.
            InitializePanels();
        }

        /// <summary>
        /// Initialize panels
        /// </summary>
        protected virtual void InitializePanels()
        {
            // FreqPanelActiveInfo must be set before the frequency key is used, since the base key
            // handler passes it on unchecked.
            FreqPanelActiveInfo = new SoftPanelActivationInfo(typeof(LteAdvFreqPanelInfo), true, false);
            DefaultPanel = FreqPanelActiveInfo;
        }
    }
}
