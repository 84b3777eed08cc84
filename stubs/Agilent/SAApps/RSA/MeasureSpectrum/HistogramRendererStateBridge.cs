// Stand-in for the host's bridge from the measurement's density settings to the renderer: a change of a density setting asks for a repaint.
using System;
using System.Collections.Generic;
using System.Drawing;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SAApps.RSA.MeasureSpectrum {
    public class HistogramRendererStateBridge {
        public delegate void ColorArrayEventHandler(Color[] colors);

        // The dictionary's density settings that change how the histogram looks.
        private static readonly string[] Settings = { "DensityPersistence", "DensityPersistenceInfinite", "DensityHighestHits", "DensityLowestHits", "DensityCurve", "DensityPalette" };
        private readonly List<IParameter> _settings = new List<IParameter>();
        private readonly HistogramRenderer _renderer;

        public HistogramRendererStateBridge(IDataDictionary data, HistogramRenderer renderer) {
            _renderer = renderer;
            foreach (string name in Settings) {
                IParameter p = data != null && data.Contains(name) ? data[name] as IParameter : null;
                if (p != null)
                    _settings.Add(p);
            }
        }

        public event EventHandler RepaintRequest;
        public event ColorArrayEventHandler PaletteChanged;

        public void ConnectEvents() {
            foreach (IParameter p in _settings)
                p.AfterValueChanged += OnSettingChanged;
        }

        public void DisconnectEvents() {
            foreach (IParameter p in _settings)
                p.AfterValueChanged -= OnSettingChanged;
        }

        private void OnSettingChanged(object sender, EventArgs e) {
            PaletteChanged?.Invoke(_renderer.PaletteGenerator.Palette.Colors);
            RepaintRequest?.Invoke(this, EventArgs.Empty);
        }
    }
}
