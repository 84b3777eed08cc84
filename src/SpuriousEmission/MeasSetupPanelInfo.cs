/*
 * Builds a two-page soft-key panel that shows and edits averaging, measurement type, spur
 * selection and report mode, and offers a measurement preset key. The constructor first takes a
 * view container and its measurement from the arguments, then creates and lays out the keys, then
 * subscribes to changes of the number-of-spurs value. ConnectEvents binds each key to its named
 * data-dictionary parameter, and DisconnectEvents clears those bindings. UpdateAppearance turns
 * the spur key off whenever the number of spurs is zero; it runs when the panel activates and when
 * that value changes. Two virtual hooks let derived panels choose the range-table branch panel and
 * the second key of page two.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Keysight.SA.Data;
using Keysight.SA.Logging;

using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.SoftPanels;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Lib.Data;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.SpuriousEmission
{
    /// <summary>
    /// SPURIOUS EMISSION : Measurement Setup SoftPanel
    /// </summary>
    public class MeasSetupPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Set only in ExtractArgs; stays null when the arguments are missing or of the wrong type,
        /// which is why the preset handler checks it before use.
        /// </summary>
        protected MeasurementBase _theMeas;
        
        /// <summary>
        /// Passed as the only argument to the range-table branch panel, so that panel receives null
        /// if extraction failed.
        /// </summary>
        private MeasurementViewContainer    _viewContainer          = null;

        /// <summary>
        /// All seven key fields are created in InitializePanel, so they are non-null after
        /// construction, and DisconnectEvents and UpdateAppearance use them without null checks.
        /// </summary>
        private IActiveFunctionSoftKeyInfo  _averageNumber          = null;
        private IRotarySoftKeyInfo          _averageMode            = null;
        private IBranchSoftKeyInfo          _rangeTable             = null;
        private IRotarySoftKeyInfo          _measType               = null;
        private IActiveFunctionSoftKeyInfo  _spur                   = null;
        private IOneOfNBranchSoftKeyInfo    _reportMode             = null;
        private IGreenSoftKeyInfo           _measPreset             = null;
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dic">DataDictionary</param>
        public MeasSetupPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // ExtractArgs must run before InitializePanel, because the range-table branch context
            // captures _viewContainer at the moment it is built.
            ExtractArgs(args);
            InitializePanel();
            InitializeEvents();
        }

        /// <summary>
        ///   Fetch the argument(s) to this method.
        /// </summary>
        /// <param name="args">Arguments to constructor</param>
        private void ExtractArgs(object[] args)
        {
            // With no arguments this only asserts in debug builds and returns, leaving both fields
            // null; the panel is still built.
            if (args == null || args.Length == 0)
            {
                AssertUtil.DebugAssert("MeasSetupPanelInfo.ExtractArgs", false, "Need arg, Measurement");
                return;
            }
            
            // The "as" cast yields null for any argument that is not a
            // SpuriousEmissionViewContainer, so a wrong type is handled like a missing one.
            _viewContainer = args[0] as SpuriousEmissionViewContainer;
            AssertUtil.DebugAssert("MeasSetupPanelInfo.ExtractArgs", _viewContainer != null, "arg must be SpuriousEmissionViewContainer");
            if (_viewContainer == null)
            { return; }
            
            // If the container's measurement is of another type, _theMeas stays null and the Meas
            // Preset key does nothing.
            _theMeas = _viewContainer.Measurement as SpuriousEmissionMeasurement;
            AssertUtil.DebugAssert("MeasSetupPanelInfo.ExtractArgs", _theMeas != null, "Couldn't get the Parent Measurement from View Container");
        }

        /// <summary>
        /// Constructs and initializes the softkeys on this softpanel
        /// </summary>
        private void InitializePanel()
        {
            // The key fields are still null here; every property set below relies on these
            // assignments having replaced them.
            _averageNumber = SoftKeyInfoFactory.CreateInstance(_averageNumber);
            _averageMode = SoftKeyInfoFactory.CreateInstance(_averageMode);
            _rangeTable = SoftKeyInfoFactory.CreateInstance(_rangeTable);
            _measType = SoftKeyInfoFactory.CreateInstance(_measType);
            _spur = SoftKeyInfoFactory.CreateInstance(_spur);

            #region _averageNumber
            // Binary style puts an On/Off toggle on the key; ConnectEvents binds the toggle to
            // "Average State" and the number to "Average Number".
            _averageNumber.BinaryLeftText = SoftpanelResources.On;
            _averageNumber.BinaryRightText = SoftpanelResources.Off;
            _averageNumber.BinaryVisible = true;
            _averageNumber.ButtonStyle = ActiveFunctionStyle.Binary;
            _averageNumber.SetMultilineLabels(SoftpanelResources.AverageHoldNumber);
            _averageNumber.HelpContext = 8504;
            _averageNumber.Enabled = true;
            _averageNumber.KeyState = SoftKeyStates.Normal;
            _averageNumber.Name = "_averageNumber";
            _averageNumber.UserEnabled = true;
            _averageNumber.Visible = true;
            #endregion
            #region _averageMode
            // Each label is paired with the enum value it selects; the parameter that holds the
            // choice is bound in ConnectEvents.
            _averageMode.AddElement(SoftpanelResources.Exp, ExpRepeatParameter.ExpRepeat.Exponential);
            _averageMode.AddElement(SoftpanelResources.Repeat, ExpRepeatParameter.ExpRepeat.Repeat);
            _averageMode.ButtonStyle = RotaryStyle.Combo;
            _averageMode.SetMultilineLabels(SoftpanelResources.AverageMode);
            _averageMode.HelpContext = 8505;
            _averageMode.Enabled = true;
            _averageMode.KeyState = SoftKeyStates.Normal;
            _averageMode.Name = "_averageMode";
            _averageMode.UserEnabled = true;
            _averageMode.Visible = true;
            #endregion
            #region _rangeTable
            // The panel type comes from a virtual method called during construction, so an
            // override runs before the derived constructor body and must not depend on the derived
            // class's fields.
            _rangeTable.BranchContext = new SoftPanelActivationInfo(GetTypeOfRangeTableBranchPanelInfo(), new object[] { _viewContainer});
            _rangeTable.ButtonStyle = BranchStyle.Default;
            _rangeTable.SetMultilineLabels(SoftpanelResources.RangeTable);
            _rangeTable.HelpContext = 8556;
            _rangeTable.Enabled = true;
            _rangeTable.KeyState = SoftKeyStates.Normal;
            _rangeTable.Name = "_rangeTable";
            _rangeTable.UserEnabled = true;
            _rangeTable.Visible = true;
            #endregion
            #region _measType
            _measType.AddElement(SoftpanelResources.ExamineWithoutParen, MeasTypeSelection.Examine);
            _measType.AddElement(SoftpanelResources.Full, MeasTypeSelection.Full);
            _measType.ButtonStyle = RotaryStyle.Combo;
            _measType.SetMultilineLabels(SoftpanelResources.MeasType);
            _measType.HelpContext = 8522;
            _measType.Enabled = true;
            _measType.KeyState = SoftKeyStates.Normal;
            _measType.Name = "_measType";
            _measType.UserEnabled = true;
            _measType.Visible = true;
            #endregion
            #region _spur
            _spur.ButtonStyle = ActiveFunctionStyle.Default;
            _spur.SetMultilineLabels(SoftpanelResources.Spur);
            _spur.HelpContext = 8523;
            _spur.Enabled = true;
            _spur.Name = "_spur";
            _spur.UserEnabled = true;
            _spur.Visible = true;
            #endregion

            // Add order sets the slots on page one: average number, average mode, a blank third
            // slot, range table, meas type and spur.
            Add(_averageNumber);
            Add(_averageMode);
            AddBlankKey();          // 3
            Add(_rangeTable);
            Add(_measType);
            Add(_spur);

            // Every key added after this break goes onto the second page.
            AddPageBreak();         // page #2

            _reportMode = SoftKeyInfoFactory.CreateInstance(_reportMode);
            _measPreset = SoftKeyInfoFactory.CreateInstance(_measPreset);

            #region _reportMode
            // The report-mode branch panel is opened with an empty argument array, unlike the
            // range-table branch.
            _reportMode.BranchContext = new SoftPanelActivationInfo(typeof(ReportModePanelInfo), new object[0]);
            _reportMode.ButtonStyle = OneOfNBranchStyle.TextOnly;
            _reportMode.SetMultilineLabels(SoftpanelResources.SpurReportMode);
            _reportMode.HelpContext = 8525;
            _reportMode.Enabled = true;
            _reportMode.KeyState = SoftKeyStates.Normal;
            // The parameter is taken with SafeGet at construction; ConnectEvents later also sets
            // it as the selected enum parameter.
            _reportMode.SelectedDataParameter = _dataDictionary.SafeGet<IEnumParameter>(SpuriousEmissionNameStrings.ReportModeSelection);
            _reportMode.Name = "_reportMode";
            _reportMode.UserEnabled = true;
            _reportMode.Visible = true;
            _reportMode.HelpContext = 8525;
            #endregion
            #region _measPreset
            _measPreset.ButtonStyle = GreenButtonStyle.Default;
            _measPreset.SetMultilineLabels(SoftpanelResources.MeasPreset);
            _measPreset.HelpContext = 8526;
            _measPreset.Click += new EventHandler(OnMeasPresetClick);
            _measPreset.Enabled = true;
            _measPreset.KeyState = SoftKeyStates.Normal;
            _measPreset.Name = "_measPreset";
            _measPreset.UserEnabled = true;
            _measPreset.Visible = true;
            // This is the only key on the panel with an explicit Position.
            _measPreset.Position = 5;
            #endregion

            AddBlankKey();     // blank(0)

            // The base version adds a blank key; the slots of the report-mode and preset keys that
            // follow depend on how many keys an override adds.
            AddSecondKeyForPageTwo();       // 2 or 10

            AddBlankKey();      // blank(3)
            Add(_reportMode);
            Add(_measPreset);

            this.Name = "MeasSetupPanel";
            Title = SoftpanelResources.MeasSetupTitle;
            this.HelpContext = 8555;
            // Running UpdateAppearance on activation makes the spur key's enabled state match the
            // current number of spurs each time the panel is shown.
            ActiveContext = new EventHandler(OnActiveContext);
            InactiveContext = new EventHandler(OnInactiveContext);
            
        }   // InitializePanel()

        /// <summary>
        /// Derived panels override this to branch to a different range-table panel; it is called
        /// from the constructor through InitializePanel.
        /// </summary>
        protected virtual Type GetTypeOfRangeTableBranchPanelInfo()
        {
            return typeof(RangeTablePanelInfo);
        }

        /// <summary>
        /// Adding exactly one key keeps page two's later keys in the same slots as the base layout.
        /// </summary>
        protected virtual void AddSecondKeyForPageTwo()
        {
            AddBlankKey();          // 2  (for inheiritance)
        }

        private void InitializeEvents()
        {
            // Registers OnNumberOfSpurChanged for the parameter's "AfterValueChanged" event, so
            // the spur key is re-evaluated whenever that count changes.
            AddEventInfo(_dataDictionary[SpuriousEmissionNameStrings.NumberOfSpur], new EventHandler(OnNumberOfSpurChanged), "AfterValueChanged", true);   
        }

        /// <summary>
        /// Connect SoftkeyInfos to controls and connect to Data Dictionary.
        /// </summary>
        protected override void ConnectEvents()
        {
            // The base class connects first, then each key is bound to its parameter.
            base.ConnectEvents();

            // Each parameter is looked up by name and type-checked with "as"; a missing or
            // mistyped parameter only raises a debug assert and leaves that key unbound.
            IIntParameter averageNumber = _dataDictionary["Average Number"] as IIntParameter;
            AssertUtil.DebugAssert("MeasSetupPanelInfo.ConnectEvents", averageNumber != null, "Couldn't get Average Number");
            if (averageNumber != null)
            {
                _averageNumber.SelectedDataParameter = averageNumber;
            }

            IBooleanParameter averageState = _dataDictionary["Average State"] as IBooleanParameter;
            AssertUtil.DebugAssert("MeasSetupPanelInfo.ConnectEvents", averageState != null, "Couldn't get Average State");
            if (averageState != null)
            {
                // The same key carries two bindings: the integer for its value and the boolean for
                // its On/Off toggle.
                _averageNumber.SelectedBooleanParameter = averageState;
            }

            IEnumParameter averageMode = _dataDictionary["Average Mode"] as IEnumParameter;
            AssertUtil.DebugAssert("MeasSetupPanelInfo.ConnectEvents", averageMode != null, "Couldn't get Average Mode");
            if (averageMode != null)
            {
                _averageMode.SelectedEnumParameter = averageMode;
            }

            IEnumParameter measType = _dataDictionary[SpuriousEmissionNameStrings.MeasType] as IEnumParameter;
            AssertUtil.DebugAssert("MeasSetupPanelInfo.ConnectEvents", measType != null, "Couldn't get Meas Type");
            if (measType != null)
            {
                _measType.SelectedEnumParameter = measType;
            }

            IIntParameter spur = _dataDictionary[SpuriousEmissionNameStrings.Spur] as IIntParameter;
            AssertUtil.DebugAssert("MeasSetupPanelInfo.ConnectEvents", spur != null, "Couldn't get Spur");
            if (spur != null)
            {
                _spur.SelectedDataParameter = spur;
            }

            IEnumParameter reportModeParameter = _dataDictionary[SpuriousEmissionNameStrings.ReportModeSelection] as IEnumParameter;
            AssertUtil.DebugAssert("MeasSetupPanelInfo.ConnectEvents", reportModeParameter != null, "Couldn't get Report Mode Selection");
            if (reportModeParameter != null)
            {
                _reportMode.SelectedEnumParameter = reportModeParameter;
            }
        }

        /// <summary>
        /// Disconnect SoftkeyInfos to controls and disconnect from Data Dictionary.
        /// </summary>
        protected override void DisconnectEvents()
        {
            // Clearing every binding made in ConnectEvents detaches the keys from the data
            // dictionary while the panel is not connected.
            base.DisconnectEvents();
            _averageNumber.SelectedDataParameter = null;
            _averageNumber.SelectedBooleanParameter = null;
            _averageMode.SelectedEnumParameter = null;
            _measType.SelectedEnumParameter = null;
            _spur.SelectedDataParameter = null;
            _reportMode.SelectedEnumParameter = null;
        }

        /// <summary>
        /// This method is called when the panel becomes active.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event argument</param>
        private void OnActiveContext(object sender, EventArgs e)
        {
            // Refreshes key availability whenever the panel becomes active.
            UpdateAppearance();
        }

        /// <summary>
        /// This method is called when the panel becomes inactive
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event argument</param>
        private void OnInactiveContext(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// NumberOfSpur's value changed. update the availability of key.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event argument</param>
        private void OnNumberOfSpurChanged(object sender, EventArgs e)
        {
            // Keeps the spur key's enabled state in step with the spur count after the panel has
            // been built.
            UpdateAppearance();
        }

        /// <summary>
        /// Meas Preset key handler.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event argument</param>
        private void OnMeasPresetClick(object sender, EventArgs e)
        {
            // Null when the constructor arguments did not provide a SpuriousEmissionMeasurement;
            // the click is then ignored.
            if (_theMeas != null)
            {
                _theMeas.Preset();
            }
        }

        /// <summary>
        /// updates the appearance of the Soft Keys on this panel.
        /// </summary>
        private void UpdateAppearance()
        {
            // For example, a spur count of 0 disables the spur key, while 3 enables it, as does
            // any other non-zero value; if the parameter is missing, the key keeps its current
            // state.
            IIntParameter numberOfSpurParam = _dataDictionary[SpuriousEmissionNameStrings.NumberOfSpur] as IIntParameter;
            AssertUtil.DebugAssert("MeasSetupPanelInfo.ConnectEvents", numberOfSpurParam != null, "Couldn't get Number of SPUR");
            if(numberOfSpurParam != null)
            {
                if(numberOfSpurParam.Value == 0)
                {
                    _spur.Enabled = false;
                }
                else
                {
                    _spur.Enabled = true;
                }
            }
        }

    }
}
