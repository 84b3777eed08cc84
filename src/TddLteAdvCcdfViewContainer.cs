using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements.Ccdf;
using Agilent.SA.Measurements.LteAdvCommon;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// TddLteAdvCcdfViewContainer
    /// </summary>
    public class TddLteAdvCcdfViewContainer : TddLteCcdfViewContainer
    {
        /// <summary>
        /// Freq panel
        /// </summary>
        protected SoftPanelActivationInfo _freqPanelActiveInfo { get; set; }

        /// <summary>
        /// Constructs a TddLteAdvCcdfViewContainer
        /// </summary>
        /// <param name="theMeas">The measurement this view represents.</param>
        /// <param name="parentView">The parent app view.</param>
        public TddLteAdvCcdfViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            // Called after the base constructor, so the default panel becomes the LTE-Advanced
            // frequency panel.
            InitializePanels();
        }

        private void InitializePanels()
        {
            // Same frequency panel as the FDD variant, but built with a different second flag.
            _freqPanelActiveInfo = new SoftPanelActivationInfo(typeof(LteAdvFreqPanelInfo), true, true);
            DefaultPanel = _freqPanelActiveInfo;
        }

        /// <summary>
        /// Initializes the content.
        /// </summary>
        protected override void InitializeComponent()
        {
            // Create the meas bar
            m_measBar = new CcdfMeasBarLteTddAdv(Measurement);

            SuspendLayout();

            Controls.Add(m_measBar);

            Name = "CcdfViewContainer";
            Size = new System.Drawing.Size(883, 350);

            ResumeLayout(false);
        }

        /// <summary>
        /// Process the frequency key
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
            // Uses this class's own frequency panel, set in the constructor.
            PanelBase.SetContext(_freqPanelActiveInfo);
        }
    }
}
