/*
 * Handles focus arriving on the range enable and auto checkboxes of scan table ranges 6 to 8,
 * keeping the front panel softkeys in step with the focused cell. Each handler calls FocusChanged,
 * writes the range number into the shared m_selectedRange, and then brings up the Scan Table
 * softkey menu at a fixed page. If that menu is already showing, it pages forward until it reaches
 * that page; otherwise it activates a new ScanTablePanelInfo context opened at that page. Handlers
 * tied to a per-range parameter array then make that range's entry the active function's
 * SelectedObject and activate a fixed softkey from InfoList. Start and RBW use page 1, step, meas
 * time, scan points and scan time use page 2, and atten and preamp use page 3.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;

using Agilent.SA.Measurements.FrequencyScan.Acquisition;
using Agilent.SA.Measurements.FrequencyScan.Step;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FrequencyScan {
  /// <summary>
  /// ScanTableSetupControl2 is the main panel of the Scan Table panel.
  /// </summary>
  public partial class ScanTableSetupControl2 : ResultControl {

    /// <summary>
    /// m_selectedRange holds a 1-based range number and the per-range arrays are zero-based, so
    /// every lookup below subtracts one: range 6 reads m_rangeMeasTime[5]. The assignment to
    /// m_selectedRange must therefore come before those lookups. FocusChanged runs first, while
    /// m_selectedRange still holds the previously selected range.
    /// </summary>
    private void R6MeasTimeAutoChkBox_GotFocus(object sender, EventArgs e) {
      FocusChanged(sender, e);

      // make the current range the selected range for the front panel
      m_selectedRange.Value = 6;

      //handle softkeys
      if (parentView.PanelBase.CurrentContext.Title == "Scan Table") {
        // The title test uses string ==, which compares by value, so only an exact, case-sensitive
        // "Scan Table" takes this branch. The loop pages forward one step at a time and ends only
        // when CurrentPage equals 2. If the menu already shows page 2, NextPage is never called.
        while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2) {
          parentView.PanelBase.CurrentContextInfo.NextPage();
        }
        // The active function is moved only when it points at a different object. Refocusing this
        // box while its range 6 meas time entry is already selected leaves the softkey state as it
        // is.
        if (parentView.ActiveFunction.SelectedObject != m_rangeMeasTime[m_selectedRange.Value - 1]) {
          parentView.ActiveFunction.SelectedObject = m_rangeMeasTime[m_selectedRange.Value - 1];
          // The current context's InfoList[9] is the softkey paired with meas time. The explicit
          // cast throws InvalidCastException if that entry does not implement
          // IActiveFunctionSoftKeyInfo.
          parentView.PanelBase.CurrentContextInfo.ActiveFunction =
            (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[9];
        }
      }
      else {
        // When another menu is showing, a new Scan Table context is built with parentView as its
        // only argument and 2 as the page to open, so this branch needs no paging loop.
        parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo),
                                                                    new object[] { parentView }, 2));
        // This check runs after SetContext, so CurrentContextInfo is read only once the new
        // context is in place.
        if (parentView.ActiveFunction.SelectedObject != m_rangeMeasTime[m_selectedRange.Value - 1]) {
          parentView.ActiveFunction.SelectedObject = m_rangeMeasTime[m_selectedRange.Value - 1];
          parentView.PanelBase.CurrentContextInfo.ActiveFunction =
            (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[9];
        }
      }
    }

    /// <summary>
    /// This handler follows the same two-branch flow as the meas time handler on page 2, but binds
    /// m_rangeScanPoints and softkey InfoList[10].
    /// </summary>
    private void R6ScanPointsAutoChkBox_GotFocus(object sender, EventArgs e) {
      FocusChanged(sender, e);

      // make the current range the selected range for the front panel
      m_selectedRange.Value = 6;

      //handle softkeys
      if (parentView.PanelBase.CurrentContext.Title == "Scan Table") {
        while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2) {
          parentView.PanelBase.CurrentContextInfo.NextPage();
        }
        // With m_selectedRange at 6, the lookup reads m_rangeScanPoints[5]. The same element is
        // compared, assigned and left selected.
        if (parentView.ActiveFunction.SelectedObject != m_rangeScanPoints[m_selectedRange.Value - 1]) {
          parentView.ActiveFunction.SelectedObject = m_rangeScanPoints[m_selectedRange.Value - 1];
          parentView.PanelBase.CurrentContextInfo.ActiveFunction =
            (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];
        }
      }
      else {
        parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo),
                                                                    new object[] { parentView }, 2));
        if (parentView.ActiveFunction.SelectedObject != m_rangeScanPoints[m_selectedRange.Value - 1]) {
          parentView.ActiveFunction.SelectedObject = m_rangeScanPoints[m_selectedRange.Value - 1];
          parentView.PanelBase.CurrentContextInfo.ActiveFunction =
            (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];
        }
      }
    }

    /// <summary>
    /// This handler shares page 2 and InfoList[9] with the meas time handler and differs only in
    /// its array, m_rangeScanTime. The two boxes are therefore told apart by SelectedObject, not by
    /// the softkey that ends up active.
    /// </summary>
    private void R6ScanTimeAutoChkBox_GotFocus(object sender, EventArgs e) {
      FocusChanged(sender, e);

      // make the current range the selected range for the front panel
      m_selectedRange.Value = 6;

      //handle softkeys
      if (parentView.PanelBase.CurrentContext.Title == "Scan Table") {
        while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2) {
          parentView.PanelBase.CurrentContextInfo.NextPage();
        }
        // Range 6 maps to m_rangeScanTime[5].
        if (parentView.ActiveFunction.SelectedObject != m_rangeScanTime[m_selectedRange.Value - 1]) {
          parentView.ActiveFunction.SelectedObject = m_rangeScanTime[m_selectedRange.Value - 1];
          parentView.PanelBase.CurrentContextInfo.ActiveFunction =
            (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[9];
        }
      }
      else {
        parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo),
                                                                    new object[] { parentView }, 2));
        if (parentView.ActiveFunction.SelectedObject != m_rangeScanTime[m_selectedRange.Value - 1]) {
          parentView.ActiveFunction.SelectedObject = m_rangeScanTime[m_selectedRange.Value - 1];
          parentView.PanelBase.CurrentContextInfo.ActiveFunction =
            (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[9];
        }
      }
    }

    /// <summary>
    /// This handler only records range 6 and shows page 3. Unlike the page 1 and page 2 handlers,
    /// it sets neither SelectedObject nor ActiveFunction itself.
    /// </summary>
    private void R6AttenAutoChkBox_GotFocus(object sender, EventArgs e) {
      FocusChanged(sender, e);

      // make the current range the selected range for the front panel
      m_selectedRange.Value = 6;

      //handle softkeys
      if (parentView.PanelBase.CurrentContext.Title == "Scan Table") {
        // Paging stops once CurrentPage reads 3; starting from page 1 that takes two NextPage
        // calls.
        while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3) {
          parentView.PanelBase.CurrentContextInfo.NextPage();
        }
      }
      else {
        // Here the Scan Table context opens directly at page 3, with no active function chosen
        // afterwards.
        parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo),
                                                                    new object[] { parentView }, 3));
      }
    }

    /// <summary>
    /// This handler repeats the range 6 atten handler step for step: record range 6, then reach
    /// page 3 by paging or by a new context.
    /// </summary>
    private void R6PreampAutoChkBox_GotFocus(object sender, EventArgs e) {
      FocusChanged(sender, e);

      // make the current range the selected range for the front panel
      m_selectedRange.Value = 6;

      //handle softkeys
      if (parentView.PanelBase.CurrentContext.Title == "Scan Table") {
        while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3) {
          parentView.PanelBase.CurrentContextInfo.NextPage();
        }
      }
      else {
        parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo),
                                                                    new object[] { parentView }, 3));
      }
    }

    /// <summary>
    /// Focus on the range 7 box itself selects that range's start parameter. m_selectedRange
    /// becomes 7, so m_rangeStart[6] is bound, on page 1 with InfoList[3] as the active softkey.
    /// </summary>
    private void Range7ChkBox_GotFocus(object sender, EventArgs e) {
      FocusChanged(sender, e);

      // make the current range the selected range for the front panel
      m_selectedRange.Value = 7;

      //handle softkeys
      if (parentView.PanelBase.CurrentContext.Title == "Scan Table") {
        // Because the target is page 1, a menu sitting on page 2 or 3 keeps calling NextPage until
        // CurrentPage reads 1.
        while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1) {
          parentView.PanelBase.CurrentContextInfo.NextPage();
        }
        // 7 - 1 gives index 6 into m_rangeStart.
        if (parentView.ActiveFunction.SelectedObject != m_rangeStart[m_selectedRange.Value - 1]) {
          parentView.ActiveFunction.SelectedObject = m_rangeStart[m_selectedRange.Value - 1];
          parentView.PanelBase.CurrentContextInfo.ActiveFunction =
            (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[3];
        }
      }
      else {
        // A new context opened at page 1 replaces whichever menu was active before the start entry
        // is bound.
        parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo),
                                                                    new object[] { parentView }, 1));
        if (parentView.ActiveFunction.SelectedObject != m_rangeStart[m_selectedRange.Value - 1]) {
          parentView.ActiveFunction.SelectedObject = m_rangeStart[m_selectedRange.Value - 1];
          parentView.PanelBase.CurrentContextInfo.ActiveFunction =
            (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[3];
        }
      }
    }

    /// <summary>
    /// This handler also targets page 1 and shares that page with the range start handler. It binds
    /// m_rangeRBW[6] and activates InfoList[5] instead of InfoList[3].
    /// </summary>
    private void R7RBWAutoChkBox_GotFocus(object sender, EventArgs e) {
      FocusChanged(sender, e);

      // make the current range the selected range for the front panel
      m_selectedRange.Value = 7;

      //handle softkeys
      if (parentView.PanelBase.CurrentContext.Title == "Scan Table") {
        while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1) {
          parentView.PanelBase.CurrentContextInfo.NextPage();
        }
        // Only a different SelectedObject triggers the change of active softkey to index 5.
        if (parentView.ActiveFunction.SelectedObject != m_rangeRBW[m_selectedRange.Value - 1]) {
          parentView.ActiveFunction.SelectedObject = m_rangeRBW[m_selectedRange.Value - 1];
          parentView.PanelBase.CurrentContextInfo.ActiveFunction =
            (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[5];
        }
      }
      else {
        parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo),
                                                                    new object[] { parentView }, 1));
        if (parentView.ActiveFunction.SelectedObject != m_rangeRBW[m_selectedRange.Value - 1]) {
          parentView.ActiveFunction.SelectedObject = m_rangeRBW[m_selectedRange.Value - 1];
          parentView.PanelBase.CurrentContextInfo.ActiveFunction =
            (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[5];
        }
      }
    }

    /// <summary>
    /// This handler moves to page 2 and binds m_rangeStep[6]. Its softkey is InfoList[10], the same
    /// index the scan points handlers activate on that page.
    /// </summary>
    private void R7StepAutoChkBox_GotFocus(object sender, EventArgs e) {
      FocusChanged(sender, e);

      // make the current range the selected range for the front panel
      m_selectedRange.Value = 7;

      //handle softkeys
      if (parentView.PanelBase.CurrentContext.Title == "Scan Table") {
        while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2) {
          parentView.PanelBase.CurrentContextInfo.NextPage();
        }
        // Range 7 reads m_rangeStep[6].
        if (parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1]) {
          parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
          parentView.PanelBase.CurrentContextInfo.ActiveFunction =
            (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];
        }
      }
      else {
        // The step parameter lives on page 2, so the new context opens there.
        parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo),
                                                                    new object[] { parentView }, 2));
        if (parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1]) {
          parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
          parentView.PanelBase.CurrentContextInfo.ActiveFunction =
            (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];
        }
      }
    }

    /// <summary>
    /// This is the range 7 form of the meas time handler: index 6 of m_rangeMeasTime, page 2,
    /// InfoList[9].
    /// </summary>
    private void R7MeasTimeAutoChkBox_GotFocus(object sender, EventArgs e) {
      FocusChanged(sender, e);

      // make the current range the selected range for the front panel
      m_selectedRange.Value = 7;

      //handle softkeys
      if (parentView.PanelBase.CurrentContext.Title == "Scan Table") {
        while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2) {
          parentView.PanelBase.CurrentContextInfo.NextPage();
        }
        // Index 6 is compared before any assignment, so repeat focus events on this box do not
        // touch the active function.
        if (parentView.ActiveFunction.SelectedObject != m_rangeMeasTime[m_selectedRange.Value - 1]) {
          parentView.ActiveFunction.SelectedObject = m_rangeMeasTime[m_selectedRange.Value - 1];
          parentView.PanelBase.CurrentContextInfo.ActiveFunction =
            (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[9];
        }
      }
      else {
        parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo),
                                                                    new object[] { parentView }, 2));
        if (parentView.ActiveFunction.SelectedObject != m_rangeMeasTime[m_selectedRange.Value - 1]) {
          parentView.ActiveFunction.SelectedObject = m_rangeMeasTime[m_selectedRange.Value - 1];
          parentView.PanelBase.CurrentContextInfo.ActiveFunction =
            (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[9];
        }
      }
    }

    /// <summary>
    /// This handler binds m_rangeScanPoints[6] on page 2 and activates softkey index 10.
    /// </summary>
    private void R7ScanPointsAutoChkBox_GotFocus(object sender, EventArgs e) {
      FocusChanged(sender, e);

      // make the current range the selected range for the front panel
      m_selectedRange.Value = 7;

      //handle softkeys
      if (parentView.PanelBase.CurrentContext.Title == "Scan Table") {
        while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2) {
          parentView.PanelBase.CurrentContextInfo.NextPage();
        }
        // 7 - 1 = 6 selects the scan points entry for range 7.
        if (parentView.ActiveFunction.SelectedObject != m_rangeScanPoints[m_selectedRange.Value - 1]) {
          parentView.ActiveFunction.SelectedObject = m_rangeScanPoints[m_selectedRange.Value - 1];
          parentView.PanelBase.CurrentContextInfo.ActiveFunction =
            (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];
        }
      }
      else {
        parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo),
                                                                    new object[] { parentView }, 2));
        if (parentView.ActiveFunction.SelectedObject != m_rangeScanPoints[m_selectedRange.Value - 1]) {
          parentView.ActiveFunction.SelectedObject = m_rangeScanPoints[m_selectedRange.Value - 1];
          parentView.PanelBase.CurrentContextInfo.ActiveFunction =
            (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];
        }
      }
    }

    /// <summary>
    /// This handler binds m_rangeScanTime[6] on page 2 with InfoList[9], the same softkey index as
    /// range 7 meas time.
    /// </summary>
    private void R7ScanTimeAutoChkBox_GotFocus(object sender, EventArgs e) {
      FocusChanged(sender, e);

      // make the current range the selected range for the front panel
      m_selectedRange.Value = 7;

      //handle softkeys
      if (parentView.PanelBase.CurrentContext.Title == "Scan Table") {
        while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2) {
          parentView.PanelBase.CurrentContextInfo.NextPage();
        }
        // Range 7 scan time sits at index 6.
        if (parentView.ActiveFunction.SelectedObject != m_rangeScanTime[m_selectedRange.Value - 1]) {
          parentView.ActiveFunction.SelectedObject = m_rangeScanTime[m_selectedRange.Value - 1];
          parentView.PanelBase.CurrentContextInfo.ActiveFunction =
            (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[9];
        }
      }
      else {
        parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo),
                                                                    new object[] { parentView }, 2));
        if (parentView.ActiveFunction.SelectedObject != m_rangeScanTime[m_selectedRange.Value - 1]) {
          parentView.ActiveFunction.SelectedObject = m_rangeScanTime[m_selectedRange.Value - 1];
          parentView.PanelBase.CurrentContextInfo.ActiveFunction =
            (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[9];
        }
      }
    }

    /// <summary>
    /// For range 7 this handler only records the range and shows page 3; it assigns no
    /// SelectedObject or ActiveFunction.
    /// </summary>
    private void R7AttenAutoChkBox_GotFocus(object sender, EventArgs e) {
      FocusChanged(sender, e);

      // make the current range the selected range for the front panel
      m_selectedRange.Value = 7;

      //handle softkeys
      if (parentView.PanelBase.CurrentContext.Title == "Scan Table") {
        // The loop ends once CurrentPage reaches 3.
        while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3) {
          parentView.PanelBase.CurrentContextInfo.NextPage();
        }
      }
      else {
        parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo),
                                                                    new object[] { parentView }, 3));
      }
    }

    /// <summary>
    /// This handler matches the range 7 atten handler: range 7 is recorded and page 3 is brought
    /// up, with no active function assigned here.
    /// </summary>
    private void R7PreampAutoChkBox_GotFocus(object sender, EventArgs e) {
      FocusChanged(sender, e);

      // make the current range the selected range for the front panel
      m_selectedRange.Value = 7;

      //handle softkeys
      if (parentView.PanelBase.CurrentContext.Title == "Scan Table") {
        while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3) {
          parentView.PanelBase.CurrentContextInfo.NextPage();
        }
      }
      else {
        parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo),
                                                                    new object[] { parentView }, 3));
      }
    }

    /// <summary>
    /// Range 8 maps to index 7 in every per-range array, so m_rangeStart must hold at least eight
    /// entries. A shorter array makes m_rangeStart[7] throw IndexOutOfRangeException before any
    /// softkey changes.
    /// </summary>
    private void Range8ChkBox_GotFocus(object sender, EventArgs e) {
      FocusChanged(sender, e);

      // make the current range the selected range for the front panel
      m_selectedRange.Value = 8;

      //handle softkeys
      if (parentView.PanelBase.CurrentContext.Title == "Scan Table") {
        // From page 2 or 3, the loop pages forward until CurrentPage reads 1.
        while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1) {
          parentView.PanelBase.CurrentContextInfo.NextPage();
        }
        // m_rangeStart[7] is the highest index read anywhere in these handlers.
        if (parentView.ActiveFunction.SelectedObject != m_rangeStart[m_selectedRange.Value - 1]) {
          parentView.ActiveFunction.SelectedObject = m_rangeStart[m_selectedRange.Value - 1];
          parentView.PanelBase.CurrentContextInfo.ActiveFunction =
            (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[3];
        }
      }
      else {
        parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo),
                                                                    new object[] { parentView }, 1));
        if (parentView.ActiveFunction.SelectedObject != m_rangeStart[m_selectedRange.Value - 1]) {
          parentView.ActiveFunction.SelectedObject = m_rangeStart[m_selectedRange.Value - 1];
          parentView.PanelBase.CurrentContextInfo.ActiveFunction =
            (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[3];
        }
      }
    }

    /// <summary>
    /// This handler binds m_rangeRBW[7] on page 1 and activates InfoList[5].
    /// </summary>
    private void R8RBWAutoChkBox_GotFocus(object sender, EventArgs e) {
      FocusChanged(sender, e);

      // make the current range the selected range for the front panel
      m_selectedRange.Value = 8;

      //handle softkeys
      if (parentView.PanelBase.CurrentContext.Title == "Scan Table") {
        while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1) {
          parentView.PanelBase.CurrentContextInfo.NextPage();
        }
        // 8 - 1 gives index 7 into m_rangeRBW.
        if (parentView.ActiveFunction.SelectedObject != m_rangeRBW[m_selectedRange.Value - 1]) {
          parentView.ActiveFunction.SelectedObject = m_rangeRBW[m_selectedRange.Value - 1];
          parentView.PanelBase.CurrentContextInfo.ActiveFunction =
            (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[5];
        }
      }
      else {
        parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo),
                                                                    new object[] { parentView }, 1));
        if (parentView.ActiveFunction.SelectedObject != m_rangeRBW[m_selectedRange.Value - 1]) {
          parentView.ActiveFunction.SelectedObject = m_rangeRBW[m_selectedRange.Value - 1];
          parentView.PanelBase.CurrentContextInfo.ActiveFunction =
            (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[5];
        }
      }
    }

    /// <summary>
    /// This handler binds m_rangeStep[7] on page 2 with softkey InfoList[10].
    /// </summary>
    private void R8StepAutoChkBox_GotFocus(object sender, EventArgs e) {
      FocusChanged(sender, e);

      // make the current range the selected range for the front panel
      m_selectedRange.Value = 8;

      //handle softkeys
      if (parentView.PanelBase.CurrentContext.Title == "Scan Table") {
        while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2) {
          parentView.PanelBase.CurrentContextInfo.NextPage();
        }
        // Index 7 of m_rangeStep is compared first, so the softkey is reassigned only on a real
        // change of selection.
        if (parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1]) {
          parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
          parentView.PanelBase.CurrentContextInfo.ActiveFunction =
            (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];
        }
      }
      else {
        parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo),
                                                                    new object[] { parentView }, 2));
        if (parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1]) {
          parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
          parentView.PanelBase.CurrentContextInfo.ActiveFunction =
            (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];
        }
      }
    }

    /// <summary>
    /// This handler binds m_rangeMeasTime[7] on page 2 with InfoList[9].
    /// </summary>
    private void R8MeasTimeAutoChkBox_GotFocus(object sender, EventArgs e) {
      FocusChanged(sender, e);

      // make the current range the selected range for the front panel
      m_selectedRange.Value = 8;

      //handle softkeys
      if (parentView.PanelBase.CurrentContext.Title == "Scan Table") {
        while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2) {
          parentView.PanelBase.CurrentContextInfo.NextPage();
        }
        // Range 8 meas time sits at index 7.
        if (parentView.ActiveFunction.SelectedObject != m_rangeMeasTime[m_selectedRange.Value - 1]) {
          parentView.ActiveFunction.SelectedObject = m_rangeMeasTime[m_selectedRange.Value - 1];
          parentView.PanelBase.CurrentContextInfo.ActiveFunction =
            (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[9];
        }
      }
      else {
        parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo),
                                                                    new object[] { parentView }, 2));
        if (parentView.ActiveFunction.SelectedObject != m_rangeMeasTime[m_selectedRange.Value - 1]) {
          parentView.ActiveFunction.SelectedObject = m_rangeMeasTime[m_selectedRange.Value - 1];
          parentView.PanelBase.CurrentContextInfo.ActiveFunction =
            (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[9];
        }
      }
    }

    /// <summary>
    /// This handler binds m_rangeScanPoints[7] on page 2 and activates softkey index 10.
    /// </summary>
    private void R8ScanPointsAutoChkBox_GotFocus(object sender, EventArgs e) {
      FocusChanged(sender, e);

      // make the current range the selected range for the front panel
      m_selectedRange.Value = 8;

      //handle softkeys
      if (parentView.PanelBase.CurrentContext.Title == "Scan Table") {
        while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2) {
          parentView.PanelBase.CurrentContextInfo.NextPage();
        }
        // 8 - 1 selects index 7 of m_rangeScanPoints.
        if (parentView.ActiveFunction.SelectedObject != m_rangeScanPoints[m_selectedRange.Value - 1]) {
          parentView.ActiveFunction.SelectedObject = m_rangeScanPoints[m_selectedRange.Value - 1];
          parentView.PanelBase.CurrentContextInfo.ActiveFunction =
            (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];
        }
      }
      else {
        parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo),
                                                                    new object[] { parentView }, 2));
        if (parentView.ActiveFunction.SelectedObject != m_rangeScanPoints[m_selectedRange.Value - 1]) {
          parentView.ActiveFunction.SelectedObject = m_rangeScanPoints[m_selectedRange.Value - 1];
          parentView.PanelBase.CurrentContextInfo.ActiveFunction =
            (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];
        }
      }
    }

    /// <summary>
    /// This handler binds m_rangeScanTime[7] on page 2 with InfoList[9]. Like the other handlers,
    /// it writes m_selectedRange before the page or context changes.
    /// </summary>
    private void R8ScanTimeAutoChkBox_GotFocus(object sender, EventArgs e) {
      FocusChanged(sender, e);

      // make the current range the selected range for the front panel
      m_selectedRange.Value = 8;

      //handle softkeys
      if (parentView.PanelBase.CurrentContext.Title == "Scan Table") {
        while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2) {
          parentView.PanelBase.CurrentContextInfo.NextPage();
        }
        // Range 8 scan time is read at index 7.
        if (parentView.ActiveFunction.SelectedObject != m_rangeScanTime[m_selectedRange.Value - 1]) {
          parentView.ActiveFunction.SelectedObject = m_rangeScanTime[m_selectedRange.Value - 1];
          parentView.PanelBase.CurrentContextInfo.ActiveFunction =
            (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[9];
        }
      }
      else {
        // This branch opens a new Scan Table context at page 2 before the scan time entry is
        // bound.
        parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo),
                                                                    new object[] { parentView }, 2));
        if (parentView.ActiveFunction.SelectedObject != m_rangeScanTime[m_selectedRange.Value - 1]) {
          parentView.ActiveFunction.SelectedObject = m_rangeScanTime[m_selectedRange.Value - 1];
          parentView.PanelBase.CurrentContextInfo.ActiveFunction =
            (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[9];
        }
      }
    }
  }
}
