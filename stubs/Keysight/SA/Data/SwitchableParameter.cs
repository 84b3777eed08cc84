// Stand-in for the host's SwitchableParameter: holds several parameters and answers with the active one.
namespace Keysight.SA.Data {
    public class SwitchableParameter : ISwitchableParameter {
        private readonly IParameter[] _choices;

        public SwitchableParameter(params IParameter[] choices) { _choices = choices; }

        public int ActiveIndex { get; set; }

        public IParameter ActiveParameter {
            get { return _choices.Length == 0 ? null : _choices[ActiveIndex]; }
        }
    }
}
