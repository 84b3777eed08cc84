/*
 * Builds and binds the Amplitude / Y Scale softkey panel for two kinds of parent view container.
 * The constructor takes the parent view from its first argument and picks help IDs by the
 * container's type. CreateYScaleSoftkeyInfo creates the reference value, scale per division,
 * reference position and auto scaling softkeys. BindPanel then asks the parent container for the
 * parameters and help IDs to attach to them, and shows and enables each softkey only when it has a
 * parameter. It shows the preselector adjust softkey only when the platform database reports
 * preselector hardware, and calls the base BindPanel last.
 */
using System.Collections;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.Controls;
using Agilent.SA.PlatformDatabase;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    public class Cdp1xEvdoAmplitudeYScalePanelInfo : AmplitudeYScalePanelInfo
    {
        /// <summary>
        /// Parent view container taken from the constructor's first argument. It stays null when
        /// args is null or empty, when its first item is null, or when that item is not a
        /// MeasurementViewContainer. BindPanel relies on it being one of the two container types it
        /// handles.
        /// </summary>
        private MeasurementViewContainer m_ParentView;

        #region CONSTRUCTORS

        /// <summary>
        /// CONSTRUCTOR <c>Cdp1xEvdoAmplitudeYScalePanelInfo</c>
        /// Initializes a new instance of <c>Cdp1xEvdoAmplitudeYScalePanelInfo</c> class.
        /// </summary>
        public Cdp1xEvdoAmplitudeYScalePanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // The nested checks leave m_ParentView unset for a missing, empty or null first
            // argument instead of throwing.
            if (args != null)
            {
                if (args.Length > 0)
                {
                    if (args[0] != null)
                    {
                        // The as cast yields null for any other type rather than throwing.
                        m_ParentView = args[0] as MeasurementViewContainer;
                    }
                }
            }

            // Must run after m_ParentView is set, because the help IDs chosen depend on the
            // container's type.
            InitializeHelpID();
        }

        #endregion

        #region INITIALIZATION


        /// <summary>
        /// Initializes members to indicate they contain no data.
        /// </summary>
        protected override void Initialize()
        {
            m_ParentView = null;
        }

        /// <summary>
        /// Sets the panel's and the internal preamp softkey's help contexts by container type. A
        /// null container, or one of neither type, keeps whatever help contexts were set before.
        /// </summary>
        private void InitializeHelpID()
        {

            if (m_ParentView is Cdp1xEvdoViewContainer)
            {
                HelpContext = (int)HelpIdEnums.AmplitudeYScales;
                InternalPreamp.HelpContext = (int)HelpIdEnums.YScale_InternalPreamp;
            }
            else if (m_ParentView is CdpRL1xEvdoViewContainer)
            {
                HelpContext = (int)HelpIdEnums.AmplitudeYScaleRL; 
                InternalPreamp.HelpContext = (int)HelpIdEnums.YScaleRL_InternalPreamp;
            }
        }

        #endregion

        #region YSCALE SOFTKEY SUBPANEL
        /// ***********************************************************************
        /// YSCALE SOFTKEY SUBPANEL
        /// Final panel building 
       
        /// <summary>
        /// Create softkeys, subpanels, and anything else needed specifically for
        /// the Amplitude / YScale group. Some subclasses will override to provide 
        /// more specialized softkeys.
        /// </summary>
        protected override void CreateYScaleSoftkeyInfo()
        {
            // Creates the four softkeys that BindPanel later fills through _refValue,
            // _scalePerDiv, _refPosition and _autoScaling.
            CreateAndInitRefValue();
            CreateAndInitDivValue();
            CreateAndInitRefPos();
            CreateAndInitAutoScaling();

        }

        /// <summary>
        /// Create a soft key with the reference position enumeration
        /// </summary>
        protected override void CreateAndInitRefPos()
        {
            // Offers only Bottom, Middle and Top as reference positions.
            CreateAndInitRefPos(
                YRefPosition.Bottom,
                YRefPosition.Middle,
                YRefPosition.Top);
        }

        #region SOFTKEY BIND (panel config)

        /// <summary>
        /// BindPanel Override
        /// </summary>
        /// <param name="sp"></param>
        /// <param name="page"></param>
        public override void BindPanel(AppCommon.CommonSoftPanel sp, int page)
        {
            IDoubleParameter reflevelparam = null;
            IDoubleParameter scaleparam = null;
            IEnumParameter positionparam = null;
            IBooleanParameter scalingparam = null;

            // Enable or disable keykeys unique to each container

            int amplRefHelpID = 0;
            // Each help ID starts at 0, which the checks further down treat as keeping the
            // softkey's current help context.
            int aInputHelpID = 0;
            int refPttnHelpID = 0;
            int aScalingHelpID = 0;

            // Any container that is not a Cdp1xEvdoViewContainer is cast to
            // CdpRL1xEvdoViewContainer in the else branch, so only these two types are expected
            // here.
            if (m_ParentView is Cdp1xEvdoViewContainer)
            {
                Cdp1xEvdoViewContainer container = (Cdp1xEvdoViewContainer)m_ParentView;
                container.GetAmplitudeParameters(out reflevelparam, out scaleparam, out positionparam, out scalingparam);
                container.GetAmplitudeYScalePanelHelpID(out aInputHelpID, out refPttnHelpID,
                    out amplRefHelpID, out aScalingHelpID);

            }
            else
            {
                CdpRL1xEvdoViewContainer container = (CdpRL1xEvdoViewContainer)m_ParentView;
                container.GetAmplitudeParameters(out reflevelparam, out scaleparam, out positionparam, out scalingparam);
                container.GetAmplitudeYScalePanelHelpID(out aInputHelpID, out refPttnHelpID,
                    out amplRefHelpID, out aScalingHelpID);
            }

            // A null parameter from the container is passed through and is handled by the
            // visibility checks below.
            _refValue.SelectedDataParameter = reflevelparam;
            _scalePerDiv.SelectedDataParameter = scaleparam;
            _refPosition.SelectedEnumParameter = positionparam;
            _autoScaling.SelectedBooleanParameter = scalingparam;



            // sometimes we don't want parameter selection to change the enabled-ness of a softkey. so separate libs are produced and use that
            _refValue.Visible = (reflevelparam != null);
            // Enabled follows Visible, so a softkey without a parameter is both hidden and
            // disabled.
            _refValue.Enabled = _refValue.Visible;

            _scalePerDiv.Visible = (scaleparam != null);
            _scalePerDiv.Enabled = _scalePerDiv.Visible;

            _refPosition.Visible = (positionparam != null);
            _refPosition.Enabled = _refPosition.Visible;

            _autoScaling.Visible = (scalingparam != null);
            _autoScaling.Enabled = _autoScaling.Visible;


            IFrequencyParameter preselParam = _dataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");
            Hashtable PDBContent = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // The platform database table must hold a boolean under this key, since unboxing a
            // missing entry or another type throws.
            bool preselHwExists = (bool)PDBContent["PreselHwExists"];
            if (preselHwExists == true)
            {
                PreselAdjust.SelectedDataParameter = preselParam as IParameter;
            }
            else
            {
                PreselAdjust.SelectedDataParameter = null; // Causes the softkey to be disabled too
                PreselAdjust.Visible = false;
                PreselAdjust.Visible = false;
            }


            // The container's help IDs are applied in its out-parameter order: aInputHelpID to the
            // reference value, amplRefHelpID to the reference position, aScalingHelpID to scale
            // per division and refPttnHelpID to auto scaling.
            if (0 != aScalingHelpID)
            {
                _scalePerDiv.HelpContext = aScalingHelpID;
            }

            if (0 != amplRefHelpID)
            {
                _refPosition.HelpContext = amplRefHelpID;
            }


            if (0 != aInputHelpID)
            {
                _refValue.HelpContext = aInputHelpID;
            }

            if (0 != refPttnHelpID)
            {
                _autoScaling.HelpContext = refPttnHelpID;
            }

            // The base binding runs only after the parameters, visibility and help contexts above
            // are set.
            base.BindPanel(sp, page);
        }
        #endregion
    }
    #endregion


}
