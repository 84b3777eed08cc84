/*
 * Supplies the Amplitude Y Scale panel for spectral flatness by reusing the
 * AmplitudeYScalePanelInfo key builders with the RfEnv Y-scale parameters. The base Initialize is
 * replaced by an empty override. Key creation goes through CreateYScaleSoftkeyInfo, which creates
 * the reference value, scale per division, reference position and auto-scaling keys. It then binds
 * each key to its parameter and assigns help IDs.
 */
using Agilent.SA.Measurements;
using Agilent.SA.MeasurementsCommon;
using System.Windows;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.GpsaTypes;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using System.Resources;
using Agilent.SA.Utils;
using System.Windows.Forms;
using Agilent.SA.Dsp;

namespace Agilent.SA.Measurements.SpectralFlatness
{
    /// <summary> SpectralFlatnessAmpYScalePanelInfo class is provided for displaying the Amplitude Y Scale Softkey.
    /// It is inherited from AmplitudeYScalePanelInfo class. You can override the
    /// methods which provides the basic implementation
    /// </summary>
    internal class SpectralFlatnessAmpYScalePanelInfo : AmplitudeYScalePanelInfo
    {
        #region Constructors

        /// <summary> SpectralFlatnessAmpYScalePanelInfo.
        /// SpectralFlatnessAmpYScalePanelInfo.
        /// 
        /// </summary>
        /// <param name="data"> Idata.
        /// 
        /// </param>
        public SpectralFlatnessAmpYScalePanelInfo(IDataDictionary data)
            : this(data, new object[] { })
        {
        }

        /// <summary>
        /// The one-argument constructor forwards here with an empty argument array.
        /// </summary>
        public SpectralFlatnessAmpYScalePanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
        }
        #endregion

        #region Public Methods

        #endregion

        #region Protected Methods

        /// <summary>
        /// Left empty so the base class's Initialize body does not run for this panel. The keys
        /// come from CreateYScaleSoftkeyInfo instead.
        /// </summary>
        protected override void Initialize()
        {

        }

        protected override void CreateYScaleSoftkeyInfo()
        {
            CreateSpectralFlatnessSoftkeyInfo();
        }

        protected void CreateSpectralFlatnessSoftkeyInfo()
        {
            // Order matters: CommonInit creates the four keys that BindView and SetHelpID then
            // dereference.
            CommonInit();
            BindView();
            SetHelpID();
        }

        #endregion

        #region Private Methods

        private void CommonInit()
        {
            CreateAndInitRefValue();
            CreateAndInitDivValue();
            // The reference position offers three choices: top, center and bottom.
            CreateAndInitRefPos(YRefPosition.ReferenceAtTop, YRefPosition.ReferenceAtCenter, YRefPosition.ReferenceAtBottom);
            CreateAndInitAutoScaling();
        }

        private void BindView()
        {
            // Each key edits its RfEnv parameter. Reference level and scale per division are
            // relative amplitudes, position is an enum, and auto-scaling is a boolean.
            _refValue.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.YRefLevel_RfEnv);
            _scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.YScalePerDiv_RfEnv);
            _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.YRefPosition_RfEnv);
            _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.YAutoScale_RfEnv);
        }

        private void SetHelpID()
        {
            // The panel takes offset +1, and its keys take +2 to +5 in creation order.
            HelpContext = _helpIdAmplitudeScaleOffset + 1;
            _refValue.HelpContext = _helpIdAmplitudeScaleOffset + 2;
            _scalePerDiv.HelpContext = _helpIdAmplitudeScaleOffset + 3;
            _refPosition.HelpContext = _helpIdAmplitudeScaleOffset + 4;
            _autoScaling.HelpContext = _helpIdAmplitudeScaleOffset + 5;
        }

        #endregion
    }
}
