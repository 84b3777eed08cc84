// Stand-in for the host's SoftPanelActivationInfo: which panel to open (its type and constructor arguments, or a panel info already made).
using System;

namespace Agilent.SA.Application {
    public class SoftPanelActivationInfo {
        public SoftPanelActivationInfo(Type panelType, params object[] args) {
            PanelType = panelType;
            Args = args ?? new object[0];
        }

        /// <summary>A panel opened with its arguments in the given window or view type (one kind of window here).</summary>
        public SoftPanelActivationInfo(Type panelType, object[] args, WindowTypes windowType) : this(panelType, args) {
        }

        public SoftPanelActivationInfo(Type panelType, object[] args, SoftPanelViewType viewType) : this(panelType, args) {
        }

        /// <summary>A panel opened on one of its pages (from 1).</summary>
        public SoftPanelActivationInfo(Type panelType, object[] args, int pageToDisplay) : this(panelType, args) {
            PageToDisplay = pageToDisplay;
        }

        /// <summary>The page (from 1) the panel opens on; 0 for its first.</summary>
        public int PageToDisplay { get; private set; }

        /// <summary>A panel type given where its activation is expected opens that panel (made with no arguments).</summary>
        public static implicit operator SoftPanelActivationInfo(Type panelType) {
            return panelType == null ? null : new SoftPanelActivationInfo(panelType);
        }

        public SoftPanelActivationInfo(SoftPanelInfo panelInfo) {
            PanelInfo = panelInfo;
            PanelType = panelInfo == null ? null : panelInfo.GetType();
            Args = panelInfo == null || panelInfo.ConstructorArgs == null ? new object[0] : panelInfo.ConstructorArgs;
        }

        /// <summary>A soft panel control already made (an editor), shown as it is.</summary>
        public SoftPanelActivationInfo(Agilent.SA.AppCommon.SoftPanel panel) {
            Panel = panel;
            PanelType = panel == null ? null : panel.GetType();
            Args = new object[0];
        }

        public Agilent.SA.AppCommon.SoftPanel Panel { get; private set; }

        public Type PanelType { get; private set; }
        public object[] Args { get; private set; }

        /// <summary>The arguments the panel is made with (Args).</summary>
        public object[] ConstructorArgs { get { return Args; } }
        public SoftPanelInfo PanelInfo { get; private set; }
    }
}
