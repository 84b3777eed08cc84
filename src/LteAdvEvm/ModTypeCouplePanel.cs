/*
 * Builds a panel that edits a modulation type (LteModFmt) with a boolean couple flag linked
 * through SetCoupling. The second constructor argument chooses downlink or uplink help topics.
 * QAM256 stays among the choices only when the DemodLTEHOMEnabled parameter is true. On return,
 * focus goes to the couple flag.
 */
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Lte;
using Agilent.Vsa.LTE;
using System;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    /// <summary>
    /// Implementation of ModType panel, which is also used to implement Symbol Modulation panels
    /// </summary>
    internal class ModTypeCouplePanel : EditMappingBase
    {

        IEnumParameter _modTypeParam;
        IBooleanParameter _modTypeCoupleParam;

        protected override string[] ShadowProperties
        {
            get
            {
                return new string[] { "ModType", "ModTypeCouple" };
            }
        }
        public ModTypeCouplePanel(IDataDictionary data, object[] args)
            : base(data, args)
        {
            _modTypeParam = CreateEnumParameter("ModType", LteResources.ModType, typeof(LteModFmt));
            _modTypeCoupleParam = CreateCoupleParameter("ModTypeCouple");

            SetCoupling(_modTypeCoupleParam, new IParameter[] { _modTypeParam });
            int modTypeHelpTopicID, qpskButton, qam16Button, qam64Button, qam256Button;
            int coupleButton;
            // At least two arguments are required; fewer throws ArgumentException. If args[1] is a
            // _LteDownlinkUser, it gets downlink help topics. Anything else, including null or
            // another type, gets uplink topics.
            if (args.Length > 1)
            {
                _LteDownlinkUser user = args[1] as _LteDownlinkUser;
                if (user != null)
                {
                    modTypeHelpTopicID = (int)LteHelpTopics.ModTypeDLUser;
                    qpskButton = (int)LteHelpTopics.QPSK;
                    qam16Button = (int)LteHelpTopics.QAM16;
                    qam64Button = (int)LteHelpTopics.QAM64;
                    qam256Button = -1;//no help page for this button
                    coupleButton = (int)LteHelpTopics.ModTypeDLCouple;
                }
                else
                {
                    modTypeHelpTopicID = (int)LteHelpTopics.ModTypeULUser;
                    qpskButton = (int)LteHelpTopics.ModTypeULQPSK;
                    qam16Button = (int)LteHelpTopics.ModTypeULQAM16;
                    qam64Button = (int)LteHelpTopics.ModTypeULQAM64;
                    qam256Button = 55059;
                    coupleButton = (int)LteHelpTopics.ModTypeULCouple;
                }
            }
            else // We should have 3 args - the measurement, the user, and the base parameter name inside the user.
                throw new System.ArgumentException();
            // Read from _dataDictionaryCC rather than the panel data; the lookup is cast to
            // IParameter<bool> to read Value.
            bool enable256QAM = ((IParameter<bool>)_dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEHOMEnabled")).Value;
            if (!enable256QAM)
            {
                // Runs before AddOneOfNSoftKeys, so the keys are built from the reduced member
                // list.
                _modTypeParam.Members.Remove(LteModFmt.QAM256);
            }
            // Help IDs follow QPSK, 16QAM, 64QAM, 256QAM order.
            AddOneOfNSoftKeys(_modTypeParam, new int[] { qpskButton, qam16Button, qam64Button, qam256Button });
            AddCoupleSoftKey(_modTypeCoupleParam, coupleButton);
            this.Title = LteResources.ModType;
            this.HelpContext = modTypeHelpTopicID;
        }

        protected override void OnActiveContext(object sender, EventArgs e)
        {
            base.OnActiveContext(sender, e);

            if (IsReturning)
            {
                this.MeasViewContainer.SetFocus(Context, _modTypeCoupleParam.Key);
            }
        }
    }
}
