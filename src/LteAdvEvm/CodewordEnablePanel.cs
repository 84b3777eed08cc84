/*
 * Builds a two-key soft panel that turns codeword 0 and codeword 1 on or off for the downlink user
 * passed in args. The constructor requires args[1] to be a _LteDownlinkUser and picks help topics
 * from the RB auto-detect settings. The codeword 1 key is editable only in one auto-detect state.
 * When the panel is returned to, focus goes back to the codeword 0 key.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Lte;
using Agilent.Vsa.LTE;
using Agilent.SA.Application;
using Agilent.SA.Vsa;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    internal class CodewordEnablePanel : EditMappingBase
    {
        public CodewordEnablePanel(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // The verbatim literal puts a backslash and an n, not a newline character, between the
            // two resource strings.
            string cw0Text = LteResources.Codeword0 + @"\n" + LteResources.Enable;
            string cw1Text = LteResources.Codeword1 + @"\n" + LteResources.Enable;

            int idxText0;
            int idxText1;
            // Too few args, or an args[1] that is not a _LteDownlinkUser, throws an
            // ArgumentException with no message; the user object is only type-checked here.
            if (args.Length > 1)
            {
                _LteDownlinkUser dl = args[1] as _LteDownlinkUser;
                if (dl != null)
                {
                    // The "2" help topics are chosen only when auto-detect is on and its mode is
                    // DecodePDSCH.
                    if (Description.RbAutoDetect && Description.RbAutoDetectMode == LteRbAutoDetectMode.DecodePDSCH)
                    {
                        idxText0 = MeasurementHelp.LteDlEdCw0Enable2;
                        idxText1 = MeasurementHelp.LteDlEdCw1Enable2;
                    }
                    else
                    {
                        idxText0 = MeasurementHelp.LteDlEdCw0Enable;
                        idxText1 = MeasurementHelp.LteDlEdCw1Enable;
                    }
                }
                else
                    throw new ArgumentException();
            }
            else
                throw new ArgumentException();

            var cw0Enable = CreateParameter<BooleanParameter>("CW0Enable", cw0Text);
            var cw1Enable = CreateParameter<BooleanParameter>("CW1Enable", cw1Text);

            _DemodLTE o_aDemod = Description;
            // Example: RbAutoDetect true, mode DecodePDSCH and AutoDetectPowerLevels false enables
            // the key; any other combination, or a null Description, leaves it disabled.
            cw1Enable.Enabled = o_aDemod != null && o_aDemod.RbAutoDetect && o_aDemod.RbAutoDetectMode == LteRbAutoDetectMode.DecodePDSCH && !o_aDemod.AutoDetectPowerLevels;

            AddOnOffSoftKey(cw0Text, cw0Enable, idxText0);
            AddOnOffSoftKey(cw1Text, cw1Enable, idxText1);

		HelpContext = idxText0;
		Title = LteResources.Codeword;
        }
        /// <summary>
        /// These names must match the names given to CreateParameter above.
        /// </summary>
        protected override string[] ShadowProperties
        {
            get
            {
                return new string[]
                {
                    "CW0Enable",
                    "CW1Enable"
                };
            }
        }

        protected override void OnActiveContext(object sender, EventArgs e)
        {
            base.OnActiveContext(sender, e);
            if (IsReturning)
            {
                MeasViewContainer.SetFocus(Context, "CW0Enable");
            }
        }

    }
}
