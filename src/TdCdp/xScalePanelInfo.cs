/*
 * X-axis scale panels for the code domain result views. The abstract base's BindPanel asks
 * GetXAxisParameters for up to four dictionary parameters and five help ids. It binds them to the
 * reference value, scale per division, reference position and auto-scaling keys, then shows and
 * enables only the keys whose parameter is non-null. Each sealed subclass overrides
 * GetXAxisParameters with its own set of dictionary key names. The base default returns all nulls,
 * which hides all four keys, and DummyXScalePanelInfo uses it unchanged.
 */
namespace Agilent.SA.Measurements.TdCdp
{
    #region Using Directives

    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.AppCommon;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measurements;
    using Agilent.SA.Measurements.Tdscdma;


    using Keysight.SA.Data;


    #endregion Using Directives

    public abstract class CdpXScalePanelInfo : XScalePanelInfo
    {
        public CdpXScalePanelInfo(IDataDictionary dict)
            : base(dict)
        {

        }

        public override void BindPanel(CommonSoftPanel sp, int page)
        {
            INumericParameter refVal, scaleDiv;
            IEnumParameter refPos;
            IBooleanParameter auto;

            // Help id layout: [0] panel, [1] reference value, [2] scale per division, [3]
            // reference position, [4] auto scaling. Slots 1 to 4 are -1 wherever a view supplies
            // no help id for that key.
            int[] helpIds = GetXAxisParameters(out refVal, out scaleDiv, out refPos, out auto);

            // A null parameter is bound as well, which clears the key's earlier binding when the
            // same panel is rebound for another view.
            _refValue.SelectedDataParameter = refVal;
            _scalePerDiv.SelectedDataParameter = scaleDiv;
            _refPosition.SelectedEnumParameter = refPos;
            _autoScaling.SelectedBooleanParameter = auto;

           // Enabled follows Visible, so a key with no parameter is both hidden and disabled. For
           // example, CdpCdpgrXScalePanelInfo returns a null autoScale, so AutoScaling is hidden
           // and disabled and gets help id -1.
           _refValue.Visible = (refVal != null);
           _refValue.Enabled = _refValue.Visible;

            _scalePerDiv.Visible = (scaleDiv != null);
            _scalePerDiv.Enabled = _scalePerDiv.Visible;

            _refPosition.Visible = (refPos != null);
            _refPosition.Enabled = _refPosition.Visible;

            _autoScaling.Visible = (auto != null);
            _autoScaling.Enabled = _autoScaling.Visible;

            // The array must hold at least five entries, and every override here returns exactly
            // five.
            HelpContext = helpIds[0];
            RefValue.HelpContext = helpIds[1];
            ScalePerDiv.HelpContext = helpIds[2];
            RefPosition.HelpContext = helpIds[3];
            AutoScaling.HelpContext = helpIds[4];

            // The base binds only after parameters, visibility and help ids are set for this view.
            base.BindPanel(sp, page);
        }

        /// <summary>
        /// Default for views without x-axis parameters. Only the panel help id is real; the four
        /// key slots are -1.
        /// </summary>
        protected virtual int[] GetXAxisParameters(out INumericParameter refVal, out INumericParameter scaleDiv, out IEnumParameter refPos, out IBooleanParameter autoScale)
        {
            refVal = null;
            scaleDiv = null;
            refPos = null;
            autoScale = null;

            int[] helpIds = { (int)HelpId.MeasCommon_XAxis, -1, -1, -1, -1 };

            return helpIds;
        }
    }

    /// <summary>
    /// Adds no override, so all four scale keys stay hidden.
    /// </summary>
    public sealed class DummyXScalePanelInfo : CdpXScalePanelInfo
    {
        public DummyXScalePanelInfo(IDataDictionary dict)
            : base(dict)
        {

        }
    }

    public sealed class EvtMerXScalePanelInfo : CdpXScalePanelInfo
    {
        public EvtMerXScalePanelInfo(IDataDictionary dict)
            : base(dict)
        {

        }

        protected override int[] GetXAxisParameters(out INumericParameter refVal, out INumericParameter scaleDiv, out IEnumParameter refPos, out IBooleanParameter autoScale)
        {
            // Magnitude parameters, with auto scaling from "XScaleAutoMag" under the polar
            // auto-scaling help id.
            refVal = _dataDictionary.SafeGet<INumericParameter>("XScaleRefMag");
            scaleDiv = _dataDictionary.SafeGet<INumericParameter>("XScaleDivMag");
            refPos = _dataDictionary.SafeGet<IEnumParameter>("XScaleRefPosMag");
            autoScale = _dataDictionary.SafeGet<IBooleanParameter>("XScaleAutoMag");

            int[] helpIds = { (int)HelpId.MeasCommon_XAxis, (int)HelpId.MeasCommon_XAxisRefVMag, (int)HelpId.MeasCommon_XAxisScalePerDVMag, (int)HelpId.MeasCommon_XAxisRefPosMag, (int)HelpId.MeasCommon_PolarAutoScaling };

            return helpIds;
        }
    }

    public sealed class EvtPerXScalePanelInfo : CdpXScalePanelInfo
    {
        public EvtPerXScalePanelInfo(IDataDictionary dict)
            : base(dict)
        {

        }

        protected override int[] GetXAxisParameters(out INumericParameter refVal, out INumericParameter scaleDiv, out IEnumParameter refPos, out IBooleanParameter autoScale)
        {
            // Phase parameters; the auto-scaling key uses the phase scaling help id.
            refVal = _dataDictionary.SafeGet<INumericParameter>("XScaleRefPhase");
            scaleDiv = _dataDictionary.SafeGet<INumericParameter>("XScaleDivPhase");
            refPos = _dataDictionary.SafeGet<IEnumParameter>("XScaleRefPosPhase");
            autoScale = _dataDictionary.SafeGet<IBooleanParameter>("XScaleAutoPhase");

            int[] helpIds = { (int)HelpId.MeasCommon_XAxis, (int)HelpId.MeasCommon_XAxisRefVPhase, (int)HelpId.MeasCommon_XAxisScalePerDVPhase, (int)HelpId.MeasCommon_XAxisRefPosPhase, (int)HelpId.Cw_PhaseScaling };

            return helpIds;
        }
    }

    public sealed class EvtErXScalePanelInfo : CdpXScalePanelInfo
    {
        public EvtErXScalePanelInfo(IDataDictionary dict)
            : base(dict)
        {

        }

        protected override int[] GetXAxisParameters(out INumericParameter refVal, out INumericParameter scaleDiv, out IEnumParameter refPos, out IBooleanParameter autoScale)
        {
            // EVM parameters; the auto-scaling key uses the EVM scaling help id.
            refVal = _dataDictionary.SafeGet<INumericParameter>("XScaleRefEvm");
            scaleDiv = _dataDictionary.SafeGet<INumericParameter>("XScaleDivEvm");
            refPos = _dataDictionary.SafeGet<IEnumParameter>("XScaleRefPosEvm");
            autoScale = _dataDictionary.SafeGet<IBooleanParameter>("XScaleAutoEvm");

            int[] helpIds = { (int)HelpId.MeasCommon_XAxis, (int)HelpId.MeasCommon_XAxisRefVEvm, (int)HelpId.MeasCommon_XAxisScalePerDVEvm, (int)HelpId.MeasCommon_XAxisRefPosEvm, (int)HelpId.Evm_EvmScaling };

            return helpIds;
        }

    }

    public sealed class CdpCdpgrXScalePanelInfo : CdpXScalePanelInfo
    {
        public CdpCdpgrXScalePanelInfo(IDataDictionary dict)
            : base(dict)
        {

        }

        protected override int[] GetXAxisParameters(out INumericParameter refVal, out INumericParameter scaleDiv, out IEnumParameter refPos, out IBooleanParameter autoScale)
        {
            refVal = _dataDictionary.SafeGet<INumericParameter>("XScaleRefCdp");
            scaleDiv = _dataDictionary.SafeGet<INumericParameter>("XScaleDivCdp");
            refPos = _dataDictionary.SafeGet<IEnumParameter>("XScaleRefPosCdp");
            // This view has no auto-scaling parameter, and help slot 4 is -1 to match.
            autoScale = null;

            int[] helpIds = { (int)HelpId.MeasCommon_XAxis, (int)HelpId.MeasCommon_XAxisRefVCdp, (int)HelpId.MeasCommon_XAxisScalePerDVCdp, (int)HelpId.MeasCommon_XAxisRefPosCdp, -1 };

            return helpIds;
        }
    }

    public sealed class CdeCdpgrXScalePanelInfo : CdpXScalePanelInfo
    {
        public CdeCdpgrXScalePanelInfo(IDataDictionary dict)
            : base(dict)
        {

        }

        protected override int[] GetXAxisParameters(out INumericParameter refVal, out INumericParameter scaleDiv, out IEnumParameter refPos, out IBooleanParameter autoScale)
        {
            refVal = _dataDictionary.SafeGet<INumericParameter>("XScaleRefCde");
            scaleDiv = _dataDictionary.SafeGet<INumericParameter>("XScaleDivCde");
            refPos = _dataDictionary.SafeGet<IEnumParameter>("XScaleRefPosCde");
            // Same layout as the CDP panel above, but with the Cde-suffixed parameters and help
            // ids.
            autoScale = null;

            int[] helpIds = { (int)HelpId.MeasCommon_XAxis, (int)HelpId.MeasCommon_XAxisRefVCde, (int)HelpId.MeasCommon_XAxisScalePerDVCde, (int)HelpId.MeasCommon_XAxisRefPosCde, -1 };

            return helpIds;
        }
    }

    public sealed class CdSprXScalePanelInfo : CdpXScalePanelInfo
    {
        public CdSprXScalePanelInfo(IDataDictionary dict)
            : base(dict)
        {

        }

        protected override int[] GetXAxisParameters(out INumericParameter refVal, out INumericParameter scaleDiv, out IEnumParameter refPos, out IBooleanParameter autoScale)
        {
            // All four keys are bound from the Cdsp-suffixed parameters, each with its own Cdsp
            // help id.
            refVal = _dataDictionary.SafeGet<INumericParameter>("XScaleRefCdsp");
            scaleDiv = _dataDictionary.SafeGet<INumericParameter>("XScaleDivCdsp");
            refPos = _dataDictionary.SafeGet<IEnumParameter>("XScaleRefPosCdsp");
            autoScale = _dataDictionary.SafeGet<IBooleanParameter>("XScaleAutoCdsp");

            int[] helpIds = { (int)HelpId.MeasCommon_XAxis, (int)HelpId.MeasCommon_XAxisRefVCdsp, (int)HelpId.MeasCommon_XAxisScalePerDVCdsp, (int)HelpId.MeasCommon_XAxisRefPosCdsp, (int)HelpId.MeasCommon_CdspAutoScaling };

            return helpIds;
        }
    }

    public sealed class CdCdpgrXScalePanelInfo : CdpXScalePanelInfo
    {
        public CdCdpgrXScalePanelInfo(IDataDictionary dict)
            : base(dict)
        {

        }

        protected override int[] GetXAxisParameters(out INumericParameter refVal, out INumericParameter scaleDiv, out IEnumParameter refPos, out IBooleanParameter autoScale)
        {
            // Reads the Cdp2 parameters but reuses the Cdp help ids; auto scaling stays hidden.
            refVal = _dataDictionary.SafeGet<INumericParameter>("XScaleRefCdp2");
            scaleDiv = _dataDictionary.SafeGet<INumericParameter>("XScaleDivCdp2");
            refPos = _dataDictionary.SafeGet<IEnumParameter>("XScaleRefPosCdp2");
            autoScale = null;

            int[] helpIds = { (int)HelpId.MeasCommon_XAxis, (int)HelpId.MeasCommon_XAxisRefVCdp, (int)HelpId.MeasCommon_XAxisScalePerDVCdp, (int)HelpId.MeasCommon_XAxisRefPosCdp, -1 };

            return helpIds;
        }
    }

    public sealed class DbSprXScalePanelInfo : CdpXScalePanelInfo
    {
        public DbSprXScalePanelInfo(IDataDictionary dict)
            : base(dict)
        {

        }

        protected override int[] GetXAxisParameters(out INumericParameter refVal, out INumericParameter scaleDiv, out IEnumParameter refPos, out IBooleanParameter autoScale)
        {
            // Reads the Cdsp2 parameters, including auto scaling, and uses the Cdp help ids for
            // the reference and scale keys.
            refVal = _dataDictionary.SafeGet<INumericParameter>("XScaleRefCdsp2");
            scaleDiv = _dataDictionary.SafeGet<INumericParameter>("XScaleDivCdsp2");
            refPos = _dataDictionary.SafeGet<IEnumParameter>("XScaleRefPosCdsp2");
            autoScale = _dataDictionary.SafeGet<IBooleanParameter>("XScaleAutoCdsp2");

            int[] helpIds = { (int)HelpId.MeasCommon_XAxis, (int)HelpId.MeasCommon_XAxisRefVCdp, (int)HelpId.MeasCommon_XAxisScalePerDVCdp, (int)HelpId.MeasCommon_XAxisRefPosCdp, -1 };

            return helpIds;
        }
    }

    public sealed class DbCdpgrXScalePanelInfo : CdpXScalePanelInfo
    {
        public DbCdpgrXScalePanelInfo(IDataDictionary dict)
            : base(dict)
        {

        }

        protected override int[] GetXAxisParameters(out INumericParameter refVal, out INumericParameter scaleDiv, out IEnumParameter refPos, out IBooleanParameter autoScale)
        {
            // Reads the Cdp3 parameters with the Cdp help ids; auto scaling stays hidden.
            refVal = _dataDictionary.SafeGet<INumericParameter>("XScaleRefCdp3");
            scaleDiv = _dataDictionary.SafeGet<INumericParameter>("XScaleDivCdp3");
            refPos = _dataDictionary.SafeGet<IEnumParameter>("XScaleRefPosCdp3");
            autoScale = null;

            int[] helpIds = { (int)HelpId.MeasCommon_XAxis, (int)HelpId.MeasCommon_XAxisRefVCdp, (int)HelpId.MeasCommon_XAxisScalePerDVCdp, (int)HelpId.MeasCommon_XAxisRefPosCdp, -1 };

            return helpIds;
        }
    }
}
