using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
    public partial class DUTSetupControl
    {
        /// <summary>
        /// Binds the setup page's combo boxes to the noise figure settings they show and change.
        /// </summary>
        private void ConnectParameterBoxes()
        {
            m_ParameterGroup.DUTBox.Parameter = m_DUT;
            m_ParameterGroup.SysDownConv.Parameter = m_SystemDownconv;
            ConnectDUTSidebandParameter();
            m_ParameterGroup.SysSideband.Parameter = NoiseFigureFunctions.GetSysDownconvSideband(m_Data);
            m_ParameterGroup.DUTLOFreqMode.Parameter = m_DutLOMode;
            m_ParameterGroup.SysLOFreqMode.Parameter = m_SysLOMode;
            m_ParameterGroup.DUTLOCtl.Parameter = m_DUTLOControl;
            m_ParameterGroup.SysLOCtl.Parameter = m_SysLOControl;
            m_ParameterGroup.FreqMode.Parameter = m_FreqMode;
            m_ParameterGroup.FreqContext.Parameter = m_FrequencyContext;
            m_DiagramBox.Parameter = m_Diagram;
        }

        /// <summary>
        /// The two-frequency-point modes come and go with their licence, so the frequency boxes and the
        /// system downconverter boxes are laid out again.
        /// </summary>
        private void TwoFPLicenseChanged(object sender, EventArgs e)
        {
            LOModeValueChanged(sender, e);
        }
    }
}
