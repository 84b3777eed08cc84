/*
 * Builds the LO control setup panel for one external LO, either the DUT LO or the system
 * downconverter LO, chosen by a boolean in the panel arguments. The constructor reads the view
 * container and that flag and creates seven keys. It binds six of them to data dictionary
 * parameters, whose names carry a prefix for the system LO, and then adds all the keys. The LO
 * commands key branches to the custom commands panel with the same flag. It shows the current
 * command set value as supplemental text, refreshed by that parameter's change event while events
 * are connected.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
    public class MultiExtLOCtlSetupPanelInfo : SoftPanelInfo
    {
        private IActiveFunctionSoftKeyInfo m_LOPowerKey;
        private IActiveFunctionSoftKeyInfo m_SettlingTimeKey;
        private IActiveFunctionSoftKeyInfo m_MultiplierNumeratorKey;
        private IActiveFunctionSoftKeyInfo m_MultiplierDenominatorKey;
        private IBranchSoftKeyInfo m_LOCommandKey;
        private IActiveFunctionSoftKeyInfo m_MinFreqKey;
        private IActiveFunctionSoftKeyInfo m_MaxFreqKey;
        private IEnumParameter m_CommandSet;
        private IMeasurementViewContainer m_MeasView;
        /// <summary>
        /// True selects the unprefixed DUT LO parameters. False selects the prefixed system LO
        /// ones, and false is also the value left when args is null.
        /// </summary>
        private bool m_IsDutLO;

        /// <summary>
        /// Expects args[0] to be a NoiseFigureViewContainer and args[1] to be a boxed bool; any
        /// other type makes the casts throw.
        /// </summary>
        public MultiExtLOCtlSetupPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            if (args != null)
            {
                this.m_MeasView = (NoiseFigureViewContainer)args[0];
                this.m_IsDutLO = (bool)args[1];
            }
            // m_IsDutLO must be set before CreateSoftKeys, which copies it into the command key's
            // branch arguments. The keys must exist before BindParams assigns their parameters.
            this.CreateSoftKeys();
            this.BindParams(m_IsDutLO);
            this.AddKeys();

            this.Title = Application.ResourceCatalog.SoftpanelResources.LOControlSetupTitle;
            this.HelpContext = 28036;
        }


        private void AddKeys()
        {
            this.Add(this.m_LOPowerKey);
            this.Add(this.m_SettlingTimeKey);
            this.Add(this.m_MultiplierNumeratorKey);
            this.Add(this.m_MultiplierDenominatorKey);
            this.Add(this.m_LOCommandKey);
            this.Add(this.m_MinFreqKey);
            this.Add(this.m_MaxFreqKey);
        }

        private void CreateSoftKeys()
        {

            this.m_LOPowerKey = SoftKeyInfoFactory.CreateInstance(this.m_LOPowerKey);
            this.m_SettlingTimeKey = SoftKeyInfoFactory.CreateInstance(this.m_SettlingTimeKey);
            this.m_MultiplierNumeratorKey = SoftKeyInfoFactory.CreateInstance(this.m_MultiplierNumeratorKey);
            this.m_MultiplierDenominatorKey = SoftKeyInfoFactory.CreateInstance(this.m_MultiplierDenominatorKey);
            this.m_LOCommandKey = SoftKeyInfoFactory.CreateInstance(this.m_LOCommandKey);
            this.m_MinFreqKey = SoftKeyInfoFactory.CreateInstance(this.m_MinFreqKey);
            this.m_MaxFreqKey = SoftKeyInfoFactory.CreateInstance(this.m_MaxFreqKey);            

            //m_LOPowerKey
            m_LOPowerKey.Name = "m_LOPowerKey";
            m_LOPowerKey.ButtonStyle = ActiveFunctionStyle.Function;

            m_LOPowerKey.SetMultilineLabels(Application.ResourceCatalog.SoftpanelResources.LOPower);
            m_LOPowerKey.HelpContext = 27408;

            //m_SettlingTimeKey
            m_SettlingTimeKey.Name = "m_SettlingTimeKey";
            m_SettlingTimeKey.ButtonStyle = ActiveFunctionStyle.Function;

            m_SettlingTimeKey.SetMultilineLabels(Application.ResourceCatalog.SoftpanelResources.SettlingTime);
            m_SettlingTimeKey.HelpContext = 27409;

            //m_MultiplierNumeratorKey
            m_MultiplierNumeratorKey.Name = "m_MultiplierNumeratorKey";
            m_MultiplierNumeratorKey.ButtonStyle = ActiveFunctionStyle.FunctionFirstLine;

            m_MultiplierNumeratorKey.SetMultilineLabels(Application.ResourceCatalog.SoftpanelResources.MultiplierNumerator);
            m_MultiplierNumeratorKey.HelpContext = 27410;

            //m_MultiplierDenominatorKey
            m_MultiplierDenominatorKey.Name = "m_MultiplierDenominatorKey";
            m_MultiplierDenominatorKey.ButtonStyle = ActiveFunctionStyle.FunctionFirstLine;

            m_MultiplierDenominatorKey.SetMultilineLabels(Application.ResourceCatalog.SoftpanelResources.MultiplierDenominator);
            m_MultiplierDenominatorKey.HelpContext = 27411;

            //m_LOCommandKey
            m_LOCommandKey.Name = "m_LOCommandKey";
            m_LOCommandKey.ButtonStyle = BranchStyle.FunctionWithContinuation;

            m_LOCommandKey.SetMultilineLabels(Application.ResourceCatalog.SoftpanelResources.LOCommands);

            // Passes on the view container and the same DUT/system flag, so the custom commands
            // panel works on the same LO as this one.
            m_LOCommandKey.BranchContext = new SoftPanelActivationInfo(typeof(ExtLOCustomCommandsPanelInfo), new object[] { m_MeasView, m_IsDutLO });
            m_LOCommandKey.HelpContext = 27413;

            //m_MinFreqKey
            m_MinFreqKey.Name = "m_MinFreqKey";
            m_MinFreqKey.ButtonStyle = ActiveFunctionStyle.Function;

            m_MinFreqKey.SetMultilineLabels(Application.ResourceCatalog.SoftpanelResources.MinFreq);
            m_MinFreqKey.HelpContext = 27419;

            //m_MaxFreqKey
            m_MaxFreqKey.Name = "m_MaxFreqKey";
            m_MaxFreqKey.ButtonStyle = ActiveFunctionStyle.Function;

            m_MaxFreqKey.SetMultilineLabels(Application.ResourceCatalog.SoftpanelResources.MaxFreq);
            m_MaxFreqKey.HelpContext = 27420;
        }

        /// <summary>
        /// Builds each parameter name as prefix plus base name, using an empty prefix for the DUT
        /// LO and NameStrings.SysLOPrefix for the system LO. For example, with isDutLO false the
        /// power key binds to SysLOPrefix + LOPower. This method also stores the command set
        /// parameter that ConnectEvents subscribes to, so it must run in the constructor before
        /// events are connected.
        /// </summary>
        private void BindParams(bool isDutLO)
        {
            string prefix = string.Empty;
            if (!isDutLO)
            {
                prefix = NameStrings.SysLOPrefix;
            }
            // SafeGet looks up the parameter by its combined name, so the DUT and system LO keys
            // edit separate settings that share base names.
            this.m_LOPowerKey.SelectedDataParameter = this._dataDictionary.SafeGet<IAmplitudeParameter>(prefix+NameStrings.LOPower);
            this.m_SettlingTimeKey.SelectedDataParameter = this._dataDictionary.SafeGet<ITimeParameter>(prefix+NameStrings.LOSettlingTime);
            this.m_MultiplierNumeratorKey.SelectedDataParameter = this._dataDictionary.SafeGet<IDoubleParameter>(prefix+ NameStrings.MultiplierNumerator);
            this.m_MultiplierDenominatorKey.SelectedDataParameter = this._dataDictionary.SafeGet<IDoubleParameter>(prefix+NameStrings.MultiplierDenominator);
            this.m_MinFreqKey.SelectedDataParameter = this._dataDictionary.SafeGet<IFrequencyParameter>(prefix+NameStrings.LOMinFreq);
            this.m_MaxFreqKey.SelectedDataParameter = this._dataDictionary.SafeGet<IFrequencyParameter>(prefix+NameStrings.LOMaxFreq);
            this.m_CommandSet = this._dataDictionary.SafeGet<IEnumParameter>(prefix + NameStrings.CommandSet);
            // Shows the enum value's ToString text on the command key; OnCommandSetValueChanged
            // keeps this text current.
            this.m_LOCommandKey.SupplementalText = this.m_CommandSet.Value.ToString();
        }

        /// <summary>
        /// Subscribes to the command set parameter bound by BindParams, so the supplemental text
        /// follows later changes.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            this.m_CommandSet.AfterValueChanged += new EventHandler(OnCommandSetValueChanged);
        }

        /// <summary>
        /// Removes the same handler. Delegate equality by target and method lets a new EventHandler
        /// instance match the one that was added.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            this.m_CommandSet.AfterValueChanged -= new EventHandler(OnCommandSetValueChanged);
        }

        /// <summary>
        /// Recomputes the same text that BindParams set, from the new value.
        /// </summary>
        private void OnCommandSetValueChanged(object sender, EventArgs e)
        {
            this.m_LOCommandKey.SupplementalText = this.m_CommandSet.Value.ToString();
        }
    }
}
