/*
 * Supplies X-scale settings for three traces: ChipPower, SlotPower1 and SlotPower2. For each
 * trace, Cdp1xevXScalePanelInfo fetches the scale-per-division, reference value, reference
 * position and auto-scaling parameters by joining a NameStringDisplay prefix to the trace name. It
 * also builds the reference-position key with Left, Center and Right choices.
 * XScaleSlotPower1PanelInfo derives from it and binds the inherited RefValue, ScalePerDiv,
 * RefPosition and AutoScaling keys to the SlotPower1 set. C# runs the base constructor first, so
 * those fields are already filled when the derived constructor binds them.
 */
namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    using System.Resources;

    using Keysight.SA.Data;
    using Agilent.SA.Application;
    using Agilent.SA.Measurements;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.AppCommon;

    #region Cdp1xevXScalePanelInfo
    internal class Cdp1xevXScalePanelInfo : XScalePanelInfo
    {
        #region private fields

        /// <summary>
        /// Scale per division for each trace; the reference-value, reference-position and
        /// auto-scaling groups below follow the same three traces.
        /// </summary>
        protected IDoubleParameter m_xScaleDivChipPower;
        protected IDoubleParameter m_xScaleDivSlotPower1;
        protected IDoubleParameter m_xScaleDivSlotPower2;

        protected IDoubleParameter m_xScaleRefChipPower;
        protected IDoubleParameter m_xScaleRefSlotPower1;
        protected IDoubleParameter m_xScaleRefSlotPower2;

        protected IEnumParameter m_xScaleRefPosChipPower;
        protected IEnumParameter m_xScaleRefPosSlotPower1;
        protected IEnumParameter m_xScaleRefPosSlotPower2;

        protected IBooleanParameter m_xScaleAutoChipPower;
        protected IBooleanParameter m_xScaleAutoSlotPower1;
        protected IBooleanParameter m_xScaleAutoSlotPower2;

        #endregion

        #region constructor

        /// <summary>
        /// Only fetches parameters; the choice of trace is left to derived panels.
        /// </summary>
        public Cdp1xevXScalePanelInfo(IDataDictionary data)
            : base(data)
        {
            // Panel-wide help context; the derived panel adds separate contexts for each key.
            base.HelpContext = 28216;

            // For example, XScaleDiv joined to SlotPower1 gives the name of the slot-power-1
            // scale-per-division parameter that XScaleSlotPower1PanelInfo binds.
            m_xScaleDivChipPower = data.SafeGet<IDoubleParameter>(NameStringDisplay.XScaleDiv + NameStringDisplay.ChipPower);
            m_xScaleDivSlotPower1 = data.SafeGet<IDoubleParameter>(NameStringDisplay.XScaleDiv + NameStringDisplay.SlotPower1);
            m_xScaleDivSlotPower2 = data.SafeGet<IDoubleParameter>(NameStringDisplay.XScaleDiv + NameStringDisplay.SlotPower2);

            m_xScaleRefChipPower = data.SafeGet<IDoubleParameter>(NameStringDisplay.XScaleRef + NameStringDisplay.ChipPower);
            m_xScaleRefSlotPower1 = data.SafeGet<IDoubleParameter>(NameStringDisplay.XScaleRef + NameStringDisplay.SlotPower1);
            m_xScaleRefSlotPower2 = data.SafeGet<IDoubleParameter>(NameStringDisplay.XScaleRef + NameStringDisplay.SlotPower2);

            m_xScaleRefPosChipPower = data.SafeGet<IEnumParameter>(NameStringDisplay.XScaleRefPos + NameStringDisplay.ChipPower);
            m_xScaleRefPosSlotPower1 = data.SafeGet<IEnumParameter>(NameStringDisplay.XScaleRefPos + NameStringDisplay.SlotPower1);
            m_xScaleRefPosSlotPower2 = data.SafeGet<IEnumParameter>(NameStringDisplay.XScaleRefPos + NameStringDisplay.SlotPower2);

            m_xScaleAutoChipPower = data.SafeGet<IBooleanParameter>(NameStringDisplay.XScaleAuto + NameStringDisplay.ChipPower);
            m_xScaleAutoSlotPower1 = data.SafeGet<IBooleanParameter>(NameStringDisplay.XScaleAuto + NameStringDisplay.SlotPower1);
            m_xScaleAutoSlotPower2 = data.SafeGet<IBooleanParameter>(NameStringDisplay.XScaleAuto + NameStringDisplay.SlotPower2);
        }

        #endregion

        #region private methods

        /// <summary>
        /// Builds the reference-position key in the same way as the override in
        /// RLCdp1xevXScalePanelInfo: three choices in the order Left, Center, Right, mapped to
        /// XRefPosition values, with no parameter bound here.
        /// </summary>
        protected override void CreateAndInitRefPos()
        {
            _refPosition = SoftKeyInfoFactory.CreateInstance(_refPosition);
            _refPosition.SetMultilineLabels(ResourceCatalog.SoftpanelResources.ReferencePosition);
            _refPosition.Enabled = true;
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
    #endregion //Cdp1xevXScalePanelInfo

    /// <summary>
    /// X-scale panel for the SlotPower1 trace.
    /// </summary>
    internal class XScaleSlotPower1PanelInfo : Cdp1xevXScalePanelInfo
    {
        public XScaleSlotPower1PanelInfo(IDataDictionary data)
            : base(data)
        {
            // Each inherited key is pointed at the matching SlotPower1 parameter. For example, the
            // reference-position key now reads and writes the XScaleRefPos plus SlotPower1 enum.
            RefValue.SelectedDataParameter = m_xScaleRefSlotPower1;
            ScalePerDiv.SelectedDataParameter = m_xScaleDivSlotPower1;
            RefPosition.SelectedEnumParameter = m_xScaleRefPosSlotPower1;
            AutoScaling.SelectedBooleanParameter = m_xScaleAutoSlotPower1;

            // Each bound key gets its own help context, separate from the panel's.
            RefValue.HelpContext = 28220;
            ScalePerDiv.HelpContext = 28222;
            RefPosition.HelpContext = 28226;
            AutoScaling.HelpContext = 28230;
        }
    }
}
