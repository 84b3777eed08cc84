/*
 * Builds a soft-key panel that shows and edits one ENR table, either the calibration table or the
 * measurement table, as chosen by the first constructor argument. The constructor fetches
 * parameters from the data dictionary and binds the model ID and serial number parameters for that
 * table. It then creates keys for serial number, model ID, table editing, filling from SNS and
 * clearing the table. ConnectEvents and DisconnectEvents subscribe to parameter changes so that
 * key text and the Fill-from-SNS enable state follow the dictionary. The serial and model ID keys
 * open an alpha editor, and the shared fields m_EditingSerial and m_CurrentFunction carry state
 * from the click to the done or cancel handler.
 */
using System;
using System.Windows.Forms;

using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;

using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>
    /// Panel to display and edit either the cal or measurement's ENR table 
    /// </summary>
    internal class ENRTablePanelInfo : SoftPanelInfo
    {
        #region Constructors / Destructor

        public ENRTablePanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dd, object[] args)
            : base(dd, args)
        {
            // The argument order is fixed: table type, measurement, then view container. A wrong
            // type or a shorter array throws here.
            m_TableType = (NoiseFigureEnums.ENRTables) args[0];
            m_Meas = (NoiseFigureMeasurement) args[1];
            m_MeasView = (NoiseFigureViewContainer) args[2];

            // The measurement lists are fetched for both table types, because the Edit key always
            // uses their display names.
            m_MeasENRFrequencies = _dataDictionary.SafeGet<IListParameter>(NameStrings.MeasENRFrequencies);
            m_MeasENRValues = _dataDictionary.SafeGet<IListParameter>(NameStrings.MeasENRValues);
            m_SNSAttached = _dataDictionary.SafeGet<IBooleanParameter>(@"SNS Attached");

            // The order of these calls matters. BindDynamicKeys must run before InitSerialKey and
            // InitModelIDKey, because those read m_SerialNumber.Value and m_ModelID.Value.
            // m_SNSAttached must be set before InitImmediateActionKeys reads it.
            BindDynamicKeys();
            InitSerialKey();
            InitModelIDKey();
            InitEditKey();
            InitImmediateActionKeys();

            // Only CalENRTable gets the calibration help topic. Every other value, including
            // MeasENRTable, falls through to the measurement topic.
            switch (m_TableType)
            {
                case NoiseFigureEnums.ENRTables.CalENRTable:
                    HelpContext = 27430;
                    break;

                case NoiseFigureEnums.ENRTables.MeasENRTable:
                default:
                    HelpContext = 27427;
                    break;
            }

            Name = @"_enrTable";
            Title = SoftpanelResources.ENRTableTitle;
        }

        #endregion

        #region BaseClass Overrides

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // These subscriptions use the parameter fields set in the constructor.
            // DisconnectEvents must remove exactly the same handlers so the parameters don't keep
            // this panel alive.
            m_ModelID.AfterValueChanged += ModelIDValueChanged;
            m_SerialNumber.AfterValueChanged += SerialNumberValueChanged;
            m_SNSAttached.AfterValueChanged += SNSAttachedValueChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            m_ModelID.AfterValueChanged -= ModelIDValueChanged;
            m_SerialNumber.AfterValueChanged -= SerialNumberValueChanged;
            m_SNSAttached.AfterValueChanged -= SNSAttachedValueChanged;
        }

        #endregion

        #region Methods

        private void BindDynamicKeys()
        {
            // Only MeasENRTable selects the measurement parameters. Any other table type binds the
            // calibration ones.
            if (m_TableType == NoiseFigureEnums.ENRTables.MeasENRTable)
            {
                m_ModelID = _dataDictionary.SafeGet<IStringParameter>(NameStrings.MeasENRModelID);
                m_SerialNumber = _dataDictionary.SafeGet<IStringParameter>(NameStrings.MeasENRSerialNumer);
            }
            else
            {
                m_ModelID = _dataDictionary.SafeGet<IStringParameter>(NameStrings.CalENRModelID);
                m_SerialNumber = _dataDictionary.SafeGet<IStringParameter>(NameStrings.CalENRSerialNumer);
            }
        }

        private void InitSerialKey()
        {
            m_SerialKey = SoftKeyInfoFactory.CreateInstance(m_SerialKey);
            m_SerialKey.ButtonStyle = BranchStyle.NoBorder;
            m_SerialKey.Name = @"SerialKey";
            m_SerialKey.Position = (int)SoftPanelKeys.SerialKey;
            m_SerialKey.SetMultilineLabels(SoftpanelResources.SerialNumber);
            // This shows the serial number as it is at construction. After that,
            // SerialNumberValueChanged keeps it current while events are connected.
            m_SerialKey.SupplementalText = m_SerialNumber.Value;
            m_SerialKey.Click = OnSerialKeyClick;
            m_SerialKey.HelpContext = 27434;
            Add(m_SerialKey);
        }

        private void InitModelIDKey()
        {
            m_ModelIDKey = SoftKeyInfoFactory.CreateInstance(m_ModelIDKey);
            m_ModelIDKey.ButtonStyle = BranchStyle.NoBorder;
            m_ModelIDKey.Name = @"ModelIDKey";
            m_ModelIDKey.Position = (int)SoftPanelKeys.ModelIdKey;
            m_ModelIDKey.SetMultilineLabels(SoftpanelResources.ModelId);
            // This is the initial model ID text. ModelIDValueChanged refreshes it later.
            m_ModelIDKey.SupplementalText = m_ModelID.Value;
            m_ModelIDKey.Click = OnModelIDKeyClick;
            m_ModelIDKey.HelpContext = 27437;
            Add(m_ModelIDKey);
        }

        private void InitEditKey()
        {
            m_EditKey = SoftKeyInfoFactory.CreateInstance(m_EditKey);
            m_EditKey.Name = @"EditKey";
            m_EditKey.Position = (int)SoftPanelKeys.EditKey;
            m_EditKey.SetMultilineLabels(SoftpanelResources.Edit);

            IEnumParameter currentenrtable = _dataDictionary.SafeGet<IEnumParameter>(@"CurrentENRTable");
            // Building the Edit key writes this panel's table type into CurrentENRTable.
            // Constructing the panel therefore changes that shared parameter.
            currentenrtable.Value = m_TableType;

            IBooleanParameter enrtableeditorstate = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.NFEnrTableEditorState);
            TableEditorControl tableEditor = m_MeasView.GetTableEditorResult();
            // The table editor's visibility state is driven by the editor-state boolean. That same
            // boolean is passed in the activation info below.
            tableEditor.BindStateSource(enrtableeditorstate);

            m_EditKey.BranchContext = new SoftPanelActivationInfo(typeof(NFEnrTableEditorPanelInfo), enrtableeditorstate, tableEditor,
                                                                  m_MeasENRFrequencies.DisplayName, m_MeasENRValues.DisplayName);
            m_EditKey.HelpContext = 27596;

            Add(m_EditKey);
        }

        private void InitImmediateActionKeys()
        {
            m_FillFromSNSKey = SoftKeyInfoFactory.CreateInstance(m_FillFromSNSKey);
            m_FillFromSNSKey.ButtonStyle = ImmediateActionStyle.Procedure;
            m_FillFromSNSKey.Name = @"FillFromSNSKey";
            m_FillFromSNSKey.Position = (int)SoftPanelKeys.ReadFromSNSKey;
            m_FillFromSNSKey.SetMultilineLabels(SoftpanelResources.FillTableFromSNS);
            m_FillFromSNSKey.Click = OnFillFromSNSClick;
            // UserEnabled is forced on and Enabled follows SNS Attached, so the key is usable
            // exactly when an SNS is attached. SNSAttachedValueChanged repeats this same pair of
            // assignments.
            m_FillFromSNSKey.UserEnabled = true;
            m_FillFromSNSKey.Enabled = m_SNSAttached.Value;
            m_FillFromSNSKey.HelpContext = 27440;
            Add(m_FillFromSNSKey);

            m_ClearTableKey = SoftKeyInfoFactory.CreateInstance(m_ClearTableKey);
            m_ClearTableKey.ButtonStyle = ImmediateActionStyle.Immediate;
            m_ClearTableKey.Name = @"ClearTableKey";
            m_ClearTableKey.Position = (int)SoftPanelKeys.ClearTableKey;
            m_ClearTableKey.SetMultilineLabels(SoftpanelResources.ClearTable);
            m_ClearTableKey.Click = OnClearTableClick;
            m_ClearTableKey.HelpContext = 27443;
            Add(m_ClearTableKey);
        }

        #endregion

        #region Event handlers

        private void OnSerialKeyClick(object sender, EventArgs e)
        {
            // The flag is set before the help check, so it changes even when help mode stops the
            // editor from opening. OnEditDoneEvent reads it to pick which parameter to write.
            m_EditingSerial = true;
            if (AppHelpProvider.State) return;     // Help system is active

            // The editor opens only when the panel is hosted in a SoftPanelContainer. Otherwise
            // the click does nothing more.
            SoftPanelContainer cont = ParentControl as SoftPanelContainer;
            if (cont != null)
            {
                AlphaEditorPanel sp = new AlphaEditorPanel(m_MeasView);
                // Get the current function and clear the selected property so 
                // the function manager doesn't get confused.
                m_CurrentFunction = cont.ActiveFunction;
                if (m_CurrentFunction != null)
                {
                    m_CurrentFunction.SelectedObject = null;
                }
                // The editor starts with the current serial number. The done and cancel handlers
                // both unsubscribe and dispose this editor instance.
                sp.ShowEditBox(m_SerialNumber.Value);
                sp.DoneEvent += OnEditDoneEvent;
                sp.CancelEvent += OnCancelEvent;
                cont.SetContext(sp);
            }
        }

        private void OnModelIDKeyClick(object sender, EventArgs e)
        {
            // A false flag makes OnEditDoneEvent write the model ID instead of the serial number.
            m_EditingSerial = false;
            if (AppHelpProvider.State) return;     // Help system is active

            SoftPanelContainer cont = ParentControl as SoftPanelContainer;
            if (cont != null)
            {
                AlphaEditorPanel sp = new AlphaEditorPanel(m_MeasView);
                // Get the current function and clear the selected property so 
                // the function manager doesn't get confused.
                m_CurrentFunction = cont.ActiveFunction;
                if (m_CurrentFunction != null)
                {
                    m_CurrentFunction.SelectedObject = null;
                }
                // The editor starts with the current model ID and shares the done and cancel
                // handlers with the serial key.
                sp.ShowEditBox(m_ModelID.Value);
                sp.DoneEvent += OnEditDoneEvent;
                sp.CancelEvent += OnCancelEvent;
                cont.SetContext(sp);
            }
        }

        private void OnFillFromSNSClick(object sender, EventArgs e)
        {
            // Filling is delegated to the measurement's ENR object, which is told which of the two
            // tables to fill.
            m_Meas.ENR.FillENRTableFromSNS(m_TableType);
        }

        private void OnClearTableClick(object sender, EventArgs e)
        {
            if (m_TableType == NoiseFigureEnums.ENRTables.MeasENRTable)
            {
                // Both lists are replaced with empty lists, so the frequency and value lists stay
                // the same length (zero).
                m_MeasENRFrequencies.Value = new ListValue(new double[0]);
                m_MeasENRValues.Value = new ListValue(new double[0]);
            }
            else
            {
                // The calibration lists are not held in fields, so they are looked up on each
                // clear.
                IListParameter calenrfreqs = _dataDictionary.SafeGet<IListParameter>(NameStrings.CalENRFrequencies);
                IListParameter calenrvalues = _dataDictionary.SafeGet<IListParameter>(NameStrings.CalENRValues);

                calenrfreqs.Value = new ListValue(new double[0]);
                calenrvalues.Value = new ListValue(new double[0]);
            }
        }

        private void SerialNumberValueChanged(object sender, EventArgs e)
        {
            // This runs on any change to the bound serial parameter, whether it comes from this
            // panel's editor or from elsewhere.
            m_SerialKey.SupplementalText = m_SerialNumber.Value;
        }

        private void ModelIDValueChanged(object sender, EventArgs e)
        {
            m_ModelIDKey.SupplementalText = m_ModelID.Value;
        }

        private void SNSAttachedValueChanged(object sender, EventArgs e)
        {
            m_FillFromSNSKey.UserEnabled = true;
            m_FillFromSNSKey.Enabled = m_SNSAttached.Value;
        }

        private void OnEditDoneEvent(object sender, EventArgs e)
        {
            // In help mode the handler returns before writing the value, restoring the function or
            // detaching from the editor.
            if (AppHelpProvider.State) return;     // Help system is active

            // Only a StringEventArgs carries the edited text. Any other argument type is ignored.
            StringEventArgs se = e as StringEventArgs;
            if (se == null) return;

            if (m_EditingSerial)
            {
                // Entries are stored in upper case, using the current culture. For example,
                // "my12ab" is stored as "MY12AB".
                m_SerialNumber.Value = se.Value.ToUpper();
            }
            else
            {
                m_ModelID.Value = se.Value.ToUpper();
            }

            // This puts back the active function that was cleared when the editor opened.
            SoftPanelContainer cont = ParentControl as SoftPanelContainer;
            if (cont != null)
            {
                // Restore the acitve function when the editor is done.
                cont.ActiveFunction = m_CurrentFunction;
            }

            // Each editor is single-use. Both handlers are removed and the editor is disposed once
            // editing ends.
            AlphaEditorPanel alphaPanel = sender as AlphaEditorPanel;
            if (alphaPanel != null)
            {
                alphaPanel.DoneEvent -= OnEditDoneEvent;
                alphaPanel.CancelEvent -= OnCancelEvent;
                alphaPanel.Dispose();
            }
        }

        private void OnCancelEvent(object sender, EventArgs e)
        {
            // Cancel leaves the parameter unchanged and only restores the active function. Because
            // the if has no braces, only the assignment below the comment is conditional.
            SoftPanelContainer cont = ParentControl as SoftPanelContainer;
            if (cont != null)
                //Restore the active function
                cont.ActiveFunction = m_CurrentFunction;

            // Cleanup matches OnEditDoneEvent, so the editor is released whether editing is
            // confirmed or cancelled.
            AlphaEditorPanel alphaPanel = sender as AlphaEditorPanel;
            if (alphaPanel != null)
            {
                alphaPanel.DoneEvent -= OnEditDoneEvent;
                alphaPanel.CancelEvent -= OnCancelEvent;
                alphaPanel.Dispose();
            }
        }

        #endregion

        #region Variables

        /// <summary>
        /// This is fixed at construction. It decides which model ID, serial and list parameters the
        /// panel binds and clears.
        /// </summary>
        private NoiseFigureEnums.ENRTables m_TableType;
        private IStringParameter m_SerialNumber;
        private IStringParameter m_ModelID;
        private IBooleanParameter m_SNSAttached;
        private IListParameter m_MeasENRFrequencies;
        private IListParameter m_MeasENRValues;

        /// <summary>
        /// This is true after the serial key was pressed and false after the model ID key, and it
        /// picks the target in OnEditDoneEvent.
        /// </summary>
        private bool m_EditingSerial;
        /// <summary>
        /// This is saved when an editor opens and written back to the container on done or cancel.
        /// </summary>
        private ActiveFunctionControl m_CurrentFunction;
        private NoiseFigureMeasurement m_Meas;
        private NoiseFigureViewContainer m_MeasView;
        private IBranchSoftKeyInfo m_SerialKey;
        private IBranchSoftKeyInfo m_ModelIDKey;
        private IBranchSoftKeyInfo m_EditKey;
        private IImmediateActionSoftKeyInfo m_FillFromSNSKey;
        private IImmediateActionSoftKeyInfo m_ClearTableKey;

        #endregion
    }
}
