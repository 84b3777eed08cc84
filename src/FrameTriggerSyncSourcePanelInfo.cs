/*
 * Builds the sync source selection panel reached from the frame trigger setup panel: Off, External
 * 1, External 2 and RF Burst keys, each carrying a PeriodTrigSyncSource value as its button data.
 * All four are grouped into one one-of-N list bound to the "Periodic Timer Sync Source" enum, so
 * they act as a single choice over that parameter. Off returns to the previous panel, and each
 * other source branches to the setup panel for the matching trigger source.
 */
using System.Collections;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.DataProviders;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Summary description for FrameTriggerSyncSourcePanelInfo.
    /// </summary>
    public class FrameTriggerSyncSourcePanelInfo : SoftPanelInfo
    {
        #region Variables

        protected IOneOfNSelectionSoftKeyInfo		m_off;
        protected IOneOfNSelectionBranchSoftKeyInfo	m_ext1;
        protected IOneOfNSelectionBranchSoftKeyInfo	m_ext2;
        protected IOneOfNSelectionBranchSoftKeyInfo m_rfBurst;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public FrameTriggerSyncSourcePanelInfo(IDataDictionary dic) : base(dic)
        {
            m_off = SoftKeyInfoFactory.CreateInstance(m_off);
            m_off.ButtonStyle = ImmediateActionStyle.Immediate;
            m_off.SetMultilineLabels(PeriodTrigSyncSource.Off.GetGuiName());
            // ButtonData is the enum value this key stands for within the one-of-N list below.
            m_off.ButtonData = PeriodTrigSyncSource.Off;
            // Choosing Off needs no further setup, so this key goes back to the panel that opened
            // this one.
            m_off.BranchContext = ReturnToPrevious;
            m_off.HelpContext = 3403;

            Add(m_off);

            m_ext1 = SoftKeyInfoFactory.CreateInstance(m_ext1);
            m_ext1.ButtonStyle = BranchStyle.Branch;
            m_ext1.SetMultilineLabels(PeriodTrigSyncSource.External1.GetGuiName());
            m_ext1.ButtonData = PeriodTrigSyncSource.External1;
            // The branch target is the setup panel for the matching trigger source, taken from
            // TriggerPanelInfo.
            m_ext1.BranchContext = TriggerPanelInfo.GetTriggerSetupBranchContext(TriggerSource.Ext1);
            m_ext1.HelpContext = 3404;

            Add(m_ext1);

            // Platform database table. The cast below requires a bool under "Trig2OutAvail",
            // because unboxing a missing (null) entry throws.
            Hashtable pdbTable = dic.SafeGet<Hashtable>("PlatformDatabase");

            m_ext2 = SoftKeyInfoFactory.CreateInstance(m_ext2);
            m_ext2.ButtonStyle = BranchStyle.Branch;
            m_ext2.SetMultilineLabels(PeriodTrigSyncSource.External2.GetGuiName());
            m_ext2.ButtonData = PeriodTrigSyncSource.External2;
            m_ext2.BranchContext = TriggerPanelInfo.GetTriggerSetupBranchContext(TriggerSource.Ext2);
            m_ext2.HelpContext = 3407;
            // External 2 is hidden on platforms without that trigger, yet it is still added to the
            // list below.
            m_ext2.Visible = (bool)pdbTable["Trig2OutAvail"];

            Add(m_ext2);

            m_rfBurst = SoftKeyInfoFactory.CreateInstance(m_rfBurst);
            m_rfBurst.ButtonStyle = BranchStyle.BranchAndPower;
            m_rfBurst.SetMultilineLabels(PeriodTrigSyncSource.RFBurst.GetGuiName());
            m_rfBurst.SetMultilineSupplemental("(" + SoftpanelResources.Wideband + ")");
            m_rfBurst.ButtonData = PeriodTrigSyncSource.RFBurst;
            m_rfBurst.BranchContext = TriggerPanelInfo.GetTriggerSetupBranchContext(TriggerSource.RFBurst);
            m_rfBurst.HelpContext = 3410;
            

            Add(m_rfBurst);

            // Groups the four keys over one enum parameter, in the same order they were added to
            // the panel.
            OneOfNInfoList list = new OneOfNInfoList();
            list.BindParameter = dic.SafeGet<IEnumParameter>("Periodic Timer Sync Source");
            list.Add(m_off);
            list.Add(m_ext1);
            list.Add(m_ext2);
            list.Add(m_rfBurst);
            OneOfNInfoListCollection.Add(list);

            Title = SoftpanelResources.SyncSourceTitle;
            HelpContext = 3402;
        }
        
        #endregion
    }
}
