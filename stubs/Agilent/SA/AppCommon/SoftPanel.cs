// Stand-in for the host's SoftPanel: the control that shows a soft panel (a panel info's keys, or keys of its own in a derived panel).
using System.Collections;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.AppCommon {
    [System.ComponentModel.DesignerCategory("")]
    public class SoftPanel : UserControl {
        private ActiveFunctionButton _currentActiveFunction;
        private readonly ArrayList _oneOfNButtonList = new ArrayList();

        /// <summary>The help topics of the hard keys' panels (a panel's help context).</summary>
        public static class HardkeyCloseId {
            public const int TraceDetector = 1, Sweep = 2, Restart = 3, ActiveMarker = 4, MarkerFunction = 5, XScale = 6;
        }

        public SoftPanel() {
        }

        public SoftPanel(SoftPanelInfo info) {
            PanelInfo = info;
        }

        /// <summary>A panel with keys of its own, made by the panel manager with its data dictionary.</summary>
        public SoftPanel(IDataDictionary data) {
            m_data = data;
        }

        /// <summary>The data dictionary the panel with keys of its own binds to.</summary>
        protected IDataDictionary m_data;

        /// <summary>The panel info this panel shows; null for a panel with keys of its own.</summary>
        public SoftPanelInfo PanelInfo { get; private set; }

        /// <summary>Presses the key at the position (from 0) of the panel shown.</summary>
        public void PerformClick(SoftKeyPosition position) {
            SoftPanelInfo info = CurrentSoftPanelInfo;
            if (info == null) return;
            foreach (Agilent.SA.Application.ISoftKeyInfo key in info.VisibleKeys)
                if (key.Position == (int)position) { key.Press(); return; }
        }

        public string Title { get; set; }

        /// <summary>The panel manager that shows this panel.</summary>
        public Control ParentControl { get; set; }

        /// <summary>The active function of the panel manager showing this panel.</summary>
        public ActiveFunctionControl ActiveFunction {
            get {
                SoftPanelContainer container = ParentControl as SoftPanelContainer;
                return container == null ? null : container.ActiveFunction;
            }
        }

        /// <summary>The control of the active function key: setting one of the panel info's key controls (or null)
        /// makes that key (or none) its active function; a panel with keys of its own hands the key's parameter to the active function.</summary>
        public ActiveFunctionButton CurrentActiveFunction {
            get {
                if (PanelInfo == null) return _currentActiveFunction;
                return PanelInfo.ActiveFunction == null ? null : PanelInfo.ActiveFunction.SoftKey as ActiveFunctionButton;
            }
            set {
                if (PanelInfo == null) {
                    _currentActiveFunction = value;
                    if (ActiveFunction != null) ActiveFunction.SelectedObject = value == null ? null : value.SelectedDataParameter;
                    return;
                }
                IActiveFunctionSoftKeyInfo key = null;
                foreach (ISoftKeyInfo info in PanelInfo.Keys) {
                    if (value != null && info != null && info.SoftKey == value) key = info as IActiveFunctionSoftKeyInfo;
                }
                PanelInfo.ActiveFunction = key;
            }
        }

        /// <summary>The panel's one-of-N groups (OneOfNButtonCollection each); setting adds a group.</summary>
        public ArrayList OneOfNButtonList {
            get { return _oneOfNButtonList; }
            set { _oneOfNButtonList.Add(value); }
        }

        /// <summary>The current panel info of the panel manager showing this panel.</summary>
        public SoftPanelInfo CurrentSoftPanelInfo {
            get {
                SoftPanelContainer container = ParentControl as SoftPanelContainer;
                return container == null ? PanelInfo : container.CurrentContextInfo;
            }
        }

        /// <summary>Shows the panel info again at the page (its keys as they are now).</summary>
        public void Activate(SoftPanelInfo info, int page = 1) {
            if (info == null) return;
            info.CurrentPage = page;
            info.ApplyProperties();
            SoftPanelContainer container = ParentControl as SoftPanelContainer;
            if (container != null && container.CurrentContextInfo == info) container.RefreshCurrent();
        }

        /// <summary>No key of the panel is the active function any more.</summary>
        public void ResetActiveFunction() {
            if (PanelInfo != null) PanelInfo.ActiveFunction = null;
            else _currentActiveFunction = null;
        }

        /// <summary>Runs the delegate on the panel's UI thread, or at once before the panel has a window.</summary>
        public void SafeBeginInvoke(MethodInvoker method) {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, method);
        }

        /// <summary>The panel's help topic.</summary>
        public int HelpContext { get; set; }

        /// <summary>Raised when the panel manager shows the panel, anew or on going back to it.</summary>
        public event System.EventHandler ActiveContext, ActivePreviousContext;
        /// <summary>Raised when the panel manager leaves the panel for another, or goes back from it.</summary>
        public event System.EventHandler InActiveContext, InActivePreviousContext;

        internal void RaiseActive(bool isPrevious) {
            System.EventHandler h = isPrevious ? ActivePreviousContext : ActiveContext;
            if (h != null) h(this, System.EventArgs.Empty);
        }

        internal void RaiseInactive(bool isPrevious) {
            System.EventHandler h = isPrevious ? InActivePreviousContext : InActiveContext;
            if (h != null) h(this, System.EventArgs.Empty);
        }
    }
}
