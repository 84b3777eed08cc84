using System;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Lte;
using Agilent.Vsa.LTE;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    /// <summary>
    /// Power Boost Couple  panel, which is also used to implement Power Couple of PUSCH panel[Measured EPRE]
    /// </summary>
    /// <remarks>
    /// This is exatcly the same with PowerCouplePanel, In early stage, there are some differences,
    /// later, there are no difference but the help context, see PowerBoostCouplePanel
    /// </remarks>
    internal class EpreCouplePanel : EditMappingBase
    {
        private IRelativeAmplitudeParameter _epreParam;
        private IBooleanParameter _epreCoupleParam;
        /// <summary>
        /// These property names are fixed; unlike the power boost panel, there is no codeword 1
        /// variant.
        /// </summary>
        string _eprePropertyName = "PerAntennaEPRE";
        string _epreCouplePropertyName = "PerAntennaEPRECouple";
        protected override string[] ShadowProperties
        {
            get
            {
                return new string[] { _eprePropertyName, _epreCouplePropertyName };
            }
        }
        public EpreCouplePanel(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // Non-downlink users keep these defaults: an empty label, and -1 for both help IDs.
            string powerLegendLabel = "";
            int helpContext = -1;
            int coupleButton = -1;
            if (args.Length > 1)
            {
                _LteDownlinkUser user = args[1] as _LteDownlinkUser;
                if (null != user)
                {
                    // As with power boost, PDCCH-decoded detection selects its own EPRE help
                    // topic.
                    if (this.Description.RbAutoDetect && this.Description.RbAutoDetectMode == LteRbAutoDetectMode.DecodedPdcch)
                        helpContext = (int)LteHelpTopics.EpreFromPdcchDecoding;
                    else
                        helpContext = (int)LteHelpTopics.EpreDL;
                    coupleButton = (int)LteHelpTopics.EpreCoupleDL;
                    powerLegendLabel = LteResources.Epre;
                }
            }
            else // We should have 2 args - the measurement and the user.
                throw new System.ArgumentException();
            // The EPRE is created through the power boost factory, so it shares that relative
            // amplitude behaviour.
            _epreParam = CreatePowerBoostParameter(this._eprePropertyName, powerLegendLabel);
            _epreCoupleParam = CreateCoupleParameter(this._epreCouplePropertyName);

            SetCoupling(_epreCoupleParam, new IParameter[] { _epreParam });

            IActiveFunctionSoftKeyInfo PerAntennaEPRE = AddActiveFunctionSoftKey(powerLegendLabel, _epreParam, helpContext);

            AddCoupleSoftKey(_epreCoupleParam, coupleButton);

            // The EPRE value key is the default active function, so it takes entry as soon as the
            // panel opens.
            DefaultActiveFunction = PerAntennaEPRE;

            this.Title = powerLegendLabel;

            this.HelpContext = helpContext;
        }

        protected override void OnActiveContext(object sender, EventArgs e)
        {
            base.OnActiveContext(sender, e);

            if (IsReturning)
            {
                MeasViewContainer.SetFocus(Context, _epreParam.Key);
            }
        }
    }
}
