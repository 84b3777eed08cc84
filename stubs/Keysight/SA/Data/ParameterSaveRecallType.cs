// Stand-in for the host's parameter save/recall choice: Ignore keeps a parameter out of save and recall.
namespace Keysight.SA.Data {
    public enum ParameterSaveRecallType {
        Ignore,
    }
}
