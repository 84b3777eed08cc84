/*
 * Builds the ENR soft panel for the noise figure measurement: seven keys at positions 0 through 6,
 * made up of two rotary keys bound to data-dictionary parameters and five branch keys that open
 * further panels. The constructor takes the measurement and its view container from args, creates
 * every key, then fills the T cold and spot ENR readbacks once. ConnectEvents subscribes handlers
 * to parameter changes so that those two readbacks and the cal table key's enabled state follow
 * the data dictionary. DisconnectEvents removes the same handlers. The Init methods assign the key
 * fields, so they must run before any readback update or handler touches a key.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.UI;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>
    /// _dataDictionary is not declared here, so it is inherited from SoftPanelInfo, and the base
    /// constructor receives the dictionary and args before any key is built.
    /// </summary>
    public class ENRPanelInfo1 : SoftPanelInfo
    {
        /// <summary>
        /// The rotary keys cycle through labelled values bound to one parameter. The branch keys
        /// below open another panel when pressed.
        /// </summary>
        IRotarySoftKeyInfo m_ENRModeKey;
        IRotarySoftKeyInfo m_CommonTableKey;
        IBranchSoftKeyInfo m_MeasTableKey;
        IBranchSoftKeyInfo m_CalTableKey;
        IBranchSoftKeyInfo m_NSSetupKey;
        IBranchSoftKeyInfo m_SpotKey;
        IBranchSoftKeyInfo m_TColdKey;
        /// <summary>
        /// The measurement and view are forwarded to the ENR table panels opened by the meas and
        /// cal table keys. Either stays null when the matching args slot is null.
        /// </summary>
        NoiseFigureMeasurement m_Meas;
        NoiseFigureViewContainer m_MeasView;

        /// <summary>
        /// args is indexed at 0 and 1 without a length check, so it needs at least two elements. A
        /// non-null entry of the wrong type makes the cast throw InvalidCastException.
        /// </summary>
        public ENRPanelInfo1(IDataDictionary dd, object[] args) : base(dd, args)
        {
            if (args[0] != null)
            {
                m_Meas = ((NoiseFigureMeasurement)(args[0]));
            }
            if (args[1] != null)
            {
                m_MeasView= ((NoiseFigureViewContainer)(args[1]));
            }

            // The keys must exist before the two update calls below, because those calls write
            // readback text onto m_TColdKey and m_SpotKey.
            InitENRModeKey();
            InitCommonTableKey();
            InitMeasTableKey();
            InitCalTableKey();
            InitNSSetupKey();
            InitSpotKey();
            InitTColdKey();

            UpdateTColdReadback();
            UpdateSpotENRReadBack();

            HelpContext = 27424;
		    Name = "_enr";
            Title = ResourceCatalog.SoftpanelResources.ENRTitle;
        }


        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // Every SafeGet result is dereferenced below without a null check, so each of these
            // parameters must be present in the dictionary when events are connected.
            IEnumParameter tColdModeEnumParam = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.TColdMode);
            ITemperatureParameter TColdParam = _dataDictionary.SafeGet<ITemperatureParameter>(NameStrings.TCold);
            ITemperatureParameter TSNSColdParam = _dataDictionary.SafeGet<ITemperatureParameter>(NameStrings.SNSTColdValue);
            IEnumParameter spotENRModeEnumParam = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.SpotENRMode);
            IDoubleParameter doubleParam = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.SpotENR);
            ITemperatureParameter temperatureParam = _dataDictionary.SafeGet<ITemperatureParameter>(NameStrings.SpotTHot);
            IBooleanParameter useCmnENRTableBoolParam = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.UseCommonENRTable);
            IBooleanParameter sNSConnectedParam = _dataDictionary.SafeGet<IBooleanParameter>("SNS Attached");
            IEnumParameter noiseSourcePrefParam = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.NoiseSourcePreference);

            // The SNS T cold mode parameter is watched for value and enabled changes, because
            // UpdateTColdReadback tests both its Value and its Enabled flag.
            IBooleanParameter sNSTColdModeParam = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.SNSTColdMode);

            // One delegate is shared by all six sources, since a change in any of them can alter
            // the T cold readback.
            EventHandler onColdValueChanged = new EventHandler(ColdValueChanged);
            noiseSourcePrefParam.AfterValueChanged += onColdValueChanged;
            sNSConnectedParam.AfterValueChanged += onColdValueChanged;
            tColdModeEnumParam.AfterValueChanged += onColdValueChanged;
            TColdParam.AfterValueChanged += onColdValueChanged;
            TSNSColdParam.AfterValueChanged += onColdValueChanged;
            sNSTColdModeParam.AfterValueChanged += onColdValueChanged;
            sNSTColdModeParam.EnabledChanged += onColdValueChanged;

            // Spot ENR mode, spot ENR value and spot T hot all feed the spot key readback, so any
            // of them recomputes it.
            spotENRModeEnumParam.AfterValueChanged += new EventHandler(SpotENRValueChanged);
            doubleParam.AfterValueChanged += new EventHandler(SpotENRValueChanged);
            temperatureParam.AfterValueChanged += new EventHandler(SpotENRValueChanged);
            //Cal table use meas key setting.
            useCmnENRTableBoolParam.AfterValueChanged += new EventHandler(UseCommonENRTableValueChanged);
        }


        /// <summary>
        /// Removing a freshly created delegate still works, because delegate removal matches on
        /// target object and method rather than on the instance that was added.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            IEnumParameter tColdModeEnumParam = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.TColdMode);
            ITemperatureParameter TColdParam = _dataDictionary.SafeGet<ITemperatureParameter>(NameStrings.TCold);
            ITemperatureParameter TSNSColdParam = _dataDictionary.SafeGet<ITemperatureParameter>(NameStrings.SNSTColdValue);
            IEnumParameter spotENRModeEnumParam = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.SpotENRMode);
            IDoubleParameter doubleParam = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.SpotENR);
            ITemperatureParameter temperatureParam = _dataDictionary.SafeGet<ITemperatureParameter>(NameStrings.SpotTHot);
            IBooleanParameter useCmnENRTableBoolParam = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.UseCommonENRTable);
            IBooleanParameter sNSConnectedParam = _dataDictionary.SafeGet<IBooleanParameter>("SNS Attached");
            IEnumParameter noiseSourcePrefParam = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.NoiseSourcePreference);

            EventHandler onColdValueChanged = new EventHandler(ColdValueChanged);
            noiseSourcePrefParam.AfterValueChanged -= onColdValueChanged;
            sNSConnectedParam.AfterValueChanged -= onColdValueChanged;
            tColdModeEnumParam.AfterValueChanged -= onColdValueChanged;
            TColdParam.AfterValueChanged -= onColdValueChanged;
            TSNSColdParam.AfterValueChanged -= onColdValueChanged;
            // This parameter is fetched here, in a different order from ConnectEvents, but
            // unsubscribes the same two events it subscribed.
            IBooleanParameter sNSTColdModeParam = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.SNSTColdMode);
            sNSTColdModeParam.AfterValueChanged -= onColdValueChanged;
            sNSTColdModeParam.EnabledChanged -= onColdValueChanged;

            spotENRModeEnumParam.AfterValueChanged -= new EventHandler(SpotENRValueChanged);
            doubleParam.AfterValueChanged -= new EventHandler(SpotENRValueChanged);
            temperatureParam.AfterValueChanged -= new EventHandler(SpotENRValueChanged);
            //Cal table use meas key setting.
            useCmnENRTableBoolParam.AfterValueChanged -= new EventHandler(UseCommonENRTableValueChanged);
        }

        /// <summary>
        /// Rotary with two entries, Table and Spot, bound to the ENR mode parameter. If the
        /// parameter is missing, the key is still added, with no elements and left enabled.
        /// </summary>
        void InitENRModeKey()
        {
            m_ENRModeKey = SoftKeyInfoFactory.CreateInstance(m_ENRModeKey);
            m_ENRModeKey.Name = "ENRModeKey";
            m_ENRModeKey.ButtonStyle = RotaryStyle.Normal_Rotary;
            m_ENRModeKey.Enabled = true;
            m_ENRModeKey.HelpContext = 27425;
            m_ENRModeKey.KeyState = SoftKeyStates.Active;
            m_ENRModeKey.SetMultilineLabels(ResourceCatalog.SoftpanelResources.ENRMode);
            m_ENRModeKey.Position = 0;
            m_ENRModeKey.UserEnabled = false;
            m_ENRModeKey.Visible = true;
            IEnumParameter ENRMode = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ENRMode);
            if (ENRMode != null)
            {
                m_ENRModeKey.AddElement(ResourceCatalog.SoftpanelResources.Table, NoiseFigureEnums.ENRMode.Table);
                m_ENRModeKey.AddElement(ResourceCatalog.SoftpanelResources.Spot, NoiseFigureEnums.ENRMode.Spot);
                m_ENRModeKey.SelectedEnumParameter = ENRMode;
                // Enabled is copied from the parameter only at construction; no handler in this
                // class updates it later.
                m_ENRModeKey.Enabled = ENRMode.Enabled;
            }
            Add(m_ENRModeKey);
        }

        /// <summary>
        /// On/Off rotary mapping On to true and Off to false on the common ENR table parameter.
        /// </summary>
        void InitCommonTableKey()
        {
            m_CommonTableKey = SoftKeyInfoFactory.CreateInstance(m_CommonTableKey);
            m_CommonTableKey.Name = "CommonTableKey";
            m_CommonTableKey.ButtonStyle = RotaryStyle.OnOff_Rotary;
            m_CommonTableKey.Enabled = true;
            m_CommonTableKey.HelpContext = 27426;
            m_CommonTableKey.KeyState = SoftKeyStates.Active;
            m_CommonTableKey.SetMultilineLabels(ResourceCatalog.SoftpanelResources.UseMeasTableDataforCal);
            m_CommonTableKey.Position = 1;
            m_CommonTableKey.UserEnabled = false;
            m_CommonTableKey.Visible = true;
            IBooleanParameter UseCommonENRTable = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.UseCommonENRTable);
            if (UseCommonENRTable != null)
            {
                m_CommonTableKey.AddElement(ResourceCatalog.SoftpanelResources.On, true);
                m_CommonTableKey.AddElement(ResourceCatalog.SoftpanelResources.Off, false);
                m_CommonTableKey.SelectedBooleanParameter = UseCommonENRTable;
                m_CommonTableKey.Enabled = UseCommonENRTable.Enabled;
            }
            Add(m_CommonTableKey);
        }

        /// <summary>
        /// Opens ENRTablePanelInfo with the Meas table selector plus the measurement and view, so
        /// the same panel type serves both tables.
        /// </summary>
        void InitMeasTableKey()
        {
            m_MeasTableKey = SoftKeyInfoFactory.CreateInstance(m_MeasTableKey);
            m_MeasTableKey.Name = "MeasTableKey";
            m_MeasTableKey.Position = 2;
            m_MeasTableKey.SetMultilineLabels(ResourceCatalog.SoftpanelResources.MeasTable);
            m_MeasTableKey.HelpContext = 27427;
            m_MeasTableKey.BranchContext = new SoftPanelActivationInfo(typeof(ENRTablePanelInfo), NoiseFigureEnums.ENRTables.Meas, m_Meas, m_MeasView);
            Add(m_MeasTableKey);
        }

        /// <summary>
        /// Opens the same ENRTablePanelInfo as the meas key but with the Cal selector.
        /// </summary>
        void InitCalTableKey()
        {
            m_CalTableKey = SoftKeyInfoFactory.CreateInstance(m_CalTableKey);
            m_CalTableKey.Name = "CalTableKey";
            m_CalTableKey.Position = 3;
            m_CalTableKey.SetMultilineLabels(ResourceCatalog.SoftpanelResources.CalTable);
            m_CalTableKey.HelpContext = 27430;
            m_CalTableKey.BranchContext = new SoftPanelActivationInfo(typeof(ENRTablePanelInfo), NoiseFigureEnums.ENRTables.Cal, m_Meas, m_MeasView);

            //Get the Use Meas key data parameter value and set the status of cal key accordingly.
            IBooleanParameter UseCommonENRTable = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.UseCommonENRTable);
            // This sets only the starting state. UseCommonENRTableValueChanged keeps it in step
            // afterwards. When the value is false, Enabled keeps whatever the factory gave it.
            if (UseCommonENRTable.Value)
            {
                m_CalTableKey.Enabled = false;
            }

            Add(m_CalTableKey);
        }

        /// <summary>
        /// Plain branch key that opens NSSetupPanelInfo with no extra arguments.
        /// </summary>
        void InitNSSetupKey()
        {
            m_NSSetupKey = SoftKeyInfoFactory.CreateInstance(m_NSSetupKey);
            m_NSSetupKey.Name = "SNSSetupKey";
            m_NSSetupKey.Position = 4;
            m_NSSetupKey.SetMultilineLabels(ResourceCatalog.SoftpanelResources.NSSetup);
            m_NSSetupKey.HelpContext = 27450;
            m_NSSetupKey.BranchContext = new SoftPanelActivationInfo(typeof(NSSetupPanelInfo));
            Add(m_NSSetupKey);
        }

        /// <summary>
        /// Branch key whose single-line readback is written by UpdateSpotENRReadBack.
        /// </summary>
        void InitSpotKey()
        {
            m_SpotKey = SoftKeyInfoFactory.CreateInstance(m_SpotKey);
            m_SpotKey.ButtonStyle = BranchStyle.Normal_Branch;
            m_SpotKey.Name = "SpotKey";
            m_SpotKey.Position = 5;
            m_SpotKey.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Spot);
            m_SpotKey.HelpContext = 27454;
            m_SpotKey.BranchContext = new SoftPanelActivationInfo(typeof(SpotPanelInfo));
            Add(m_SpotKey);
        }

        /// <summary>
        /// Two-line readback style; UpdateTColdReadback fills SupplementalText with the temperature
        /// and SupplementalText2 with the mode.
        /// </summary>
        void InitTColdKey()
        {
            m_TColdKey = SoftKeyInfoFactory.CreateInstance(m_TColdKey);
            m_TColdKey.ButtonStyle = BranchStyle.TwoLineReadback_Branch;
            m_TColdKey.Name = "TColdKey";
            m_TColdKey.Position = 6;
            m_TColdKey.SetMultilineLabels(ResourceCatalog.SoftpanelResources.TCold);
            m_TColdKey.HelpContext = 27458;
            m_TColdKey.BranchContext = new SoftPanelActivationInfo(typeof(TColdPanelInfo));
            Add(m_TColdKey);
        }

        /// <summary>
        /// Chooses the temperature and mode label shown on the T cold key. The SNS value is used
        /// only when all four conditions below hold; otherwise the T cold mode decides between a
        /// fixed value and the user-entered one.
        /// </summary>
        void UpdateTColdReadback()
        {
            IEnumParameter TColdModeParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.TColdMode);
            ITemperatureParameter TColdParameter = _dataDictionary.SafeGet<ITemperatureParameter>(NameStrings.TCold);
            //Added Enabled state check for SNS T cold mode parameter if the SNS T cold mode is disabled dont show as SNS mode.
            IBooleanParameter NSTColdMode = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.SNSTColdMode);
            IBooleanParameter NSConnectedParam = _dataDictionary.SafeGet<IBooleanParameter>("SNS Attached");
            //Get the noise source pref state if ENR enabled state then T cold mode should be FRSNS or HDP.Else SRS or 290K or user.
            IEnumParameter noiseSourcePrefEnumParam = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.NoiseSourcePreference);

            String TempLabel;
            // Default mode label is the T cold mode value's text, replaced with "SNS" only in the
            // SNS branch.
            string lblAppend = TColdModeParameter.Value.ToString();

            // All four must hold: SNS attached, SNS T cold mode on, that mode enabled, and noise
            // source preference MMWENR. With any one false, control falls to the T cold mode
            // branch.
            if (((IParameter<bool>)NSConnectedParam).Value && NSTColdMode.Value && NSTColdMode.Enabled && (NoiseFigureEnums.NFNoiseSourceType)noiseSourcePrefEnumParam.Value == NoiseFigureEnums.NFNoiseSourceType.MMWENR)
            {
                // Example: if all four conditions hold, the key reads "[" plus the SNS T cold
                // formatted value plus "," on the first line and "SNS]" on the second.
                ITemperatureParameter NSTColdParameter = _dataDictionary.SafeGet<ITemperatureParameter>(NameStrings.SNSTColdValue);
                TempLabel = NSTColdParameter.FormattedValue;
                lblAppend = "SNS";
            }
            else
            {
                NoiseFigureEnums.TColdMode TColdMode = (NoiseFigureEnums.TColdMode)TColdModeParameter.Value;

                //For default mode i,e 296.5K.
                if (TColdMode != NoiseFigureEnums.TColdMode.User)
                {
                    TempLabel = "296.50 K";
                }
                else
                {
                    // Only in User mode does the stored T cold parameter value appear on the key.
                    TempLabel = TColdParameter.FormattedValue;
                }

            }

            // The bracketed readback is split across two lines: the opening bracket and
            // temperature on the first, the mode and closing bracket on the second.
            m_TColdKey.SupplementalText = "[" + TempLabel + ",";
            m_TColdKey.SupplementalText2 = lblAppend + "]";
        }

        /// <summary>
        /// NoiseFigureFunctions.GetSpotENRFormattedValue picks which parameter to show. This method
        /// only copies that parameter's formatted value onto the spot key.
        /// </summary>
        void UpdateSpotENRReadBack()
        {
            IParameter paramSpotENR = NoiseFigureFunctions.GetSpotENRFormattedValue(_dataDictionary);

            m_SpotKey.SupplementalText = paramSpotENR.FormattedValue;
        }

        /// <summary>
        /// Sender and args are ignored; the whole readback is recomputed from the dictionary
        /// whichever source changed.
        /// </summary>
        void ColdValueChanged(object sender, EventArgs e)
        {
            UpdateTColdReadback();
        }

        /// <summary>
        /// Like ColdValueChanged, it rebuilds the spot readback from current dictionary values
        /// rather than from the sender.
        /// </summary>
        void SpotENRValueChanged(object sender, EventArgs e)
        {
            UpdateSpotENRReadBack();
        }

        //Added for handling Use Cmn table bool param.Based on this disable the cal table key.
        private void UseCommonENRTableValueChanged(object sender, EventArgs e)
        {
            // The new value is read from the sender itself. A sender that is not a boolean
            // parameter leaves the cal key unchanged.
            IBooleanParameter UseCmnTableParam = sender as IBooleanParameter;
            if (UseCmnTableParam == null)
                return;

            //Disable the cal table as we are using the meas data for cld table to calc ENR.
            m_CalTableKey.Enabled = !UseCmnTableParam.Value;
        }
    }
}
