// Stand-in for the host's draw engine WinForms control: the graph control the result views hold.
namespace Xsa.Presentation.DrawEngineBase {
    [System.ComponentModel.DesignerCategory("")]
    public class GTCDrawEngineWinform : DrawEngineGraph {
        public GTCDrawEngineWinform(int numTraces) : base(numTraces) { }
        protected GTCDrawEngineWinform(int numTraces, bool markers) : base(numTraces, markers) { }
    }
}
