/*
 * Builds a soft key panel, titled from the "GSM" resource, with eleven one-of-N keys that pick a
 * ListSequencerRadioBand for the data dictionary's "List Seq Acq Active Band" enum parameter. The
 * constructor makes the resource manager and then calls InitialiseComponent, which creates, labels
 * and adds each key. The constructor then groups those key fields into a OneOfNInfoList, binds the
 * list to the parameter and sets each key's band value. The keys, the parameter and the bands
 * match FlexCapEdgeBandPanelInfo; only the title and the help context numbers are different.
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

    #region Class FlexCapGsmBandPanelInfo

    /// <summary>
    /// Each key lives in a field so that the instances added in InitialiseComponent are the ones
    /// the constructor later groups and tags.
    /// </summary>
    internal class FlexCapGsmBandPanelInfo : SoftPanelInfo
    {
        #region Constructors
        public FlexCapGsmBandPanelInfo(IDataDictionary dict)
            : base(dict)
        {
            // Must be created before InitialiseComponent, which reads the panel title and every
            // key label through it; ResourceManager(Type) finds resources named after this type's
            // full name in its assembly.
            m_ResourceManager = new ResourceManager(typeof(FlexCapGsmBandPanelInfo));
            InitialiseComponent();
            // Has to follow InitialiseComponent, since every key field is null before it runs; the
            // keys are listed in the same order they were added, starting with None and ending
            // with TGSM.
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

            // If the dictionary entry is not an IEnumParameter, the as cast leaves BindParameter
            // null instead of throwing.
            oneOfNInfoList.BindParameter = _dataDictionary["List Seq Acq Active Band"] as IEnumParameter;

            // Only the base panel's OneOfNInfoListCollection keeps this list; no field in this
            // class refers to it.
            OneOfNInfoListCollection.Add(oneOfNInfoList);

            // ButtonData ties each key to its band in the bound group: for example, the DCS1800
            // key carries ListSequencerRadioBand.DCS1800, and the None key carries Off.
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
            // The TGSM key's band value is TGSM810, matching the resource name used for its label.
            this.m_TGSMBtn.ButtonData = ListSequencerRadioBand.TGSM810;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Run once, from the constructor; all keys share ButtonStyle None and branch context
        /// ReturnToPrevious, and each differs only in its label resource name and help context
        /// number.
        /// </summary>
        public void InitialiseComponent()
        {
			// What is shown comes from the resources rather than from these names; GetString
			// returns null for a name the resources lack.
			Title = m_ResourceManager.GetString("GSM");
			// CreateInstance receives the field's current value, null on the constructor's call,
			// and the result is stored back before its properties are set.
			this.m_NoneBtn = SoftKeyInfoFactory.CreateInstance(this.m_NoneBtn);
			this.m_NoneBtn.ButtonStyle = ImmediateActionStyle.None;
			this.m_NoneBtn.LabelText1 = m_ResourceManager.GetString("None");
			this.m_NoneBtn.BranchContext = SoftPanelInfo.ReturnToPrevious;
			this.m_NoneBtn.HelpContext = 35011;
			base.Add(this.m_NoneBtn); 
			this.m_PGSMBtn = SoftKeyInfoFactory.CreateInstance(this.m_PGSMBtn);
			this.m_PGSMBtn.ButtonStyle = ImmediateActionStyle.None;
			this.m_PGSMBtn.LabelText1 = m_ResourceManager.GetString("PGSM");
			this.m_PGSMBtn.BranchContext = SoftPanelInfo.ReturnToPrevious;
			this.m_PGSMBtn.HelpContext = 35036;
			base.Add(this.m_PGSMBtn); 
			this.m_EGSMBtn = SoftKeyInfoFactory.CreateInstance(this.m_EGSMBtn);
			this.m_EGSMBtn.ButtonStyle = ImmediateActionStyle.None;
			this.m_EGSMBtn.LabelText1 = m_ResourceManager.GetString("EGSM");
			this.m_EGSMBtn.BranchContext = SoftPanelInfo.ReturnToPrevious;
			this.m_EGSMBtn.HelpContext = 35037;
			base.Add(this.m_EGSMBtn); 
			this.m_RGSMBtn = SoftKeyInfoFactory.CreateInstance(this.m_RGSMBtn);
			this.m_RGSMBtn.ButtonStyle = ImmediateActionStyle.None;
			this.m_RGSMBtn.LabelText1 = m_ResourceManager.GetString("RGSM");
			this.m_RGSMBtn.BranchContext = SoftPanelInfo.ReturnToPrevious;
			this.m_RGSMBtn.HelpContext = 35038;
			base.Add(this.m_RGSMBtn);
			this.m_DCS1800Btn = SoftKeyInfoFactory.CreateInstance(this.m_DCS1800Btn);
			this.m_DCS1800Btn.ButtonStyle = ImmediateActionStyle.None;
			this.m_DCS1800Btn.LabelText1 = m_ResourceManager.GetString("DCS1800");
			this.m_DCS1800Btn.BranchContext = SoftPanelInfo.ReturnToPrevious;
			this.m_DCS1800Btn.HelpContext = 35039;
			base.Add(this.m_DCS1800Btn); 
			this.m_PCS1900Btn = SoftKeyInfoFactory.CreateInstance(this.m_PCS1900Btn);
			this.m_PCS1900Btn.ButtonStyle = ImmediateActionStyle.None;
			this.m_PCS1900Btn.LabelText1 = m_ResourceManager.GetString("PCS1900");
			this.m_PCS1900Btn.BranchContext = SoftPanelInfo.ReturnToPrevious;
			this.m_PCS1900Btn.HelpContext = 35040;
			base.Add(this.m_PCS1900Btn);
			this.m_GSM450Btn = SoftKeyInfoFactory.CreateInstance(this.m_GSM450Btn);
			this.m_GSM450Btn.ButtonStyle = ImmediateActionStyle.None;
			this.m_GSM450Btn.LabelText1 = m_ResourceManager.GetString("GSM450");
			this.m_GSM450Btn.BranchContext = SoftPanelInfo.ReturnToPrevious;
			this.m_GSM450Btn.HelpContext = 35042;
			base.Add(this.m_GSM450Btn); 
			this.m_GSM480Btn = SoftKeyInfoFactory.CreateInstance(this.m_GSM480Btn);
			this.m_GSM480Btn.ButtonStyle = ImmediateActionStyle.None;
			this.m_GSM480Btn.LabelText1 = m_ResourceManager.GetString("GSM480");
			this.m_GSM480Btn.BranchContext = SoftPanelInfo.ReturnToPrevious;
			this.m_GSM480Btn.HelpContext = 35043;
			base.Add(this.m_GSM480Btn); 
			this.m_GSM850Btn = SoftKeyInfoFactory.CreateInstance(this.m_GSM850Btn);
			this.m_GSM850Btn.ButtonStyle = ImmediateActionStyle.None;
			this.m_GSM850Btn.LabelText1 = m_ResourceManager.GetString("GSM850");
			this.m_GSM850Btn.BranchContext = SoftPanelInfo.ReturnToPrevious;
			this.m_GSM850Btn.HelpContext = 35045;
			base.Add(this.m_GSM850Btn); 
			// GSM700 follows GSM850 here, the same position it has in the constructor's array.
			this.m_GSM700Btn = SoftKeyInfoFactory.CreateInstance(this.m_GSM700Btn);
			this.m_GSM700Btn.ButtonStyle = ImmediateActionStyle.None;
			this.m_GSM700Btn.LabelText1 = m_ResourceManager.GetString("GSM700");
			this.m_GSM700Btn.BranchContext = SoftPanelInfo.ReturnToPrevious;
			this.m_GSM700Btn.HelpContext = 35044;
			base.Add(this.m_GSM700Btn); 
			this.m_TGSMBtn = SoftKeyInfoFactory.CreateInstance(this.m_TGSMBtn);
			this.m_TGSMBtn.ButtonStyle = ImmediateActionStyle.None;
			this.m_TGSMBtn.LabelText1 = m_ResourceManager.GetString("TGSM810");
			this.m_TGSMBtn.BranchContext = SoftPanelInfo.ReturnToPrevious;
            this.m_TGSMBtn.HelpContext = 35041;
			base.Add(this.m_TGSMBtn);
            // Set after the keys are added; this is the help context of the panel itself, not of
            // any key.
            HelpContext = 35035;
        }
        #endregion
        
        #region Private member variables
        /// <summary>
        /// Set in the constructor ahead of InitialiseComponent, its only reader.
        /// </summary>
        private ResourceManager m_ResourceManager;
		/// <summary>
		/// These key fields are null until InitialiseComponent fills them; the constructor then
		/// reads all eleven to build the group and set ButtonData.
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

    #endregion  Class FlexCapGsmBandPanelInfo
}
