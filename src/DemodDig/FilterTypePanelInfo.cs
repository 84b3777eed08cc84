/*
 * Backs the filter-type menu opened from a setup panel's measurement or reference filter key,
 * keeping that menu's user-defined entry labelled with the selected register. The constructor
 * takes the resources, register parameter name and user-defined key from args[1] to args[3]. For
 * the reference register it also tracks the modulation format and disables the user-defined entry
 * for CPMFM and SOQPSK.
 */
namespace Agilent.SA.Measurements.DemodDig
{
    #region Using directives
    using System;
    using System.Resources;

    using Agilent.SA.Application;
    using Keysight.SA.Data;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measurements.VSA;

    #endregion

    //---------- FilterTypePanelInfo ----------//
    internal class FilterTypePanelInfo
        : OneOfNMenuPanelInfo
    {
        private ResourceManager _res;
        private string _paramName;
        private IOneOfNSelectionBranchSoftKeyInfo _btn;
        private IEnumParameter _modFormat;

        public FilterTypePanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            _res = args[1] as ResourceManager;
            _paramName = (string)args[2];
            _btn = args[3] as IOneOfNSelectionBranchSoftKeyInfo;

            _modFormat = null;
            // Only the reference register path sets _modFormat; for the measurement register it
            // stays null and the format handlers are never hooked up.
            if (_paramName == NameStringDemod.RefFilterReg)
            {
                _btn.UserEnabled = true;
                _modFormat = _dataDictionary[NameStringDemod.Type] as IEnumParameter;
            }
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            IEnumParameter param = _dataDictionary[_paramName] as IEnumParameter;
            param.AfterValueChanged += new EventHandler(this.OnFilterRegChanged);
            // Both handlers are invoked once on connect so that the label and enabled state match
            // the current values before any change event.
            this.OnFilterRegChanged(param, null);

            if (_modFormat != null)
            {
                _modFormat.AfterValueChanged += new EventHandler(this.OnModTypeChanged);
                this.OnModTypeChanged(null, EventArgs.Empty);
            }
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            IEnumParameter param = _dataDictionary[_paramName] as IEnumParameter;
            if (param != null)
                param.AfterValueChanged -= new EventHandler(this.OnFilterRegChanged);

            if (_modFormat != null)
            {
                _modFormat.AfterValueChanged -= new EventHandler(this.OnModTypeChanged);
            }
        }

        protected void OnFilterRegChanged(object sender, EventArgs e)
        {
            IEnumParameter param = sender as IEnumParameter;

            // Same key pattern as the setup panel; for example, a value of 5 reads
            // "_regD5_LabelText1".
            string resKey = string.Format("_regD{0}_LabelText1", (int)param.Value);
            _btn.SupplementalText = _res.GetString(resKey);
        }

        protected void OnModTypeChanged(object sender, EventArgs e)
        {
            Format modType = (Format)(int)_modFormat.Value;
            _btn.Enabled = ( modType != Format.CPMFM &&
                                modType != Format.SOQPSK );
        }
    }
}
