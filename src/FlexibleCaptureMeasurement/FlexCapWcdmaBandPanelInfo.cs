using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{/*
* Class Description:
* This class presents a set of soft keys for choosing the Seq Acq Active bands.
*/
    class FlexCapWcdmaBandPanelInfo : SoftPanelInfo
    {
        #region Member Variables

        // Resource manager for all UI related items (property key descriptions)
        private System.Resources.ResourceManager m_ResourceManager;
        //System.Resources.ResourceManager -Loads culture based resource text files
        private IOneOfNSelectionSoftKeyInfo m_NoneBtn;
        /// <summary>
        /// One key per band choice. Each field is null until InitialiseComponent assigns it, and
        /// the constructor's one-of-N array reads these same fields afterwards.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_BandIBtn;
        private IOneOfNSelectionSoftKeyInfo m_BandIIBtn;
        private IOneOfNSelectionSoftKeyInfo m_BandIIIBtn;
        private IOneOfNSelectionSoftKeyInfo m_BandIVBtn;
        private IOneOfNSelectionSoftKeyInfo m_BandVBtn;
        private IOneOfNSelectionSoftKeyInfo m_BandVIBtn;
        private IOneOfNSelectionSoftKeyInfo m_BandVIIBtn;
        private IOneOfNSelectionSoftKeyInfo m_BandVIIIBtn;
        private IOneOfNSelectionSoftKeyInfo m_BandIXBtn;
        private IOneOfNSelectionSoftKeyInfo m_BandXBtn;
        private IOneOfNSelectionSoftKeyInfo m_BandXIBtn;
        private IOneOfNSelectionSoftKeyInfo m_BandXIIBtn;
        private IOneOfNSelectionSoftKeyInfo m_BandXIIIBtn;
        private IOneOfNSelectionSoftKeyInfo m_BandXIVBtn;
        private IOneOfNSelectionSoftKeyInfo m_BandXIXBtn;
        #endregion Member Variables

        #region Constructor

        /// <summary>
        /// Order matters here: the resource manager must exist before InitialiseComponent reads
        /// labels from it. InitialiseComponent must also run before the array below is built, or
        /// the array would capture the fields' null values.
        /// </summary>
        public FlexCapWcdmaBandPanelInfo(IDataDictionary dict)
            : base(dict)
            {
                // Looks up strings in the resources tied to this type; the panel title and every
                // key label come from here.
                m_ResourceManager = new System.Resources.ResourceManager(typeof(FlexCapWcdmaBandPanelInfo));
                InitialiseComponent();

                // The array order is None first, then bands in ascending order with XIX last. This
                // matches the order in which InitialiseComponent adds the keys to the panel, so a
                // new band key needs an entry in both places.
                OneOfNInfoList oneOfN = new OneOfNInfoList(new IOneOfNSelectionInfo[] {
				   m_NoneBtn,m_BandIBtn,m_BandIIBtn,m_BandIIIBtn,m_BandIVBtn,m_BandVBtn,
                   m_BandVIBtn,m_BandVIIBtn,m_BandVIIIBtn,m_BandIXBtn,m_BandXBtn,
                   m_BandXIBtn,m_BandXIIBtn,m_BandXIIIBtn,m_BandXIVBtn, m_BandXIXBtn
                });

                // The as cast gives null instead of throwing when the dictionary entry is not an
                // IEnumParameter, and BindParameter is then set to null.
                oneOfN.BindParameter = _dataDictionary["List Seq Acq Active Band"] as Keysight.SA.Data.IEnumParameter;
                // The list is registered with the panel before the ButtonData values are set
                // below; both steps act on the same key objects.
                OneOfNInfoListCollection.Add(oneOfN); 

                // Each key is tagged with the ListSequencerRadioBand value it stands for. For
                // example, the None key gets the no-band value and the Band VII key gets the WCDMA
                // VII value.
                m_NoneBtn.ButtonData = Types.ListSequencerRadioBand.ListSequencerRadioBandNone;
                m_BandIBtn.ButtonData = Types.ListSequencerRadioBand.ListSequencerRadioBandWCdMaI;
                m_BandIIBtn.ButtonData = Types.ListSequencerRadioBand.ListSequencerRadioBandWCdMaII;
                m_BandIIIBtn.ButtonData = Types.ListSequencerRadioBand.ListSequencerRadioBandWCdMaIII;
                m_BandIVBtn.ButtonData = Types.ListSequencerRadioBand.ListSequencerRadioBandWCdMaIV;
                m_BandVBtn.ButtonData = Types.ListSequencerRadioBand.ListSequencerRadioBandWCdMaV;
                m_BandVIBtn.ButtonData = Types.ListSequencerRadioBand.ListSequencerRadioBandWCdMaVI;
                m_BandVIIBtn.ButtonData = Types.ListSequencerRadioBand.ListSequencerRadioBandWCdMaVII;
                m_BandVIIIBtn.ButtonData = Types.ListSequencerRadioBand.ListSequencerRadioBandWCdMaVIII;
                m_BandIXBtn.ButtonData = Types.ListSequencerRadioBand.ListSequencerRadioBandWCdMaIX;
                m_BandXBtn.ButtonData = Types.ListSequencerRadioBand.ListSequencerRadioBandWCdMaX;
                m_BandXIBtn.ButtonData = Types.ListSequencerRadioBand.ListSequencerRadioBandWCdMaXI;
                m_BandXIIBtn.ButtonData = Types.ListSequencerRadioBand.ListSequencerRadioBandWCdMaXII;
                m_BandXIIIBtn.ButtonData = Types.ListSequencerRadioBand.ListSequencerRadioBandWCdMaXIII;
                m_BandXIVBtn.ButtonData = Types.ListSequencerRadioBand.ListSequencerRadioBandWCdMaXIV;
                m_BandXIXBtn.ButtonData = Types.ListSequencerRadioBand.ListSequencerRadioBandWCdMaXIX;
            }

        #endregion Constructor

        #region Initialise


        /// <summary>
        /// Sets the panel title and creates the sixteen keys in a fixed order. Every key goes
        /// through the same steps: create through SoftKeyInfoFactory, set the one-line style, read
        /// the label from the resources by band name, set BranchContext to ReturnToPrevious, set a
        /// help context, then Add. It must run after m_ResourceManager is assigned, since the title
        /// and every label are read from it.
        /// </summary>
        public void InitialiseComponent()
        {
            // ResourceManager.GetString returns null when the name is found neither for the
            // current culture nor in its fallbacks, so a missing entry leaves the title null.
            Title = m_ResourceManager.GetString("WCDMA");

            #region None
            // CreateInstance is handed the field's current value, which is still null during
            // construction, and the returned key replaces it.
            m_NoneBtn = SoftKeyInfoFactory.CreateInstance(m_NoneBtn);
            m_NoneBtn.ButtonStyle = ImmediateActionStyle.OneLine;
            m_NoneBtn.LabelText1 = m_ResourceManager.GetString("None");
            m_NoneBtn.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_NoneBtn.HelpContext = 35234;

            // Keys are added in the same order as they appear in the constructor's one-of-N array.
            this.Add(m_NoneBtn);
            #endregion None

            #region BandI
            m_BandIBtn = SoftKeyInfoFactory.CreateInstance(m_BandIBtn);
            m_BandIBtn.ButtonStyle = ImmediateActionStyle.OneLine;
            m_BandIBtn.LabelText1 = m_ResourceManager.GetString("BandI");
            m_BandIBtn.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_BandIBtn.HelpContext = 35058;

            this.Add(m_BandIBtn);
            #endregion BandI

            #region BandII
            m_BandIIBtn = SoftKeyInfoFactory.CreateInstance(m_BandIIBtn);
            m_BandIIBtn.ButtonStyle = ImmediateActionStyle.OneLine;
            m_BandIIBtn.LabelText1 = m_ResourceManager.GetString("BandII");
            m_BandIIBtn.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_BandIIBtn.HelpContext = 35059;

            this.Add(m_BandIIBtn);
            #endregion BandII

            #region BandIII
            m_BandIIIBtn = SoftKeyInfoFactory.CreateInstance(m_BandIIIBtn);
            m_BandIIIBtn.ButtonStyle = ImmediateActionStyle.OneLine;
            m_BandIIIBtn.LabelText1 = m_ResourceManager.GetString("BandIII");
            m_BandIIIBtn.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_BandIIIBtn.HelpContext = 35060;

            this.Add(m_BandIIIBtn);
            #endregion BandIII

            #region BandIV
            m_BandIVBtn = SoftKeyInfoFactory.CreateInstance(m_BandIVBtn);
            m_BandIVBtn.ButtonStyle = ImmediateActionStyle.OneLine;
            m_BandIVBtn.LabelText1 = m_ResourceManager.GetString("BandIV");
            m_BandIVBtn.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_BandIVBtn.HelpContext = 35061;

            this.Add(m_BandIVBtn);
            #endregion BandIV

            #region BandV
            m_BandVBtn = SoftKeyInfoFactory.CreateInstance(m_BandVBtn);
            m_BandVBtn.ButtonStyle = ImmediateActionStyle.OneLine;
            m_BandVBtn.LabelText1 = m_ResourceManager.GetString("BandV");
            m_BandVBtn.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_BandVBtn.HelpContext = 35062;

            this.Add(m_BandVBtn);
            #endregion BandV

            #region BandVI
            m_BandVIBtn = SoftKeyInfoFactory.CreateInstance(m_BandVIBtn);
            m_BandVIBtn.ButtonStyle = ImmediateActionStyle.OneLine;
            m_BandVIBtn.LabelText1 = m_ResourceManager.GetString("BandVI");
            m_BandVIBtn.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_BandVIBtn.HelpContext = 35063;

            this.Add(m_BandVIBtn);
            #endregion BandVI

            #region BandVII
            m_BandVIIBtn = SoftKeyInfoFactory.CreateInstance(m_BandVIIBtn);
            m_BandVIIBtn.ButtonStyle = ImmediateActionStyle.OneLine;
            m_BandVIIBtn.LabelText1 = m_ResourceManager.GetString("BandVII");
            m_BandVIIBtn.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_BandVIIBtn.HelpContext = 35064;

            this.Add(m_BandVIIBtn);
            #endregion BandVII

            #region BandVIII
            m_BandVIIIBtn = SoftKeyInfoFactory.CreateInstance(m_BandVIIIBtn);
            m_BandVIIIBtn.ButtonStyle = ImmediateActionStyle.OneLine;
            m_BandVIIIBtn.LabelText1 = m_ResourceManager.GetString("BandVIII");
            m_BandVIIIBtn.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_BandVIIIBtn.HelpContext = 35065;

            this.Add(m_BandVIIIBtn);
            #endregion BandVIII

            #region BandIX
            m_BandIXBtn = SoftKeyInfoFactory.CreateInstance(m_BandIXBtn);
            m_BandIXBtn.ButtonStyle = ImmediateActionStyle.OneLine;
            m_BandIXBtn.LabelText1 = m_ResourceManager.GetString("BandIX");
            m_BandIXBtn.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_BandIXBtn.HelpContext = 35066;

            this.Add(m_BandIXBtn);
            #endregion BandIX

            #region BandX
            m_BandXBtn = SoftKeyInfoFactory.CreateInstance(m_BandXBtn);
            m_BandXBtn.ButtonStyle = ImmediateActionStyle.OneLine;
            m_BandXBtn.LabelText1 = m_ResourceManager.GetString("BandX");
            m_BandXBtn.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_BandXBtn.HelpContext = 35067;

            this.Add(m_BandXBtn);
            #endregion BandX
            
            #region BandXI
            m_BandXIBtn = SoftKeyInfoFactory.CreateInstance(m_BandXIBtn);
            m_BandXIBtn.ButtonStyle = ImmediateActionStyle.OneLine;
            m_BandXIBtn.LabelText1 = m_ResourceManager.GetString("BandXI");
            m_BandXIBtn.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_BandXIBtn.HelpContext = 35068;

            this.Add(m_BandXIBtn);
            #endregion BandXI
            
            #region BandXII
            m_BandXIIBtn = SoftKeyInfoFactory.CreateInstance(m_BandXIIBtn);
            m_BandXIIBtn.ButtonStyle = ImmediateActionStyle.OneLine;
            m_BandXIIBtn.LabelText1 = m_ResourceManager.GetString("BandXII");
            m_BandXIIBtn.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_BandXIIBtn.HelpContext = 35069;

            this.Add(m_BandXIIBtn);
            #endregion BandXII
            
            #region BandXIII
            m_BandXIIIBtn = SoftKeyInfoFactory.CreateInstance(m_BandXIIIBtn);
            m_BandXIIIBtn.ButtonStyle = ImmediateActionStyle.OneLine;
            m_BandXIIIBtn.LabelText1 = m_ResourceManager.GetString("BandXIII");
            m_BandXIIIBtn.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_BandXIIIBtn.HelpContext = 35070;

            this.Add(m_BandXIIIBtn);
            #endregion BandXIII
            
            #region  BandXIV
            m_BandXIVBtn = SoftKeyInfoFactory.CreateInstance(m_BandXIVBtn);
            m_BandXIVBtn.ButtonStyle = ImmediateActionStyle.OneLine;
            m_BandXIVBtn.LabelText1 = m_ResourceManager.GetString("BandXIV");
            m_BandXIVBtn.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_BandXIVBtn.HelpContext = 35071;

            this.Add(m_BandXIVBtn);
            #endregion  BandXIV
            
            #region BandXIX
            // Band XIX follows band XIV directly; bands XV to XVIII get no key on this panel.
            m_BandXIXBtn = SoftKeyInfoFactory.CreateInstance(m_BandXIXBtn);
            m_BandXIXBtn.ButtonStyle = ImmediateActionStyle.OneLine;
            m_BandXIXBtn.LabelText1 = m_ResourceManager.GetString("BandXIX");
            m_BandXIXBtn.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_BandXIXBtn.HelpContext = 37065;

            this.Add(m_BandXIXBtn);
            #endregion BandXIX
            
           // Sets the panel's own help context once all keys are in place.
           HelpContext = 35057;
        }
        #endregion Initialise
    }
}
