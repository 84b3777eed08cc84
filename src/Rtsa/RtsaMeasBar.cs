/*
 * Fills the annotation cells of a real-time spectrum measurement bar from measurement parameters:
 * center frequency, trigger delay, average type and count, detector, and minimum signal duration.
 * BindData looks up the parameters by name and subscribes change handlers. It also detaches some
 * gate and NFE handlers that the base class set up. Each handler queues its cell update on the
 * control's thread through ControlsHelper.SafeBeginInvoke. Whether the PVT window is active
 * decides which detector and trigger delay are shown. Dispose removes the handlers added here.
 */
using System;
using System.Linq;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.ComponentModel;
using Keysight.SA.Data;
using Agilent.SA.FrameworkInterface;
using Agilent.SA.GPSA;
using Agilent.SA.Measurements.Spectrum;
using Agilent.SA.Graph;
using Agilent.SA.Resource;
using Agilent.SA.Types;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.Rtsa
{
	public class RtsaMeasBar : GpsaMeasBar
	{
		/// <summary>
		/// Unlike the other fields, this is rebound on every BindData call, because it comes from
		/// the current measurement's DetectorUI.
		/// </summary>
		private IEnumParameter m_detector;
		private IEnumParameter m_pvtDetector;
		private IStringParameter m_activeWindow;
		private IBooleanParameter m_fmtTrigDelayState;
		private ITimeParameter m_fmtTrigDelay;
        private ITimeParameter m_minSigDuration;
        private IBooleanParameter m_sweptActive;

		/// <summary>
		/// Hide the detector panel
		/// </summary>
		public RtsaMeasBar(IMeasurement meas) : base(meas)
		{
			// The panel is checked for null before it is hidden.
			if (m_detectorPanel != null)
				m_detectorPanel.Visible = false;
			m_trigNames[TriggerSource.LevelA] = EnumDisplayNames.Level;
		}

		public override void BindData(IMeasurement currMeas, GPSADisplay display)
		{
			// Clears E1 and sets the bold cell styles before the base binding runs.
			CellE1 = string.Empty;
			CellE1Style = System.Drawing.FontStyle.Bold;
			CellE2Style = System.Drawing.FontStyle.Bold;
			CellG2Style = System.Drawing.FontStyle.Bold;
			CellF2Style = System.Drawing.FontStyle.Bold;

			base.BindData(currMeas, display);

			// PVT Detector
			if (m_pvtDetector == null)
			{
				m_pvtDetector = m_data.SafeGet<IEnumParameter>("PvtDetector");
				m_pvtDetector.AfterValueChanged += PvtDetectorChanged;
			} 

			// The detector belongs to the measurement passed in, so the old subscription is
			// removed before rebinding. Otherwise the old parameter would keep firing into this
			// bar.
			if (m_detector != null)
			{
				m_detector.AfterValueChanged -= DetectorChanged;
				m_detector = null;
			}

			m_detector = ((GPSAMeasurement)currMeas).DetectorUI.DetectorFunction[0];
			m_detector.AfterValueChanged += DetectorChanged;

			// Active Window
			if (m_activeWindow == null)
			{
				m_activeWindow = m_data.SafeGet<IStringParameter>("ActiveWindowName");
				m_activeWindow.AfterValueChanged += ActiveWindowChanged;
				// Called once right away so the window-dependent cells match the current window
				// without waiting for a change.
				ActiveWindowChanged(this, EventArgs.Empty);
			}

			// PVT Trigger Delay
			if (m_fmtTrigDelayState == null)
			{
				m_fmtTrigDelayState = m_data.SafeGet<IBooleanParameter>("FmtTriggerDelayState");
				m_fmtTrigDelayState.AfterValueChanged += FmtTriggerDelayStateChanged;
			}

			if (m_fmtTrigDelay == null)
			{
				m_fmtTrigDelay = m_data.SafeGet<ITimeParameter>("FmtTriggerDelay");
				m_fmtTrigDelay.AfterValueChanged += FmtTrigDelayChanged;
			}

			// Ignore base class event handling for gate state
			if (m_gateState != null)
				m_gateState.AfterValueChanged -= GateStateChanged;

			if (m_gateMethod != null)
				m_gateMethod.AfterValueChanged -= GateStateChanged;

			// The base NFE change handler is also detached for this bar.
			if (m_nfe != null)
				m_nfe.AfterValueChanged -= OnNfeChanged;

            // One null check covers both parameters, and both share MinSigDurationChanged, since
            // either one changes CellA2.
            if (m_minSigDuration == null)
            {
                m_minSigDuration = m_data.SafeGet<ITimeParameter>("MinSignalDuration");
                m_sweptActive = m_data.SafeGet<IBooleanParameter>("SweptDensityActive");
                m_minSigDuration.AfterValueChanged += MinSigDurationChanged;
                m_sweptActive.AfterValueChanged += MinSigDurationChanged;
            }
                     
			CellA1 = "100 % POI:";
			// Called directly to fill CellA2 at bind time; the handler does not read its
			// arguments.
			MinSigDurationChanged(this,null);
		}

		protected override void UpdateCenterFrequencyCell() 
		{
			CellE0 = "Center Freq: " + m_centerFrequency.FormattedValue;
		}

		protected override void UpdateTriggerDelayCell()
		{
			// A trigger source of FmtA selects the FMT delay and state pair; any other source uses
			// the base trigger delay pair.
			bool isPvtWindow = m_trigSource.Value.Equals(TriggerSource.FmtA);
			ITimeParameter triggerDelayParameter = isPvtWindow ? m_fmtTrigDelay : m_trigDelay;
			IBooleanParameter triggerDelayStateParameter = isPvtWindow ? m_fmtTrigDelayState : m_trigDelayState;

			// The cell is blanked when the chosen delay state is off or the source is Immediate.
			// For example, Immediate with the delay state on still shows a blank.
			if (!triggerDelayStateParameter.Value || (TriggerSource)m_trigSource.Value == TriggerSource.Immediate)
			{
				CellF1 = " ";
				return;
			}

			CellF1 = "Trig Delay: " + triggerDelayParameter.FormattedValue;
		}

		protected override void UpdateAverageTypeCell()
		{
			// The PVT window shows no average type.
			if (RtsaCommon.IsPvtWindow(m_data))
			{
				CellE2 = string.Empty;
			}
			else
			{
				StringBuilder annotation = new StringBuilder();
				const string typeTitle = "Avg Type: ";
				string avgTypeString;

				switch ((AverageType)m_avgType.Value)
				{
				    case AverageType.Log:
				        avgTypeString = "Log-Pwr";
				        break;
				    case AverageType.Rms:
				        avgTypeString = "RMS";
				        break;
				    case AverageType.Scalar:
				        avgTypeString = "Voltage";
				        break;
				    default:
				        // Any other average type leaves the cell as the title followed by a blank.
				        avgTypeString = " ";
				        break;
				}

				annotation.Append(typeTitle);
				annotation.Append(avgTypeString);
			    CellE2 = annotation.ToString();
			}
		}
			
		protected override void UpdateAverageCountCell()
		{
			// When averaging is off, the count cell is cleared instead of showing the hold
			// annotation.
			if (m_averState.Value.Equals(false))
			{
				CellF2 = string.Empty;
			}
			else
			{
				CellF2 = Averaging.GetAvgHoldAnnotation(m_parentMeas);
			}
		}

		void ActiveWindowChanged(object sender, EventArgs e)
		{
			// Refreshes every cell that depends on the active window. Both detector handlers are
			// queued, and each checks the window, so only the one that matches the window writes
			// CellG2.
			MethodInvoker mi = delegate
			{
				UpdateAverageCountCell();
				UpdateAverageTypeCell();

				DetectorChanged(sender, e);
				PvtDetectorChanged(sender, e);
			};
			ControlsHelper.SafeBeginInvoke(this, mi);
		}

		void DetectorChanged(object sender, EventArgs e)
		{
			MethodInvoker mi = delegate
			{
				// In the PVT window, CellG2 is owned by PvtDetectorChanged.
				if (RtsaCommon.IsPvtWindow(m_data))
					return;

				CellG2 = "Detector: " + m_detector.Value;
			};
			ControlsHelper.SafeBeginInvoke(this, mi);
		}

		void PvtDetectorChanged(object sender, EventArgs e)
		{
			MethodInvoker mi = delegate
			{
				if (!RtsaCommon.IsPvtWindow(m_data))
					return;

				CellG2 = "Detector: " + m_pvtDetector.Value;
			};
			ControlsHelper.SafeBeginInvoke(this, mi);
		}

		void FmtTriggerDelayStateChanged(object sender, EventArgs e)
		{
			// The delay cell update is queued on the control's thread rather than run on the
			// thread that raised the change.
			ControlsHelper.SafeBeginInvoke(this, UpdateTriggerDelayCell);
		}

		void FmtTrigDelayChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, UpdateTriggerDelayCell);
		}

        void MinSigDurationChanged(object sender, EventArgs e) 
        {
            MethodInvoker mi = delegate
            {
                // When swept density is active, the duration is shown per step, for example the
                // formatted duration followed by "/step".
                string sweptPerStep = m_sweptActive.Value ? "/step" : " ";
                CellA2 = m_minSigDuration.FormattedValue + sweptPerStep;
            };
            ControlsHelper.SafeBeginInvoke(this, mi);
        }

		[SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "m_detectorPanel")]
		protected override void Dispose(bool disposing)
		{
			// Handlers are removed only on explicit disposal. Each field is nulled so a later
			// BindData or Dispose does not unsubscribe again.
			if (disposing)
			{
				// free managed resources
				if (m_detector != null)
					m_detector.AfterValueChanged -= DetectorChanged;
				m_detector = null;

				if (m_pvtDetector != null)
					m_pvtDetector.AfterValueChanged -= PvtDetectorChanged;
				m_pvtDetector = null;

				if (m_activeWindow != null)
					m_activeWindow.AfterValueChanged -= ActiveWindowChanged;
				m_activeWindow = null;

				if (m_fmtTrigDelayState != null)
					m_fmtTrigDelayState.AfterValueChanged -= FmtTriggerDelayStateChanged;
				m_fmtTrigDelayState = null;

				if (m_fmtTrigDelay != null)
					m_fmtTrigDelay.AfterValueChanged -= FmtTrigDelayChanged;
				m_fmtTrigDelay = null;

                if (m_minSigDuration != null)
			        m_minSigDuration.AfterValueChanged -= MinSigDurationChanged;
		        m_minSigDuration = null;

                // This field shares MinSigDurationChanged with m_minSigDuration, so it needs its
                // own unsubscribe.
                if (m_sweptActive != null)
                    m_sweptActive.AfterValueChanged -= MinSigDurationChanged;
                m_sweptActive = null;
            }
			// The base is disposed in both cases, after this class's own cleanup.
			base.Dispose(disposing);
		}
	}
}
