/*
 * Builds a four-page panel of 21 On/Off softkeys, each bound to one cached enum parameter from the
 * data dictionary, and keeps which keys are enabled in step with the list sequencer's analysis
 * state. The constructor caches the parameters, builds and adds the keys in display order through
 * InitializeSoftkeys, then sets the first enabled state by calling the change handler directly.
 * UpdateSoftkeyStates is the only method here that sets Enabled: it turns every key off when the
 * meas bit map parameter is disabled, and otherwise picks keys by the active radio standard and by
 * license checks. ConnectEvents and DisconnectEvents attach and detach that handler on the two
 * parameters it reads, so the panel stays current while it is connected.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
   /// <summary>
   /// Panel description built once in the constructor; later behaviour comes only from the
   /// overridden ConnectEvents and DisconnectEvents hooks of SoftPanelInfo, which route parameter
   /// events into UpdateSoftkeyStates.
   /// </summary>
   internal class FlexCapMeasBitMapPanelInfo : SoftPanelInfo
   {
      /* Cached data from the DataDictionary */
      private ResourceManager m_ResourceManager;
      private IIntParameter m_AcquisitionActive;
      private IIntParameter m_AnalysisStepActive;
      /// <summary>
      /// Gate for the whole panel: UpdateSoftkeyStates reads only this parameter's Enabled flag,
      /// never its Value, and turns every softkey off while it is false.
      /// </summary>
      private IIntParameter m_AnalysisStepMeasBitMapActive;
      /// <summary>
      /// Its Value is cast to ListSequencerRadioStandard in UpdateSoftkeyStates to choose which of
      /// the measurement-specific keys are enabled.
      /// </summary>
      private IEnumParameter m_AcqActiveRadioStandard;
      /// <summary>
      /// Each of the enum parameters from here down is bound to exactly one softkey through
      /// SelectedEnumParameter in InitializeSoftkeys, pairing field and key one to one.
      /// </summary>
      private IEnumParameter m_BasicTransmitPowerState;
      private IEnumParameter m_BasicPhaseFreqErrorState;
      private IEnumParameter m_BasicDiscretePAvTState;
      private IEnumParameter m_BasicIqDataState;
      private IEnumParameter m_PvtState;
      private IEnumParameter m_OrfsState;
      private IEnumParameter m_GmskPferState;
      private IEnumParameter m_EdgeEvmState;
      private IEnumParameter m_AcpState;
      private IEnumParameter m_SemState;
      private IEnumParameter m_ObwState;
      private IEnumParameter m_ModAccState;
      private IEnumParameter m_QpskEvmState;
      private IEnumParameter m_CdpState;
      private IEnumParameter m_PhaseDisconState;
      private IEnumParameter m_LoopbackBerState;
      private IEnumParameter m_BtIbemState;
      private IEnumParameter m_BtIbspState;
      private IEnumParameter m_MimoEvmState;
      private IEnumParameter m_BasicEvmState;
      private IEnumParameter m_BasicPSDState;

      /// <summary>
      /// Assigned only in InitializeSoftkeys; UpdateSoftkeyStates dereferences every one of them,
      /// so it must not run before InitializeSoftkeys has finished.
      /// </summary>
      private IRotarySoftKeyInfo m_BasicTransmitPowerSoftkey;
      private IRotarySoftKeyInfo m_BasicPhaseFreqErrorSoftkey;
      private IRotarySoftKeyInfo m_BasicDiscretePAvTSoftkey;
      private IRotarySoftKeyInfo m_BasicIqDataSoftkey;
      private IRotarySoftKeyInfo m_PvtSoftkey;
      private IRotarySoftKeyInfo m_OrfsSoftkey;
      private IRotarySoftKeyInfo m_GmskPferSoftkey;
      private IRotarySoftKeyInfo m_EdgeEvmSoftkey;
      private IRotarySoftKeyInfo m_AcpSoftkey;
      private IRotarySoftKeyInfo m_SemSoftkey;
      private IRotarySoftKeyInfo m_ObwSoftkey;
      private IRotarySoftKeyInfo m_ModAccSoftkey;
      private IRotarySoftKeyInfo m_QpskEvmSoftkey;
      private IRotarySoftKeyInfo m_CdpSoftkey;
      private IRotarySoftKeyInfo m_PhaseDisconSoftkey;
      private IRotarySoftKeyInfo m_LoopbackBerSoftkey;
      private IRotarySoftKeyInfo m_BtIbemSoftKey;
      private IRotarySoftKeyInfo m_BtIbspSoftKey;
      private IRotarySoftKeyInfo m_MimoEvmSoftkey;
      private IRotarySoftKeyInfo m_BasicEvmSoftkey;
      private IRotarySoftKeyInfo m_BasicPSDSoftkey;

      /// <summary>
      /// Constructor
      /// </summary>
      public FlexCapMeasBitMapPanelInfo(IDataDictionary dd)
         : base(dd)
      {
         // ResourceManager looks up resources by this type's full name in its assembly; GetString
         // then returns text for the current UI culture, and returns null for a key it cannot
         // find.
         m_ResourceManager = new ResourceManager(typeof(FlexCapMeasBitMapPanelInfo));
         //cache the data dictionary values
         m_AcquisitionActive = dd.SafeGet<IIntParameter>("List Seq Acq Active");
         m_AnalysisStepActive = dd.SafeGet<IIntParameter>("List Seq Analysis Step Active");
         m_AnalysisStepMeasBitMapActive = dd.SafeGet<IIntParameter>("List Seq Analysis Step Active Meas Bit Map");
         m_AcqActiveRadioStandard = dd.SafeGet<IEnumParameter>("List Seq Active Radio Standard");
         m_BasicTransmitPowerState = dd.SafeGet<IEnumParameter>("Basic Transmit Power Active State");
         m_BasicPhaseFreqErrorState = dd.SafeGet<IEnumParameter>("Basic Phase Freq Error Active State");
         m_BasicDiscretePAvTState = dd.SafeGet<IEnumParameter>("Basic Discrete PAvT Active State");
         m_BasicIqDataState = dd.SafeGet<IEnumParameter>("Basic IQ Data Active State");
         m_PvtState = dd.SafeGet<IEnumParameter>("Pvt Active State");
         m_OrfsState = dd.SafeGet<IEnumParameter>("Orfs Active State");
         m_GmskPferState = dd.SafeGet<IEnumParameter>("Gmsk Pfer Active State");
         m_EdgeEvmState = dd.SafeGet<IEnumParameter>("Edge Evm Active State");
         m_AcpState = dd.SafeGet<IEnumParameter>("Acp Active State");
         m_SemState = dd.SafeGet<IEnumParameter>("Sem Active State");
         m_ObwState = dd.SafeGet<IEnumParameter>("Obw Active State");
         m_ModAccState = dd.SafeGet<IEnumParameter>("Mod Acc Active State");
         m_QpskEvmState = dd.SafeGet<IEnumParameter>("Qpsk Evm Active State");
         m_CdpState = dd.SafeGet<IEnumParameter>("Cdp Active State");
         m_PhaseDisconState = dd.SafeGet<IEnumParameter>("Phase Discon Active State");
         m_LoopbackBerState = dd.SafeGet<IEnumParameter>("Loopback Ber Active State");
         m_BtIbemState = dd.SafeGet<IEnumParameter>("BT Ibem Activate State");
         m_BtIbspState = dd.SafeGet<IEnumParameter>("BT Ibsp Activate State");
         m_MimoEvmState = dd.SafeGet<IEnumParameter>("Mimo Evm Active State");
         m_BasicEvmState = dd.SafeGet<IEnumParameter>("Basic EVM Active State");
         m_BasicPSDState = dd.SafeGet<IEnumParameter>("Basic PSD Active State");

         // Must run before the handler call below, because UpdateSoftkeyStates reads the softkey
         // fields that this call assigns; reversing the two lines would dereference null fields.
         InitializeSoftkeys();
         // Called directly rather than waiting for a parameter event, so the keys get their
         // correct Enabled values at construction even if no event ever fires; events are not
         // wired yet at this point.
         OnActiveMeasBitMapChanged(this, EventArgs.Empty);
         // Name identifies the panel, while Title is read from the resources and so follows the UI
         // culture.
         Name = "MeasBitMapPanel";
         Title = m_ResourceManager.GetString("MeasBitMap");
         HelpContext = 35135;
      }

      /// <summary>
      /// Method to initialize all of the softkeys and ask them to observe the active
      /// data overridden by this measurement.
      /// </summary>
      private void InitializeSoftkeys()
      {
         // Every key block below follows the same steps: create, set style and labels, add the On
         // and Off elements, bind the state parameter, set ButtonData, Position and HelpContext,
         // then Add to the panel.
         m_BasicTransmitPowerSoftkey = SoftKeyInfoFactory.CreateInstance(m_BasicTransmitPowerSoftkey);
         // In this method each Rotary key has two label lines (LabelText1 and LabelText2), and
         // each Independent key sets only LabelText1.
         m_BasicTransmitPowerSoftkey.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Rotary;
         m_BasicTransmitPowerSoftkey.LabelText1 = m_ResourceManager.GetString("BasicTransmit");
         m_BasicTransmitPowerSoftkey.LabelText2 = m_ResourceManager.GetString("Power");
         // On is always added before Off, giving every key the same two-element order mapped to
         // OnOff.On and OnOff.Off.
         m_BasicTransmitPowerSoftkey.AddElement(m_ResourceManager.GetString("On"), OnOff.On);
         m_BasicTransmitPowerSoftkey.AddElement(m_ResourceManager.GetString("Off"), OnOff.Off);
         // Binding to the cached enum parameter ties the key's selected element to that
         // parameter's On/Off value.
         m_BasicTransmitPowerSoftkey.SelectedEnumParameter = m_BasicTransmitPowerState;
         // Each key carries its own ListSequencerMeasBitMap value; no two keys in this method
         // share one.
         m_BasicTransmitPowerSoftkey.ButtonData = ListSequencerMeasBitMap.BasicPower;
         // Position counts from 0 within a page; this first page holds positions 0 to 5 before the
         // first page break.
         m_BasicTransmitPowerSoftkey.Position = 0;
         m_BasicTransmitPowerSoftkey.HelpContext = 35136;
         // Keys appear in the order they are added, so the Add calls and AddPageBreak calls
         // together set the page layout; moving a block moves the key to another page or slot.
         Add(m_BasicTransmitPowerSoftkey);

         m_BasicPhaseFreqErrorSoftkey = SoftKeyInfoFactory.CreateInstance(m_BasicPhaseFreqErrorSoftkey);
         m_BasicPhaseFreqErrorSoftkey.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Rotary;
         m_BasicPhaseFreqErrorSoftkey.LabelText1 = m_ResourceManager.GetString("BasicPhaseFreq");
         m_BasicPhaseFreqErrorSoftkey.LabelText2 = m_ResourceManager.GetString("FreqError");
         m_BasicPhaseFreqErrorSoftkey.AddElement(m_ResourceManager.GetString("On"), OnOff.On);
         m_BasicPhaseFreqErrorSoftkey.AddElement(m_ResourceManager.GetString("Off"), OnOff.Off);
         m_BasicPhaseFreqErrorSoftkey.SelectedEnumParameter = m_BasicPhaseFreqErrorState;
         m_BasicPhaseFreqErrorSoftkey.ButtonData = ListSequencerMeasBitMap.BasicPhaseFreqError;
         m_BasicPhaseFreqErrorSoftkey.Position = 1;
         m_BasicPhaseFreqErrorSoftkey.HelpContext = 35137;
         Add(m_BasicPhaseFreqErrorSoftkey);

         m_BasicDiscretePAvTSoftkey = SoftKeyInfoFactory.CreateInstance(m_BasicDiscretePAvTSoftkey);
         m_BasicDiscretePAvTSoftkey.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Rotary;
         m_BasicDiscretePAvTSoftkey.LabelText1 = m_ResourceManager.GetString("BasicDiscrete");
         m_BasicDiscretePAvTSoftkey.LabelText2 = m_ResourceManager.GetString("PAvT");
         m_BasicDiscretePAvTSoftkey.AddElement(m_ResourceManager.GetString("On"), OnOff.On);
         m_BasicDiscretePAvTSoftkey.AddElement(m_ResourceManager.GetString("Off"), OnOff.Off);
         m_BasicDiscretePAvTSoftkey.SelectedEnumParameter = m_BasicDiscretePAvTState;
         m_BasicDiscretePAvTSoftkey.ButtonData = ListSequencerMeasBitMap.BasicDiscretePAvT;
         m_BasicDiscretePAvTSoftkey.Position = 2;
         m_BasicDiscretePAvTSoftkey.HelpContext = 35277;
         Add(m_BasicDiscretePAvTSoftkey);

         m_BasicIqDataSoftkey = SoftKeyInfoFactory.CreateInstance(m_BasicIqDataSoftkey);
         m_BasicIqDataSoftkey.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Rotary;
         m_BasicIqDataSoftkey.LabelText1 = m_ResourceManager.GetString("BasicIq");
         m_BasicIqDataSoftkey.LabelText2 = m_ResourceManager.GetString("Data");
         m_BasicIqDataSoftkey.AddElement(m_ResourceManager.GetString("On"), OnOff.On);
         m_BasicIqDataSoftkey.AddElement(m_ResourceManager.GetString("Off"), OnOff.Off);
         m_BasicIqDataSoftkey.SelectedEnumParameter = m_BasicIqDataState;
         m_BasicIqDataSoftkey.ButtonData = ListSequencerMeasBitMap.BasicIqData;
         m_BasicIqDataSoftkey.Position = 3;
         m_BasicIqDataSoftkey.HelpContext = 35165;
         Add(m_BasicIqDataSoftkey);

         m_PvtSoftkey = SoftKeyInfoFactory.CreateInstance(m_PvtSoftkey);
         m_PvtSoftkey.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Rotary;
         m_PvtSoftkey.LabelText1 = m_ResourceManager.GetString("PowerVs");
         m_PvtSoftkey.LabelText2 = m_ResourceManager.GetString("Time");
         m_PvtSoftkey.AddElement(m_ResourceManager.GetString("On"), OnOff.On);
         m_PvtSoftkey.AddElement(m_ResourceManager.GetString("Off"), OnOff.Off);
         m_PvtSoftkey.SelectedEnumParameter = m_PvtState;
         m_PvtSoftkey.ButtonData = ListSequencerMeasBitMap.Pvt;
         m_PvtSoftkey.Position = 4;
         m_PvtSoftkey.HelpContext = 35139;
         Add(m_PvtSoftkey);

         m_OrfsSoftkey = SoftKeyInfoFactory.CreateInstance(m_OrfsSoftkey);
         m_OrfsSoftkey.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Rotary;
         m_OrfsSoftkey.LabelText1 = m_ResourceManager.GetString("OutputRf");
         m_OrfsSoftkey.LabelText2 = m_ResourceManager.GetString("Spectrum");
         m_OrfsSoftkey.AddElement(m_ResourceManager.GetString("On"), OnOff.On);
         m_OrfsSoftkey.AddElement(m_ResourceManager.GetString("Off"), OnOff.Off);
         m_OrfsSoftkey.SelectedEnumParameter = m_OrfsState;
         m_OrfsSoftkey.ButtonData = ListSequencerMeasBitMap.Orfs;
         m_OrfsSoftkey.Position = 5;
         m_OrfsSoftkey.HelpContext = 35140;
         Add(m_OrfsSoftkey);
         /* Add First Page Break*/
         AddPageBreak();

         // Position restarts at 0 after each page break, so page two again runs 0 to 5, from
         // GmskPfer through ModAcc.
         m_GmskPferSoftkey = SoftKeyInfoFactory.CreateInstance(m_GmskPferSoftkey);
         m_GmskPferSoftkey.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Rotary;
         m_GmskPferSoftkey.LabelText1 = m_ResourceManager.GetString("GmskPhaseAnd");
         m_GmskPferSoftkey.LabelText2 = m_ResourceManager.GetString("Frequency");
         m_GmskPferSoftkey.AddElement(m_ResourceManager.GetString("On"), OnOff.On);
         m_GmskPferSoftkey.AddElement(m_ResourceManager.GetString("Off"), OnOff.Off);
         m_GmskPferSoftkey.SelectedEnumParameter = m_GmskPferState;
         m_GmskPferSoftkey.ButtonData = ListSequencerMeasBitMap.GmskPfer;
         m_GmskPferSoftkey.Position = 0;
         m_GmskPferSoftkey.HelpContext = 35141;
         Add(m_GmskPferSoftkey);

         m_EdgeEvmSoftkey = SoftKeyInfoFactory.CreateInstance(m_EdgeEvmSoftkey);
         // First Independent key; like every Independent key here it has a single label line and
         // no LabelText2.
         m_EdgeEvmSoftkey.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Independent;
         m_EdgeEvmSoftkey.LabelText1 = m_ResourceManager.GetString("EdgeEvm");
         m_EdgeEvmSoftkey.AddElement(m_ResourceManager.GetString("On"), OnOff.On);
         m_EdgeEvmSoftkey.AddElement(m_ResourceManager.GetString("Off"), OnOff.Off);
         m_EdgeEvmSoftkey.SelectedEnumParameter = m_EdgeEvmState;
         m_EdgeEvmSoftkey.ButtonData = ListSequencerMeasBitMap.EdgeEvm;
         m_EdgeEvmSoftkey.Position = 1;
         m_EdgeEvmSoftkey.HelpContext = 35142;
         Add(m_EdgeEvmSoftkey);

         // Acp and Sem go back to the Rotary style with two label lines, while Obw and ModAcc
         // after them are Independent.
         m_AcpSoftkey = SoftKeyInfoFactory.CreateInstance(m_AcpSoftkey);
         m_AcpSoftkey.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Rotary;
         m_AcpSoftkey.LabelText1 = m_ResourceManager.GetString("Adjacent");
         m_AcpSoftkey.LabelText2 = m_ResourceManager.GetString("ChanPower");
         m_AcpSoftkey.AddElement(m_ResourceManager.GetString("On"), OnOff.On);
         m_AcpSoftkey.AddElement(m_ResourceManager.GetString("Off"), OnOff.Off);
         m_AcpSoftkey.SelectedEnumParameter = m_AcpState;
         m_AcpSoftkey.ButtonData = ListSequencerMeasBitMap.Acp;
         m_AcpSoftkey.Position = 2;
         m_AcpSoftkey.HelpContext = 35143;
         Add(m_AcpSoftkey);

         m_SemSoftkey = SoftKeyInfoFactory.CreateInstance(m_SemSoftkey);
         m_SemSoftkey.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Rotary;
         m_SemSoftkey.LabelText1 = m_ResourceManager.GetString("Spectrum");
         m_SemSoftkey.LabelText2 = m_ResourceManager.GetString("EmissionMask");
         m_SemSoftkey.AddElement(m_ResourceManager.GetString("On"), OnOff.On);
         m_SemSoftkey.AddElement(m_ResourceManager.GetString("Off"), OnOff.Off);
         m_SemSoftkey.SelectedEnumParameter = m_SemState;
         m_SemSoftkey.ButtonData = ListSequencerMeasBitMap.Sem;
         m_SemSoftkey.Position = 3;
         m_SemSoftkey.HelpContext = 35144;
         Add(m_SemSoftkey);

         m_ObwSoftkey = SoftKeyInfoFactory.CreateInstance(m_ObwSoftkey);
         m_ObwSoftkey.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Independent;
         m_ObwSoftkey.LabelText1 = m_ResourceManager.GetString("OccupiedBw");
         m_ObwSoftkey.AddElement(m_ResourceManager.GetString("On"), OnOff.On);
         m_ObwSoftkey.AddElement(m_ResourceManager.GetString("Off"), OnOff.Off);
         m_ObwSoftkey.SelectedEnumParameter = m_ObwState;
         m_ObwSoftkey.ButtonData = ListSequencerMeasBitMap.Obw;
         m_ObwSoftkey.Position = 4;
         m_ObwSoftkey.HelpContext = 35145;
         Add(m_ObwSoftkey);

         m_ModAccSoftkey = SoftKeyInfoFactory.CreateInstance(m_ModAccSoftkey);
         m_ModAccSoftkey.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Independent;
         m_ModAccSoftkey.LabelText1 = m_ResourceManager.GetString("ModAccuracy");
         m_ModAccSoftkey.AddElement(m_ResourceManager.GetString("On"), OnOff.On);
         m_ModAccSoftkey.AddElement(m_ResourceManager.GetString("Off"), OnOff.Off);
         m_ModAccSoftkey.SelectedEnumParameter = m_ModAccState;
         m_ModAccSoftkey.ButtonData = ListSequencerMeasBitMap.ModAcc;
         m_ModAccSoftkey.Position = 5;
         m_ModAccSoftkey.HelpContext = 35146;
         Add(m_ModAccSoftkey);
         /* Add Second Page Break*/
         AddPageBreak();

         // Third page, positions 0 to 5, from QpskEvm through BtIbsp; every key on this page is
         // Independent.
         m_QpskEvmSoftkey = SoftKeyInfoFactory.CreateInstance(m_QpskEvmSoftkey);
         m_QpskEvmSoftkey.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Independent;
         m_QpskEvmSoftkey.LabelText1 = m_ResourceManager.GetString("QpskEvm");
         m_QpskEvmSoftkey.AddElement(m_ResourceManager.GetString("On"), OnOff.On);
         m_QpskEvmSoftkey.AddElement(m_ResourceManager.GetString("Off"), OnOff.Off);
         m_QpskEvmSoftkey.SelectedEnumParameter = m_QpskEvmState;
         m_QpskEvmSoftkey.ButtonData = ListSequencerMeasBitMap.QpskEvm;
         m_QpskEvmSoftkey.Position = 0;
         m_QpskEvmSoftkey.HelpContext = 35147;
         Add(m_QpskEvmSoftkey);

         m_CdpSoftkey = SoftKeyInfoFactory.CreateInstance(m_CdpSoftkey);
         m_CdpSoftkey.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Independent;
         m_CdpSoftkey.LabelText1 = m_ResourceManager.GetString("CodeDomain");
         m_CdpSoftkey.AddElement(m_ResourceManager.GetString("On"), OnOff.On);
         m_CdpSoftkey.AddElement(m_ResourceManager.GetString("Off"), OnOff.Off);
         m_CdpSoftkey.SelectedEnumParameter = m_CdpState;
         m_CdpSoftkey.ButtonData = ListSequencerMeasBitMap.Cdp;
         m_CdpSoftkey.Position = 1;
         m_CdpSoftkey.HelpContext = 35148;
         Add(m_CdpSoftkey);

         m_PhaseDisconSoftkey = SoftKeyInfoFactory.CreateInstance(m_PhaseDisconSoftkey);
         m_PhaseDisconSoftkey.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Independent;
         m_PhaseDisconSoftkey.LabelText1 = m_ResourceManager.GetString("PhaseDiscon");
         m_PhaseDisconSoftkey.AddElement(m_ResourceManager.GetString("On"), OnOff.On);
         m_PhaseDisconSoftkey.AddElement(m_ResourceManager.GetString("Off"), OnOff.Off);
         m_PhaseDisconSoftkey.SelectedEnumParameter = m_PhaseDisconState;
         m_PhaseDisconSoftkey.ButtonData = ListSequencerMeasBitMap.PhaseDiscontinuity;
         m_PhaseDisconSoftkey.Position = 2;
         m_PhaseDisconSoftkey.HelpContext = 35278;
         Add(m_PhaseDisconSoftkey);

         m_LoopbackBerSoftkey = SoftKeyInfoFactory.CreateInstance(m_LoopbackBerSoftkey);
         m_LoopbackBerSoftkey.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Independent;
         m_LoopbackBerSoftkey.LabelText1 = m_ResourceManager.GetString("LoopbackBer");
         m_LoopbackBerSoftkey.AddElement(m_ResourceManager.GetString("On"), OnOff.On);
         m_LoopbackBerSoftkey.AddElement(m_ResourceManager.GetString("Off"), OnOff.Off);
         m_LoopbackBerSoftkey.SelectedEnumParameter = m_LoopbackBerState;
         m_LoopbackBerSoftkey.ButtonData = ListSequencerMeasBitMap.LoopbackBer;
         m_LoopbackBerSoftkey.Position = 3;
         m_LoopbackBerSoftkey.HelpContext = 35279;
         Add(m_LoopbackBerSoftkey);

         // The shorter AppCommon prefix is resolved through the enclosing Agilent.SA namespace,
         // the same RotaryStyle enum the other blocks name in full.
         m_BtIbemSoftKey = SoftKeyInfoFactory.CreateInstance(m_BtIbemSoftKey);
         m_BtIbemSoftKey.ButtonStyle = AppCommon.RotaryStyle.Independent;
         m_BtIbemSoftKey.LabelText1 = m_ResourceManager.GetString("BtIbem");
         m_BtIbemSoftKey.AddElement(m_ResourceManager.GetString("On"), OnOff.On);
         m_BtIbemSoftKey.AddElement(m_ResourceManager.GetString("Off"), OnOff.Off);
         m_BtIbemSoftKey.SelectedEnumParameter = m_BtIbemState;
         m_BtIbemSoftKey.ButtonData = ListSequencerMeasBitMap.BtIbem;
         m_BtIbemSoftKey.Position = 4;
         m_BtIbemSoftKey.HelpContext = 37043;
         Add(m_BtIbemSoftKey);

         m_BtIbspSoftKey = SoftKeyInfoFactory.CreateInstance(m_BtIbspSoftKey);
         m_BtIbspSoftKey.ButtonStyle = AppCommon.RotaryStyle.Independent;
         m_BtIbspSoftKey.LabelText1 = m_ResourceManager.GetString("BtIbsp");
         m_BtIbspSoftKey.AddElement(m_ResourceManager.GetString("On"), OnOff.On);
         m_BtIbspSoftKey.AddElement(m_ResourceManager.GetString("Off"), OnOff.Off);
         m_BtIbspSoftKey.SelectedEnumParameter = m_BtIbspState;
         m_BtIbspSoftKey.ButtonData = ListSequencerMeasBitMap.BtIbsp;
         m_BtIbspSoftKey.Position = 5;
         m_BtIbspSoftKey.HelpContext = 37042;
         Add(m_BtIbspSoftKey);
         /* Add Third Page Break*/
         AddPageBreak();

         // Fourth and last page holds only three keys, at positions 0 to 2, giving 6 + 6 + 6 + 3 =
         // 21 keys in all.
         m_MimoEvmSoftkey = SoftKeyInfoFactory.CreateInstance(m_MimoEvmSoftkey);
         m_MimoEvmSoftkey.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Independent;
         m_MimoEvmSoftkey.LabelText1 = m_ResourceManager.GetString("MimoEvm");
         m_MimoEvmSoftkey.AddElement(m_ResourceManager.GetString("On"), OnOff.On);
         m_MimoEvmSoftkey.AddElement(m_ResourceManager.GetString("Off"), OnOff.Off);
         m_MimoEvmSoftkey.SelectedEnumParameter = m_MimoEvmState;
         m_MimoEvmSoftkey.ButtonData = ListSequencerMeasBitMap.MimoEvm;
         m_MimoEvmSoftkey.Position = 0;
         m_MimoEvmSoftkey.HelpContext = 37044;
         Add(m_MimoEvmSoftkey);

         // Its Enabled state depends on a license check in UpdateSoftkeyStates as well as on the
         // gate parameter, unlike the other basic keys.
         m_BasicEvmSoftkey = SoftKeyInfoFactory.CreateInstance(m_BasicEvmSoftkey);
         m_BasicEvmSoftkey.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Independent;
         m_BasicEvmSoftkey.LabelText1 = m_ResourceManager.GetString("BasicEvm");
         m_BasicEvmSoftkey.AddElement(m_ResourceManager.GetString("On"), OnOff.On);
         m_BasicEvmSoftkey.AddElement(m_ResourceManager.GetString("Off"), OnOff.Off);
         m_BasicEvmSoftkey.SelectedEnumParameter = m_BasicEvmState;
         m_BasicEvmSoftkey.ButtonData = ListSequencerMeasBitMap.BasicEvmMeasBitMap;
         m_BasicEvmSoftkey.Position = 1;
         m_BasicEvmSoftkey.HelpContext = 37069;
         Add(m_BasicEvmSoftkey);

         m_BasicPSDSoftkey = SoftKeyInfoFactory.CreateInstance(m_BasicPSDSoftkey);
         m_BasicPSDSoftkey.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Independent;
         m_BasicPSDSoftkey.LabelText1 = m_ResourceManager.GetString("BasicPsd");
         m_BasicPSDSoftkey.AddElement(m_ResourceManager.GetString("On"), OnOff.On);
         m_BasicPSDSoftkey.AddElement(m_ResourceManager.GetString("Off"), OnOff.Off);
         m_BasicPSDSoftkey.SelectedEnumParameter = m_BasicPSDState;
         m_BasicPSDSoftkey.ButtonData = ListSequencerMeasBitMap.BasicPsdMeasBitMap;
         m_BasicPSDSoftkey.Position = 2;
         m_BasicPSDSoftkey.HelpContext = 37070;
         Add(m_BasicPSDSoftkey);

         // UserEnabled is set true for all 21 keys after every key has been added; the per-key
         // Enabled values come separately from UpdateSoftkeyStates.
         m_BasicTransmitPowerSoftkey.UserEnabled = true;
         m_BasicPhaseFreqErrorSoftkey.UserEnabled = true;
         m_BasicDiscretePAvTSoftkey.UserEnabled = true;
         m_BasicIqDataSoftkey.UserEnabled = true;
         m_PvtSoftkey.UserEnabled = true;
         m_OrfsSoftkey.UserEnabled = true;
         m_GmskPferSoftkey.UserEnabled = true;
         m_EdgeEvmSoftkey.UserEnabled = true;
         m_AcpSoftkey.UserEnabled = true;
         m_SemSoftkey.UserEnabled = true;
         m_ObwSoftkey.UserEnabled = true;
         m_ModAccSoftkey.UserEnabled = true;
         m_QpskEvmSoftkey.UserEnabled = true;
         m_CdpSoftkey.UserEnabled = true;
         m_PhaseDisconSoftkey.UserEnabled = true;
         m_LoopbackBerSoftkey.UserEnabled = true;
         m_BtIbemSoftKey.UserEnabled = true;
         m_BtIbspSoftKey.UserEnabled = true;
         m_MimoEvmSoftkey.UserEnabled = true;
         m_BasicEvmSoftkey.UserEnabled = true;
         m_BasicPSDSoftkey.UserEnabled = true;

         HelpContext = 35135;
      }

      /// <summary>
      /// Updates the state of the rotary soft keys.
      /// </summary>
      private void UpdateSoftkeyStates()
      {
         // When the gate parameter is disabled, every key is forced off whatever the radio
         // standard or licenses are.
         if (!m_AnalysisStepMeasBitMapActive.Enabled)
         {
            // All 21 keys are assigned here, so no key keeps a true value left over from an
            // earlier call.
            m_BasicTransmitPowerSoftkey.Enabled = false;
            m_BasicPhaseFreqErrorSoftkey.Enabled = false;
            m_BasicDiscretePAvTSoftkey.Enabled = false;
            m_BasicIqDataSoftkey.Enabled = false;
            m_BasicEvmSoftkey.Enabled = false;
            m_BasicPSDSoftkey.Enabled = false;

            m_PvtSoftkey.Enabled = false;
            m_OrfsSoftkey.Enabled = false;
            m_GmskPferSoftkey.Enabled = false;
            m_EdgeEvmSoftkey.Enabled = false;
            m_AcpSoftkey.Enabled = false;
            m_SemSoftkey.Enabled = false;
            m_ObwSoftkey.Enabled = false;
            m_ModAccSoftkey.Enabled = false;
            m_QpskEvmSoftkey.Enabled = false;
            m_CdpSoftkey.Enabled = false;
            m_PhaseDisconSoftkey.Enabled = false;
            m_LoopbackBerSoftkey.Enabled = false;
            m_BtIbemSoftKey.Enabled = false;
            m_BtIbspSoftKey.Enabled = false;
            m_MimoEvmSoftkey.Enabled = false;
         }
         else
         {
            // With the gate enabled, the four basic keys and Basic PSD are on for every radio
            // standard, including the final fallback branch.
            m_BasicTransmitPowerSoftkey.Enabled = true;
            m_BasicPhaseFreqErrorSoftkey.Enabled = true;
            m_BasicDiscretePAvTSoftkey.Enabled = true;
            m_BasicIqDataSoftkey.Enabled = true;
            // Basic EVM is enabled when either the ZigBee or the Z-Wave sequence-analysis license
            // check returns true; with neither, it stays off even though the gate is enabled.
            if (FlexCapCommonFunctions.isSeqAnZigBeeLicensed() || FlexCapCommonFunctions.isSeqAnZWaveLicensed())
            {
               m_BasicEvmSoftkey.Enabled = true;
            }
            else
            {
               m_BasicEvmSoftkey.Enabled = false;
            }
            m_BasicPSDSoftkey.Enabled = true;

            // Each branch below assigns all 15 measurement-specific keys, so switching standards
            // never leaves a stale value. The two CDMA standards share one branch: Pvt, Orfs,
            // GmskPfer, EdgeEvm and LoopbackBer on, all the rest off.
            if ((ListSequencerRadioStandard)m_AcqActiveRadioStandard.Value == ListSequencerRadioStandard.CdmaIs95 || (ListSequencerRadioStandard)m_AcqActiveRadioStandard.Value == ListSequencerRadioStandard.Cdma1xEvDo)
            {
               m_PvtSoftkey.Enabled = true;
               m_OrfsSoftkey.Enabled = true;
               m_GmskPferSoftkey.Enabled = true;
               m_EdgeEvmSoftkey.Enabled = true;
               m_AcpSoftkey.Enabled = false;
               m_SemSoftkey.Enabled = false;
               m_ObwSoftkey.Enabled = false;
               m_ModAccSoftkey.Enabled = false;
               m_QpskEvmSoftkey.Enabled = false;
               m_CdpSoftkey.Enabled = false;
               m_PhaseDisconSoftkey.Enabled = false;
               m_LoopbackBerSoftkey.Enabled = true;
               m_BtIbemSoftKey.Enabled = false;
               m_BtIbspSoftKey.Enabled = false;
               m_MimoEvmSoftkey.Enabled = false;
            }
            else if ((ListSequencerRadioStandard)m_AcqActiveRadioStandard.Value == ListSequencerRadioStandard.Bluetooth)
            {
               // Bluetooth: Acp, Sem, Obw, ModAcc, QpskEvm, Cdp, PhaseDiscon and LoopbackBer on;
               // the first four keys of page two and the BT and MIMO keys off.
               m_PvtSoftkey.Enabled = false;
               m_OrfsSoftkey.Enabled = false;
               m_GmskPferSoftkey.Enabled = false;
               m_EdgeEvmSoftkey.Enabled = false;
               m_AcpSoftkey.Enabled = true;
               m_SemSoftkey.Enabled = true;
               m_ObwSoftkey.Enabled = true;
               m_ModAccSoftkey.Enabled = true;
               m_QpskEvmSoftkey.Enabled = true;
               m_CdpSoftkey.Enabled = true;
               m_PhaseDisconSoftkey.Enabled = true;
               m_LoopbackBerSoftkey.Enabled = true;
               m_BtIbemSoftKey.Enabled = false;
               m_BtIbspSoftKey.Enabled = false;
               m_MimoEvmSoftkey.Enabled = false;
            }
            else if ((ListSequencerRadioStandard)m_AcqActiveRadioStandard.Value == ListSequencerRadioStandard.Dect)
            {
               // Dect: Acp, Sem, Obw, ModAcc and QpskEvm on; all other measurement keys off.
               m_PvtSoftkey.Enabled = false;
               m_OrfsSoftkey.Enabled = false;
               m_GmskPferSoftkey.Enabled = false;
               m_EdgeEvmSoftkey.Enabled = false;
               m_AcpSoftkey.Enabled = true;
               m_SemSoftkey.Enabled = true;
               m_ObwSoftkey.Enabled = true;
               m_ModAccSoftkey.Enabled = true;
               m_QpskEvmSoftkey.Enabled = true;
               m_CdpSoftkey.Enabled = false;
               m_PhaseDisconSoftkey.Enabled = false;
               m_LoopbackBerSoftkey.Enabled = false;
               m_BtIbemSoftKey.Enabled = false;
               m_BtIbspSoftKey.Enabled = false;
               m_MimoEvmSoftkey.Enabled = false;
            }
            else if ((ListSequencerRadioStandard)m_AcqActiveRadioStandard.Value == ListSequencerRadioStandard.Ieee8021_11b)
            {
               // 802.11b enables only Acp, Sem, Obw and ModAcc; the 802.11p branch below sets
               // exactly the same values.
               m_PvtSoftkey.Enabled = false;
               m_OrfsSoftkey.Enabled = false;
               m_GmskPferSoftkey.Enabled = false;
               m_EdgeEvmSoftkey.Enabled = false;
               m_AcpSoftkey.Enabled = true;
               m_SemSoftkey.Enabled = true;
               m_ObwSoftkey.Enabled = true;
               m_ModAccSoftkey.Enabled = true;
               m_QpskEvmSoftkey.Enabled = false;
               m_CdpSoftkey.Enabled = false;
               m_PhaseDisconSoftkey.Enabled = false;
               m_LoopbackBerSoftkey.Enabled = false;
               m_BtIbemSoftKey.Enabled = false;
               m_BtIbspSoftKey.Enabled = false;
               m_MimoEvmSoftkey.Enabled = false;
            }
            else if ((ListSequencerRadioStandard)m_AcqActiveRadioStandard.Value == ListSequencerRadioStandard.Ieee8021_11p)
            {
               // 802.11p: same four keys as 802.11b (Acp, Sem, Obw, ModAcc), everything else off.
               m_PvtSoftkey.Enabled = false;
               m_OrfsSoftkey.Enabled = false;
               m_GmskPferSoftkey.Enabled = false;
               m_EdgeEvmSoftkey.Enabled = false;
               m_AcpSoftkey.Enabled = true;
               m_SemSoftkey.Enabled = true;
               m_ObwSoftkey.Enabled = true;
               m_ModAccSoftkey.Enabled = true;
               m_QpskEvmSoftkey.Enabled = false;
               m_CdpSoftkey.Enabled = false;
               m_PhaseDisconSoftkey.Enabled = false;
               m_LoopbackBerSoftkey.Enabled = false;
               m_BtIbemSoftKey.Enabled = false;
               m_BtIbspSoftKey.Enabled = false;
               m_MimoEvmSoftkey.Enabled = false;
            }
            else if ((ListSequencerRadioStandard)m_AcqActiveRadioStandard.Value == ListSequencerRadioStandard.Tetra)
            {
               // Tetra adds Pvt to the four keys used by 802.11b. Worked case: gate enabled,
               // Tetra, no ZigBee or Z-Wave license gives 5 basic keys plus Pvt, Acp, Sem, Obw and
               // ModAcc, 10 of 21 keys on, Basic EVM off.
               m_PvtSoftkey.Enabled = true;
               m_OrfsSoftkey.Enabled = false;
               m_GmskPferSoftkey.Enabled = false;
               m_EdgeEvmSoftkey.Enabled = false;
               m_AcpSoftkey.Enabled = true;
               m_SemSoftkey.Enabled = true;
               m_ObwSoftkey.Enabled = true;
               m_ModAccSoftkey.Enabled = true;
               m_QpskEvmSoftkey.Enabled = false;
               m_CdpSoftkey.Enabled = false;
               m_PhaseDisconSoftkey.Enabled = false;
               m_LoopbackBerSoftkey.Enabled = false;
               m_BtIbemSoftKey.Enabled = false;
               m_BtIbspSoftKey.Enabled = false;
               m_MimoEvmSoftkey.Enabled = false;
            }
            else if ((ListSequencerRadioStandard)m_AcqActiveRadioStandard.Value == ListSequencerRadioStandard.BT_LE)
            {
               // BT_LE: Pvt, Acp, Sem, Obw, ModAcc, QpskEvm, Cdp and LoopbackBer on; PhaseDiscon
               // and the BT and MIMO keys off.
               m_PvtSoftkey.Enabled = true;
               m_OrfsSoftkey.Enabled = false;
               m_GmskPferSoftkey.Enabled = false;
               m_EdgeEvmSoftkey.Enabled = false;
               m_AcpSoftkey.Enabled = true;
               m_SemSoftkey.Enabled = true;
               m_ObwSoftkey.Enabled = true;
               m_ModAccSoftkey.Enabled = true;
               m_QpskEvmSoftkey.Enabled = true;
               m_CdpSoftkey.Enabled = true;
               m_PhaseDisconSoftkey.Enabled = false;
               m_LoopbackBerSoftkey.Enabled = true;
               m_BtIbemSoftKey.Enabled = false;
               m_BtIbspSoftKey.Enabled = false;
               m_MimoEvmSoftkey.Enabled = false;
            }
            else if ((ListSequencerRadioStandard)m_AcqActiveRadioStandard.Value == ListSequencerRadioStandard.Oqpsk_DSSS_HRP)
            {
               // This is the only branch that turns the MIMO EVM key on; it also enables Sem, Obw
               // and ModAcc, but leaves Acp off.
               m_PvtSoftkey.Enabled = false;
               m_OrfsSoftkey.Enabled = false;
               m_GmskPferSoftkey.Enabled = false;
               m_EdgeEvmSoftkey.Enabled = false;
               m_AcpSoftkey.Enabled = false;
               m_SemSoftkey.Enabled = true;
               m_ObwSoftkey.Enabled = true;
               m_ModAccSoftkey.Enabled = true;
               m_QpskEvmSoftkey.Enabled = false;
               m_CdpSoftkey.Enabled = false;
               m_PhaseDisconSoftkey.Enabled = false;
               m_LoopbackBerSoftkey.Enabled = false;
               m_BtIbemSoftKey.Enabled = false;
               m_BtIbspSoftKey.Enabled = false;
               m_MimoEvmSoftkey.Enabled = true;
            }
            else if ((ListSequencerRadioStandard)m_AcqActiveRadioStandard.Value == ListSequencerRadioStandard.Ble_GFSK)
            {
               // This is the only branch that turns the BT Ibem and BT Ibsp keys on, together with
               // Acp, Obw and ModAcc; Sem stays off.
               m_PvtSoftkey.Enabled = false;
               m_OrfsSoftkey.Enabled = false;
               m_GmskPferSoftkey.Enabled = false;
               m_EdgeEvmSoftkey.Enabled = false;
               m_AcpSoftkey.Enabled = true;
               m_SemSoftkey.Enabled = false;
               m_ObwSoftkey.Enabled = true;
               m_ModAccSoftkey.Enabled = true;
               m_QpskEvmSoftkey.Enabled = false;
               m_CdpSoftkey.Enabled = false;
               m_PhaseDisconSoftkey.Enabled = false;
               m_LoopbackBerSoftkey.Enabled = false;
               m_BtIbemSoftKey.Enabled = true;
               m_BtIbspSoftKey.Enabled = true;
               m_MimoEvmSoftkey.Enabled = false;
            }
            else
            {
               // Any standard not matched above gets all 15 measurement-specific keys off, leaving
               // only the basic keys usable.
               m_PvtSoftkey.Enabled = false;
               m_OrfsSoftkey.Enabled = false;
               m_GmskPferSoftkey.Enabled = false;
               m_EdgeEvmSoftkey.Enabled = false;
               m_AcpSoftkey.Enabled = false;
               m_SemSoftkey.Enabled = false;
               m_ObwSoftkey.Enabled = false;
               m_ModAccSoftkey.Enabled = false;
               m_QpskEvmSoftkey.Enabled = false;
               m_CdpSoftkey.Enabled = false;
               m_PhaseDisconSoftkey.Enabled = false;
               m_LoopbackBerSoftkey.Enabled = false;
               m_BtIbemSoftKey.Enabled = false;
               m_BtIbspSoftKey.Enabled = false;
               m_MimoEvmSoftkey.Enabled = false;
            }
         }
      }

      /// <summary>
      /// Hooks the handler to every parameter whose state UpdateSoftkeyStates reads, so any change
      /// to the gate's value, its enabled flag or the radio standard recomputes all keys.
      /// </summary>
      protected override void ConnectEvents()
      {
         // The base hookup runs first, before this panel's own handlers are attached.
         base.ConnectEvents();
         m_AnalysisStepMeasBitMapActive.AfterValueChanged += new EventHandler(OnActiveMeasBitMapChanged);
         // EnabledChanged is the event that matters for the gate, since UpdateSoftkeyStates reads
         // the gate's Enabled flag.
         m_AnalysisStepMeasBitMapActive.EnabledChanged += new EventHandler(OnActiveMeasBitMapChanged);
         m_AcqActiveRadioStandard.AfterValueChanged += new EventHandler(OnActiveMeasBitMapChanged);
      }

      /// <summary>
      /// Shared handler for all three subscriptions and for the direct constructor call; it ignores
      /// sender and arguments and always recomputes every key from current parameter state.
      /// </summary>
      private void OnActiveMeasBitMapChanged(object sender, EventArgs e)
      {
         // Full recompute instead of a partial update, which works because each path through
         // UpdateSoftkeyStates assigns every key.
         UpdateSoftkeyStates();
      }

      /// <summary>
      /// Must remove exactly the three handlers added in ConnectEvents; otherwise the parameters
      /// would keep calling into this panel after it is disconnected.
      /// </summary>
      protected override void DisconnectEvents()
      {
         base.DisconnectEvents();
         // Removing with a method group matches the delegate created with new EventHandler,
         // because C# delegate equality compares target and method.
         m_AnalysisStepMeasBitMapActive.AfterValueChanged -= OnActiveMeasBitMapChanged;
         m_AnalysisStepMeasBitMapActive.EnabledChanged -= OnActiveMeasBitMapChanged;
         m_AcqActiveRadioStandard.AfterValueChanged -= OnActiveMeasBitMapChanged;
      }

   }
}
