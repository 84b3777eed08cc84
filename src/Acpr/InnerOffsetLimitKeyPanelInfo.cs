/*
 * Configures the limit panel for the inner ACP offsets by giving the base class the dictionary key
 * names for carrier-relative, absolute and PSD-relative limits and for the fail condition. Each
 * has a BS and an MS variant. Overrides supply the help contexts for the offset panel and its
 * keys.
 */
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.Acpr
{
    internal class InnerOffsetLimitKeyPanelInfo : OffsetLimitKeyPanelInfoBase
    {
        public InnerOffsetLimitKeyPanelInfo(IDataDictionary dic, object[] args)
        : base(dic, args)
        {
            // The base reads and writes these named dictionary arrays, so each name must match an
            // inner-offset parameter.
            OffsetCarRelLimArrayBs = "AcpInnerOffsetCarrierRelativeLimitArrayBS";
            OffsetFailConditionArrayBs = "AcpInnerOffsetFailConditionArrayBS";
            OffsetAbsLimitArrayBs = "AcpInnerOffsetAbsoluteLimitArrayBS";
            OffsetPsdRelLimArrayBs = "AcpInnerOffsetPsdRelativeLimitArrayBS";
            OffsetCarRelLimArrayMs = "AcpInnerOffsetCarrierRelativeLimitArrayMS";
            OffsetFailConditionArrayMs = "AcpInnerOffsetFailConditionArrayMS";
            OffsetAbsLimitArrayMs = "AcpInnerOffsetAbsoluteLimitArrayMS";
            OffsetPsdRelLimArrayMs = "AcpInnerOffsetPsdRelativeLimitArrayMS";

            // Selected inner offset, shared with the inner bandwidth panel.
            SelectedOffset = "AcpSelectedInnerOffset";
        }

        protected override int OffsetPanelHelpId()
        {
            return 7116;
        }

        protected override void AddHelpContexts()
        {
            // Uses the same value that OffsetPanelHelpId returns, so the key and its panel share
            // one help context.
            _offset.HelpContext = 7116;
            _absLimit.HelpContext = 7126;
            _relLimitCar.HelpContext = 7127;
            _relLimitPSD.HelpContext = 7128;
            _fail.HelpContext = 7129;
            base.HelpContext = 7125;
        }
    }
}
