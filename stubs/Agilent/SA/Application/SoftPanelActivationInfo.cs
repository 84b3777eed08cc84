// Stand-in for the host's SoftPanelActivationInfo: which panel to open (its type and constructor arguments, or a panel info already made).
using System;

namespace Agilent.SA.Application {
    public class SoftPanelActivationInfo {
        public SoftPanelActivationInfo(Type panelType, params object[] args) {
            PanelType = panelType;
            Args = args ?? new object[0];
        }

        public SoftPanelActivationInfo(SoftPanelInfo panelInfo) {
            PanelInfo = panelInfo;
            PanelType = panelInfo == null ? null : panelInfo.GetType();
            Args = panelInfo == null || panelInfo.ConstructorArgs == null ? new object[0] : panelInfo.ConstructorArgs;
        }

        // A container's default panel may be given as the panel's type alone.
        public static implicit operator SoftPanelActivationInfo(Type panelType) {
            return new SoftPanelActivationInfo(panelType);
        }

        public Type PanelType { get; private set; }
        public object[] Args { get; private set; }
        public SoftPanelInfo PanelInfo { get; private set; }
    }
}
