/*
 * Keeps the Y axis of an amplitude-versus-subcarrier graph in step with amplitude parameters read
 * from a shared state dictionary, either in plain reference-level mode or in normalize mode. The
 * constructor fetches the parameters, registers change handlers and applies the current reference
 * level and scale once. While normalize is off, the reference level and Y unit come straight from
 * the UI parameters. While it is on, the top reference level is derived from the normalize level,
 * position and scale, and autoscaling is turned off. YDisplayUnit maps the selected amplitude unit
 * onto the graph's unit type.
 */
namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    using System;
    using Agilent.SA.Application;
    using Agilent.SA.Graph;
    using Agilent.SA.Graph.DrawEngine;
    using Agilent.SA.InstInterfaces;
    using Keysight.SA.Data;
    using Agilent.SA.Types;

    using Agilent.SA.Graph.Primitives;
    using System.Drawing.Drawing2D;

    public class AnnotYDisplayAdapter
    {
        private EventConnectionManager m_eventConnectionManager = null;

        private AmpvsFreqControl m_display;

        private IAmplitudeParameter m_yAnnot;

        private IAmplitudeUnitParameter m_yUnit;

        private IImpedanceParameter m_imp;

        private IDataDictionary m_state;

        private IRelativeAmplitudeParameter m_refLevelUI;

        private IRelativeAmplitudeParameter m_scalePdiv;

        private IRelativeAmplitudeParameter m_normReflvl;

        private IBooleanParameter m_normState;

        private IIntParameter m_normRefPos;

        private IEnumParameter m_adjustAmptdYAxisFlag;

        /// <summary>
        /// The order of calls matters: the parameter fields must be filled before handlers are
        /// registered and before the initial handler calls read them.
        /// </summary>
        public AnnotYDisplayAdapter(AmpvsFreqControl display, IDataDictionary state)
        {
            m_display = display;
            m_state = state;

            m_eventConnectionManager = new EventConnectionManager();

            this.InitializeDataObjects();
            this.InitializeEvents();
            InitializeOthers();
        }

        private void InitializeDataObjects()
        {
            m_yUnit = m_state.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            m_imp = m_state.SafeGet<IImpedanceParameter>("Impedance");

            m_refLevelUI = m_state.SafeGet<IRelativeAmplitudeParameter>("YRefValueLogAMPVsSubcarr");
            m_scalePdiv = m_state.SafeGet<IRelativeAmplitudeParameter>("YScaleDivLogAMPVsSubcarr");

            m_normReflvl = m_state.SafeGet<IRelativeAmplitudeParameter>("NormalizeRefLevel");
            m_normState = m_state.SafeGet<IBooleanParameter>("NormalizeState");
            m_normRefPos = m_state.SafeGet<IIntParameter>("NormalizeRefPosition");
            m_adjustAmptdYAxisFlag = m_state.SafeGet<IEnumParameter>("AdjustNormalizeAmptdYAxisFlag");

            // Local annotation value that shares the Y unit and impedance parameters, so its
            // formatted text follows unit changes; the format gives two decimals, e.g. "-12.34
            // dBm".
            m_yAnnot = new AmplitudeParameter();
            m_yAnnot.AmplitudeUnit = m_yUnit;
            m_yAnnot.Impedance = m_imp;
            m_yAnnot.Key = "YAnnotation";
            m_yAnnot.FormatString = "{0:F2} dBm";
        }

        /// <summary>
        /// Registering a handler with the manager does not itself subscribe it; ConnectEvents and
        /// DisconnectEvents switch all registered handlers together.
        /// </summary>
        private void InitializeEvents()
        {
            m_eventConnectionManager.Add(m_refLevelUI, new System.EventHandler(this.OnRefLevelUIChanged));
            m_eventConnectionManager.Add(m_yUnit, new System.EventHandler(this.OnYUnitChanged));
            m_eventConnectionManager.Add(m_scalePdiv, new System.EventHandler(this.OnScalePDivChanged));
            m_eventConnectionManager.Add(m_normReflvl, new System.EventHandler(this.NormReflvlChanged));
            m_eventConnectionManager.Add(m_normState, new System.EventHandler(this.NormStateChanged));
            m_eventConnectionManager.Add(m_normRefPos, new System.EventHandler(this.NormRefPosChanged));

            // Applies the current reference level and scale once, so the graph matches the state
            // before any change event fires.
            this.OnRefLevelUIChanged(this, null);
            this.OnScalePDivChanged(this, null);
        }

        private void InitializeOthers()
        {
            // Turns off external formatting for the reference label and for every side annotation,
            // and pins the linear Y minimum at zero.
            m_display.AmpVsCarrierGraph.YRef.UseExternalFormat = false;
            m_display.AmpVsCarrierGraph.Coordinate.YMinLin = 0;

            for (int i = 0; i < m_display.AmpVsCarrierGraph.Graticule.YSideAnnotation.Length; i++)
            {
                m_display.AmpVsCarrierGraph.Graticule.YSideAnnotation[i].UseExternalFormat = false;
            }

            UpdateSideAnnotation(this, null);
        }

        public virtual void ConnectEvents()
        {
            m_eventConnectionManager.ConnectEvents();
        }

        public virtual void DisconnectEvents()
        {
            m_eventConnectionManager.DisconnectEvents();
        }

        /// <summary>
        /// Does something only in normalize mode, and is also reached from the scale handler. The
        /// top reference level is chosen so that the normalize level lands on the
        /// reference-position division. Example: level 0, 10 divisions, position 5, 10 dB/div gives
        /// 0 + (10 - 5) * 10 = 50.
        /// </summary>
        private void UpdateReference(object sender, System.EventArgs e)
        {
            if (m_normState == null)
            {
                return;
            }

            if (!m_normState.Value)
            {
                return;
            }

            m_display.AmpVsCarrierGraph.Coordinate.ReferenceLvl =
                m_normReflvl.Value +
                (m_display.AmpVsCarrierGraph.Coordinate.YDivision - m_normRefPos.Value) * m_scalePdiv.Value;

            m_display.AmpVsCarrierGraph.RefreshDisplay(RefreshType.Data);
        }

        /// <summary>
        /// Moves the reference-position marker and recomputes the top level. In plain mode the
        /// change is ignored; NormStateChanged applies the stored position when normalize is turned
        /// on.
        /// </summary>
        private void NormRefPosChanged(object sender, System.EventArgs e)
        {
            if (!m_normState.Value)
            {
                return;
            }

            m_display.AmpVsCarrierGraph.RefPosSymbols.RefPosition = m_normRefPos.Value;
            this.UpdateReference(sender, e);
        }

        private void NormReflvlChanged(object sender, System.EventArgs e)
        {
            if (!m_normState.Value)
            {
                return;
            }
            // The reference label shows the UI reference level offset by the normalize level, e.g.
            // 10 + (-5) = 5, while the axis itself is set by UpdateReference.
            double refLevelUIValue = this.m_refLevelUI.Value + m_normReflvl.Value;
            m_display.AmpVsCarrierGraph.YRef.Value = refLevelUIValue;
            
            this.UpdateReference(sender, e);
        }

        private void NormStateChanged(object sender, System.EventArgs e)
        {
            // Entering normalize mode: shows scale per division, forces autoscaling off and locks
            // it and the reference-position setting, hides the side annotations, switches the axis
            // to dB and shows the reference-position marker before deriving the top level.
            if (m_normState.Value)
            {
                m_display.AmpVsCarrierGraph.Graticule.ShowScalePDiv = true;

                m_display.AmpVsCarrierGraph.Graticule.ShowScalePDivWhenLin = true;

                m_state.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr").Value = false;

                this.m_adjustAmptdYAxisFlag.Value = AdjustNormalizeYRefValueEnum.Show;

                m_state.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr").Enabled = false;
                m_state.SafeGet<IEnumParameter>("YRefPositionLogAMPVsSubcarr").Enabled = false;

                double refLevelUIValue = this.m_refLevelUI.Value + m_normReflvl.Value;
                m_display.AmpVsCarrierGraph.YRef.Value = refLevelUIValue;

                for (int i = 0; i < m_display.AmpVsCarrierGraph.Graticule.YSideAnnotation.Length; i++)
                {
                    m_display.AmpVsCarrierGraph.Graticule.YSideAnnotation[i].Visible = false;

                }
                this.m_display.AmpVsCarrierGraph.YUnitConversion.CurrentUnit = YUnitType.dB;
                m_display.AmpVsCarrierGraph.RefPosSymbols.On = true;
                m_display.AmpVsCarrierGraph.RefPosSymbols.RefPosition = m_normRefPos.Value;
                this.UpdateReference(sender, e);
            }
            else
            {
                // Leaving normalize mode undoes each change above. Autoscaling is unlocked and set
                // back on, and the plain reference level and unit are reapplied through
                // OnYUnitChanged and OnRefLevelUIChanged, which now pass their normalize check.
                m_display.AmpVsCarrierGraph.Graticule.ShowScalePDiv = false;
                m_display.AmpVsCarrierGraph.Graticule.ShowScalePDivWhenLin = false;

                m_state.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr").Enabled = true;
                m_state.SafeGet<IEnumParameter>("YRefPositionLogAMPVsSubcarr").Enabled = true;

                this.m_adjustAmptdYAxisFlag.Value = AdjustNormalizeYRefValueEnum.Hide;

                m_state.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr").Value = true;
                for (int i = 0; i < m_display.AmpVsCarrierGraph.Graticule.YSideAnnotation.Length; i++)
                {
                    m_display.AmpVsCarrierGraph.Graticule.YSideAnnotation[i].Visible = true;

                }

                this.OnYUnitChanged(this, null);
                this.OnRefLevelUIChanged(this, null);
                m_display.AmpVsCarrierGraph.RefPosSymbols.On = false;
            }

            m_display.AmpVsCarrierGraph.RefreshDisplay(RefreshType.Data);
        }

        /// <summary>
        /// The unit mapping happens inside OnRefLevelUIChanged, so a unit change simply reruns it.
        /// </summary>
        private void OnYUnitChanged(object sender, System.EventArgs e)
        {
            OnRefLevelUIChanged(this, null);
        }

        /// <summary>
        /// The scale per division applies in both modes; UpdateReference then re-derives the top
        /// level only when normalize is on, because that level depends on the scale.
        /// </summary>
        private void OnScalePDivChanged(object sender, System.EventArgs e)
        {
            m_display.AmpVsCarrierGraph.Coordinate.YScalePerDiv = m_scalePdiv.Value;
            UpdateReference(this, null);
            m_display.AmpVsCarrierGraph.RefreshDisplay(RefreshType.Data);
        }

        private void OnRefLevelUIChanged(object sender, System.EventArgs e)
        {
            // In normalize mode the reference level is owned by UpdateReference, so UI
            // reference-level changes are ignored here. A missing normalize parameter counts as
            // plain mode.
            if (m_normState == null || (m_normState != null && !m_normState.Value))
            {
                m_display.AmpVsCarrierGraph.Coordinate.ReferenceLvl = m_refLevelUI.Value;
                YDisplayUnit.Update(m_display.AmpVsCarrierGraph, this.m_yUnit);
                // The reference label takes the unit chosen by YDisplayUnit.Update just above, so
                // both show the same unit.
                m_display.AmpVsCarrierGraph.YRef.UnitType = m_display.AmpVsCarrierGraph.YUnitConversion.CurrentUnit;
                m_display.AmpVsCarrierGraph.YRef.Value = m_refLevelUI.Value;

                m_display.AmpVsCarrierGraph.RefreshDisplay(RefreshType.Data);
            }
          
        }

        private void UpdateSideAnnotation(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Widens the left margin to 62 for linear units, whose labels are wider, and uses 40 for
        /// log units; the parameter is not read.
        /// </summary>
        private void UpdateYAnnotFormat(IAmplitudeParameter ampParm)
        {
            if (this.m_display.AmpVsCarrierGraph.YUnitConversion.IsLinUnit(this.m_display.AmpVsCarrierGraph.YUnitConversion.CurrentUnit))
            {
                this.m_display.AmpVsCarrierGraph.Graticule.XMarginLeft = 62;

            }
            else
            {
                this.m_display.AmpVsCarrierGraph.Graticule.XMarginLeft = 40;
            }
        }

        private void UpdateSideAnnot(int i)
        {
            // For log units, the side label keeps only the number before the first space of the
            // formatted annotation. If there is no space or it comes first, the text is kept
            // whole; linear units always keep the full text.
            string format = this.m_yAnnot.FormattedValue;

            if (this.m_display.AmpVsCarrierGraph.YUnitConversion.IsLogUnit(this.m_display.AmpVsCarrierGraph.YUnitConversion.CurrentUnit))
            {
                int iEndIndex = (int)format.IndexOf(' ');

                if (iEndIndex < format.Length && iEndIndex > 0)
                {
                    // Numbers longer than five characters are cut to five, e.g. "-12.34 dBm"
                    // becomes "-12.3". The regex dot matches any character, so a cut like "10000"
                    // from "10000.00 dBm" matches and is replaced by "0.00".
                    if(iEndIndex > 5)
                    {
                        iEndIndex = 5;

                        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("0.00");

                        if (regex.IsMatch(format.Substring(0, iEndIndex)))
                        {
                            format = "0.00";
                        }
                        else
                        {
                            format = format.Substring(0, iEndIndex);
                        }

                       
                    }
                    else
                    {
                        format = format.Substring(0, iEndIndex);
                    }
                }
            }

            this.m_display.AmpVsCarrierGraph.Graticule.YSideAnnotation[i].FormatedString = format;
        }

        private void SyncScaleType()
        {
        }
    }
    #region YDisplayUnit.cs
    /// <summary>
    /// Converts the measurement's amplitude unit into the graph's unit type, covering log units and
    /// the linear Volt, AMP and Watt units.
    /// </summary>
    public class YDisplayUnit
    {
        public static void Update(IqErrorVsSymbolGraph display, IAmplitudeUnitParameter unit)
        {
            switch (unit.Value)
            {
                case AntennaAmplitudeUnit.dBm:
                    display.YUnitConversion.CurrentUnit = YUnitType.dBm;
                    break;
                case AntennaAmplitudeUnit.dBUV:
                    display.YUnitConversion.CurrentUnit = YUnitType.dBuV;
                    break;
                case AntennaAmplitudeUnit.dBUA:
                    display.YUnitConversion.CurrentUnit = YUnitType.dBuA;
                    break;
                case AntennaAmplitudeUnit.dBmV:
                    display.YUnitConversion.CurrentUnit = YUnitType.dBmV;
                    break;
                case AntennaAmplitudeUnit.dBUApm:
                    display.YUnitConversion.CurrentUnit = YUnitType.dBuApm;
                    break;
                case AntennaAmplitudeUnit.dBG:
                    display.YUnitConversion.CurrentUnit = YUnitType.dBG;
                    break;
                case AntennaAmplitudeUnit.dBUVpm:
                    display.YUnitConversion.CurrentUnit = YUnitType.dBuVpm;
                    break;
                case AntennaAmplitudeUnit.dBpW:
                    display.YUnitConversion.CurrentUnit = YUnitType.dBpW;
                    break;
                case AntennaAmplitudeUnit.dBpT:
                    display.YUnitConversion.CurrentUnit = YUnitType.dBpT;
                    break;
                case AntennaAmplitudeUnit.Volt:
                    display.YUnitConversion.CurrentUnit = YUnitType.V;
                    break;
                case AntennaAmplitudeUnit.AMP:
                    display.YUnitConversion.CurrentUnit = YUnitType.A;
                    break;
                case AntennaAmplitudeUnit.Watt:
                    display.YUnitConversion.CurrentUnit = YUnitType.Watt;
                    break;
                case AntennaAmplitudeUnit.dBMA:
                    display.YUnitConversion.CurrentUnit = YUnitType.dBmA;
                    break;
                // Any other unit leaves the graph's current unit unchanged.
                default:
                    break;
                    
            }
        }
    }
    #endregion
}
