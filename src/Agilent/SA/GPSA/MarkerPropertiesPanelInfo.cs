/*
 * Builds the marker properties soft panel with six keys for the selected marker and keeps them
 * bound to that marker's entries in the MarkerGroup arrays. SelectMarker is 1-based, and
 * OnSelectMarkerValueChanged rebinds each per-marker key to index Value - 1. It then refreshes the
 * trace text, the X active function and the Z key. ConnectEvents and DisconnectEvents add and
 * remove the handlers as a pair, and m_eventsConnected records which state holds. ActiveContext
 * replays the handlers when the panel becomes active, so the keys show the current marker's
 * values.
 */
using System;
using System.Collections;

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.GPSA
{
	public class MarkerPropertiesPanelInfo : SoftPanelInfo
	{
		IOneOfNBranchSoftKeyInfo          m_selectedMarker;
		IOneOfNBranchSoftKeyInfo          m_refMarker; 
		/// <summary>
		/// Auto state of this key mirrors m_markerXScaleTypeAuto, and its enum parameter is rebound
		/// to the selected marker's MarkerXReadOut entry.
		/// </summary>
		IAutoOneOfNSoftKeyInfo            m_xScaleTypeBtn;
        protected IBranchSoftKeyInfo      m_markerTrace;
        IRotarySoftKeyInfo                m_lines;
        IActiveFunctionSoftKeyInfo        m_markerZBtn;

		/// <summary>
		/// Parameter table passed unchanged to every branch panel this panel opens; its
		/// "MarkerGroup" entry supplies m_markerParam.
		/// </summary>
		protected Hashtable _paramGroup;
		protected MarkerGroup m_markerParam;
		protected IIntParameterArray m_markerTraceNum;       
        /// <summary>
        /// Auto/manual X-scale flag of the currently selected marker; replaced on every marker
        /// selection, so it stays null until OnSelectMarkerValueChanged first runs.
        /// </summary>
        IBooleanParameter m_markerXScaleTypeAuto;
        IBooleanParameter m_spectrogramOn;
	    private IBooleanParameter m_normState;
        private IEnumParameterArray m_func;
        /// <summary>
        /// True between ConnectEvents and DisconnectEvents; OnSelectMarkerValueChanged subscribes
        /// to a newly bound flag only while this is set.
        /// </summary>
        private bool m_eventsConnected;

		public MarkerPropertiesPanelInfo(IDataDictionary data, Hashtable theParamGroup) : base(data, new object[] {data, theParamGroup})
		{
			_paramGroup = theParamGroup;

			// AddKeys and the handlers use m_markerParam without a null check, so the table must
			// hold a MarkerGroup under this key.
			m_markerParam = theParamGroup["MarkerGroup"]  as MarkerGroup;

            m_markerTraceNum = _dataDictionary.SafeGet<IIntParameterArray>("MarkerTraceNum");
            m_spectrogramOn = _dataDictionary.SafeGet<IBooleanParameter>("SpectrogramResultState");
		    m_normState = _dataDictionary.SafeGet<IBooleanParameter>("NormalizeState");
            m_func = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerFunction");

		    // AddKeys must run before ActiveContext or ConnectEvents are used, since both touch
		    // the key objects it creates.
		    AddKeys();
            // Order matters: OnSelectMarkerValueChanged binds m_markerXScaleTypeAuto before the
            // auto handler reads it, and sets the Z key's parameter before the spectrogram handler
            // may make that key the active function.
            ActiveContext = delegate(object sender, EventArgs e)
			{
				OnSelectMarkerValueChanged(sender, e);
				OnMarkerXScaleTypeAutoValueChanged(sender, e);
                OnSpectrogramViewOnChanged(sender, e);
            };
		}

        protected override void ConnectEvents()
		{
			m_eventsConnected = true;
			if (m_markerParam != null)
			{
				// Each handler added here is removed in DisconnectEvents; removing a new
				// EventHandler works because delegates compare equal by target and method.
				m_markerParam.SelectMarker.AfterValueChanged += new EventHandler(OnSelectMarkerValueChanged);
			}

			// The parameter bound at connect time is hooked. Selecting another marker later
			// moves this subscription to the new marker's parameter.
			if (m_markerXScaleTypeAuto != null)
			{
                m_markerXScaleTypeAuto.AfterValueChanged += OnMarkerXScaleTypeAutoValueChanged;
			}
			
			if (this.m_spectrogramOn != null)
			{
                m_spectrogramOn.AfterValueChanged += OnSpectrogramViewOnChanged;
			}
			
			if (this.m_markerTraceNum != null)
			{
				// Hooks trace-number changes for indexes 0 to 11, so MarkerTraceNum must hold at
				// least twelve entries. These handlers are removed in DisconnectEvents.
				for (int count = 0; count < 12; count++)
				{
					m_markerTraceNum[count].AfterValueChanged += OnMarkerTraceNumChanged; 
				}
			}
			
			base.ConnectEvents();
		}

        private void OnSpectrogramViewOnChanged(object sender, EventArgs e)
        {
            this.UpdateMarkerZEnabled();
            // The Z key becomes the active function only when spectrogram is on and normalize is
            // off, as decided by UpdateMarkerZEnabled.
            if ( this.m_markerZBtn.Enabled == true )
            {
                this.UpdateMarkerZDisplayName();
                ActiveFunction = this.m_markerZBtn;
            }
        }

        private void UpdateMarkerZDisplayName()
        {
            // SelectMarker is 1-based: marker 3 gives index 2 and the name "Marker 3 Z".
            int indexNum = m_markerParam.SelectMarker.Value - 1;
            this.m_markerParam.MarkerZPosUI[indexNum].DisplayName = "Marker " + (indexNum + 1) + " Z";
        }

        private void OnMarkerXScaleTypeAutoValueChanged(object sender, EventArgs e)
		{
            this.m_xScaleTypeBtn.Auto = this.m_markerXScaleTypeAuto.Value;
		}

		protected void OnMarkerTraceNumChanged(object sender, EventArgs e)
		{
			// Passes the selected marker's index, so UpdateMarkerTraceText's check passes and the
			// text refreshes whenever any of the twelve hooked trace numbers changes.
			int index = m_markerParam.SelectMarker.Value - 1; 
			UpdateMarkerTraceText(index);
		}

		protected override void DisconnectEvents()
		{
			m_eventsConnected = false;
			if (m_markerParam != null)
			{
				m_markerParam.SelectMarker.AfterValueChanged -= new EventHandler(OnSelectMarkerValueChanged);
			}

			if (m_markerXScaleTypeAuto != null)
			{
                m_markerXScaleTypeAuto.AfterValueChanged -= OnMarkerXScaleTypeAutoValueChanged;
			}
			if (m_spectrogramOn != null)
			{
                m_spectrogramOn.AfterValueChanged -= OnSpectrogramViewOnChanged;
			}

			if (this.m_markerTraceNum != null)
			{
				for (int count = 0; count < 12; count++)
				{
					m_markerTraceNum[count].AfterValueChanged -= OnMarkerTraceNumChanged;
				}
			}
		
			base.DisconnectEvents();
		}

		/// <summary>
		/// Virtual and called from the base-chained constructor, so an override runs before a
		/// derived class's constructor body.
		/// </summary>
		protected virtual void AddKeys()
		{
			Title = SoftpanelResources.PropertiesTitle;
			// Creates the key objects.
			m_selectedMarker = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_selectedMarker);
			m_refMarker      = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_refMarker);
			m_xScaleTypeBtn  = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_xScaleTypeBtn);
            m_markerTrace    = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_markerTrace);
            m_lines          = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_lines);
            m_markerZBtn     = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_markerZBtn);

			// Sets key's features.
			this.HelpContext                                  = 3159;
			m_selectedMarker.HelpContext                      = 3153;
			m_refMarker.HelpContext                           = 3160;
			m_xScaleTypeBtn.HelpContext                       = 3161;
            m_markerTrace.HelpContext                         = 3166;
            m_lines.HelpContext                               = 3168;
            m_markerZBtn.HelpContext                          = 3830;

            //m_selectedMarker
            m_selectedMarker.Name                             = "m_selectedMarker";
			m_selectedMarker.ButtonStyle                      = Agilent.SA.AppCommon.OneOfNBranchStyle.DataPushButton;
			m_selectedMarker.SetMultilineLabels(SoftpanelResources.SelectMarker);        
			//SelectMarkerPanel
            m_selectedMarker.BranchContext = new SoftPanelActivationInfo(typeof(SelectMarkerPanelInfo), new object[] { _dataDictionary, _paramGroup });
			//Copy the SelectMarker
			m_selectedMarker.SelectedDataParameter            = m_markerParam.SelectMarker;
			this.Add(m_selectedMarker);

			// m_refMarker
			m_refMarker.Name                                  = "m_refMarker";
			m_refMarker.ButtonStyle                           = Agilent.SA.AppCommon.OneOfNBranchStyle.DataPushButton;
			m_refMarker.SetMultilineLabels(SoftpanelResources.RelativeTo);
            //RefMarkerPanel
            m_refMarker.BranchContext = new SoftPanelActivationInfo(typeof(RefMarkerPanelInfo), new object[] { _dataDictionary, _paramGroup });
			this.Add(m_refMarker); 

            // m_xScaleTypeBtn
            m_xScaleTypeBtn.Name = "m_xScaleTypeBtn";
            m_xScaleTypeBtn.SetMultilineLabels(SoftpanelResources.XAxisScale);
            m_xScaleTypeBtn.Readback1 = "Frequency";
            // Initial Auto state only; OnMarkerXScaleTypeAutoValueChanged overwrites it once a
            // marker's flag is bound.
            m_xScaleTypeBtn.Auto = true;
            m_xScaleTypeBtn.BranchContext = new SoftPanelActivationInfo(typeof(MarkerXScalePanelInfo), new object[] { _dataDictionary, _paramGroup });
            this.Add(m_xScaleTypeBtn);

            //m_markerTrace
            m_markerTrace.Name                               = "m_markerTrace";
            m_markerTrace.ButtonStyle                        = Agilent.SA.AppCommon.BranchStyle.DataStringFormatedBranchButton; 
            m_markerTrace.SetMultilineLabels(SoftpanelResources.MarkerTrace);
            m_markerTrace.SetMultilineSupplemental(SoftpanelResources.TraceAutoInit);
            m_markerTrace.BranchContext = new SoftPanelActivationInfo(typeof(MarkerTracePanelInfo), new object[] { _dataDictionary, _paramGroup });
            this.Add(m_markerTrace);

            m_lines.Name                                     = "m_lines";
            m_lines.ButtonStyle                              = Agilent.SA.AppCommon.RotaryStyle.ReadbackOnly;
            m_lines.SetMultilineLabels(SoftpanelResources.Lines);
            // On/Off labels for the boolean bound per marker to MarkerLines.
            m_lines.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            this.Add(m_lines);

            //m_markerZBtn
            m_markerZBtn.Name                            = "m_markerZBtn";
            m_markerZBtn.ButtonStyle                     = Agilent.SA.AppCommon.ActiveFunctionStyle.NumericEditor;
            m_markerZBtn.SetMultilineLabels(SoftpanelResources.MarkerZ);
            // The Z key has no parameter until a marker is selected; its visibility and enabling
            // come from UpdateMarkerZEnabled.
            this.Add(m_markerZBtn);
		}

        /// <summary>
        /// Rebinds the per-marker keys at index SelectMarker.Value - 1; selecting marker 2 binds
        /// RefMarker[1], MarkerXReadOut[1], MarkerLines[1] and MarkerZPosUI[1].
        /// </summary>
        void OnSelectMarkerValueChanged(object sender, EventArgs e)
        {
            int index = m_markerParam.SelectMarker.Value - 1;
            m_refMarker.SelectedDataParameter = m_markerParam.RefMarker[index];
            m_xScaleTypeBtn.SelectedEnumParameter = m_markerParam.MarkerXReadOut[index];
            // Moves the auto-flag subscription from the old marker's parameter to the new one;
            // unsubscribing first keeps just one live subscription.
            if (m_markerXScaleTypeAuto != null)
            {
                m_markerXScaleTypeAuto.AfterValueChanged -= OnMarkerXScaleTypeAutoValueChanged;
            }
            m_markerXScaleTypeAuto = m_markerParam.MarkerXScaleAutoMan[index];
            if (m_eventsConnected && m_markerXScaleTypeAuto != null)
            {
                m_markerXScaleTypeAuto.AfterValueChanged += OnMarkerXScaleTypeAutoValueChanged;
            }
            m_lines.SelectedBooleanParameter = m_markerParam.MarkerLines[index];
            this.UpdateMarkerTraceText(index);
            this.SetMarkerXActiveFunction();

            this.m_markerZBtn.SelectedDataParameter = m_markerParam.MarkerZPosUI[index];
        }

        public void SetMarkerXActiveFunction()
        {
            if(m_markerParam != null)
            {
                // The selected marker's mode decides whether its X position becomes the active
                // function.
                MarkerMode markerMode = (MarkerMode)m_markerParam.MarkerModes[m_markerParam.SelectMarker.Value - 1].Value;

                this.UpdateMarkerXDisplayName();
                
                // If the marker is off or refrence then no active function should be
                // shown on the display.  However, if the softpanel is being displayed
                // then we will want the active function already set.
                IDataObject activeFunction;

                if (markerMode == MarkerMode.OFF || markerMode == MarkerMode.REFERENCE)
                {
                    activeFunction = (IDataObject)null;
                }
                else
                {
                    activeFunction = (IDataObject)(m_markerParam.MarkerXPos[m_markerParam.SelectMarker.Value - 1]);
                }
                
                if(SoftPanel != null)
                {
                    // The container's active function is set only while the panel is shown;
                    // otherwise only the display name changes.
                    Agilent.SA.AppCommon.SoftPanelContainer sPC = SoftPanel.ParentControl as Agilent.SA.AppCommon.SoftPanelContainer;
                    sPC.ActiveFunction.SelectedObject = activeFunction;
                }
            }
        }

        private void UpdateMarkerXDisplayName()
        {
            int indexNum = m_markerParam.SelectMarker.Value - 1;
            MarkerMode markerMode = (MarkerMode)m_markerParam.MarkerModes[indexNum].Value;
            // Delta markers get a " Δ" suffix: index 1 in DELTA mode is named "Marker 2 Δ",
            // otherwise "Marker 2".
            if (markerMode == MarkerMode.DELTA)
            {
                this.m_markerParam.MarkerXPos[indexNum].DisplayName = "Marker " + (indexNum + 1) + " Δ";
            }
            else
            {
                this.m_markerParam.MarkerXPos[indexNum].DisplayName = "Marker " + (indexNum + 1);
            }
        }
        

        /// <summary>
        /// Writes supplemental text such as "[Trace2, Auto Init]" from the selected marker's
        /// MarkerTrace and MarkerTraceAuto values.
        /// </summary>
        protected virtual void UpdateMarkerTraceText(int theIndex)
        {
            int markerIndex = this.m_markerParam.SelectMarker.Value - 1;
            int traceNum = this.m_markerParam.MarkerTrace[markerIndex].Value;

            // Only update if selected marker has been changed
            if (theIndex == markerIndex)
            {
                string auto = ((bool)m_markerParam.MarkerTraceAuto[theIndex].Value) ? "Auto" : "Man";
                m_markerTrace.SupplementalText = "[Trace" + traceNum + ", " + auto + " Init]";
            }
        }   

        private void UpdateMarkerZEnabled()
        {
            int markerIndex = this.m_markerParam.SelectMarker.Value - 1;

            // Spectrogram off hides and disables the Z key; when it is on, the key is shown and
            // enabled unless normalize is on.
            if(this.m_spectrogramOn.Value == false)
            {
                this.m_markerZBtn.Visible = false;
                this.m_markerZBtn.Enabled = false;
            }
            else
            {
                this.m_markerZBtn.Visible = true;
                if(this.m_normState.Value == true)
                {
                    this.m_markerZBtn.Enabled = false;
                }
                else
                {
                    this.m_markerZBtn.Enabled = true;                    
                }
            }
        }
	}
}
