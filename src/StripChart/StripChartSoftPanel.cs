/*
 * Defines the strip chart's soft panels and its measurement bar. The view panel binds an On/Off
 * expand-meter key to a boolean parameter. The X-scale panel binds reference value, scale per
 * division and maximum duration keys to time parameters, and its Full Scale key runs a callback
 * stored in the data dictionary. The measurement bar fetches its EMC standard, attenuation and
 * continuous-mode parameters in InitializeDataObject and subscribes only to the ones it found. Its
 * cells are filled first in InitializeCells and then kept current by the change handlers.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Runtime;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Graph.DrawEngine;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls.Resources;
using Agilent.SA.AppCommon;
using Agilent.SA.Graph;
using Agilent.SA.Types;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.CommonHardware;
using Agilent.SA.FrameworkEngine;
using Agilent.SA.Dsp;


using Agilent.SA.Vsa.StripChart.Presentation;
using Agilent.SA.Vsa;
using Agilent.SA.Vsa.StripChart;

using Agilent.SA.Exceptions;
using Agilent.SAPhysics;
using Names = Agilent.SA.Names;
using Agilent.SA.ServiceInterface;

using Agilent.SA.GraphSupport;

namespace Agilent.SA.Measurements.StripChart
{
	#region Soft Panels

	#region ViewDisplayPanel
	class ViewDisplayPanelInfo : Agilent.SA.Application.ViewDisplayPanelInfo
	{

		#region Variables
		protected IRotarySoftKeyInfo m_expandMeter;
		protected StripChartViewContainer m_vc;
		#endregion Variables

		#region Initialization
		public ViewDisplayPanelInfo(IDataDictionary data, params object[] args)
			: base(data, args)
		{
			Name = "ViewDisplayPanel";

			Title = SoftpanelResources.ViewDisplayTitle;
			// args must hold at least one element that is a StripChartViewContainer; an empty
			// array throws and any other type fails the cast.
			m_vc = (StripChartViewContainer)args[0];
			HelpContext = 32467;
			// Expand Display (tablet) key
			m_expandMeter = this.AddRotaryKey(RotaryStyle.OneOfNState, SoftpanelResources.ExpandMeters);
			m_expandMeter.Position = 1;
			m_expandMeter.HelpContext = 32477;
			m_expandMeter.AddElement(SoftpanelResources.On, true); // 0
			m_expandMeter.AddElement(SoftpanelResources.Off, false); // 1
			// Element 0 (On) maps to true and element 1 (Off) to false, so the key shows the
			// ExpandMeter parameter's current value.
			m_expandMeter.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.ExpandMeter);
			

		}
		#endregion Initialization
	}
	#endregion ViewDisplayPanel

	#region XScalePanelInfo

	public class XScalePanelInfo : SoftPanelInfo
	{
		protected IActiveFunctionSoftKeyInfo m_refValue;
		protected IActiveFunctionSoftKeyInfo m_scalePerDiv;
		protected IActiveFunctionSoftKeyInfo m_schMaxDuration;
		protected IImmediateActionSoftKeyInfo m_fullScale;

		#region Initialization

		public XScalePanelInfo(IDataDictionary data, params object[] args)
			: base(data, args)
		{
			Name = "XScalePanel";
			Title = SoftpanelResources.XScaleTitle;

			HelpContext = 32451;
			m_refValue = this.AddActiveFunctionKey(ActiveFunctionStyle.LabelOnly, SoftpanelResources.RefValue);
			// The cast uses as, so a parameter under this name that is not a time parameter leaves
			// the key with a null data parameter.
			m_refValue.SelectedDataParameter = _dataDictionary[NameStrings.XRefLevel] as ITimeParameter;
			m_refValue.KeyState = SoftKeyStates.ENABLED;
			m_refValue.HelpContext = 32452; // help context 32452
			m_refValue.Position = 0;

			m_scalePerDiv = this.AddActiveFunctionKey(ActiveFunctionStyle.LabelOnly, SoftpanelResources.ScalePerDiv);
			m_scalePerDiv.SelectedDataParameter = _dataDictionary[NameStrings.XScalePerDiv] as ITimeParameter;
			m_scalePerDiv.KeyState = SoftKeyStates.ENABLED;
			m_scalePerDiv.HelpContext = 32453; // help context 32453
			m_scalePerDiv.Position = 1;

			m_schMaxDuration = this.AddActiveFunctionKey(ActiveFunctionStyle.LabelSoftkeyXml, SoftpanelResources.StripChartMaxDuration);
			m_schMaxDuration.SelectedDataParameter = _dataDictionary[NameStrings.SchMaxDuration] as ITimeParameter;
			m_schMaxDuration.KeyState = SoftKeyStates.ENABLED;
			m_schMaxDuration.HelpContext = 32470;
			m_schMaxDuration.Position = 2;

			// Full Scale key
			m_fullScale = this.AddImmediateActionKey(ImmediateActionStyle.LabelOnly, SoftpanelResources.FullScale);
			m_fullScale.HelpContext = 32471;
			m_fullScale.Position = 3;
			// Positions 0 to 3 put the four keys in the same order in which they are added.
			m_fullScale.Click = new EventHandler(OnFullScaleClick);

			// The reference value key starts out as the active function when the panel opens.
			ActiveFunction = m_refValue;
		}

		#endregion Initialization
		#region Event handlers
		private void OnFullScaleClick(object sender, EventArgs e)
		{
			// The click does nothing when the dictionary has no FullScale action or the action has
			// no callback; otherwise the delegate is invoked with no arguments.
			Keysight.SA.Data.ImmediateAction i = _dataDictionary.SafeGet<Keysight.SA.Data.ImmediateAction>(NameStrings.FullScale);
			if (i != null && i.CallbackDelegate != null) {
				i.CallbackDelegate.DynamicInvoke();
			}
		}
		#endregion Event handlers

	}

	#endregion XScalePanelInfo

	#endregion Soft Panels

	#region Measurement bar

	[System.ComponentModel.DesignerCategory("")]
	class StripChartMeasBar : CommonMeasBar
	{

		#region Variables
		Keysight.SA.Data.IEnumParameter m_emcStandard;
		Keysight.SA.Data.IRelativeAmplitudeParameter m_atten;
		Keysight.SA.Data.IBooleanParameter m_stripChartCont;
		#endregion Variables

		#region Initialization

		public StripChartMeasBar(Agilent.SA.Application.IMeasurement parentMeas, bool enableRadioStandard, bool useExtGainBitMs, bool chFreq, bool enableRadioDevice)
			: base(parentMeas, enableRadioStandard, useExtGainBitMs, chFreq, enableRadioDevice, true)
		{
			// The last argument passed to the base constructor is always true; the
			// centre-frequency cell label is replaced by a shorter prefix.
			this.m_centerFreqText = "Freq: ";
		}

		protected override void InitializeDataObject()
		{
			base.InitializeDataObject();
			m_emcStandard = DataDictionary[Names.EmcStandard] as Keysight.SA.Data.IEnumParameter;
			// The attenuation parameter is fetched by a literal name, while the other two use name
			// constants.
			m_atten = DataDictionary.SafeGet<Keysight.SA.Data.IRelativeAmplitudeParameter>("Mechanical Atten");
			m_stripChartCont = DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrings.StripChartCont);

		}

		public override void InitializeValueChangedEvents(EventConnectionManager eventConnectManager)
		{
			base.InitializeValueChangedEvents(eventConnectManager);
			// Handlers are attached only to parameters that were found, so a missing EMC standard
			// or attenuation parameter does not break event wiring.
			if (m_emcStandard != null) {
				eventConnectManager.Add(m_emcStandard, OnEmcStandard_ValueChanged);
			}
			if (m_atten != null) {
				eventConnectManager.Add(m_atten, OnAtten_ValueChanged);
			}
		}

		protected override void InitializeCells()
		{
			base.InitializeCells();

			// Bold font for the EMC standard
			CellA1Style = FontStyle.Bold;
			// The initial cell text is the parameter value's ToString result, while later changes
			// go through the mapping in OnEmcStandard_ValueChanged.
			CellA1 = m_emcStandard.Value.ToString();
		}

		protected override void OnIFGain_ValueChanged(object sender, EventArgs e)
		{
			base.OnIFGain_ValueChanged(sender, e);
			// The base handler runs first and this cell is then cleared, so the strip chart shows
			// nothing in B3 for IF gain.
			CellB3 = "";
		}
		protected override void AttenChanged(object sender, EventArgs e)
		{
			base.AttenChanged (sender, e);
			// Fill Atten value
			CellG0 = "Atten: " + m_atten.Value.ToString() + " dB";
		}
		#endregion Initialization
		#region Paint
		
		protected override void OnPaint(PaintEventArgs e)
		{
			// This is set before the base paint so the base draws with the current mode:
			// continuous on gives false, continuous off gives true.
			_showsingle = (Boolean) (!m_stripChartCont.Value);
			base.OnPaint(e);
		}

		#endregion Paint
		#region Event Handlers

		protected void OnAtten_ValueChanged(object sender, EventArgs e)
		{
			// Fill Atten value
			CellG0 = "Atten: " + m_atten.Value.ToString() + " dB";
		}


		protected void OnEmcStandard_ValueChanged(object sender, EventArgs e)
		{
			// Cispr, Mil and None get fixed labels; any other value leaves CellA1 as it was.
			switch((Agilent.SA.Types.EmcStandard)m_emcStandard.Value)
			{
				case Agilent.SA.Types.EmcStandard.Cispr:
					CellA1 = "CISPR";	
					break;
				case Agilent.SA.Types.EmcStandard.Mil:
					CellA1 = "MIL";	
					break;
				case Agilent.SA.Types.EmcStandard.None:
					CellA1 = "";	
					break;
				default:
					break;
			}
		}

		#endregion Event Handlers
	}
	#endregion Measurement bar
}
