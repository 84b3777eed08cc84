// Stand-in for the host's engine marker: where a marker sits and on which trace, as the engine read it from the marker group.
namespace Agilent.SA.GPSA {
    public class EngineMarker {
        public EngineMarker(int number) {
            Number = number;
        }

        public int Number { get; private set; }
        public bool On { get; set; }
        public object Trace { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
    }
}
