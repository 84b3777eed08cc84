/*
 * Builds the Frequency soft panel for a measurement. It always adds a Carrier Ref Freq key and a
 * Carrier Setup branch key. When the first constructor argument is true, it also adds a Center
 * Freq key with an Auto/Man toggle and a Center Freq Offset key. Keys are created and placed
 * first. BindData then attaches the frequency parameters it finds in the data dictionary,
 * disabling any key whose parameter lookup fails. The active function is chosen last, from
 * whichever keys were built.
 */
using Agilent.SA.Application;
using Agilent.SA.Background.Interop;
using Agilent.SA.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements
{
    public class MsrFreqPanelInfo : SoftPanelInfo
    {
        public IActiveFunctionSoftKeyInfo CenterFrequencyKey { get; protected set; }
        public IActiveFunctionSoftKeyInfo CenterFrequencyStepKey { get; protected set; }
        public IActiveFunctionSoftKeyInfo FrequencyOffsetKey { get; protected set; }
        public IActiveFunctionSoftKeyInfo CenterFrequencyOffsetKey { get; protected set; }
        public IActiveFunctionSoftKeyInfo CarrierRefFrequencyKey { get; protected set; }
        public IBranchSoftKeyInfo CarrierSetupKey { get; protected set; }

        /// <summary>
        /// Set only from args[0], and only when that argument is a bool. Otherwise it stays false,
        /// so no center-frequency keys are built and the carrier reference key becomes the active
        /// function.
        /// </summary>
        private bool CenterFreqKeysEnabled { get; set; }

        /// <summary>
        /// Both support flags are forced false in the constructor before it calls BindData. That
        /// call therefore binds only the "Center Frequency" parameter and skips the step branch.
        /// </summary>
        protected bool _supportCenterFrequencyStep { get; set; }
        protected bool _supportFrequencyOffset { get; set; }

        public MsrFreqPanelInfo(IDataDictionary data) : this(data, null)
        {
        }

        public MsrFreqPanelInfo(IDataDictionary data, object[] args) : base(data, args)
        {
            Name = "MsrFreqPanelInfo";
            Title = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Frequency);
            HelpContext = 45070;

            _supportCenterFrequencyStep = false;
            _supportFrequencyOffset = false;
            // A missing, empty or non-bool argument list leaves CenterFreqKeysEnabled false
            // instead of throwing.
            if (args != null && args.Length > 0 && args[0] is bool)
            {
                CenterFreqKeysEnabled = (bool) args[0];
            }

            if (CenterFreqKeysEnabled)
            {
                // The binary style ties the Auto/Man toggle to "CenterFrequencyAuto". The key's
                // numeric value is attached later by BindData, and BindData can also disable the
                // key.
                CenterFrequencyKey = SoftKeyInfoFactory.CreateInstance(CenterFrequencyKey);
                IBooleanParameter centerFreqAuto = _dataDictionary.SafeGet<IBooleanParameter>("CenterFrequencyAuto");
                CenterFrequencyKey.ButtonStyle = ActiveFunctionStyle.Binary;
                CenterFrequencyKey.SelectedBooleanParameter = centerFreqAuto;
                CenterFrequencyKey.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.CenterFreq);
                CenterFrequencyKey.BinaryLeftText = "Auto";
                CenterFrequencyKey.BinaryRightText = "Man";
                CenterFrequencyKey.Position = 0;
                CenterFrequencyKey.HelpContext = 45005;
                Add(CenterFrequencyKey);
                // The offset key takes the "CenterFreqOffset" parameter directly and is not
                // touched again by BindData.
                IFrequencyParameter centerFrequency = _dataDictionary.SafeGet<IFrequencyParameter>("CenterFreqOffset");
                CenterFrequencyOffsetKey = SoftKeyInfoFactory.CreateInstance(CenterFrequencyOffsetKey);
                CenterFrequencyOffsetKey.SelectedDataParameter = centerFrequency;
                CenterFrequencyOffsetKey.Position = 1;
                CenterFrequencyOffsetKey.ButtonStyle = ActiveFunctionStyle.Normal;
                CenterFrequencyOffsetKey.Enabled = true;
                CenterFrequencyOffsetKey.HelpContext = 45006;
                CenterFrequencyOffsetKey.KeyState = SoftKeyStates.Default;
                CenterFrequencyOffsetKey.LabelText1 = "Center Freq";
                CenterFrequencyOffsetKey.LabelText2 = "Offset";
                CenterFrequencyOffsetKey.Name = "CenterFrequencyOffsetKey";
                CenterFrequencyOffsetKey.Visible = true;
                Add(CenterFrequencyOffsetKey);
            }

            // The carrier keys use positions 5 and 6, so they never collide with the optional
            // center keys at positions 0 and 1.
            var carrierFreq = _dataDictionary.SafeGet<IFrequencyParameter>("CarrierRefFreq");
            CarrierRefFrequencyKey = SoftKeyInfoFactory.CreateInstance(CarrierRefFrequencyKey);
            CarrierRefFrequencyKey.SelectedDataParameter = carrierFreq;
            CarrierRefFrequencyKey.Position = 5;
            CarrierRefFrequencyKey.ButtonStyle = ActiveFunctionStyle.Normal;
            CarrierRefFrequencyKey.Enabled = true;
            CarrierRefFrequencyKey.HelpContext = 45007;
            CarrierRefFrequencyKey.KeyState = SoftKeyStates.Default;
            CarrierRefFrequencyKey.LabelText1 = "Carrier";
            CarrierRefFrequencyKey.LabelText2 = "Ref Freq";
            CarrierRefFrequencyKey.Name = "_CarrierRefFrequencyKey";
            CarrierRefFrequencyKey.Visible = true;
            Add(CarrierRefFrequencyKey);

            CarrierSetupKey = SoftKeyInfoFactory.CreateInstance(CarrierSetupKey);
            CarrierSetupKey.Position = 6;
            CarrierSetupKey.ButtonStyle = BranchStyle.Normal;
            CarrierSetupKey.LabelText1 = "Carrier Setup";
            CarrierSetupKey.Enabled = true;
            CarrierSetupKey.KeyState = SoftKeyStates.Default;
            CarrierSetupKey.Name = "_attenuation";
            CarrierSetupKey.Visible = true;
            // Pressing Carrier Setup opens an MsrCarrierSetupPanelInfo panel.
            CarrierSetupKey.BranchContext = new SoftPanelActivationInfo(typeof (MsrCarrierSetupPanelInfo));
            CarrierSetupKey.HelpContext = 45008;
            Add(CarrierSetupKey);
            // BindData only touches keys that are not null, so it must run after the keys are
            // created.
            BindData();
            // This uses the same flag that decided which keys exist, so the active function is
            // never a key that was not built.
            if (CenterFreqKeysEnabled)
            {
                ActiveFunction = CenterFrequencyKey;
            }
            else
            {
                ActiveFunction = CarrierRefFrequencyKey;
            }

        }

        /// <summary>
        /// Attaches data parameters to whichever frequency keys exist. A key whose parameter is
        /// missing, or is not of the expected type, is disabled rather than left unbound. Null keys
        /// are skipped, so the method can be called before or after optional keys are created.
        /// </summary>
        protected void BindData()
        {
            // In offset mode the center key binds to "Center Frequency UI" instead of "Center
            // Frequency". The offset key is bound to "Frequency Offset" only when it exists.
            if (_supportFrequencyOffset)
            {
                if (CenterFrequencyKey != null)
                {
                    var centerFrequency = _dataDictionary.SafeGet("Center Frequency UI") as IFrequencyParameter;
                    if( centerFrequency != null) 
                    {
                        CenterFrequencyKey.Enabled = true;
                        CenterFrequencyKey.SelectedDataParameter = centerFrequency;
                    }
                    else
                    {
                        CenterFrequencyKey.Enabled = false;
                    }
                }
                if( FrequencyOffsetKey != null)
                {
                    var offsetFrequency = _dataDictionary.SafeGet("Frequency Offset") as IFrequencyParameter;
                    if( offsetFrequency != null)
                    {
                        FrequencyOffsetKey.Enabled = true;
                        FrequencyOffsetKey.SelectedDataParameter = offsetFrequency;
                    }
                    else
                    {
                        FrequencyOffsetKey.Enabled = false;
                    }
                }
            }
            else
            {
                // In the default mode only the center key is bound. FrequencyOffsetKey is ignored
                // here even if it exists.
                if (CenterFrequencyKey != null)
                {
                    var centerFrequency = _dataDictionary.SafeGet("Center Frequency") as IFrequencyParameter;
                    if (centerFrequency != null)
                    {
                        CenterFrequencyKey.Enabled = true;
                        CenterFrequencyKey.SelectedDataParameter = centerFrequency;
                    }
                    else
                    {
                        CenterFrequencyKey.Enabled = false;
                    }
                }
            }

            // The step key is enabled only when both the step value and its state parameter are
            // found. If either one is missing, the key is disabled.
            if (_supportCenterFrequencyStep)
            {
                if (CenterFrequencyStepKey != null)
                {
                    var centerFrequencyStep = _dataDictionary.SafeGet("Center Frequency Step") as IFrequencyParameter;
                    var centerFrequencyState = _dataDictionary.SafeGet("Center Frequency Step State") as IBooleanParameter;
                    if( centerFrequencyStep != null && centerFrequencyState != null)
                    {
                        CenterFrequencyStepKey.Enabled = true;
                        CenterFrequencyStepKey.SelectedBooleanParameter = centerFrequencyState;
                        CenterFrequencyStepKey.SelectedDataParameter = centerFrequencyStep;
                    }
                    else
                    {
                        CenterFrequencyStepKey.Enabled = false;
                    }
                }
            }
        }

    }
}
