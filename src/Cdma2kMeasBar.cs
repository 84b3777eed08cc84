using System;
using Agilent.SA.Application;
using Agilent.SA.Application.WaveForm;
using Agilent.SA.Application.WaveForm.MeasurementPlugins;
using Agilent.SA.Data;
using Agilent.SA.Service;
using Agilent.SA.Service.Data;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using System.ComponentModel;
using Agilent.SA.Utils;
using Agilent.SA.Utils.Debugging;


namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Cdma2000 demodmeasbar that uses the notable parameters in Model table
    /// </summary>
    [DesignerCategory("")]
    public class Cdma2kMeasBar : CommonMeasBar
    {
        #region member
        private System.ComponentModel.Container components = null;
        IMeasurement m_meas;
        #endregion

        /// <summary>
        /// The radio standard label is fixed to cdma2000. This bar adds no event handling to the
        /// base bar.
        /// </summary>
        public Cdma2kMeasBar(IMeasurement meas, Boolean radioStandard, Boolean radioDevice, Boolean chFreq)
            : base(meas, radioStandard, radioDevice, chFreq)
        {
            m_meas = meas;
            InitializeComponent();
            CellE2 = NameStringMeasBar.RadioStandard + "cdma2000";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
