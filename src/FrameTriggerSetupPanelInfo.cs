/*
 * Builds the soft panel that edits the periodic (frame) timer. It holds keys for period, offset, a
 * reset-offset action, a branch to choose the sync source and an on/off trigger delay, and binds
 * each key to a named parameter from the data dictionary. The constructor creates and adds every
 * key, and BindPanel then makes the period the active function. The reset action works on the same
 * offset parameter that the offset key shows, moving its value into a companion saved parameter.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.DataProviders;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Summary description for FrameTriggerSetupPanelInfo.
    /// </summary>
    public class FrameTriggerSetupPanelInfo : SoftPanelInfo
    {
        #region Variables

        /// <summary>
        /// Period key; bound to "Periodic Timer Period" and made the active function's object when
        /// the panel is bound.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo	m_period;
        protected IActiveFunctionSoftKeyInfo	m_offset;

        /// <summary>
        /// Immediate key whose click runs OnResetOffsetDisplayButton_Click instead of editing a
        /// parameter.
        /// </summary>
        protected IImmediateActionSoftKeyInfo	m_resetOffsetDisplay;

        /// <summary>
        /// Branch key that shows the current sync source value and opens
        /// FrameTriggerSyncSourcePanelInfo to change it.
        /// </summary>
        protected IOneOfNBranchSoftKeyInfo		m_syncSource;

        /// <summary>
        /// Trigger delay key; carries a time value and an on/off state held in two separate
        /// parameters.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo	m_trigDelay;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public FrameTriggerSetupPanelInfo(IDataDictionary dic) : base(dic)
        {
            m_period = SoftKeyInfoFactory.CreateInstance(m_period);
            m_period.ButtonStyle = ActiveFunctionStyle.Time;
            m_period.SetMultilineLabels(SoftpanelResources.Period);
            m_period.SelectedDataParameter = dic.SafeGet<ITimeParameter>("Periodic Timer Period");
            m_period.HelpContext = 3398;

            Add(m_period);

            m_offset = SoftKeyInfoFactory.CreateInstance(m_offset);
            m_offset.ButtonStyle = ActiveFunctionStyle.Time;
            m_offset.SetMultilineLabels(SoftpanelResources.Offset);
            // The offset key edits the displayed offset parameter, the same one the reset handler
            // adds into the saved value and then zeroes.
            m_offset.SelectedDataParameter = dic.SafeGet<ITimeParameter>("Periodic Timer Offset MUI");
            m_offset.HelpContext = 3399;

            Add(m_offset);

            m_resetOffsetDisplay = SoftKeyInfoFactory.CreateInstance(m_resetOffsetDisplay);
            m_resetOffsetDisplay.ButtonStyle = ImmediateActionStyle.ImmediateInformation;
            m_resetOffsetDisplay.SetMultilineLabels(SoftpanelResources.ResetOffsetDisplay);
            m_resetOffsetDisplay.Click = new EventHandler(OnResetOffsetDisplayButton_Click);
            m_resetOffsetDisplay.HelpContext = 3400;

            Add(m_resetOffsetDisplay);

            m_syncSource = SoftKeyInfoFactory.CreateInstance(m_syncSource);
            m_syncSource.ButtonStyle = OneOfNBranchStyle.EnumBranch;
            m_syncSource.SetMultilineLabels(SoftpanelResources.SyncSource);
            // Pressing this key branches to the sync source panel, which binds its choices to the
            // same "Periodic Timer Sync Source" parameter.
            m_syncSource.BranchContext = new SoftPanelActivationInfo(typeof(FrameTriggerSyncSourcePanelInfo));
            m_syncSource.SelectedDataParameter = dic.SafeGet<IEnumParameter>("Periodic Timer Sync Source");
            m_syncSource.HelpContext = 3402;

            Add(m_syncSource);

            m_trigDelay = SoftKeyInfoFactory.CreateInstance(m_trigDelay);
            m_trigDelay.ButtonStyle = ActiveFunctionStyle.OnOffActiveFunction;
            m_trigDelay.SetMultilineLabels(SoftpanelResources.TriggerDelay);
            m_trigDelay.BinaryLeftText = SoftpanelResources.On;
            m_trigDelay.BinaryRightText = SoftpanelResources.Off;
            m_trigDelay.SelectedDataParameter = dic.SafeGet<ITimeParameter>("Periodic Timer Trigger Delay");
            // The boolean parameter drives the On/Off half of the key, while the time parameter
            // above holds the delay value.
            m_trigDelay.SelectedBooleanParameter = dic.SafeGet<IBooleanParameter>("Periodic Timer Trigger Delay State");
            m_trigDelay.HelpContext = 3401;

            Add(m_trigDelay);

            Title = SoftpanelResources.TimerSetupTitle;
            HelpContext = 3397;
        }

        #endregion

        #region Operations

        public override void BindPanel(CommonSoftPanel sp, int page)
        {
            base.BindPanel(sp, page);

            // After the base binding, the period parameter becomes the active function's object,
            // so entering the panel puts the period up for editing.
            sp.ActiveFunction.SelectedObject = m_period.SelectedDataParameter;
        }
        #endregion

        #region Event Handlers

        private void OnResetOffsetDisplayButton_Click(object sender, EventArgs e)
        {
            ITimeParameter offset = _dataDictionary.SafeGet<ITimeParameter>("Periodic Timer Offset MUI");
            ITimeParameter offsetSave = _dataDictionary.SafeGet<ITimeParameter>("Periodic Timer Offset MUI Save");

            // Adds the displayed offset into the saved offset before clearing it, so the total is
            // kept. For example, a saved 2 ms and a displayed 0.5 ms become a saved 2.5 ms and a
            // displayed 0; swapping the two lines would add zero and lose the displayed amount.
            offsetSave.Value += offset.Value;
            offset.Value = 0.0;
        }

        #endregion
    }
}
