// Stand-in for the host's annotation of the channel power graph.
namespace Agilent.SA.Graph.ChannelPower {
    public class ChpAnnotation {
        public ChpXAxisAnnotation XAxis { get; } = new ChpXAxisAnnotation();
        /// <summary>Whether the x axis is annotated by center frequency and span (kept).</summary>
        public bool UseCF { get; set; } = true;
    }
}
