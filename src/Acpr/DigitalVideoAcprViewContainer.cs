/*
 * Sets up the DVB ACPR view container. Its measurement bar is a DigitalVideoCommonMeasBar labelled
 * "DVB", built through the CreateMeasurementBar override rather than in InitializeComponent. The
 * DVB frequency panel becomes the default panel and is also the one the frequency key opens.
 */
using Agilent.SA.Application;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Application.Controls;
using Agilent.SA.Types;
using Agilent.SA.UICore;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.Ccdf;
using Agilent.SA.Utils;
using Xsa.Presentation.FrameworkCore.Controls;

namespace Agilent.SA.Measurements.Acpr
{
    public class DigitalVideoAcprViewContainer : AcprViewContainer
    {
        #region Constructor

        public DigitalVideoAcprViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
        }

        #endregion

        #region IApplicationView overridden methods
        protected override void InitializeComponent()
        {
            base.InitializeComponent();
        }

        /// <summary>
        /// Overridden hook that assigns m_measBar. It uses the same flag arguments as the cable TV
        /// container and differs only in its label.
        /// </summary>
        protected override void CreateMeasurementBar()
        {
            m_measBar = new DigitalVideoCommonMeasBar(Measurement, "DVB", true, false, true, false, true, false);
        }

        protected override void Initialize()
        {
            base.Initialize();
            DefaultPanel = typeof(DVBFreqPanelInfo);
        }

        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DVBFreqPanelInfo)));
        }
        #endregion
    }
}
