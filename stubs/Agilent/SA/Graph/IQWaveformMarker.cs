// Stand-in for the host's marker of the time-domain graphs: a graph marker whose kind is given in the graph library's marker modes.
namespace Agilent.SA.Graph {
    public class IQWaveformMarker : GraphMarker {
        private Agilent.SA.UILib.MarkerMode _mode;

        public new Agilent.SA.UILib.MarkerMode Mode {
            get { return _mode; }
            set {
                _mode = value;
                base.Mode = value == Agilent.SA.UILib.MarkerMode.Off ? Agilent.SA.InstInterfaces.MarkerMode.Off
                    : value == Agilent.SA.UILib.MarkerMode.Normal ? Agilent.SA.InstInterfaces.MarkerMode.Normal
                    : Agilent.SA.InstInterfaces.MarkerMode.Delta;
            }
        }
    }
}
