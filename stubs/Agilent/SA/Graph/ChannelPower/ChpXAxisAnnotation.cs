// Stand-in for the host's x axis annotation of the channel power graph: the bandwidth, sweep time and offset texts under the graticule.
namespace Agilent.SA.Graph.ChannelPower {
    public class ChpXAxisAnnotation {
        public TextDisplay Rbw { get; } = new TextDisplay("Res BW", "Hz");
        public TextDisplay Vbw { get; } = new TextDisplay("VBW", "Hz");
        public TextDisplay SweepTime { get; } = new TextDisplay("Sweep", "s");
        public TextDisplay FreqOffset { get; } = new TextDisplay("Freq Offset", "Hz") { Visible = false };
        public TextDisplay X1 { get; } = new TextDisplay("Center", "Hz");
        public TextDisplay X2 { get; } = new TextDisplay("Span", "Hz");
        public string[] X2Title { get; set; } = { "Span" };
        /// <summary>Whether the x axis is annotated by its center rather than its start.</summary>
        public bool UseCenterFreq { get; set; }
        /// <summary>The number of points (FFT bins) the x axis spans.</summary>
        public int NumPoints { get; set; }
    }
}
