/*
 * Drives the open step of an open/short calibration: Continue starts an open calculation by
 * setting "EscCalculatingOpenShort" and restarting the measurement, and a handler on that flag
 * finishes it. When the flag drops while "EscOpenCalcActive" is set, UpdateOpenCalcTrace runs the
 * open calculation on the user trace group, clears the active flag and queues a switch to
 * EscOpenShortCalsPanelInfo2 with the same group and measurement. Cancel clears intermediate
 * traces and both flags and returns to the previous panel. The constructor expects args[0] to be a
 * Hashtable holding "UserTraceGroup" and args[1] the GPSAMeasurement.
 */
#region Using Directives

using System;
using System.Collections;
using Agilent.SA.Application;
using Agilent.SA.ApplicationFramework;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.AppCommon;
using Agilent.SA.ApplicationFramework.Control;
using Agilent.SA.Utils;
using System.Windows.Forms;

#endregion

namespace Agilent.SA.GPSA
{
    using SoftpanelResources = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
	/// <summary>
	/// Panel used for the open/short calibration used in ESC units.
	/// This panel displays the open calibration menu options and soft keys.
	/// </summary>
	public class EscOpenShortCalsPanelInfo : SoftPanelInfo
	{

		#region Fields
		private IImmediateActionSoftKeyInfo _escContinueBtn;
		private IImmediateActionSoftKeyInfo _escCancelBtn;

		private IMessageService _msgService;

		private IBooleanParameter _sourceOSViewState;
		private IBooleanParameter _escCalculatingOpenShort;
		private IBooleanParameter _escOpenCalcActive;
		private IBooleanParameter _escShortCalcActive;
		private IBooleanParameter _restart;
		private Hashtable _theParamGroup;
		private GPSAMeasurement _gpsaMeas;
		private UserTraceGroup _userTraceGrp;
		#endregion

		#region Constructor

		/// <summary>
		/// Reads the parameters and creates the soft keys.
		/// </summary>
		public EscOpenShortCalsPanelInfo(IDataDictionary data, object[] args)
			: base(data, args)
		{
			//Creat objects required for later use
            _theParamGroup = (Hashtable)args[0];
            // Both casts throw if args holds the wrong types, and a null args[0] makes the lookup
            // below fail.
            _gpsaMeas = (GPSAMeasurement)args[1];

			_sourceOSViewState = _dataDictionary.SafeGet<IBooleanParameter>("SourceCalcViewState");
            _escCalculatingOpenShort = data.SafeGet<IBooleanParameter>("EscCalculatingOpenShort");
            _escOpenCalcActive = data.SafeGet<IBooleanParameter>("EscOpenCalcActive");
            _escShortCalcActive = data.SafeGet<IBooleanParameter>("EscShortCalcActive");
            _restart = data.SafeGet<IBooleanParameter>("Restart");


			// The as-cast yields null when the entry is missing or of another type.
			_userTraceGrp = _theParamGroup["UserTraceGroup"] as UserTraceGroup;
            
            //Message service
			_msgService = InstrumentServiceProvider.GetService<IMessageService>();

			//Create all keys at once
			CreateKeys();

            // Set after the keys exist, marking the open step active from the start so a finished
            // calculation is handled as the open one.
            _escOpenCalcActive.Value = true;

		}
		#endregion

		#region Create Keys
		/// <summary>
		/// Initialize all the keys displayed by this menu
		/// </summary>
		private void CreateKeys()
		{
		    // PanelInfo parameters
		    Name = "EscOpenShortCalsPanelInfo";

            Title = SoftpanelResources.OpenShortCalTitle;

            _escContinueBtn = SoftKeyInfoFactory.CreateInstance(_escContinueBtn);
			_escContinueBtn.ButtonStyle = ImmediateActionStyle.ReturnsToPrevious;
			_escContinueBtn.SetMultilineLabels(SoftpanelResources.Continue);
            _escContinueBtn.Enabled = true;
			_escContinueBtn.KeyState = SoftKeyStates.Standard;
			_escContinueBtn.Name = "m_escContinueBtn";
			_escContinueBtn.UserEnabled = false;
			_escContinueBtn.Visible = true;
			_escContinueBtn.Click = OnEscContinueClick;
			// Fires when Continue is pressed while disabled, which UpdateOpenCalcTrace arranges
			// during a running calculation.
			_escContinueBtn.DisabledClick += OnEscContinueDisabledClick;
			_escContinueBtn.Position = 0;
			_escContinueBtn.HelpContext = 3460;
			
			_escCancelBtn = SoftKeyInfoFactory.CreateInstance(_escCancelBtn);
			_escCancelBtn.ButtonStyle = ImmediateActionStyle.ReturnsToPrevious;
            _escCancelBtn.SetMultilineLabels(SoftpanelResources.Cancel);
			_escCancelBtn.Enabled = true;
			_escCancelBtn.KeyState = SoftKeyStates.Standard;
			_escCancelBtn.Name = "m_escCancelBtn";
			_escCancelBtn.UserEnabled = false;
			_escCancelBtn.Visible = true;
			_escCancelBtn.Click = OnEscCancelClick;
			_escCancelBtn.Position = 6;
			_escCancelBtn.HelpContext = 3462;

		    Add(_escContinueBtn);
			Add(_escCancelBtn);
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Hook events that are interested in
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            _escCalculatingOpenShort.AfterValueChanged += UpdateOpenCalcTrace;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            _escCalculatingOpenShort.AfterValueChanged -= UpdateOpenCalcTrace;
        }
        #endregion

        #region Command Handlers
        private void OnEscContinueClick(object sender, EventArgs e)
		{
			// A second Continue during a running calculation only posts a message and starts
			// nothing.
			if (_escCalculatingOpenShort.Value == true)
			{
				_msgService.PostAdvisoryMsg("Still processing Open calculation");

			}
			else
			{
				// Give a msg to the user
				_msgService.PostAdvisoryMsg("Running calculation for Open...");

				//disable continue soft key
				_escContinueBtn.Enabled = false;

                _escOpenCalcActive.Value = true;

				//Get the lock while setting the current state and restarting
				lock (DataObject.SyncRoot)
				{
                    // While events are connected this fires UpdateOpenCalcTrace, which keeps
                    // Continue disabled until the flag is cleared.
                    _escCalculatingOpenShort.Value = true;
					_gpsaMeas.AbortAndRestart(true);
				}
			}
		}

		private void OnEscContinueDisabledClick(object sender, EventArgs e)
		{
			_msgService.PostAdvisoryMsg("Cancel or wait for Open calculation to complete");
		}

		private void OnEscCancelClick(object sender, EventArgs e)
		{

			// Discards partial calculation results before leaving the panel.
			_userTraceGrp.ClearIntermTraces();

			_msgService.ClearMsgLine();

            // Clearing EscOpenCalcActive first matters: the flag change below fires
            // UpdateOpenCalcTrace, which would otherwise run DoOpenCalc and jump to the next
            // panel.
            _escOpenCalcActive.Value = false;
            _escCalculatingOpenShort.Value = false;
		    ReturnToTrace3Panel();
		}

        /// <summary>
        /// Update the traces after the value changed.
        /// </summary>
        private void UpdateOpenCalcTrace(object sender, EventArgs e)
        {
            // Continue is enabled exactly when no calculation is running.
            if (_escCalculatingOpenShort.Value == true)
            {
                _escContinueBtn.Enabled = false;
            }
            else
            {
                _escContinueBtn.Enabled = true;
            }

            // True only when a calculation has just finished while the open step was active, so
            // the open result is taken once and the flag is then cleared.
            if (_escOpenCalcActive.Value == true && _escCalculatingOpenShort.Value == false)
            {
                _userTraceGrp.DoOpenCalc();
                
                //Turn-off Open calibration state
                _escOpenCalcActive.Value = false;
                
                string openCalcDoneMsg = "Open calculation complete. Connect Short, then press Continue...";
                _msgService.PostAdvisoryMsg(openCalcDoneMsg);
                
                // Posting through SafeBeginInvoke runs the panel switch later on ParentControl's
                // message loop instead of inside this value-change notification.
                MethodInvoker method = delegate
                {   
                    // Go to shorttracepanel                   
                    SoftPanelContainer c = ParentControl as SoftPanelContainer;
                    if(c != null)
                    {
                        // The next panel gets the same arguments in the order this constructor
                        // reads them.
                        c.SetContext(new SoftPanelActivationInfo(typeof(EscOpenShortCalsPanelInfo2), new object[] { _theParamGroup, _gpsaMeas }));
                    }
                };

                // Do this at the next available opportunity
                ControlsHelper.SafeBeginInvoke(ParentControl, method);
            }
        }

        /// <summary>
        /// Navigates back through the container; in a debug build a missing container trips the
        /// assert, otherwise nothing happens.
        /// </summary>
        private void ReturnToTrace3Panel()
        {
            SoftPanelContainer spc = ParentControl as SoftPanelContainer;
            AssertUtil.DebugAssert("SoftPanelContainer cannot be null", spc != null);

            if (spc != null)
            {
                spc.Previous();
            }
        }
        #endregion
    }
}
