/*
 * Builds the Power Ref Carrier panel. Two selection keys form a one-of-N group bound to the
 * PowRefCarrierType enum, choosing either the reference carrier or the maximum-power carrier. Two
 * amplitude keys with Auto/Man toggles follow, one for the modulation reference power and one for
 * the switching reference power, each pairing an Auto boolean with an amplitude value from the
 * data dictionary. The constructor first calls the overridable InitializePanel to create and lay
 * out all keys, then assigns help ids by MeasMode and binds the selection group.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Utils;
using Agilent.SA.AppCommon;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Data.BlockMemory;
using Agilent.TMFramework;
using Agilent.SA.InstConfInterfaces;
using Agilent.SA.Utils.IO;
using Agilent.SA.Measurements;
using Agilent.SA.Dsp;
using Agilent.SA.Vsa;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Orfs
{
    /// <summary>
    /// Power Ref Carrier panel info.
    /// </summary>
    public class PanelInfoPowerRefCarrier : SoftPanelInfo
    {
        #region fields
        /// <summary>
        /// Selection keys whose ButtonData are the two PowRefCarrierType values. Together they form
        /// the one-of-N group built in the constructor.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_powerRefCarrRefCarr;
        protected IOneOfNSelectionSoftKeyInfo m_powerRefCarrMaxPwrCarr;

        /// <summary>
        /// Amplitude keys, each bound to an Auto flag and a manual amplitude parameter.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_modRefPwrButton;
        protected IActiveFunctionSoftKeyInfo m_transRefPwrButton;
        #endregion fields

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public PanelInfoPowerRefCarrier(IDataDictionary dic, object[] args) : base(dic, args)
        {
            // A virtual call made from the constructor, so an override runs before any derived
            // constructor body. The keys it creates must exist before the help ids and the
            // selection group below use them.
            InitializePanel();
            if (args != null && args[0] != null)
            {
                // BasicOrfs and Lte each set a full set of help ids, with both selection keys
                // sharing one id. Any other mode leaves all of them as they were.
                if ((MeasMode)args[0] == MeasMode.BasicOrfs)
                {
                    this.HelpContext = 14071;
                    m_powerRefCarrRefCarr.HelpContext = 14072;
                    m_powerRefCarrMaxPwrCarr.HelpContext = 14072;
                    m_modRefPwrButton.HelpContext = 14067;
                    m_transRefPwrButton.HelpContext = 14068;
                }
                else if ((MeasMode)args[0] == MeasMode.Lte)
                {
                    this.HelpContext = 11071;
                    m_powerRefCarrRefCarr.HelpContext = 11072;
                    m_powerRefCarrMaxPwrCarr.HelpContext = 11072;
                    m_modRefPwrButton.HelpContext = 11067;
                    m_transRefPwrButton.HelpContext = 11068;
                }
            }
            

            OneOfNInfoList oneOfN = new OneOfNInfoList(new IOneOfNSelectionInfo[] {
                m_powerRefCarrRefCarr,
                m_powerRefCarrMaxPwrCarr
            });

            // The group follows PowRefCarrierType, whose values match the ButtonData set in
            // InitializePanel. It is looked up with SafeGet, like the amplitude parameters.
            oneOfN.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("PowRefCarrierType");

            OneOfNInfoListCollection.Add(oneOfN);
            Name = "PowerRefCarrier";
            Title = SoftpanelResources.PwrRefCarrier;
        }

        #endregion Constructors

        #region Methods

        #region Initialization
        protected virtual void InitializePanel()
        {
            this.m_powerRefCarrRefCarr = SoftKeyInfoFactory.CreateInstance(this.m_powerRefCarrRefCarr);
            this.m_powerRefCarrMaxPwrCarr = SoftKeyInfoFactory.CreateInstance(this.m_powerRefCarrMaxPwrCarr);
            this.m_modRefPwrButton = SoftKeyInfoFactory.CreateInstance(this.m_modRefPwrButton);
            this.m_transRefPwrButton = SoftKeyInfoFactory.CreateInstance(this.m_transRefPwrButton);

            // 
            // m_powerRefCarrRefCarr
            // 
            this.m_powerRefCarrRefCarr.ButtonStyle = ImmediateActionStyle.Text;
            this.m_powerRefCarrRefCarr.LabelText1 = SoftpanelResources.RefCarrier;
            this.m_powerRefCarrRefCarr.KeyState = SoftKeyStates.Normal;
            this.m_powerRefCarrRefCarr.Name = "m_powerRefCarrRefCarr";
            // The group compares this value with PowRefCarrierType. ReturnToPrevious goes back to
            // the previous panel once a choice is made.
            this.m_powerRefCarrRefCarr.ButtonData = MAC.Orfs.PowRefCarrierType.RefCarrier;
            this.m_powerRefCarrRefCarr.BranchContext = SoftPanelInfo.ReturnToPrevious;           

            // 
            // m_powerRefCarrMaxPwrCarr
            // 
            m_powerRefCarrMaxPwrCarr.ButtonStyle = ImmediateActionStyle.TextTwoLine;
            this.m_powerRefCarrMaxPwrCarr.LabelText1 = SoftpanelResources.MaxPower;
            this.m_powerRefCarrMaxPwrCarr.LabelText2 = SoftpanelResources.Carrier;
            this.m_powerRefCarrMaxPwrCarr.KeyState = SoftKeyStates.Normal;
            this.m_powerRefCarrMaxPwrCarr.Name = "m_powerRefCarrMaxPwrCarr";
            this.m_powerRefCarrMaxPwrCarr.ButtonData = MAC.Orfs.PowRefCarrierType.MaxPowerCarrier;
            this.m_powerRefCarrMaxPwrCarr.BranchContext = SoftPanelInfo.ReturnToPrevious;           

            // 
            // m_modRefPwrButton
            // 
            this.m_modRefPwrButton.BinaryVisible = true;
            // Auto and Man label the dual toggle. SelectedBooleanParameter carries the auto state
            // and SelectedDataParameter carries the manual amplitude.
            this.m_modRefPwrButton.BinaryLeftText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Auto);
            this.m_modRefPwrButton.BinaryRightText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Man);
            this.m_modRefPwrButton.ButtonStyle = ActiveFunctionStyle.AmplitudeManWithDual;
            this.m_modRefPwrButton.Enabled = true;
            this.m_modRefPwrButton.KeyState = SoftKeyStates.Normal;
            this.m_modRefPwrButton.LabelText1 = SoftpanelResources.ModRefPwr;
            this.m_modRefPwrButton.Name = "m_modRefPwrButton";
            this.m_modRefPwrButton.UserEnabled = false;
            this.m_modRefPwrButton.Visible = true;
            // Both parameters are fetched with SafeGet, so a missing entry leaves that side of the
            // key unbound.
            this.m_modRefPwrButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("ModRefPowerAuto");
            this.m_modRefPwrButton.SelectedDataParameter = _dataDictionary.SafeGet<IAmplitudeParameter>("ModRefPower");

            // 
            // m_transRefPwrButton
            // 
            this.m_transRefPwrButton.BinaryVisible = true;
            this.m_transRefPwrButton.BinaryLeftText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Auto);
            this.m_transRefPwrButton.BinaryRightText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Man);
            this.m_transRefPwrButton.ButtonStyle = ActiveFunctionStyle.AmplitudeManWithDual;
            this.m_transRefPwrButton.Enabled = true;
            this.m_transRefPwrButton.KeyState = SoftKeyStates.Normal;
            // This key is labelled as the switching reference power but is bound to the
            // TransRefPowerAuto and TransRefPower parameters.
            this.m_transRefPwrButton.LabelText1 = SoftpanelResources.SwitchRefPwr;
            this.m_transRefPwrButton.Name = "m_transRefPwrButton";
            this.m_transRefPwrButton.UserEnabled = false;
            this.m_transRefPwrButton.Visible = true;
            this.m_transRefPwrButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("TransRefPowerAuto");
            this.m_transRefPwrButton.SelectedDataParameter = _dataDictionary.SafeGet<IAmplitudeParameter>("TransRefPower");
            

            //Add the controls to the MultiSoftKeyContainer
            Add(this.m_powerRefCarrRefCarr);
            Add(this.m_powerRefCarrMaxPwrCarr); 
            // Two blank keys fill the third and fourth positions, separating the selection pair
            // from the amplitude pair that follows.
            AddBlankKey();
            AddBlankKey();
            Add(this.m_modRefPwrButton);
            Add(this.m_transRefPwrButton);
        }

        #endregion

        #endregion
    }
}
