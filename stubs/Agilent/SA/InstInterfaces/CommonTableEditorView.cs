// Stand-in for the host framework's Agilent.SA.InstInterfaces.CommonTableEditorView (not part of this product's source).
namespace Agilent.SA.InstInterfaces {
    public class CommonTableEditorView {
    }
}
