/*
 * Edits the X and Y offsets of the currently selected limit line and applies them on request. Both
 * keys are bound to the selected limit's element of the LimitXOffset and LimitYOffset parameter
 * arrays. The Apply key hands the selected limit to LimitUiFunctionality.UpdateOffset and then
 * leaves the panel. While the panel is shown, the limit table edit panel from args[0] is kept
 * connected, as in the other limit panels.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.StateFactories;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public class LimitOffsetPanelInfo : SoftPanelInfo
    {
        private IActiveFunctionSoftKeyInfo m_xOffset;
        private IActiveFunctionSoftKeyInfo m_yOffset;
        private IImmediateActionSoftKeyInfo m_applyOffsets;
        private LimitTableEditPanelInfo m_limitTableEditPanel;

        public LimitOffsetPanelInfo(IDataDictionary data, object[] args) : base(data, args)
        {
            // A direct cast, so an args[0] that is not a LimitTableEditPanelInfo throws here
            // instead of leaving the field null.
            m_limitTableEditPanel = (LimitTableEditPanelInfo)args[0];

            HelpContext = (int)Agilent.SA.Application.ResourceCatalog.HelpContext.LimitPanelOffsets;
            Name = "LimitOffsetPanelInfo";
            // SelectedLimit is 1-based and the offset arrays are 0-based. For example, a
            // SelectedLimit of 2 gives index 1 and the title "Offset Limit 2".
            int limitNumber = ((IIntParameter)_dataDictionary["SelectedLimit"]).Value - 1;

            Title = "Offset Limit " + (limitNumber + 1);

            m_xOffset = AddActiveFunctionKey(ActiveFunctionStyle.Real, SoftpanelResources.XOffset);
            m_xOffset.HelpContext = (int)Agilent.SA.Application.ResourceCatalog.HelpContext.LimitPanelOffsets_XOffset;
            // The index is read once, so changing SelectedLimit after construction does not rebind
            // these keys.
            m_xOffset.SelectedDataParameter = ((ITimeFreqParameterArray)(_dataDictionary["LimitXOffset"]))[limitNumber];

            m_yOffset = AddActiveFunctionKey(ActiveFunctionStyle.Real, SoftpanelResources.YOffset);
            m_yOffset.HelpContext = (int)Agilent.SA.Application.ResourceCatalog.HelpContext.LimitPanelOffsets_YOffset;
            m_yOffset.SetMultilineLabels(SoftpanelResources.YOffset);
            m_yOffset.SelectedDataParameter = ((IRelativeAmplitudeParameterArray)(_dataDictionary["LimitYOffset"]))[limitNumber];

            m_applyOffsets = AddImmediateActionKey(ImmediateActionStyle.Categorical, SoftpanelResources.ApplyOffsets);
            m_applyOffsets.HelpContext = (int)Agilent.SA.Application.ResourceCatalog.HelpContext.LimitPanelOffsets_ApplyOffsets;
            m_applyOffsets.Click += ApplyOffsets;
        }

        private void ApplyOffsets(object sender, EventArgs e)
        {
            // Passes the raw 1-based SelectedLimit, not the 0-based index used when binding the
            // keys.
            LimitUiFunctionality.UpdateOffset(_dataDictionary, ((IIntParameter)_dataDictionary["SelectedLimit"]).Value);
            Previous();
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            m_limitTableEditPanel.ConnectTable();
            // Makes the Y offset the active function each time the panel connects, so entry goes
            // to it first.
            ActiveFunction = m_yOffset;
        }

        protected override void DisconnectEvents()
        {
            SoftPanelContainer parentContainer = ParentControl as SoftPanelContainer;
            // Same rule as the limit immediate-action panel: the table is disconnected except when
            // moving to a TermPanelInfo or when there is no SoftPanelContainer parent.
            if (parentContainer != null && parentContainer.CurrentContextInfo.GetType() != typeof(TermPanelInfo))
            {
                m_limitTableEditPanel.DisconnectTable();
            }

            base.DisconnectEvents();
        }
    }
}
