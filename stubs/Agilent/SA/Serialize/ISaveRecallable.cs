// Stand-in for the host's ISaveRecallable: a state that save/recall keeps (a mode's or measurement's data dictionary), known by its name.
namespace Agilent.SA.Serialize {
    public interface ISaveRecallable {
        string Name { get; }
        /// <summary>Raised after the state is preset or recalled, with SaveRecallTypeArgs.</summary>
        event System.EventHandler Presetted;
        /// <summary>Raised before the state is preset.</summary>
        event System.EventHandler Presetting;
    }
}
