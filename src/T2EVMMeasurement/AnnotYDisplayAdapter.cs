/*
 * Keeps the Y axis of the amplitude-versus-subcarrier graph in step with the measurement's
 * reference level, scale per division, Y unit and normalize parameters, all read from the shared
 * data dictionary. Handlers registered with an EventConnectionManager push each parameter change
 * into the graph's coordinate, reference and graticule settings and then refresh it. Two modes
 * exist: with normalize off, the reference level and unit drive the axis directly; with normalize
 * on, the reference is derived from the normalize level, reference position and scale, and the
 * graph is forced into dB. The constructor fetches the parameters, registers the handlers, applies
 * the current values once and sets up the graticule annotations.
 */
namespace Agilent.SA.Measurements.T2EVMMeasurement
{
    using System;

    using Agilent.SA.Application;
    using Agilent.SA.Graph;
    using Agilent.SA.Graph.DrawEngine;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Types;

    using Keysight.SA.Data;

    using EventHandler = System.EventHandler;

    public class AnnotYDisplayAdapter
    {
        /// <summary>
        /// Holds every parameter subscription made in InitializeEvents, so ConnectEvents and
        /// DisconnectEvents can switch all of them as a group.
        /// </summary>
        private EventConnectionManager m_eventConnectionManager;

        private AmpvsFreqControl m_display;
        
		/// <summary>
		/// Built locally rather than taken from m_state, but shares the state's Y unit and
		/// impedance parameters so it follows them.
		/// </summary>
		private IAmplitudeParameter m_yAnnot;
        private IAmplitudeUnitParameter m_yUnit;
		
		private IImpedanceParameter m_imp;

		private IDataDictionary m_state;
		
		private IRelativeAmplitudeParameter m_refLevelUI;

		private IRelativeAmplitudeParameter m_scalePdiv;
		private IRelativeAmplitudeParameter m_normReflvl;
		private IBooleanParameter m_normState;
		private IIntParameter m_normRefPos;
        /// <summary>
        /// Written by NormStateChanged on each normalize toggle but never subscribed to, so changes
        /// to it from elsewhere do not reach this adapter.
        /// </summary>
        private IEnumParameter m_adjustAmptdYAxisFlag;
        

		/// <summary>
		/// The order is required: the event and display setup both read the fields that
		/// InitializeDataObjects fills.
		/// </summary>
		public AnnotYDisplayAdapter(AmpvsFreqControl display, IDataDictionary state)
		{
			m_display = display;
			m_state = state;
	        m_eventConnectionManager = new EventConnectionManager();
			InitializeDataObjects();
			InitializeEvents();
			InitializeOthers();
		}

        /// <summary>
        /// Each SafeGet looks up a parameter by its dictionary key, so these keys must match the
        /// names the measurement registers.
        /// </summary>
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
            m_yAnnot = new AmplitudeParameter();
            m_yAnnot.AmplitudeUnit = m_yUnit;
            m_yAnnot.Impedance = m_imp;
            m_yAnnot.Key = "YAnnotation";
            m_yAnnot.FormatString = "{0:F2} dBm";
        }

        /// <summary>
        /// Registers handlers through the manager, then runs the reference-level and scale handlers
        /// once so the graph shows the current values before any change event arrives.
        /// </summary>
        private void InitializeEvents()
        {
            m_eventConnectionManager.Add(m_refLevelUI, OnRefLevelUIChanged);
            m_eventConnectionManager.Add(m_scalePdiv, OnScalePDivChanged);
            m_eventConnectionManager.Add(m_yUnit, OnYUnitChanged);
            m_eventConnectionManager.Add(m_normReflvl, NormReflvlChanged);
            m_eventConnectionManager.Add(m_normState, NormStateChanged);
            m_eventConnectionManager.Add(m_normRefPos, NormRefPosChanged);

			OnRefLevelUIChanged(this, null);
			OnScalePDivChanged(this, null);
        }

        /// <summary>
        /// Turns off external formatting on the reference and on every side annotation, and pins
        /// the linear Y minimum to 0.
        /// </summary>
        private void InitializeOthers()
        {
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
            this.m_eventConnectionManager.ConnectEvents();
        }

        public virtual void DisconnectEvents()
        {
            this.m_eventConnectionManager.DisconnectEvents();
        }

        /// <summary>
        /// Applies only while normalize is on; otherwise ReferenceLvl stays under
        /// OnRefLevelUIChanged. Example: normalize level 0, 10 divisions, reference position 8 and
        /// 2 per division give 0 + (10 − 8) × 2 = 4.
        /// </summary>
        private void UpdateReference(object sender, EventArgs e)
        {
            if (this.m_normState == null)
            {
                return;
            }

            if (this.m_normState.Value == false)
            {
                return;
            }

            this.m_display.AmpVsCarrierGraph.Coordinate.ReferenceLvl = this.m_normReflvl.Value + (this.m_display.AmpVsCarrierGraph.Coordinate.YDivision - this.m_normRefPos.Value) * this.m_scalePdiv.Value;
            this.m_display.AmpVsCarrierGraph.RefreshDisplay(RefreshType.UpdateContentsOnly);
        }

        /// <summary>
        /// Moves the reference-position marker, then recomputes ReferenceLvl, because the position
        /// is one of its inputs.
        /// </summary>
        private void NormRefPosChanged(object sender, EventArgs e)
        {
            if (this.m_normState.Value == false)
            {
                return;
            }

            this.m_display.AmpVsCarrierGraph.RefPosSymbols.RefPosition = this.m_normRefPos.Value;
            this.UpdateReference(sender, e);
        }

        /// <summary>
        /// The displayed reference is the user reference level plus the normalize level, e.g. 10 +
        /// (−3) = 7; ReferenceLvl is then recomputed from the normalize inputs.
        /// </summary>
        private void NormReflvlChanged(object sender, EventArgs e)
        {
            if (this.m_normState.Value == false)
            {
                return;
            }
            
            double val = this.m_refLevelUI.Value + this.m_normReflvl.Value;
            this.m_display.AmpVsCarrierGraph.YRef.Value = val;
            this.UpdateReference(sender, e);            
        }

        /// <summary>
        /// Switches between the two axis modes and refreshes once at the end.
        /// </summary>
        private void NormStateChanged(object sender, EventArgs e)
        {
            if (this.m_normState.Value)
            {
                this.m_display.AmpVsCarrierGraph.Graticule.ShowScalePDiv = true;
                this.m_display.AmpVsCarrierGraph.Graticule.ShowScalePDivWhenLin = true;

                // Auto scaling is set false before it is disabled, and NoAdjust is stored, so the
                // normalized axis is not rescaled while normalize is on.
                this.m_state.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr").Value = false;
                this.m_adjustAmptdYAxisFlag.Value = AdjustNormalizeYRefValueEnum.NoAdjust;

                this.m_state.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr").Enabled = false;
                this.m_state.SafeGet<IEnumParameter>("YRefPositionLogAMPVsSubcarr").Enabled = false;

                double val = this.m_refLevelUI.Value + this.m_normReflvl.Value;
                this.m_display.AmpVsCarrierGraph.YRef.Value = val;

                // Side annotations are hidden while normalized, and the reference-position symbol
                // is shown at the normalize position instead.
                for (int i = 0; i < this.m_display.AmpVsCarrierGraph.Graticule.YSideAnnotation.Length; i++)
                {
                    this.m_display.AmpVsCarrierGraph.Graticule.YSideAnnotation[i].Visible = false;
                }

                // disable dBmV and dBuV, but do not change the unit for SCPI
                this.m_display.AmpVsCarrierGraph.YUnitConversion.CurrentUnit = YUnitType.dB; // dB

                this.m_display.AmpVsCarrierGraph.RefPosSymbols.On = true;
                this.m_display.AmpVsCarrierGraph.RefPosSymbols.RefPosition = this.m_normRefPos.Value;

                // Runs last, after the dB unit and reference position are set, so the derived
                // ReferenceLvl uses the current scale and position.
                this.UpdateReference(sender, e);
            }
            else
            {
                this.m_display.AmpVsCarrierGraph.Graticule.ShowScalePDiv = false;
                this.m_display.AmpVsCarrierGraph.Graticule.ShowScalePDivWhenLin = false;

                // Reverses the normalize-on steps: the controls are enabled again, the adjust flag
                // and auto scaling are restored, and the annotations are shown.
                this.m_state.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr").Enabled = true;
                this.m_state.SafeGet<IEnumParameter>("YRefPositionLogAMPVsSubcarr").Enabled = true;

                this.m_adjustAmptdYAxisFlag.Value = AdjustNormalizeYRefValueEnum.AdjustToTopGraticuleLine;
                this.m_state.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr").Value = true;

                for (int i = 0; i < this.m_display.AmpVsCarrierGraph.Graticule.YSideAnnotation.Length; i++)
                {
                    this.m_display.AmpVsCarrierGraph.Graticule.YSideAnnotation[i].Visible = true;
                }

                // Called only after the state has gone false, because OnRefLevelUIChanged does
                // nothing while normalize is on; it restores the user's unit in place of the
                // forced dB.
                this.OnYUnitChanged(this, null);
                this.OnRefLevelUIChanged(this, null);
                this.m_display.AmpVsCarrierGraph.RefPosSymbols.On = false;
            }

            this.m_display.AmpVsCarrierGraph.RefreshDisplay(RefreshType.UpdateContentsOnly);
        }

        /// <summary>
        /// The unit affects how the reference is shown, so a unit change simply reruns the
        /// reference-level update.
        /// </summary>
        private void OnYUnitChanged(object sender, EventArgs e)
        {
            this.OnRefLevelUIChanged(this, null);
        }

        /// <summary>
        /// The scale per division always reaches the graph, but UpdateReference only acts in
        /// normalize mode, where the scale feeds the derived ReferenceLvl.
        /// </summary>
        private void OnScalePDivChanged(object sender, EventArgs e)
        {
            this.m_display.AmpVsCarrierGraph.Coordinate.YScalePerDiv = this.m_scalePdiv.Value;
            this.UpdateReference(this, null);
            
            m_display.AmpVsCarrierGraph.RefreshDisplay(RefreshType.UpdateContentsOnly);
        }

        private void OnRefLevelUIChanged(object sender, EventArgs e)
        {
            //the YRef value is telling PLA GraphControl how the Y axis data is going to display.
            //this method is called when a user changes the display unit and or value.

            if (this.m_normState is null || (this.m_normState != null && this.m_normState.Value == false))
            {
                // Each step here writes straight to the graph, without the normalize offset.
                this.m_display.AmpVsCarrierGraph.Coordinate.ReferenceLvl = this.m_refLevelUI.Value;

                // Must run before the next line, which copies the unit this call has just chosen
                // onto the reference.
                YDisplayUnit.Update(this.m_display.AmpVsCarrierGraph, this.m_yUnit);

                this.m_display.AmpVsCarrierGraph.YRef.UnitType = this.m_display.AmpVsCarrierGraph.YUnitConversion.CurrentUnit;

                this.m_display.AmpVsCarrierGraph.YRef.Value = this.m_refLevelUI.Value;
                this.m_display.AmpVsCarrierGraph.RefreshDisplay(RefreshType.UpdateContentsOnly);
            }
        }

        private void UpdateSideAnnotation(object sender, EventArgs e)
        {
        }


        private void UpdateYAnnotFormat(IAmplitudeParameter ampParm)
        {
            if (m_display.AmpVsCarrierGraph.YUnitConversion.IsLinUnit(m_display.AmpVsCarrierGraph.YUnitConversion.CurrentUnit))
            {
                m_display.AmpVsCarrierGraph.Graticule.XMarginLeft = 62;
            }
            else
            {
                m_display.AmpVsCarrierGraph.Graticule.XMarginLeft = 40;
            }
        }

        private void UpdateSideAnnot(int i)
        {
            string text = m_yAnnot.FormattedValue;

            if (m_display.AmpVsCarrierGraph.YUnitConversion.IsLogUnit(m_display.AmpVsCarrierGraph.YUnitConversion.CurrentUnit))
            {
                int idx = text.IndexOf(' ');
                if (idx < text.Length && idx > 0)
                {
                    // -109.999 dBm
                    if (idx > 5)
                    {
                        idx = 5;
                        System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("0.00");
                        if (re.IsMatch(text.Substring(0, idx)))
                        {
                            text = "0.00";
                        }
                        else
                        {
                            text = text.Substring(0, idx);

                        }
                    }
                    else
                    {
                        text = text.Substring(0, idx);
                    }
                }
            }

            
            m_display.AmpVsCarrierGraph.Graticule.YSideAnnotation[i].FormatedString = text;
        }

        private void SyncScaleType()
        {
        }
	}
}
