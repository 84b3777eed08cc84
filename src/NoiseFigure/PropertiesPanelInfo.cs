/*
 * Builds a panel for the properties of one of four limits. A one-of-N key chooses the limit index,
 * and the test-trace and type keys edit that limit's entries in the LimitTrace and LimitType
 * parameter arrays. All three keys share the SelectedLimit parameter from the data dictionary.
 * When its value changes, SelectedLimitValueChanged moves the other two keys to the entries at the
 * new index. ConnectEvents subscribes to that change and then runs the handler once, so the keys
 * match the selection made while the panel was disconnected.
 */
namespace Agilent.SA.Measurements.NoiseFigure
{
    using System;
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.InstInterfaces;
    using Keysight.SA.Data;

    public class PropertiesPanelInfo : SoftPanelInfo
    {
        private IOneOfNMenuSoftKeyInfo m_SelectLimitKey;
        private IOneOfNMenuSoftKeyInfo m_TestTraceKey;
        private IRotarySoftKeyInfo m_TypeKey;
        private IIntParameter m_SelectedLimit;
        private IIntParameterArray m_LimitTrace;
        private IEnumParameterArray m_LimitType;

        /// <summary>
        /// The three parameters must be fetched before InitKeys, because InitKeys reads
        /// m_SelectedLimit.Value and uses it as an index into both arrays.
        /// </summary>
        public PropertiesPanelInfo(IDataDictionary dd) : base(dd)
        {
            this.m_SelectedLimit = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit");
            this.m_LimitTrace = _dataDictionary.SafeGet<IIntParameterArray>("LimitTrace");
            this.m_LimitType = _dataDictionary.SafeGet<IEnumParameterArray>("LimitType");
            this.InitKeys();
            base.Name = "LimitPropertiesPanelInfo";
            base.Title = SoftpanelResources.PropertiesTitle;
            base.HelpContext = 0x6b65;
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            this.m_SelectedLimit.AfterValueChanged += new EventHandler(this.SelectedLimitValueChanged);
            // Calling the handler directly brings the keys in line with the current selection,
            // which may have changed while no handler was attached.
            this.SelectedLimitValueChanged(this, EventArgs.Empty);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            // A new delegate over the same instance and method compares equal to the one added in
            // ConnectEvents, so this removes that subscription.
            this.m_SelectedLimit.AfterValueChanged -= new EventHandler(this.SelectedLimitValueChanged);
        }

        private void InitKeys()
        {
            this.m_SelectLimitKey = SoftKeyInfoFactory.CreateInstance(this.m_SelectLimitKey);
            this.m_SelectLimitKey.AutoReturn = 1;
            this.m_SelectLimitKey.Name = "SelectLimitKey";
            this.m_SelectLimitKey.ButtonStyle = default(OneOfNBranchStyle);
            this.m_SelectLimitKey.Param = this.m_SelectedLimit;
            this.m_SelectLimitKey.Position = 0;
            this.m_SelectLimitKey.SetMultilineLabels(new string[] { SoftpanelResources.SelectLimit });
            // Choice values are zero-based while the labels count from one: value 0 is shown as
            // LimitFormat with 1, and value 3 as LimitFormat with 4. This range of 0 to 3 bounds
            // the indexes the handler uses on the arrays.
            this.m_SelectLimitKey.Add(0, string.Format(SoftpanelResources.LimitFormat, 1), null, null, -1, null);
            this.m_SelectLimitKey.Add(1, string.Format(SoftpanelResources.LimitFormat, 2), null, null, -1, null);
            this.m_SelectLimitKey.Add(2, string.Format(SoftpanelResources.LimitFormat, 3), null, null, -1, null);
            this.m_SelectLimitKey.Add(3, string.Format(SoftpanelResources.LimitFormat, 4), null, null, -1, null);
            this.m_SelectLimitKey.HelpContext = 0x6bd3;
            base.Add(this.m_SelectLimitKey);
            this.m_TestTraceKey = SoftKeyInfoFactory.CreateInstance(this.m_TestTraceKey);
            this.m_TestTraceKey.AutoReturn = 1;
            this.m_TestTraceKey.Name = "TestTraceKey";
            this.m_TestTraceKey.ButtonStyle = default(OneOfNBranchStyle);
            // The test-trace key is bound to the selected limit's entry and is rebound in
            // SelectedLimitValueChanged, which ConnectEvents also runs.
            this.m_TestTraceKey.Param = this.m_LimitTrace[this.m_SelectedLimit.Value];
            this.m_TestTraceKey.Position = 1;
            this.m_TestTraceKey.SetMultilineLabels(new string[] { SoftpanelResources.TestTrace });
            // Unlike the limit choices, the trace choices are the values 1 and 2, labelled 1 and
            // 2.
            this.m_TestTraceKey.Add(1, string.Format(SoftpanelResources.TraceFormat, 1), null, null, -1, null);
            this.m_TestTraceKey.Add(2, string.Format(SoftpanelResources.TraceFormat, 2), null, null, -1, null);
            this.m_TestTraceKey.HelpContext = 0x6bd4;
            base.Add(this.m_TestTraceKey);
            this.m_TypeKey = SoftKeyInfoFactory.CreateInstance(this.m_TypeKey);
            this.m_TypeKey.Name = "TypeKey";
            this.m_TypeKey.ButtonStyle = RotaryStyle.NoChange;
            this.m_TypeKey.Position = 2;
            this.m_TypeKey.SetMultilineLabels(new string[] { SoftpanelResources.Type });
            // The type key is bound to the selected limit's type entry and is rebound in
            // SelectedLimitValueChanged, which ConnectEvents also runs.
            this.m_TypeKey.SelectedEnumParameter = this.m_LimitType[this.m_SelectedLimit.Value];
            this.m_TypeKey.HelpContext = 0x6bd5;
            base.Add(this.m_TypeKey);
        }

        /// <summary>
        /// Runs on each AfterValueChanged of SelectedLimit and once from ConnectEvents. It indexes
        /// both arrays with the new value, so the value must be a valid index into each.
        /// </summary>
        private void SelectedLimitValueChanged(object sender, EventArgs e)
        {
            // The test-trace and type keys follow the new selection.
            this.m_TestTraceKey.Param = this.m_LimitTrace[this.m_SelectedLimit.Value];
            this.m_TypeKey.SelectedEnumParameter = this.m_LimitType[this.m_SelectedLimit.Value];
        }
    }
}
