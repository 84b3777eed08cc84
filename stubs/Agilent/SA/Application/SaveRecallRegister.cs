// Stand-in for the host's save/recall register names: the prefix of a trace register's label.
namespace Agilent.SA.Application {
    public static class SaveRecallRegister {
        public const string TracePrefix = "Trace ";
    }
}
