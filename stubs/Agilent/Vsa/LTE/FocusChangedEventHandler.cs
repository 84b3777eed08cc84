// Stand-in for the VSA LTE library's focus change notice of an editor: the context and the property path now focused.
namespace Agilent.Vsa.LTE {
    public delegate void FocusChangedEventHandler(object context, string property);
}
