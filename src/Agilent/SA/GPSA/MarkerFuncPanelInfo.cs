/*
 * Builds the marker-function soft-key panel: a marker selector, four mutually exclusive mode keys
 * (noise, band/interval power, band/interval density, off), a key that branches to band adjustment
 * and an optional measure-at-marker branch. The constructor pulls the marker and marker-function
 * parameter groups out of a Hashtable passed in args, builds the keys, and sets ActiveContext so
 * that each activation first applies a pending marker-on request and then refreshes the panel.
 * Handlers on the per-marker mode parameters, the per-trace span parameters and SelectMarker keep
 * the highlights, enabled states and band/interval display names in step with the selected marker.
 * Per-marker lookups go through SelectedMarkerIndex, which turns the 1-based SelectMarker value
 * into a 0-based index.
 */
using System;
using System.Collections;

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;

using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

using Agilent.SA.AppCommon;

namespace Agilent.SA.GPSA
{
    public class MarkerFuncPanelInfo : SoftPanelInfo
    {
        private IOneOfNBranchSoftKeyInfo m_selectMarker;
        private IOneOfNSelectionSoftKeyInfo m_noiseBtn;
        private IOneOfNSelectionSoftKeyInfo m_powerBtn;
        private IOneOfNSelectionSoftKeyInfo m_densityBtn;
        private IOneOfNSelectionSoftKeyInfo m_offBtn;
        private IBranchSoftKeyInfo m_adjustBtn;
        private IBranchSoftKeyInfo m_measureAtMarkerBtn;
        /// <summary>
        /// Comes from args[1] and holds the parameter groups under the keys "MarkerGroup" and
        /// "MarkerFuncGroup"; it is also passed on to the select-marker and measure-at-marker
        /// panels.
        /// </summary>
        private Hashtable m_ht;
        private MarkerGroup m_markerParam;
        private MarkerFuncGroup m_funcParam;
        /// <summary>
        /// Groups the four mode keys; it is rebound to the selected marker's MarkerFuncMode
        /// whenever the selection changes.
        /// </summary>
        private OneOfNInfoList _keyList; 
        /// <summary>
        /// Controls whether the measure-at-marker key is visible.
        /// </summary>
        private bool m_mamSupported;

        public MarkerFuncPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // Must run first, because the two lookups below read m_ht, which is set there.
            ExtractArgs(args);

            m_markerParam = m_ht["MarkerGroup"] as MarkerGroup;
            m_funcParam = m_ht["MarkerFuncGroup"] as MarkerFuncGroup;
            
            AddKeys();
            // On activation, the pending "selected marker to Normal" request is applied first, so
            // the refresh that follows sees the marker's new mode.
            ActiveContext = delegate(object sender, EventArgs e)
            {
                TurnFirstMarkerOn();
                OnSelectMarkerChanged(sender, e);
            };
        }

        /// <summary>
        /// Expected layout: args[1] is the Hashtable and args[2] is a boxed bool. If args is
        /// non-null but has no usable args[2], measure-at-marker defaults to supported. If args
        /// itself is null, m_mamSupported keeps its default of false and m_ht stays null.
        /// </summary>
        private void ExtractArgs(object[] args)
        {
            if (args != null)
            {
                if (args.Length > 1 && args[1] != null)
                {
                    m_ht = args[1] as Hashtable;
                }
                if (args.Length > 2 && args[2] != null)
                {
                    m_mamSupported = (bool)args[2];
                }
                else
                {
                    m_mamSupported = true;
                }
            }
        }

        /// <summary>
        /// Subscribes one shared handler to every marker's mode parameter and another to every
        /// trace's span parameter, so each change is reported with its own sender.
        /// </summary>
        protected override void ConnectEvents()
        {
            EventHandler markerFunChangedHandler = new EventHandler(MarkerFuncChanged);
            for (int i = 0; i < m_funcParam.MarkerFuncMode.Size; i++)
            {
                m_funcParam.MarkerFuncMode[i].AfterValueChanged += markerFunChangedHandler;
            }

            EventHandler span = new EventHandler(TraceSpanChanged);
            for (int i = 0; i < m_markerParam.TraceSpan.Size; i++)
            {
                m_markerParam.TraceSpan[i].AfterValueChanged += span;
            }

            m_markerParam.SelectMarker.AfterValueChanged += OnSelectMarkerChanged;

            base.ConnectEvents();
        }

        protected override void DisconnectEvents()
        {
            // New delegate instances still unsubscribe correctly, because .NET delegates compare
            // equal by target and method.
            EventHandler markerFunChangedHandler = new EventHandler(MarkerFuncChanged);
            for (int i = 0; i < m_funcParam.MarkerFuncMode.Size; i++)
            {
                m_funcParam.MarkerFuncMode[i].AfterValueChanged -= markerFunChangedHandler;
            }

            EventHandler span = new EventHandler(TraceSpanChanged);
            for (int i = 0; i < m_markerParam.TraceSpan.Size; i++)
            {
                m_markerParam.TraceSpan[i].AfterValueChanged -= span;
            }

            m_markerParam.SelectMarker.AfterValueChanged -= OnSelectMarkerChanged;

            base.DisconnectEvents();
        }

        /// <summary>
        /// Creates, names and configures each key, then adds it to the panel. The four mode keys
        /// are also gathered into a one-of-N list bound to the selected marker's mode.
        /// </summary>
        private void AddKeys()
        {
            Title = SoftpanelResources.MarkerFunctionTitle;

            m_selectMarker = SoftKeyInfoFactory.CreateInstance(m_selectMarker);
            m_noiseBtn = SoftKeyInfoFactory.CreateInstance(m_noiseBtn);
            m_powerBtn = SoftKeyInfoFactory.CreateInstance(m_powerBtn);
            m_densityBtn = SoftKeyInfoFactory.CreateInstance(m_densityBtn);
            m_offBtn = SoftKeyInfoFactory.CreateInstance(m_offBtn);
            m_adjustBtn = SoftKeyInfoFactory.CreateInstance(m_adjustBtn);
            m_measureAtMarkerBtn = SoftKeyInfoFactory.CreateInstance(m_measureAtMarkerBtn);

            m_selectMarker.Name = "m_selectMarker";
            m_noiseBtn.Name = "m_noiseBtn";
            m_powerBtn.Name = "m_powerBtn";
            m_densityBtn.Name = "m_densityBtn";
            m_offBtn.Name = "m_offBtn";
            m_adjustBtn.Name = "m_adjustBtn";
            m_measureAtMarkerBtn.Name = "m_measureAtMarkerBtn";

            HelpContext = 3180;
            m_selectMarker.HelpContext = 3153;
            m_noiseBtn.HelpContext = 3181;
            m_powerBtn.HelpContext = 3182;
            m_densityBtn.HelpContext = 3183;
            m_offBtn.HelpContext = 3184;
            m_adjustBtn.HelpContext = 3185;

            //Select Marker
            m_selectMarker.ButtonStyle = OneOfNBranchStyle.enumeric;
            m_selectMarker.SetMultilineLabels(SoftpanelResources.SelectMarker);
            m_selectMarker.Readback1 = "1";
            m_selectMarker.BranchContext = new SoftPanelActivationInfo(typeof(SelectMarkerPanelInfo), new object[] { _dataDictionary, m_ht });
            // Sets a one-shot flag that TurnFirstMarkerOn uses on the next activation to switch
            // the chosen marker from Off to Normal.
            m_selectMarker.Click += delegate
            {
                m_markerParam.SelectedMarkerToNormal.Value = true;
            };
            // Ties the key's selection and readback to the SelectMarker parameter.
            m_selectMarker.SelectedDataParameter = m_markerParam.SelectMarker;
            Add(m_selectMarker);

            //Noise
            m_noiseBtn.ButtonStyle = ImmediateActionStyle.radio;
            m_noiseBtn.SetMultilineLabels(SoftpanelResources.MarkerNoise);
            m_noiseBtn.ButtonData = BandFunctionMode.Noise;
            // Posts the disabled message of the selected marker's mode parameter, not a fixed
            // text.
            m_noiseBtn.DisabledClick = delegate { PostFunctionDisabledMsg(); };
            Add(m_noiseBtn);

            //Band/Interval Power
            m_powerBtn.ButtonStyle = ImmediateActionStyle.button;
            m_powerBtn.SetMultilineLabels(SoftpanelResources.BandIntervalPower);
            m_powerBtn.ButtonData = BandFunctionMode.BandPower;
            m_powerBtn.DisabledClick = delegate { PostFunctionDisabledMsg(); };
            Add(m_powerBtn);

            //Band/Interval Density
            m_densityBtn.ButtonStyle = ImmediateActionStyle.button;
            m_densityBtn.SetMultilineLabels(SoftpanelResources.BandIntervalDensity);
            m_densityBtn.ButtonData = BandFunctionMode.BandDensity;
            m_densityBtn.DisabledClick = delegate { PostFunctionDisabledMsg(); };
            Add(m_densityBtn);

            //Off
            m_offBtn.ButtonStyle = ImmediateActionStyle.button;
            m_offBtn.SetMultilineLabels(SoftpanelResources.MarkerFunctionOff);
            m_offBtn.ButtonData = BandFunctionMode.Off;
            m_offBtn.DisabledClick = delegate { PostFunctionDisabledMsg(); };
            Add(m_offBtn);

            //Adjust Band/Interval 
            m_adjustBtn.ButtonStyle = BranchStyle.length;
            m_adjustBtn.SetMultilineLabels(SoftpanelResources.BandAdjust);
            // Starts disabled; UpdateBandParamEnabled enables it whenever the selected marker's
            // mode is anything but Off.
            m_adjustBtn.Enabled = false;
            m_adjustBtn.Click = delegate
            {
                if (ParentControl != null)
                {
                    SoftPanelContainer sc = ParentControl as SoftPanelContainer;
                    if (sc != null)
                    {
                        // Points the active function at the selected marker's MarkerWidth
                        // parameter, so value entry edits that marker's width.
                        sc.ActiveFunction.SelectedObject = m_funcParam.MarkerWidth[SelectedMarkerIndex];
                    }
                }
            };
            m_adjustBtn.DisabledClick = delegate
            {
                IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
                if (msgService != null)
                {
                    msgService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(Agilent.SA.Application.ResourceCatalog.files.Common.CommonResources.ChangeNotAllowedInTheCurrentState));
                }
            };
            m_adjustBtn.BranchContext = new SoftPanelActivationInfo(typeof(MarkerBandPanelInfo));
            Add(m_adjustBtn);

            // Measure at Marker
            m_measureAtMarkerBtn.ButtonStyle = BranchStyle.normal;
            m_measureAtMarkerBtn.SetMultilineLabels(SoftpanelResources.MeasureAtMarker);
            m_measureAtMarkerBtn.BranchContext = new SoftPanelActivationInfo(typeof(MAMarkerPanelInfo), new object[] { m_ht });
            
            // Visibility simply mirrors m_mamSupported; the key is added to the panel either way.
            if (m_mamSupported == true)
            {
                m_measureAtMarkerBtn.Visible = true;
            }
            else
            {
                m_measureAtMarkerBtn.Visible = false;
            }
            Add(m_measureAtMarkerBtn);

            // The binding made here uses the marker selected at construction time;
            // OnSelectMarkerChanged rebinds it later.
            _keyList = new OneOfNInfoList(m_noiseBtn,
                                            m_powerBtn,
                                            m_densityBtn,
                                            m_offBtn);
            _keyList.BindParameter = m_funcParam.MarkerFuncMode[SelectedMarkerIndex];
            OneOfNInfoListCollection.Add(_keyList);
        }

        /// <summary>
        /// First resets all four mode keys to normal, then highlights the one matching the selected
        /// marker's mode. Any other mode value leaves none highlighted. All four take their enabled
        /// state from the mode parameter's Enabled flag.
        /// </summary>
        private void UpdateMarkerFuncHL()
        {
            m_noiseBtn.KeyState = SoftKeyStates.normal;
            m_powerBtn.KeyState = SoftKeyStates.normal;
            m_densityBtn.KeyState = SoftKeyStates.normal;
            m_offBtn.KeyState = SoftKeyStates.normal;

            BandFunctionMode mkfMode = (BandFunctionMode)m_funcParam.MarkerFuncMode[SelectedMarkerIndex].Value;
            switch (mkfMode)
            {
                case BandFunctionMode.Noise:
                    m_noiseBtn.KeyState = SoftKeyStates.activeCurrent;
                    break;
                case BandFunctionMode.BandPower:
                    m_powerBtn.KeyState = SoftKeyStates.activeCurrent;
                    break;
                case BandFunctionMode.BandDensity:
                    m_densityBtn.KeyState = SoftKeyStates.activeCurrent;
                    break;
                case BandFunctionMode.Off:
                    m_offBtn.KeyState = SoftKeyStates.activeCurrent;
                    break;
                default:
                    break;
            }

            bool enabled = m_funcParam.MarkerFuncMode[SelectedMarkerIndex].Enabled;
            m_noiseBtn.Enabled = m_powerBtn.Enabled = m_densityBtn.Enabled = m_offBtn.Enabled = enabled;
        }

        private void UpdateBandParamEnabled()
        {
            BandFunctionMode mkfMode = (BandFunctionMode)m_funcParam.MarkerFuncMode[SelectedMarkerIndex].Value;
            if (mkfMode == BandFunctionMode.Off)
            {
                m_adjustBtn.Enabled = false;
            }
            else
            {
                m_adjustBtn.Enabled = true;
            }
        }

        private void PostFunctionDisabledMsg()
        {
            // The message text comes from the selected marker's mode parameter, so it reflects why
            // that parameter is disabled.
            IEnumParameter funcOut = m_funcParam.MarkerFuncMode[SelectedMarkerIndex];
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            if (msgService != null)
            {
                msgService.PostAdvisoryMsg(funcOut.DisabledErrorMessage);
            }
        }

        /// <summary>
        /// FindIndex identifies which marker's mode fired. Changes on other markers are ignored
        /// because the panel shows only the selected marker. Only the adjust key's enabled state is
        /// refreshed here, not the highlights.
        /// </summary>
        private void MarkerFuncChanged(object sender, EventArgs e)
        {
            int index = m_funcParam.MarkerFuncMode.FindIndex(sender);
            if (index != SelectedMarkerIndex)
            {
                return;
            }

            UpdateBandParamEnabled();
        }

        private void TraceSpanChanged(object sender, EventArgs e)
        {
            // The sender's position in TraceSpan is the 0-based index of the trace whose span
            // changed.
            int index = m_markerParam.TraceSpan.FindIndex(sender);
            UpdateBandName(index);
        }

        /// <summary>
        /// Relabels the width, left and right parameters of every marker placed on the given trace:
        /// "Band" when the trace span is above zero, "Interval" otherwise. MarkerTrace is 1-based,
        /// hence traceIndex + 1. Example: traceIndex 1 with span 0 renames the parameters of
        /// markers whose MarkerTrace is 2 to "Interval Span", "Interval Left" and "Interval Right".
        /// </summary>
        private void UpdateBandName(int traceIndex)
        {
            double traceSpan = m_markerParam.TraceSpan[traceIndex].Value;
            for (int i = 0; i < m_funcParam.MarkerWidth.Size; ++i)
            {
                if (m_markerParam.MarkerTrace[i].Value == traceIndex + 1)
                {
                    m_funcParam.MarkerWidth[i].DisplayName = traceSpan > 0 ? "Band Span" : "Interval Span";
                    m_funcParam.BandLeft[i].DisplayName = traceSpan > 0 ? "Band Left" : "Interval Left";
                    m_funcParam.BandRight[i].DisplayName = traceSpan > 0 ? "Band Right" : "Interval Right";
                }
            }
        }

        /// <summary>
        /// Runs in this order: set the active function, rebind the mode list to the newly selected
        /// marker, then refresh the highlights, the adjust key's enabled state and the band names
        /// from that marker.
        /// </summary>
        private void OnSelectMarkerChanged(object sender, EventArgs e)
        {
            SetMarkerXActiveFunction();

            _keyList.BindParameter = m_funcParam.MarkerFuncMode[SelectedMarkerIndex];
            UpdateMarkerFuncHL();
            UpdateBandParamEnabled();
            UpdateSelectBandName();
        }

        private void SetMarkerXActiveFunction()
        {
            // Markers in Off or Reference mode get no X-position parameter, so the active function
            // is cleared (null).
            MarkerMode markerMode = (MarkerMode)m_markerParam.MarkerModes[SelectedMarkerIndex].Value;
            IParameter markerX;
            if (markerMode == MarkerMode.Off || markerMode == MarkerMode.Reference)
            {
                markerX = null;
            }
            else
            {
                markerX = m_markerParam.MarkerXPos[SelectedMarkerIndex];
            }

            if (ParentControl != null)
            {
                SoftPanelContainer sc = ParentControl as SoftPanelContainer;
                if (sc != null)
                {
                    // Assigns only when the target differs, so an unchanged active function is not
                    // set again.
                    if (sc.ActiveFunction.SelectedObject != markerX)
                    {
                        sc.ActiveFunction.SelectedObject = markerX;
                    }
                }
            }
        }

        private void UpdateSelectBandName()
        {
            // MarkerTrace is 1-based; for example, trace 3 becomes index 2 for UpdateBandName.
            int index = m_markerParam.MarkerTrace[SelectedMarkerIndex].Value - 1;
            UpdateBandName(index);
        }

        /// <summary>
        /// Acts only when the select-marker key has raised the flag. An Off marker becomes Normal
        /// and any other mode is left as it is. The flag is cleared in both cases, so each click
        /// takes effect at most once.
        /// </summary>
        public void TurnFirstMarkerOn()
        {
            if (m_markerParam.SelectedMarkerToNormal.Value.Equals(true))
            {
                if (m_markerParam.MarkerModes[SelectedMarkerIndex].Value.Equals(MarkerMode.Off))
                {
                    m_markerParam.MarkerModes[SelectedMarkerIndex].Value = MarkerMode.Normal;
                }
                m_markerParam.SelectedMarkerToNormal.Value = false;
            }
        }

        /// <summary>
        /// SelectMarker is 1-based, so marker 1 maps to index 0 in every per-marker parameter
        /// array.
        /// </summary>
        private int SelectedMarkerIndex { get { return m_markerParam.SelectMarker.Value - 1; } }
    }
}
