/*
 * Reuses the base RF input setup panel for noise figure, hiding its m_inputZCorrection key.
 */
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using ApplicationCopyright;

namespace Agilent.SA.Measurements.NoiseFigure
{
    class NFIoRfSetupPanelInfo : IoRfSetupPanelInfo
    {
        public NFIoRfSetupPanelInfo(IDataDictionary dd)
            : base(dd)
        {
            m_inputZCorrection.Visible = false;
        }
    }
}
