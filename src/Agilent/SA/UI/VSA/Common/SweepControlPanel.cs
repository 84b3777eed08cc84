using System;
using System.Resources;

using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.UI.VSA.Common;
using Agilent.SA.Measurements.VSA;
using Keysight.SA.Data;

namespace Agilent.SA.UI.VSA.Common
{
	/// <summary>
	/// Sweep menu with main time length, pause/resume, playback, gate and FFT points. Digital demod
	/// gets blank keys in place of keys it does not use, so the layout stays fixed.
	/// </summary>
	internal class SweepControlPanel : VsaPanelBase
	{

		#region Data members
		// SoftKeys:
		private IActiveFunctionSoftKeyInfo _mainTime;

		private IImmediateActionSoftKeyInfo _pause;
		private IBranchSoftKeyInfo _playback;
		private IBranchSoftKeyInfo _gate;
		private IActiveFunctionSoftKeyInfo _fftPts;
		#endregion

		#region Constructor / Destructor

		public SweepControlPanel(IDataDictionary data)
			:
			base(data)
		{
		}
		#endregion

		#region Protected methods
		
		protected override void ConnectEvents()
		{
			// Connect to pause status so we can update Pause/Resume label
			// when the state changes
			base.ConnectEvents();

			if ((_dataDictionary != null) &&
				(Measurement != null))
			{
				if (Measurement is VsaMeasurementBase)
				{
					// Connect to measurement running event to know when pause state
					// changes
					VsaMeasurementBase meas = Measurement as VsaMeasurementBase;
					// OnRunning fires when the run state changes, and the pause/resume label
					// follows it.
					meas.OnRunning += RefreshPauseResumeLabel;
				}
				// Sets the label once at connect time.
				RefreshPauseResumeLabel();

				// Connect to gate enable so we can update Gate supplemental text
				// when the state changes
				if(!Measurement.IsDigitalDemod)
				{
					IBooleanParameter gateEnableP = _dataDictionary[NameStringMeas.GateEnable]
						as IBooleanParameter;
					// The gate hook exists only outside digital demod, which has no gate key;
					// DisconnectEvents uses the same condition.
					gateEnableP.AfterValueChanged += OnGateEnableChanged;
					OnGateEnableChanged(gateEnableP, null);
				}

				// Show the playback key only when playback is enabled
				IBooleanParameter playbackP = _dataDictionary[NameStringApp.PlaybackEnabled]
					as IBooleanParameter;
				// Visibility is read only when events connect, so a later change to the playback
				// setting shows only after reconnecting.
				_playback.Visible = playbackP.Value;
			}
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();

			if (_dataDictionary != null)
			{
				if ((Measurement != null) && (Measurement is VsaMeasurementBase))
				{
					VsaMeasurementBase meas = Measurement as VsaMeasurementBase;
					meas.OnRunning -= RefreshPauseResumeLabel;
				}
				if (Measurement != null && !Measurement.IsDigitalDemod)
				{
					IBooleanParameter gateEnableP = _dataDictionary[NameStringMeas.GateEnable]
						as IBooleanParameter;
					if (gateEnableP != null)
					{
						gateEnableP.AfterValueChanged -= OnGateEnableChanged;
					}
				}
			}
		}

		protected override void InitializePanel()
		{
			base.InitializePanel();

			ResourceManager resMgr = ResourceMgr;

			bool isDigitalDemod = Measurement.IsDigitalDemod;

			// Add the soft keys
			HelpContext = 25856; // Sweep menu
			// A blank key stands in for main length so later keys do not shift position.
			if (isDigitalDemod)
			{
				//make room for soft keys not used in digital demod
				//we also don't want blank keys moving things around
				AddBlankKey();
			}
			else
			{
				// Main Length
				_mainTime.ButtonStyle = ActiveFunctionStyle.DualTone;
				_mainTime.SelectedDataParameter = _dataDictionary[NameStringMeas.TimeMainLength] as IParameter;
				_mainTime.HelpContext = 25769;
				Add(_mainTime);
				ActiveFunction = _mainTime;
			}

			// Pause/Resume
			_pause.ButtonStyle = ImmediateActionStyle.Normal;
			// Fixed positions keep pause, playback, gate and FFT points in the same slots in every
			// mode.
			_pause.Position = 2;
			_pause.Click += OnPauseClicked;
			_pause.HelpContext = 25857;
			Add(_pause);

			// playback setup
			_playback.ButtonStyle = BranchStyle.DualTone;
			_playback.Position = 4;
			_playback.BranchContext = new SoftPanelActivationInfo(typeof(PlaybackSetupPanel));
			Add(_playback);

			if (isDigitalDemod)
			{
				// add a blank key because there is no gate setup
				AddBlankKey();
			}
			else
			{
				// gate setup
				_gate.ButtonStyle = BranchStyle.DualTone;
				_gate.Position = 5;
				_gate.BranchContext = new SoftPanelActivationInfo(typeof(GateSetupPanel));
				Add(_gate);
			}

			if (isDigitalDemod)
			{
				//null fftPts in ddem
				AddBlankKey();
			}
			else
			{
				// FFT points
				_fftPts.ButtonStyle = ActiveFunctionStyle.AutoMan;
				_fftPts.Position = 6;
				_fftPts.SelectedBooleanParameter = _dataDictionary[NameStringNewMeas.AutoFreqPoints]
					as IBooleanParameter;
				_fftPts.SelectedDataParameter = _dataDictionary[NameStringNewMeas.FreqPoints]
					as IIntParameter;
				_fftPts.HelpContext = 25770;
				Add(_fftPts);
			}
		}
		#endregion

		#region Private methods
		
		/// <summary>
		/// Processes pause/resume
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnPauseClicked(Object sender, EventArgs e)
		{
			VsaImmediateAction aimAction =
				_dataDictionary[NameStringNewMeas.PauseResume] as VsaImmediateAction;
			aimAction.DoCallback();
		}

		private void RefreshPauseResumeLabel()
		{
			IVsaMeasurementBase vsaMeasBase =Measurement;
			Measurement meas = vsaMeasBase.Measurement;
			// The label depends only on whether the measurement is running.
			RefreshPauseResumeLabel(meas.IsRunning);
		}
		/// <summary>
		/// Event handler for pause/resume status event
		/// Updates label for pause/resume
		/// </summary>
		/// <param name="isRunning"></param>
		private void RefreshPauseResumeLabel(bool isRunning)
		{
			ResourceManager resMgr = ResourceMgr;
			// Shows Pause while running and Resume otherwise, so the label names the action the
			// key will take.
			if (isRunning)
			{
				_pause.LabelText1 = ResString(resMgr, "_pause_LabelText1");
			}
			else
			{
				_pause.LabelText1 = ResString(resMgr, "_resume_LabelText1");
			}
		}

		/// <summary>
		/// Updates gate enabling supplemental text when key dependencies change
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnGateEnableChanged(object sender, EventArgs e)
		{
			IBooleanParameter gateOnP = sender as IBooleanParameter;
			ResourceManager resMgr = ResourceMgr;
			string fmt = "[{0}]";
			// Gate supplemental text reuses the gate enable key's labels, so both keys show the
			// same words.
			if (gateOnP.Value)
				_gate.SupplementalText = string.Format(fmt, ResString(resMgr, "_gateEnable_LeftLabel"));
			else
				_gate.SupplementalText = string.Format(fmt, ResString(resMgr, "_gateEnable_RightLabel"));
		}
		#endregion
	}
}
