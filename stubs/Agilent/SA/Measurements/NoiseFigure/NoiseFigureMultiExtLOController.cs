// Stand-in for the engine's controller of the DUT and system external LOs: scans look for LO
// instruments (none is attached here, so the pool stays empty), a verify checks the selected LOs'
// connections (none holds without an instrument) and reports when done.
using System;

namespace Agilent.SA.Measurements.NoiseFigure {
    public class NoiseFigureMultiExtLOController : INoiseFigureExtLOController {
        public static NoiseFigureMultiExtLOController Instance { get; } = new NoiseFigureMultiExtLOController();

        public bool SelectingDUTLO { get; set; }
        public bool SelectingSysLO { get; set; }
        public IExtLO DUTLO { get; private set; }
        public IExtLO SysLO { get; private set; }

        public event EventHandler ConnectCompleted;
        public event EventHandler VerifyConnectionCompleted;

        /// <summary>Sets the LO being selected to device.</summary>
        public void Select(IExtLO device) {
            if (SelectingDUTLO) DUTLO = device;
            if (SelectingSysLO) SysLO = device;
            SelectingDUTLO = SelectingSysLO = false;
            ConnectCompleted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Looks for LO instruments where state (a search type or an address) says.</summary>
        public void ScanExtLO(object state) {
            NoiseFigureExtLOPool.Instance.SetDevices(new IExtLO[0]);
        }

        public void VerifyConnection(object state) {
            foreach (IExtLO lo in new[] { DUTLO, SysLO })
                if (lo != null) lo.ParameterGroup.ConnectionValid = false;
            VerifyConnectionCompleted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Asks the LO list of the setup view to take the focus (the plain stand-in has no view of its own to tell).</summary>
        public void SetListViewFocus() {
        }
    }
}
