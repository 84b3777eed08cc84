/*
 * Defines the Meas Setup soft panel for this measurement. It holds an average/hold key bound to an
 * integer count and an on/off state, a branch to the measurement method panel, an immediate
 * copy-from-mod key and a green Meas Preset key. Both click handlers do nothing while
 * AppHelpProvider.State is true. The copy key runs a callback that the creator passes as args[0].
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.LteAdvCevm
{
    public class MeasSetupPanelInfo : SoftPanelInfo
    {
        private IImmediateActionSoftKeyInfo _copyFromModKey;

        private Action m_copyFromModDelegate;
        public MeasSetupPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            Name = "MeasSetup";
            Title = SoftpanelResources.MeasSetupTitle;

            HelpContext = 54000;

            // A null dictionary leaves only the name, title and help context, with no keys added.
            if (dic == null)
            {
                return;
            }

            // args[0] is read only when args is non-empty, and the delegate stays null unless that
            // element is an Action.
            if (args.Length != 0)
            {
                m_copyFromModDelegate = args[0] as Action;
            }

            //Average/Hold Number
            IActiveFunctionSoftKeyInfo lteAdvAvgHold = AddActiveFunctionKey(ActiveFunctionStyle.ChoiceOfExclusive, SoftpanelResources.AverageHoldNumber);
            lteAdvAvgHold.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("Lte Adv Avg/Hold Number");
            lteAdvAvgHold.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Lte Adv Avg/Hold State");
            lteAdvAvgHold.HelpContext = 54001;

            //MeasMethod
            IOneOfNBranchSoftKeyInfo measMethod = AddOneOfNBranchKey(OneOfNBranchStyle.Normal, SoftpanelResources.MeasMethod);
            measMethod.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("MeasMethod");
            measMethod.BranchContext = new SoftPanelActivationInfo(typeof(MeasMethodPanelInfo));
            measMethod.HelpContext = 54002;


            // Copy from Modulation Analysis
            _copyFromModKey = AddImmediateActionKey(ImmediateActionStyle.Normal, LteAdvResources.CopyFromMod);
            _copyFromModKey.Click = OnCopyFromModAnalysisClick;
            _copyFromModKey.HelpContext = 54003;

            IGreenSoftKeyInfo measPreset = AddGreenKey(GreenButtonStyle.Normal, SoftpanelResources.MeasPreset);
            measPreset.Position = 5;
            measPreset.Click = OnMeasPresetClick;
            measPreset.HelpContext = 54004;
        }

        /// <summary>
        /// Presets only the measurement (PresetType.Meas) through the IStateManager service, and
        /// does nothing when that service is not available.
        /// </summary>
        private void OnMeasPresetClick(object sender, EventArgs e)
        {
            if (!AppHelpProvider.State)
            {
                IStateManager stateManager = InstrumentServiceProvider.GetService<IStateManager>();
                if (stateManager != null)
                {
                    stateManager.Preset(PresetType.Meas);
                }
            }
        }

        /// <summary>
        /// Both conditions must hold: AppHelpProvider.State is false and a callback was supplied at
        /// construction.
        /// </summary>
        private void OnCopyFromModAnalysisClick(object sender, EventArgs e)
        {
            if (!AppHelpProvider.State && m_copyFromModDelegate != null)
            {
                m_copyFromModDelegate();
            }
        }

    }
}
