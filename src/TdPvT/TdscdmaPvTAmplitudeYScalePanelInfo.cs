/*
 * Builds a PvT-specific Y-scale panel on top of AmplitudeYScalePanelInfo, keeping only the
 * reference value, scale per division, reference position and auto-scaling keys. The constructor
 * binds those keys to the PvT "YRefValue", "YScalePerDiv", "YRefPosition" and
 * "PVT_YAutoScale_RfEnv" parameters and then sets help contexts. If args does not hold exactly one
 * element, the constructor returns right after the base constructor, so none of this binding or
 * help setup happens. ConnectEvents disables and hides the inherited internal preamp key.
 */
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using static Agilent.SA.Application.ResourceCatalog.SoftpanelResources;

namespace Agilent.SA.Measurements.TdPvT
{
    /// <summary>
    /// TD-SCDMA PvT Y-Scale Panel.
    /// </summary>
    public class TdscdmaPvTAmplitudeYScalePanelInfo : AmplitudeYScalePanelInfo
    {
        private TdscdmaPvTViewContainer _viewContainer;

        public TdscdmaPvTAmplitudeYScalePanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
        {
            // With any other argument count, the panel keeps only what the base constructor set
            // up.
            if(args.Length != 1)
            {
                return;
            }
            // The `as` cast leaves the field null when args[0] is not a TdscdmaPvTViewContainer.
            _viewContainer = args[0] as TdscdmaPvTViewContainer;

            // Each binding is guarded, so a missing parameter leaves that key as the base class
            // configured it.
            IAmplitudeParameter refValue = _dataDictionary.SafeGet<IAmplitudeParameter>("YRefValue");
            if(refValue != null)
            {
                _refValue.SelectedDataParameter = refValue;
            }

            IRelativeAmplitudeParameter perDiv = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            if(perDiv != null)
            {
                _scalePerDiv.SelectedDataParameter = perDiv;
            }
            IEnumParameter refPosition = _dataDictionary.SafeGet<IEnumParameter>("YRefPosition");
            if(refPosition != null)
            {
                _refPosition.SelectedEnumParameter = refPosition;
            }

            // Auto-scaling is bound to the RF-envelope flag, not to a general Y auto-scale
            // parameter.
            IBooleanParameter autoScale = _dataDictionary.SafeGet<IBooleanParameter>("PVT_YAutoScale_RfEnv");
            if(autoScale != null)
            {
                _autoScaling.SelectedBooleanParameter = autoScale;
            }

            // Sets help contexts and then binds all four keys again, this time without null
            // checks.
            UpdateContext();
        }

        /// <summary>
        /// apperantly required
        /// </summary>
        protected override void Initialize()
        {
        }

        /// <summary>
        /// Creates only the Y Scale softkeys used by the PvT measurement.
        /// </summary>
        protected override void CreateYScaleSoftkeyInfo()
        {
            // Creates only four keys; the base panel's other Y-scale keys are not created by this
            // override.
            CreateAndInitRefValue();
            CreateAndInitDivValue();
            CreateAndInitRefPos();
            CreateAndInitAutoScaling();
        }

        /// <summary>
        /// Create the Y-Ref Position Softkey without Auto character
        /// </summary>
        protected override void CreateAndInitRefPos()
        {
            _refPosition = SoftKeyInfoFactory.CreateInstance(_refPosition);
            _refPosition.LabelText1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.ReferencePosition;
            _refPosition.ButtonStyle = RotaryStyle.OneButtonOnly;
            _refPosition.Enabled = true;
            _refPosition.KeyState = SoftKeyStates.Normal;
            _refPosition.Name = "_refPosition";
            // The rotary offers three fixed positions, shown as Top, Ctr and Bot, and is not
            // UserEnabled.
            _refPosition.UserEnabled = false;
            _refPosition.Visible = true;

            _refPosition.AddElement("Top", YRefPosition.Top);
            _refPosition.AddElement("Ctr", YRefPosition.Center);
            _refPosition.AddElement("Bot", YRefPosition.Bottom);
        }


        protected override void ConnectEvents()
        {
            // Base setup runs first, so the preamp changes below are the last values set in this
            // call.
            base.ConnectEvents();

            // Y scale panel has incorrect internal preamp key due to inheritance problem
            _internalPreamp.Enabled = false;
            _internalPreamp.Visible = false;
        }

        #region Private Class Member

        private void UpdateContext()
        {
            // Panel Context
            this.HelpContext = 26455;

            // Label Fixed
            _refValue.HelpContext = 26456;
            _attenuation.HelpContext = 3003;
            _scalePerDiv.HelpContext = 26484;
            _preselCenter.HelpContext = 3017;
            _preselAdjust.HelpContext = 3020;
            _refPosition.HelpContext = 26459;
            _autoScaling.HelpContext = 26460;

            // Repopulate the YScale values so they are current
            var refValue = _dataDictionary["YRefValue"] as IAmplitudeParameter;
            _refValue.SelectedDataParameter = refValue;

            var perDiv = _dataDictionary["YScalePerDiv"] as IRelativeAmplitudeParameter;
            _scalePerDiv.SelectedDataParameter = perDiv;

            var refPosition = _dataDictionary["YRefPosition"] as IEnumParameter;
            _refPosition.SelectedEnumParameter = refPosition;

            var autoScale = _dataDictionary["PVT_YAutoScale_RfEnv"] as IBooleanParameter;
            _autoScaling.SelectedBooleanParameter = autoScale;
        }
        #endregion
    }
}
