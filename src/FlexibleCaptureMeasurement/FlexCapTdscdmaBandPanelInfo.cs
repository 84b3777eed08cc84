/*
 * Builds the Tdscdma band selection panel from seven one-of-N keys, None and Bands A to F. The
 * keys are grouped and bound to the List Seq Acq Active Band enum parameter in the data
 * dictionary. The constructor first loads the resource manager, then lets InitialiseComponent
 * create, label and add the keys. Next it collects them in a OneOfNInfoList registered with the
 * panel, and gives each key the ListSequencerRadioBand value it stands for. Every key's branch
 * context is ReturnToPrevious.
 */
using System.Resources;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    class FlexCapTdscdmaBandPanelInfo : SoftPanelInfo
    {
        #region Constructor(s)
        public FlexCapTdscdmaBandPanelInfo(IDataDictionary dict)
            : base(dict)
        {
            // InitialiseComponent reads the title and every label through this field, so the
            // resource manager has to be created before that call.
            m_ResourceManager = new ResourceManager(typeof(FlexCapTdscdmaBandPanelInfo));
            InitialiseComponent();
            //Assign to OneOfNInfoList
            OneOfNInfoList bandList = new OneOfNInfoList(new IOneOfNSelectionInfo[] {
                m_NoneBtn,
                m_BandABtn,
                m_BandBBtn,
                m_BandCBtn,
                m_BandDBtn,
                m_BandEBtn,
                m_BandFBtn
            });
            // If this entry is not an IEnumParameter, the as cast leaves BindParameter null.
            bandList.BindParameter = _dataDictionary["List Seq Acq Active Band"] as IEnumParameter;
            // The ButtonData values assigned next pair each key with a band, None with Unused.
            // They are set after the list is registered, but on the same key objects the list
            // holds.
            OneOfNInfoListCollection.Add(bandList);

            ((IOneOfNSelectionInfo)m_NoneBtn).ButtonData = ListSequencerRadioBand.Unused;
            ((IOneOfNSelectionInfo)m_BandABtn).ButtonData = ListSequencerRadioBand.BandA;
            ((IOneOfNSelectionInfo)m_BandBBtn).ButtonData = ListSequencerRadioBand.BandB;
            ((IOneOfNSelectionInfo)m_BandCBtn).ButtonData = ListSequencerRadioBand.BandC;
            ((IOneOfNSelectionInfo)m_BandDBtn).ButtonData = ListSequencerRadioBand.BandD;
            ((IOneOfNSelectionInfo)m_BandEBtn).ButtonData = ListSequencerRadioBand.BandE;
            ((IOneOfNSelectionInfo)m_BandFBtn).ButtonData = ListSequencerRadioBand.BandF;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Runs from the constructor before the band list is built, because the list is filled with
        /// whatever key references the fields hold at that moment. Each block creates a key, styles
        /// it, labels it from the resources, sets its branch context to ReturnToPrevious, gives it
        /// its own help context and adds it to the panel. The keys are therefore added in the order
        /// None, A, B, C, D, E, F.
        /// </summary>
        public void InitialiseComponent()
        {
            // Strings are looked up by resource key through m_ResourceManager;
            // ResourceManager.GetString returns null for a key it cannot find.
            Title = m_ResourceManager.GetString("TDSCDMA");

            //none
            m_NoneBtn = SoftKeyInfoFactory.CreateInstance(m_NoneBtn);
            ((IImmediateActionSoftKeyInfo)m_NoneBtn).ButtonStyle = ImmediateActionStyle.Normal;
            ((IImmediateActionSoftKeyInfo)m_NoneBtn).LabelText1 = m_ResourceManager.GetString("None");
            ((IBranchInfo)m_NoneBtn).BranchContext = ReturnToPrevious;
            ((ISoftKeyInfo)m_NoneBtn).HelpContext = 37015;
            Add(m_NoneBtn);

            //BandA
            m_BandABtn = SoftKeyInfoFactory.CreateInstance(m_BandABtn);
            ((IImmediateActionSoftKeyInfo)m_BandABtn).ButtonStyle = ImmediateActionStyle.Normal;
            ((IImmediateActionSoftKeyInfo)m_BandABtn).LabelText1 = m_ResourceManager.GetString("BandA");
            ((IBranchInfo)m_BandABtn).BranchContext = ReturnToPrevious;
            ((ISoftKeyInfo)m_BandABtn).HelpContext = 37016;
            Add(m_BandABtn);

            //BandB
            m_BandBBtn = SoftKeyInfoFactory.CreateInstance(m_BandBBtn);
            ((IImmediateActionSoftKeyInfo)m_BandBBtn).ButtonStyle = ImmediateActionStyle.Normal;
            ((IImmediateActionSoftKeyInfo)m_BandBBtn).LabelText1 = m_ResourceManager.GetString("BandB");
            ((IBranchInfo)m_BandBBtn).BranchContext = ReturnToPrevious;
            ((ISoftKeyInfo)m_BandBBtn).HelpContext = 37017;
            Add(m_BandBBtn);

            //BandC
            m_BandCBtn = SoftKeyInfoFactory.CreateInstance(m_BandCBtn);
            ((IImmediateActionSoftKeyInfo)m_BandCBtn).ButtonStyle = ImmediateActionStyle.Normal;
            ((IImmediateActionSoftKeyInfo)m_BandCBtn).LabelText1 = m_ResourceManager.GetString("BandC");
            ((IBranchInfo)m_BandCBtn).BranchContext = ReturnToPrevious;
            ((ISoftKeyInfo)m_BandCBtn).HelpContext = 37018;
            Add(m_BandCBtn);

            //Band D
            m_BandDBtn = SoftKeyInfoFactory.CreateInstance(m_BandDBtn);
            ((IImmediateActionSoftKeyInfo)m_BandDBtn).ButtonStyle = ImmediateActionStyle.Normal;
            ((IImmediateActionSoftKeyInfo)m_BandDBtn).LabelText1 = m_ResourceManager.GetString("BandD");
            ((IBranchInfo)m_BandDBtn).BranchContext = ReturnToPrevious;
            ((ISoftKeyInfo)m_BandDBtn).HelpContext = 37019;
            Add(m_BandDBtn);

            //Band E
            m_BandEBtn = SoftKeyInfoFactory.CreateInstance(m_BandEBtn);
            ((IImmediateActionSoftKeyInfo)m_BandEBtn).ButtonStyle = ImmediateActionStyle.Normal;
            ((IImmediateActionSoftKeyInfo)m_BandEBtn).LabelText1 = m_ResourceManager.GetString("BandE");
            ((IBranchInfo)m_BandEBtn).BranchContext = ReturnToPrevious;
            ((ISoftKeyInfo)m_BandEBtn).HelpContext = 37020;
            Add(m_BandEBtn);

            //Band F
            m_BandFBtn = SoftKeyInfoFactory.CreateInstance(m_BandFBtn);
            ((IImmediateActionSoftKeyInfo)m_BandFBtn).ButtonStyle = ImmediateActionStyle.Normal;
            ((IImmediateActionSoftKeyInfo)m_BandFBtn).LabelText1 = m_ResourceManager.GetString("BandF");
            ((IBranchInfo)m_BandFBtn).BranchContext = ReturnToPrevious;
            ((ISoftKeyInfo)m_BandFBtn).HelpContext = 37021;
            Add(m_BandFBtn);

            // The panel's own help context is set only after all seven keys are added.
            HelpContext = 37014;
        }
        #endregion

        #region Fields
        /// <summary>
        /// Resolves strings from the resources associated with this class's type.
        /// </summary>
        ResourceManager m_ResourceManager;
        /// <summary>
        /// Each key field is cast to the immediate-action, branch and soft-key interfaces in
        /// InitialiseComponent to set the properties each one exposes.
        /// </summary>
        IOneOfNSelectionSoftKeyInfo m_NoneBtn;
        IOneOfNSelectionSoftKeyInfo m_BandABtn;
        IOneOfNSelectionSoftKeyInfo m_BandBBtn;
        IOneOfNSelectionSoftKeyInfo m_BandCBtn;
        IOneOfNSelectionSoftKeyInfo m_BandDBtn;
        IOneOfNSelectionSoftKeyInfo m_BandEBtn;
        IOneOfNSelectionSoftKeyInfo m_BandFBtn;
        #endregion
    }
}
