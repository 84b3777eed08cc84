/*
 * Builds the X Scale soft panel with four keys: Ref Value, Scale/Div, Ref Position and Auto
 * Scaling. It points all four at the parameter set of whichever symbol graph is in focus. The
 * constructor looks up five parameter sets, one for each graph, and each set holds a scale per
 * division, a reference value, a reference position and an auto-scale flag. SetContextXScaling
 * chooses a set from the view switch, the radio device and the current window of the measurement
 * view container. It then rebinds the keys and their help numbers. The handlers for view and radio
 * device changes both rerun that selection.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.TraceMath.Core;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MarkerSupport;
using Agilent.SA.TraceMath.Core.OutputFunctions;
using Agilent.SA.TraceMath.Core.Settings;
using Agilent.SA.TraceMath.UI;
using Agilent.SA.Measurements.CodeDomainCdma2k.Resources;
using Agilent.SA.Measurements.Captures;
using Agilent.SA.TraceMath.Core.DataFlow;
using Agilent.SA.Types;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
	//class to set up the softpanel and the softkeys for X scale parameters
	internal class XScalePanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// These are the four keys shown on the panel, and SetContextXScaling rebinds all four at
		/// once.
		/// </summary>
		private IActiveFunctionSoftKeyInfo m_keyRefValue;
		private IActiveFunctionSoftKeyInfo m_keyScaleDiv;	 
		private IRotarySoftKeyInfo m_keyAutoScaling;
		private IRotarySoftKeyInfo m_keyRefPosition;		
		/// <summary>
		/// The view switch picks the result view, and the radio device decides whether the downlink
		/// or uplink view class must match. The view container supplies the current view and window
		/// that SetContextXScaling inspects.
		/// </summary>
		IEnumParameter _viewSwitch;
		IEnumParameter<RadioDevice> _radioDevice;
		CdpCdma2kViewContainer _theMeasView;		
		/// <summary>
		/// Each name below is built by joining a prefix (XScaleDiv, XScaleRef, XScaleRefPos,
		/// XScaleAuto) with a graph suffix. This gives four parameters for each of the five graphs:
		/// magnitude error, phase error, EVM, and two symbol power graphs.
		/// </summary>
		IDoubleParameter m_xScaleDivMagError;
		IDoubleParameter m_xScaleDivPhaseError;
		IDoubleParameter m_xScaleDivSymbolEvm;
		IDoubleParameter m_xScaleDivSymbolPower1;
		IDoubleParameter m_xScaleDivSymbolPower2;
		IDoubleParameter m_xScaleRefMagError;
		IDoubleParameter m_xScaleRefPhaseError;
		IDoubleParameter m_xScaleRefSymbolEvm;
		IDoubleParameter m_xScaleRefSymbolPower1;
		IDoubleParameter m_xScaleRefSymbolPower2;
		IEnumParameter m_xScaleRefPosMagError;
		IEnumParameter m_xScaleRefPosPhaseError;
		IEnumParameter m_xScaleRefPosSymbolEvm;
		IEnumParameter m_xScaleRefPosSymbolPower1;
		IEnumParameter m_xScaleRefPosSymbolPower2;
		IBooleanParameter m_xScaleAutoMagError;
		IBooleanParameter m_xScaleAutoPhaseError;
		IBooleanParameter m_xScaleAutoSymbolEvm;
		IBooleanParameter m_xScaleAutoSymbolPower1;
		IBooleanParameter m_xScaleAutoSymbolPower2;


		public XScalePanelInfo(IDataDictionary data, CdpCdma2kViewContainer view)
			: base(data, new object[] { data, view })
		{
			_viewSwitch = data.SafeGet<IEnumParameter>(NameStrings.ViewSwitch);
			_radioDevice = data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
			_theMeasView = view;

			// All parameters are fetched before AddKeys because AddKeys ends by calling
			// SetContextXScaling, which binds the keys to them. The view switch and the view
			// container are likewise assigned first because that call reads both.
			m_xScaleDivMagError = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleDiv + DisplayNameStrings.MagErrorInSymbol);
			m_xScaleDivPhaseError = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleDiv + DisplayNameStrings.PhaseErrorInSymbol);
			m_xScaleDivSymbolEvm = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleDiv + DisplayNameStrings.EvmInSymbol);
			m_xScaleDivSymbolPower1 = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleDiv + DisplayNameStrings.SymbolPower1);
            m_xScaleDivSymbolPower2 = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleDiv + DisplayNameStrings.SymbolPower2);
			m_xScaleRefMagError = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleRef + DisplayNameStrings.MagErrorInSymbol);
			m_xScaleRefPhaseError = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleRef + DisplayNameStrings.PhaseErrorInSymbol);
			m_xScaleRefSymbolEvm = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleRef + DisplayNameStrings.EvmInSymbol);
			m_xScaleRefSymbolPower1 = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleRef + DisplayNameStrings.SymbolPower1);
			m_xScaleRefSymbolPower2 = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleRef + DisplayNameStrings.SymbolPower2);

			m_xScaleRefPosMagError = _dataDictionary.SafeGet<IEnumParameter>(DisplayNameStrings.XScaleRefPos+ DisplayNameStrings.MagErrorInSymbol);
			m_xScaleRefPosPhaseError = _dataDictionary.SafeGet<IEnumParameter>(DisplayNameStrings.XScaleRefPos + DisplayNameStrings.PhaseErrorInSymbol);
			m_xScaleRefPosSymbolEvm = _dataDictionary.SafeGet<IEnumParameter>(DisplayNameStrings.XScaleRefPos + DisplayNameStrings.EvmInSymbol);
			m_xScaleRefPosSymbolPower1 = _dataDictionary.SafeGet<IEnumParameter>(DisplayNameStrings.XScaleRefPos + DisplayNameStrings.SymbolPower1);
			m_xScaleRefPosSymbolPower2 = _dataDictionary.SafeGet<IEnumParameter>(DisplayNameStrings.XScaleRefPos + DisplayNameStrings.SymbolPower2);

			m_xScaleAutoMagError = _dataDictionary.SafeGet<IBooleanParameter>(DisplayNameStrings.XScaleAuto + DisplayNameStrings.MagErrorInSymbol);
			m_xScaleAutoPhaseError = _dataDictionary.SafeGet<IBooleanParameter>(DisplayNameStrings.XScaleAuto + DisplayNameStrings.PhaseErrorInSymbol);
			m_xScaleAutoSymbolEvm = _dataDictionary.SafeGet<IBooleanParameter>(DisplayNameStrings.XScaleAuto + DisplayNameStrings.EvmInSymbol);
			m_xScaleAutoSymbolPower1 = _dataDictionary.SafeGet<IBooleanParameter>(DisplayNameStrings.XScaleAuto + DisplayNameStrings.SymbolPower1);
			m_xScaleAutoSymbolPower2 = _dataDictionary.SafeGet<IBooleanParameter>(DisplayNameStrings.XScaleAuto + DisplayNameStrings.SymbolPower2);

			AddKeys();

			// A change of view or of radio device can each change which graph set applies, so both
			// events lead to the same rebinding.
			AddEventInfo(_viewSwitch, new EventHandler(OnViewSwitch), "AfterValueChanged", true);
            AddEventInfo(_radioDevice, new EventHandler(OnRadioDeviceChanged), "AfterValueChanged", true);
            
		}

        void OnRadioDeviceChanged(object sender, EventArgs e)
        {
            SetContextXScaling();
        }

		void OnViewSwitch(object sender, EventArgs e)
		{
			SetContextXScaling();
		}
        /// <summary>
        /// True only when the radio device parameter equals Base; it decides between the downlink
        /// and uplink view classes in SetContextXScaling.
        /// </summary>
        bool IsBase() 
        {
            if (_radioDevice.Value == RadioDevice.Base)
            {
                return true;
            }
            return false;
        }

		private void AddKeys()
		{
			// first, setup the photo panel captions
			Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.XScale;
			Name = "_xscale";

			// The field, still unassigned here, is handed to the factory, and the created key is
			// stored back into it.
			m_keyRefValue = SoftKeyInfoFactory.CreateInstance(m_keyRefValue);
			m_keyRefValue.Name = "m_keyRefValue";
			m_keyRefValue.ButtonStyle = ActiveFunctionStyle.AuxiliaryMarkerValue;
			m_keyRefValue.LabelText1 = "Ref Value";
			Add(m_keyRefValue);

			m_keyScaleDiv = SoftKeyInfoFactory.CreateInstance(m_keyScaleDiv);
			m_keyScaleDiv.Name = "m_keyScaleDiv";
			m_keyScaleDiv.ButtonStyle = ActiveFunctionStyle.AuxiliaryMarkerValue;
			m_keyScaleDiv.LabelText1 = "Scale/Div";
			Add(m_keyScaleDiv);

			m_keyRefPosition = SoftKeyInfoFactory.CreateInstance(m_keyRefPosition);
			m_keyRefPosition.Name = "m_keyRefPosition";
			m_keyRefPosition.ButtonStyle = RotaryStyle.Rotary;
			m_keyRefPosition.LabelText1 = "Ref Position";
			// Each label maps to an XRefPosition value, and the key writes the chosen value into
			// whichever enum parameter is currently bound to it.
			m_keyRefPosition.AddElement("Left", XRefPosition.Left);
			m_keyRefPosition.AddElement("Ctr", XRefPosition.Center);
			m_keyRefPosition.AddElement("Right", XRefPosition.Right);
			Add(m_keyRefPosition);

			m_keyAutoScaling = SoftKeyInfoFactory.CreateInstance(m_keyAutoScaling);
			m_keyAutoScaling.Name = "m_keyAutoScaling";
			m_keyAutoScaling.ButtonStyle = RotaryStyle.OnOffButtonWithContext;
			m_keyAutoScaling.LabelText1 = "Auto Scaling";            
			// This is a two-state On/Off key that SetContextXScaling later binds to one of the
			// auto-scale boolean parameters.
			m_keyAutoScaling.AddElement("On", "Off");
			Add(m_keyAutoScaling);

			// These help numbers are defaults, and each graph binding raises them by one to five.
			// For example, Ref Value goes from 26154 to 26155 for magnitude error and up to 26159
			// for the second symbol power graph, and Auto Scaling goes from 26172 to 26173 through
			// 26177.
			HelpContext = 26151;
			m_keyRefValue.HelpContext = 26154;
			m_keyScaleDiv.HelpContext = 26160;
			m_keyRefPosition.HelpContext = 26166;
			m_keyAutoScaling.HelpContext = 26172;        
			// The keys get their first binding here, before any change event has fired.
			SetContextXScaling();
		}
        

		internal void SetContextXScaling()
		{
			// Only the IqError, IqSymbolPolar and DemodBits views are handled. For any other view,
			// and for a window that matches no branch, the keys keep the binding and help numbers
			// they already had.
			ViewSelect viewSwitchCtxt = (ViewSelect)_viewSwitch.Value;
			ResultsView parentView = _theMeasView.CurrentView as ResultsView;
            switch (viewSwitchCtxt)
			{
				case ViewSelect.IqError:
					// The as cast gives null when the current view is not an IqErrorView, which
					// makes all three branches fail and leaves the keys unchanged.
					IqErrorView iqErrorViewMag = _theMeasView.CurrentView as IqErrorView;
					// The branches are tested in order against the magnitude error, phase error
					// and EVM graphs, and the first match binds that graph's set.
					if (iqErrorViewMag != null && iqErrorViewMag.CurrentWindow == iqErrorViewMag.MagErrorVsSymbolGraph)
					{
						m_keyRefValue.SelectedDataParameter = m_xScaleRefMagError;                        
						m_keyScaleDiv.SelectedDataParameter = m_xScaleDivMagError;
						m_keyRefPosition.SelectedEnumParameter = m_xScaleRefPosMagError;
						m_keyAutoScaling.SelectedBooleanParameter = m_xScaleAutoMagError;
                        m_keyRefValue.HelpContext = 26155;
                        m_keyScaleDiv.HelpContext = 26161;
                        m_keyRefPosition.HelpContext = 26167;
                        m_keyAutoScaling.HelpContext = 26173;
					}
					else if (iqErrorViewMag != null && iqErrorViewMag.CurrentWindow == iqErrorViewMag.PhaseErrorVsSymbolGraph)
					{
						m_keyRefValue.SelectedDataParameter = m_xScaleRefPhaseError;                        
						m_keyScaleDiv.SelectedDataParameter = m_xScaleDivPhaseError;
						m_keyRefPosition.SelectedEnumParameter = m_xScaleRefPosPhaseError;
						m_keyAutoScaling.SelectedBooleanParameter = m_xScaleAutoPhaseError;
                        m_keyRefValue.HelpContext = 26156;
                        m_keyScaleDiv.HelpContext = 26162;
                        m_keyRefPosition.HelpContext = 26168;
                        m_keyAutoScaling.HelpContext = 26174;
					}
					else if (iqErrorViewMag != null && iqErrorViewMag.CurrentWindow == iqErrorViewMag.EvmVsSymbolGraph)
					{
						m_keyRefValue.SelectedDataParameter = m_xScaleRefSymbolEvm;                        
						m_keyScaleDiv.SelectedDataParameter = m_xScaleDivSymbolEvm;
						m_keyRefPosition.SelectedEnumParameter = m_xScaleRefPosSymbolEvm;
						m_keyAutoScaling.SelectedBooleanParameter = m_xScaleAutoSymbolEvm;
                        m_keyRefValue.HelpContext = 26157;
                        m_keyScaleDiv.HelpContext = 26163;
                        m_keyRefPosition.HelpContext = 26169;
                        m_keyAutoScaling.HelpContext = 26175;
					}
					break;
				case ViewSelect.IqSymbolPolar:
                    // Both casts are tried, and IsBase decides which one has to match. Because &&
                    // binds tighter than ||, the condition reads as a base device with the
                    // downlink view showing its symbol power graph, or a non-base device with the
                    // uplink view showing its symbol power graph.
                    IqSymbolPolarViewDownlink iqSymbolViewCdmaDown = _theMeasView.CurrentView as IqSymbolPolarViewDownlink;
                    IqSymbolPolarViewUplink iqSymbolViewCdmaUp = _theMeasView.CurrentView as IqSymbolPolarViewUplink;
                    if (IsBase() && iqSymbolViewCdmaDown != null && iqSymbolViewCdmaDown.CurrentWindow == iqSymbolViewCdmaDown.SymbolPowerGraph ||
                        !IsBase() && iqSymbolViewCdmaUp != null && iqSymbolViewCdmaUp.CurrentWindow == iqSymbolViewCdmaUp.SymbolPowerGraph)
					{
						// The polar view uses the first symbol power set, while DemodBits uses the
						// second.
						m_keyRefValue.SelectedDataParameter = m_xScaleRefSymbolPower1;                        
						m_keyScaleDiv.SelectedDataParameter = m_xScaleDivSymbolPower1;
						m_keyRefPosition.SelectedEnumParameter = m_xScaleRefPosSymbolPower1;
						m_keyAutoScaling.SelectedBooleanParameter = m_xScaleAutoSymbolPower1;
                        m_keyRefValue.HelpContext = 26158;
                        m_keyScaleDiv.HelpContext = 26164;
                        m_keyRefPosition.HelpContext = 26170;
                        m_keyAutoScaling.HelpContext = 26176;
					}
					break;
				case ViewSelect.DemodBits:
                    // This uses the same downlink-or-uplink choice as the polar view, but binds
                    // the second symbol power set and help numbers 26159, 26165, 26171 and 26177.
                    DemodBitsViewDownlink demodBitsViewDown = _theMeasView.CurrentView as DemodBitsViewDownlink;
                    DemodBitsViewUplink demodBitsViewUp = _theMeasView.CurrentView as DemodBitsViewUplink;
                    if (IsBase() && demodBitsViewDown != null && demodBitsViewDown.CurrentWindow == demodBitsViewDown.SymbolPowerGraph ||
                        !IsBase() && demodBitsViewUp != null && demodBitsViewUp.CurrentWindow == demodBitsViewUp.SymbolPowerGraph)
					{
						m_keyRefValue.SelectedDataParameter = m_xScaleRefSymbolPower2;                        
						m_keyScaleDiv.SelectedDataParameter = m_xScaleDivSymbolPower2;
						m_keyRefPosition.SelectedEnumParameter = m_xScaleRefPosSymbolPower2;
						m_keyAutoScaling.SelectedBooleanParameter = m_xScaleAutoSymbolPower2;
                        m_keyRefValue.HelpContext = 26159;
                        m_keyScaleDiv.HelpContext = 26165;
                        m_keyRefPosition.HelpContext = 26171;
                        m_keyAutoScaling.HelpContext = 26177;
					}
					break;
			}
		}
	}	
}
