/*
 * Builds the TV trigger standard selection panel, opened from the setup panel's standard key. Nine
 * single-button keys each carry one TVTriggerStandard value as button data, take their label from
 * that value's GUI name and branch back through ReturnToPrevious. All nine also go into one
 * one-of-N list bound to the "TV Trigger Standard" enum parameter, which ties the set of keys to
 * that parameter's current value.
 */
using Agilent.SA.Application;
using Agilent.SA.Utils;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements
{
	public class TvTriggerStandardPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// One key per standard; the fields stay null until the constructor creates them.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_MNTSC;
        protected IOneOfNSelectionSoftKeyInfo m_JNTSC;
        protected IOneOfNSelectionSoftKeyInfo m_NTSC443;
        protected IOneOfNSelectionSoftKeyInfo m_MPAL;
        protected IOneOfNSelectionSoftKeyInfo m_NPAL;
        protected IOneOfNSelectionSoftKeyInfo m_CPAL;
        protected IOneOfNSelectionSoftKeyInfo m_BPAL;
        protected IOneOfNSelectionSoftKeyInfo m_PAL60;
        protected IOneOfNSelectionSoftKeyInfo m_LSECAM;

        public TvTriggerStandardPanelInfo(InstInterfaces.IDataDictionary dic)
            :
            base(dic)
        {
            // MNTSC
            m_MNTSC = SoftKeyInfoFactory.CreateInstance(m_MNTSC);
            // Each key repeats the same five settings; a new standard needs all of them plus an
            // entry in the list below, or it sits on the panel without being tied to the
            // parameter.
            m_MNTSC.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleButton;
            // Changing a label means changing what GetGuiName returns for this enum value.
            m_MNTSC.LabelText1 = EnumUtils.GetGuiName(TVTriggerStandard.MNTSC);
            // The value this key stands for in the bound enum parameter.
            m_MNTSC.ButtonData = TVTriggerStandard.MNTSC;
            m_MNTSC.BranchContext = ReturnToPrevious;
            // Help contexts run in sequence across the nine keys, starting just after the panel's
            // own.
            m_MNTSC.HelpContext = 3424;
            // base.Add puts the key on the panel; membership in the one-of-N list below is
            // separate.
            base.Add(m_MNTSC);

            // JNTSC
            m_JNTSC = SoftKeyInfoFactory.CreateInstance(m_JNTSC);
            m_JNTSC.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleButton;
            m_JNTSC.LabelText1 = EnumUtils.GetGuiName(TVTriggerStandard.JNTSC);
            m_JNTSC.ButtonData = TVTriggerStandard.JNTSC;
            m_JNTSC.BranchContext = ReturnToPrevious;
            m_JNTSC.HelpContext = 3425;
            base.Add(m_JNTSC);

            // NTSC443
            m_NTSC443 = SoftKeyInfoFactory.CreateInstance(m_NTSC443);
            m_NTSC443.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleButton;
            m_NTSC443.LabelText1 = EnumUtils.GetGuiName(TVTriggerStandard.NTSC443);
            m_NTSC443.ButtonData = TVTriggerStandard.NTSC443;
            m_NTSC443.BranchContext = ReturnToPrevious;
            m_NTSC443.HelpContext = 3426;
            base.Add(m_NTSC443);

            // MPAL
            m_MPAL = SoftKeyInfoFactory.CreateInstance(m_MPAL);
            m_MPAL.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleButton;
            m_MPAL.LabelText1 = EnumUtils.GetGuiName(TVTriggerStandard.MPAL);
            m_MPAL.ButtonData = TVTriggerStandard.MPAL;
            m_MPAL.BranchContext = ReturnToPrevious;
            m_MPAL.HelpContext = 3427;
            base.Add(m_MPAL);

            // NPAL
            m_NPAL = SoftKeyInfoFactory.CreateInstance(m_NPAL);
            m_NPAL.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleButton;
            m_NPAL.LabelText1 = EnumUtils.GetGuiName(TVTriggerStandard.NPAL);
            m_NPAL.ButtonData = TVTriggerStandard.NPAL;
            m_NPAL.BranchContext = ReturnToPrevious;
            m_NPAL.HelpContext = 3428;
            base.Add(m_NPAL);

            // CPAL
            m_CPAL = SoftKeyInfoFactory.CreateInstance(m_CPAL);
            m_CPAL.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleButton;
            m_CPAL.LabelText1 = EnumUtils.GetGuiName(TVTriggerStandard.CPAL);
            m_CPAL.ButtonData = TVTriggerStandard.CPAL;
            m_CPAL.BranchContext = ReturnToPrevious;
            m_CPAL.HelpContext = 3429;
            base.Add(m_CPAL);

            // BPAL
            m_BPAL = SoftKeyInfoFactory.CreateInstance(m_BPAL);
            m_BPAL.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleButton;
            m_BPAL.LabelText1 = EnumUtils.GetGuiName(TVTriggerStandard.BPAL);
            m_BPAL.ButtonData = TVTriggerStandard.BPAL;
            m_BPAL.BranchContext = ReturnToPrevious;
            m_BPAL.HelpContext = 3430;
            base.Add(m_BPAL);

            // PAL60
            m_PAL60 = SoftKeyInfoFactory.CreateInstance(m_PAL60);
            m_PAL60.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleButton;
            m_PAL60.LabelText1 = EnumUtils.GetGuiName(TVTriggerStandard.PAL60);
            m_PAL60.ButtonData = TVTriggerStandard.PAL60;
            m_PAL60.BranchContext = ReturnToPrevious;
            m_PAL60.HelpContext = 3431;
            base.Add(m_PAL60);

            // LSECAM
            m_LSECAM = SoftKeyInfoFactory.CreateInstance(m_LSECAM);
            m_LSECAM.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleButton;
            m_LSECAM.LabelText1 = EnumUtils.GetGuiName(TVTriggerStandard.LSECAM);
            m_LSECAM.ButtonData = TVTriggerStandard.LSECAM;
            m_LSECAM.BranchContext = ReturnToPrevious;
            m_LSECAM.HelpContext = 3432;
            base.Add(m_LSECAM);            

            // Binds the nine keys as one choice to the standard parameter, in the same order they
            // were added to the panel.
            OneOfNInfoList list = new OneOfNInfoList();
            list.BindParameter = (dic.SafeGet<Keysight.SA.Data.IEnumParameter>("TV Trigger Standard"));
            list.Add(m_MNTSC);
            list.Add(m_JNTSC);
            list.Add(m_NTSC443);
            list.Add(m_MPAL);
            list.Add(m_NPAL);
            list.Add(m_CPAL);
            list.Add(m_BPAL);
            list.Add(m_PAL60);
            list.Add(m_LSECAM);
            // The list is registered with the panel's OneOfNInfoListCollection; building it alone
            // does not attach it.
            OneOfNInfoListCollection.Add(list);

            Title = ResourceCatalog.SoftpanelResources.StandardTitle;
            // Same help context as the setup panel's standard key, so both lead to the same help
            // entry.
            HelpContext = 3423;
        }
    }
}
