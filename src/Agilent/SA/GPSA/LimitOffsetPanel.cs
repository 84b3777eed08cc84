/*
 * Edits the X and Y offsets of the currently selected limit line. It also keeps the limit table
 * editor connected while the panel is shown. The two active-function keys edit that limit's
 * element of the LimitXOffset and LimitYOffset arrays. Apply Offsets hands the selected limit to
 * LimitUiFunctionality.UpdateOffset and returns to the previous panel.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Measurements.StateFactories;

namespace Agilent.SA.GPSA
{
    public class LimitOffsetPanel : SoftPanelInfo
    {
        // member fields
        private IActiveFunctionSoftKeyInfo m_xOffset;
        private IActiveFunctionSoftKeyInfo m_yOffset;
        private IImmediateActionSoftKeyInfo m_applyOffsets;
        
        private IDataDictionary m_data;
        
        private LimitTableEditPanel m_limitTableEditPanel;

        
        /// <summary>
        /// SelectedLimit is 1-based and the constructor turns it into a 0-based index. For example,
        /// SelectedLimit 2 gives index 1 and a title ending in " 2". The limit is read once, so the
        /// keys stay tied to that limit even if SelectedLimit changes later.
        /// </summary>
        public LimitOffsetPanel(IDataDictionary data, object[] args)
            : base(data, args)
        {
            m_limitTableEditPanel = (LimitTableEditPanel)args[0];

            m_data = data;
            this.Name = "LimitOffsetPanel";

            // find out which limit we're using
            int cur_limit = ((IIntParameter)(m_data["SelectedLimit"] as IIntParameter)).Value - 1;
            
            // set up the SoftPanel title
            this.Title = SoftpanelResources.OffsetLimitTitle + " " + (cur_limit+1);

            this.HelpContext = 3870;

            m_xOffset = SoftKeyInfoFactory.CreateInstance(m_xOffset);
            m_xOffset.ButtonStyle = ActiveFunctionStyle.Normal;
            m_xOffset.SetMultilineLabels(SoftpanelResources.XOffset);
            // Binds the key straight to element cur_limit of the offset array, so edits take
            // effect on that limit's parameter.
            m_xOffset.SelectedDataParameter = (m_data["LimitXOffset"] as ITimeFreqParameterArray)[cur_limit];
            m_xOffset.HelpContext = 3871;
            this.Add(m_xOffset);

            m_yOffset = SoftKeyInfoFactory.CreateInstance(m_yOffset);
            m_yOffset.ButtonStyle = ActiveFunctionStyle.Normal;
            m_yOffset.SetMultilineLabels(SoftpanelResources.YOffset);
            m_yOffset.SelectedDataParameter = (m_data["LimitYOffset"] as IRelativeAmplitudeParameterArray)[cur_limit];
            m_yOffset.HelpContext = 3872;
            this.Add(m_yOffset);

            m_applyOffsets = SoftKeyInfoFactory.CreateInstance(m_applyOffsets);
            m_applyOffsets.ButtonStyle = ImmediateActionStyle.Argument;
            m_applyOffsets.SetMultilineLabels(SoftpanelResources.ApplyOffsets);
            m_applyOffsets.Click += ApplyOffsets;
            m_applyOffsets.HelpContext = 3866;
            this.Add(m_applyOffsets);
        }

        private void ApplyOffsets(object sender, EventArgs e)
        {
            // Here the raw SelectedLimit value goes to UpdateOffset without subtracting one. For
            // example, with SelectedLimit 3 the keys edit array index 2, while UpdateOffset
            // receives 3.
            int cur_limit = ((IIntParameter)(m_data["SelectedLimit"] as IIntParameter)).Value;
            LimitUiFunctionality.UpdateOffset(m_data, cur_limit);
            this.Previous();
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            m_limitTableEditPanel.ConnectTable();

            // Set after the table is connected, so Y Offset is the active function each time the
            // panel is shown.
            this.ActiveFunction = m_yOffset;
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

                // When the next context is a TermPanelInfo, the table stays connected. Without a
                // SoftPanelContainer parent, it is never disconnected here.
                if (spc.CurrentContextInfo.GetType() != typeof(TermPanelInfo))
                    m_limitTableEditPanel.DisconnectTable();
            }
            
            base.DisconnectEvents();
        }
    }
}
