/*
 * Builds the CCDF view for DTMB: a digital-video measurement bar whose cell E2 names the radio
 * standard and whose cell F2 shows the current modulation format, which is refreshed when the
 * ModType parameter raises a value change. The frequency key opens the DVB frequency panel.
 */
using System;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Utilities;
using Agilent.SA.Types;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.Ccdf
{
    public class DTMBCcdfViewContainer : CcdfViewContainer
    {
        private IEnumParameter m_modType;

        public DTMBCcdfViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            DefaultPanel = typeof(DVBFreqPanelInfo);
            // The handler repaints only cell F2, so the other cells keep the text set during
            // initialization.
            EventConnectionManager.Add(m_modType, OnModType_ValueChanged);
        }

        protected override void InitializeComponent()
        {
            m_measBar = new CcdfMeasBarDigitalVideo(Measurement, true, false, true);
            m_measBar.CellE2 = NameStringMeasBar.RadioStandard + "DTMB";
            m_modType = _dataDictionary.SafeGet<IEnumParameter>("ModType");
            m_measBar.CellF2 = "Mod Format: " + m_modType.Value.ToString();
            m_measBar.CellG2 = string.Empty;

            SuspendLayout();

            Controls.Add(m_measBar);
            Name = "CcdfViewContainer";
            Size = new System.Drawing.Size(883, 350);

            ResumeLayout(false);
        }   

        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(new Agilent.SA.Application.SoftPanelActivationInfo(typeof(DVBFreqPanelInfo)));
        }

        private void OnModType_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                // A null parameter leaves the cell empty rather than showing a stale format.
                if (m_modType != null)
                    m_measBar.CellF2 = "Mod Format: " + m_modType.Value.ToString();
                else
                    m_measBar.CellF2 = "";
            });
        }
    }
}
