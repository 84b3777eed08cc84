/*
 * Sets up the CCDF view for the CMMB radio standard. The constructor makes the DVB frequency panel
 * the default, InitializeComponent builds a digital-video meas bar with cell E2 set to the
 * standard name and cell G2 left blank, and the Frequency key opens that same DVB frequency panel.
 */
using Agilent.SA.Measurements;
using Agilent.SA.Utils;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using System.Windows.Forms;
using System.Drawing;
using Agilent.SA.Application.LayoutManager;
using Agilent.SA.Graph;
using Agilent.SA.Measurements.Msr;

namespace Agilent.SA.Measurements.Ccdf
{
    public class CMMBCcdfViewContainer : CcdfViewContainer
    {

        public CMMBCcdfViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            DefaultPanel = typeof(DVBFreqPanelInfo);
        }

          protected override void InitializeComponent()
        {
            // create meas bar
            m_measBar = new CcdfMeasBarDigitalVideo(Measurement, true, false, true);
            // add in version number to meas bar
            m_measBar.CellE2 = NameStringMeasBar.RadioStandard + "CMMB";
            m_measBar.CellG2 = string.Empty;

            SuspendLayout();

            Controls.Add(m_measBar);
            Name = "CcdfViewContainer";
            Size = new System.Drawing.Size(883, 350);
            ResumeLayout(false);

        }                

        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DVBFreqPanelInfo)));
        }
    }                    


        
}
