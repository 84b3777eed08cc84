/*
 * Sets up the ACPR view container for digital cable TV. It builds a DigitalVideoCommonMeasBar
 * labelled "DCTV" before base initialization, makes the DVB frequency panel the default, and sends
 * the frequency key to that same panel.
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
    public class DigitalCATVAcprViewContainer : AcprViewContainer
    {

        #region Constructor

        public DigitalCATVAcprViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
        }

        #endregion

        #region IApplicationView overridden methods

        /// <summary>
        /// m_measBar is assigned before base.InitializeComponent runs, so the bar already exists
        /// during base initialization.
        /// </summary>
        protected override void InitializeComponent()
        {
            m_measBar = new DigitalVideoCommonMeasBar(Measurement, "DCTV", true, false, true, false, true, false);
            base.InitializeComponent();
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
