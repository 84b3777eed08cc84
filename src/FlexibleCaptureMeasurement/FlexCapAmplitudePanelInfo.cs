/*
 * Builds the AMPTD/Y Scale panel. Its keys depend on the view selection read once when the panel
 * is constructed. In the Inventory view, reference value and scale-per-division keys come before
 * an attenuation branch key, followed by a page break and then reference-position and auto-scaling
 * rotary keys, each bound to its own data dictionary parameter. Any other view gets only the
 * attenuation key, which opens FlexCapAttenuationPanelInfo. The public properties expose the
 * created keys and return null for any key that was not created.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.UI;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// FlexCapAmplitudePanelInfo:
    /// This panel is for AMPTD/Y Scale.
    /// </summary>
    internal class FlexCapAmplitudePanelInfo : SoftPanelInfo
    {
        private IEnumParameter m_ViewType;

        protected IActiveFunctionSoftKeyInfo m_refValue;
        protected IActiveFunctionSoftKeyInfo m_scalePerDiv;
        protected IBranchSoftKeyInfo m_attenuation;
        protected IRotarySoftKeyInfo m_refPosition;
        protected IRotarySoftKeyInfo m_autoScaling;

        /// <summary>
        /// FlexCapAmplitudePanelInfo constructor.
        /// </summary>
        /// <param name="dict"></param>
        public FlexCapAmplitudePanelInfo(IDataDictionary dict)
            : base(dict)
        {
            // This is read before InitializeSoftkeys, which checks the view value. A later change
            // of view does not change the keys this instance has already added.
            m_ViewType = _dataDictionary.SafeGet<IEnumParameter>("List Seq View Select");

            InitializeSoftkeys();

            // Add in the title and help ID
            Name = "AmplitudePanel";
            Title = "AMPTD/Y Scale";
            // A help context of -1 is set for the panel, and the Mech Atten key in the attenuation
            // panel uses the same value.
            HelpContext = -1;
        }

        /// <summary>
        /// Add the softkeys.
        /// </summary>
        protected void InitializeSoftkeys()
        {
            // The view value is read again at each check, and both checks compare against
            // Inventory, so the two conditional blocks are normally added together.
            if ((FlexCapViewSelect)m_ViewType.Value == FlexCapViewSelect.Inventory)
            {
                m_refValue = SoftKeyInfoFactory.CreateInstance(m_refValue);
                m_refValue.LabelText1 = "Ref Value";
                m_refValue.ButtonStyle = ActiveFunctionStyle.Normal;
                m_refValue.Enabled = true;
                m_refValue.KeyState = SoftKeyStates.Normal;
                m_refValue.Name = "m_refValue";
                // These keys are built with Enabled true and UserEnabled false. Both are set
                // explicitly, so neither relies on the factory's default.
                m_refValue.UserEnabled = false;
                m_refValue.SelectedDataParameter = _dataDictionary["YRefValue"] as IParameter;
                // Positions are set explicitly: 0 here, 1 for attenuation and 2 for scale/div. So
                // the Position values do not follow the order of the Add calls.
                m_refValue.Position = 0;
                m_refValue.HelpContext = 35242;
                Add(m_refValue);

                m_scalePerDiv = SoftKeyInfoFactory.CreateInstance(m_scalePerDiv);
                m_scalePerDiv.LabelText1 = "Scale/Div";
                m_scalePerDiv.ButtonStyle = ActiveFunctionStyle.Normal;
                m_scalePerDiv.Enabled = true;
                m_scalePerDiv.KeyState = SoftKeyStates.Normal;
                m_scalePerDiv.Name = "m_scalePerDiv";
                m_scalePerDiv.UserEnabled = false;
                m_scalePerDiv.SelectedDataParameter = _dataDictionary["YScalePerDiv"] as IParameter;
                m_scalePerDiv.Position = 2;
                m_scalePerDiv.HelpContext = 35243;
                Add(m_scalePerDiv);
            }

            m_attenuation = SoftKeyInfoFactory.CreateInstance(m_attenuation);
            m_attenuation.ButtonStyle = BranchStyle.Normal;
            m_attenuation.LabelText1 = "Attenuation";
            // The branch passes this panel's ConstructorArgs along with
            // FlexCapAttenuationPanelInfo's type, so the attenuation panel receives the same
            // constructor arguments.
            m_attenuation.BranchContext = new SoftPanelActivationInfo(typeof(FlexCapAttenuationPanelInfo), ConstructorArgs);
            m_attenuation.Position = 1;
            m_attenuation.HelpContext = 35010;
            // The attenuation key is visible only when IoUtils.FeGainAvailable() returns false. In
            // every view it is still created and added.
            m_attenuation.Visible = !IoUtils.FeGainAvailable();
            Add(m_attenuation);

            if ((FlexCapViewSelect)m_ViewType.Value == FlexCapViewSelect.Inventory)
            {
                // The page break is added only in the Inventory view, placing Ref Position
                // (position 4) and Auto Scaling (position 5) after it.
                AddPageBreak();

                m_refPosition = SoftKeyInfoFactory.CreateInstance(m_refPosition);
                m_refPosition.LabelText1 = "Ref Position";
                m_refPosition.ButtonStyle = RotaryStyle.Normal;
                m_refPosition.Enabled = true;
                m_refPosition.KeyState = SoftKeyStates.Normal;
                m_refPosition.Name = "m_refPosition";
                m_refPosition.UserEnabled = false;
                // The labels "Top", "Ctr" and "Bot" map to the three YRefPosition values of the
                // bound "YRefPosition" enum parameter.
                m_refPosition.AddElement("Top", YRefPosition.Top);
                m_refPosition.AddElement("Ctr", YRefPosition.Center);
                m_refPosition.AddElement("Bot", YRefPosition.Bottom);
                m_refPosition.Position = 4;
                m_refPosition.SelectedEnumParameter = _dataDictionary["YRefPosition"] as IEnumParameter;
                m_refPosition.HelpContext = 35244;
                Add(m_refPosition);

                m_autoScaling = SoftKeyInfoFactory.CreateInstance(m_autoScaling);
                m_autoScaling.LabelText1 = "Auto Scaling";
                m_autoScaling.ButtonStyle = RotaryStyle.Normal;
                m_autoScaling.Enabled = true;
                m_autoScaling.KeyState = SoftKeyStates.Normal;
                m_autoScaling.Name = "m_autoScaling";
                m_autoScaling.UserEnabled = false;
                // "On" and "Off" map to true and false of the bound "RF Env YAutoScaling" boolean
                // parameter.
                m_autoScaling.AddElement("On", true);
                m_autoScaling.AddElement("Off", false);
                m_autoScaling.Position = 5;
                m_autoScaling.SelectedBooleanParameter = _dataDictionary["RF Env YAutoScaling"] as IBooleanParameter;
                m_autoScaling.HelpContext = 35245;
                Add(m_autoScaling);
            }
        }

        /// <summary>
        /// Outside the Inventory view, RefValue, ScalePerDiv, RefPosition and AutoScaling return
        /// null, because those fields are never assigned.
        /// </summary>
        public IActiveFunctionSoftKeyInfo RefValue { get { return m_refValue; } }
        public IActiveFunctionSoftKeyInfo ScalePerDiv { get { return m_scalePerDiv; } }
        public IBranchSoftKeyInfo Attenuation { get { return m_attenuation; } }
        public IRotarySoftKeyInfo RefPosition { get { return m_refPosition; } }
        public IRotarySoftKeyInfo AutoScaling { get { return m_autoScaling; } }
    }
}
