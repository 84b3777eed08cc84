// Stand-in for the VSA LTE library's OK/Cancel notice of an editor.
namespace Agilent.Vsa.LTE {
    public delegate void OkCancelEventHandler(object sender, bool cancel);
}
