/*
 * Adapts the shared X-scale panel to the spectral flatness span settings by binding its inherited
 * reference value, scale per division, auto-scaling and reference position keys to the _RfEnv
 * entries of the data dictionary. Initialize is overridden to run only InitializeView.
 * CreateAndInitRefPos is overridden to build the reference position key with Left, Center and
 * Right choices bound to the reference position parameter.
 */
#region Using directives
using System;
using System.Diagnostics.CodeAnalysis;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using System.Linq;

#endregion

namespace Agilent.SA.Measurements.SpectralFlatness
{
    /// <summary>
    /// XSpanPanel 
    /// </summary>
    internal class SpectralFlatnessXSpanPanelInfo : XScalePanelInfo
    {
        #region Additional Constructors
        /// <summary>
        /// Summary description for XSpanPanelInfo.
        /// </summary>
        public SpectralFlatnessXSpanPanelInfo(IDataDictionary data)
            : this(data, new object[0])
        {
        }

        public SpectralFlatnessXSpanPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // Name and Title are set after the base constructor has finished, so they replace any
            // values it assigned.
            Name = "XScale";
            Title = SoftpanelResources.Span;
        }
        #endregion
        protected override void Initialize()
        {
            // base.Initialize is not called, so only the bindings and help topics below are
            // applied; the inherited key fields must already exist when this runs.
            InitializeView();
        }

        private void InitializeView()
        {
            //Wire up the XScale Parameters to the XScale Panel
            _refValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XRefLevel_RfEnv);

            _scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XScalePerDiv_RfEnv);

            _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.XAutoScale_RfEnv);

            ActiveFunction = _refValue;

            HelpContext = (int)HelpCatalog.FrequencyScans;

            _refValue.HelpContext = (int)HelpCatalog.XRefLevel;
            _scalePerDiv.HelpContext = (int)HelpCatalog.XScalePerDiv;
            _refPosition.HelpContext = (int)HelpCatalog.XRefPositionIQ;
            _autoScaling.HelpContext = (int)HelpCatalog.XAutoScale;
        }

        //Override this function here so that we can use it for different menus
        protected override void CreateAndInitRefPos()
        {
            // Ref Position
            _refPosition = SoftKeyInfoFactory.CreateInstance(_refPosition);
            _refPosition.ButtonStyle = RotaryStyle.ValueAction;
            _refPosition.Enabled = true;
            _refPosition.KeyState = SoftKeyStates.Key_Normal;
            _refPosition.Name = "_refPosition";
            _refPosition.SetMultilineLabels(SoftpanelResources.ReferencePosition);
            _refPosition.UserEnabled = false;
            ((ISoftKeyInfo) _refPosition).Visible = true;

            // Get the reference position parameter from the dictionary.
            IEnumParameter autoScalingParameter =
                _dataDictionary.SafeGet<IEnumParameter>(NameStrings.XRefPosition_RfEnv);
            // With no parameter under XRefPosition_RfEnv, the key gets no elements and no bound
            // parameter, and it stays enabled from the setting above.
            if (autoScalingParameter != null)
            {
                _refPosition.AddElement(SoftpanelResources.Left, XRefPositionIQ.Left);
                _refPosition.AddElement(SoftpanelResources.Center, XRefPositionIQ.Center);
                _refPosition.AddElement(SoftpanelResources.Right, XRefPositionIQ.Right);
                _refPosition.SelectedEnumParameter = autoScalingParameter;
                // Enabled copies the parameter's state once, at creation; later changes to the
                // parameter's Enabled are not followed in this class.
                _refPosition.Enabled = autoScalingParameter.Enabled;
            }
        }

    }
}
