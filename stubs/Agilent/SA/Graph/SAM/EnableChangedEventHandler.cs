// Stand-in for the host's summary (SAM) enable change handler; the sender is the switch (a boolean parameter).
namespace Agilent.SA.Graph.SAM {
    public delegate void EnableChangedEventHandler(object sender, EnableChangedEventArgs args);
}
