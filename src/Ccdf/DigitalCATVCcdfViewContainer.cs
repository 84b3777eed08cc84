/*
 * Builds the CCDF view for digital cable TV by labelling cell E2 of a digital-video measurement
 * bar with the radio standard read from the Radio Std parameter, and relabels it when that
 * parameter changes. Initialization and the change handler use the same mapping from enum value to
 * display label. The frequency key opens the DVB frequency panel.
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
    public class DigitalCATVCcdfViewContainer : CcdfViewContainer
    {
        private IEnumParameter m_radioStd;

        public DigitalCATVCcdfViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            DefaultPanel = typeof(DVBFreqPanelInfo);
            EventConnectionManager.Add(m_radioStd, OnRadioStd_ValueChanged);
        }

        /// <summary>
        /// When Radio Std is absent, cell E2 is left unset here, while cell G2 is still cleared and
        /// the bar is still added.
        /// </summary>
        protected override void InitializeComponent()
        {
            m_measBar = new CcdfMeasBarDigitalVideo(Measurement, true, false, true);
            m_radioStd = _dataDictionary.SafeGet<IEnumParameter>("Radio Std");
            if(m_radioStd != null)
            {
                switch (m_radioStd.Value)
                {
                    case DigitalCATVModeParamStateFactory.enumRadioStd.enumRadioStd_DVBC_US:
                    default:
                        m_measBar.CellE2 = NameStringMeasBar.RadioStandard + "DVB-C";
                        break;
                    case DigitalCATVModeParamStateFactory.enumRadioStd.enumRadioStd_J83_B_US:
                        m_measBar.CellE2 = NameStringMeasBar.RadioStandard + "J.83/B";
                        break;
                    case DigitalCATVModeParamStateFactory.enumRadioStd.enumRadioStd_J83_C_US:
                        m_measBar.CellE2 = NameStringMeasBar.RadioStandard + "J.83/C";
                        break;
                }
            }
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

        private void OnRadioStd_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                if (m_radioStd != null)
                {
                    switch (m_radioStd.Value)
                    {
                        // The US DVB-C value shares the default branch, so any value not listed
                        // below is also shown as DVB-C.
                        case DigitalCATVModeParamStateFactory.enumRadioStd.enumRadioStd_DVBC_US:
                        default:
                            m_measBar.CellE2 = NameStringMeasBar.RadioStandard + "DVB-C";
                            break;
                        case DigitalCATVModeParamStateFactory.enumRadioStd.enumRadioStd_J83_B_US:
                            m_measBar.CellE2 = NameStringMeasBar.RadioStandard + "J.83/B";
                            break;
                        case DigitalCATVModeParamStateFactory.enumRadioStd.enumRadioStd_J83_C_US:
                            m_measBar.CellE2 = NameStringMeasBar.RadioStandard + "J.83/C";
                            break;
                    }
                }
                else
                    m_measBar.CellE2 = "";
            });
        }
    }
}
