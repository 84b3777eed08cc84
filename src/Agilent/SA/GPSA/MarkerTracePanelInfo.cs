/*
 * Builds a softkey menu of six trace keys and an Auto On/Off rotary key that choose which trace
 * the currently selected marker reads. The six keys form a one-of-N list whose bound parameter is
 * the MarkerTrace entry of the selected marker, so pressing a key writes that trace number. When
 * SelectMarker changes, or when the ActiveContext handler runs, OnSelectMarkerValueChanged rebinds
 * the list and the Auto key to the new marker's entries and recomputes which key is highlighted.
 * Marker numbers are 1-based while the MarkerTrace and MarkerTraceAuto collections are indexed
 * from 0.
 */
using System;
using System.Collections;

using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.RunTimeUtilCommon;
using System.Windows.Forms;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.GPSA
{
    #region MarkerTracePanelInfo Class
    
    /// <summary>
    /// Contains all the softkeys for the Marker Trace softkeys  Popup Menu
    /// Contains the bindings for all softkeys.  Also contains the business logic for the condition
    /// states of the softkeys.
    /// </summary>
    public class MarkerTracePanelInfo : SoftPanelInfo
    {
       /// <summary>
       /// The six trace keys; AddKeys gives each a ButtonData equal to its trace number, 1 to 6,
       /// which the highlight logic compares against the bound trace value.
       /// </summary>
       protected IOneOfNSelectionSoftKeyInfo m_btn6;
       protected IOneOfNSelectionSoftKeyInfo m_btn5;
       protected IOneOfNSelectionSoftKeyInfo m_btn4;
       protected IOneOfNSelectionSoftKeyInfo m_btn3;
       protected IOneOfNSelectionSoftKeyInfo m_btn2;
       protected IOneOfNSelectionSoftKeyInfo m_btn1;
       /// <summary>
       /// Rotary On/Off key whose boolean parameter is attached only in OnSelectMarkerValueChanged,
       /// not in AddKeys.
       /// </summary>
       protected IRotarySoftKeyInfo m_auto;

       private Hashtable _paramGroup;
       /// <summary>
       /// One-of-N group of the six trace keys; its bound parameter is swapped whenever the
       /// selected marker changes.
       /// </summary>
       protected OneOfNInfoList _keyList;

       protected MarkerGroup m_markerParam;

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">data dictionary</param>
        /// <param name="theParamGroup">param group</param>
        public MarkerTracePanelInfo(IDataDictionary data, Hashtable theParamGroup)
            : base(data, data, theParamGroup)
        {
            _paramGroup = theParamGroup;
            // AddKeys dereferences m_markerParam, so the param group must hold a MarkerGroup under
            // the "MarkerGroup" key before it runs.
            m_markerParam =  theParamGroup["MarkerGroup"] as MarkerGroup;
            AddKeys();

            // Reuses the selection-change path, so the keys are rebound and re-highlighted for
            // whichever marker is selected when the handler runs.
            this.ActiveContext = new EventHandler((sender, e) =>
            {
                OnSelectMarkerValueChanged(sender, e);
            });

        }
        #endregion

        protected override void ConnectEvents()
        {
            if (m_markerParam != null)
            {
                // DisconnectEvents removes this same handler, keeping subscribe and unsubscribe
                // paired.
                m_markerParam.SelectMarker.AfterValueChanged += OnSelectMarkerValueChanged;
            }

            base.ConnectEvents();
        }

        protected override void DisconnectEvents()
        {
            if (m_markerParam != null)
            {
                m_markerParam.SelectMarker.AfterValueChanged -= OnSelectMarkerValueChanged;
            }

            base.DisconnectEvents();
        }

        #region AddKeys method
        /// <summary>
        /// Add the vertical softkeys
        /// </summary>
        protected virtual void AddKeys()
        {
            Title = SoftpanelResources.MarkerTraceTitle;

            this.m_btn1 = SoftKeyInfoFactory.CreateInstance(m_btn1);
            this.m_btn2 = SoftKeyInfoFactory.CreateInstance(m_btn2);
            this.m_btn3 = SoftKeyInfoFactory.CreateInstance(m_btn3);
            this.m_btn4 = SoftKeyInfoFactory.CreateInstance(m_btn4);
            this.m_btn5 = SoftKeyInfoFactory.CreateInstance(m_btn5);
            this.m_btn6 = SoftKeyInfoFactory.CreateInstance(m_btn6);
            this.m_auto = SoftKeyInfoFactory.CreateInstance(m_auto);

            this.HelpContext = 3166;
            this._keyList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_btn1, m_btn2, m_btn3, 
                                                                              m_btn4, m_btn5, m_btn6});
            // Starts at 1 so labels, ButtonData and names ("Trace1" to "Trace6") carry trace
            // numbers rather than list positions.
            int traceIndex = 1;
            foreach (IOneOfNSelectionSoftKeyInfo btn in this._keyList)
            {
                btn.ButtonStyle = ImmediateActionStyle.ImmediateAction;
                btn.SetMultilineLabels(string.Format(SoftpanelResources.TraceFormat, traceIndex));
                btn.ButtonData = traceIndex;
                btn.Name = "Trace" + traceIndex;
                btn.HelpContext = 3166;
                btn.BranchContext = ReturnToPrevious;
                this.Add(btn);
                traceIndex++;
            }

            this.m_auto.ButtonStyle = RotaryStyle.Rotary;
            this.m_auto.SetMultilineLabels(SoftpanelResources.AutoInit);
            // Elements are added in the order On, then Off.
            this.m_auto.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            this.Add(m_auto);

            // SelectMarker is 1-based, so marker 3 binds MarkerTrace[2].
            int selMarkerNo = m_markerParam.SelectMarker.Value - 1;
            _keyList.BindParameter = m_markerParam.MarkerTrace[selMarkerNo];

            OneOfNInfoListCollection.Add(this._keyList);

        }
        #endregion

        protected void OnSelectMarkerValueChanged(object sender, EventArgs e)
        {
            int selMarkerNO = m_markerParam.SelectMarker.Value - 1;
            // Both keys are rebound before UpdateMarkerTraceHL runs, so the highlight reads the
            // newly selected marker's trace.
            m_auto.SelectedBooleanParameter = m_markerParam.MarkerTraceAuto[selMarkerNO];
            _keyList.BindParameter = m_markerParam.MarkerTrace[selMarkerNO];
            UpdateMarkerTraceHL();
        }

        private void UpdateMarkerTraceHL()
        {
            int selectMarkerNO = m_markerParam.SelectMarker.Value - 1;
            int selectTrcNUM = m_markerParam.MarkerTrace[selectMarkerNO].Value;
            // The key whose ButtonData equals the marker's trace number becomes Selected and all
            // others Normal; a trace value of 4 selects the fourth key, and a value matching no
            // key leaves all six Normal.
            for (int i = 0; i < (int)(_keyList.Count); i++)
            {
                IOneOfNSelectionSoftKeyInfo button = _keyList[i] as IOneOfNSelectionSoftKeyInfo;
                button.KeyState = ((int)button.ButtonData == selectTrcNUM) ? SoftKeyStates.Selected : SoftKeyStates.Normal;
            }
        }   
    }
    #endregion
}
