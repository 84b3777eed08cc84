// Stand-in for the host draw engine's Y side annotation generator: the scale the division labels are written for.
namespace Agilent.SA.Graph.DrawEngine {
    public class YSideAnnotGenerator {
        public double ScalePerDiv { get; private set; }
        public int Divisions { get; private set; }
        public Agilent.SA.Types.ScaleType ScaleType { get; private set; }

        public void UpdateAnnotations(double scalePerDiv, int divisions, Agilent.SA.Types.ScaleType scaleType, bool showUnit, bool relative) {
            ScalePerDiv = scalePerDiv;
            Divisions = divisions;
            ScaleType = scaleType;
        }
    }
}
