/*
 * Extends the shared multi-carrier power reference panel with one extra rotary key that switches
 * the MeasAllRefCarriers boolean between On and Off. The key is created and bound before the base
 * panel builds its own keys, and it is added to the panel after them.
 */
namespace Agilent.SA.Measurements.Sem
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Agilent.SA.AppCommon;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Application;
    using Agilent.SA.Instrument.Shared;
    using Agilent.SA.MAC.Sem.Constants;
    using Agilent.SA.MultiCarrier;
    using Keysight.SA.Data;
    using MAC.Sem;

    /// <devdoc>
    /// McSemPowerRefPanelInfo defines soft keys Power Reference Type, Power Reference, PSD, Peak Ref, Carrier Index, Meas Selection
    /// </devdoc>    
    internal class McSemPowerRefPanelInfo : McPowerRefPanelInfo
    {
        #region privateMembers
        private IRotarySoftKeyInfo _measAllCarrierKey;
        #endregion privateMembers

        #region CTOR
        public McSemPowerRefPanelInfo(IDataDictionary data, object[] args) : base (data, args) { }
               
        #endregion End of CTOR

        #region Methods

        protected override void InitializePanel()
        {
            // Created and bound before base.InitializePanel but added after it, so this key
            // follows the inherited keys in the panel.
            _measAllCarrierKey = SoftKeyInfoFactory.CreateInstance<IRotarySoftKeyInfo>(_measAllCarrierKey);

            _measAllCarrierKey.ButtonStyle = RotaryStyle.MeasureAllCarriers;
            _measAllCarrierKey.SetMultilineLabels(ResourceCatalog.SoftpanelResources.MeasAllRefCarriers);
            // The rotary texts are On then Off, matching the two states of the bound boolean
            // parameter.
            _measAllCarrierKey.RotaryTexts = new List<string> { "On", "Off" };
            _measAllCarrierKey.HelpContext = 9126;

            _measAllCarrierKey.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("MeasAllRefCarriers");

            base.InitializePanel();
            this.Add(_measAllCarrierKey);
        }
        #endregion Methods
    }

}
