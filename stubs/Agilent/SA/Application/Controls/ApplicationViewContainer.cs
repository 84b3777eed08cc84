// Stand-in for the host's application view container: the dictionary name of a screen's view choice.
namespace Agilent.SA.Application.Controls {
    public abstract class ApplicationViewContainer {
        public const string kViewType = "ViewType";
    }
}
