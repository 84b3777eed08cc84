/*
 * Builds a soft-key panel for choosing the antenna amplitude unit of the Y axis. The constructor
 * creates five unit keys and a separate None key, assigns their help contexts, and groups only the
 * five unit keys into a one-of-N list bound to the "Y Axis Unit" enum parameter. Clicking any key
 * steps back two panel levels. Clicking a disabled key posts an advisory text looked up through
 * the resource manager.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using System;
using System.Resources;

namespace Agilent.SA.Measurements
{

    public class AntennaUnitPanelInfo : SoftPanelInfo
    {

        #region file path string

        /// <summary>
        /// Resource base name that m_resources loads from this assembly; both disabled-click
        /// advisories read their text through it.
        /// </summary>
        public static readonly string ResourceFileName = "Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.YAxisUnitPanelInfo";

        #endregion

        #region Button variable

        /// <summary>
        /// The keys are kept as fields so that InitializeHelpID can set their help contexts after
        /// creation and the constructor can group the unit keys.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_dBuVmButton;
        private IOneOfNSelectionSoftKeyInfo m_dBuAmButton;
        private IOneOfNSelectionSoftKeyInfo m_dBuA_AntennaButton;
        private IOneOfNSelectionSoftKeyInfo m_dBpTButton;
        private IOneOfNSelectionSoftKeyInfo m_dBGButton;
        private IOneOfNSelectionSoftKeyInfo m_NoneButton;

        #endregion

        #region Button creation

        /// <summary>
        /// Creates a key that leaves the soft menu open and stores the unit enum value in
        /// ButtonData. A normal click returns two panel levels. A click while the key is disabled
        /// posts the antenna-unit advisory.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo AddAntennaUnitButton(string unitText, AntennaAmplitudeUnit unit)
        {
            IOneOfNSelectionSoftKeyInfo unitBtn = AddOneOfnSelectionKey(AppCommon.ImmediateActionStyle.DoNotCloseSoftMenu, unitText);
            unitBtn.ButtonData = unit;
            unitBtn.Click = (sender, args) => DoublePrevious();
            unitBtn.DisabledClick = OnAntennaDisabledClick;

            return unitBtn;
        }

        #endregion

        protected ResourceManager m_resources;

        #region Constructor

        public AntennaUnitPanelInfo(IDataDictionary dic)
            : this(dic, null)
        {
        }

        public AntennaUnitPanelInfo(IDataDictionary dic, object[] arg)
            : base(dic, arg)
        {
            // Created before any key can be clicked, because both disabled-click handlers read
            // their message text from it.
            m_resources = new ResourceManager(ResourceFileName, System.Reflection.Assembly.GetExecutingAssembly()); // get resource mgr.

            Title = SoftpanelResources.AntennaUnitTitle;
            Name = "CommonUI Antenna Unit Panel";

            // units dBuV/m	dBuA/m	dBpT	dBG
            m_dBuVmButton = AddAntennaUnitButton("dBµV/m", AntennaAmplitudeUnit.dbuVm);
            m_dBuAmButton = AddAntennaUnitButton("dBµA/m", AntennaAmplitudeUnit.dbuAm);
            m_dBuA_AntennaButton = AddAntennaUnitButton("dBµA", AntennaAmplitudeUnit.dbuA_Antenna);
            m_dBpTButton = AddAntennaUnitButton("dBpT", AntennaAmplitudeUnit.dBpT);
            m_dBGButton = AddAntennaUnitButton("dBG", AntennaAmplitudeUnit.dBG);

            // The None key is built separately and gets no ButtonData. It is user-enabled but
            // starts disabled, so clicking it normally reaches OnAntennaUnitNoneDisabledClick.
            m_NoneButton = this.AddOneOfnSelectionKey(AppCommon.ImmediateActionStyle.DoNotCloseSoftMenu, "None");
            m_NoneButton.Click = (sender, args) => DoublePrevious();
            m_NoneButton.DisabledClick += OnAntennaUnitNoneDisabledClick;
            m_NoneButton.UserEnabled = true;
            m_NoneButton.Enabled = false;

            // Runs only after all six keys exist, because it writes a help context to each of
            // them.
            this.InitializeHelpID();

            // Only the five unit keys are tied to the "Y Axis Unit" parameter; the None key stays
            // outside this group.
            OneOfNInfoList YAxisUnitInfoList = new OneOfNInfoList(m_dBuVmButton, m_dBuAmButton, m_dBuA_AntennaButton, m_dBpTButton, m_dBGButton);
            YAxisUnitInfoList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("Y Axis Unit");
            this.OneOfNInfoListCollection.Add(YAxisUnitInfoList);
        }

        #endregion

        #region Help

        private void InitializeHelpID()
        {
            // A caller-supplied int[] in the first constructor argument must hold at least seven
            // entries, in this order: the panel, dBµV/m, dBµA/m, dBµA, dBpT, dBG, then None.
            if (this.ConstructorArgs != null && this.ConstructorArgs.Length > 0 && this.ConstructorArgs[0] is int[])
            {
                int[] helpIDs = (int[])this.ConstructorArgs[0];
                if (helpIDs != null && helpIDs.Length > 6)
                {
                    HelpContext = helpIDs[0];
                    m_dBuVmButton.HelpContext = helpIDs[1];
                    m_dBuAmButton.HelpContext = helpIDs[2];
                    m_dBuA_AntennaButton.HelpContext = helpIDs[3];
                    m_dBpTButton.HelpContext = helpIDs[4];
                    m_dBGButton.HelpContext = helpIDs[5];

                    m_NoneButton.HelpContext = helpIDs[6];

                    return;
                }
            }
            else
            {
                // These defaults apply when no int[] is passed as the first constructor argument,
                // for example through the single-argument constructor.
                HelpContext = 4004;
                m_dBuVmButton.HelpContext = 3030;
                m_dBuAmButton.HelpContext = 3031;
                m_dBuA_AntennaButton.HelpContext = 4045;
                m_dBpTButton.HelpContext = 3032;
                m_dBGButton.HelpContext = 3033;

                m_NoneButton.HelpContext = 4046;
            }
        }

        #endregion

        #region Event

        /// <summary>
        /// Each Previous call steps back one panel level, so a selection leaves both this panel and
        /// the one it was reached from.
        /// </summary>
        private void DoublePrevious()
        {
            this.Previous();
            this.Previous();
        }

        private void PostAdvisory(string msg)
        {
            // If no message service is registered, the advisory is dropped.
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            if (msgService != null)
            {
                msgService.PostAdvisoryMsg(msg);
            }
        }

        private void OnAntennaDisabledClick(object sender, EventArgs e)
        {
            this.PostAdvisory(m_resources.GetString("AntennaUnitDisabled"));
        }

        private void OnAntennaUnitNoneDisabledClick(object sender, EventArgs e)
        {
            this.PostAdvisory(m_resources.GetString("YAxisUnitDisabled"));
        }

        #endregion

    }
}
