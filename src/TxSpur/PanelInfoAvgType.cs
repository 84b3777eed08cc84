/*
 * Builds a sub-panel with two keys for choosing the averaging type: power average (RMS) and
 * log-power average (Video). The constructor reads the measurement format from the first
 * constructor argument and creates both keys. It then groups the keys in a one-of-N list bound to
 * the "SetupAverageType" parameter, and each key carries the matching AverageType value as its
 * ButtonData. Each key's BranchContext is set to ReturnToPrevious. The GSM format selects a
 * different help context from every other format.
 */
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.TxSpur
{
    using Application;
    using AppCommon;
    using Application.ResourceCatalog;
    using InstInterfaces;

    /// <summary>
    /// Average type sub-softpanel        
    /// </summary>
    public class PanelInfoAvgType : SoftPanelInfo
    {
        //Average Type one-of-N selections 
        private IOneOfNSelectionSoftKeyInfo m_powerAvgButton;   // RMS      
        private IOneOfNSelectionSoftKeyInfo m_logPwrAvgButton;  // Video 

        /// <summary>
        /// Constructor
        /// </summary>
        public PanelInfoAvgType(IDataDictionary data, object[] constructorArgs)
            : base(data, constructorArgs)
        {
            // constructorArgs[0] must be a MeasFormat: an empty array throws
            // IndexOutOfRangeException, and an element of another type throws
            // InvalidCastException.
            MeasFormat format = (MeasFormat)constructorArgs[0];
            // The keys have to be created before the one-of-N list below is built from the two
            // fields; otherwise the list would be given null references.
            InitializeAvgTypePanel(format);

            //Setup one-of-N lists
            OneOfNInfoList avgTypeList = new OneOfNInfoList(m_powerAvgButton, m_logPwrAvgButton);
            // The `as` cast yields null when the dictionary entry is not an IParameter, and the
            // list is then left without a bound parameter.
            avgTypeList.BindParameter = _dataDictionary["SetupAverageType"] as IParameter; 
            OneOfNInfoListCollection.Add(avgTypeList);

            // Uses the same GSM-or-other choice as each key, so the panel and both of its keys
            // share one help context.
            base.HelpContext = format == MeasFormat.Gsm ? 15512 : 12012;
        }


        /// <summary>
        /// Fills both one-of-N fields, adds them to the panel and sets its title; the constructor
        /// depends on this having run before it reads the fields.
        /// </summary>
        private void InitializeAvgTypePanel(MeasFormat format)
        {
            //Create the one-of-N elements
            this.m_powerAvgButton = SoftKeyInfoFactory.CreateInstance(this.m_powerAvgButton);
            this.m_powerAvgButton.ButtonStyle = ImmediateActionStyle.Text;
            this.m_powerAvgButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.PwrAvg);
            this.m_powerAvgButton.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Rms);
            this.m_powerAvgButton.Enabled = true;
            this.m_powerAvgButton.KeyState = SoftKeyStates.Actionable;
            this.m_powerAvgButton.Name = "Pwr Avg";
            this.m_powerAvgButton.UserEnabled = false;
            this.m_powerAvgButton.Visible = true;
            // The AverageType value stored here is what ties this key to an entry of the bound
            // "SetupAverageType" parameter.
            this.m_powerAvgButton.ButtonData = AverageType.PowerAverageRms;
            this.m_powerAvgButton.BranchContext = ReturnToPrevious;
            this.m_powerAvgButton.HelpContext = format == MeasFormat.Gsm ? 15512 : 12012;

            this.m_logPwrAvgButton = SoftKeyInfoFactory.CreateInstance(this.m_logPwrAvgButton);
            this.m_logPwrAvgButton.ButtonStyle = ImmediateActionStyle.Text;
            this.m_logPwrAvgButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.LogPwrAvg);
            this.m_logPwrAvgButton.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Video);
            this.m_logPwrAvgButton.Enabled = true;
            this.m_logPwrAvgButton.KeyState = SoftKeyStates.Actionable;
            this.m_logPwrAvgButton.Name = "Log-Pwr Avg";
            this.m_logPwrAvgButton.UserEnabled = false;
            this.m_logPwrAvgButton.Visible = true;
            // Log-power maps to AverageType.LogPowerAverage; the Meas Setup panel's readback shows
            // the same LogPwrAvg/Video text pair for this value.
            this.m_logPwrAvgButton.ButtonData = AverageType.LogPowerAverage;
            this.m_logPwrAvgButton.BranchContext = ReturnToPrevious;
            this.m_logPwrAvgButton.HelpContext = format == MeasFormat.Gsm ? 15512 : 12012;

            //Add the keys to the panel.
            this.Add(m_powerAvgButton);
            // Keys are added in the same order they are given to the one-of-N list: RMS first,
            // then log-power.
            this.Add(m_logPwrAvgButton);

            //Set the sub panel title
            this.Title = SoftpanelResources.AverageTypeTitle;
        }
    }
}
