// Stand-in for the engine's pool of external LO instruments found by a scan: no instrument is
// attached to this machine, so a scan leaves it empty; a selection hands the current device to the
// LO being selected.
using System;
using System.Collections.Generic;

namespace Agilent.SA.Measurements.NoiseFigure {
    public class NoiseFigureExtLOPool {
        public static NoiseFigureExtLOPool Instance { get; } = new NoiseFigureExtLOPool();

        private readonly List<IExtLO> m_Devices = new List<IExtLO>();

        public event EventHandler Updated;

        public int Count { get { return m_Devices.Count; } }

        /// <summary>The highlighted device, -1 for none.</summary>
        public int CurrentDeviceIndex { get; set; } = -1;

        /// <summary>Replaces the devices with those a scan found.</summary>
        public void SetDevices(IEnumerable<IExtLO> devices) {
            m_Devices.Clear();
            m_Devices.AddRange(devices);
            if (CurrentDeviceIndex >= m_Devices.Count) CurrentDeviceIndex = m_Devices.Count - 1;
            Updated?.Invoke(this, EventArgs.Empty);
        }

        public void DeleteCurrentDevice() {
            if (CurrentDeviceIndex < 0 || CurrentDeviceIndex >= m_Devices.Count) return;
            m_Devices.RemoveAt(CurrentDeviceIndex);
            CurrentDeviceIndex = Math.Min(CurrentDeviceIndex, m_Devices.Count - 1);
            Updated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Makes the current device the DUT LO or the system LO, whichever the controller is selecting.</summary>
        public void SelectDevice() {
            if (CurrentDeviceIndex < 0 || CurrentDeviceIndex >= m_Devices.Count) return;
            NoiseFigureMultiExtLOController.Instance.Select(m_Devices[CurrentDeviceIndex]);
        }
    }
}
