// Stand-in for the host's message builder interface, which the MSR meas setup menu names in a using alias and calls nothing of.
namespace Agilent.SA.Application {
    public interface IMessageBuilder { }
}
