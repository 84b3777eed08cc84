/*
 * Builds a soft-key panel of mutually exclusive keys for picking the list sequencer's active radio
 * band. The constructor first creates the resource manager, because InitialiseComponent reads it
 * for the title and every label. InitialiseComponent then creates, styles and adds each key to the
 * panel. Only after that can the constructor put the same key objects into a OneOfNInfoList, bind
 * it to the "List Seq Acq Active Band" dictionary entry and give each key its
 * ListSequencerRadioBand value.
 */
using System.Resources;
using System.Collections.Generic;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.UI;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Data;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Panel with a title, a help context and seventeen one-of-N keys, one per band plus None, all
    /// held in fields so the constructor can reach them after InitialiseComponent has built them.
    /// </summary>
    internal class FlexCap1xEvdoBandPanelInfo : SoftPanelInfo
    {
        #region members
        /// <summary>
        /// Resource lookup keyed on this class, used for the panel title and every localized label;
        /// it is null until the constructor assigns it.
        /// </summary>
        private ResourceManager m_ResourceManager = null;
        /// <summary>
        /// Each key field stays null until InitialiseComponent assigns it, so no code may use these
        /// fields before that call.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_NoneBtn;
        private IOneOfNSelectionSoftKeyInfo m_UsCellBtn;
        private IOneOfNSelectionSoftKeyInfo m_USPCSBtn;
        private IOneOfNSelectionSoftKeyInfo m_JapanBtn;
        private IOneOfNSelectionSoftKeyInfo m_KoreanBtn;
        private IOneOfNSelectionSoftKeyInfo m_NMT450Btn;
        private IOneOfNSelectionSoftKeyInfo m_IMT2000Btn;
        private IOneOfNSelectionSoftKeyInfo m_upper700Btn;
        private IOneOfNSelectionSoftKeyInfo m_secondary800Btn;
        private IOneOfNSelectionSoftKeyInfo m_EuroPAMRBtn;
        private IOneOfNSelectionSoftKeyInfo m_PAMR800Btn;
        private IOneOfNSelectionSoftKeyInfo m_ImtExtBtn;
        private IOneOfNSelectionSoftKeyInfo m_USPCS1_9Btn;
        private IOneOfNSelectionSoftKeyInfo m_AWSBtn;
        private IOneOfNSelectionSoftKeyInfo m_US2_5Btn;
        private IOneOfNSelectionSoftKeyInfo m_publicBtn;
        private IOneOfNSelectionSoftKeyInfo m_lowerBtn;
        #endregion

        #region Constructor
        public FlexCap1xEvdoBandPanelInfo(IDataDictionary dict)
            : base(dict)
        {
            // Must come before InitialiseComponent, which calls GetString on this manager for
            // every label and would fail on a null reference otherwise.
            m_ResourceManager = new ResourceManager(typeof(FlexCap1xEvdoBandPanelInfo));

            // Has to run before the list below is built; earlier, every array element would still
            // be null.
            InitialiseComponent();

            // Groups all seventeen keys into one selection set, in the same order they were added
            // to the panel in InitialiseComponent.
            OneOfNInfoList list = new OneOfNInfoList(
                new IOneOfNSelectionInfo[] 
                { 
                    m_NoneBtn, 
                    m_UsCellBtn,
                    m_USPCSBtn,
                    m_JapanBtn,
                    m_KoreanBtn,
                    m_NMT450Btn,
                    m_IMT2000Btn,
                    m_upper700Btn,
                    m_secondary800Btn,
                    m_EuroPAMRBtn,
                    m_PAMR800Btn,
                    m_ImtExtBtn,
                    m_USPCS1_9Btn,
                    m_AWSBtn,
                    m_US2_5Btn,
                    m_publicBtn,
                    m_lowerBtn                    
                     
                
                }
               );

            // The as cast leaves BindParameter null if the dictionary entry is not an
            // IEnumParameter.
            list.BindParameter = _dataDictionary["List Seq Acq Active Band"] as IEnumParameter;
            // Registering the list with the base panel's collection is what ties the group to this
            // panel.
            base.OneOfNInfoListCollection.Add(list);


            #region bind radio buttons to enumerations
            // Gives each key its own distinct ListSequencerRadioBand member. These assignments run
            // after the list is built but change the same objects the list holds, so the list sees
            // the values.
            m_NoneBtn.ButtonData = ListSequencerRadioBand.None;
            m_UsCellBtn.ButtonData = ListSequencerRadioBand.USCell;
            m_USPCSBtn.ButtonData = ListSequencerRadioBand.USPCS;
            m_JapanBtn.ButtonData = ListSequencerRadioBand.Japan;
            m_KoreanBtn.ButtonData = ListSequencerRadioBand.Korean;
            m_NMT450Btn.ButtonData = ListSequencerRadioBand.NMT450;
            m_IMT2000Btn.ButtonData = ListSequencerRadioBand.IMT2000;
            m_upper700Btn.ButtonData = ListSequencerRadioBand.Upper700;
            m_secondary800Btn.ButtonData = ListSequencerRadioBand.Secondary800;
            m_EuroPAMRBtn.ButtonData = ListSequencerRadioBand.EuroPAMR;
            m_PAMR800Btn.ButtonData = ListSequencerRadioBand.PAMR800;
            m_ImtExtBtn.ButtonData = ListSequencerRadioBand.IMTEXT;
            m_USPCS1_9Btn.ButtonData = ListSequencerRadioBand.USPCS1_9;
            m_AWSBtn.ButtonData = ListSequencerRadioBand.AWS;
            m_US2_5Btn.ButtonData = ListSequencerRadioBand.US2_5;
            m_publicBtn.ButtonData = ListSequencerRadioBand.PublicSafety;
            m_lowerBtn.ButtonData = ListSequencerRadioBand.LowerSafety;
            #endregion
        }
        #endregion


        #region InitialiseComponent
        /// <summary>
        /// Public, but depends on m_ResourceManager already being set; the constructor provides
        /// that order. Each key follows the same steps: create it, set its style and label text,
        /// set BranchContext to ReturnToPrevious and a help context, then add it to the panel.
        /// </summary>
        public void InitialiseComponent()
        {
            // Title comes from the "xEVDO" resource; a changed resource key changes the panel
            // heading.
            this.Title = m_ResourceManager.GetString("xEVDO");

            // CreateInstance receives the field's current value, which on the constructor's call
            // is still null.
            m_NoneBtn = SoftKeyInfoFactory.CreateInstance(m_NoneBtn);
            m_NoneBtn.ButtonStyle = ImmediateActionStyle.OneLiner;
            m_NoneBtn.LabelText1 = m_ResourceManager.GetString("None");
            m_NoneBtn.BranchContext = ReturnToPrevious;
            // Help contexts for the band keys run consecutively from 35090 to 35105; None is
            // outside that run at 35236.
            m_NoneBtn.HelpContext= 35236;
            base.Add(m_NoneBtn);

            m_UsCellBtn = SoftKeyInfoFactory.CreateInstance(m_UsCellBtn);
            m_UsCellBtn.ButtonStyle = ImmediateActionStyle.OneLiner;
            m_UsCellBtn.LabelText1 = m_ResourceManager.GetString("USCell");
            m_UsCellBtn.BranchContext = ReturnToPrevious;
            m_UsCellBtn.HelpContext = 35090;
            base.Add(m_UsCellBtn);

            m_USPCSBtn = SoftKeyInfoFactory.CreateInstance(m_USPCSBtn);
            m_USPCSBtn.ButtonStyle = ImmediateActionStyle.OneLiner;
            m_USPCSBtn.LabelText1 = m_ResourceManager.GetString("USPCS");
            m_USPCSBtn.BranchContext = ReturnToPrevious;
            m_USPCSBtn.HelpContext = 35091;
            base.Add(m_USPCSBtn);

            m_JapanBtn = SoftKeyInfoFactory.CreateInstance(m_JapanBtn);
            m_JapanBtn.ButtonStyle = ImmediateActionStyle.OneLiner;
            // The resource key ("JapanCell") differs from the field name, so renaming either side
            // needs the resource file checked.
            m_JapanBtn.LabelText1 = m_ResourceManager.GetString("JapanCell");
            m_JapanBtn.BranchContext = ReturnToPrevious;
            m_JapanBtn.HelpContext = 35092;
            base.Add(m_JapanBtn);

            m_KoreanBtn = SoftKeyInfoFactory.CreateInstance(m_KoreanBtn);
            m_KoreanBtn.ButtonStyle = ImmediateActionStyle.OneLiner;
            m_KoreanBtn.LabelText1 = m_ResourceManager.GetString("KoreanPCS");
            m_KoreanBtn.BranchContext = ReturnToPrevious;
            m_KoreanBtn.HelpContext = 35093;
            base.Add(m_KoreanBtn);

            m_NMT450Btn = SoftKeyInfoFactory.CreateInstance(m_NMT450Btn);
            m_NMT450Btn.ButtonStyle = ImmediateActionStyle.OneLiner;
            m_NMT450Btn.LabelText1 = m_ResourceManager.GetString("NMT450");
            m_NMT450Btn.BranchContext = ReturnToPrevious;
            m_NMT450Btn.HelpContext = 35094;
            base.Add(m_NMT450Btn);

            m_IMT2000Btn = SoftKeyInfoFactory.CreateInstance(m_IMT2000Btn);
            m_IMT2000Btn.ButtonStyle = ImmediateActionStyle.OneLiner;
            m_IMT2000Btn.LabelText1 = m_ResourceManager.GetString("IMT2000");
            m_IMT2000Btn.BranchContext = ReturnToPrevious;
            m_IMT2000Btn.HelpContext = 35095;
            base.Add(m_IMT2000Btn);

            m_upper700Btn = SoftKeyInfoFactory.CreateInstance(m_upper700Btn);
            m_upper700Btn.ButtonStyle = ImmediateActionStyle.OneLiner;
            m_upper700Btn.LabelText1 = m_ResourceManager.GetString("Upper700");
            m_upper700Btn.BranchContext = ReturnToPrevious;
            m_upper700Btn.HelpContext = 35096;
            base.Add(m_upper700Btn);

            m_secondary800Btn = SoftKeyInfoFactory.CreateInstance(m_secondary800Btn);
            m_secondary800Btn.ButtonStyle = ImmediateActionStyle.OneLiner;
            m_secondary800Btn.LabelText1 = m_ResourceManager.GetString("Secondary800");
            m_secondary800Btn.BranchContext = ReturnToPrevious;
            m_secondary800Btn.HelpContext = 35097;
            base.Add(m_secondary800Btn);

            m_EuroPAMRBtn = SoftKeyInfoFactory.CreateInstance(m_EuroPAMRBtn);
            m_EuroPAMRBtn.ButtonStyle = ImmediateActionStyle.OneLiner;
            m_EuroPAMRBtn.LabelText1 = m_ResourceManager.GetString("EuroPAMR");
            m_EuroPAMRBtn.BranchContext = ReturnToPrevious;
            m_EuroPAMRBtn.HelpContext = 35098;
            base.Add(m_EuroPAMRBtn);

            m_PAMR800Btn = SoftKeyInfoFactory.CreateInstance(m_PAMR800Btn);
            m_PAMR800Btn.ButtonStyle = ImmediateActionStyle.OneLiner;
            // Label comes from the "PAMR" resource, not a "PAMR800" key, even though the field and
            // enum member are PAMR800.
            m_PAMR800Btn.LabelText1 = m_ResourceManager.GetString("PAMR");
            m_PAMR800Btn.BranchContext = ReturnToPrevious;
            m_PAMR800Btn.HelpContext = 35099;
            base.Add(m_PAMR800Btn);

            m_ImtExtBtn = SoftKeyInfoFactory.CreateInstance(m_ImtExtBtn);
            m_ImtExtBtn.ButtonStyle = ImmediateActionStyle.OneLiner;
            m_ImtExtBtn.LabelText1 = m_ResourceManager.GetString("IMTEXT");
            m_ImtExtBtn.BranchContext = ReturnToPrevious;
            m_ImtExtBtn.HelpContext = 35100;
            base.Add(m_ImtExtBtn);

            m_USPCS1_9Btn = SoftKeyInfoFactory.CreateInstance(m_USPCS1_9Btn);
            m_USPCS1_9Btn.ButtonStyle = ImmediateActionStyle.OneLiner;
            m_USPCS1_9Btn.LabelText1 = m_ResourceManager.GetString("USPCS1_9G");
            m_USPCS1_9Btn.BranchContext = ReturnToPrevious;
            m_USPCS1_9Btn.HelpContext = 35101;
            base.Add(m_USPCS1_9Btn);

            m_AWSBtn = SoftKeyInfoFactory.CreateInstance(m_AWSBtn);
            m_AWSBtn.ButtonStyle = ImmediateActionStyle.OneLiner;
            m_AWSBtn.LabelText1 = m_ResourceManager.GetString("AWS");
            m_AWSBtn.BranchContext = ReturnToPrevious;
            m_AWSBtn.HelpContext = 35102;
            base.Add(m_AWSBtn);

            m_US2_5Btn = SoftKeyInfoFactory.CreateInstance(m_US2_5Btn);
            m_US2_5Btn.ButtonStyle = ImmediateActionStyle.OneLiner;
            // Resource key "US25GHz" does not follow the field name m_US2_5Btn.
            m_US2_5Btn.LabelText1 = m_ResourceManager.GetString("US25GHz");
            m_US2_5Btn.BranchContext = ReturnToPrevious;
            m_US2_5Btn.HelpContext = 35103;
            base.Add(m_US2_5Btn);

            m_publicBtn = SoftKeyInfoFactory.CreateInstance(m_publicBtn);
            // TwoLiner style, so the label is split across LabelText1 and LabelText2, both read
            // from resources here.
            m_publicBtn.ButtonStyle = ImmediateActionStyle.TwoLiner;
            m_publicBtn.LabelText1 = m_ResourceManager.GetString("Public");
            m_publicBtn.LabelText2 = m_ResourceManager.GetString("Safety");
            m_publicBtn.BranchContext = ReturnToPrevious;
            m_publicBtn.HelpContext = 35104;
            base.Add(m_publicBtn);

            m_lowerBtn = SoftKeyInfoFactory.CreateInstance(m_lowerBtn);
            // Also TwoLiner; LabelText1 is localized from "C2KLower" but LabelText2 is set below
            // to a fixed string.
            m_lowerBtn.ButtonStyle = ImmediateActionStyle.TwoLiner;
            m_lowerBtn.LabelText1 = m_ResourceManager.GetString("C2KLower");
            // Literal text, not a resource lookup, so this second line stays "700" in every
            // language.
            m_lowerBtn.LabelText2 = "700";
            m_lowerBtn.BranchContext = ReturnToPrevious;
            m_lowerBtn.HelpContext = 35105;
            base.Add(m_lowerBtn);

            // Sets the panel's own help context, separate from the per-key contexts set above.
            HelpContext = 35089;
        }
        #endregion
    }
}
