/*
 * Provides a Y-axis amplitude scale panel whose four scale keys are rebound on every BindPanel
 * call. The parameters and help IDs come from the parent view container passed as the first
 * constructor argument. A key with no parameter is hidden and disabled. A help ID from the view
 * replaces the default only when it is nonzero. The preselector adjust key is bound only when the
 * platform database reports preselector hardware.
 */
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using System.Collections;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
    public class RhoAmplitudeYScalePanelInfo : AmplitudeYScalePanelInfo
    {
        /// <summary>
        /// Supplies the scale parameters and help IDs. It is null when args is empty, when the
        /// first argument is null, or when that argument is not a RhoCdma1xevViewContainer.
        /// </summary>
        private RhoCdma1xevViewContainer m_ParentView;

        public RhoAmplitudeYScalePanelInfo(IDataDictionary dic,
            object[] args)
            : base(dic, args)
        {
            if (args != null && args.Length > 0 && args[0] != null)
            {
                m_ParentView = args[0] as RhoCdma1xevViewContainer;
            }
            InitializeHelpID();
        }

        /// <summary>
        /// Sets fixed help IDs for the panel and for the preamp and preselector keys.
        /// </summary>
        void InitializeHelpID()
        {
            // Y-Scale common properties
            HelpContext = 28348;
            InternalPreamp.HelpContext = 28365;
            PreselAdjust.HelpContext = 28364;
            PreselCenter.HelpContext = 28363;
        }

        /// <summary>
        /// Drops the parent view. After this runs, BindPanel gets no parameters, so all four scale
        /// keys end up hidden.
        /// </summary>
        protected override void Initialize()
        {
            if (m_ParentView != null)
            {
                m_ParentView = null;
            }
        }

        /// <summary>
        /// Creates the four scale keys in this order: reference value, scale/div, reference
        /// position, auto scale.
        /// </summary>
        protected override void CreateYScaleSoftkeyInfo()
        {
            // Reference value
            CreateAndInitRefValue();
            // Scale/div
            CreateAndInitDivValue();
            // Reference position
            CreateAndInitRefPos();
            // Auto Scale
            CreateAndInitAutoScaling();
        }

        protected override void CreateAndInitRefPos()
        {
            // The vertical reference position offers Top, Middle and Bottom.
            CreateAndInitRefPos(YRefPosition.Top,
                YRefPosition.Middle,
                YRefPosition.Bottom);
        }

        public override void BindPanel(CommonSoftPanel sp, int page)
        {
            IDoubleParameter refValue = null;
            IDoubleParameter scalePerDiv = null;
            IEnumParameter refPos = null;
            IBooleanParameter isAutoScale = null;

            // A value of 0 means the view gave no help ID, and the key keeps its existing help.
            int refValueHelpID = 0;
            int scalePerDivHelpID = 0;
            int refPosHelpID = 0;
            int autoScaleHelpID = 0;


            if (m_ParentView != null)
            {
                m_ParentView.GetAmplitudeParameters(out refValue,
                    out scalePerDiv, out refPos, out isAutoScale);

                // This call's out order differs from GetAmplitudeParameters: reference value, auto
                // scale, reference position, then scale/div.
                m_ParentView.GetAmplitudeYScalePanelHelpID(out refValueHelpID,
                    out autoScaleHelpID, out refPosHelpID,
                    out scalePerDivHelpID);
            }

            _refValue.SelectedDataParameter = refValue;
            _scalePerDiv.SelectedDataParameter = scalePerDiv;
            _refPosition.SelectedEnumParameter = refPos;
            _autoScaling.SelectedBooleanParameter = isAutoScale;

            // Each key is shown and enabled only when the view supplied its parameter.
            _refValue.Visible = refValue != null;
            _refValue.Enabled = _refValue.Visible;
            _scalePerDiv.Visible = scalePerDiv != null;
            _scalePerDiv.Enabled = _scalePerDiv.Visible;
            _refPosition.Visible = refPos != null;
            _refPosition.Enabled = _refPosition.Visible;
            _autoScaling.Visible = isAutoScale != null;
            _autoScaling.Enabled = _autoScaling.Visible;

            // Preselector adjust
            IFrequencyParameter preselAdjust = _dataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");

            // Check to see if we have internal presel
            Hashtable plDb = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // The unboxing cast needs the platform database to contain a bool PreselHwExists
            // entry; a missing entry would make the cast throw.
            bool preselHwExists = (bool)plDb["PreselHwExists"];

            if (preselHwExists)
            {
                PreselAdjust.SelectedDataParameter = preselAdjust;
            }
            else
            {
                // Without preselector hardware, the adjust key is unbound and hidden.
                PreselAdjust.SelectedDataParameter = null;
                PreselAdjust.Visible = false;
                PreselAdjust.Visible = false;
            }

            // Assign back the help id that for Modulation Meas's. 
            if (scalePerDivHelpID != 0)
            {
                _scalePerDiv.HelpContext = scalePerDivHelpID;
            }

            if (refPosHelpID != 0)
            {
                _refPosition.HelpContext = refPosHelpID;
            }

            if (refValueHelpID != 0)
            {
                _refValue.HelpContext = refValueHelpID;
            }

            if (autoScaleHelpID != 0)
            {
                _autoScaling.HelpContext = autoScaleHelpID;
            }

            // Base binding runs last, after every key's parameter, visibility and help have been
            // set.
            base.BindPanel(sp, page);
        }
    }
}
