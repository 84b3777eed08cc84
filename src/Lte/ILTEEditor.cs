/*
 * LTE editor contract: it edits a DemodLTE description, raises focus-changed and OK/Cancel events,
 * and sets focus.
 */
namespace Agilent.SA.Measurements.Lte
{
    using Agilent.Vsa.LTE;

    public interface ILteEditor
    {
        event FocusChangedEventHandler FocusChanged;

        event OkCancelEventHandler OkCancel;

        DemodLTE Description { get; set; }

        string DebugFocus { get; }

        void SetFocus(object context, string path);

        void SetInitialFocus();
    }
}
