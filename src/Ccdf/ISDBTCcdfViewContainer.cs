/*
 * Builds the CCDF view for ISDB-T: cell E2 of a digital-video measurement bar shows the Radio Std
 * value's name, cells F2 and G2 start empty, and the frequency key opens the DVB frequency panel.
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
    public class ISDBTCcdfViewContainer : CcdfViewContainer
    {
        private IEnumParameter m_radioStd;

        public ISDBTCcdfViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            DefaultPanel = typeof(DVBFreqPanelInfo);
            EventConnectionManager.Add(m_radioStd, OnRadioStd_ValueChanged);
        }

        protected override void InitializeComponent()
        {
            m_measBar = new CcdfMeasBarDigitalVideo(Measurement, true, false, true);
            m_radioStd = _dataDictionary.SafeGet<IEnumParameter>("Radio Std");
            m_measBar.CellE2 = NameStringMeasBar.RadioStandard + m_radioStd.Value.ToString();
            m_measBar.CellF2 = string.Empty;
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

        /// <summary>
        /// Rewrites only cell E2 on a Radio Std change, handing the update to
        /// ControlsHelper.SafeBeginInvoke on this control rather than setting it inline. A null
        /// parameter yields an empty cell.
        /// </summary>
        private void OnRadioStd_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                if (m_radioStd != null)
                    m_measBar.CellE2 = NameStringMeasBar.RadioStandard + m_radioStd.Value.ToString();
                else
                    m_measBar.CellE2 = "";                
            });
        }
    }
}
