/*
 * Adds limit table handling to ImmediateActionPanel. The LimitTableEditPanel passed in args[3] is
 * connected whenever this panel's events are connected. It is disconnected when they are
 * disconnected, unless the container's current context is a TermPanelInfo.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.GPSA
{
    public class LimitImmediateActionPanel : ImmediateActionPanel
    {
        private LimitTableEditPanel m_limitTableEditPanel;
        
        public LimitImmediateActionPanel(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // args[0] to args[2] are used by the base class, and args[3] must be the
            // LimitTableEditPanel.
            m_limitTableEditPanel = args[3] as LimitTableEditPanel;
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            m_limitTableEditPanel.ConnectTable();
        }

        protected override void DisconnectEvents()
        {
           Type lastTabInfo = typeof(CommonSoftPanel);

            // We cannot disconnect the table under certain circumstances
            SoftPanelContainer spc = this.ParentControl as SoftPanelContainer;
            if (spc != null)
            {
                if (ParentControl.Controls.Count > 0)
                    lastTabInfo = this.ParentControl.Controls[0].GetType();

                // When the container is switching to a TermPanelInfo, the table stays connected.
                // Without a SoftPanelContainer parent, the table is never disconnected.
                if (spc.CurrentContextInfo.GetType() != typeof(TermPanelInfo))
                    m_limitTableEditPanel.DisconnectTable();
            }
           
            base.DisconnectEvents();
        }


    }
}
