/*
 * Adapts the amplitude Y-scale panel so that its bindings come from a RhoCdma2kViewContainer
 * passed as the first constructor argument, not from fixed names. BindPanel asks that container
 * for the four amplitude parameters and their help contexts, binds the keys, and hides and
 * disables any key whose parameter is null. It replaces help contexts only with nonzero values,
 * sets up the preselector adjust key from the platform database, and only then calls
 * base.BindPanel. The panel also limits reference positions to Bottom, Center and Top and hides
 * the max mixer level key on attenuation panels.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Cdma2kRho;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using System;
using System.Collections;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Y Scale Panel Info
    /// </summary>
    public class RhoAmplitudeYScalePanelInfo : AmplitudeYScalePanelInfo
    {
        /// <summary>
        /// Null when args is null or empty, when its first element is null, or when that element is
        /// not a RhoCdma2kViewContainer. BindPanel dereferences this field without a check, so a
        /// container must be supplied before binding.
        /// </summary>
        private RhoCdma2kViewContainer _parentView;

        /// <summary>
        /// Passes null args, which leaves _parentView null.
        /// </summary>
        private RhoAmplitudeYScalePanelInfo(IDataDictionary dic)
            : this(dic, null)
        {
        }

        public RhoAmplitudeYScalePanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            if (args != null && args.Length > 0 && args[0] != null)
            {
                // The `as` cast yields null for any other type instead of throwing.
                _parentView = args[0] as RhoCdma2kViewContainer;
            }
        }

        /// <summary>
        /// These are the default help contexts. BindPanel replaces each one when the container
        /// reports a nonzero value.
        /// </summary>
        protected override void Initialize()
        {
            this.HelpContext = 26328;
            this.RefValue.HelpContext = 26329;
            this.ScalePerDiv.HelpContext = 26334;
            this.RefPosition.HelpContext = 26339;
            this.AutoScaling.HelpContext = 26343;
        }

        /// <summary>
        /// Create Y-Scale Soft Key Info
        /// </summary>
        protected override void CreateYScaleSoftkeyInfo()
        {
            //RefValue
            CreateAndInitRefValue();

            //Scale/Div
            CreateAndInitDivValue();

            //ReferencePositiion
            CreateAndInitRefPos();

            //Auto Scaling
            CreateAndInitAutoScaling();

        }

        protected override void CreateAndInitRefPos()
        {
            // Only these three positions are offered, in the order bottom, center, top.
            base.CreateAndInitRefPos(YRefPosition.Bottom, YRefPosition.Center, YRefPosition.Top);
        }

        /// <summary>
        /// Bind panel
        /// </summary>
        /// <param name="sp">commonsoft panel</param>
        /// <param name="page">current page</param>
        public override void BindPanel(CommonSoftPanel sp, int page)
        {
            //Fetch from viewcontainer
            INumericParameter rv, di;
            IEnumParameter rp;
            IBooleanParameter asl;
            int helpContextRefVal = 0;
            int helpContextScaleDiv = 0;
            int helpContextRefPos = 0;
            int helpContextAutoScaling = 0;

            // Any of the four parameters may come back null, and the visibility logic below
            // handles each case.
            _parentView.GetAmplitudeParameters(out rv, out di, out rp, out asl);

            // The outputs arrive in the order reference value, auto scaling, reference position,
            // scale/div, which differs from the order the locals were declared.
            _parentView.GetHelpContext(out helpContextRefVal, out helpContextAutoScaling, out helpContextRefPos, out helpContextScaleDiv);

            _refValue.SelectedDataParameter = rv;
            _scalePerDiv.SelectedDataParameter = di;
            _refPosition.SelectedEnumParameter = rp;
            _autoScaling.SelectedBooleanParameter = asl;

            // Visible and Enabled both follow whether the parameter exists. For example, a null rp
            // hides and disables the reference position key.
            _refValue.Visible = rv != null;
            _refValue.Enabled = _refValue.Visible;

            _scalePerDiv.Visible = di != null;
            _scalePerDiv.Enabled = _scalePerDiv.Visible;

            _refPosition.Visible = rp != null;
            _refPosition.Enabled = _refPosition.Visible;

            _autoScaling.Visible = asl != null;
            _autoScaling.Enabled = _autoScaling.Visible;
            //End: Fetch from viewcontainer

            //----Preselector Section------------//
            IFrequencyParameter preselAdjust = _dataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");
            Hashtable platformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");

            // The platform database and its PreselHwExists entry must be present, because the
            // unboxing cast to bool throws on a missing entry.
            bool preselHwExists = (bool)platformDatabase[IDataDictionaryStrings.PreselHwExists];
            if (preselHwExists)
            {
                this.PreselAdjust.SelectedDataParameter = preselAdjust;
            }
            else
            {
                // Without preselector hardware the key is unbound and hidden.
                this.PreselAdjust.SelectedDataParameter = null;
                this.PreselAdjust.Visible = false;
                this.PreselAdjust.Visible = false;
            }
            //----Preselector Section------------//

            if (helpContextScaleDiv != 0)
            {
                // A zero from the container means no override, so the value set in Initialize
                // stays.
                _scalePerDiv.HelpContext = helpContextScaleDiv;
            }

            if (helpContextRefPos != 0)
            {
                _refPosition.HelpContext = helpContextRefPos;
            }

            if (helpContextRefVal != 0)
            {
                _refValue.HelpContext = helpContextRefVal;
            }

            if (helpContextAutoScaling != 0)
            {
                _autoScaling.HelpContext = helpContextAutoScaling;
            }

            // The base binding runs last, after every binding, visibility and help context above
            // has been set.
            base.BindPanel(sp, page);

        }


        /// <summary>
        /// Sender OnAttenPanelActivated for patch
        /// </summary>
        /// <param name="sender"> sender </param>
        /// <param name="ea">EventArgs</param>
        protected override void OnAttenOrRangePanelActivated(object sender, EventArgs ea)
        {
            // The base handling runs first. The max mixer level key is hidden only when the
            // activated panel is an AttenuationPanelInfo, and other senders are left unchanged.
            base.OnAttenOrRangePanelActivated(sender, ea);

            AttenuationPanelInfo rs = sender as AttenuationPanelInfo;
            if (rs != null)
            {
                //hide maximum mixer level key
                rs.MaxMixerLvlBtn.Visible = false;
            }
        }

    }
}
