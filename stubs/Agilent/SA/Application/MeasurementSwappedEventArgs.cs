// Stand-in for the host's arguments of a measurement swap, named by an alias of the iDEN demodulation screen.
namespace Agilent.SA.Application {
    public class MeasurementSwappedEventArgs : System.EventArgs {
    }
}
