/*
 * Adapts the immediate-action panel for limit-table commands. It sets the help context from the
 * title and keeps the limit table edit panel passed in args[3] connected while this panel is
 * shown. args[0] to args[2] are consumed by the base constructor.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public class LimitImmediateActionPanelInfo : ImmediateActionPanelInfo
    {
        private LimitTableEditPanelInfo m_limitTableEditPanel;

        public LimitImmediateActionPanelInfo(IDataDictionary data, object[] args) : base(data, args)
        {
            m_limitTableEditPanel = args[3] as LimitTableEditPanelInfo;

            // A title of exactly "Copy From" selects help context 32302, and any other title
            // selects 32303.
            if ((string)args[0] == "Copy From")
            {
                HelpContext = 32302;
                return;
            }

            HelpContext = 32303;
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            m_limitTableEditPanel.ConnectTable();
        }

        protected override void DisconnectEvents()
        {
            SoftPanelContainer parentContainer = ParentControl as SoftPanelContainer;
            // The table stays connected when the container is switching to a TermPanelInfo or when
            // there is no SoftPanelContainer parent.
            if (parentContainer != null && parentContainer.CurrentContextInfo.GetType() != typeof(TermPanelInfo))
            {
                m_limitTableEditPanel.DisconnectTable();
            }

            base.DisconnectEvents();
        }
    }
}
