/*
 * Builds a one-of-N panel for choosing the Y-axis unit from nine selection keys, dBm through dBpW,
 * each carrying an AntennaAmplitudeUnit value. A tenth key branches to AntennaUnitPanelInfo. All
 * ten keys go into one OneOfNInfoList whose BindParameter is the "Y Axis Unit" enum. The
 * constructor runs Initialize, then InitializeButtons, then InitializeHelpIDs. This order is
 * needed because the help step writes to key fields that only InitializeButtons fills, and the
 * disabled-click handlers read the m_resources set up by Initialize. Clicks on disabled keys post
 * advisory messages through the instrument's message service, if one is registered.
 */
using System;

using System.Text;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog.files.Measurements;
using Agilent.SA.Application.ResourceCatalog.files.Common;
using System.Resources;
using System.Reflection;

namespace Agilent.SA.Measurements
{
	public class YAxisUnitPanelInfo : SoftPanelInfo
	{
        /// <summary>
        /// Base name of the resources, loaded from the executing assembly, that hold the advisory
        /// message strings.
        /// </summary>
        public static readonly string ResourceFileName = "Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.YAxisUnitPanelInfo";

		#region Construction/Initialization

		public YAxisUnitPanelInfo(IDataDictionary dic)
			: this(dic, null)
		{
		}
		public YAxisUnitPanelInfo(IDataDictionary dic, object[] args)
			:base(dic, args)
		{
			Initialize();
            InitializeButtons();
            InitializeHelpIDs();
		}

		#endregion


		#region Methods

        /// <summary>
        /// Adds an immediate-action selection key labelled unitText and stores the unit as its
        /// ButtonData. After a choice it branches back to the previous panel. Clicks while it is
        /// disabled go to OnYUnitsDisabledClick.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo Add_YAxisUnit_Button(string unitText, Keysight.SA.Data.AntennaAmplitudeUnit yaxisUnit)
        {
            var button = this.AddOneOfnSelectionKey(ImmediateActionStyle.Standard, unitText);
            button.ButtonData = yaxisUnit;
            button.BranchContext = ReturnToPrevious;
            button.DisabledClick += OnYUnitsDisabledClick;

            return button;
        }

		/// <summary>
		///  Initializes one of each RadioButton,each button has it's own Y Axis Unit string.
		/// </summary>
		private void InitializeButtons()
		{
			 m_dBmButton = Add_YAxisUnit_Button("dBm", Keysight.SA.Data.AntennaAmplitudeUnit.Dbm);
             m_dBmVButton = Add_YAxisUnit_Button("dBmV", Keysight.SA.Data.AntennaAmplitudeUnit.Dbmv);
             m_dBmAButton = Add_YAxisUnit_Button("dBmA", Keysight.SA.Data.AntennaAmplitudeUnit.Dbma);
             m_wattButon = Add_YAxisUnit_Button("W", Keysight.SA.Data.AntennaAmplitudeUnit.Watts);
             m_voltButton = Add_YAxisUnit_Button("V", Keysight.SA.Data.AntennaAmplitudeUnit.Volts);
             m_ampereButton = Add_YAxisUnit_Button("A", Keysight.SA.Data.AntennaAmplitudeUnit.Amperes);
             m_dBuVButton = Add_YAxisUnit_Button("dBµV", Keysight.SA.Data.AntennaAmplitudeUnit.DbuV);
             m_dBuAButton = Add_YAxisUnit_Button("dBµA", Keysight.SA.Data.AntennaAmplitudeUnit.DbuA);
             m_dBpWButton = Add_YAxisUnit_Button("dBpW", Keysight.SA.Data.AntennaAmplitudeUnit.DbpW);

            // The antenna branch key is created before the list below because it becomes the
            // list's tenth member.
            AddAntennaUnitPanel();

            OneOfNInfoList info = new OneOfNInfoList(m_dBmButton, m_dBmVButton, m_dBmAButton, 
                m_wattButon, m_voltButton, m_ampereButton, m_dBuVButton, m_dBuAButton, m_dBpWButton, m_AntennaUnit);

            info.BindParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("Y Axis Unit");

            OneOfNInfoListCollection.Add(info);
		}

        /// <summary>
        /// Creates the Antenna Unit panel
        /// </summary>
        private void AddAntennaUnitPanel()
        {
            // A disabled click on this key posts the "AntennaUnitPanelDisabled" resource message.
            m_AntennaUnit = AddOneOfNBranchKey(OneOfNBranchStyle.UpArrow, SoftpanelResources.AntennaUnit);
            m_AntennaUnit.BranchContext = new SoftPanelActivationInfo(typeof(AntennaUnitPanelInfo));
            m_AntennaUnit.DisabledClick = (sender, args) => PostAdvisory(m_resources.GetString("AntennaUnitPanelDisabled"));

            var yAxisUnit = _dataDictionary.SafeGet<Keysight.SA.Data.IAmplitudeUnitParameter>("Y Axis Unit");
            // If the current Y unit is an antenna unit, the key shows that parameter. Otherwise
            // the key is disabled but user-enabled, and it gets a placeholder parameter built on
            // BlankEnum.
            if (EmiUtilities.IsAntennaUnit(yAxisUnit))
            {
                m_AntennaUnit.SelectedEnumParameter = yAxisUnit;
            }
            else
            {
                m_AntennaUnit.UserEnabled = true;
                m_AntennaUnit.Enabled = false;
                Keysight.SA.Data.IEnumParameter blankEnum = new Keysight.SA.Data.EnumParameter<BlankEnum>(true);
                m_AntennaUnit.SelectedEnumParameter = blankEnum;
            }
        }

		/// <summary>
		/// Custom help IDs are used only when ConstructorArgs has at least two entries and both of
		/// the first two are int arrays. The first array must then hold at least 11 IDs: the panel,
		/// then the ten keys in build order. With fewer IDs no help context is set at all, not even
		/// the defaults. The second array is passed as the only argument to the antenna panel,
		/// which replaces the branch context set in AddAntennaUnitPanel.
		/// </summary>
		private void InitializeHelpIDs()
		{
			if (ConstructorArgs != null && ConstructorArgs.Length > 1 && ConstructorArgs[0] is int[] && ConstructorArgs[1] is int[])
			{
				int[] helpIDs = (int[])ConstructorArgs[0];

				if (helpIDs != null && helpIDs.Length > 10)
				{
					HelpContext = helpIDs[0];
					m_dBmButton.HelpContext = helpIDs[1];
					m_dBmVButton.HelpContext = helpIDs[2];
					m_dBmAButton.HelpContext = helpIDs[3];
					m_wattButon.HelpContext = helpIDs[4];
					m_voltButton.HelpContext = helpIDs[5];
					m_ampereButton.HelpContext = helpIDs[6];
					m_dBuVButton.HelpContext = helpIDs[7];
					m_dBuAButton.HelpContext = helpIDs[8];
					m_dBpWButton.HelpContext = helpIDs[9];
					m_AntennaUnit.HelpContext = helpIDs[10];
				}
				m_AntennaUnit.BranchContext = new SoftPanelActivationInfo(typeof(AntennaUnitPanelInfo), new object[] { ConstructorArgs[1] });
			}
			else
			{
				// Without custom IDs, the panel and keys get these fixed help contexts.
				HelpContext = 3021;
				m_dBmButton.HelpContext = 3022;
				m_dBmVButton.HelpContext = 3023;
				m_dBmAButton.HelpContext = 3024;
				m_wattButon.HelpContext = 3025;
				m_voltButton.HelpContext = 3026;
				m_ampereButton.HelpContext = 3027;
                m_dBuVButton.HelpContext = 3028;
                m_dBuAButton.HelpContext = 3029;
				m_dBpWButton.HelpContext = 4044;
				m_AntennaUnit.HelpContext = 4004;
			}
		}

		private void Initialize()
		{
            m_resources = new ResourceManager(ResourceFileName, Assembly.GetExecutingAssembly());
			Title = SoftpanelResources.YAxisUnitTitle;
			// The panel name joins the text "CommonUI", the title and this object's ToString
			// result.
			Name = String.Format("CommonUI {0} {1}", Title, ToString());
		}

        /// <summary>
        /// The message is silently dropped when no IMessageService is registered.
        /// </summary>
        private void PostAdvisory(string msg)
        {
            var msgService = InstrumentServiceProvider.GetService<IMessageService>();
            if (msgService != null)
            {
                msgService.PostAdvisoryMsg(msg);
            }
        }

        private void OnAntennaDisabledClick(object sender, EventArgs e)
        {
           PostAdvisory(m_resources.GetString("AntennaUnitDisabled"));
        }

        private void OnYUnitsDisabledClick(object sender, EventArgs e)
        {
            // Which message is posted depends on "AmpcorAntennaFactorState": any value other than
            // Off gives "YAxisUnitDisabled", and Off gives the antenna-mode restriction message.
            Keysight.SA.Data.IEnumParameter param = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("AmpcorAntennaFactorState");
            Agilent.SA.Types.AntennaUnit ampcorState = (Agilent.SA.Types.AntennaUnit)param.Value;

            if (ampcorState != Agilent.SA.Types.AntennaUnit.Off)
            {
                PostAdvisory(m_resources.GetString("YAxisUnitDisabled"));
            }
            else
            {
                PostAdvisory(ApplicationResourceHelper.GetMessage(CommonResources.AntennaModeMeasurementRestricted));
            }
        }

        #endregion

        #region UnitEnums
        /// <summary>
        /// Single-member enum that backs the placeholder parameter shown on the antenna key when
        /// the Y unit is not an antenna unit.
        /// </summary>
        private enum BlankEnum
        {
            None = 0,
        }
        #endregion


        #region Data
        /// <summary>
        /// These fields are filled in InitializeButtons and read by InitializeHelpIDs.
        /// </summary>
        IOneOfNSelectionSoftKeyInfo m_dBmButton;
        IOneOfNSelectionSoftKeyInfo m_dBmVButton;
        IOneOfNSelectionSoftKeyInfo m_dBmAButton;
        IOneOfNSelectionSoftKeyInfo m_wattButon;
        IOneOfNSelectionSoftKeyInfo m_voltButton;
        IOneOfNSelectionSoftKeyInfo m_ampereButton;
        IOneOfNSelectionSoftKeyInfo m_dBuVButton;
        IOneOfNSelectionSoftKeyInfo m_dBuAButton;
        IOneOfNSelectionSoftKeyInfo m_dBpWButton;
        IOneOfNBranchSoftKeyInfo m_AntennaUnit;
        protected System.Resources.ResourceManager m_resources;

		#endregion

	}
}
