/*
 * Supplies X-scale settings for five traces: SymbolPower1, SymbolPower2, MagErrorInSymbol,
 * PhaseErrorInSymbol and EvmInSymbol. For each trace the constructor fetches four parameters from
 * the data dictionary: scale per division, reference value, reference position and auto scaling.
 * Each parameter name is a prefix from RLNameStringDisplay joined to the trace name. The lookups
 * are stored in protected fields, and nothing here binds them to the inherited keys. The
 * CreateAndInitRefPos override builds the reference-position key with Left, Center and Right
 * choices.
 */
namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    using System.Resources;

    using Keysight.SA.Data;
    using Agilent.SA.Application;
    using Agilent.SA.Measurements;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.AppCommon;
    #region RLCdp1xevXScalePanelInfo
    internal class RLCdp1xevXScalePanelInfo : XScalePanelInfo
    {


        /// <summary>
        /// Scale-per-division value for each trace, named XScaleDiv plus the trace name.
        /// </summary>
        protected IDoubleParameter m_xScaleDivSymbolPower1;
        protected IDoubleParameter m_xScaleDivSymbolPower2;

        protected IDoubleParameter m_xScaleDivMagError;
        protected IDoubleParameter m_xScaleDivPhaseError;
        protected IDoubleParameter m_xScaleDivSymbolEvm;

        /// <summary>
        /// Reference value for the two symbol-power traces; the reference values for the other
        /// three traces are declared further down and use the same XScaleRef prefix.
        /// </summary>
        protected IDoubleParameter m_xScaleRefSymbolPower1;
        protected IDoubleParameter m_xScaleRefSymbolPower2;

        /// <summary>
        /// Reference position for each trace, as an enum parameter whose values correspond to the
        /// Left, Center and Right choices of the reference-position key.
        /// </summary>
        protected IEnumParameter m_xScaleRefPosSymbolPower1;
        protected IEnumParameter m_xScaleRefPosSymbolPower2;
        protected IEnumParameter m_xScaleRefPosMagError;
        protected IEnumParameter m_xScaleRefPosPhaseError;
        protected IEnumParameter m_xScaleRefPosSymbolEvm;

        /// <summary>
        /// Auto-scaling flag for each trace, named XScaleAuto plus the trace name.
        /// </summary>
        protected IBooleanParameter m_xScaleAutoSymbolPower1;
        protected IBooleanParameter m_xScaleAutoSymbolPower2;
        protected IBooleanParameter m_xScaleAutoMagError;
        protected IBooleanParameter m_xScaleAutoPhaseError;
        protected IBooleanParameter m_xScaleAutoSymbolEvm;

        /// <summary>
        /// Reference values for the magnitude-error, phase-error and EVM traces. With these, each
        /// of the five traces has all four scale parameters.
        /// </summary>
        protected IDoubleParameter m_xScaleRefMagError;
        protected IDoubleParameter m_xScaleRefPhaseError;
        protected IDoubleParameter m_xScaleRefSymbolEvm;


        #region constructor

        /// <summary>
        /// Fills the twenty parameter fields after the base constructor has run. Binding them to
        /// RefValue, ScalePerDiv, RefPosition or AutoScaling is left to derived classes, as
        /// XScaleSlotPower1PanelInfo does for the related Cdp1xevXScalePanelInfo.
        /// </summary>
        public RLCdp1xevXScalePanelInfo(IDataDictionary data)
            : base(data)
        {
            // Help context for the whole panel; derived panels can set their own per key.
            base.HelpContext = 28522;

            // Each name is built by string concatenation. For example, XScaleDiv joined to
            // SymbolPower1 gives the name of the first symbol-power trace's scale-per-division
            // parameter. Changing either constant changes which parameter is found.
            m_xScaleDivSymbolPower1 = data.SafeGet<IDoubleParameter>(RLNameStringDisplay.XScaleDiv + RLNameStringDisplay.SymbolPower1);
            m_xScaleDivSymbolPower2 = data.SafeGet<IDoubleParameter>(RLNameStringDisplay.XScaleDiv + RLNameStringDisplay.SymbolPower2);
            m_xScaleDivMagError = data.SafeGet<IDoubleParameter>(RLNameStringDisplay.XScaleDiv + RLNameStringDisplay.MagErrorInSymbol);
            m_xScaleDivPhaseError = data.SafeGet<IDoubleParameter>(RLNameStringDisplay.XScaleDiv + RLNameStringDisplay.PhaseErrorInSymbol);
            m_xScaleDivSymbolEvm = data.SafeGet<IDoubleParameter>(RLNameStringDisplay.XScaleDiv + RLNameStringDisplay.EvmInSymbol);

            // Same pattern with the XScaleRef prefix, for the two symbol-power traces.
            m_xScaleRefSymbolPower1 = data.SafeGet<IDoubleParameter>(RLNameStringDisplay.XScaleRef + RLNameStringDisplay.SymbolPower1);
            m_xScaleRefSymbolPower2 = data.SafeGet<IDoubleParameter>(RLNameStringDisplay.XScaleRef + RLNameStringDisplay.SymbolPower2);

            // Reference-position parameters use the XScaleRefPos prefix and are fetched as enum
            // parameters.
            m_xScaleRefPosSymbolPower1 = data.SafeGet<IEnumParameter>(RLNameStringDisplay.XScaleRefPos + RLNameStringDisplay.SymbolPower1);
            m_xScaleRefPosSymbolPower2 = data.SafeGet<IEnumParameter>(RLNameStringDisplay.XScaleRefPos + RLNameStringDisplay.SymbolPower2);
            m_xScaleRefPosMagError = data.SafeGet<IEnumParameter>(RLNameStringDisplay.XScaleRefPos + RLNameStringDisplay.MagErrorInSymbol);
            m_xScaleRefPosPhaseError = data.SafeGet<IEnumParameter>(RLNameStringDisplay.XScaleRefPos + RLNameStringDisplay.PhaseErrorInSymbol);
            m_xScaleRefPosSymbolEvm = data.SafeGet<IEnumParameter>(RLNameStringDisplay.XScaleRefPos + RLNameStringDisplay.EvmInSymbol);

            m_xScaleRefMagError = data.SafeGet<IDoubleParameter>(RLNameStringDisplay.XScaleRef + RLNameStringDisplay.MagErrorInSymbol);
            m_xScaleRefPhaseError = data.SafeGet<IDoubleParameter>(RLNameStringDisplay.XScaleRef + RLNameStringDisplay.PhaseErrorInSymbol);
            m_xScaleRefSymbolEvm = data.SafeGet<IDoubleParameter>(RLNameStringDisplay.XScaleRef + RLNameStringDisplay.EvmInSymbol);

            // Auto-scaling parameters use the XScaleAuto prefix and are fetched as booleans.
            m_xScaleAutoSymbolPower1 = data.SafeGet<IBooleanParameter>(RLNameStringDisplay.XScaleAuto + RLNameStringDisplay.SymbolPower1);
            m_xScaleAutoSymbolPower2 = data.SafeGet<IBooleanParameter>(RLNameStringDisplay.XScaleAuto + RLNameStringDisplay.SymbolPower2);
            m_xScaleAutoMagError = data.SafeGet<IBooleanParameter>(RLNameStringDisplay.XScaleAuto + RLNameStringDisplay.MagErrorInSymbol);
            m_xScaleAutoPhaseError = data.SafeGet<IBooleanParameter>(RLNameStringDisplay.XScaleAuto + RLNameStringDisplay.PhaseErrorInSymbol);
            m_xScaleAutoSymbolEvm = data.SafeGet<IBooleanParameter>(RLNameStringDisplay.XScaleAuto + RLNameStringDisplay.EvmInSymbol);
        }

        #endregion

        #region private methods

        /// <summary>
        /// Replaces the base reference-position key with a factory-made key that offers three
        /// choices in the order Left, Center, Right, each mapped to its XRefPosition value. No
        /// parameter is bound here; derived panels set RefPosition.SelectedEnumParameter.
        /// </summary>
        protected override void CreateAndInitRefPos()
        {
            _refPosition = SoftKeyInfoFactory.CreateInstance(_refPosition);
            _refPosition.SetMultilineLabels(ResourceCatalog.SoftpanelResources.ReferencePosition);
            _refPosition.Enabled = true;
            // The key starts enabled, visible and in the normal state, with UserEnabled set to
            // false.
            _refPosition.KeyState = SoftKeyStates.Normal;
            _refPosition.Name = ResourceCatalog.SoftpanelResources.ReferencePosition;
            _refPosition.UserEnabled = false;
            _refPosition.Visible = true;
            _refPosition.AddElement(ResourceCatalog.SoftpanelResources.Left, XRefPosition.Left);
            _refPosition.AddElement(ResourceCatalog.SoftpanelResources.Center, XRefPosition.Center);
            _refPosition.AddElement(ResourceCatalog.SoftpanelResources.Right, XRefPosition.Right);
        }

        #endregion
    }
    #endregion // RLCdp1xevXScalePanelInfo
}
