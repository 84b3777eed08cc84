/*
 * Configures the amplitude Y-scale soft panel for the cdma2000 code domain view. It sets help
 * identifiers and creates the four scale keys. At bind time it reads the reference value, scale
 * per division, reference position and auto-scaling parameters from the parent view container
 * passed as the first constructor argument. Keys without a parameter are hidden and disabled, the
 * preselector adjust key is bound only when the platform database reports preselector hardware,
 * and view-supplied help identifiers replace the defaults before the base class binds the panel.
 * When an attenuation panel is activated, its max mixer level key is hidden.
 */
using System;
using System.Collections;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.FrameworkCore;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;

using Agilent.TMFramework.UserInterface;

using Keysight.SA.Data;
using Agilent.SA.DataExchange;
using Agilent.SA.FrameworkDataExchange;
using Agilent.SA.Vsa;

using Agilent.SA.Database;
using Keysight.SA.Data.Crom;
using Keysight.SA.InstConfInterfaces;

using Agilent.SA.Data.MetaData;

using IParameter = Keysight.SA.Data.IParameter;
using IValuesBlockData = Keysight.SA.Data.IValuesBlockData;
using ResponseType = Keysight.SA.InstConfInterfaces.ResponseType;
using ISignalPath = Keysight.SA.InstConfInterfaces.ISignalPath;
using IHardwareInterface = Keysight.SA.InstConfInterfaces.IHardwareInterface;
using InterfaceIndications = Keysight.SA.InstConfInterfaces.InterfaceIndications;
using Agilent.SA.InstConfInterfaces;
using DataExchange = Agilent.SA.FrameworkDataExchange.DataExchange;

namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
    public class CdpAmplitudeYScalePanelInfo : Agilent.SA.Measurements.AmplitudeYScalePanelInfo
    {
        /// <summary>
        /// Source of the amplitude parameters and help identifiers read in BindPanel; it is set
        /// only from args[0], and only when that object is a CdpCdma2kViewContainer, otherwise it
        /// stays null.
        /// </summary>
        private CdpCdma2kViewContainer _parentView;

        /// <summary>
        /// Delegates with null args, so _parentView is left unset.
        /// </summary>
        private CdpAmplitudeYScalePanelInfo(IDataDictionary dic) : this(dic, null)
        {

        }

        public CdpAmplitudeYScalePanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // Checks for missing or empty args before reading the first element; the as cast
            // yields null for an object of any other type.
            if (args != null && args.Length > 0 && args[0] != null)
            {
                _parentView = args[0] as CdpCdma2kViewContainer;
            }
        }

        /// <summary>
        /// Assigns cdma2000 help identifiers to the panel and to each of its four scale keys.
        /// </summary>
        protected override void Initialize()
        {
            HelpContext = (int)Cdma2kHelpContextWLS.HelpIdCdpAmplitudeYScale;
            RefValue.HelpContext = (int)Cdma2kHelpContextWLS.HelpIdCdpAmpYScale_RefValue;
            ScalePerDiv.HelpContext = (int)Cdma2kHelpContextWLS.HelpIdCdpAmpYScale_ScalePerDiv;
            RefPosition.HelpContext = (int)Cdma2kHelpContextWLS.HelpIdCdpAmpYScale_RefPosition;
            AutoScaling.HelpContext = (int)Cdma2kHelpContextWLS.HelpIdCdpAmpYScale_AutoScaling;
        }

        /// <summary>
        /// Creates the reference value, scale per division, reference position and auto-scaling
        /// keys, in that order.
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
            // Limits the reference position choices to top, center and bottom.
            CreateAndInitRefPos(YRefPosition.Top, YRefPosition.Center, YRefPosition.Bottom);
        }
        public override void BindPanel(CommonSoftPanel sp, int page)
        {
            INumericParameter refValue;
            IEnumParameter refPosition;
            INumericParameter scalePerDiv;
            IBooleanParameter autoScaling;
            int autoScalingHelpContext = 0;
            int refPosHelpContext = 0;
            int refValueHelpContext = 0;
            int scalePerDivHelpContext = 0;

            // The view container fills in the parameters for its current view; a null out value
            // causes the matching key to be hidden below.
            _parentView.GetAmplitudeParameters(out refValue, out scalePerDiv, out refPosition, out autoScaling);
            _parentView.GetHelpContext(out refValueHelpContext, out autoScalingHelpContext,
                out refPosHelpContext, out scalePerDivHelpContext);
            _refValue.SelectedDataParameter = refValue;
            _scalePerDiv.SelectedDataParameter = scalePerDiv;
            _refPosition.SelectedEnumParameter = refPosition;
            _autoScaling.SelectedBooleanParameter = autoScaling;
			
            // Each key is enabled exactly when it is visible, so a key without a parameter is
            // neither shown nor editable.
            _refValue.Visible = (refValue != null);
            _refValue.Enabled = _refValue.Visible;
            _scalePerDiv.Visible = (scalePerDiv != null);
            _scalePerDiv.Enabled = _scalePerDiv.Visible;
            _refPosition.Visible = (refPosition != null);
            _refPosition.Enabled = _refPosition.Visible;
            _autoScaling.Visible = (autoScaling != null);
            _autoScaling.Enabled = _autoScaling.Visible;

            //PreselAdjust
            Keysight.SA.Data.IFrequencyParameter PreselAdjustTemp = _dataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Preselector Adjust");
            // The platform database must hold a PreselHwExists entry of type bool, or the unboxing
            // cast throws.
            Hashtable platformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            bool PreselHwExists = (bool)platformDatabase["PreselHwExists"];
            if (PreselHwExists == true)
            {
                this.PreselAdjust.SelectedDataParameter = PreselAdjustTemp;
            }
            else
            {
                this.PreselAdjust.SelectedDataParameter = null;
                this.PreselAdjust.Visible = false;
                this.PreselAdjust.Visible = false;
            }
            // A zero help identifier from the view means no override, so the value set in
            // Initialize is kept.
            if (scalePerDivHelpContext != 0) _scalePerDiv.HelpContext = scalePerDivHelpContext;
            if (refPosHelpContext != 0) _refPosition.HelpContext = refPosHelpContext;
            if (refValueHelpContext != 0) _refValue.HelpContext = refValueHelpContext;
            if (autoScalingHelpContext != 0) _autoScaling.HelpContext = autoScalingHelpContext;

            // Base binding runs last so it sees the parameters, visibility and help identifiers
            // chosen above.
            base.BindPanel(sp, page);
        }

        protected override void OnAttenOrRangePanelActivated(object sender, System.EventArgs ea)
        {
            // Base handling runs first; the max mixer level key is then hidden only when the
            // sender is an AttenuationPanelInfo.
            base.OnAttenOrRangePanelActivated(sender, ea);
            AttenuationPanelInfo panelInfo = sender as AttenuationPanelInfo;
            if (panelInfo != null)
            {
                ((ISoftKeyInfo)panelInfo.MaxMixerLvlBtn).Visible = false;
            }
        }
    }
}
