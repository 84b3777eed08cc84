// Stand-in for the host's forms presentation of the application's main form: whether it takes the front panel's input (knob, arrow keys) while a dialog is up.
namespace Agilent.SA.InstInterfaces {
    public interface IFormsPresentation {
        bool ProcessFrontPanelInput { get; set; }
    }
}
