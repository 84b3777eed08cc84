// Stand-in for the host framework's Agilent.SA.Application.TerminationsProvider (not part of this product's source).
namespace Agilent.SA.Application {
    public class TerminationsProvider {
    }
}
