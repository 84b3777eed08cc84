// Stand-in for the host framework's data exchange; the panel that names it uses none of its members.
namespace Agilent.SA.FrameworkDataExchange {
    public static class DataExchange {
    }
}
