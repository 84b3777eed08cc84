/*
 * Builds a soft key panel, titled from the "EDGE" resource, whose eleven one-of-N keys choose a
 * ListSequencerRadioBand for the data dictionary's "List Seq Acq Active Band" enum parameter. The
 * constructor first creates the resource manager. InitialiseComponent then creates, labels and
 * adds every key. Only after that are the same key fields grouped into a OneOfNInfoList, bound to
 * the parameter and given their band values. The keys, the bound parameter and the band values are
 * the same as in FlexCapGsmBandPanelInfo; only the title and the help context numbers differ.
 */
namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    using System.Collections.Generic;
    using System.Text;
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Types;
    using Keysight.SA.Data;
    using System.Resources;

    #region Class FlexCapEdgeBandPanelInfo

    /// <summary>
    /// Keeps every key in a field so the constructor can reach the instances that
    /// InitialiseComponent created and added.
    /// </summary>
    internal class FlexCapEdgeBandPanelInfo : SoftPanelInfo
    {
        #region Constructors
        public FlexCapEdgeBandPanelInfo(IDataDictionary dict)
            : base(dict)
        {
            // Has to exist before InitialiseComponent runs, because the title and every key label
            // are read through it; ResourceManager(Type) looks up resources named after this
            // type's full name in its assembly.
            m_ResourceManager = new ResourceManager(typeof(FlexCapEdgeBandPanelInfo));
            InitialiseComponent();
            // Built after InitialiseComponent because until then every key field is still null;
            // the array lists the keys in the same order as the Add calls, None first and TGSM
            // last.
            OneOfNInfoList oneOfNInfoList = new OneOfNInfoList(
                    new IOneOfNSelectionInfo[] 
                            {
                                this.m_NoneBtn,
                                this.m_PGSMBtn,
                                this.m_EGSMBtn,
                                this.m_RGSMBtn,
                                this.m_DCS1800Btn,
                                this.m_PCS1900Btn,
                                this.m_GSM450Btn,
                                this.m_GSM480Btn,
                                this.m_GSM850Btn,
                                this.m_GSM700Btn,
                                this.m_TGSMBtn,
                            });

            // The as cast gives null instead of throwing when the entry is not an IEnumParameter.
            oneOfNInfoList.BindParameter = _dataDictionary["List Seq Acq Active Band"] as IEnumParameter;

            // The list is kept only by the base panel's OneOfNInfoListCollection; this class holds
            // no reference of its own to it.
            OneOfNInfoListCollection.Add(oneOfNInfoList);

            // Each key's ButtonData is the band it stands for in the bound group: for example, the
            // PGSM key carries ListSequencerRadioBand.PGSM, while the None key carries Off rather
            // than a band.
            this.m_NoneBtn.ButtonData = ListSequencerRadioBand.Off;
            this.m_PGSMBtn.ButtonData = ListSequencerRadioBand.PGSM;
            this.m_EGSMBtn.ButtonData = ListSequencerRadioBand.EGSM;
            this.m_RGSMBtn.ButtonData = ListSequencerRadioBand.RGSM;
            this.m_DCS1800Btn.ButtonData = ListSequencerRadioBand.DCS1800;
            this.m_PCS1900Btn.ButtonData = ListSequencerRadioBand.PCS1900;
            this.m_GSM450Btn.ButtonData = ListSequencerRadioBand.GSM450;
            this.m_GSM480Btn.ButtonData = ListSequencerRadioBand.GSM480;
            this.m_GSM850Btn.ButtonData = ListSequencerRadioBand.GSM850;
            this.m_GSM700Btn.ButtonData = ListSequencerRadioBand.GSM700;
            // The TGSM key carries TGSM810, the same name as the resource key used for its label.
            this.m_TGSMBtn.ButtonData = ListSequencerRadioBand.TGSM810;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Called once, by the constructor; every key gets ButtonStyle None and branch context
        /// ReturnToPrevious, and the keys differ only in label resource name and help context
        /// number.
        /// </summary>
        public void InitialiseComponent()
        {
			// The displayed text comes from the resources, not from these names; GetString returns
			// null when a name is missing from the resources.
			Title = m_ResourceManager.GetString("EDGE");
			// CreateInstance is passed the current field, which is null on the constructor's call,
			// and its result replaces the field before any property is set.
			this.m_NoneBtn = SoftKeyInfoFactory.CreateInstance(this.m_NoneBtn);
			this.m_NoneBtn.ButtonStyle = ImmediateActionStyle.None;
			this.m_NoneBtn.LabelText1 = m_ResourceManager.GetString("None");
			this.m_NoneBtn.BranchContext = SoftPanelInfo.ReturnToPrevious;
			this.m_NoneBtn.HelpContext = 35233;
			base.Add(this.m_NoneBtn); 
			this.m_PGSMBtn = SoftKeyInfoFactory.CreateInstance(this.m_PGSMBtn);
			this.m_PGSMBtn.ButtonStyle = ImmediateActionStyle.None;
			this.m_PGSMBtn.LabelText1 = m_ResourceManager.GetString("PGSM");
			this.m_PGSMBtn.BranchContext = SoftPanelInfo.ReturnToPrevious;
			this.m_PGSMBtn.HelpContext = 35047;
			base.Add(this.m_PGSMBtn); 
			this.m_EGSMBtn = SoftKeyInfoFactory.CreateInstance(this.m_EGSMBtn);
			this.m_EGSMBtn.ButtonStyle = ImmediateActionStyle.None;
			this.m_EGSMBtn.LabelText1 = m_ResourceManager.GetString("EGSM");
			this.m_EGSMBtn.BranchContext = SoftPanelInfo.ReturnToPrevious;
			this.m_EGSMBtn.HelpContext = 35048;
			base.Add(this.m_EGSMBtn); 
			this.m_RGSMBtn = SoftKeyInfoFactory.CreateInstance(this.m_RGSMBtn);
			this.m_RGSMBtn.ButtonStyle = ImmediateActionStyle.None;
			this.m_RGSMBtn.LabelText1 = m_ResourceManager.GetString("RGSM");
			this.m_RGSMBtn.BranchContext = SoftPanelInfo.ReturnToPrevious;
			this.m_RGSMBtn.HelpContext = 35049;
			base.Add(this.m_RGSMBtn);
			this.m_DCS1800Btn = SoftKeyInfoFactory.CreateInstance(this.m_DCS1800Btn);
			this.m_DCS1800Btn.ButtonStyle = ImmediateActionStyle.None;
			this.m_DCS1800Btn.LabelText1 = m_ResourceManager.GetString("DCS1800");
			this.m_DCS1800Btn.BranchContext = SoftPanelInfo.ReturnToPrevious;
			this.m_DCS1800Btn.HelpContext = 35050;
			base.Add(this.m_DCS1800Btn); 
			this.m_PCS1900Btn = SoftKeyInfoFactory.CreateInstance(this.m_PCS1900Btn);
			this.m_PCS1900Btn.ButtonStyle = ImmediateActionStyle.None;
			this.m_PCS1900Btn.LabelText1 = m_ResourceManager.GetString("PCS1900");
			this.m_PCS1900Btn.BranchContext = SoftPanelInfo.ReturnToPrevious;
			this.m_PCS1900Btn.HelpContext = 35051;
			base.Add(this.m_PCS1900Btn);
			this.m_GSM450Btn = SoftKeyInfoFactory.CreateInstance(this.m_GSM450Btn);
			this.m_GSM450Btn.ButtonStyle = ImmediateActionStyle.None;
			this.m_GSM450Btn.LabelText1 = m_ResourceManager.GetString("GSM450");
			this.m_GSM450Btn.BranchContext = SoftPanelInfo.ReturnToPrevious;
			this.m_GSM450Btn.HelpContext = 35053;
			base.Add(this.m_GSM450Btn); 
			this.m_GSM480Btn = SoftKeyInfoFactory.CreateInstance(this.m_GSM480Btn);
			this.m_GSM480Btn.ButtonStyle = ImmediateActionStyle.None;
			this.m_GSM480Btn.LabelText1 = m_ResourceManager.GetString("GSM480");
			this.m_GSM480Btn.BranchContext = SoftPanelInfo.ReturnToPrevious;
			this.m_GSM480Btn.HelpContext = 35054;
			base.Add(this.m_GSM480Btn); 
			this.m_GSM850Btn = SoftKeyInfoFactory.CreateInstance(this.m_GSM850Btn);
			this.m_GSM850Btn.ButtonStyle = ImmediateActionStyle.None;
			this.m_GSM850Btn.LabelText1 = m_ResourceManager.GetString("GSM850");
			this.m_GSM850Btn.BranchContext = SoftPanelInfo.ReturnToPrevious;
			this.m_GSM850Btn.HelpContext = 35056;
			base.Add(this.m_GSM850Btn); 
			// GSM700 is added after GSM850, which is the same place it takes in the constructor's
			// array.
			this.m_GSM700Btn = SoftKeyInfoFactory.CreateInstance(this.m_GSM700Btn);
			this.m_GSM700Btn.ButtonStyle = ImmediateActionStyle.None;
			this.m_GSM700Btn.LabelText1 = m_ResourceManager.GetString("GSM700");
			this.m_GSM700Btn.BranchContext = SoftPanelInfo.ReturnToPrevious;
			this.m_GSM700Btn.HelpContext = 35055;
			base.Add(this.m_GSM700Btn); 
			this.m_TGSMBtn = SoftKeyInfoFactory.CreateInstance(this.m_TGSMBtn);
			this.m_TGSMBtn.ButtonStyle = ImmediateActionStyle.None;
			this.m_TGSMBtn.LabelText1 = m_ResourceManager.GetString("TGSM810");
			this.m_TGSMBtn.BranchContext = SoftPanelInfo.ReturnToPrevious;
			this.m_TGSMBtn.HelpContext = 35052;
			base.Add(this.m_TGSMBtn);
			// Set after all keys are added; this is the panel's own help context, separate from
			// each key's.
			HelpContext = 35046;

        }
        #endregion
        
        #region Private member variables
        /// <summary>
        /// Assigned in the constructor before InitialiseComponent, which is its only reader.
        /// </summary>
        private ResourceManager m_ResourceManager;
		/// <summary>
		/// Each key field stays null until InitialiseComponent assigns it; the constructor reads
		/// all eleven afterwards for the group and the ButtonData values.
		/// </summary>
		private IOneOfNSelectionSoftKeyInfo m_NoneBtn;
		private IOneOfNSelectionSoftKeyInfo m_PGSMBtn;
		private IOneOfNSelectionSoftKeyInfo m_EGSMBtn;
		private IOneOfNSelectionSoftKeyInfo m_RGSMBtn;
		private IOneOfNSelectionSoftKeyInfo m_DCS1800Btn;
		private IOneOfNSelectionSoftKeyInfo m_PCS1900Btn;
		private IOneOfNSelectionSoftKeyInfo m_GSM450Btn;
		private IOneOfNSelectionSoftKeyInfo m_GSM480Btn;
		private IOneOfNSelectionSoftKeyInfo m_GSM850Btn;
		private IOneOfNSelectionSoftKeyInfo m_GSM700Btn;
		private IOneOfNSelectionSoftKeyInfo m_TGSMBtn;

        #endregion  Private member variables

}

    #endregion  Class FlexCapEdgeBandPanelInfo
}
