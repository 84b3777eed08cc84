// Stand-in for the host's shoulder attenuation graph: a channel power graph of one side of the channel with its shoulder lines.
using System.Drawing;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Graph.ChannelPower {
    [System.ComponentModel.DesignerCategory("")]
    public class ChpShoulderGraph : ChpGraph {
        public ShoulderBar DrawShouderBar { get; } = new ShoulderBar();

        protected override void OnDrawAfterData(DrawTraceEventArgs e) {
            base.OnDrawAfterData(e);
            if (!DrawShouderBar.Visible || !AnnotationOn) return;
            using (Brush b = new SolidBrush(Color.White))
                e.Graphics.DrawString("Shoulder " + DrawShouderBar.ShoulderValue.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " dB", Font, b, Graticule.DrawArea.Left + 4, Graticule.DrawArea.Top + 4);
        }
    }
}
