// Stand-in for the host graph's annotation settings: where the annotation lines go.
namespace Agilent.SA.Graph {
    public class AnnotationSettings {
        public bool IsLinesTopAuto { get; set; } = true;
    }
}
