/*
 * Builds the playback setup soft-key panel after the base initialization: position, start/stop,
 * start time, stop time and loop keys are styled, given labels or help contexts, and added in that
 * order. Only the loop key is bound to a data parameter, the playback-loop boolean. The other four
 * are added with Enabled set to false and no parameter attached. Labels come from the
 * SweepControlPanel resources through ResourceMgr.
 */
using System.Resources;

using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.UI.VSA.Common;
using Agilent.SA.Measurements.VSA;
using Keysight.SA.Data;

namespace Agilent.SA.UI.VSA.Common
{
	internal class PlaybackSetupPanel : VsaPanelBase
	{

		#region Data members
		//soft keys
		private IActiveFunctionSoftKeyInfo _position;
		private IRotarySoftKeyInfo _startStop;
		private IActiveFunctionSoftKeyInfo _startTime;
		private IActiveFunctionSoftKeyInfo _stopTime;
		private IRotarySoftKeyInfo _loop;
		#endregion

		#region Constructor / Destructor

		public PlaybackSetupPanel(IDataDictionary data)
			:
			base(data)
		{
		}
		#endregion
		#region Protected methods

		protected override void InitializePanel()
		{
			base.InitializePanel();

			// Kept in a local because each ResourceMgr read constructs a new ResourceManager.
			ResourceManager resMgr = ResourceMgr;

			// Add the soft keys
			HelpContext = 3520; // playback setup
			// Position
			_position.ButtonStyle = ActiveFunctionStyle.Info1;
			// Disabled here, and nothing in this class enables it again.
			_position.Enabled = false;
			_position.HelpContext = 3521; //Position
			Add(_position);

			// start Stop
			_startStop.ButtonStyle = RotaryStyle.Normal;
			_startStop.AddElement(ResString(resMgr, "_startStop_LeftLabel"),
				ResString(resMgr, "_startStop_RightLabel"));
			_startStop.Enabled = false;
			Add(_startStop);

			// Start time
			_startTime.ButtonStyle = ActiveFunctionStyle.Normal;
			_startTime.Enabled = false;
			_startTime.HelpContext = 3522;//Start time
			Add(_startTime);

			// Stop time
			_stopTime.ButtonStyle = ActiveFunctionStyle.Normal;
			_stopTime.Enabled = false;
			_stopTime.HelpContext = 3523;//Stop time
			Add(_stopTime);

			// Loop
			_loop.ButtonStyle = RotaryStyle.Normal;
			_loop.AddElement(ResString(resMgr, "_loop_LeftLabel"),
				ResString(resMgr, "_loop_RightLabel"));
			// The loop key's two labels are the rotary's two states for this boolean.
			_loop.SelectedBooleanParameter = _dataDictionary[NameStringRecord.PlayLoop]
				as IBooleanParameter;
			_loop.HelpContext = 3524;  //Loop
			Add(_loop);
		}

		#endregion

		#region Protected properties

		protected ResourceManager ResourceMgr
		{
			get
			{
				// Uses the SweepControlPanel resource set, the same one GateSetupPanel reads; a
				// new manager is created on every get.
				return new ResourceManager(typeof(SweepControlPanel));
			}
		}
		#endregion
	}
}
