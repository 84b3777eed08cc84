/*
 * Builds the ETC2 preset soft panel: a maximum-component-carrier key, one bandwidth key for each
 * of five carriers, and a carrier-side rotary key. Each carrier key is bound to one element of an
 * enum parameter array. A handler watches the max-carrier parameter and enables or disables
 * carriers beyond that count. It enables or disables both the parameters and their keys, and it
 * does this on the UI thread.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.BlockMemoryManager;
using Agilent.SA.Dsp;
using Agilent.SA.GpsaTypes;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.AppCommon;
using Agilent.SA.Data;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos;
using Keysight.SA.Data;
using Keysight.SA.InstConf;
using KS = Keysight.SA;
using KT = Keysight.SPA.Types;

namespace Agilent.SA.Measurements.LteAdvCommon
{
    #region ETC2 Config preset panel

    internal class ETC2ConfigPresetPanelInfo : ETCConfigPresetPanelInfoBase
    {
        /// <summary>
        /// These keys are kept so the max-carrier handler can enable or disable them later; key n
        /// is bound to element n-1 of carrierBwArray.
        /// </summary>
        private IOneOfNMenuSoftKeyInfo _carrier1BwKey;
        private IOneOfNMenuSoftKeyInfo _carrier2BwKey;
        private IOneOfNMenuSoftKeyInfo _carrier3BwKey;
        private IOneOfNMenuSoftKeyInfo _carrier4BwKey;
        private IOneOfNMenuSoftKeyInfo _carrier5BwKey;
        private IEnumParameterArray carrierBwArray;

        public ETC2ConfigPresetPanelInfo(IDataDictionary dic) : this(dic, null)
        {
        }

        /// <summary>
        /// Constructor. Adds SoftKeys.
        /// </summary>
        public ETC2ConfigPresetPanelInfo(IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            Title = "ETC2";
            // If the max-carrier parameter is absent, no handler is registered and the carrier
            // keys never change their enabled state here. The active function key below is still
            // created and given the possibly null parameter.
            var numCarriersInt32 = dic.SafeGet<IIntParameter>("ETC2MaxCarriers");
            if (numCarriersInt32 != null)
            {
                AddEventInfo(numCarriersInt32, OnNumberOfMaxCarriersChanged, EventInfoCategory.AfterValueChanged);
            }
            var numCarriers = AddActiveFunctionKey(ActiveFunctionStyle.ScpiDaughter, Resources.LteAdvResources.MaxComponentCarriers);
            numCarriers.SelectedDataParameter = numCarriersInt32;
            numCarriers.HelpContext = 53040;
            // Carrier bandwidth parameter array
            carrierBwArray = _dataDictionary.SafeGet<IEnumParameterArray>("ETC2CarrierBwArray");
            // Keys are bound to array elements by position, so the array must hold at least five
            // entries.
            this._carrier1BwKey = AddBandwidthKey(this.carrierBwArray[0], 53042, Resources.LteAdvResources.Carrier1BW);
            this._carrier2BwKey = AddBandwidthKey(this.carrierBwArray[1], 53042, Resources.LteAdvResources.Carrier2BW);
            this._carrier3BwKey = AddBandwidthKey(this.carrierBwArray[2], 53042, Resources.LteAdvResources.Carrier3BW);
            this._carrier4BwKey = AddBandwidthKey(this.carrierBwArray[3], 53042, Resources.LteAdvResources.Carrier4BW);
            this._carrier5BwKey = AddBandwidthKey(this.carrierBwArray[4], 53042, Resources.LteAdvResources.Carrier5BW);
            var carrierSideKey = AddRotaryKey(RotaryStyle.Rectangular, Resources.LteAdvResources.CarrierSide);
            carrierSideKey.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("ETC2CarrierSide");
            carrierSideKey.HelpContext = 53044;
        }

        /// <summary>
        /// Monitor for number of max carrier parameter changes and update availability of              
        /// gui menu elements accordingly.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnNumberOfMaxCarriersChanged(object sender, EventArgs e)
        {
            // The update is posted to the parent control's UI thread rather than run on the
            // event's thread. The parameter value is read when the posted delegate runs, not when
            // the event fired.
            ControlsHelper.SafeBeginInvoke(ParentControl, new MethodInvoker(() =>
            {
                var maxCarry = (IIntParameter)sender;
                // Carrier n is enabled when the maximum is at least n, on both the parameter and
                // its key. For example, a value of 3 enables carriers 1 to 3 and disables 4 and 5.
                // A value of 0 or less disables all five, and 5 or more enables all five.
                this.carrierBwArray[0].Enabled = maxCarry.Value >= 1;
                this.carrierBwArray[1].Enabled = maxCarry.Value >= 2;
                this.carrierBwArray[2].Enabled = maxCarry.Value >= 3;
                this.carrierBwArray[3].Enabled = maxCarry.Value >= 4;
                this.carrierBwArray[4].Enabled = maxCarry.Value >= 5;
                this._carrier1BwKey.Enabled = maxCarry.Value >= 1;
                this._carrier2BwKey.Enabled = maxCarry.Value >= 2;
                this._carrier3BwKey.Enabled = maxCarry.Value >= 3;
                this._carrier4BwKey.Enabled = maxCarry.Value >= 4;
                this._carrier5BwKey.Enabled = maxCarry.Value >= 5;
            }));
        }
    }

    #endregion ETC2 Config preset panel
}
