/*
 * Builds the RTSA View/Display soft panel. It replaces the base view keys with Normal, Density,
 * Density/Spectrogram, Spectrogram, Trace Zoom and Zone Span keys, bound as one one-of-N list to
 * "RtsaViewMenu". It also adds one shared active function key, m_viewSpecific. DoButtonSwitch is
 * the center of the panel: based on the view and, for Density/Spectrogram, the active window, it
 * turns that key into an Infinite/Finite persistence control or a Display Trace selector, or hides
 * it. View, window, context and axis-type events post DoButtonSwitch to the UI thread through
 * ControlsHelper.SafeBeginInvoke, and persistence changes post a label refresh the same way.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.ApplicationFramework;
using Agilent.SA.AppCommon;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.GPSA;
using Agilent.SA.Measurements.ColorSpectrogram;
using Agilent.SA.Measurements.RealTimeSpectrum;
using Agilent.SA.Utils.Implementation;

using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Utils.Implementation;

namespace Agilent.SA.Measurements.Rtsa
{
    internal class RtsaViewDisplayPanelInfo : GpsaViewDisplayPanelInfo
    {
        #region === Variables and Constructors ===

        // ==================================
        // ------ Data Members ------
        private IOneOfNSelectionBranchSoftKeyInfo m_histogramView;
        private IOneOfNSelectionBranchSoftKeyInfo m_histogramSpectrogramView;
        private IOneOfNSelectionBranchSoftKeyInfo m_rtsaSpectrogramView;
        /// <summary>
        /// One key reused for whichever view-specific control DoButtonSwitch chooses; it is
        /// protected, so subclasses can reach it.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_viewSpecific;
        /// <summary>
        /// Data Dictionary parameters
        /// </summary>
        private IBooleanParameter m_maxPersistence;
        private ITimeParameter m_persistence;
        /// <summary>
        /// The bound "RtsaViewMenu" parameter; it stays null until InitializePanelViews, so
        /// DoButtonSwitch and UpdateViewSpecific check it before use.
        /// </summary>
        private IEnumParameter m_viewMenu;
        private IStringParameter m_activeWindowName;

        // ------ Constructors ------
        public RtsaViewDisplayPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // Replace view oneOf parameters
            OneOfNInfoListCollection.Clear();
            OneOfNInfoList oneOfN;
            // Replaces the lists the base registered with one list of the six RTSA view keys,
            // bound to "RtsaViewMenu"; each key carries the RtsaViewMenu value it selects as
            // ButtonData.
            oneOfN = new OneOfNInfoList(new IOneOfNSelectionInfo[] {m_sweptMeasView
                                                            ,m_histogramView
                                                            ,m_histogramSpectrogramView
                                                            ,m_rtsaSpectrogramView
                                                            ,m_traceZoomView
                                                            ,m_zoneSpanView});
            oneOfN.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("RtsaViewMenu");
            OneOfNInfoListCollection.Add(oneOfN);

            m_activeWindowName = _dataDictionary.SafeGet<IStringParameter>("ActiveWindowName");
            // Becoming the active context runs the same refresh as a change of active window, so
            // the Density/Spectrogram branch and the view-specific key match the current window.
            ActiveContext += (sender, e) => OnActiveWindowName_AfterValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// The view and persistence parameters are fetched first, since the key setup and the
        /// DoButtonSwitch call below read them.
        /// </summary>
        protected override void InitializePanelViews()
        {
            m_viewMenu = _dataDictionary.SafeGet<IEnumParameter>("RtsaViewMenu");
            m_maxPersistence = _dataDictionary.SafeGet<IBooleanParameter>("MaxPersistence");
            m_persistence = _dataDictionary.SafeGet<ITimeParameter>("Persistence");
            m_isEdpLicRequired = false;
            base.InitializePanelViews();
            // Clears the keys the base added and rebuilds the panel in its own order, starting
            // with the display key.
            base.Clear();
            Add(_display);

            // active function to switch between Infinity and Finite Persistence
            m_viewSpecific = SoftKeyInfoFactory.CreateInstance(m_viewSpecific);
            m_viewSpecific.SetMultilineLabels(SoftpanelResources.Persistence);
            m_viewSpecific.ButtonStyle = ActiveFunctionStyle.BinaryData;
            // Initial visibility comes from the view value alone; DoButtonSwitch, called right
            // after, refines it using the active window.
            m_viewSpecific.Visible = RtsaCommon.IsHistogramRelatedView((RtsaViewMenu)m_viewMenu.Value);
            m_viewSpecific.SelectedDataParameter = m_persistence;
            m_viewSpecific.SelectedBooleanParameter = m_maxPersistence;
            m_viewSpecific.BinaryLeftText = SoftpanelResources.Infinite;
            m_viewSpecific.BinaryRightText = SoftpanelResources.Finite;
            m_viewSpecific.HelpContext = 52051;
            Add(m_viewSpecific);
            DoButtonSwitch();

            // Normal
            m_sweptMeasView.ButtonStyle = ImmediateActionStyle.TurnOn;
            m_sweptMeasView.SetMultilineLabels(SoftpanelResources.Normal);
            m_sweptMeasView.ButtonData = RtsaViewMenu.NormView;
            m_sweptMeasView.HelpContext = 52049;
            Add(m_sweptMeasView);

            // Density
            m_histogramView = SoftKeyInfoFactory.CreateInstance(m_histogramView);
            m_histogramView.ButtonStyle = BranchStyle.Normal;
            m_histogramView.Enabled = true;
            m_histogramView.HelpContext = -1;
            m_histogramView.KeyState = SoftKeyStates.Normal;
            m_histogramView.Name = "m_histogramView";
            m_histogramView.SetMultilineLabels(SoftpanelResources.Density);
            m_histogramView.UserEnabled = false;
            m_histogramView.Visible = true;
            m_histogramView.HelpContext = 52050;
            m_histogramView.BranchContext = GetHistogramBranchContext();
            m_histogramView.ButtonData = RtsaViewMenu.HistView;
            Add(m_histogramView);

            // Density/Spectrogram
            m_histogramSpectrogramView = SoftKeyInfoFactory.CreateInstance(m_histogramSpectrogramView);
            m_histogramSpectrogramView.ButtonStyle = BranchStyle.Normal;
            m_histogramSpectrogramView.Enabled = true;
            m_histogramSpectrogramView.HelpContext = -1;
            m_histogramSpectrogramView.KeyState = SoftKeyStates.Normal;
            m_histogramSpectrogramView.Name = "m_histogramSpectrumSpectrogramView";
            m_histogramSpectrogramView.SetMultilineLabels(SoftpanelResources.DensityRTSpecSpectrogram);
            m_histogramSpectrogramView.UserEnabled = false;
            m_histogramSpectrogramView.Visible = true;
            m_histogramSpectrogramView.HelpContext = -1;
            m_histogramSpectrogramView.ButtonData = RtsaViewMenu.HistSpectView;
            Add(m_histogramSpectrogramView);

			m_rtsaSpectrogramView = SoftKeyInfoFactory.CreateInstance(m_rtsaSpectrogramView);
			m_rtsaSpectrogramView.ButtonStyle = BranchStyle.Normal;
			m_rtsaSpectrogramView.Enabled = true;
			m_rtsaSpectrogramView.KeyState = SoftKeyStates.Normal;
			m_rtsaSpectrogramView.Name = "m_spectrogramView";
			m_rtsaSpectrogramView.SetMultilineLabels(SoftpanelResources.Spectrogram);
			m_rtsaSpectrogramView.UserEnabled = false;
			// Copies the visibility of the base spectrogram key, so this key is hidden wherever
			// that one is.
			m_rtsaSpectrogramView.Visible = m_spectrogramView.Visible;
			m_rtsaSpectrogramView.ButtonData = RtsaViewMenu.NormSpectView;
			m_rtsaSpectrogramView.HelpContext = 52063;
			m_rtsaSpectrogramView.BranchContext = GetSpectrogramBranchContext();
			Add(m_rtsaSpectrogramView);

			m_traceZoomView.ButtonData = RtsaViewMenu.TraceZoomView;
			m_traceZoomView.HelpContext = 52071;
			Add(m_traceZoomView);

			m_zoneSpanView.ButtonData = RtsaViewMenu.ZoneSpanView;
			m_zoneSpanView.HelpContext = 52072;
			Add(m_zoneSpanView);

            m_displayTrace.HelpContext = 52064;
            Display.HelpContext = -1;
            HelpContext = 52047;
        }

        #endregion



        #region === Init and Events ===

        /// <summary>
        /// Base class overridden. Add the Rtsa InternalEvents as well.
        /// </summary>
        protected override void ConnectEvents()
        {
            // Subscribed before the base events and removed in the same order in DisconnectEvents;
            // removing with a new delegate works because delegate equality compares target and
            // method.
            m_maxPersistence.AfterValueChanged += new EventHandler(MaxPersistenceChanged);
            base.ConnectEvents();
            m_activeWindowName.AfterValueChanged += new EventHandler(OnActiveWindowName_AfterValueChanged);
        }

        /// <summary>
        /// Base class overridden. Remove the Rtsa InternalEvents as well.
        /// </summary>
        protected override void DisconnectEvents()
        {
            m_maxPersistence.AfterValueChanged -= new EventHandler(MaxPersistenceChanged);
            base.DisconnectEvents();
            m_activeWindowName.AfterValueChanged -= new EventHandler(OnActiveWindowName_AfterValueChanged);
        }
        #endregion


        #region === EventHandlers ===
        
        protected override void OnViewChanged(object sender, EventArgs e)
        {
            MethodInvoker mi = delegate()
            {
                DoButtonSwitch();
            };
            // The update is posted to the UI thread through ParentControl, so the handler returns
            // before the key changes.
            ControlsHelper.SafeBeginInvoke(ParentControl, mi);
        }

        private void OnActiveWindowName_AfterValueChanged(object sender, EventArgs e)
		{
			MethodInvoker mi = delegate()
			{
				DoButtonSwitch();

				// Only the Density/Spectrogram view needs its branch retargeted: with the density
				// window active it opens histogram setup, and otherwise the RTSA spectrogram
				// panel.
				if (RtsaCommon.IsHistogramSpectrogramView(_dataDictionary))
				{
					// Don't want to disturb the branch state, so if it's on keep it on.
					SoftKeyStates oldSoftKeyState = m_histogramSpectrogramView.KeyState;

					// Update the branch for density/spectrogram
					if (RtsaCommon.IsDensityWindow(_dataDictionary))
						m_histogramSpectrogramView.BranchContext = GetHistogramBranchContext();
					else
						m_histogramSpectrogramView.BranchContext = GetSpectrogramBranchContext();

					// Restore the state
					m_histogramSpectrogramView.KeyState = oldSoftKeyState;
				}
			};
            ControlsHelper.SafeBeginInvoke(ParentControl, mi);
		}

        protected override void OnActiveContextChanged(object sender, EventArgs e)
        {
            MethodInvoker a = new MethodInvoker(() =>
            {
                DoButtonSwitch();
            });
            ControlsHelper.SafeBeginInvoke(ParentControl, a);
        }

        /// <summary>
        /// Update the trace selection when the trace selection axis type changed.
        /// </summary>
        protected override void OnTraceSelectionAxisTypeChanged(object sender, EventArgs e)
        {
            MethodInvoker mi = delegate()
            {
                DoButtonSwitch();
            };
            ControlsHelper.SafeBeginInvoke(ParentControl, mi);
        }

        /// <summary>
        /// Event called when max persistence changed.
        /// </summary>
        private void MaxPersistenceChanged(object sender, EventArgs args)
        {
            // The values are read when the event fires and captured by the delegate, so the posted
            // update shows them even if they change again before the UI thread runs it.
            bool infiniteOn = m_maxPersistence.Value;
            string finiteVal = m_persistence.FormattedValue;
            MethodInvoker mi = delegate()
            {
                UpdatePersistenceValue(infiniteOn, finiteVal);
            };
            ControlsHelper.SafeBeginInvoke(ParentControl, mi);
        }
        #endregion

        #region === Methods ===

        /// <summary>
        /// Update the active function state.
        /// </summary>
        private void UpdatePersistenceValue(bool infiniteOn, string finiteValue)
        {
            // With max persistence on, the key reads the localized Infinity text; with it off, it
            // shows the persistence time as formatted by the parameter.
            m_viewSpecific.DataText = infiniteOn
                ? ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Infinity)
                : finiteValue;
        }

        /// <summary>
        /// Switch active function button based on the view. This soft panel has a single
        /// relevant state parameter which determines the view!
        /// </summary>
        private void DoButtonSwitch()
        {
            // Events can fire before InitializePanelViews has fetched the view parameter; in that
            // case nothing is updated.
            if (m_viewMenu == null)
                return;

            // Three outcomes. The Persistence key shows for Density, or for Density/Spectrogram
            // with the density window active. The Display Trace key shows for spectrogram views,
            // or for Density/Spectrogram with the spectrogram window active. Otherwise the key is
            // hidden, for example in Normal view.
            if (RtsaCommon.IsHistogramView(_dataDictionary) ||
                (RtsaCommon.IsHistogramSpectrogramView(_dataDictionary) && RtsaCommon.IsDensityWindow(_dataDictionary)))
            {
                // Show the Persistence button
                m_viewSpecific.SetMultilineLabels(SoftpanelResources.Persistence);
                m_viewSpecific.ButtonStyle = ActiveFunctionStyle.BinaryData;
                // The key is rebound to the persistence parameters each time, because the same key
                // also serves as Display Trace.
                m_viewSpecific.SelectedDataParameter = _dataDictionary.SafeGet<ITimeParameter>("Persistence");
                m_viewSpecific.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("MaxPersistence");
                m_viewSpecific.Visible = true;
                m_viewSpecific.HelpContext = 52051;
                UpdatePersistenceValue(m_maxPersistence.Value, m_persistence.FormattedValue);
            }
            else if (RtsaCommon.IsSpectrogramRelatedView(_dataDictionary) ||
                (RtsaCommon.IsHistogramSpectrogramView(_dataDictionary) && !RtsaCommon.IsDensityWindow(_dataDictionary)))
            {
                // Show the Display Trace button
                m_viewSpecific.SetMultilineLabels(SoftpanelResources.DisplayTrace);
                m_viewSpecific.ButtonStyle = ActiveFunctionStyle.Normal;
                m_viewSpecific.Visible = true;
                m_viewSpecific.HelpContext = 52064;
                // Sets up the key for trace selection through the base axis-type update, then runs
                // UpdateViewSpecific.
                UpdateTraceSelection();
            }
            else
                // Hide the button
                m_viewSpecific.Visible = false;

			// Runs after every outcome so that the active function matches the current view.
			UpdateViewSpecific();
        }

		/// <summary>
		/// Makes m_viewSpecific the panel's active function for HistView, HistSpectView and
		/// NormSpectView; for any other view value the current active function is left as it is.
		/// </summary>
		protected void UpdateViewSpecific()
		{
			if (m_viewMenu == null || m_viewSpecific == null)
				return;

			RtsaViewMenu theView = (RtsaViewMenu)m_viewMenu.Value;

			switch (theView)
			{
				case RtsaViewMenu.HistView:
				case RtsaViewMenu.HistSpectView:
				case RtsaViewMenu.NormSpectView:
					{
						this.ActiveFunction = m_viewSpecific;
						break;
					}
				default:
					break;
			}
		}

        /// <summary>
        /// Overridden so that each trace selection update also reapplies the active function choice
        /// for the view.
        /// </summary>
        protected override void UpdateTraceSelection()
        {
            UpdateTraceSelectionAxisType(m_viewSpecific);
			UpdateViewSpecific();
        }

        #region / branch context /

        /// <summary>
        /// Each call returns a new activation info carrying only the data dictionary; it serves the
        /// Density key, and the Density/Spectrogram key while its density window is active.
        /// </summary>
        private SoftPanelActivationInfo GetHistogramBranchContext()
        {
            return new SoftPanelActivationInfo(typeof(HistogramSetupPanelInfo), new object[] { _dataDictionary });
        }

        private SoftPanelActivationInfo GetSpectrogramBranchContext()
        {
            return new SoftPanelActivationInfo(typeof(RtsaSpectrogramPanelInfo), new object[] { _dataDictionary });
        }

        #endregion / branch context /

        #endregion

    }

}
