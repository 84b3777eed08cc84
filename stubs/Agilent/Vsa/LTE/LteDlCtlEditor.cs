// Stand-in for the VSA LTE library's downlink control channel editor: the description editor with its release tab.
namespace Agilent.Vsa.LTE {
    public class LteDlCtlEditor : LteEditorBase {
        private int _releaseTab;

        public int ReleaseTabIndex {
            get { return _releaseTab; }
            set { _releaseTab = value; Changed("ReleaseTabIndex"); }
        }
    }
}
