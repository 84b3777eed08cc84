/*
 * Builds the offset panel for the selected limit. It has X and Y offset entry keys bound to that
 * limit's elements of the offset arrays, plus a key that applies the offsets to the limit table
 * and then calls Previous. The limit index is fixed when the panel is constructed, and the title
 * shows that limit's number. While connected, the panel keeps the passed LimitTableEditPanelInfo's
 * table connected and makes Y offset the active function.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.Measurements.StateFactories;

namespace Agilent.SA.Measurements
{
    public class LimitOffsetPanelInfo : SoftPanelInfo
    {
        private LimitTableEditPanelInfo m_limitTableEditPanel;
        int m_selectedLimitIndex;

        protected IActiveFunctionSoftKeyInfo m_xOffset;
        protected IActiveFunctionSoftKeyInfo m_yOffset;
        protected IImmediateActionSoftKeyInfo m_applyOffsets;

        public LimitOffsetPanelInfo(IDataDictionary data, object[] args) : base(data, args)
        {
            // The first argument, when present, is the limit table edit panel whose table this
            // panel connects and disconnects.
            if (args != null && args.Length != 0 && args[0] != null)
            {
                m_limitTableEditPanel = (LimitTableEditPanelInfo)args[0];
            }

            // Zero-based index of the limit selected when the panel was built; a SelectedLimit of
            // 2 gives 1.
            m_selectedLimitIndex = (int)_dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value - 1;

            InitializePanel();
            AddHelpMapID();
        }

        private void InitializePanel()
        {
            m_xOffset = AddActiveFunctionKey(
                ActiveFunctionStyle.Time,
                SoftpanelResources.XOffset);
            m_xOffset.SelectedDataParameter = _dataDictionary.SafeGet<ITimeFreqParameterArray>("LimitXOffset")[m_selectedLimitIndex];
            m_xOffset.Position = 0;

            m_yOffset = AddActiveFunctionKey(
                ActiveFunctionStyle.RelativeAmplitude,
                SoftpanelResources.YOffset);
            m_yOffset.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("LimitYOffset")[m_selectedLimitIndex];
            m_yOffset.Position = 1;

            m_applyOffsets = AddImmediateActionKey(
                ImmediateActionStyle.DescriptiveImmediateAction,
                SoftpanelResources.ApplyOffsetToLimitTable);
            m_applyOffsets.Click += ApplyOffsets;
            m_applyOffsets.Position = 2;

            Name = "LimitOffsetPanelInfo";
            // The index is turned back into the 1-based limit number, so index 1 yields the title
            // followed by " 2".
            Title = SoftpanelResources.OffsetLimitTitle + " " + (m_selectedLimitIndex + 1).ToString();
        }

        private void AddHelpMapID()
        {
            HelpContext = 47581;
            m_xOffset.HelpContext = 47582;
            m_yOffset.HelpContext = 47583;
            m_applyOffsets.HelpContext = 47584;
        }

        private void ApplyOffsets(object sender, EventArgs e)
        {
            // SelectedLimit is read again at click time and its 1-based value is passed, not the
            // stored index.
            Agilent.SA.Measurements.StateFactories.LimitUiFunctionality.UpdateOffset(_dataDictionary, _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value);

            Previous();
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            m_limitTableEditPanel.ConnectTable();
            // Set on each connect, so Y offset takes entry every time the panel is shown.
            ActiveFunction = m_yOffset;
        }

        protected override void DisconnectEvents()
        {
            SoftPanelContainer container = ParentControl as SoftPanelContainer;
            // Disconnects only when the parent is a SoftPanelContainer whose current context is
            // not a TermPanelInfo; with no container the table stays connected.
            if (container != null && container.CurrentContextInfo.GetType() != typeof(TermPanelInfo))
            {
                m_limitTableEditPanel.DisconnectTable();
            }

            base.DisconnectEvents();
        }
    }
}
