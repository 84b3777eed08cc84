/*
 * Builds a three-page soft key panel for editing one of ten scan ranges at a time, and keeps its
 * keys bound to the parameters of the selected range. The constructor creates every key, then
 * hooks data dictionary events. A change to the selected range or to the scan-table display choice
 * calls UpdateContext, which points each key at element SelectedRange - 1 of its per-range array.
 * A change to any of the three stopped flags calls OnScanSequenceStateChanged, which enables or
 * disables keys and the preamp parameters. Disabled keys explain themselves through advisory
 * messages taken from the resource manager fetched in the constructor. Which time and step keys
 * exist is fixed at construction from the scan type and step/time control, so later code
 * null-checks those keys.
 */
#region using statements

using System;
using System.Collections;
using System.Drawing;
using System.Resources;
using System.Runtime.InteropServices;

using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.General;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;

#endregion

namespace Agilent.SA.Measurements.FrequencyScan
{
   /// <summary>
   /// Softpanel info for the Scan Table Panel
   /// </summary>
   public class ScanTablePanelInfo : SoftPanelInfo
   {
      #region Member Variables

      /// <summary>
      /// Numeric one-of-N selector whose choice values run from 1 to 10; UpdateContext turns the
      /// chosen value into an array index by subtracting one.
      /// </summary>
      IOneOfNMenuSoftKeyInfo m_selectRange;
      IRotarySoftKeyInfo m_rangeState;
      IActiveFunctionSoftKeyInfo m_startFreq;
      IActiveFunctionSoftKeyInfo m_stopFreq;
      IActiveFunctionSoftKeyInfo m_resBW;
      IBranchSoftKeyInfo m_displayScanTable;
      /// <summary>
      /// m_stepSize and m_dwellTime are only created when step/time control is EachStepTime, and
      /// m_scanTime and m_scanPoints only otherwise. The keys that are not created stay null, which
      /// UpdateContext checks before binding them.
      /// </summary>
      IActiveFunctionSoftKeyInfo m_stepSize;
      IActiveFunctionSoftKeyInfo m_dwellTime;
      IActiveFunctionSoftKeyInfo m_scanTime;
      IActiveFunctionSoftKeyInfo m_scanPoints;
      IOneOfNMenuSoftKeyInfo m_autoStepSize;
      IActiveFunctionSoftKeyInfo m_atten;
      IBranchSoftKeyInfo m_intPreamp;
      IRotarySoftKeyInfo m_rangeAutorange;
      IRotarySoftKeyInfo m_rangeAutoPreamp;
      /// <summary>
      /// Stays null unless the product family test in InitializePanel3 passes, so UpdateContext and
      /// OnScanSequenceStateChanged check it before use.
      /// </summary>
      IBranchSoftKeyInfo m_rfInput;
      IImmediateActionSoftKeyInfo m_rangeToSA;
      IBranchSoftKeyInfo m_rangePreset;
      /// <summary>
      /// Held as parameters rather than values: InitializePanel2 reads them once to lay out keys,
      /// while OnButton_DisabledClick reads m_stepTimeControl's current Value on each click.
      /// </summary>
      private IEnumParameter m_scanType;
      private IEnumParameter m_stepTimeControl;
      /// <summary>
      /// Source of every advisory message text posted by the disabled-click handlers.
      /// </summary>
      private ISAResourceManager m_resources;
      private ISAResourceManagerFactory factory;
      /// <summary>
      /// Taken from args[0] and passed on to the auto step rules, internal preamp and RF input
      /// sub-panels.
      /// </summary>
      FreqScanViewContainer m_vc;
      
      #endregion Member Variables

      #region Constructors

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="data"></param>
      /// <param name="args"></param>
      public ScanTablePanelInfo(IDataDictionary data, object[] args)
         : base(data, args)
      {
         // Parameters
         m_scanType = data[NameStrings.ScanType] as IEnumParameter;
         // Both are read with as, so a missing or mistyped entry leaves null, and InitializePanel2
         // then throws on its first read of Value.
         m_stepTimeControl = data[NameStrings.StepTimeControl] as IEnumParameter;
         // args must hold a FreqScanViewContainer at index 0: an empty array throws
         // IndexOutOfRangeException and another type throws InvalidCastException, before any key
         // is built.
         m_vc = (FreqScanViewContainer)args[0];

         // Panel
         Name = "ScanTablePanelInfo";
         Title = SoftpanelResources.ScanTableTitle;
         HelpContext = (int)FreqScanHelpTopics.ContextScanTableSoftpanel;

         // Resource Manager
         factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
         // Fetched once here and reused by both disabled-click handlers for their message lookups.
         m_resources = factory.GetResourceManager("EMIReceiver");

         // RBW, timing, and attenuators
         InitializePanel1();
         // Each page break closes a page, so the keys from InitializePanel1, 2 and 3 fall on
         // separate pages, each using positions 0 to 5.
         AddPageBreak();

         // Selected range soft keys
         InitializePanel2();
         AddPageBreak();

         // Range / Autorange / Back keys
         InitializePanel3();

         // Add event hooks to our data objects
         AddEventInfo(_dataDictionary[NameStrings.SelectedRange], new EventHandler(OnSelectedRangeChanged),
            "AfterValueChanged", true);
         // All three stopped flags share one handler because the enable rule in
         // OnScanSequenceStateChanged depends on the three of them together.
         AddEventInfo(_dataDictionary[NameStrings.IsScanStopped], new EventHandler(OnScanSequenceStateChanged),
            "AfterValueChanged", true);
         AddEventInfo(_dataDictionary[NameStrings.IsFMStopped], new EventHandler(OnScanSequenceStateChanged),
            "AfterValueChanged", true);
         AddEventInfo(_dataDictionary[NameStrings.IsRemeasStopped], new EventHandler(OnScanSequenceStateChanged),
            "AfterValueChanged", true);
         // A new display block only changes the Display Scan Table key's supplemental text, but
         // reusing UpdateContext also rebinds every range key.
         AddEventInfo(_dataDictionary[NameStrings.DisplayScanTable], new EventHandler(OnDisplayScanTableChanged),
            "AfterValueChanged", true);

         return;
      }

      private void InitializePanel1()
      {
         #region Build the Select Range button
         m_selectRange = SoftKeyInfoFactory.CreateInstance(m_selectRange);
         m_selectRange.SetMultilineLabels(SoftpanelResources.SelectRange);
         m_selectRange.ButtonStyle = OneOfNBranchStyle.Numeric;
         m_selectRange.MenuTitle = SoftpanelResources.SelectRange;
         // The key writes straight into SelectedRange, whose change event then triggers
         // UpdateContext to rebind the range keys.
         m_selectRange.Param = _dataDictionary[NameStrings.SelectedRange] as IIntParameter;
         m_selectRange.Add(1, SoftpanelResources.Range + " 1", null, null, -1);
         m_selectRange.Add(2, SoftpanelResources.Range + " 2", null, null, -1);
         m_selectRange.Add(3, SoftpanelResources.Range + " 3", null, null, -1);
         m_selectRange.Add(4, SoftpanelResources.Range + " 4", null, null, -1);
         m_selectRange.Add(5, SoftpanelResources.Range + " 5", null, null, -1);
         m_selectRange.Add(6, SoftpanelResources.Range + " 6", null, null, -1);
         m_selectRange.Add(7, SoftpanelResources.Range + " 7", null, null, -1);
         m_selectRange.Add(8, SoftpanelResources.Range + " 8", null, null, -1);
         m_selectRange.Add(9, SoftpanelResources.Range + " 9", null, null, -1);
         m_selectRange.Add(10, SoftpanelResources.Range + " 10", null, null, -1);
         // Position 0 is set once here; InitializePanel2 and InitializePanel3 add this same key
         // object again, so it keeps position 0 on every page.
         m_selectRange.Position = 0;
         m_selectRange.HelpContext = (int)FreqScanHelpTopics.ContextSelectRangeSoftkey;
         Add(m_selectRange);
         #endregion
         #region Range On/Off button
         // Created unbound; UpdateContext attaches it to the selected range's element of
         // RangeState, so toggling it writes only that range's element.
         m_rangeState = AddRotaryKey(RotaryStyle.RotaryOfBoolean, SoftpanelResources.Range);
         m_rangeState.AddElement(SoftpanelResources.On, true);
         m_rangeState.AddElement(SoftpanelResources.Off, false);
         m_rangeState.KeyState = SoftKeyStates.Enabled;
         m_rangeState.DisabledClick = this.OnButton_DisabledClick;
         m_rangeState.HelpContext = (int)FreqScanHelpTopics.ContextRangeOnOffSoftkey;
         m_rangeState.Position = 1;
         #endregion
         #region Start Freq button
         // Start and Stop are bound in UpdateContext to the selected range's elements of
         // RangeStartFreq and RangeStopFreq.
         m_startFreq = AddActiveFunctionKey(ActiveFunctionStyle.UpDownCoupled, SoftpanelResources.StartFreq);
         m_startFreq.KeyState = SoftKeyStates.Enabled;
         m_startFreq.HelpContext = (int)FreqScanHelpTopics.ContextStartFrequencySoftkey;
         m_startFreq.Position = 2;
         m_startFreq.DisabledClick = this.OnButton_DisabledClick;
         #endregion
         #region Stop Freq button
         m_stopFreq = AddActiveFunctionKey(ActiveFunctionStyle.UpDownCoupled, SoftpanelResources.StopFreq);
         m_stopFreq.KeyState = SoftKeyStates.Enabled;
         m_stopFreq.HelpContext = (int)FreqScanHelpTopics.ContextStopFrequencySoftkey;
         m_stopFreq.Position = 3;
         m_stopFreq.DisabledClick = this.OnButton_DisabledClick;
         #endregion
         #region RBW button
         // UpdateContext ties the value side of this key to RangeRBW and its Auto/Man side to
         // RangeRBWMode for the selected range.
         m_resBW = AddActiveFunctionKey(ActiveFunctionStyle.BinaryToggleWithUpDown, SoftpanelResources.ResBw);
         m_resBW.KeyState = SoftKeyStates.Enabled;
         m_resBW.HelpContext = (int)FreqScanHelpTopics.ContextResolutionBandwidthSoftKey;
         m_resBW.BinaryLeftText = SoftpanelResources.Auto;
         m_resBW.BinaryRightText = SoftpanelResources.Man;
         m_resBW.Position = 4;
         m_resBW.DisabledClick = this.OnButton_DisabledClick;
         #endregion
         #region Display Scan Table button
         // Its supplemental text names the block of ranges the table shows, set in UpdateContext
         // from DisplayScanTable.
         m_displayScanTable = AddBranchKey(BranchStyle.ImageBranchNoLabel, SoftpanelResources.DisplayScanTable,
            null, null);
         m_displayScanTable.HelpContext = (int)FreqScanHelpTopics.ContextDisplayScanTableSoftpanel;
         m_displayScanTable.Position = 5;
         m_displayScanTable.BranchContext = new SoftPanelActivationInfo(typeof(DisplayScanTablePanelInfo));
         #endregion
      }

      private void InitializePanel2()
      {
         // Adding the same m_selectRange object again puts the range selector at position 0 of
         // this page too.
         Add(m_selectRange);
         #region Dwell Time or Scan time button
         // Positions 1 and 2 get exactly one key each in either branch: EachStepTime gives Dwell
         // Time at 1 and Step Size at 2, and any other setting gives Scan Time at 1 and Scan
         // Points at 2.
         if ((StepTimeControl)m_stepTimeControl.Value == StepTimeControl.EachStepTime)
         {
            m_dwellTime = AddActiveFunctionKey(ActiveFunctionStyle.UpDownCoupled, SoftpanelResources.DwellTime);
            // For FFT and ZeroSpan scans, Dwell Time gains an Auto/Man toggle; other scan types
            // keep the plain up/down style it was created with.
            if (((ScanType)m_scanType.Value == ScanType.FFT) ||
                ((ScanType)m_scanType.Value == ScanType.ZeroSpan))
            {
               m_dwellTime.ButtonStyle = ActiveFunctionStyle.BinaryToggleWithUpDown;
               m_dwellTime.BinaryLeftText = SoftpanelResources.Auto;
               m_dwellTime.BinaryRightText = SoftpanelResources.Man;
            }
            m_dwellTime.KeyState = SoftKeyStates.Enabled;
            m_dwellTime.HelpContext = (int)FreqScanHelpTopics.ContextDwellTimeSoftKey;
            m_dwellTime.Position = 1;
            m_dwellTime.DisabledClick = this.OnButton_DisabledClick;
         }
         else
         {
            m_scanTime = AddActiveFunctionKey(ActiveFunctionStyle.UpDownCoupled, SoftpanelResources.ScanTime);
            m_scanTime.KeyState = SoftKeyStates.Enabled;
            // Only FFT scans give Scan Time an Auto/Man toggle and a help topic; otherwise the key
            // stays up/down coupled.
            if ((ScanType)m_scanType.Value == ScanType.FFT)
            {
               m_scanTime.ButtonStyle = ActiveFunctionStyle.BinaryToggleWithUpDown;
               m_scanTime.HelpContext = (int)FreqScanHelpTopics.ContextScanTime;
               m_scanTime.BinaryLeftText = SoftpanelResources.Auto;
               m_scanTime.BinaryRightText = SoftpanelResources.Man;
            }
            m_scanTime.Position = 1;
            m_scanTime.DisabledClick = this.OnButton_DisabledClick;
            // In this branch Scan Points always has an Auto/Man toggle, which UpdateContext binds
            // to RangeScanPointsMode.
            m_scanPoints = AddActiveFunctionKey(ActiveFunctionStyle.BinaryToggleWithUpDown, SoftpanelResources.ScanPoints);
            m_scanPoints.KeyState = SoftKeyStates.Enabled;
            m_scanPoints.HelpContext = (int)FreqScanHelpTopics.ContextSweepPoints;
            m_scanPoints.BinaryLeftText = SoftpanelResources.Auto;
            m_scanPoints.BinaryRightText = SoftpanelResources.Man;
            m_scanPoints.Position = 2;
            m_scanPoints.DisabledClick = this.OnButton_DisabledClick;
         }
         #endregion
         #region Step Size button
         if ((StepTimeControl)m_stepTimeControl.Value == StepTimeControl.EachStepTime)
         {
            m_stepSize = AddActiveFunctionKey(ActiveFunctionStyle.UpDownCoupled, SoftpanelResources.StepSize);
            m_stepSize.KeyState = SoftKeyStates.Enabled;
            // Zero span keeps the step key up/down only; every other scan type adds the Auto/Man
            // toggle bound to RangeStepMode.
            if ((ScanType)m_scanType.Value != ScanType.ZeroSpan)
            {
               m_stepSize.ButtonStyle = ActiveFunctionStyle.BinaryToggleWithUpDown;
               m_stepSize.HelpContext = (int)FreqScanHelpTopics.ContextStepSize;
               m_stepSize.BinaryLeftText = SoftpanelResources.Auto;
               m_stepSize.BinaryRightText = SoftpanelResources.Man;
            }
            m_stepSize.Position = 2;
            m_stepSize.DisabledClick = this.OnButton_DisabledClick;
         }
         #endregion

         #region  Auto Step Size button
         m_autoStepSize = SoftKeyInfoFactory.CreateInstance(m_autoStepSize);
         m_autoStepSize.SetMultilineLabels(SoftpanelResources.AutoStepSizeRules);
         m_autoStepSize.ButtonStyle = OneOfNBranchStyle.Branch;
         // The sub-panel receives the string PPRBW and m_vc as arguments; the readback shown on
         // this key is built in UpdateContext from the selected range's auto step mode.
         m_autoStepSize.BranchContext = new SoftPanelActivationInfo(typeof(RangeStepAutoRulesPanelInfo), "PPRBW", m_vc);
         m_autoStepSize.Position = 3;
         m_autoStepSize.DisabledClick = this.OnButton_DisabledClick;
         m_autoStepSize.HelpContext = (int)FreqScanHelpTopics.ContextAutoStepSize;
         Add(m_autoStepSize);
         #endregion
         #region Attenuation button
         // Bound in UpdateContext to the selected range's RangeAtten element; a missing array
         // leaves the previous binding in place.
         m_atten = AddActiveFunctionKey(ActiveFunctionStyle.UpDownCoupled, SoftpanelResources.Attenuation);
         m_atten.KeyState = SoftKeyStates.Enabled;
         m_atten.HelpContext = (int)FreqScanHelpTopics.ContextAttenuationSoftKey;
         m_atten.Position = 4;
         m_atten.DisabledClick = this.OnButton_DisabledClick;
         #endregion
         #region Internal Preamp button
         // Its visibility is set by InternalPreampUpdate when the panel becomes active, and its
         // supplemental text by UpdateContext.
         m_intPreamp = AddBranchKey(BranchStyle.ImageBranchNoLabel, SoftpanelResources.InternalPreamp, null, null);
         m_intPreamp.BranchContext = new SoftPanelActivationInfo(typeof(RangeInternalPreampPanelInfo), m_vc);
         m_intPreamp.HelpContext = (int)FreqScanHelpTopics.ContextInternalPremapBranch;
         m_intPreamp.Position = 5;
         m_intPreamp.DisabledClick = this.OnButton_DisabledClick;
         #endregion

         // OnActiveContext refreshes preamp visibility at activation, when the platform database
         // can be read, instead of here during construction.
         ActiveContext += OnActiveContext;
      }

      private void InitializePanel3()
      {
         Add(m_selectRange);
         #region Autorange On/Off button
         m_rangeAutorange = AddRotaryKey(RotaryStyle.RotaryOfBoolean, SoftpanelResources.Autorange);
         m_rangeAutorange.AddElement(SoftpanelResources.On, true);
         m_rangeAutorange.AddElement(SoftpanelResources.Off, false);
         m_rangeAutorange.KeyState = SoftKeyStates.Enabled;
         // Both autorange keys use OnAutorange_DisabledClick, which posts the measurement-running
         // message without looking at the stopped flags.
         m_rangeAutorange.DisabledClick = OnAutorange_DisabledClick;
         m_rangeAutorange.HelpContext = (int)FreqScanHelpTopics.ContextAutorangeSoftkey;
         m_rangeAutorange.Position = 1;
         #endregion
         #region Auto Preamp On/Off button
         m_rangeAutoPreamp = AddRotaryKey(RotaryStyle.RotaryOfBoolean, SoftpanelResources.AutoPreamp);
         m_rangeAutoPreamp.AddElement(SoftpanelResources.On, true);
         m_rangeAutoPreamp.AddElement(SoftpanelResources.Off, false);
         m_rangeAutoPreamp.KeyState = SoftKeyStates.Enabled;
         m_rangeAutoPreamp.DisabledClick = OnAutorange_DisabledClick;
         m_rangeAutoPreamp.HelpContext = (int)FreqScanHelpTopics.ContextAutorangePreampSoftkey; ;
         m_rangeAutoPreamp.Position = 2;
         #endregion
         #region RF Input button
         // The RF input key is only created for one product family; on any other, position 3 of
         // this page has no key and m_rfInput stays null.
         if (LicenseUtil.InstrumentProductFamily == ProductFamilyEnum.PXAB)
         {
            m_rfInput = AddBranchKey(BranchStyle.ImageBranch, SoftpanelResources.RFInput, null, null);
            m_rfInput.BranchContext = new SoftPanelActivationInfo(typeof(RangeRFInputPanelInfo), m_vc);
            m_rfInput.HelpContext = (int)FreqScanHelpTopics.ContextRFInput;
            m_rfInput.Position = 3;
            m_rfInput.DisabledClick = this.OnButton_DisabledClick;
         }
         #endregion
         #region Range -> SA button
         m_rangeToSA = AddImmediateActionKey(ImmediateActionStyle.ImageNoLabel, SoftpanelResources.RangeToSA);
         m_rangeToSA.Position = 4;
         m_rangeToSA.HelpContext = (int)FreqScanHelpTopics.ContextRangeToSASoftkey;
         // Click forwards to RangeToSA_ButtonClick, which runs the callback held by the
         // SelectedRangeToSA action in the data dictionary.
         m_rangeToSA.Click = RangeToSA_ButtonClick;
         m_rangeToSA.DisabledClick = this.OnButton_DisabledClick;
         #endregion
         #region Range presets
         m_rangePreset = AddBranchKey(BranchStyle.MultiLineNoImage, SoftpanelResources.RangePresets, null, null);
         m_rangePreset.Position = 5;
         m_rangePreset.HelpContext = (int)FreqScanHelpTopics.ContextRangePresetBranch;
         m_rangePreset.DisabledClick = this.OnButton_DisabledClick;
         m_rangePreset.BranchContext = new SoftPanelActivationInfo(typeof(RangePresetPanelInfo));
         #endregion
         ActiveContext += OnActiveContext;
      }

      /// <summary>
      /// Reports a preamp only when the PlatformDatabase table has a PreampMaxFreq entry that is
      /// not zero. A null dictionary, a missing table or a missing key all give false, and the
      /// entry is unboxed as double, so any other stored type throws InvalidCastException.
      /// </summary>
      private bool IsPreampPresent()
      {
         bool preamp = false;

         if (_dataDictionary != null)
         {
            Hashtable table = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            if ((table != null) && (table.Contains("PreampMaxFreq")))
            {
               double maxFreq = (double)table["PreampMaxFreq"];
               if (maxFreq == 0)
                  preamp = false;
               else
                  preamp = true;
            }
         }
         return preamp;
      }

      /// <summary>
      /// Shows or hides the internal preamp branch and the auto preamp key together, both following
      /// IsPreampPresent, so either both are visible or neither is.
      /// </summary>
      private void InternalPreampUpdate()
      {
         // Update visibility
         bool visible = IsPreampPresent();
         if (!visible)
         {
            m_intPreamp.Visible = false;
            m_rangeAutoPreamp.Visible = false;
         }
         else
         {
            m_intPreamp.Visible = true;
            m_rangeAutoPreamp.Visible = true;
         }
      }

      #endregion Constructors

      #region User Interface Updates

      /// <summary>
      /// Update any soft key data based on range
      /// </summary>
      private void UpdateContext()
      {
         // Update displayed ranges
         IEnumParameter displayScanTable = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.DisplayScanTable);
         // A value outside the three listed cases matches no branch and leaves the supplemental
         // text as it was.
         switch ((DisplayScanTable)displayScanTable.Value)
         {
            case DisplayScanTable.Range1_5:
               m_displayScanTable.SetMultilineSupplemental(SoftpanelResources.Range1_5);
               break;
            case DisplayScanTable.Range6_10:
               m_displayScanTable.SetMultilineSupplemental(SoftpanelResources.Range6_10);
               break;
            case DisplayScanTable.RangeOff:
               m_displayScanTable.SetMultilineSupplemental(SoftpanelResources.Range_Off);
               break;
         }

         // Update range specific softkeys
         IIntParameter selectedRange = _dataDictionary[NameStrings.SelectedRange] as IIntParameter;
         // If SelectedRange is missing, nothing below runs and every key keeps its previous
         // binding.
         if (selectedRange != null)
         {
            // Range State
            int range = selectedRange.Value - 1;
            // range is the 0-based index: selecting Range 3 gives Value 3 and index 2, so every
            // key below binds to element 2 of its array. This relies on the parameter staying
            // within the 1 to 10 the selector offers.
            IBooleanParameterArray rangeState = _dataDictionary[NameStrings.RangeState] as IBooleanParameterArray;
            if (rangeState != null)
            {
               m_rangeState.SelectedBooleanParameter = rangeState[range];
            }

            // Range Start Frequency
            IFrequencyParameterArray startFreq = _dataDictionary[NameStrings.RangeStartFreq] as IFrequencyParameterArray;
            if (startFreq != null)
            {
               m_startFreq.SelectedDataParameter = startFreq[range];
            }

            // Range Stop Frequency
            IFrequencyParameterArray stopFreq = _dataDictionary[NameStrings.RangeStopFreq] as IFrequencyParameterArray;
            if (stopFreq != null)
            {
               m_stopFreq.SelectedDataParameter = stopFreq[range];
            }

            // Range RBW
            IFrequencyParameterArray rangeRBW = _dataDictionary[NameStrings.RangeRBW] as IFrequencyParameterArray;
            if (rangeRBW != null)
            {
               m_resBW.SelectedDataParameter = rangeRBW[range];
            }

            // Range RBW Mode
            IBooleanParameterArray rangeRBWMode = _dataDictionary[NameStrings.RangeRBWMode] as IBooleanParameterArray;
            if (rangeRBWMode != null)
            {
               m_resBW.SelectedBooleanParameter = rangeRBWMode[range];
               // BinaryToggle is copied from the mode value as well as binding the parameter, so
               // the key's Auto/Man side matches the new range right after a switch.
               m_resBW.BinaryToggle = rangeRBWMode[range].Value;
            }

            // Each optional key is bound only if it was created. Unlike the checks above, the
            // arrays inside these blocks are indexed without a null test, so the dictionary has to
            // hold them.
            if (m_scanPoints != null)
            {
               // Range Scan Points
               IIntParameterArray rangeScanPoints = _dataDictionary[NameStrings.RangeScanPoints] as IIntParameterArray;
               m_scanPoints.SelectedDataParameter = rangeScanPoints[range];

               // Range Points Mode
               IBooleanParameterArray rangeScanPointsMode = _dataDictionary[NameStrings.RangeScanPointsMode] as IBooleanParameterArray;
               m_scanPoints.SelectedBooleanParameter = rangeScanPointsMode[range];
               m_scanPoints.BinaryToggle = rangeScanPointsMode[range].Value;
            }

            if (m_scanTime != null)
            {
               ITimeParameterArray rangeScanTime = _dataDictionary[NameStrings.RangeScanTime] as ITimeParameterArray;
               m_scanTime.SelectedDataParameter = rangeScanTime[range];
               // Range Scan Time Mode
               IBooleanParameterArray rangeScanTimeMode = _dataDictionary[NameStrings.RangeScanTimeMode] as IBooleanParameterArray;
               m_scanTime.SelectedBooleanParameter = rangeScanTimeMode[range];
               m_scanTime.BinaryToggle = rangeScanTimeMode[range].Value;
            }

            if (m_stepSize != null)
            {
               // Range Step
               IFrequencyParameterArray rangeStep = _dataDictionary[NameStrings.RangeStep] as IFrequencyParameterArray;
               m_stepSize.SelectedDataParameter = rangeStep[range];

               // Range Step Mode
               IBooleanParameterArray rangeStepMode = _dataDictionary[NameStrings.RangeStepMode] as IBooleanParameterArray;
               m_stepSize.SelectedBooleanParameter = rangeStepMode[range];
               m_stepSize.BinaryToggle = rangeStepMode[range].Value;
            }

            if (m_dwellTime != null)
            {
               // Range Dwell Time
               ITimeParameterArray rangeDwell = _dataDictionary[NameStrings.RangeMeasTime] as ITimeParameterArray;
               m_dwellTime.SelectedDataParameter = rangeDwell[range];

               // Range Dwell Mode
               IBooleanParameterArray rangeDwellMode = _dataDictionary[NameStrings.RangeMeasTimeMode] as IBooleanParameterArray;
               m_dwellTime.SelectedBooleanParameter = rangeDwellMode[range];
               m_dwellTime.BinaryToggle = rangeDwellMode[range].Value;
            }

            // Range AutoStep Mode
            IEnumParameterArray rangeAutoStep = _dataDictionary[NameStrings.RangeAutoStepMode] as IEnumParameterArray;
            IIntParameterArray rangePPRBW = _dataDictionary[NameStrings.RangePPRBW] as IIntParameterArray;
            IDoubleParameterArray rangeLogPercent = _dataDictionary[NameStrings.RangeLogPercent] as IDoubleParameterArray;

            string ruleType = "";
            string supplemental = "";

            // The mode array, and whichever value array the mode selects, are indexed without null
            // checks.
            switch ((RangeAutoStepMode)rangeAutoStep[range].Value)
            {
               case RangeAutoStepMode.PPRBW:
                  ruleType = "Points/RBW";
                  supplemental = rangePPRBW[range].FormattedValue;
                  break;

               case RangeAutoStepMode.LogPercent:
                  ruleType = "Log %";
                  supplemental = rangeLogPercent[range].FormattedValue;
                  break;
            }
            // With the Points/RBW rule and a formatted value of 5, the key reads [Points/RBW:5];
            // the Log % rule shows the RangeLogPercent value instead, and any other mode leaves
            // both strings empty, giving [:].
            m_autoStepSize.Readback1 = "[" + ruleType + ":" + supplemental + "]";

            // Range Attenuation
            IRelativeAmplitudeParameterArray rangeAtten = _dataDictionary[NameStrings.RangeAtten] as IRelativeAmplitudeParameterArray;
            if (rangeAtten != null)
            {
               m_atten.SelectedDataParameter = rangeAtten[range];
            }

            // Range Internal Preamp States
            if (IsPreampPresent())
            {
               // Read only when a preamp is present; otherwise the key is hidden by
               // InternalPreampUpdate and its text is left unchanged.
               IBooleanParameterArray rangeIntPreampState = _dataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.RangeIntPreampState);
               if (rangeIntPreampState[range].Value == false)
               {
                  m_intPreamp.SupplementalText = SoftpanelResources.Off;
               }
               else
               {
                  // Range Preamp Band
                  IEnumParameterArray rangeIntPreampBand = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.RangeIntPreampBand);
                  // An enabled preamp shows LowBand only for the LowBand value; any other band
                  // value shows FullRange.
                  m_intPreamp.SupplementalText = ((PreampBand)rangeIntPreampBand[range].Value == PreampBand.LowBand) ?
                     SoftpanelResources.LowBand : SoftpanelResources.FullRange;
               }
            }

            // Range AutoRange States
            IBooleanParameterArray rangeAutoRange = _dataDictionary[NameStrings.RangeAutorange] as IBooleanParameterArray;
            // The autorange and auto preamp keys are bound even when the preamp is absent, and
            // their arrays are not null-checked.
            m_rangeAutorange.SelectedBooleanParameter = rangeAutoRange[range];

            // Range AutoPreamp States
            IBooleanParameterArray rangeAutoPreamp = _dataDictionary[NameStrings.RangeAutoPreamp] as IBooleanParameterArray;
            m_rangeAutoPreamp.SelectedBooleanParameter = rangeAutoPreamp[range];

            // Range RF Input setting
            IEnumParameterArray rangeInput = _dataDictionary[NameStrings.RangeInput] as IEnumParameterArray;
            if (m_rfInput != null)
            {
               // The text is the enum member name; a value other than Input50 or Input1MR leaves
               // the previous text.
               switch ((RFInput)rangeInput[range].Value)
               {
                  case RFInput.Input50:
                     m_rfInput.SupplementalText = RFInput.Input50.ToString();
                     break;
                  case RFInput.Input1MR:
                     m_rfInput.SupplementalText = RFInput.Input1MR.ToString();
                     break;
               }
            }
         }

         return;
      }
      #endregion User Interface Updates

      #region On Click Response
      /// <summary>
      /// Determines the state of the other parameters before we show a message that we are
      /// not allowed to modify the Disabled buttons while we are measuring.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void OnButton_DisabledClick(object sender, EventArgs e)
      {
         // Without a message service, the click is ignored.
         IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
         if (messageService != null)
         {
            // With all three stopped flags set, the key is disabled for a configuration reason,
            // found from the sender's first label line. sender must be a SoftKey or the cast
            // throws, and if no case below matches, no message is posted.
            if (_dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsScanStopped).Value &&
                _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsFMStopped).Value &&
                _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsRemeasStopped).Value)
            {
               // The measurement has aborted, so we report the issue causing the abort.
               if (((SoftKey)sender).LabelText1 == SoftpanelResources.StepSize)
               {
                  // Checked before the Global test, so a Step Size click in zero span always
                  // reports the time-domain message first.
                  if ((ScanType)_dataDictionary.SafeGet<IEnumParameter>(NameStrings.ScanType).Value == ScanType.ZeroSpan)
                  {
                     messageService.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.FunctionNotAvailableInTimeDomain"));
                     return;
                  }
               }
               // The current step/time control value is read here, and it can differ from the
               // value that decided at construction which keys were built.
               if (((SoftKey)sender).LabelText1 == SoftpanelResources.StepSize || ((SoftKey)sender).LabelText1 == SoftpanelResources.DwellTime)
               {
                  // In Global config, StepSize and DwellTime are not applicable
                  if ((StepTimeControl)m_stepTimeControl.Value == StepTimeControl.Global)
                  {
                     messageService.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.NoStepDwell"));
                     return;
                  }
               }
               if (((SoftKey)sender).LabelText1 == SoftpanelResources.ScanTime || ((SoftKey)sender).LabelText1 == SoftpanelResources.ScanPoints)
               {
                  // In EachStepTime config, ScanTime and ScanPoints are not applicable
                  if ((StepTimeControl)m_stepTimeControl.Value == StepTimeControl.EachStepTime)
                  {
                     messageService.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.NoScanTimePoints"));
                     return;
                  }
               }
            }
            else
            {
               // The measurement is still running, so we report the current status.
               if (_dataDictionary.SafeGet<IIntParameter>(NameStrings.RangeNumberStateOn).Value > 1 &&
                   (ScanSequence)_dataDictionary.SafeGet<IEnumParameter>(NameStrings.ScanSequence).Value == ScanSequence.Swept)
               {
                  // Mirrors the enable rule in OnScanSequenceStateChanged: more than one range on
                  // in a swept sequence gets its own message, while one range or any other
                  // sequence falls through to the generic running message.
                  messageService.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.MultipleRangeScanning"));
                  return;
               }
               messageService.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.MeasurementRunning"));
            }
         }
      }

      private void OnAutorange_DisabledClick(object sender, EventArgs e)
      {
         IEnumParameter scanType = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ScanType);

         IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
         if (messageService != null)
         {
            // Posts the running message for every disabled click on the autorange keys, whatever
            // the stopped flags or scan type hold.
            messageService.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.MeasurementRunning"));
         }
      }

      /// <summary>
      /// Both InitializePanel2 and InitializePanel3 subscribe this handler, so each activation
      /// calls InternalPreampUpdate twice, which only sets the same visibility again.
      /// </summary>
      void OnActiveContext(object sender, EventArgs e)
      {
         // Update any softkeys that depend on less critical information (like data dictionary update order)
         // to be up to date for the initial startup.
         InternalPreampUpdate();
      }

      private void RangeToSA_ButtonClick(object sender, EventArgs e)
      {
         // Get the immediate action
         ImmediateAction rangeToSA = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.SelectedRangeToSA);
         // A missing action or a null callback makes the click do nothing; otherwise the callback
         // is invoked with an empty argument array.
         if (rangeToSA != null)
         {
            if (rangeToSA.CallbackDelegate != null)
            {
               rangeToSA.CallbackDelegate.DynamicInvoke(new object[] { });
            }
         }
         return;
      }

      #endregion On Click Response

      #region Data Change Response

      /// <summary>
      /// Called when the Selected Range is changed. Updates the UI
      /// </summary>
      /// <param name="sender">Object that sent the event</param>
      /// <param name="e">EventArgs</param>
      private void OnSelectedRangeChanged(object sender, EventArgs e)
      {
         // Rebinds every range key to the newly selected range's array elements.
         UpdateContext();
         return;
      }

      /// <summary>
      /// Called when the displayed range set is changed. Updates the UI
      /// </summary>
      /// <param name="sender">Object that sent the event</param>
      /// <param name="e">EventArgs</param>
      private void OnDisplayScanTableChanged(object sender, EventArgs e)
      {
         UpdateContext();
         return;
      }

      /// <summary>
      /// Called when the sequence state is updated
      /// </summary>
      /// <param name="sender">Object that sent the event</param>
      /// <param name="e">Event arguments</param>
      private void OnScanSequenceStateChanged(object sender, EventArgs e)
      {
         // If all states are at rest, then allow all controls to be changed.
         IBooleanParameterArray rangeIntPreampState = _dataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.RangeIntPreampState);
         // The preamp state and band parameters for all ten ranges are enabled or disabled
         // together with the keys.
         IEnumParameterArray rangeIntPreampBand = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.RangeIntPreampBand);
         // These entries are read with as but used without null checks, so all five have to exist
         // in the dictionary.
         IBooleanParameter isScanStopped = _dataDictionary[NameStrings.IsScanStopped] as IBooleanParameter;
         IBooleanParameter isFMStopped = _dataDictionary[NameStrings.IsFMStopped] as IBooleanParameter;
         IBooleanParameter isRemeasStopped = _dataDictionary[NameStrings.IsRemeasStopped] as IBooleanParameter;
         IIntParameter numberOfStateOnRanges = _dataDictionary[NameStrings.RangeNumberStateOn] as IIntParameter;
         IEnumParameter scanSequence = _dataDictionary[NameStrings.ScanSequence] as IEnumParameter;
         // When all three flags report stopped, nothing is measuring, so every key and parameter
         // managed here is enabled.
         if (isScanStopped.Value && isFMStopped.Value && isRemeasStopped.Value)
         {
            m_intPreamp.Enabled = true;
            m_autoStepSize.Enabled = true;

            if (m_rfInput != null)
            {
               m_rfInput.Enabled = true;
            }
            m_rangeToSA.Enabled = true;
            m_resBW.Enabled = true;

            // The loop covers indexes 0 to 9, one per selectable range, so both arrays need at
            // least ten elements.
            for (int i = 0; i < 10; i++)
            {
               rangeIntPreampState[i].Enabled = true;
               rangeIntPreampBand[i].Enabled = true;
            }
           m_rangePreset.Enabled = true;
         }
         else
         {
            // While measuring, keys stay usable only for a single running swept scan. For example,
            // a running scan with one range on and a swept sequence gives true, while two ranges
            // on, or a stopped scan with FM or remeasure still running, gives false.
            bool enable = (!isScanStopped.Value) &&
                          (numberOfStateOnRanges.Value == 1) &&
                          ((ScanSequence)scanSequence.Value == ScanSequence.Swept);

            // Start, stop, range on/off, attenuation, and the time and step keys are not changed
            // by this handler.
            m_intPreamp.Enabled = enable;
            m_autoStepSize.Enabled = enable;
            if (m_rfInput != null)
            {
               m_rfInput.Enabled = enable;
            }
            m_rangeToSA.Enabled = enable;
            m_resBW.Enabled = enable;

            for (int i = 0; i < 10; i++)
            {
               rangeIntPreampState[i].Enabled = enable;
               rangeIntPreampBand[i].Enabled = enable;
            }
            m_rangePreset.Enabled = enable;
         }
         return;
      }

      #endregion Data Change Response
   }
}
