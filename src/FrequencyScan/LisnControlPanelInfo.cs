/*
 * Builds a soft-key menu with three mutually exclusive LISN choices (ESH2Z5, ENV216, OFF) and a
 * Settings key that branches to LisnFinalPanelInfo. Clicking a choice only writes the shared
 * "LISNType" enum parameter. Key highlights are set when that parameter, or any of the seven
 * final-setting booleans, changes: that handler also rebuilds the Settings key's bracketed
 * supplemental text on the panel's thread. A second handler watches the scan, FM and remeasure
 * stopped flags and enables the keys only while all three are true. Clicks on disabled keys go to
 * a handler that posts a running-measurement advisory when any flag is false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Types;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.ResourceCatalog.files.Common;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public class LisnControlPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Each choice key carries its LISNType in ButtonData, but OnSelectionClick tells them
        /// apart by comparing SoftKey references, not by reading ButtonData.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_esh2z5, m_env216, m_off;
        /// <summary>
        /// Branch key that opens LisnFinalPanelInfo; its Enabled state and supplemental text are
        /// driven by the event handlers below.
        /// </summary>
        private IBranchSoftKeyInfo m_finalPhases;
        /// <summary>
        /// EMIReceiver resource catalog, used only to fetch the measurement-running advisory text.
        /// </summary>
        private ISAResourceManager m_resources;
        ISAResourceManagerFactory factory;
        #region Constructor
        public LisnControlPanelInfo(IDataDictionary data)
            : base(data)
        {
            // The factory is dereferenced at once, so the resource-manager service must be
            // registered before this panel is constructed.
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");

            Name = "LisnControlPanelInfo";
            Title = SoftpanelResources.LISNControlTitle;
            HelpContext = HelpContexts.LISNControl;
            // Positions 0 to 2 place the three choices first; all share OnSelectionClick, one help
            // context and the disabled-click handler.
            m_esh2z5 = AddOneOfnSelectionKey(ImmediateActionStyle.ActivatesContext, SoftpanelResources.ESH2Z5);
            m_esh2z5.Click = OnSelectionClick;
            m_esh2z5.ButtonData = LISNType.ESH2Z5;
            m_esh2z5.HelpContext = HelpContexts.LISNSelection;
            m_esh2z5.Position = 0;
            m_esh2z5.DisabledClick = OnButton_DisabledClick;
            m_env216 = AddOneOfnSelectionKey(ImmediateActionStyle.ActivatesContext, SoftpanelResources.ENV216);
            m_env216.Click = OnSelectionClick;
            m_env216.ButtonData = LISNType.ENV216;
            m_env216.HelpContext = HelpContexts.LISNSelection;
            m_env216.Position = 1;
            m_env216.DisabledClick = OnButton_DisabledClick;
            m_off = AddOneOfnSelectionKey(ImmediateActionStyle.ActivatesContext, SoftpanelResources.LISNOFF);
            m_off.Click = OnSelectionClick;
            m_off.ButtonData = LISNType.OFF;
            m_off.HelpContext = HelpContexts.LISNSelection;
            m_off.Position = 2;
            m_off.DisabledClick = OnButton_DisabledClick;

            // The three keys are registered with the base panel as a single OneOfN group; the lit
            // key is still set explicitly in OnLISNTypeChanged.
            OneOfNInfoList LISNList = new OneOfNInfoList(m_esh2z5, m_env216, m_off);
            OneOfNInfoListCollection.Add(LISNList);

            // Position 5 leaves slots 3 and 4 empty; no Click handler is set because navigation
            // goes through BranchContext.
            m_finalPhases = AddBranchKey(BranchStyle.Normal, SoftpanelResources.Settings, null, null);
            m_finalPhases.BranchContext = new SoftPanelActivationInfo(typeof(LisnFinalPanelInfo));
            m_finalPhases.HelpContext = HelpContexts.FinalSettingsForLisn;
            m_finalPhases.Position = 5;
            m_finalPhases.DisabledClick = OnButton_DisabledClick;

            // set up events
            AddEventInfo(_dataDictionary[NameStrings.FinalHighPassFilterMode], OnLISNTypeChanged, "AfterValueChanged", true);
            AddEventInfo(_dataDictionary[NameStrings.FinalPEGRO], OnLISNTypeChanged, "AfterValueChanged", true);
            AddEventInfo(_dataDictionary[NameStrings.FinalPEFLO], OnLISNTypeChanged, "AfterValueChanged", true);
            AddEventInfo(_dataDictionary[NameStrings.FinalPhaseN], OnLISNTypeChanged, "AfterValueChanged", true);
            AddEventInfo(_dataDictionary[NameStrings.FinalPhaseL1], OnLISNTypeChanged, "AfterValueChanged", true);
            AddEventInfo(_dataDictionary[NameStrings.FinalPhaseL2], OnLISNTypeChanged, "AfterValueChanged", true);
            AddEventInfo(_dataDictionary[NameStrings.FinalPhaseL3], OnLISNTypeChanged, "AfterValueChanged", true);
            // The selection shares its handler with the seven final-setting booleans, so a change
            // to either recomputes both the highlights and the Settings summary.
            AddEventInfo(_dataDictionary["LISNType"], OnLISNTypeChanged, "AfterValueChanged", true);
            // The three stopped flags feed a separate handler that only changes Enabled states.
            AddEventInfo(_dataDictionary[NameStrings.IsScanStopped], OnScanSequenceStateChanged, "AfterValueChanged", true);
            AddEventInfo(_dataDictionary[NameStrings.IsFMStopped], OnScanSequenceStateChanged, "AfterValueChanged", true);
            AddEventInfo(_dataDictionary[NameStrings.IsRemeasStopped], OnScanSequenceStateChanged, "AfterValueChanged", true);
        }
        #endregion
        #region Event
        /// <summary>
        /// Writes the LISNType matching the pressed key to the shared parameter. Nothing is written
        /// if the sender is not a SoftKey or the parameter is missing or not an enum. Highlighting
        /// follows from the AfterValueChanged subscription.
        /// </summary>
        void OnSelectionClick(object sender, EventArgs e)
        {
            SoftKey selectionKey = sender as SoftKey;
            IEnumParameter param_LISNType = _dataDictionary["LISNType"] as IEnumParameter;
            if (selectionKey != null && param_LISNType != null)
            {
                if (selectionKey == m_esh2z5.SoftKey)
                {
                    param_LISNType.Value = LISNType.ESH2Z5;
                }
                if (selectionKey == m_env216.SoftKey)
                {
                    param_LISNType.Value = LISNType.ENV216;
                }
                if (selectionKey == m_off.SoftKey)
                {
                    param_LISNType.Value = LISNType.OFF;
                }
            }
        }
        /// <summary>
        /// The work is queued with SafeBeginInvoke onto the SoftPanel's thread. It therefore reads
        /// parameter values as they are when it runs, not as they were when the change fired.
        /// </summary>
        void OnLISNTypeChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(SoftPanel, new MethodInvoker(() =>
           {
               IIntParameter param_FreqPointNum = _dataDictionary.SafeGet<IIntParameter>("Signal List Number Of Signal");
               IEnumParameter param_LISNType = _dataDictionary.SafeGet<IEnumParameter>("LISNType");
               IBooleanParameter param_IsScanStopped = _dataDictionary[NameStrings.IsScanStopped] as IBooleanParameter;
               IBooleanParameter param_IsFMStopped = _dataDictionary[NameStrings.IsFMStopped] as IBooleanParameter;
               IBooleanParameter param_IsREMStopped = _dataDictionary[NameStrings.IsRemeasStopped] as IBooleanParameter;
               IEnumParameter param_ScanSequence = _dataDictionary[NameStrings.ScanSequence] as IEnumParameter;
               IIntParameter param_RangeNumberStateOn = _dataDictionary[NameStrings.RangeNumberStateOn] as IIntParameter;
               // All keys are cleared first so that at most one ends up lit; a value the switch
               // does not list leaves all three off.
               m_esh2z5.KeyState = SoftKeyStates.Off;
               m_env216.KeyState = SoftKeyStates.Off;
               m_off.KeyState = SoftKeyStates.Off;
               switch ((LISNType)param_LISNType.Value)
               {
                   // ESH2Z5a has no key of its own and lights the ESH2Z5 key.
                   case LISNType.ESH2Z5a:
                   case LISNType.ESH2Z5:
                       m_esh2z5.KeyState = SoftKeyStates.SoftKeyStyleOnWithoutArrow;
                       break;
                   case LISNType.ENV216:
                       m_env216.KeyState = SoftKeyStates.SoftKeyStyleOnWithoutArrow;
                       break;
                   case LISNType.OFF:
                       m_off.KeyState = SoftKeyStates.SoftKeyStyleOnWithoutArrow;
                       break;
               }
               // OFF disables Settings. For any other choice, Settings is enabled only when scan,
               // FM and remeasure are all stopped, and is left unchanged while any of them runs.
               if ((LISNType)param_LISNType.Value == LISNType.OFF)
               {
                   m_finalPhases.Enabled = false;
                   m_finalPhases.DisabledClick = OnButton_DisabledClick;
               }
               else if (param_IsFMStopped.Value && param_IsREMStopped.Value && param_IsScanStopped.Value)
               {
                   if ((LISNType)param_LISNType.Value == LISNType.OFF)
                   { m_finalPhases.Enabled = false; }
                   else
                   { m_finalPhases.Enabled = true; }
               }

               // The summary has two parts. lisnSupplymentalText holds the phase list;
               // lisnSupplymentalText2 holds HP and GRO/FLO. Example: N and L1 on with no options
               // gives "[N|L1]" in part one. L2 and HP on gives "[L2," in part one and "HP]" in
               // part two. Only PEGRO on leaves part one empty and gives "[GRO]" in part two.
               StringBuilder lisnSupplymentalText = new StringBuilder();
               StringBuilder lisnSupplymentalText2 = new StringBuilder();
               IBooleanParameter param_FinalHighPass = _dataDictionary[NameStrings.FinalHighPassFilterMode] as IBooleanParameter;
               IBooleanParameter param_FinalPEGRO = _dataDictionary[NameStrings.FinalPEGRO] as IBooleanParameter;
               IBooleanParameter param_FinalPEFLO = _dataDictionary[NameStrings.FinalPEFLO] as IBooleanParameter;
               IBooleanParameter param_FinalPhaseN = _dataDictionary[NameStrings.FinalPhaseN] as IBooleanParameter;
               IBooleanParameter param_FinalPhaseL1 = _dataDictionary[NameStrings.FinalPhaseL1] as IBooleanParameter;
               IBooleanParameter param_FinalPhaseL2 = _dataDictionary[NameStrings.FinalPhaseL2] as IBooleanParameter;
               IBooleanParameter param_FinalPhaseL3 = _dataDictionary[NameStrings.FinalPhaseL3] as IBooleanParameter;
               // With every setting off, part one becomes "[All off]", 9 characters, so the split
               // branch at the end runs with an empty second part.
               if (!param_FinalHighPass.Value  && !param_FinalPhaseN.Value  && !param_FinalPhaseL1.Value  && !param_FinalPhaseL2.Value && !param_FinalPhaseL3.Value && !param_FinalPEGRO.Value && !param_FinalPEFLO.Value)
               {
                   lisnSupplymentalText.Append("[");
                   lisnSupplymentalText.Append("All off");
               }
               else
               {
                   // When options are on but no phase is, part one would stay empty, so the
                   // opening bracket goes to part two; any phase keeps it in part one.
                   if( (param_FinalHighPass.Value || param_FinalPEGRO.Value  || param_FinalPEFLO.Value)
                       && !param_FinalPhaseN.Value&&!param_FinalPhaseL1.Value&&!param_FinalPhaseL2.Value&&!param_FinalPhaseL3.Value)
                        lisnSupplymentalText2.Append("[");
                   else
                        lisnSupplymentalText.Append("[");
                   // count holds the number of phases already written, so each later phase is
                   // prefixed with "|". A trailing "," follows only the last phase written, and
                   // only when an option will follow in part two.
                   int count = 0;
                   if (param_FinalPhaseN.Value || param_FinalPhaseL1.Value || param_FinalPhaseL2.Value || param_FinalPhaseL3.Value)
                   {
                       // N is always written first, so it never takes a "|" prefix.
                       if (param_FinalPhaseN.Value)
                       {
                           if (!param_FinalPhaseL1.Value && !param_FinalPhaseL2.Value && !param_FinalPhaseL3.Value)
                           {
                               if (param_FinalHighPass.Value || param_FinalPEGRO.Value || param_FinalPEFLO.Value)
                               {
                                   lisnSupplymentalText.Append("N");
                                   lisnSupplymentalText.Append(",");
                                   count++;
                               }
                               else
                               {
                                   lisnSupplymentalText.Append("N");
                                   count++;
                               }
                           }
                           else
                           {
                               lisnSupplymentalText.Append("N");
                               count++;
                           }
                       }
                       // L1 is the last phase only when L2 and L3 are off, and only then can it
                       // take ",".
                       if (param_FinalPhaseL1.Value)
                       {
                           if (!param_FinalPhaseL2.Value && !param_FinalPhaseL3.Value)
                           {
                               if (param_FinalHighPass.Value || param_FinalPEGRO.Value || param_FinalPEFLO.Value)
                               {
                                   if (count > 0)
                                   {
                                       lisnSupplymentalText.Append("|");
                                       lisnSupplymentalText.Append("L1");
                                       lisnSupplymentalText.Append(",");
                                       count++;
                                   }
                                   else
                                   {
                                       lisnSupplymentalText.Append("L1");
                                       lisnSupplymentalText.Append(",");
                                       count++;
                                   }
                               }
                               else
                               {
                                   if (count > 0)
                                   {
                                       lisnSupplymentalText.Append("|");
                                       lisnSupplymentalText.Append("L1");
                                       count++;
                                   }
                                   else
                                   {
                                       lisnSupplymentalText.Append("L1");
                                       count++;
                                   }
                               }
                           }
                           else
                           {
                               if (count > 0)
                               {
                                   lisnSupplymentalText.Append("|");
                                   lisnSupplymentalText.Append("L1");
                                   count++;
                               }
                               else
                               {
                                   lisnSupplymentalText.Append("L1");
                                   count++;
                               }

                           }
                       }
                       // L2 is the last phase only when L3 is off.
                       if (param_FinalPhaseL2.Value)
                       {
                           if (!param_FinalPhaseL3.Value)
                           {
                               if (param_FinalHighPass.Value || param_FinalPEGRO.Value || param_FinalPEFLO.Value)
                               {
                                   if (count > 0)
                                   {
                                       lisnSupplymentalText.Append("|");
                                       lisnSupplymentalText.Append("L2");
                                       lisnSupplymentalText.Append(",");
                                       count++;
                                   }
                                   else
                                   {
                                       lisnSupplymentalText.Append("L2");
                                       lisnSupplymentalText.Append(",");
                                       count++;
                                   }
                               }
                               else
                               {
                                   if (count > 0)
                                   {
                                       lisnSupplymentalText.Append("|");
                                       lisnSupplymentalText.Append("L2");
                                       count++;
                                   }
                                   else
                                   {
                                       lisnSupplymentalText.Append("L2");
                                       count++;
                                   }
                               }
                           }
                           else
                           {
                               if (count > 0)
                               {
                                   lisnSupplymentalText.Append("|");
                                   lisnSupplymentalText.Append("L2");
                                   count++;
                               }
                               else
                               {
                                   lisnSupplymentalText.Append("L2");
                                   count++;
                               }

                           }
                       }
                       // L3 is always last, so it takes "," whenever an option is on; count is not
                       // raised because nothing follows it.
                       if (param_FinalPhaseL3.Value)
                       {
                           if (count > 0)
                           {
                               if (param_FinalHighPass.Value || param_FinalPEGRO.Value || param_FinalPEFLO.Value)
                               {
                                   lisnSupplymentalText.Append("|");
                                   lisnSupplymentalText.Append("L3");
                                   lisnSupplymentalText.Append(",");
                               }
                               else
                               {
                                   lisnSupplymentalText.Append("|");
                                   lisnSupplymentalText.Append("L3");
                               }
                           }
                           else
                           {
                               if (param_FinalHighPass.Value || param_FinalPEGRO.Value || param_FinalPEFLO.Value)
                               {
                                   lisnSupplymentalText.Append("L3");
                                   lisnSupplymentalText.Append(",");
                               }
                               else
                               {
                                   lisnSupplymentalText.Append("L3");
                                   
                               }
                           }
                       }
                   }
                   // HP takes "," only when GRO or FLO follows. Example: HP, PEGRO and PEFLO on
                   // with no phase gives "[HP,GRO|FLO]" entirely in part two.
                   if (param_FinalHighPass.Value)
                   {
                       if (param_FinalPEGRO.Value || param_FinalPEFLO.Value)
                       {
                           lisnSupplymentalText2.Append("HP");
                           lisnSupplymentalText2.Append(",");
                       }
                       else
                       {
                           lisnSupplymentalText2.Append("HP");
                       }
                   }
                   // GRO comes before FLO, joined by "|" when both are on.
                   if (param_FinalPEGRO.Value || param_FinalPEFLO.Value)
                   {
                       if (param_FinalPEGRO.Value && param_FinalPEFLO.Value)
                       {
                           lisnSupplymentalText2.Append("GRO");
                           lisnSupplymentalText2.Append("|");
                           lisnSupplymentalText2.Append("FLO");
                       }
                       else if (param_FinalPEGRO.Value)
                       {
                           lisnSupplymentalText2.Append("GRO");
                       }
                       else if (param_FinalPEFLO.Value)
                       {
                           lisnSupplymentalText2.Append("FLO");
                       }
                   }
               }
               // The closing bracket goes to whichever part ends the text: part two when any
               // option is on, otherwise part one.
               if (param_FinalHighPass.Value || param_FinalPEGRO.Value || param_FinalPEFLO.Value)
                   lisnSupplymentalText2.Append("]");
               else
                   lisnSupplymentalText.Append("]");

               // From 8 characters up, part one becomes the first supplemental line and part two
               // the second; shorter text is joined on one line. Example: all four phases plus HP
               // give "[N|L1|L2|L3," (12 characters) and "HP]". "[L2," (4) and "HP]" join as
               // "[L2,HP]".
               if (lisnSupplymentalText.Length >= 8)
               {
                   m_finalPhases.SupplementalText = lisnSupplymentalText.ToString();
                   m_finalPhases.SupplementalText2 = lisnSupplymentalText2.ToString();
               }
               else 
                   m_finalPhases.SupplementalText = lisnSupplymentalText.ToString() + lisnSupplymentalText2.ToString();
            }
            ));
        }

        /// <summary>
        /// All three choices are enabled only while scan, FM and remeasure are all stopped; if any
        /// one runs, every key, Settings included, is disabled. With all stopped, Settings follows
        /// the choice: disabled for OFF, enabled otherwise. This runs on the thread that raised the
        /// event, without SafeBeginInvoke.
        /// </summary>
        void OnScanSequenceStateChanged(object sender, EventArgs e)
        {
            IBooleanParameter param_IsScanStopped = _dataDictionary[NameStrings.IsScanStopped] as IBooleanParameter;
            IBooleanParameter param_IsFMStopped = _dataDictionary[NameStrings.IsFMStopped] as IBooleanParameter;
            IBooleanParameter param_IsREMStopped = _dataDictionary[NameStrings.IsRemeasStopped] as IBooleanParameter;
            IEnumParameter param_ScanSequence = _dataDictionary[NameStrings.ScanSequence] as IEnumParameter;
            IIntParameter param_RangeNumberStateOn = _dataDictionary[NameStrings.RangeNumberStateOn] as IIntParameter;
            IEnumParameter param_LISNType = _dataDictionary.SafeGet<IEnumParameter>("LISNType");
            if (param_IsScanStopped.Value && param_IsFMStopped.Value && param_IsREMStopped.Value)
            {
                m_esh2z5.Enabled = true;
                m_env216.Enabled = true;
                m_off.Enabled = true;
                if ((LISNType)param_LISNType.Value == LISNType.OFF)
                {
                    {
                        m_finalPhases.Enabled = false;
                    }
                }
                else
                    m_finalPhases.Enabled = true;
            }
            else
            {
                m_esh2z5.Enabled = false;
                m_env216.Enabled = false;
                m_off.Enabled = false;
                m_finalPhases.Enabled = false;
            }
        }

        /// <summary>
        /// The click eventhandler for buttons disabled when they should not be
        /// enabled. Responds with an appropriate message. 
        /// </summary>
        /// <param name="sender">SoftKey which was pressed.</param>
        /// <param name="e">EventArgs.</param>
        void OnButton_DisabledClick(Object sender, EventArgs e)
        {
            // The three stopped flags decide the reply: all true fetches the common
            // PressRunContinueToProceed message; otherwise the EMIReceiver.MeasurementRunning text
            // is posted as an advisory. Nothing happens when no message service is registered.
            IBooleanParameter param_IsScanStopped = _dataDictionary[NameStrings.IsScanStopped] as IBooleanParameter;
            IBooleanParameter param_IsFMStopped = _dataDictionary[NameStrings.IsFMStopped] as IBooleanParameter;
            IBooleanParameter param_IsREMStopped = _dataDictionary[NameStrings.IsRemeasStopped] as IBooleanParameter;
            IMessageService messageServ = InstrumentServiceProvider.GetService<IMessageService>();
            if (null != messageServ)
            {
                // just get this message from the premet standard messages file
                if (param_IsScanStopped.Value && param_IsFMStopped.Value && param_IsREMStopped.Value)
                    ApplicationResourceHelper.GetMessage(CommonResources.PressRunContinueToProceed);
                else
                    messageServ.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.MeasurementRunning"));
            }
        }
        #endregion
    }
}
