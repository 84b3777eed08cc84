/*
 * Builds soft-key panel descriptions for the code-domain measurement views: a family of Y-scale
 * amplitude panels, a view-settings panel and a marker panel. The abstract amplitude panel creates
 * four Y-scale keys, and each BindPanel asks GetAmplitudeParameters which data-dictionary
 * parameters to attach to them. Each sealed subclass supplies its own parameter set, chosen by a
 * name suffix, and any key left without a parameter is hidden and disabled. The view-settings
 * panel binds a composite on/off key and a spread code length key, and disables the length key
 * while composite is on by listening to the composite parameter's AfterValueChanged event. The
 * marker panel only hands fixed help-id tables and a trace panel type to its base.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Common;
using Agilent.SA.Plot.PlotData;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Keysight.SA.Graph;
using Keysight.SA.InstConfInterfaces;
using Syncfusion.Windows.Forms.Tools;

namespace Agilent.SA.Measurements.TdCdp
{
    /// <summary>
    /// Shared base for the Y-scale amplitude panels; subclasses differ only in which four
    /// parameters GetAmplitudeParameters returns.
    /// </summary>
    public abstract class CdpAmplitudeYScalePanelInfo : AmplitudeYScalePanelInfo
    {
        public CdpAmplitudeYScalePanelInfo(InstInterfaces.IDataDictionary dic)
            : base(dic)
        { }

        /// <summary>
        /// Assigns help contexts to the panel and its keys, replacing the base implementation.
        /// </summary>
        protected override void Initialize()
        {
            base.HelpContext = 26652;
            RefValue.HelpContext = 26656;
            ScalePerDiv.HelpContext = 26663;
            RefPosition.HelpContext = 26670;
            AutoScaling.HelpContext = 26677;
            InternalPreamp.HelpContext = 3036;
        }

        /// <summary>
        /// Creates the four Y-scale keys that BindPanel later fills; the preamp key gets a help
        /// context in Initialize but is not created here.
        /// </summary>
        protected override void CreateYScaleSoftkeyInfo()
        {
            CreateAndInitRefValue();
            CreateAndInitDivValue();
            CreateAndInitRefPos();
            CreateAndInitAutoScaling();
        }

        /// <summary>
        /// Default returns no parameters at all, so a subclass that does not override this gets
        /// every Y-scale key hidden and disabled by BindPanel.
        /// </summary>
        protected virtual void GetAmplitudeParameters(out INumericParameter refVal, out INumericParameter scaleDiv, out IEnumParameter refPos, out IBooleanParameter autoScale)
        {
            refVal = null;
            scaleDiv = null;
            refPos = null;
            autoScale = null;
        }

        /// <summary>
        /// Limits the reference position choices to these three positions.
        /// </summary>
        protected override void CreateAndInitRefPos()
        {
            CreateAndInitRefPos(YRefPosition.Top, YRefPosition.Center, YRefPosition.Bottom);
        }

        /// <summary>
        /// Rebinds the four Y-scale keys each time the panel is bound, so one panel type can be
        /// reused with different parameter sets.
        /// </summary>
        public override void BindPanel(CommonSoftPanel sp, int page)
        {
            INumericParameter refVal;
            INumericParameter scaleDiv;
            IEnumParameter refPos;
            IBooleanParameter autoScale;

            // Subclasses choose the parameters; any of the four may come back null.
            GetAmplitudeParameters(out refVal, out scaleDiv, out refPos, out autoScale);

            _refValue.SelectedDataParameter = refVal;
            _scalePerDiv.SelectedDataParameter = scaleDiv;
            _refPosition.SelectedEnumParameter = refPos;
            _autoScaling.SelectedBooleanParameter = autoScale;

            // A key is shown and usable only when it has a parameter; for
            // DummyAmplitudeYScalePanelInfo all four are null, so all four keys end up hidden and
            // disabled.
            _refValue.Visible = (refVal != null);
            _refValue.Enabled = _refValue.Visible;
            _scalePerDiv.Visible = (scaleDiv != null);
            _scalePerDiv.Enabled = _scalePerDiv.Visible;
            _refPosition.Visible = (refPos != null);
            _refPosition.Enabled = _refPosition.Visible;
            _autoScaling.Visible = (autoScale != null);
            _autoScaling.Enabled = _autoScaling.Visible;

            // Fetched before the hardware check and attached only when preselector hardware is
            // reported.
            IFrequencyParameter preselAdjParam = _dataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");
            var platformConfig = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // The platform hashtable must hold a boolean under this key, because the unboxing cast
            // needs a non-null bool.
            bool preselHwExists = (bool)platformConfig["PreselHwExists"];
            if (preselHwExists)
            {
                PreselAdjust.SelectedDataParameter = preselAdjParam;
            }
            else
            {
                // Without preselector hardware the key is left with no parameter and is hidden.
                PreselAdjust.SelectedDataParameter = null;
                PreselAdjust.Visible = false;
                PreselAdjust.Visible = false;
            }

            // Called last, so the base binding runs with the selections and visibility set above
            // already in place.
            base.BindPanel(sp, page);
        }

        /// <summary>
        /// Runs the base handling first, then hides the max mixer level button whenever the
        /// activated panel is an attenuation panel; any other sender gets only the base handling.
        /// </summary>
        protected override void OnAttenOrRangePanelActivated(object sender, EventArgs ea)
        {
            base.OnAttenOrRangePanelActivated(sender, ea);

            AttenuationPanelInfo attenPanelInfo = sender as AttenuationPanelInfo;
            if (attenPanelInfo != null)
                attenPanelInfo.MaxMixerLvlBtn.Visible = false;
        }

    }


    /// <summary>
    /// Overrides nothing, so it inherits the all-null parameters and shows none of the four Y-scale
    /// keys.
    /// </summary>
    public sealed class DummyAmplitudeYScalePanelInfo : CdpAmplitudeYScalePanelInfo
    {
        public DummyAmplitudeYScalePanelInfo(IDataDictionary dic)
            : base(dic)
        { }
    }





    public sealed class EvtMerAmplitudeYScalePanelInfo : CdpAmplitudeYScalePanelInfo
    {
        public EvtMerAmplitudeYScalePanelInfo(IDataDictionary dic)
            : base(dic)
        { }

        /// <summary>
        /// Binds the keys to the parameter set named with the Mag suffix.
        /// </summary>
        protected override void GetAmplitudeParameters(out INumericParameter refVal, out INumericParameter scaleDiv, out IEnumParameter refPos, out IBooleanParameter autoScale)
        {
            refVal = _dataDictionary.SafeGet<IDoubleParameter>("YScaleRefMag");
            scaleDiv = _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivMag");
            refPos = _dataDictionary.SafeGet<IEnumParameter>("YScaleRefPosMag");
            autoScale = _dataDictionary.SafeGet<IBooleanParameter>("YScaleAutoMag");
        }

    }




    public sealed class EvtPerAmplitudeYScalePanelInfo : CdpAmplitudeYScalePanelInfo
    {
        public EvtPerAmplitudeYScalePanelInfo(IDataDictionary dic)
            : base(dic)
        { }

        /// <summary>
        /// Binds the keys to the parameter set named with the Phase suffix.
        /// </summary>
        protected override void GetAmplitudeParameters(out INumericParameter refVal, out INumericParameter scaleDiv, out IEnumParameter refPos, out IBooleanParameter autoScale)
        {
            refVal = _dataDictionary.SafeGet<IDoubleParameter>("YScaleRefPhase");
            scaleDiv = _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivPhase");
            refPos = _dataDictionary.SafeGet<IEnumParameter>("YScaleRefPosPhase");
            autoScale = _dataDictionary.SafeGet<IBooleanParameter>("YScaleAutoPhase");
        }
    }






    public sealed class EvtErAmplitudeYScalePanelInfo : CdpAmplitudeYScalePanelInfo
    {
        public EvtErAmplitudeYScalePanelInfo(IDataDictionary dic)
            : base(dic)
        { }

        /// <summary>
        /// Binds the keys to the parameter set named with the Evm suffix.
        /// </summary>
        protected override void GetAmplitudeParameters(out INumericParameter refVal, out INumericParameter scaleDiv, out IEnumParameter refPos, out IBooleanParameter autoScale)
        {
            refVal = _dataDictionary.SafeGet<IDoubleParameter>("YScaleRefEvm");
            scaleDiv = _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivEvm");
            refPos = _dataDictionary.SafeGet<IEnumParameter>("YScaleRefPosEvm");
            autoScale = _dataDictionary.SafeGet<IBooleanParameter>("YScaleAutoEvm");
        }
    }




    public sealed class CdpCdpgrAmplitudeYScalePanelInfo : CdpAmplitudeYScalePanelInfo
    {
        public CdpCdpgrAmplitudeYScalePanelInfo(IDataDictionary dic)
            : base(dic)
        { }

        /// <summary>
        /// Binds the keys to the parameter set named with the Cdp suffix.
        /// </summary>
        protected override void GetAmplitudeParameters(out INumericParameter refVal, out INumericParameter scaleDiv, out IEnumParameter refPos, out IBooleanParameter autoScale)
        {
            refVal = _dataDictionary.SafeGet<IDoubleParameter>("YScaleRefCdp");
            scaleDiv = _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivCdp");
            refPos = _dataDictionary.SafeGet<IEnumParameter>("YScaleRefPosCdp");
            autoScale = _dataDictionary.SafeGet<IBooleanParameter>("YScaleAutoCdp");
        }
    }




    public sealed class CdeCdpgrAmplitudeYScalePanelInfo : CdpAmplitudeYScalePanelInfo
    {
        public CdeCdpgrAmplitudeYScalePanelInfo(IDataDictionary dic)
            : base(dic)
        { }

        /// <summary>
        /// Binds the keys to the parameter set named with the Cde suffix.
        /// </summary>
        protected override void GetAmplitudeParameters(out INumericParameter refVal, out INumericParameter scaleDiv, out IEnumParameter refPos, out IBooleanParameter autoScale)
        {
            refVal = _dataDictionary.SafeGet<IDoubleParameter>("YScaleRefCde");
            scaleDiv = _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivCde");
            refPos = _dataDictionary.SafeGet<IEnumParameter>("YScaleRefPosCde");
            autoScale = _dataDictionary.SafeGet<IBooleanParameter>("YScaleAutoCde");
        }
    }






    public sealed class CdSprAmplitudeYScalePanelInfo : CdpAmplitudeYScalePanelInfo
    {
        public CdSprAmplitudeYScalePanelInfo(IDataDictionary dic)
            : base(dic)
        { }

        /// <summary>
        /// Binds the keys to the parameter set named with the Cdsp suffix.
        /// </summary>
        protected override void GetAmplitudeParameters(out INumericParameter refVal, out INumericParameter scaleDiv, out IEnumParameter refPos, out IBooleanParameter autoScale)
        {
            refVal = _dataDictionary.SafeGet<IDoubleParameter>("YScaleRefCdsp");
            scaleDiv = _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivCdsp");
            refPos = _dataDictionary.SafeGet<IEnumParameter>("YScaleRefPosCdsp");
            autoScale = _dataDictionary.SafeGet<IBooleanParameter>("YScaleAutoCdsp");
        }
    }




    public sealed class CdCdpgrAmplitudeYScalePanelInfo : CdpAmplitudeYScalePanelInfo
    {
        public CdCdpgrAmplitudeYScalePanelInfo(IDataDictionary dic)
            : base(dic)
        { }

        /// <summary>
        /// Binds the keys to the parameter set named with the Cdp2 suffix, distinct from the plain
        /// Cdp set.
        /// </summary>
        protected override void GetAmplitudeParameters(out INumericParameter refVal, out INumericParameter scaleDiv, out IEnumParameter refPos, out IBooleanParameter autoScale)
        {
            refVal = _dataDictionary.SafeGet<IDoubleParameter>("YScaleRefCdp2");
            scaleDiv = _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivCdp2");
            refPos = _dataDictionary.SafeGet<IEnumParameter>("YScaleRefPosCdp2");
            autoScale = _dataDictionary.SafeGet<IBooleanParameter>("YScaleAutoCdp2");
        }
    }
    public sealed class DbSprAmplitudeYScalePanelInfo : CdpAmplitudeYScalePanelInfo
    {
        public DbSprAmplitudeYScalePanelInfo(IDataDictionary dic)
            : base(dic)
        { }

        /// <summary>
        /// Binds the keys to the parameter set named with the Cdsp2 suffix.
        /// </summary>
        protected override void GetAmplitudeParameters(out INumericParameter refVal, out INumericParameter scaleDiv, out IEnumParameter refPos, out IBooleanParameter autoScale)
        {
            refVal = _dataDictionary.SafeGet<IDoubleParameter>("YScaleRefCdsp2");
            scaleDiv = _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivCdsp2");
            refPos = _dataDictionary.SafeGet<IEnumParameter>("YScaleRefPosCdsp2");
            autoScale = _dataDictionary.SafeGet<IBooleanParameter>("YScaleAutoCdsp2");
        }
    }
    public sealed class DbCdpgrAmplitudeYScalePanelInfo : CdpAmplitudeYScalePanelInfo
    {
        public DbCdpgrAmplitudeYScalePanelInfo(IDataDictionary dic)
            : base(dic)
        { }

        /// <summary>
        /// Binds the keys to the parameter set named with the Cdp3 suffix.
        /// </summary>
        protected override void GetAmplitudeParameters(out INumericParameter refVal, out INumericParameter scaleDiv, out IEnumParameter refPos, out IBooleanParameter autoScale)
        {
            refVal = _dataDictionary.SafeGet<IDoubleParameter>("YScaleRefCdp3");
            scaleDiv = _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivCdp3");
            refPos = _dataDictionary.SafeGet<IEnumParameter>("YScaleRefPosCdp3");
            autoScale = _dataDictionary.SafeGet<IBooleanParameter>("YScaleAutoCdp3");
        }
    }


    /// <summary>
    /// Two-key view settings panel in which the composite setting decides whether the spread code
    /// length key can be used.
    /// </summary>
    class CdpCdeViewSettingsPanelInfo : SoftPanelInfo
    {

        IRotarySoftKeyInfo _composite;
        IActiveFunctionSoftKeyInfo _spreadCodeLength;


        /// <summary>
        /// Kept as a field so that UpdateKeyState can read it and DisconnectEvents can remove the
        /// handler added in ConnectEvents.
        /// </summary>
        IBooleanParameter _dataComposite;

        public CdpCdeViewSettingsPanelInfo(IDataDictionary dict, object[] args)
            : base(dict, args)
        {
            // Both fields are still null when passed to the factory; the instances it returns
            // replace them.
            _composite = SoftKeyInfoFactory.CreateInstance(_composite);
            _spreadCodeLength = SoftKeyInfoFactory.CreateInstance(_spreadCodeLength);
            // The rotary key's two states are added in this order, On before Off.
            _composite.AddElement("On", "Off");
            _composite.ButtonStyle = RotaryStyle.Filled;
            _composite.Enabled = true;
            _composite.HelpContext = 26640;
            _composite.KeyState = SoftKeyStates.Normal;
            _composite.LabelText1 = "Composite";
            _composite.Name = "_composite";
            _composite.UserEnabled = true;
            _composite.Visible = true;
            // Positions 0 and 1 place the composite key above the spread code length key.
            _composite.Position = 0;
            _composite.HelpContext = 26640;

            _spreadCodeLength.ButtonStyle = ActiveFunctionStyle.FilledLite;
            _spreadCodeLength.Enabled = true;
            _spreadCodeLength.HelpContext = 26641;
            _spreadCodeLength.KeyState = SoftKeyStates.Normal;
            _spreadCodeLength.LabelText1 = "Spread Code";
            _spreadCodeLength.LabelText2 = "Length";
            _spreadCodeLength.Name = "_averageNumber";
            _spreadCodeLength.UserEnabled = true;
            _spreadCodeLength.Visible = true;
            _spreadCodeLength.Position = 1;
            _spreadCodeLength.HelpContext = 26641;

            // Cast to ISoftKeyInfo so that the panel's Add receives the common key interface.
            Add((ISoftKeyInfo)_composite);
            Add((ISoftKeyInfo)_spreadCodeLength);

            HelpContext = 26751;
            Title = "View Settings";
            Name = "ViewSettingsCdpGraph";

            // The as cast yields null if the entry is not a boolean parameter, and ConnectEvents
            // then skips binding the composite key.
            _dataComposite = _dataDictionary.SafeGet("Composite") as IBooleanParameter;

            // Sets the initial enabled state from the current composite value before any change
            // handler is connected.
            UpdateKeyState();
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // Binds the composite key and starts tracking its value, so later composite changes
            // update the length key.
            if (_dataComposite != null)
            {
                _composite.SelectedBooleanParameter = _dataComposite;
                _dataComposite.AfterValueChanged += OnParameterChanged;
            }

            // The spread code length key is bound only when the dictionary holds an integer
            // parameter under this name; it needs no change handler of its own.
            IIntParameter spreadLength = _dataDictionary.SafeGet("Display Spread Code Length") as IIntParameter;
            if (spreadLength != null)
            {
                _spreadCodeLength.SelectedDataParameter = spreadLength;
            }
        }

        /// <summary>
        /// Reverses ConnectEvents: removes the change handler and detaches both keys from their
        /// parameters.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            _dataComposite.AfterValueChanged -= OnParameterChanged;
            _composite.SelectedBooleanParameter = null;
            _spreadCodeLength.SelectedDataParameter = null;
        }

        /// <summary>
        /// Queues UpdateKeyState through the parent control's invoke helper rather than calling it
        /// directly, so the key change goes through that control's thread and not whichever thread
        /// raised the event.
        /// </summary>
        private void OnParameterChanged(object sender, EventArgs e)
        {
            MethodInvoker safeCall = new MethodInvoker(UpdateKeyState);
            ControlsHelper.SafeBeginInvoke(ParentControl, safeCall);
        }

        /// <summary>
        /// Composite on disables the spread code length key and composite off enables it; a Value
        /// of true gives Enabled false.
        /// </summary>
        private void UpdateKeyState()
        {
            _spreadCodeLength.Enabled = !_dataComposite.Value;
        }


    }

    /// <summary>
    /// Passes fixed help-id tables and a trace panel type to the base marker panel and ignores the
    /// args handed to its constructor.
    /// </summary>
    public class CdpMarkerPanelInfo : MarkerPanelInfo
    {
        /// <summary>
        /// Six help ids for the main marker panel; the three middle entries share one value.
        /// </summary>
        static int[] MarkerPanelHelpID = new int[]{ 26708,
                    26710,
                    26710,
                    26710,
                    26715,
                    26716,};
        static int[] PropertiesPanelHelpID = new int[]{26711};
        /// <summary>
        /// Thirteen entries, of which only the first holds a help id and the other twelve are -1.
        /// </summary>
        static int[] SelectMarkerPanelHelpID = new int[]{ 26709,
                    -1,
                    -1,
                    -1,
                    -1,
                    -1,
                    -1,
                    -1,
                    -1,
                    -1,
                    -1,
                    -1,
                    -1,};
        static int[] RelativeToPanelHelpID = new int[]{ 26713,
                    -1,
                    -1,
                    -1,
                    -1,
                    -1,
                    -1,
                    -1,
                    -1,
                    -1,
                    -1,
                    -1,
                    -1,};
        /// <summary>
        /// The trace panel is passed as a type, not as an instance.
        /// </summary>
        static Type MarkerTracePanel = typeof(MarkerTracePanelInfo);

        /// <summary>
        /// Static initializers run in textual order, so this array must stay declared after the
        /// tables it holds or it would capture nulls; the order of its five entries is the order
        /// given to the base constructor.
        /// </summary>
        static object[] myArg = new object[]{ MarkerPanelHelpID,
                    PropertiesPanelHelpID,
                    SelectMarkerPanelHelpID,
                    RelativeToPanelHelpID,
                    MarkerTracePanel};
        /// <summary>
        /// The shared static myArg goes to the base in place of args, so every instance gets the
        /// same tables.
        /// </summary>
        public CdpMarkerPanelInfo(IDataDictionary data, object[] args)
            : base(data, myArg)
        {

        }


    }

}
