using System;
using System.Windows.Forms;
using System.Collections;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.ResourceCatalog.files.Common;
using Keysight.SA.Data;
using Agilent.SA.DataLib;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.GpsaTypes;



namespace Agilent.SA.GPSA
{
    /// <summary>
    /// Soft panel for the counter on/off key and the counter gate time. Both keys are rebound to
    /// whichever marker is selected.
    /// </summary>
    internal class MarkerCountPanelInfo : SoftPanelInfo
    {
        private IRotarySoftKeyInfo m_counterBtn = null;                     // soft key for view 'marker counter'
        private IActiveFunctionSoftKeyInfo m_markerCountGateTimeBtn = null; // soft key for view 'marker countr gate time'

        private Hashtable _paramGroup = null;
        private MarkerGroup m_markerParam = null;

        public MarkerCountPanelInfo(IDataDictionary data, Hashtable theParamGroup)
            : base(data, data, theParamGroup)
        {
            _paramGroup = theParamGroup;
            m_markerParam = theParamGroup["MarkerGroup"] as MarkerGroup;

            AddKeys();
            // Rebinds on activation because the selected marker may have changed while the events
            // were disconnected.
            this.ActiveContext = delegate(Object sender, EventArgs e)
            {
                OnSelectMarkerValueChanged(sender, e);
            };
        }

        #region event

        /// <summary>
        ///  when the connection is done, listen to those event
        /// </summary>
        protected override void ConnectEvents()
        {
            //listen to MarkerGroup SelectMarker.AfterValueChanged 
            if (null != m_markerParam)
            {
                // Keeps the keys bound to the current marker's parameters while the panel is
                // connected.
                m_markerParam.SelectMarker.AfterValueChanged += OnSelectMarkerValueChanged;
            }

            //listen to all the events that can change 
            base.ConnectEvents();   //this calls SoftPanelInfo.ConnectEvents(), this one listens to the active context, LC check and options change  
        }

        /// <summary>
        /// when the connection is ended, turn off the listener
        /// </summary>
        protected override void DisconnectEvents()
        {

            if (null != m_markerParam)
            {
                m_markerParam.SelectMarker.AfterValueChanged -= OnSelectMarkerValueChanged;
            }

            //listen to all the events that can change 
            base.DisconnectEvents();    //this calls SoftPanelInfo.DisconnectEvents(), this one listens to the active context, LC check and options change  
        }
        #endregion

        /// <summary>
        /// Add keys to soft panel
        /// </summary>
        private void AddKeys()
        {
            base.Title = SoftpanelResources.MarkerCountTitle;    //Title
            m_counterBtn = SoftKeyInfoFactory.CreateInstance(m_counterBtn);  // soft keys for view
            m_markerCountGateTimeBtn = SoftKeyInfoFactory.CreateInstance(m_markerCountGateTimeBtn);  // soft key for view
                        
            this.HelpContext = 3170;        // Help context for this softpanelinfo
            m_counterBtn.HelpContext = 3171;
            m_markerCountGateTimeBtn.HelpContext = 3173;

            // init and set label for m_counterBtn
            m_counterBtn.Name = "m_counterBtn";
            m_counterBtn.ButtonStyle = RotaryStyle.LeftRight;
            m_counterBtn.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            m_counterBtn.SetMultilineLabels(SoftpanelResources.Counter);

            //register the event handler for disabled click event
            m_counterBtn.DisabledClick = delegate(Object sender, EventArgs e)
            {
                // The advisory message is always the maximum-count message, whatever made the key
                // disabled.
                IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
                string message = ApplicationResourceHelper.GetMessage(CommonResources.MarkerCountMaximum);
                msgService.PostAdvisoryMsg(message);
            };

            this.Add(m_counterBtn);   //add key to soft panel

            // init and set attributes for m_markerCountGateTimeBtn
            m_markerCountGateTimeBtn.Name = "m_markerCountGateTimeBtn";
            m_markerCountGateTimeBtn.ButtonStyle = ActiveFunctionStyle.OneOfTwo;
            m_markerCountGateTimeBtn.SetMultilineLabels(SoftpanelResources.CounterGate);
            // Auto and Man are the two sides of the toggle. They are driven by
            // MarkerCountGateTimeAuto, which is bound below.
            m_markerCountGateTimeBtn.BinaryLeftText = SoftpanelResources.Auto;
            m_markerCountGateTimeBtn.BinaryRightText = SoftpanelResources.Man;
            m_markerCountGateTimeBtn.BinaryVisible = true;
            this.Add(m_markerCountGateTimeBtn);  // add key to soft panel

            //connect to BooleanvalueProxy and data value
            m_counterBtn.SelectedBooleanParameter = m_markerParam.MarkerCountState[0];
            //the actvie function uses IDataObject, not IParameter, so convert it
            m_markerCountGateTimeBtn.SelectedDataParameter = m_markerParam.MarkerCountGateTime[0];    
            // This initial binding is to marker 1 (index 0), until activation or a selection
            // change rebinds to the selected marker.
            m_markerCountGateTimeBtn.SelectedBooleanParameter = m_markerParam.MarkerCountGateTimeAuto[0];

            //make sure the active function is m_markerCountGateTimeBtn
            this.ActiveFunction = m_markerCountGateTimeBtn;
        }

        /// <summary>
        /// This event handler is bind to m_markerParam.SelectMarker.AfterValueChanged
        /// when the m_markerParam.SelectMarker.Value change this event will be fire
        /// so m_counterBtn and m_markerCountGateTimeBtn will bind to different data values.
        /// e.g. if m_markerParam.SelectMarker = 1, m_counterBtn bind to BooleanParameter[0](MarkerCountState[0])  
        /// </summary>  
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSelectMarkerValueChanged(Object sender, EventArgs e)
        {
            //duo to the array index from 0, and the marker index from 1, so index = markerSelect - 1
            int index = m_markerParam.SelectMarker.Value - 1;  

            //connect to the boolean data value
            m_counterBtn.SelectedBooleanParameter = m_markerParam.MarkerCountState[index];
            // The gate time value and its auto flag are rebound together, so the value and the
            // Auto/Man toggle always refer to the same marker.
            m_markerCountGateTimeBtn.SelectedDataParameter = m_markerParam.MarkerCountGateTime[index];
            m_markerCountGateTimeBtn.SelectedBooleanParameter = m_markerParam.MarkerCountGateTimeAuto[index];
        }    
    }
}
