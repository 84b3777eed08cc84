/*
 * Attaches a VSA trace view to each VSA measurement in a dictionary, but only when the current
 * presentation is WPF. ConnectMeasToDisplay tries each value as VsaMeasurementBase, then as
 * VsaMeasurementBaseEx, and skips any other value. Both ConnectDisplay overloads build the view
 * synchronously on the WPF application dispatcher, initialize it with the measurement, then hand
 * its result and draw-engine controls back to that measurement.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.Measurements.VSA.Display;
using Agilent.SA.Measurements.VSA.Display.Views;
using Agilent.SA.UI.VSA.Display;
using Agilent.SA.UI.VSA.Measurement;

namespace Agilent.SA.UI.VSA.Common
{
	/// <summary>
	/// Utility functions specific to VXA and UXA.
	/// </summary>
	public static class VxaUxaUtil {
		/// <summary>
		/// Returns false when no IPresentation service is registered or the presentation is
		/// anything but Wpf.
		/// </summary>
		public static bool IsWpfPresentation() {
			bool isWpf = false;

			IPresentation presentation = InstrumentServiceProvider.GetService<IPresentation>();
            if (presentation != null)
            {
				switch (presentation.CurrentPresentation) {
					case UiType.Wpf:
						isWpf = true;
						break;
					default:
						break;
				}
			}

			return isWpf;
		}

		public static void ConnectMeasToDisplay(Dictionary<string, IMeasurement> measContainer) {
			if (!IsWpfPresentation()) {
				return;
			}

			// The Dictionary enumerator implements IDictionaryEnumerator, so Value yields each
			// measurement directly.
			IDictionaryEnumerator enumerator = (IDictionaryEnumerator)measContainer.GetEnumerator();
			while (enumerator.MoveNext()) {
				Measurements.VSA.VsaMeasurementBase vsaMeas = enumerator.Value as Measurements.VSA.VsaMeasurementBase;
				if (vsaMeas != null) {
					ConnectDisplay(vsaMeas);
				}
                else
                {
                    Measurements.VSA.VsaMeasurementBaseEx vsaEx = enumerator.Value as Measurements.VSA.VsaMeasurementBaseEx;
                    if (vsaEx != null)
                    {
                        ConnectDisplay(vsaEx);
                    }
                }
            }
		}

        private static void ConnectDisplay(VsaMeasurementBaseEx vsaMeasEx)
        {
            System.Windows.Threading.Dispatcher dispatcher = System.Windows.Application.Current.Dispatcher;
            // Invoke blocks until the lambda has run on the dispatcher thread, so the view exists
            // and is connected before the caller continues.
            dispatcher.Invoke(new Action(() =>
            {
                VsaTraceView traceView = new VsaTraceView(vsaMeasEx.DataDictionary);
                traceView.ViewName = "VsaTraceView";
                traceView.Initialize(vsaMeasEx);

                // Unlike the other overload, this call passes an extra false argument.
                vsaMeasEx.ConnectDisplay(traceView.ResultControls, traceView.DrawEngineControls, traceView, false);
            }));
        }

        private static void ConnectDisplay(VsaMeasurementBase vsaMeas) {
			System.Windows.Threading.Dispatcher dispatcher = System.Windows.Application.Current.Dispatcher;
			dispatcher.Invoke(new Action(() => {
				VsaTraceView traceView = new VsaTraceView(vsaMeas.DataDictionary);
				traceView.ViewName = "VsaTraceView";
				traceView.Initialize(vsaMeas);

				vsaMeas.ConnectDisplay(traceView.ResultControls, traceView.DrawEngineControls, traceView);
			}));
		}
	}
}
