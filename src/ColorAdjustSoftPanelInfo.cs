/*
 * Builds a soft panel of keys that edit hue settings, trigger a hue auto-adjust action, pick a
 * trace selection axis and couple a marker to the trace. The constructor looks each parameter up
 * in the data dictionary by name, creates two event handler delegates once, and then builds and
 * binds the keys. ConnectEvents and DisconnectEvents attach and detach those handlers while the
 * panel is connected. Pressing the auto-adjust key runs the data dictionary's action callback.
 * Changing the trace selection axis makes the panel step back to the previous panel.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.SAApp.Presentation;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Utils;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements
{
	public class ColorAdjustSoftPanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// Key descriptions, created by the factory in InitializePanelViews and added to the panel
		/// in the order they are declared here.
		/// </summary>
		protected IActiveFunctionSoftKeyInfo m_refHueBtnInfo;
		protected IActiveFunctionSoftKeyInfo m_refHuePositionBtnInfo;
		protected IActiveFunctionSoftKeyInfo m_bottomHuePositionBtnInfo;
		protected IImmediateActionSoftKeyInfo m_autoAdjustHuePositionBtnInfo;
		protected IRotarySoftKeyInfo m_traceSelectionBtnInfo;
        protected IRotarySoftKeyInfo m_coupleMarkerOnTraceBtnInfo;

        /// <summary>
        /// Parameters and the action the keys are bound to; all are fetched in the constructor
        /// before any key is built.
        /// </summary>
        private IDoubleParameter m_refHue;
        private IIntParameter m_refHuePosition;
        private IIntParameter m_bottomHuePosition;
        private ImmediateAction m_autoAdjustHuePosition;
        private IBooleanParameter m_coupleMarkerOnTrace;
        private IEnumParameter m_traceSelectionAxisType;
				
        //Delegates.
        protected EventHandler m_AutoAdjustHuePositionEventHandler;
        /// <summary>
        /// Both handlers are created once in the constructor, so the same delegate instance is
        /// subscribed in ConnectEvents and removed in DisconnectEvents.
        /// </summary>
        protected EventHandler m_TraceSelectionAxisTypeEventHandler;

        public ColorAdjustSoftPanelInfo(IDataDictionary data) :
            base(data, data)
        {
            base.Name = "ColorAdjustPanelInfo";
            base.Title = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.ColorAdjust);
            base.HelpContext = 3887;
            m_refHue = _dataDictionary.SafeGet<IDoubleParameter >("SpectrogramHue");
            m_refHuePosition = _dataDictionary.SafeGet<IIntParameter>("SpectrogramRefHuePosition");
            m_bottomHuePosition = _dataDictionary.SafeGet<IIntParameter >("SpectrogramBottomHuePosition");
            m_autoAdjustHuePosition = _dataDictionary.SafeGet<ImmediateAction>("SpectrogramAutoAdjustHuePosition");
            m_traceSelectionAxisType = _dataDictionary.SafeGet<IEnumParameter>("TraceSelectionAxisType");
            m_coupleMarkerOnTrace = _dataDictionary.SafeGet<IBooleanParameter>("CoupleTraceMarker");    
            // The delegates must exist before ConnectEvents runs, because it subscribes these
            // fields rather than new instances.
            m_AutoAdjustHuePositionEventHandler = new EventHandler(AutoAdjustHuePositionEventHandler);
            m_TraceSelectionAxisTypeEventHandler = new EventHandler(TraceSelectionAxisTypeEventHandler);
            // Runs last because each key is bound to a parameter field, and those fields must
            // already be assigned.
            InitializePanelViews();
		}

        /// <summary>
        /// OnConnect -- overridden to attach event listeners
        /// </summary>
        protected override void ConnectEvents()
        {
            // The base connects first, then this panel adds its own two subscriptions.
            base.ConnectEvents();

            m_autoAdjustHuePositionBtnInfo.Click += m_AutoAdjustHuePositionEventHandler;
            m_traceSelectionAxisType.AfterValueChanged += m_TraceSelectionAxisTypeEventHandler;
        }

        /// <summary>
        /// OnDisconnect - overridden to remove event listeners
        /// </summary>
        protected override void DisconnectEvents()
        {
            // Detaches in the reverse of the ConnectEvents order, before the base disconnects.
            m_traceSelectionAxisType.AfterValueChanged -= m_TraceSelectionAxisTypeEventHandler;
            m_autoAdjustHuePositionBtnInfo.Click -= m_AutoAdjustHuePositionEventHandler;
            base.DisconnectEvents();
        }

        /// <summary>
        /// Event handler for auto adjust hue position event.
        /// </summary>
        /// <param name="sender">sender of the event.</param>
        /// <param name="args">Event arguments</param>
        protected void AutoAdjustHuePositionEventHandler(Object sender, EventArgs args)
        {
            // Runs the action's callback with no arguments through late binding, so an exception
            // thrown by the callback arrives wrapped in a TargetInvocationException.
            m_autoAdjustHuePosition.CallbackDelegate.DynamicInvoke();
        }

        /// <summary>
        /// Form method to respond to changes in the Trace Selection button.
        /// </summary>
        /// <param name="sender">button group that changed</param>
        /// <param name="args">Arguments relating to the event</param>
        protected void TraceSelectionAxisTypeEventHandler(Object sender, EventArgs args)
        {
            // Exit this panel when the trace selection axis is changed.
            MethodInvoker GoPreviousMethod = delegate()
                                                 {
                                                     // The explicit return is redundant; the delegate
                                                     // only steps back.
                                                     Previous();
                                                     return;
                                                 };
            // Previous is posted to the parent control's thread with BeginInvoke rather than
            // called directly, so it runs after the value-change notification has returned.
            ControlsHelper.SafeBeginInvoke((Control)this.ParentControl, GoPreviousMethod);
        }

        private void InitializePanelViews()
        {
            m_refHueBtnInfo = SoftKeyInfoFactory.CreateInstance(m_refHueBtnInfo);
            m_refHuePositionBtnInfo = SoftKeyInfoFactory.CreateInstance(m_refHuePositionBtnInfo);            
            m_bottomHuePositionBtnInfo = SoftKeyInfoFactory.CreateInstance(m_bottomHuePositionBtnInfo);
            m_autoAdjustHuePositionBtnInfo = SoftKeyInfoFactory.CreateInstance(m_autoAdjustHuePositionBtnInfo);
            m_traceSelectionBtnInfo = SoftKeyInfoFactory.CreateInstance(m_traceSelectionBtnInfo);
            m_coupleMarkerOnTraceBtnInfo = SoftKeyInfoFactory.CreateInstance(m_coupleMarkerOnTraceBtnInfo);

            #region --- Ref Hue SoftKey ---
            // Default style, unlike the two position keys below, because this key edits the double
            // hue value and not an integer position.
            m_refHueBtnInfo.ButtonStyle = ActiveFunctionStyle.Default;
            m_refHueBtnInfo.Enabled = true;
            m_refHueBtnInfo.HelpContext = 3884;
            m_refHueBtnInfo.Name = "m_refHueBtnInfo";
            m_refHueBtnInfo.LabelText1 =
                ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.ColorAdjustRefHue);
            // The second label line is left empty, whereas the position keys use it for the word
            // Position.
            m_refHueBtnInfo.LabelText2 = "";
            m_refHueBtnInfo.Visible = true;
            m_refHueBtnInfo.UserEnabled = false;
            m_refHueBtnInfo.SelectedDataParameter = m_refHue;
            Add(m_refHueBtnInfo);
            #endregion

            #region --- Ref Hue Position SoftKey ---
            // Uses the same first label as the ref hue key; the second label line and the integer
            // parameter tell the two keys apart.
            m_refHuePositionBtnInfo.ButtonStyle = ActiveFunctionStyle.Numeric;
            m_refHuePositionBtnInfo.Enabled = true;
            m_refHuePositionBtnInfo.HelpContext = 3885;
            m_refHuePositionBtnInfo.Name = "m_refHuePositionBtnInfo";
            m_refHuePositionBtnInfo.LabelText1 =
                ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.ColorAdjustRefHue);
            m_refHuePositionBtnInfo.LabelText2 =
                ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Position);
            m_refHuePositionBtnInfo.Visible = true;
            m_refHuePositionBtnInfo.UserEnabled = false;
            m_refHuePositionBtnInfo.SelectedDataParameter = m_refHuePosition;
            Add(m_refHuePositionBtnInfo);
            #endregion

            #region --- Bottom Hue Position SoftKey ---
            m_bottomHuePositionBtnInfo.ButtonStyle = ActiveFunctionStyle.Numeric;
            m_bottomHuePositionBtnInfo.Enabled = true;
            m_bottomHuePositionBtnInfo.HelpContext = 3886;
            m_bottomHuePositionBtnInfo.Name = "m_bottomHuePositionBtnInfo";
            m_bottomHuePositionBtnInfo.LabelText1 =
                ApplicationResourceHelper.GetMessage(
                    ApplicationResourceHelper.SoftpanelKeys.ColorAdjustBottomHue);
            m_bottomHuePositionBtnInfo.LabelText2 =
                ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Position);
            m_bottomHuePositionBtnInfo.Visible = true;
            m_bottomHuePositionBtnInfo.UserEnabled = false;
            m_bottomHuePositionBtnInfo.SelectedDataParameter = m_bottomHuePosition;
            Add(m_bottomHuePositionBtnInfo);
            #endregion

            #region --- Auto Adjust Hue Position Softkey ---
            // No parameter is bound to this key; pressing it does something only through the Click
            // handler attached in ConnectEvents.
            m_autoAdjustHuePositionBtnInfo.ButtonStyle = ImmediateActionStyle.Normal;
            m_autoAdjustHuePositionBtnInfo.Enabled = true;
            m_autoAdjustHuePositionBtnInfo.HelpContext = 0;
            m_autoAdjustHuePositionBtnInfo.Name = "m_autoAdjustHuePositionBtnInfo";
            m_autoAdjustHuePositionBtnInfo.SetMultilineLabels(SoftpanelResources.AutoAdjustHuePositions);
            m_autoAdjustHuePositionBtnInfo.Visible = true;
            m_autoAdjustHuePositionBtnInfo.UserEnabled = false;
            Add(m_autoAdjustHuePositionBtnInfo);
            #endregion

            #region --- Trace Selection Axis Softkey ---
            m_traceSelectionBtnInfo.ButtonStyle = RotaryStyle.Horizontal2Choice;
            // Each element pairs a display string with an enum value, so choosing an element
            // writes that value into the bound enum parameter, which then raises
            // AfterValueChanged.
            m_traceSelectionBtnInfo.SelectedEnumParameter  = m_traceSelectionAxisType;
            m_traceSelectionBtnInfo.Enabled = true;
            m_traceSelectionBtnInfo.HelpContext = 0;
            m_traceSelectionBtnInfo.Name = "m_traceSelectionBtnInfo";
            m_traceSelectionBtnInfo.SetMultilineLabels(SoftpanelResources.TraceSelection);
            // The display text is looked up by the enum member's name in the EnumDisplayNames
            // resources for their culture; ResourceManager.GetString returns null when no entry
            // exists.
            m_traceSelectionBtnInfo.AddElement(EnumDisplayNames.ResourceManager.GetString(
                TraceSelectionAxisType.Time.ToString(), EnumDisplayNames.Culture), TraceSelectionAxisType.Time);
            m_traceSelectionBtnInfo.AddElement(EnumDisplayNames.ResourceManager.GetString(
                TraceSelectionAxisType.TraceNumber.ToString(), EnumDisplayNames.Culture), TraceSelectionAxisType.TraceNumber);
            m_traceSelectionBtnInfo.Visible = true;
            m_traceSelectionBtnInfo.UserEnabled = false;
            Add(m_traceSelectionBtnInfo);
            #endregion

            #region --- Couple Marker on Trace Softkey ---
            // A toggle bound to the boolean parameter, offering a Yes and No pair as its two
            // elements.
            m_coupleMarkerOnTraceBtnInfo.ButtonStyle = RotaryStyle.Toggle;
            m_coupleMarkerOnTraceBtnInfo.Enabled = true;
            m_coupleMarkerOnTraceBtnInfo.HelpContext = 0;
            m_coupleMarkerOnTraceBtnInfo.Name = "m_coupleMarkerOnTraceBtnInfo";
            m_coupleMarkerOnTraceBtnInfo.SetMultilineLabels(SoftpanelResources.CoupleMarkerOnDisplayTrace);
            m_coupleMarkerOnTraceBtnInfo.Visible = true;
            m_coupleMarkerOnTraceBtnInfo.UserEnabled = false;
            m_coupleMarkerOnTraceBtnInfo.SelectedBooleanParameter = m_coupleMarkerOnTrace;
            m_coupleMarkerOnTraceBtnInfo.AddElement(SoftpanelResources.Yes, SoftpanelResources.No);
            Add(m_coupleMarkerOnTraceBtnInfo);
            #endregion
        }
	}
}
