/*
 * Waveform view for LTE-Advanced built on the multi-carrier waveform container. It supplies an
 * LteAdvMeasBar and makes an LTE-Advanced frequency panel both the frequency panel info and the
 * default panel.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.LteAdvCommon;

namespace Agilent.SA.Measurements.Waveform
{
    public class LteAdvWaveformViewContainer : McWaveformViewContainer
    {
        #region Constructor

        public LteAdvWaveformViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            // InitializePanels is virtual and called from the constructor, so a subclass override
            // runs before that subclass's own constructor body.
            InitializePanels();
        }

        protected virtual void InitializePanels()
        {
            FreqPanelActiveInfo = new SoftPanelActivationInfo(typeof(LteAdvFreqPanelInfo), new object[] { true, false });
            // The same activation object serves as the default panel.
            DefaultPanel = FreqPanelActiveInfo;
        }

        #endregion

        #region Create Measurement Bar, Soft Panels

        /// <summary>
        /// Create the Measure Bar object
        /// </summary>
        protected override void CreateMeasurementBar()
        {
            m_measBar = new LteAdvMeasBar(Measurement, false, false);
        }
        #endregion
    }
}
