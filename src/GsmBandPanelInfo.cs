/*
 * Builds the soft-key panel that picks the GSM radio band, with one push-button key per band
 * value, bound as a single one-of-N group to the "RadioBand" parameter taken from the data
 * dictionary. The constructor first runs InitializePanel, which creates each key through the
 * factory, fills it in via InitializeSofkeyInfo and adds it to the panel. Only after that does the
 * constructor gather the same keys into the one-of-N list. The extended-R key is created, filled,
 * added and listed only when the enhanced licence check returns true, so the panel shows either
 * ten or eleven bands.
 */
using Agilent.SA.Utils;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    public class GsmBandPanelInfo : SoftPanelInfo
    {
        protected IOneOfNSelectionSoftKeyInfo _pGsm = null;
        protected IOneOfNSelectionSoftKeyInfo _eGsm = null;
        protected IOneOfNSelectionSoftKeyInfo _rGsm = null;
        /// <summary>
        /// Stays null unless GsmCommonUtilities.IsEnhancedCLicensed returns true, and each use of
        /// it sits behind that same check.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo _erGsm = null;
        protected IOneOfNSelectionSoftKeyInfo _dcs1800 = null;
        protected IOneOfNSelectionSoftKeyInfo _pcs1900 = null;
        protected IOneOfNSelectionSoftKeyInfo _gsm450 = null;
        protected IOneOfNSelectionSoftKeyInfo _gsm480 = null;
        protected IOneOfNSelectionSoftKeyInfo _gsm850 = null;
        protected IOneOfNSelectionSoftKeyInfo _gsm700 = null;
        protected IOneOfNSelectionSoftKeyInfo _tgsm810 = null;

        public GsmBandPanelInfo(IDataDictionary dic)
            : base(dic, null)
        {
            //Soft key initialization 
            InitializePanel();

            // The fields must already hold the created keys at this point, which is why
            // InitializePanel runs first. The extended-R key is left out here so it can be
            // inserted by position below.
            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] 
            { 
                _pGsm, _eGsm, _rGsm, _dcs1800, _pcs1900, _gsm450, _gsm480, _gsm850, _gsm700,_tgsm810 
                
            });

            
            list.BindParameter = dic.SafeGet<IParameter>("RadioBand");
            
            // Index 3 puts the extended-R key right after the R key (P=0, E=1, R=2), matching the
            // order in which InitializePanel adds the keys to the panel.
            if (GsmCommonUtilities.IsEnhancedCLicensed() == true)
                list.Insert(3,_erGsm);
                
            this.OneOfNInfoListCollection.Add(list);
        }

        private void InitializePanel()
        {
            _pGsm = SoftKeyInfoFactory.CreateInstance(_pGsm);
            _eGsm = SoftKeyInfoFactory.CreateInstance(_eGsm);
            _rGsm = SoftKeyInfoFactory.CreateInstance(_rGsm);
            if (GsmCommonUtilities.IsEnhancedCLicensed() == true)
                _erGsm = SoftKeyInfoFactory.CreateInstance(_erGsm);

            _dcs1800 = SoftKeyInfoFactory.CreateInstance(_dcs1800);
            _pcs1900 = SoftKeyInfoFactory.CreateInstance(_pcs1900);
            _gsm450 = SoftKeyInfoFactory.CreateInstance(_gsm450);
            _gsm480 = SoftKeyInfoFactory.CreateInstance(_gsm480);
            _gsm850 = SoftKeyInfoFactory.CreateInstance(_gsm850);
            _gsm700 = SoftKeyInfoFactory.CreateInstance(_gsm700);
            _tgsm810 = SoftKeyInfoFactory.CreateInstance(_tgsm810);

            InitializeSofkeyInfo(_pGsm, GsmRadioBand.Pgsm);
            InitializeSofkeyInfo(_eGsm, GsmRadioBand.Egsm);
            InitializeSofkeyInfo(_rGsm, GsmRadioBand.Rgsm);
            
            if (GsmCommonUtilities.IsEnhancedCLicensed() == true)
                InitializeSofkeyInfo(_erGsm, GsmRadioBand.Ergsm);

            InitializeSofkeyInfo(_dcs1800, GsmRadioBand.Dcs1800);
            InitializeSofkeyInfo(_pcs1900, GsmRadioBand.Pcs1900);
            InitializeSofkeyInfo(_gsm450, GsmRadioBand.Gsm450);
            InitializeSofkeyInfo(_gsm480, GsmRadioBand.Gsm480);
            InitializeSofkeyInfo(_gsm850, GsmRadioBand.Gsm850);
            InitializeSofkeyInfo(_gsm700, GsmRadioBand.Gsm700);
            InitializeSofkeyInfo(_tgsm810, GsmRadioBand.Tgsm810);

            this.Add(_pGsm);
            this.Add(_eGsm);
            this.Add(_rGsm);
            if (GsmCommonUtilities.IsEnhancedCLicensed() == true)
                this.Add(_erGsm);

            this.Add(_dcs1800);
            this.Add(_pcs1900);
            // Splits the keys into two pages. The first holds P, E, R, the optional ER key, DCS
            // 1800 and PCS 1900, which is five or six keys; the second holds the remaining five
            // bands.
            this.AddPageBreak();
            this.Add(_gsm450);
            this.Add(_gsm480);
            this.Add(_gsm850);
            this.Add(_gsm700);
            this.Add(_tgsm810);


            Title = SoftpanelResources.Band;
            Name = Title;
            HelpContext = 5500;
        }

        /// <summary>
        /// Gives every band key the same push-button setup and the panel's help context. The band
        /// value goes into ButtonData, and the label comes from the enum's GUI name, which is
        /// reused as the key's Name.
        /// </summary>
        private void InitializeSofkeyInfo(
            IOneOfNSelectionSoftKeyInfo info,
            GsmRadioBand val)
        {
            info.ButtonStyle = ImmediateActionStyle.PushButton;
            info.ButtonData = val;
            info.Enabled = true;
            info.KeyState = SoftKeyStates.Normal;
            info.LabelText1 = EnumUtils.GetGuiName(val);
            info.Name = info.LabelText1;
            info.BranchContext = ReturnToPrevious;
            info.HelpContext = 5500;
            info.UserEnabled = false;
            info.Visible = true;
        }
    }
}
