/*
 * Keeps the Y axis of an amplitude-versus-subcarrier graph in step with measurement parameters
 * taken from a shared state dictionary. The constructor fetches the parameters, registers change
 * handlers with an EventConnectionManager, seeds the graph by calling some handlers once, then
 * sets annotation formatting. With normalize off, the reference level comes straight from the
 * reference value parameter. With normalize on, it is derived from the normalize level, the
 * normalize position and the scale per division, the axis switches to dB, side annotations are
 * hidden and autoscaling is locked off. YDisplayUnit maps the selected amplitude unit onto the
 * graph's Y unit type.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.PowerVsTime;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
	public class AnnotYDisplayAdapter
	{
		private EventConnectionManager m_eventConnectionManager;

		private AmpvsFreqControl m_display; // The display (AmpVsCarrierGraph)
		private IAmplitudeParameter m_yAnnot; // The amplitude parameter used to format the output for the Y Annotation
		private IAmplitudeUnitParameter m_yUnit; // The Y output unit
		private IImpedanceParameter m_imp; // The instrument impedance
		/// <summary>
		/// Shared measurement state; besides the fields below, NormStateChanged looks up the
		/// autoscaling and reference position parameters from it by key on each call.
		/// </summary>
		private IDataDictionary m_state;

		// From the measurement state
		private IRelativeAmplitudeParameter m_refLevelUI; // The actual reference value
		private IRelativeAmplitudeParameter m_scalePdiv; // Amplitude per division value
		/// <summary>
		/// The normalize definition is this level, the state below and the graticule division used
		/// as reference position; all three feed UpdateReference.
		/// </summary>
		private IRelativeAmplitudeParameter m_normReflvl;
		private IBooleanParameter m_normState;
		private IIntParameter m_normRefPos;
		/// <summary>
		/// Set to ToNormalize on entering normalize mode and back to None on leaving it.
		/// </summary>
		private IEnumParameter m_adjustAmptdYAxisFlag;

		public AnnotYDisplayAdapter(AmpvsFreqControl display, IDataDictionary state)
		{
			m_display = display;
			m_state = state;
			m_eventConnectionManager = new EventConnectionManager();
			// Order matters: the parameters must be fetched before InitializeEvents registers
			// handlers on them and calls handlers that read their values.
			InitializeDataObjects();
			InitializeEvents();
			InitializeOthers();
		}

		private void InitializeDataObjects()
		{
			// UpdateReference and OnRefLevelUIChanged tolerate a null m_normState, but the other
			// handlers dereference these fields directly, so they rely on each key being present
			// with the requested type.
			m_yUnit = m_state.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
			m_imp = m_state.SafeGet<IImpedanceParameter>("Impedance");
			m_refLevelUI = m_state.SafeGet<IRelativeAmplitudeParameter>("YRefValueLogAMPVsSubcarr");
			m_scalePdiv = m_state.SafeGet<IRelativeAmplitudeParameter>("YScaleDivLogAMPVsSubcarr");
			m_normReflvl = m_state.SafeGet<IRelativeAmplitudeParameter>("NormalizeRefLevel");
			m_normState = m_state.SafeGet<IBooleanParameter>("NormalizeState");
			m_normRefPos = m_state.SafeGet<IIntParameter>("NormalizeRefPosition");
			m_adjustAmptdYAxisFlag = m_state.SafeGet<IEnumParameter>("AdjustNormalizeAmptdYAxisFlag");

			// Annotation parameter that shares the Y unit and impedance objects, formatted to two
			// decimals in dBm.
			m_yAnnot = new AmplitudeParameter();
			m_yAnnot.AmplitudeUnit = m_yUnit;
			m_yAnnot.Impedance = m_imp;
			m_yAnnot.Key = "YAnnotation";
			m_yAnnot.FormatString = "{0:F2} dBm";
		}

		private void InitializeEvents()
		{
			// Registration only; ConnectEvents and DisconnectEvents attach and detach all six
			// handlers as a group through the manager.
			m_eventConnectionManager.Add(m_refLevelUI, OnRefLevelUIChanged);
			m_eventConnectionManager.Add(m_scalePdiv, OnScalePDivChanged);
			m_eventConnectionManager.Add(m_yUnit, OnYUnitChanged);

			m_eventConnectionManager.Add(m_normReflvl, NormReflvlChanged);
			m_eventConnectionManager.Add(m_normState, NormStateChanged);
			m_eventConnectionManager.Add(m_normRefPos, NormRefPosChanged);


			// Called directly so the graph shows the current reference level and scale before any
			// change event arrives; neither handler reads its sender or arguments.
			this.OnRefLevelUIChanged(this, null);
			this.OnScalePDivChanged(this, null);
		}

		private void InitializeOthers()
		{
			m_display.AmpVsCarrierGraph.YRef.UseExternalFormat = false;
			// Lower graph edge is beginning of graticule
			m_display.AmpVsCarrierGraph.Coordinate.YMinLin = 0;

			// Each side annotation is formatted by the graph itself rather than through an
			// external format.
			for (int i = 0; i < m_display.AmpVsCarrierGraph.Graticule.YSideAnnotation.Length; ++i)
			{
				m_display.AmpVsCarrierGraph.Graticule.YSideAnnotation[i].UseExternalFormat = false;
			}

			this.UpdateSideAnnotation(this, null);
		}

		#region IEventConnections Members

		public virtual void ConnectEvents()
		{
			m_eventConnectionManager.ConnectEvents();
		}

		public virtual void DisconnectEvents()
		{
			m_eventConnectionManager.DisconnectEvents();
		}

		#endregion

		// Update the Y reference for the normalize state.  Should be called whenever a normalize definition
		// parameter changes, or if we switch to the normalize state.  This assumes a normalize definition
		// exists, and that the normalize state is true
		private void UpdateReference(object sender, EventArgs e)
		{
			// Returns without touching the graph when the normalize state is missing or off, which
			// lets OnScalePDivChanged call this unconditionally.
			if (m_normState == null)
			{
				return;
			}
			if (!m_normState.Value) // State Off
			{
				return;
			}

			// Calculate normalize reference level
			m_display.AmpVsCarrierGraph.Coordinate.ReferenceLvl = m_normReflvl.Value + (m_display.AmpVsCarrierGraph.Coordinate.YDivision - m_normRefPos.Value) * m_scalePdiv.Value;


			// The reference level is the normalize level plus the divisions between YDivision and
			// the reference position times the scale: level 0, 10 divisions, position 5 and scale
			// 10 give 0 + (10 - 5) * 10 = 50.
			m_display.AmpVsCarrierGraph.RefreshDisplay(RefreshType.Partial);
		}

		private void NormRefPosChanged(object sender, EventArgs e)
		{
			// Ignored while normalize is off; NormStateChanged reapplies the position when
			// normalize is next turned on.
			if (!m_normState.Value) // State Off
			{
				return;
			}

			// Calculate normalize reference position
			m_display.AmpVsCarrierGraph.RefPosSymbols.RefPosition = m_normRefPos.Value;

			// Recomputes the reference level, which depends on the new position.
			UpdateReference(sender, e);
		}

		private void NormReflvlChanged(object sender, EventArgs e)
		{
			if (!m_normState.Value) // State Off
			{
				return;
			}

			// Calculate normalize reference level
			double referenceValue = m_refLevelUI.Value + m_normReflvl.Value;
			// The dotted YRef line shows the UI reference offset by the normalize level, for
			// example -10 plus 3 gives -7, while UpdateReference moves the solid reference level.
			m_display.AmpVsCarrierGraph.YRef.Value = referenceValue;

			UpdateReference(sender, e);
		}

		private void NormStateChanged(object sender, EventArgs e)
		{
			if (m_normState.Value)
			{
				m_display.AmpVsCarrierGraph.Graticule.ShowScalePDiv = true;
				m_display.AmpVsCarrierGraph.Graticule.ShowScalePDivWhenLin = true;
				// Autoscaling is turned off and then disabled, along with the reference position
				// parameter, so both stay fixed until normalize is turned off.
				m_state.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr").Value = false;  // Off
				m_adjustAmptdYAxisFlag.Value = AdjustNormalizeYRefValueEnum.ToNormalize;
				m_state.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr").Enabled = false;  // Off
				m_state.SafeGet<IEnumParameter>("YRefPositionLogAMPVsSubcarr").Enabled = false;

				// in normalize state
				// Calculate normalize reference level
				double referenceValue = m_refLevelUI.Value + m_normReflvl.Value;
				m_display.AmpVsCarrierGraph.YRef.Value = referenceValue;

				for (int i = 0; i < m_display.AmpVsCarrierGraph.Graticule.YSideAnnotation.Length; ++i)
				{
					// Turn off the side annotations since we don't know how they're calculated
					m_display.AmpVsCarrierGraph.Graticule.YSideAnnotation[i].Visible = false;
				}

				// DB means dB relative to the Reference Level.  
				m_display.AmpVsCarrierGraph.YUnitConversion.CurrentUnit = YUnitType.DB;

				// Display Reference Position Symbol
				m_display.AmpVsCarrierGraph.RefPosSymbols.On = true;

				// display reference position once in normalize
				m_display.AmpVsCarrierGraph.RefPosSymbols.RefPosition = m_normRefPos.Value;

				// Runs after the position symbol is set, so the reference level uses the current
				// scale and normalize position.
				UpdateReference(sender, e);
			}
			else
			{
				// Bring back original values
				m_display.AmpVsCarrierGraph.Graticule.ShowScalePDiv = false;
				m_display.AmpVsCarrierGraph.Graticule.ShowScalePDivWhenLin = false;
				// Undoes the normalize branch: re-enables autoscaling and the reference position,
				// clears the flag and turns autoscaling back on.
				m_state.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr").Enabled = true;  // On
				m_state.SafeGet<IEnumParameter>("YRefPositionLogAMPVsSubcarr").Enabled = true;
				m_adjustAmptdYAxisFlag.Value = AdjustNormalizeYRefValueEnum.None;

				m_state.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr").Value = true;  // On
				for (int i = 0; i < m_display.AmpVsCarrierGraph.Graticule.YSideAnnotation.Length; ++i)
				{
					// Turn on the side annotations 
					m_display.AmpVsCarrierGraph.Graticule.YSideAnnotation[i].Visible = true;
				}

				// With m_normState now false, OnRefLevelUIChanged passes its state check and
				// restores the unit and the reference level.
				OnYUnitChanged(this, null);
				OnRefLevelUIChanged(this, null);
				m_display.AmpVsCarrierGraph.RefPosSymbols.On = false;
			}

			// One partial refresh covers both branches.
			m_display.AmpVsCarrierGraph.RefreshDisplay(RefreshType.Partial);
		}

		private void OnYUnitChanged(object sender, EventArgs e)
		{
			// The unit is applied inside OnRefLevelUIChanged through YDisplayUnit, so a unit
			// change made while normalize is on has no effect until normalize is turned off.
			OnRefLevelUIChanged(this, null);
		}

		private void OnScalePDivChanged(object sender, EventArgs e)
		{
			// Scale is applied in both modes; UpdateReference then recomputes the normalize
			// reference level, which depends on the scale.
			m_display.AmpVsCarrierGraph.Coordinate.YScalePerDiv = m_scalePdiv.Value;
			this.UpdateReference(this, null);

			m_display.AmpVsCarrierGraph.RefreshDisplay(RefreshType.Partial);
		}

		private void OnRefLevelUIChanged(object sender, EventArgs e)
		{
			// Acts only when normalize is missing or off; in normalize mode the reference level
			// comes from UpdateReference instead.
			if (m_normState == null || (m_normState != null && !m_normState.Value))   // State Off
			{
				// YRef Solid Line value
				m_display.AmpVsCarrierGraph.Coordinate.ReferenceLvl = m_refLevelUI.Value;

				// YRef Dotted Line value
				YDisplayUnit.Update(m_display.AmpVsCarrierGraph, m_yUnit);
				// Copied after YDisplayUnit.Update has set the graph's current unit, so the dotted
				// line uses the same unit.
				m_display.AmpVsCarrierGraph.YRef.UnitType = m_display.AmpVsCarrierGraph.YUnitConversion.CurrentUnit;
				m_display.AmpVsCarrierGraph.YRef.Value = m_refLevelUI.Value;
				m_display.AmpVsCarrierGraph.RefreshDisplay(RefreshType.Partial);
			}
		}

		private void UpdateSideAnnotation(object sender, EventArgs e)
		{

		}
	}

	/// <summary>
	/// Maps an amplitude unit parameter value onto the graph's Y unit type by setting
	/// YUnitConversion.CurrentUnit.
	/// </summary>
	public class YDisplayUnit
	{
		public static void Update(IqErrorVsSymbolGraph display, IAmplitudeUnitParameter unit)
		{
			switch (unit.Value)
			{
				case AntennaAmplitudeUnit.DBM:
					display.YUnitConversion.CurrentUnit = YUnitType.DBM;
					break;
				case AntennaAmplitudeUnit.W:
					display.YUnitConversion.CurrentUnit = YUnitType.W;
					break;
				case AntennaAmplitudeUnit.V:
					display.YUnitConversion.CurrentUnit = YUnitType.V;
					break;
				case AntennaAmplitudeUnit.DBMV:
					display.YUnitConversion.CurrentUnit = YUnitType.DBMV;
					break;
				case AntennaAmplitudeUnit.DBPW:
					display.YUnitConversion.CurrentUnit = YUnitType.DBPW;
					break;
				case AntennaAmplitudeUnit.DBUV_PER_M:
					display.YUnitConversion.CurrentUnit = YUnitType.DBuVPerM;
					break;
				case AntennaAmplitudeUnit.DBPT:
					display.YUnitConversion.CurrentUnit = YUnitType.DBpT;
					break;
				case AntennaAmplitudeUnit.DBUV:
					display.YUnitConversion.CurrentUnit = YUnitType.DBUV;
					break;
				case AntennaAmplitudeUnit.DBUA_PER_M:
					display.YUnitConversion.CurrentUnit = YUnitType.DBuAPerM;
					break;
				case AntennaAmplitudeUnit.A:
					display.YUnitConversion.CurrentUnit = YUnitType.A;
					break;
				case AntennaAmplitudeUnit.DBUA:
					display.YUnitConversion.CurrentUnit = YUnitType.DBUA;
					break;
				case AntennaAmplitudeUnit.WATT_PER_SQ_M:
					display.YUnitConversion.CurrentUnit = YUnitType.WPerSqM;
					break;
				case AntennaAmplitudeUnit.DBMA:
					display.YUnitConversion.CurrentUnit = YUnitType.DBMA;
					break;
				// RAD, DEG and any value not listed leave the current unit unchanged.
				case AntennaAmplitudeUnit.RAD:
				case AntennaAmplitudeUnit.DEG:
					break;
			}
		}
	}
}
