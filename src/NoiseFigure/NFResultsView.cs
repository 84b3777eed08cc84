/*
 * Keeps the noise figure results view's selected trace (measured Trace or ENR) matched to the
 * active graph window while the split graph is shown. InitializeEvents wires two handlers and
 * UnInitializeEvents removes them. A change of selected trace moves the active window through
 * DoNextWindow, and a change of active window rewrites the selected trace. The shared
 * m_SwitchingWindow flag stops each handler's side effect from calling back into the other. Window
 * numbers move up by one whenever any of the four table editors is open.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils.TypeConverters;

namespace Agilent.SA.Measurements.NoiseFigure
{
    [DesignerCategory("")]
    public class NFResultsView : ResultsView
    {
        #region member variables
         /// <summary>
         /// The trace that markers and limit lines act on; its value is cast to
         /// NoiseFigureEnums.MarkerTraceEnum and only ever set to Trace or ENR here.
         /// </summary>
         private IEnumParameter m_SelectedTrace;
        private IEnumParameter m_Layout;
        private IOnOffParameter m_OverlayedTraces;
        /// <summary>
        /// True while this view is itself changing the window or the selected trace, so
        /// SelectedTraceValueChanged ignores the ValueChanged events that result.
        /// </summary>
        private bool m_SwitchingWindow;
        private IBooleanParameter m_FreqTableEditorState;
        private IBooleanParameter m_EnrTableEditorState;
        private IBooleanParameter m_LimitTableEditorState;
        private IBooleanParameter m_LossTableEditorState;
        /// <summary>
        /// Re-entry guard for DoSplitGraphNextWindow; it is cleared while that method changes
        /// SelectedWindow and the trace, and set again at its end.
        /// </summary>
        private bool m_AcceptInterrupt = true;
        #endregion

        #region Constructor
        public NFResultsView(IDataDictionary dd)
            : base(dd)
        {
            m_SelectedTrace = dd.SafeGet<IEnumParameter>(NameStrings.SelectedTrace);
            m_Layout = dd.SafeGet<IEnumParameter>(NameStrings.Layout);
            m_OverlayedTraces = dd.SafeGet<IOnOffParameter>(NameStrings.OverlayedTraces);

            // The four editor states are read only by IsShowEditorLayout; the limit editor state
            // is looked up by a literal name rather than a NameStrings entry.
            m_EnrTableEditorState = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.NFEnrTableEditorState);
            m_LossTableEditorState = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.NFLossTableEditorState);
            m_FreqTableEditorState = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.NFFreqTableEditorState);
            m_LimitTableEditorState = DataDictionary.SafeGet<IBooleanParameter>("LimitsTableEditorState");
        }

        #endregion
        #region Event Related
        protected override void InitializeEvents()
        {
            base.InitializeEvents();

            EventConnectionManager.Add(m_SelectedTrace, SelectedTraceValueChanged);
            ActiveResultWindowChanged += OnActiveResultWindowChanged;
        }

        protected override void UnInitializeEvents()
        {
            base.UnInitializeEvents();
            // Mirrors the Add in InitializeEvents so the handler stops receiving the parameter's
            // ValueChanged events once the view is torn down.
            EventConnectionManager.Remove(m_SelectedTrace, SelectedTraceValueChanged, "ValueChanged");
            ActiveResultWindowChanged -= OnActiveResultWindowChanged;
        }

        /// <summary>
        /// Runs on every selected-trace change from any source; in split graph it moves focus to
        /// the other graph window so the window follows the trace.
        /// </summary>
        private void SelectedTraceValueChanged(object sender, EventArgs eventArgs)
        {
            if (!m_SwitchingWindow)
            {
                if (IsDisplayingSplitGraph())
                {
                    // DoNextWindow toggles between the two graph windows and does not read the new
                    // trace value.
                    DoNextWindow();
                }
            }
        }


        /// <summary>
        /// when the active graph window is changed , make sure the selected trace is correct
        /// otherwise, the marker and limit line will affect unexpedted trace
        /// </summary>
        private void OnActiveResultWindowChanged(object sender, EventArgs eventArgs)
        {
            //in split graph, we want the selectedtrace matches the active graph window
            //in combined graph, we don't care about it
            if (IsDisplayingSplitGraph())
            {
                // Set before m_SelectedTrace is written below, so the resulting ValueChanged does
                // not call DoNextWindow and move the window straight back.
                m_SwitchingWindow = true;

                int TraceWindow;
                int EnrWindow;

                // Example: with no editor open the Trace graph is window 1 and the ENR graph is
                // window 2; with the ENR table editor open they are 2 and 3. Any other
                // SelectedWindow value leaves the trace unchanged.
                if (!IsShowEditorLayout())
                {
                    TraceWindow = 1;
                    EnrWindow = 2;
                }
                else
                {
                    TraceWindow = 2;
                    EnrWindow = 3;
                }

                if (this.SelectedWindow == TraceWindow)
                {
                    //base on the design, in the trace window, user could do limit/marker
                    //and the user operation affect the mesTrace, so we need to make sure 
                    //that when the trace window is active, selectedTrace is mestrace
                    if ((NoiseFigureEnums.MarkerTraceEnum)m_SelectedTrace.Value != NoiseFigureEnums.MarkerTraceEnum.Trace)
                    {
                        m_SelectedTrace.Value = NoiseFigureEnums.MarkerTraceEnum.Trace;
                    }
                }
                else if (this.SelectedWindow == EnrWindow)
                {
                    // Written only when it differs, which avoids raising a needless ValueChanged.
                    if ((NoiseFigureEnums.MarkerTraceEnum)m_SelectedTrace.Value != NoiseFigureEnums.MarkerTraceEnum.ENR)
                    {
                        m_SelectedTrace.Value = NoiseFigureEnums.MarkerTraceEnum.ENR;
                    }
                }
                m_SwitchingWindow = false;
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// True if any of the four table editors is open; callers then shift both graph window
        /// numbers up by one.
        /// </summary>
        private bool IsShowEditorLayout()
        {
            return m_FreqTableEditorState.Value || m_EnrTableEditorState.Value || m_LimitTableEditorState.Value ||m_LossTableEditorState.Value;
        }
        /// <summary>
        /// Split graph means Graph layout with overlay off, and combined graph means Graph layout
        /// with overlay on; in any other layout neither helper is true and DoNextWindow does
        /// nothing.
        /// </summary>
        private bool IsDisplayingSplitGraph()
        {
            return (m_OverlayedTraces.Value == OnOffValue.Off
                && (NoiseFigureEnums.Layout)m_Layout.Value == NoiseFigureEnums.Layout.Graph);
        }
        private bool IsDisplayingCombinedGraph()
        {
            return (m_OverlayedTraces.Value == OnOffValue.On
                    && (NoiseFigureEnums.Layout)m_Layout.Value == NoiseFigureEnums.Layout.Graph);
        }

        /// <summary>
        /// Moves focus to the other graph. In the split layout it changes the active window and
        /// sets the matching trace, while in the combined layout it only toggles the trace.
        /// m_SwitchingWindow stays set for the whole switch, so the trace write does not re-enter
        /// through SelectedTraceValueChanged.
        /// </summary>
        protected override void DoNextWindow()
        {
            m_SwitchingWindow = true;

            if (IsDisplayingSplitGraph())
            {
                DoSplitGraphNextWindow();
            }
            else if (IsDisplayingCombinedGraph())
            {
                DoCombindGraphNextWindow();
            }

            m_SwitchingWindow = false;
        }

        private void DoSplitGraphNextWindow()
        {
            // If a switch is already under way, the window and trace are left unchanged.
            if (m_AcceptInterrupt)
            {
                //UI responses interrupt us, blocking interrupt until processing is finished
                m_AcceptInterrupt = false;
                int TraceWindow;
                int EnrWindow;

                if (!IsShowEditorLayout())
                {
                    TraceWindow = 1;
                    EnrWindow = 2;
                }
                else
                {
                    TraceWindow = 2;
                    EnrWindow = 3;
                }

                if (this.SelectedWindow == TraceWindow)
                {
                    // Example: with no editor open, window 1 active becomes window 2 with ENR
                    // selected, and window 2 active becomes window 1 with Trace selected.
                    this.SelectedWindow = TraceWindow + 1;
                    if ((NoiseFigureEnums.MarkerTraceEnum)m_SelectedTrace.Value != NoiseFigureEnums.MarkerTraceEnum.ENR)
                    {
                        m_SelectedTrace.Value = NoiseFigureEnums.MarkerTraceEnum.ENR;
                    }
                }
                else if (this.SelectedWindow == EnrWindow)
                {
                    this.SelectedWindow = EnrWindow - 1;
                    if ((NoiseFigureEnums.MarkerTraceEnum)m_SelectedTrace.Value != NoiseFigureEnums.MarkerTraceEnum.Trace)
                    {
                        m_SelectedTrace.Value = NoiseFigureEnums.MarkerTraceEnum.Trace;
                    }
                }
            }
            m_AcceptInterrupt = true;
        }

        private void DoCombindGraphNextWindow()
        {
            // The combined graph has only one window, so only the trace toggles: Trace becomes
            // ENR, and any other value becomes Trace.
            m_SelectedTrace.Value = (NoiseFigureEnums.MarkerTraceEnum)m_SelectedTrace.Value == NoiseFigureEnums.MarkerTraceEnum.Trace
                                               ? NoiseFigureEnums.MarkerTraceEnum.ENR 
                                               : NoiseFigureEnums.MarkerTraceEnum.Trace;
        }

        #endregion
    }
}
