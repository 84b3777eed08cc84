/*
 * Builds the marker function soft panel: a twelve-way marker selector, measure at marker, branches
 * to the MAM window and detector panels, a preselector centering toggle, and marker zoom in and
 * out. The constructor takes the measurement and view container from args, reads the platform
 * database, and builds the keys in InitializeComponent. It then registers AfterValueChanged
 * listeners that keep key enabled states and the MAM window label in step with data-dictionary
 * parameters. Click handlers run ImmediateAction callbacks taken from the data dictionary or from
 * the measurement's MAMarkerStateFactory.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Agilent.SA.Measurements;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.Core;
using Agilent.SA.Types;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Application;
using MeasCommon;
using MacroFramework;
using Agilent.SA.SAMacroSupport;
using Agilent.SA.Scpi;
using Agilent.SA.Helpids;
using Keysight.SA.Data;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon.TraceManagement;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public class MarkerFuncPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Read only by MeasureAtMarker_ButtonClick, to reach the measure-at-marker action.
        /// </summary>
        FreqScanMeasurement m_meas = null;
        FreqScanViewContainer m_measView = null;

        IOneOfNMenuSoftKeyInfo m_selectmarker;
        IImmediateActionSoftKeyInfo m_measAtMarker;
        IBranchSoftKeyInfo m_measAtMarkerWindow;
        IBranchSoftKeyInfo m_detectors;
        IRotarySoftKeyInfo m_preselCenter;
        IImmediateActionSoftKeyInfo m_markerZoom;
        IImmediateActionSoftKeyInfo m_markerZoomOut;
        ISAResourceManager m_resources;

		ISAResourceManagerFactory factory;
        /// <summary>
        /// Platform database; only its PreselHwExists entry is read, to decide whether the
        /// preselector centering key is visible.
        /// </summary>
        Hashtable pdb;

        public MarkerFuncPanelInfo(IDataDictionary data, object[] args) : base(data, args)
        {
			factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
			m_resources = factory.GetResourceManager("EMIReceiver");

			this.Name = "MarkerFunctionPanelInfo";
            this.Title = SoftpanelResources.MarkerFunctionTitle;
            this.HelpContext= 32235;

            // args must hold the measurement at index 0 and the view container at index 1; any
            // other type makes these casts throw InvalidCastException.
            m_meas = (FreqScanMeasurement)args[0];
            m_measView = (FreqScanViewContainer)args[1]; 

            // Must be read before InitializeComponent, which indexes pdb.
            pdb = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");  
            InitializeComponent();

            // The three stop flags share one handler, which enables measure at marker only while
            // all three are true.
            this.AddEventInfo(_dataDictionary[NameStrings.IsScanStopped], new EventHandler(OnScanSequenceStateChanged), "AfterValueChanged", true);
            this.AddEventInfo(_dataDictionary[NameStrings.IsFMStopped], new EventHandler(OnScanSequenceStateChanged), "AfterValueChanged", true);
            this.AddEventInfo(_dataDictionary[NameStrings.IsRemeasStopped], new EventHandler(OnScanSequenceStateChanged), "AfterValueChanged", true);

            this.AddEventInfo(_dataDictionary[NameStrings.MarkerAtFullZoom], new EventHandler(OnFullZoomChanged), "AfterValueChanged", true);

            // Window on/off and window position both feed the same handler, which rebuilds the MAM
            // window key's supplemental text.
            this.AddEventInfo((_dataDictionary["MAMWindow"] as IBooleanParameter), new EventHandler(OnMAMWindowChanged), "AfterValueChanged", true);
            this.AddEventInfo((_dataDictionary["MAMPosition"] as IEnumParameter), new EventHandler(OnMAMWindowChanged), "AfterValueChanged", true);

            this.AddEventInfo((_dataDictionary[NameStrings.MarkerZoomNum] as IIntParameter), new EventHandler(OnMrkZoomNumChanged), "AfterValueChanged", true);
       }

		

        private void InitializeComponent()
        {
            m_selectmarker = (IOneOfNMenuSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_selectmarker);

            this.m_selectmarker.SetMultilineLabels(SoftpanelResources.SelectMarker);
                
               
            m_selectmarker.ButtonStyle = OneOfNBranchStyle.CornerSelectionButton;
            m_selectmarker.MenuTitle = SoftpanelResources.SelectMarkerTitle;
            m_selectmarker.Param = _dataDictionary["SelectedMarker"] as IParameter;
            m_selectmarker.Add(1, "Marker 1", null, null, -1, null);
            m_selectmarker.Add(2, "Marker 2", null, null, -1, null);
            m_selectmarker.Add(3, "Marker 3", null, null, -1, null);
            m_selectmarker.Add(4, "Marker 4", null, null, -1, null);
            m_selectmarker.Add(5, "Marker 5", null, null, -1, null);
            m_selectmarker.Add(6, "Marker 6", null, null, -1, null);
            m_selectmarker.Add(7, "Marker 7", null, null, -1, null);
            m_selectmarker.Add(8, "Marker 8", null, null, -1, null);
            m_selectmarker.Add(9, "Marker 9", null, null, -1, null);
            m_selectmarker.Add(10, "Marker 10", null, null, -1, null);
            m_selectmarker.Add(11, "Marker 11", null, null, -1, null);
            m_selectmarker.Add(12, "Marker 12", null, null, -1, null);
               
            this.m_selectmarker.Position = 0;
            this.m_selectmarker.HelpContext = 32236;
            
            base.Add(m_selectmarker);

            this.m_measAtMarker = (IImmediateActionSoftKeyInfo)this.AddImmediateActionKey(
                ImmediateActionStyle.SoftkeyForDialog,
				SoftpanelResources.MeasureAtMarker);
            this.m_measAtMarker.Position = 1;
            this.m_measAtMarker.HelpContext = 32237;
            this.m_measAtMarker.Click += new EventHandler(this.MeasureAtMarker_ButtonClick);
            m_measAtMarker.DisabledClick += new EventHandler(this.MeasureAtMarker_ButtonDisabledClick);

            this.m_measAtMarkerWindow = (IBranchSoftKeyInfo)this.AddBranchKey(BranchStyle.Normal,
				SoftpanelResources.MeasureAtMarkerWindow, null,null);
            this.m_measAtMarkerWindow.Position = 2;
            this.m_measAtMarkerWindow.BranchContext = new SoftPanelActivationInfo(typeof(MAMWindowPanelInfo));           
            this.m_measAtMarkerWindow.HelpContext = 32238;
            string winState = (bool)(_dataDictionary.SafeGet<IBooleanParameter>("MAMWindow")).Value ? "On" : "Off";
			string winPos = ((MAMWindowPosition)((Keysight.SA.Data.IDataObject)_dataDictionary.SafeGet<IEnumParameter>("MAMPosition")).Value).ToString(); 
            this.m_measAtMarkerWindow.SupplementalText = "[" + winState + ", " + winPos + "]";

            this.m_detectors = (IBranchSoftKeyInfo)this.AddBranchKey(BranchStyle.None,
				SoftpanelResources.Detectors, null,null);
            this.m_detectors.SetMultilineSupplemental(SoftpanelResources.MeasureInBracket);
            this.m_detectors.Position = 3;
            this.m_detectors.BranchContext = new SoftPanelActivationInfo(typeof(DetectorsPanelInfo));           
            this.m_detectors.HelpContext = 32241;

            this.m_preselCenter = (IRotarySoftKeyInfo)this.AddRotaryKey(RotaryStyle.Normal, 
				SoftpanelResources.PreselCenter); //"Presel\nCenter"
            m_preselCenter.AddElement(SoftpanelResources.On, true);
            m_preselCenter.AddElement(SoftpanelResources.Off, false);
            m_preselCenter.KeyState = SoftKeyStates.Normal;

            this.m_preselCenter.Position = 4;
            this.m_preselCenter.HelpContext = 32242;
            
            m_preselCenter.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("MAMCenterPresel");
            m_preselCenter.Visible = (bool)pdb["PreselHwExists"];

            this.m_markerZoom = (IImmediateActionSoftKeyInfo)this.AddImmediateActionKey(
                ImmediateActionStyle.NoDialog, SoftpanelResources.MarkerZoom);//"Marker\nZoom"
            this.m_markerZoom.Position = 5;
            this.m_markerZoom.HelpContext = 32397; 
            this.m_markerZoom.Click += new EventHandler(this.MarkerZoom_ButtonClick);
            this.m_markerZoom.DisabledClick += new EventHandler(this.OnButton_DisabledClick);

            this.m_markerZoomOut = (IImmediateActionSoftKeyInfo)this.AddImmediateActionKey(
                ImmediateActionStyle.SoftkeyForDialog, SoftpanelResources.MarkerZoomOut);//"Marker Zoom Out"
            this.m_markerZoomOut.HelpContext = 33016;
            this.m_markerZoomOut.Position = 6;
            this.m_markerZoomOut.Click += new EventHandler(this.MarkerZoomOut_ButtonClick);
            this.m_markerZoomOut.DisabledClick += new EventHandler(this.MarkerZoomOut_DisabledClick);

        }

        #region event handlers

        /// <summary>
        /// Repeats the InitializeComponent formatting so the label follows later changes to either
        /// parameter.
        /// </summary>
        private void OnMAMWindowChanged(object sender, EventArgs e)
        {           
            string winState = (bool)(_dataDictionary.SafeGet<IBooleanParameter>("MAMWindow")).Value ? "On" : "Off";
			string winPos = ((MAMWindowPosition)((Keysight.SA.Data.IDataObject)_dataDictionary.SafeGet<IEnumParameter>("MAMPosition")).Value).ToString(); 
            this.m_measAtMarkerWindow.SupplementalText = "[" + winState + ", " + winPos + "]";
        }

  
        private void MarkerZoomOut_DisabledClick(object sender, EventArgs e)
        {
            IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();
            if (ms != null)
            {
                ms.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.ZoomOff") );
            }
        }


        /// <summary>
        /// Attached only to the marker zoom key, and it takes its message from the common resources
        /// rather than the EMIReceiver manager.
        /// </summary>
        private void OnButton_DisabledClick(object sender, System.EventArgs e)
        {
            IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();
            if (ms != null)
            {ms.PostAdvisoryMsg( Agilent.SA.Application.ApplicationResourceHelper.
                    GetMessage(Agilent.SA.Application.ResourceCatalog.files.Common.CommonResources.SetLaterInSweepType));
            }
        }


        private void MeasureAtMarker_ButtonDisabledClick(object sender, System.EventArgs e)
        {
            IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();

            if (ms != null)
            {ms.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.MeasurementRunning"));
            }
        }

        
        private void MarkerZoomOut_ButtonClick(object sender, System.EventArgs e)
        {
            IParameter p = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.MarkerZoomOut);
            // The type test also rejects a null lookup result, and the callback runs with no
            // arguments only when one is set.
            if (p is ImmediateAction)
            {
                ImmediateAction meas = (ImmediateAction)p;
                if (meas.CallbackDelegate != null)
                    meas.CallbackDelegate.DynamicInvoke();
						
            }

        }
        
        private void MarkerZoom_ButtonClick(object sender, System.EventArgs e)
        {

            IParameter p = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.SelectedMarkerZoom);
            if (p is ImmediateAction)
            {
                ImmediateAction meas = (ImmediateAction)p;
                if (meas.CallbackDelegate != null)
                    meas.CallbackDelegate.DynamicInvoke();
            }

        }

        /// <summary>
        /// This method fires when the button is clicked.
        /// </summary>
        private void MeasureAtMarker_ButtonClick(object sender, System.EventArgs e)
        {
            // MAMActive is set true before the action runs and is not reset here. The key shows
            // the transient state only while the callback runs synchronously. An exception from
            // the callback propagates and leaves the key in that state.
            IBooleanParameter mamActive = _dataDictionary["MAMActive"] as IBooleanParameter;
               
            mamActive.Value = true;
            this.m_measAtMarker.KeyState = SoftKeyStates.KeyTransientState;

            ImmediateAction measAtMarker = this.m_meas.MAMarkerStateFactory.MeasureAtMarker as ImmediateAction;
            measAtMarker.CallbackDelegate.DynamicInvoke();

            this.m_measAtMarker.KeyState = SoftKeyStates.Normal;

        }


        private void OnMrkZoomNumChanged(object sender, EventArgs e)
        {
            IIntParameter mrkZoomNum = _dataDictionary.SafeGet<IIntParameter>(NameStrings.MarkerZoomNum);
            // A value of 0 disables zoom out; any other value, negative included, enables it.
            if (mrkZoomNum.Value == 0) 
            {                
                this.m_markerZoomOut.Enabled = false;             
            }
            else
            {
                this.m_markerZoomOut.Enabled = true;
            }
        }

        private void OnScanSequenceStateChanged(object sender, System.EventArgs e)
        {
            IBooleanParameter isScanStopped = _dataDictionary[NameStrings.IsScanStopped] as IBooleanParameter;
            IBooleanParameter isFMStopped = _dataDictionary[NameStrings.IsFMStopped] as IBooleanParameter;
            IBooleanParameter isRemeasStopped = _dataDictionary[NameStrings.IsRemeasStopped] as IBooleanParameter;

            // Example: if the scan has stopped but FM is still running (false), the key is
            // disabled and its disabled click posts the measurement-running message.
            this.m_measAtMarker.Enabled = (bool)isScanStopped.Value && 
                                          (bool)isFMStopped.Value && 
                                          (bool)isRemeasStopped.Value;
        }


        private void OnFullZoomChanged(object sender, System.EventArgs e)
        {
            IBooleanParameter markerAtFullZoom = _dataDictionary[NameStrings.MarkerAtFullZoom] as IBooleanParameter;
            // Zoom is disabled once the marker is at full zoom; clicks on it then reach
            // OnButton_DisabledClick.
            this.m_markerZoom.Enabled = !((bool) markerAtFullZoom.Value);
        }

        #endregion
    }
}
