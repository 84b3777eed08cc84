// Stand-in for the host's TypeNameStrings catalog; the panels that name it read none of its names.
namespace Agilent.SA.Application {
    public static class TypeNameStrings {
    }
}
