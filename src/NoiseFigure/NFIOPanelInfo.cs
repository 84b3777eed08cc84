/*
 * Adapts the common I/O panel for noise figure: its RF key branches to the noise figure RF setup
 * panel. The base panel's aref, external gain and corrections keys are hidden.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using ApplicationCopyright;

namespace Agilent.SA.Measurements.NoiseFigure
{
    class NFIOPanelInfo : IOPanelInfo
    {
        public NFIOPanelInfo(IDataDictionary dd)
            : base(dd)
        {
            InitializePage1();
            InitializePage2();
        }

        private void InitializePage1()
        {
            _rf.BranchContext    = new SoftPanelActivationInfo(typeof(NFIoRfSetupPanelInfo));
            _aref.Visible        = false;
            _extGainButton.Visible = false;
        }

        private void InitializePage2()
        {
            _correctionsBtn.Visible  = false;
        }

    }
}
