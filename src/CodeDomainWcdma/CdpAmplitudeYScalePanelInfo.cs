/*
 * Configures the Y-axis amplitude scale soft panel for the WCDMA code domain views. The
 * constructor takes an optional parent view container from args[0]. BindPanel asks that container
 * for the reference value, scale per division, reference position and auto-scaling parameters,
 * binds each key, and hides or disables keys whose parameter is null. It then binds or hides the
 * preselector adjust key according to the platform database before calling the base BindPanel.
 * When the attenuation panel is activated, its max mixer level key is hidden.
 */
using System;
using System.Linq;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using System.Collections;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.CodeDomainWcdma
{
    public class CdpAmplitudeYScalePanelInfo : AmplitudeYScalePanelInfo
    {
        // Create one soft panel for the standard in CDP we need "RefValue", "ScalePerDiv", "RefPosition", 
        // and "AutomaticScaling", to 'En/Disable', 'Route', 'Bind', etc.

        private CdpWcdmaViewContainer _parentView = null;

        private CdpAmplitudeYScalePanelInfo(IDataDictionary dic)
            : this(dic, null)
        {

        }

        public CdpAmplitudeYScalePanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // _parentView stays null unless args[0] is present and is a CdpWcdmaViewContainer.
            if (args != null && args.Length > 0 && args[0] != null)
                _parentView = args[0] as CdpWcdmaViewContainer;
        }

        // Initialize softkeys.
        protected override void Initialize()
        {
            // Set the HelpContext associated with the keys.
            HelpContext = 16533;
            RefValue.HelpContext = 16534;
            ScalePerDiv.HelpContext = 16547;
            RefPosition.HelpContext = 16560;          
            AutoScaling.HelpContext = 16566;
            InternalPreamp.HelpContext = 16559;
        }

        /// <summary>
        /// Only these four scale keys are created here.
        /// </summary>
        protected override void CreateYScaleSoftkeyInfo()
        {
            CreateAndInitRefValue();
            CreateAndInitDivValue();
            CreateAndInitRefPos();
            CreateAndInitAutoScaling();
        }

        protected override void CreateAndInitRefPos()
        {
            // Offers three reference positions: zero, centered and max.
            CreateAndInitRefPos(WcdmaEnums.YRefPosition.Zero, WcdmaEnums.YRefPosition.Centered, WcdmaEnums.YRefPosition.Max);
        }

        // Bind softkeys.
        public override void BindPanel(CommonSoftPanel sp, int page)
        {
            INumericParameter RefValueParam;
            INumericParameter DivValueParam;
            IEnumParameter RefPosParam;
            IBooleanParameter AutoScaleParam;
            // The parameters come from the parent view on each bind, so the keys follow whichever
            // view the container supplies.
            _parentView.GetAmplitudeParameters(out RefValueParam, out DivValueParam, out RefPosParam, out AutoScaleParam);
            _refValue.SelectedDataParameter = RefValueParam;
            _scalePerDiv.SelectedDataParameter = DivValueParam;
            _refPosition.SelectedEnumParameter = RefPosParam;
            _autoScaling.SelectedBooleanParameter = AutoScaleParam;

            // A null reference value or scale parameter hides and disables its key, while null
            // reference position or auto scaling parameters only disable theirs and leave them
            // visible.
            _refValue.Visible = (RefValueParam != null);
            _refValue.Enabled = _refValue.Visible;
            _scalePerDiv.Visible = (DivValueParam != null);
            _scalePerDiv.Enabled = _scalePerDiv.Visible;
            _refPosition.Enabled = (RefPosParam != null);
            _autoScaling.Enabled = (AutoScaleParam != null);

            IFrequencyParameter freqParam = _dataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");
            Hashtable hinfo = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // The PreselHwExists entry of the platform database decides whether the Preselector
            // Adjust key is bound or hidden.
            bool presel = (bool)hinfo["PreselHwExists"];
            if (presel)
            {
                PreselAdjust.SelectedDataParameter = freqParam;
            }
            else
            {
                PreselAdjust.SelectedDataParameter = null;
                PreselAdjust.Visible = false;
                PreselAdjust.Visible = false;
            }
            // The base BindPanel is called last, after all bindings and visibility flags are set.
            base.BindPanel(sp, page);
        }

        // Respond to activation on the panel.
        protected override void OnAttenOrRangePanelActivated(object sender, EventArgs ea)
        {
            base.OnAttenOrRangePanelActivated(sender, ea);

            AttenuationPanelInfo atten = sender as AttenuationPanelInfo;
            if (atten != null)
            {
                // Runs after the base handler, so this hiding takes effect over whatever the base
                // set.
                atten.MaxMixerLvlBtn.Visible = false;
            }
        }
    }
}
