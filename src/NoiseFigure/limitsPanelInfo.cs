/*
 * Builds the top-level limits menu over two pages. The first page has keys to select a limit, turn
 * its display on or off, open the properties and table-editor panels, and delete it. The second
 * page has keys to switch limit testing on or off and to delete all limits. The constructor reads
 * the measurement and view container from its argument array, creates every key, then adds them to
 * the pages in order. The on/off key follows SelectedLimit through SelectedLimitValueChanged. The
 * delete keys pass the click on to the measurement only when one was supplied.
 */
namespace Agilent.SA.Measurements.NoiseFigure
{
    using System;
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.InstInterfaces;
    using Keysight.SA.Data;

    internal class LimitsPanelInfo : SoftPanelInfo
    {
        private IOneOfNMenuSoftKeyInfo m_SelectLimitKey;
        private IRotarySoftKeyInfo m_LimitOnOffKey;
        private IBranchSoftKeyInfo m_PropertiesKey;
        private IBranchSoftKeyInfo m_EditKey;
        private IImmediateActionSoftKeyInfo m_DeleteLimitKey;
        private IRotarySoftKeyInfo m_TestAllLimitsKey;
        private IImmediateActionSoftKeyInfo m_DeleteAllLimitsKey;
        private IIntParameter m_SelectedLimit;
        private IBooleanParameterArray m_LimitDisplay;
        private NoiseFigureMeasurement m_Meas;
        private NoiseFigureViewContainer m_ViewContainer;

        /// <summary>
        /// Expects at least two arguments. args[0] is the measurement and may be null, which leaves
        /// m_Meas null so the delete keys do nothing. args[1] is cast to the view container without
        /// a check and is needed by InitSoftKeys to build the table editor.
        /// </summary>
        public LimitsPanelInfo(IDataDictionary dd, object[] args) : base(dd, args)
        {
            if (args[0] != null)
            {
                m_Meas = (NoiseFigureMeasurement) args[0];
            }
            m_ViewContainer = (NoiseFigureViewContainer) args[1];
            m_SelectedLimit = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit");
            m_LimitDisplay = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitDisplay");
            // The keys must exist before ConfigurePage1 and ConfigurePage2 add the fields. Keys
            // added after AddPageBreak go on the second page.
            this.InitSoftKeys();
            this.ConfigurePage1();
            base.AddPageBreak();
            this.ConfigurePage2();
            base.Name = "LimitsPanel";
            base.Title = SoftpanelResources.LimitsTitle;
            base.HelpContext = 0x6b64;
        }

        /// <summary>
        /// Page-one positions run 0, 1, 2, 4, 5, leaving position 3 unused.
        /// </summary>
        private void ConfigurePage1()
        {
            base.Add(this.m_SelectLimitKey);
            base.Add(this.m_LimitOnOffKey);
            base.Add(this.m_PropertiesKey);
            base.Add(this.m_EditKey);
            base.Add(this.m_DeleteLimitKey);
        }

        /// <summary>
        /// Positions on page two restart at the panel's own numbering, 1 and 3, and are independent
        /// of page one.
        /// </summary>
        private void ConfigurePage2()
        {
            base.Add(this.m_TestAllLimitsKey);
            base.Add(this.m_DeleteAllLimitsKey);
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Unlike PropertiesPanelInfo, this does not run the handler on connect. The on/off key
            // keeps the binding it had until the selection changes again.
            this.m_SelectedLimit.AfterValueChanged += new EventHandler(this.SelectedLimitValueChanged);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            this.m_SelectedLimit.AfterValueChanged -= new EventHandler(this.SelectedLimitValueChanged);
        }

        private void InitSoftKeys()
        {
            this.m_SelectLimitKey = SoftKeyInfoFactory.CreateInstance(this.m_SelectLimitKey);
            this.m_SelectLimitKey.AutoReturn = 1;
            this.m_SelectLimitKey.Name = "SelectLimitKey";
            this.m_SelectLimitKey.ButtonStyle = default(OneOfNBranchStyle);
            this.m_SelectLimitKey.Param= (IParameter) this.m_SelectedLimit;
            this.m_SelectLimitKey.Position = 0;
            this.m_SelectLimitKey.SetMultilineLabels(new string[] { SoftpanelResources.SelectLimit });
            // Values 0 to 3 are the zero-based indexes into LimitDisplay, shown as limits 1 to 4.
            this.m_SelectLimitKey.Add(0, string.Format(SoftpanelResources.LimitFormat, 1), null, null, -1, null);
            this.m_SelectLimitKey.Add(1, string.Format(SoftpanelResources.LimitFormat, 2), null, null, -1, null);
            this.m_SelectLimitKey.Add(2, string.Format(SoftpanelResources.LimitFormat, 3), null, null, -1, null);
            this.m_SelectLimitKey.Add(3, string.Format(SoftpanelResources.LimitFormat, 4), null, null, -1, null);
            this.m_SelectLimitKey.HelpContext = 0x6bd3;
            this.m_LimitOnOffKey = SoftKeyInfoFactory.CreateInstance(this.m_LimitOnOffKey);
            this.m_LimitOnOffKey.Name = "LimitOnOffKey";
            this.m_LimitOnOffKey.ButtonStyle = RotaryStyle.NoChange;
            this.m_LimitOnOffKey.Position = 1;
            this.m_LimitOnOffKey.SetMultilineLabels(new string[] { SoftpanelResources.Limit });
            // Binds to the display flag of the limit selected at construction.
            // SelectedLimitValueChanged rebinds it later.
            this.m_LimitOnOffKey.SelectedBooleanParameter = this.m_LimitDisplay[this.m_SelectedLimit.Value];
            this.m_LimitOnOffKey.AddElement(SoftpanelResources.On, true);
            this.m_LimitOnOffKey.AddElement(SoftpanelResources.Off, false);
            this.m_LimitOnOffKey.HelpContext = 0x6bd7;
            this.m_PropertiesKey = SoftKeyInfoFactory.CreateInstance(this.m_PropertiesKey);
            this.m_PropertiesKey.Name = "PropertiesKey";
            this.m_PropertiesKey.ButtonStyle = default(BranchStyle);
            this.m_PropertiesKey.Position = 2;
            this.m_PropertiesKey.SetMultilineLabels(new string[] { SoftpanelResources.Properties });
            // Opens PropertiesPanelInfo with no extra arguments, which matches that panel's
            // constructor taking only the data dictionary.
            this.m_PropertiesKey.BranchContext = new SoftPanelActivationInfo(typeof(PropertiesPanelInfo));
            this.m_PropertiesKey.HelpContext = 0x6b65;
            this.m_EditKey = SoftKeyInfoFactory.CreateInstance(this.m_EditKey);
            this.m_EditKey.Name = "EditKey";
            this.m_EditKey.Position = 4;
            this.m_EditKey.SetMultilineLabels(new string[] { SoftpanelResources.Edit });
            IBooleanParameter stateSource = this._dataDictionary.SafeGet<IBooleanParameter>("LimitsTableEditorState");
            // The table editor comes from the view container and is bound to the
            // LimitsTableEditorState parameter before both are handed to the editor panel. That
            // panel gets the state, the control and the two axis label strings in this order.
            TableEditorControl modelSource = this.m_ViewContainer.GetTableEditorResult();
            modelSource.BindStateSource(stateSource);
            this.m_EditKey.BranchContext = new SoftPanelActivationInfo(typeof(NFLimitTableEditorPanelInfo), new object[] { stateSource, modelSource, "X", "Y" });
            this.m_EditKey.HelpContext = 0x6bcc;
            this.m_DeleteLimitKey = SoftKeyInfoFactory.CreateInstance(this.m_DeleteLimitKey);
            this.m_DeleteLimitKey.Name = "DeleteLimitKey";
            this.m_DeleteLimitKey.ButtonStyle = default(ImmediateActionStyle);
            this.m_DeleteLimitKey.Position = 5;
            this.m_DeleteLimitKey.SetMultilineLabels(new string[] { SoftpanelResources.DeleteLimit });
            // Deleting acts on the measurement directly when clicked instead of through a
            // parameter binding.
            this.m_DeleteLimitKey.Click = new EventHandler(this.OnDeleteLimitClick);
            this.m_DeleteLimitKey.HelpContext = 0x6b67;
            this.m_TestAllLimitsKey = SoftKeyInfoFactory.CreateInstance(this.m_TestAllLimitsKey);
            this.m_TestAllLimitsKey.Name = "TestAllLimitsKey";
            this.m_TestAllLimitsKey.ButtonStyle = RotaryStyle.MultilineSupplemental;
            this.m_TestAllLimitsKey.Position = 1;
            this.m_TestAllLimitsKey.SetMultilineLabels(new string[] { SoftpanelResources.TestLimits });
            this.m_TestAllLimitsKey.SetMultilineSupplemental(new string[] { SoftpanelResources.AllLimits });
            // Test on/off is a single LimitTest flag covering every limit, not a per-limit array
            // entry.
            this.m_TestAllLimitsKey.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("LimitTest");
            this.m_TestAllLimitsKey.AddElement(SoftpanelResources.On, true);
            this.m_TestAllLimitsKey.AddElement(SoftpanelResources.Off, false);
            this.m_TestAllLimitsKey.HelpContext = 0x6b68;
            this.m_DeleteAllLimitsKey = SoftKeyInfoFactory.CreateInstance(this.m_DeleteAllLimitsKey);
            this.m_DeleteAllLimitsKey.Name = "DeleteAllLimitsKey";
            this.m_DeleteAllLimitsKey.ButtonStyle = ImmediateActionStyle.MultilineWithBox;
            this.m_DeleteAllLimitsKey.Position = 3;
            this.m_DeleteAllLimitsKey.SetMultilineLabels(new string[] { SoftpanelResources.DeleteAllLimits });
            this.m_DeleteAllLimitsKey.Click = new EventHandler(this.OnDeleteAllLimitsClick);
            this.m_DeleteAllLimitsKey.HelpContext = 0x6b69;
        }

        private void SelectedLimitValueChanged(object sender, EventArgs e)
        {
            // Moves the on/off key to the LimitDisplay entry at the new index, for example index 2
            // when the third limit is chosen.
            this.m_LimitOnOffKey.SelectedBooleanParameter = this.m_LimitDisplay[this.m_SelectedLimit.Value];
        }

        private void OnDeleteLimitClick(object sender, EventArgs e)
        {
            if (this.m_Meas != null)
            {
                // Skipped when no measurement was passed in args[0].
                this.m_Meas.DoDeleteLimit();
            }
        }

        private void OnDeleteAllLimitsClick(object sender, EventArgs e)
        {
            if (this.m_Meas != null)
            {
                // Same null guard as the single delete, so both delete keys are inert without a
                // measurement.
                this.m_Meas.DoDeleteAllLimits();
            }
        }
    }
}
