/*
 * Builds the limit-line table editor menu. The keys set up by the base constructor form the first
 * page, and a second page lets the user copy another limit into the selected one, build the limit
 * from a trace, open the offset panel, or fit the frequency axis to the limit's points. The copy
 * and build keys launch LimitImmediateActionPanelInfo with a label list and a callback, and the
 * callback passes the chosen index to the shared LimitFunctionality object. ConnectEvents turns on
 * the selected limit's display, limit testing and the limit's trace, then marks the table as in
 * use through the LimitsTableEditorState flag and starts listening for new panels. Creating a
 * panel outside the limit-editing family, or disconnecting this panel, makes DisconnectTable clear
 * both the flag and the listener.
 */
using System;
using Agilent.SA.Annotation;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
      using LimitLines = Agilent.SA.Measurements.FrequencyScan.LimitLines;
      public class LimitTableEditPanelInfo : TableEditorPanelInfo
      {
            /// <summary>
            /// Labels for the six limits shown in the copy-from list.
            /// </summary>
            private string[] _limitKeyNames;
            /// <summary>
            /// Labels for the three traces shown in the build-from list.
            /// </summary>
            private string[] _traceKeyNames;

            // menus
            protected IBranchSoftKeyInfo m_copyFrom;
            protected IBranchSoftKeyInfo m_buildFrom;
            protected IBranchSoftKeyInfo m_offset;
            protected IImmediateActionSoftKeyInfo m_scaleXAxis;

            /// <summary>
            /// To initialize this panel, we need the following parameters: boolean for table editor, table editor control, x name, y1 name, and a prefix for the label.
            /// </summary>
            /// <param name="data"></param>
            /// <param name="args"></param>
            public LimitTableEditPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data, object[] args)
                  : base(data, args)
            {
                  // Page 1
                  AddPageBreak();
                  // The page break puts the copy, build, offset and scale keys on a second page.
                  // AddHelpMapID must run after InitializePanel2 because it sets help contexts on
                  // the keys that method creates, and it would throw on any key still null.
                  InitializePanel2();
                  AddHelpMapID();
            }

            #region Initialization

            private void InitializePanel2()
            {
                  if (_limitKeyNames == null)
                  {
                        // One label per limit line, each numbered from 1 to match the numbering of
                        // the select-limit key in LimitsPanelInfo.
                        _limitKeyNames = new string[6];
                        _limitKeyNames[0] = string.Format(SoftpanelResources.LimitFormat, 1);
                        _limitKeyNames[1] = string.Format(SoftpanelResources.LimitFormat, 2);
                        _limitKeyNames[2] = string.Format(SoftpanelResources.LimitFormat, 3);
                        _limitKeyNames[3] = string.Format(SoftpanelResources.LimitFormat, 4);
                        _limitKeyNames[4] = string.Format(SoftpanelResources.LimitFormat, 5);
                        _limitKeyNames[5] = string.Format(SoftpanelResources.LimitFormat, 6);
                  }
                  m_copyFrom = AddBranchKey(BranchStyle.ScrollingPanelChange, SoftpanelResources.CopyfromLimit);
                  // The activation arguments are the title, a number equal to this key's help
                  // context, the label list, the callback that receives the user's choice, and
                  // this panel. CopyFromLimit then copies into the currently selected limit.
                  m_copyFrom.BranchContext = new SoftPanelActivationInfo(typeof(LimitImmediateActionPanelInfo),
                        new object[] { SoftpanelResources.CopyFromTitle, 47579, _limitKeyNames, new LimitImmediateActionPanelInfo.delegate_int(CopyFromLimit), this });
                  m_copyFrom.Position = 0;

                  if (_traceKeyNames == null)
                  {
                        _traceKeyNames = new string[3];
                        _traceKeyNames[0] = string.Format(SoftpanelResources.TraceFormat, 1);
                        _traceKeyNames[1] = string.Format(SoftpanelResources.TraceFormat, 2);
                        _traceKeyNames[2] = string.Format(SoftpanelResources.TraceFormat, 3);
                  }
                  m_buildFrom = AddBranchKey(BranchStyle.ScrollingPanelChange, SoftpanelResources.BuildfromTrace);
                  // Same argument layout as the copy-from key, with the trace labels and
                  // BuildFromTrace as the callback.
                  m_buildFrom.BranchContext = new SoftPanelActivationInfo(typeof(LimitImmediateActionPanelInfo),
                        new object[] { SoftpanelResources.BuildFromTitle, 47580, _traceKeyNames, new LimitImmediateActionPanelInfo.delegate_int(BuildFromTrace), this });
                  m_buildFrom.Position = 1;

                  m_offset = AddBranchKey(BranchStyle.PanelLaunch, SoftpanelResources.Offset);
                  // The offset panel receives this panel as its only argument.
                  m_offset.BranchContext = new SoftPanelActivationInfo(typeof(LimitOffsetPanelInfo),
                        new object[] { this });
                  m_offset.Position = 2;

                  // Handled directly by OnScaleXAxisClick instead of opening another panel.
                  m_scaleXAxis = AddImmediateActionKey(ImmediateActionStyle.DeleteAfterFeedback, SoftpanelResources.ScaleXAxis);
                  m_scaleXAxis.Click += OnScaleXAxisClick;
                  m_scaleXAxis.Position = 3;
            }

            /// <summary>
            /// Add help map ID for all the softkeys
            /// </summary>
            private void AddHelpMapID()
            {
                  HelpContext = 47573;            // Page 1
                  // m_Navigate, m_SoftkeyOne, m_SoftkeyTwo, m_InsertPoint and m_DeletePoint belong
                  // to the base table-editor panel, so they must already exist when the
                  // constructor reaches this method.
                  m_Navigate.HelpContext = 47574;
                  m_SoftkeyOne.HelpContext = 47575;
                  m_SoftkeyTwo.HelpContext = 47576;
                  m_InsertPoint.HelpContext = 47577;
                  m_DeletePoint.HelpContext = 47578;
                  m_copyFrom.HelpContext = 47579;           // Page 2
                  m_buildFrom.HelpContext = 47580;
                  m_offset.HelpContext = 47581;
                  m_scaleXAxis.HelpContext = 47585;
            }
            #endregion Initialization

            /// <summary>
            /// Each check below writes a parameter only when it is off, so settings that are
            /// already on are left as they are.
            /// </summary>
            protected override void ConnectEvents()
            {
                  // Need to see
                  // 1. Display is on for the corresponding limit line
                  // 2. Limit test is on
                  // 3. Trace is on for the corresponding trace
                  // 4. If it is not relative to RL, the limit follows the amplitude unit

                  int index = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value - 1;
                  // SelectedLimit is 1-based, so index is the 0-based array position; for example,
                  // limit 3 reads element 2.
                  IBooleanParameter limitDisplay = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitDisplay")[index];
                  if (!limitDisplay.Value)
                  {
                        limitDisplay.Value = true;
                  }
                  IBooleanParameter limitTest = _dataDictionary.SafeGet<IBooleanParameter>("LimitTest");
                  if (!limitTest.Value)
                  {
                        limitTest.Value = true;
                  }
                  // LimitTrace holds the 1-based trace that the limit applies to. Subtracting 1
                  // gives the Trace Display element to switch on, so the trace under test is
                  // visible.
                  int limitTrace = (int)_dataDictionary.SafeGet<IIntParameterArray>("LimitTrace")[index].Value - 1;
                  IBooleanParameterArray traceDisplay = _dataDictionary.SafeGet<IBooleanParameterArray>("Trace Display");
                  if (!traceDisplay[limitTrace].Value)
                  {
                        traceDisplay[limitTrace].Value = true;
                  }

                  // Set the amplitude unit, the "enable parameter" does not work for SourceGrid
                  IBooleanParameter tableOutOfView = _dataDictionary.SafeGet<IBooleanParameter>("LimitsTableEditorState");
                  // A false flag means no table session is active yet, so the units are applied
                  // and ConnectTable starts the session. If the flag is already true, this whole
                  // block is skipped, including the unit update.
                  if (tableOutOfView.Value==false)                  // table is in view
                  {
                        IListParameterArray arrayY = _dataDictionary.SafeGet<IListParameterArray>("LimitUpper");
                        IAmplitudeUnitParameter yUnit = _dataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
                        IImpedanceParameter imp = _dataDictionary.SafeGet<IImpedanceParameter>("Impedance");
                        IBooleanParameterArray relToRl = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitRelToRL");

                        for (int i = 0; i < arrayY.Size; i++)
                        {
                              // Limits relative to RL keep their own units; only absolute upper
                              // limits take the current Y axis unit and impedance.
                              if (!relToRl[i].Value)
                              {
                                    // Only set these parameters if relative to RL is off
                                    IAmplitudeParameter amp = arrayY[i].ElementType as IAmplitudeParameter;
                                    amp.AmplitudeUnit = yUnit;
                                    amp.Impedance = imp;
                              }
                        }
                        // Need to reset the unit when the parent panel is disposed (rebuild this page)
                        ConnectTable();
                  }

                  // The base call runs after the flag and the units have been set.
                  base.ConnectEvents();
            }

            /// <summary>
            /// DisconnectTable runs only when the container exists and its current panel is not a
            /// TermPanelInfo. Moving to a TermPanelInfo therefore keeps the table session and its
            /// handler in place.
            /// </summary>
            protected override void DisconnectEvents()
            {
                  // Need to redo _parentControl as the menu info is always created/disposed
                  SoftPanelContainer sp = ParentControl as SoftPanelContainer;
                  if (sp != null && sp.CurrentContextInfo.GetType() != typeof(TermPanelInfo))   // corner case after pressing Preset...
                        DisconnectTable();

                  base.BaseDisconnectEvents();      // in Base class (TableEditorPanelInfo), base = the next level up (SoftPanelInfo)
            }

            /// <summary>
            /// Fires for every panel the container creates while the session is active; creating
            /// any panel outside the limit-editing family ends the session.
            /// </summary>
            private void SoftPanelContainer_PanelInfoCreated(object sender, PanelInfoCreatedEventArgs ea)
            {
                  if (!IsLimitTableEditPanel(ea.SoftPanelInfo))
                  {
                        DisconnectTable();
                  }
            }

            /// <summary>
            /// Fits the frequency axis to the selected limit using its first and last X points; an
            /// empty limit leaves the axis unchanged.
            /// </summary>
            private void OnScaleXAxisClick(object sender, EventArgs e)
            {
                  int index = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value - 1;
                  double[] _value = _dataDictionary.SafeGet<IListParameterArray>("LimitX")[index].Value.ToArray<double>();
                  if (_value.Length == 0)
                  {
                        return;
                  }
                  double min = _value[0];
                  double max = _value[_value.Length - 1];
                  IFrequencyParameter cf = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency UI");
                  IFrequencyParameter span = _dataDictionary.SafeGet<IFrequencyParameter>("Span");
                  double currMin = cf.Value - span.Value / 2;
                  double currMax = cf.Value + span.Value / 2;
                  // When the first and last X are equal, the current window is only widened to
                  // include that point. For example, a 50 MHz limit with a 60–80 MHz view gives
                  // 50–80 MHz, so centre 65 MHz and span 30 MHz; a point already inside the view
                  // changes nothing.
                  if (min == max)
                  {
                        if (currMin > min)
                              currMin = min;
                        if (currMax < max)
                              currMax = max;
                  }
                  else
                  {
                        // Otherwise the view becomes the limit's extent plus 12.5% of its width on
                        // each side. For example, points from 100 MHz to 200 MHz give 87.5–212.5
                        // MHz, so centre 150 MHz and span 125 MHz.
                        double range = Math.Abs(max - min) * 0.125;
                        currMin = min - range;
                        currMax = max + range;
                  }
                  cf.Value = (currMin + currMax) * 0.5;
                  span.Value = currMax - currMin;
            }

            #region Private methods

            /// <summary>
            /// Starts the table session by subscribing to panel creation and setting
            /// LimitsTableEditorState to true. It requires ParentControl to be a
            /// SoftPanelContainer. Because of the flag check, a repeated call while the flag is
            /// true does not add the handler a second time.
            /// </summary>
            internal void ConnectTable()
            {
                 if (_dataDictionary.SafeGet<IBooleanParameter>("LimitsTableEditorState").Value == false)
                  {
                         (ParentControl as SoftPanelContainer).PanelInfoCreated += SoftPanelContainer_PanelInfoCreated;
                         _dataDictionary.SafeGet<IBooleanParameter>("LimitsTableEditorState").Value = true;
                   }
            }

            /// <summary>
            /// Ends the session: it unsubscribes, clears the flag and clears the active function's
            /// selected object. It does nothing when the flag is already false, so DisconnectEvents
            /// and the panel-created handler can both call it without unsubscribing twice.
            /// </summary>
            internal void DisconnectTable()
            {
                 if (_dataDictionary.SafeGet<IBooleanParameter>("LimitsTableEditorState").Value==true )
                  {
                        (ParentControl as SoftPanelContainer).PanelInfoCreated -= SoftPanelContainer_PanelInfoCreated;
                        _dataDictionary.SafeGet<IBooleanParameter>("LimitsTableEditorState").Value = false;
                    (ParentControl as SoftPanelContainer).ActiveFunction.SelectedObject = null;
                  }
            }

            /// <summary>
            /// Panels that count as part of limit editing; creating any of these keeps the table
            /// session open.
            /// </summary>
            private static bool IsLimitTableEditPanel(SoftPanelInfo spi)
            {
                  return (spi is LimitTableEditPanelInfo ||
                          spi is LimitOffsetPanelInfo ||
                          spi is LimitImmediateActionPanelInfo ||
                          spi is TermPanelInfo);
            }

            /// <summary>
            /// The list index is cast to the LimitLines enum and used as the copy source, while the
            /// 1-based SelectedLimit value is the destination.
            /// </summary>
            private void CopyFromLimit(int index)
            {
                  int selectedLimit = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value;
                  _dataDictionary.SafeGet<EmiLimitUiFunctionality>("LimitFunctionality").CopyLimit(selectedLimit, (LimitLines)index);
            }

            /// <summary>
            /// Passes the 1-based selected limit and the chosen trace index unchanged to
            /// LimitFunctionality.
            /// </summary>
            private void BuildFromTrace(int index)
            {
                  int selectedLimit = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value;
                  _dataDictionary.SafeGet<EmiLimitUiFunctionality>("LimitFunctionality").BuildFromTrace(selectedLimit, index);
            }
            #endregion Private methods
      }
}
