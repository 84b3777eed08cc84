/*
 * Builds a panel that edits a relative power value and a boolean couple flag linked through
 * SetCoupling. The constructor inspects the user in args[1] to pick the label and help topics. For
 * downlink users it also decides whether to bind the codeword-1 properties instead of the default
 * ones. ShadowProperties reads the same property-name fields, so it reports whichever pair the
 * constructor selected.
 */
using System;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Lte;
using Agilent.Vsa.LTE;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    /// <summary>
    /// Power Boost Couple  panel, which is also used to implement Power Couple of PUSCH panel and ModSig PRS panel[Transmit power]
    /// </summary>
    internal class PowerBoostCouplePanel : EditMappingBase
    {
        private IRelativeAmplitudeParameter _powerBoostParam;
        private IBooleanParameter _powerBoostCoupleParam;
        string _powerBoostPropertyName = "PowerBoost";
        string _powerBoostCouplePropertyName = "PowerBoostCouple";

        protected override string[] ShadowProperties
        {
            get
            {
                return new string[] { _powerBoostPropertyName, _powerBoostCouplePropertyName };
            }
        }

        public PowerBoostCouplePanel(IDataDictionary data, object[] args)
            : base(data, args)
        {
            string powerLegendLabel;
            int helpContext, coupleButton;

            // Fewer than two arguments throws ArgumentException. A _LteDownlinkUser gets the
            // PowerBoost label. Anything else gets the Power label, with PUSCH-specific help when
            // args[1] is an _LtePUSCH.
            if (args.Length > 1)
            {
                _LteDownlinkUser user = args[1] as _LteDownlinkUser;
                if (null != user)
                {
                    // The downlink help topic depends on the measurement: auto detection in
                    // DecodedPdcch mode selects the PDCCH-decoding page, and any other setting
                    // selects the plain downlink page.
                    if(this.Description.RbAutoDetect && this.Description.RbAutoDetectMode == LteRbAutoDetectMode.DecodedPdcch)
                        helpContext = (int)LteHelpTopics.RbPowerFromPdcchDecoding;
                    else 
                        helpContext = (int)LteHelpTopics.PowerBoostDL;
                    coupleButton = (int)LteHelpTopics.PowerBoostCoupleDL;
                    powerLegendLabel = LteResources.PowerBoost;
                    // args[2] is read only for downlink users, and only when it is supplied.
                    if (args.Length > 2 && ("CW1PowerBoost".Equals(args[2]) || "CW1PowerBoostCouple".Equals(args[2])))
                    {
                        // Example: args {measurement, user, "CW1PowerBoostCouple"} switches both
                        // names. ShadowProperties then yields CW1PowerBoost and
                        // CW1PowerBoostCouple, and both parameters bind to those.
                        this._powerBoostPropertyName = "CW1PowerBoost";
                        this._powerBoostCouplePropertyName = "CW1PowerBoostCouple";
                    }
                }
                else
                {
                    if (args[1] is _LtePUSCH)
                    {
                        helpContext = (int)LteHelpTopics.PowerBoostULForPuschPower;
                        coupleButton = (int)LteHelpTopics.PowerBoostULCoupleForPuschPower;
                    }
                    else
                    {
                        helpContext = (int)LteHelpTopics.PowerBoostUL;
                        coupleButton = (int)LteHelpTopics.PowerBoostULCouple;
                    }
                    powerLegendLabel = LteResources.Power;
                }
            }
            else // We should have 2 args - the measurement and the user.
                throw new System.ArgumentException();


            // Must come after the name selection above, since the parameters are created from the
            // current field values.
            _powerBoostParam = CreatePowerBoostParameter(this._powerBoostPropertyName, powerLegendLabel);

            _powerBoostCoupleParam = CreateCoupleParameter(this._powerBoostCouplePropertyName);

            SetCoupling(_powerBoostCoupleParam, new IParameter[] { _powerBoostParam });

            IActiveFunctionSoftKeyInfo powerBoost = AddActiveFunctionSoftKey(powerLegendLabel, _powerBoostParam, helpContext);

            AddCoupleSoftKey(_powerBoostCoupleParam, coupleButton);

            DefaultActiveFunction = powerBoost;

            this.Title = powerLegendLabel;

            this.HelpContext = helpContext;
        }

        protected override void OnActiveContext(object sender, EventArgs e)
        {
            base.OnActiveContext(sender, e);

            if (IsReturning)
            {
                // On return, focus lands on the power value itself.
                this.MeasViewContainer.SetFocus(Context, _powerBoostParam.Key);
            }
        }
    }
}
