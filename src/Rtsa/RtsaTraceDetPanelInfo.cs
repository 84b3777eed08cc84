/*
 * Adapts the shared trace and detector soft panels to the RTSA measurement, whose active window
 * can be a spectrum window or a PVT window. RtsaTraceDetPanelInfo routes its select-trace,
 * detector, math, copy/exchange and normalize keys to the RTSA panels in this file. On each
 * active-window change it rebinds the detector keys, hides the keys the PVT window does not offer,
 * and cuts the page count from three to two. The detector panel swaps between the PvtDetector and
 * RtsDetector parameters. The math, copy/exchange and normalize panels step back to the previous
 * panel once the PVT window becomes active. Each panel subscribes to the window name in
 * ConnectEvents and unsubscribes in DisconnectEvents.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.GPSA;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.Ccl.Api;
using Keysight.SA.Data;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.Rtsa
{
  
    /// <summary>
    /// The root trace/detector panel; its layout and handlers follow whichever window, spectrum or
    /// PVT, is active.
    /// </summary>
    public class RtsaTraceDetPanelInfo : TraceDetRootPanelInfo
    {
        /// <summary>
        /// Holds the subscriptions registered in InitializeEvents, so that ConnectEvents and
        /// DisconnectEvents can attach and detach them together.
        /// </summary>
        private EventConnectionManager m_ecm;
        private IStringParameter m_activeWindowName;
        private SoftPanelInfo.PageInfo _page2;

        public RtsaTraceDetPanelInfo(IDataDictionary data, Hashtable theParamGroup, GPSAMeasurement gpsaMeas)
            : base(data, theParamGroup, gpsaMeas, false, false)
        {
            HelpContext = (int)CommandNameToHelpId.TRAC_DET;
            // Help ids are assigned after the base constructor has built these keys, so they
            // replace any ids the base gave them.
            _clearTrace.HelpContext = (int)CommandNameToHelpId.TRAC_DET_SEL;
            _clearAllTraces.HelpContext = (int)CommandNameToHelpId.TRAC_DET_CLR;
            _viewBlank.HelpContext = (int)CommandNameToHelpId.TRAC_DET_BLANK;
            _presetTraces.HelpContext = (int)CommandNameToHelpId.TRAC_PRESET;

            m_ecm = new EventConnectionManager();
            m_activeWindowName = data.SafeGet<IStringParameter>("ActiveWindowName");

            // The second select-trace key is both hidden and disabled, so only the page-1
            // select-trace key can be used.
            _selectedTrace2.Visible = false;
            _selectedTrace2.Enabled = false;

            _detPresets.Visible = false;
            _detPresets.Enabled = false;

            // One handler is shared by the three keys that the PVT window turns off, so each of
            // them posts the same error.
            EventHandler PVTDisabledHandler = OnPvtDisabledClick;
            _math.DisabledClick += PVTDisabledHandler;
            _copyExchange.DisabledClick += PVTDisabledHandler;
            _normalize.DisabledClick += PVTDisabledHandler;

            // The same refresh also runs when the panel becomes the active context, not only on a
            // window-name change.
            ActiveContext += (sender, e) => OnActiveWindow_AfterValueChanged(sender, e);

            _page2 = PageInfoList(2);
            // Has to come after m_activeWindowName is fetched, because InitializeEvents registers
            // that parameter with the event manager.
            InitializeEvents();
        }

        protected override void AddPage1()
        {
            base.AddPage1();
            // Select Trace opens the RTSA selection panel; clearing its data parameter leaves the
            // readback to SelectedTraceChanged, which formats it per window.
            _selectedTrace.BranchContext = new SoftPanelActivationInfo(typeof(Rtsa.RtsaSelectTracePanelInfo), _dataDictionary, _paramGroup);
            _selectedTrace.SelectedDataParameter = null;
        }

        protected override void AddPage2()
        {
            base.AddPage2();
            _selectedTrace2.BranchContext = new SoftPanelActivationInfo(typeof(Rtsa.RtsaSelectTracePanelInfo), _dataDictionary, _paramGroup);
            // The detector key opens the RTSA detector panel, which handles the PVT-specific
            // binding.
            _detector.BranchContext = new SoftPanelActivationInfo(typeof(RtsaDetectorTypePanelInfo), _dataDictionary, false, false);
        }

        protected override void AddPage3()
        {
            base.AddPage3();
			// These three keys branch to the RTSA subclasses below, each of which backs out again
			// when the PVT window becomes active.
			_math.BranchContext = new SoftPanelActivationInfo(typeof(RtsaTraceMathPanelInfo), _dataDictionary, _paramGroup);
			_copyExchange.BranchContext = new SoftPanelActivationInfo(typeof(RtsaCopyExchangePanelInfo), _dataDictionary, _paramGroup);
            _normalize.BranchContext = new SoftPanelActivationInfo(typeof(RtsaNormalizePanelInfo), _dataDictionary, _gpsaMeas, _paramGroup); 
        }

        #region ConnectEvents
        private void InitializeEvents()
        {
            // Registered only here; nothing is attached until ConnectEvents calls
            // m_ecm.ConnectEvents.
            m_ecm.Add(_traceParam.SelectedTrace, SelectedTraceChanged);
            m_ecm.Add(m_activeWindowName, OnActiveWindow_AfterValueChanged);         
        }

        protected override void ConnectEvents()
        {
            // The base events are connected first and disconnected last, so the manager's handlers
            // are attached only while the base ones are.
            base.ConnectEvents();
            m_ecm.ConnectEvents();
        }

        protected override void DisconnectEvents()
        {
            m_ecm.DisconnectEvents();

            base.DisconnectEvents();
        }

        #endregion

        /// <summary>
        /// Rewrites the select-trace key's label and readback from the shared selected-trace value
        /// and the active window.
        /// </summary>
        private void SelectedTraceChanged(object sender, EventArgs e)
        {
            bool isPVT = RtsaCommon.IsPvtWindow(_dataDictionary);

            //LabelText1
            _selectedTrace.LabelText1 = isPVT ? SoftpanelResources.PVT : SoftpanelResources.Spectrum;

            //Readback1
            int selectedIndex = _traceParam.SelectedTrace.Value;
            // In the PVT window the shown number is shifted down by 6, so a value of 7 reads as
            // "Trace 1"; in a spectrum window a value of 3 reads as "Trace 3".
            int readbackBase = isPVT ? selectedIndex - 6 : selectedIndex;
            _selectedTrace.Readback1 = string.Format("{0} {1}", SoftpanelResources.Trace, readbackBase);
        }

        private void OnActiveWindow_AfterValueChanged(object sender, EventArgs e)
        {
            // All layout changes are queued through the parent control's SafeBeginInvoke rather
            // than applied inside the handler.
            MethodInvoker action = new MethodInvoker(() =>
            {
                // Detector keys are rebound before the auto binding is refreshed, so both use the
                // window that is now active.
                BindDetectorKeys();
                OnDetectorSelAutoValueChanged(this, e);

                bool pvt = RtsaCommon.IsPvtWindow(_dataDictionary);
                // The PVT window hides the average, max hold, min hold, math, copy/exchange and
                // normalize keys; a spectrum window shows them again.
                _average.Visible = !pvt;
                _maxHold.Visible = !pvt;
                _minHold.Visible = !pvt;

                _math.Visible = !pvt;
                _copyExchange.Visible = !pvt;
                _normalize.Visible = !pvt;

                // With three pages in a spectrum window and two in the PVT window, NextPage must
                // wrap after page 2 when the PVT window is active.
                _moreSkeyInfo.NumberOfPages = pvt ? 2 : 3;

                // Both trace refreshes run last, after visibility and page count are set, so the
                // selection state and the readback match the new window.
                OnSelectedTraceValueChanged(this, e);
                SelectedTraceChanged(this, e);
            });

            ParentControl.SafeBeginInvoke(action);
        }

        /// <summary>
        /// In the PVT window, pressing More on page 2 reopens this panel type on page 1 with the
        /// same constructor arguments; on any other page, or in a spectrum window, base paging
        /// applies.
        /// </summary>
        public override void NextPage()
        {
            bool isPVT = RtsaCommon.IsPvtWindow(_dataDictionary);

            if (isPVT && CurrentPage == 2)
            {
                SoftPanelContainer spContainer = ParentControl as SoftPanelContainer;
                // If the parent is not a SoftPanelContainer, nothing happens on this press.
                if (spContainer != null)
                {
                    spContainer.SetContext(new SoftPanelActivationInfo(GetType(), ConstructorArgs, 1), false);
                }
            }
            else
                base.NextPage();
            
        }

        #region Handle PVT functionality
        /// <summary>
        /// Posts the settings-conflict error every time one of the PVT-disabled keys is clicked,
        /// with no further check.
        /// </summary>
        private void OnPvtDisabledClick(object sender, EventArgs e)
        {
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            msgService.PostErrorMsg(ScpiStatusNumber.SettingsConflict,
                Agilent.SA.Application.ResourceCatalog.files.Common.CommonResources.NotAllowInPvtWindow);
        }


        
        protected override void OnDetectorSelAutoValueChanged(object sender, EventArgs e)
        {
            bool isPVTWindow = RtsaCommon.IsPvtWindow(_dataDictionary);
            // In the PVT window the detector's auto flag is the single PvtDetectorAuto parameter,
            // and the base handler is skipped.
            if (isPVTWindow)
            {
                IBooleanParameter auto = _dataDictionary.SafeGet<IBooleanParameter>("PvtDetectorAuto");
                _detector.AutoParameter = auto;
                return;
            }

            int selectedIndex = SelectedTraceIndex;
            IBooleanParameterArray autoParamArray = _dataDictionary.SafeGet<IBooleanParameterArray>("Detector Auto");
            // Otherwise the auto flag is the element of the "Detector Auto" array at the selected
            // trace index, e.g. index 2 binds autoParamArray[2], and the base logic then runs.
            _detector.AutoParameter = autoParamArray[selectedIndex];

            base.OnDetectorSelAutoValueChanged(sender, e);
        }
 
        protected override void BindDetectorKeys()
        {
            bool isPVTWindow = RtsaCommon.IsPvtWindow(_dataDictionary);
            // In the PVT window the base binding is skipped entirely and the key is bound to
            // PvtDetector instead.
            if (isPVTWindow)
            {
                IEnumParameter enumParam = _dataDictionary.SafeGet<IEnumParameter>("PvtDetector");
                _detector.SelectedEnumParameter = enumParam;
                // Binding parameter in the base class uses the int array of 11 traces
                // so for now, simple set parameter for this case.
                return;
            }
            base.BindDetectorKeys();
        }
        #endregion
    }

    /// <summary>
    /// Detector-type panel that switches its keys, auto binding and help ids between the PVT
    /// detector and the RTSA spectrum detector.
    /// </summary>
    public class RtsaDetectorTypePanelInfo : DetectorTypePanelInfo
    {
        private IEnumParameter m_pvtDetector;
        private IBooleanParameter m_pvtDetectorAuto;
        private IStringParameter m_activeWindowName;

        public RtsaDetectorTypePanelInfo(IDataDictionary data, bool emcSupport, bool normal) : base(data, emcSupport, normal)
        {
            m_pvtDetector = data.SafeGet<IEnumParameter>("PvtDetector");
            m_pvtDetectorAuto = data.SafeGet<IBooleanParameter>("PvtDetectorAuto");
            // Only the window name is subscribed to here, and only between ConnectEvents and
            // DisconnectEvents.
            m_activeWindowName = data.SafeGet<IStringParameter>("ActiveWindowName");

            //Adjust [Voltage]
            _average.SetMultilineSupplemental(SoftpanelResources.VoltageSupp);
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            m_activeWindowName.AfterValueChanged += OnActiveWindowName_AfterValueChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            m_activeWindowName.AfterValueChanged -= OnActiveWindowName_AfterValueChanged;
        }

        /// <summary>
        /// Rebinding comes first, so the auto refresh that follows sees the detector parameter of
        /// the new window.
        /// </summary>
        private void OnActiveWindowName_AfterValueChanged(object sender, EventArgs e)
        {
            BindParameter();
            OnSelectedTrace_AfterValueChanged(this, EventArgs.Empty);
        }

        protected override void OnSelectedTrace_AfterValueChanged(object sender, EventArgs e)
        {
            // In the PVT window the auto key is bound to PvtDetectorAuto and the base per-trace
            // handling is skipped.
            if (RtsaCommon.IsPvtWindow(_dataDictionary))
            {
                _auto.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("PvtDetectorAuto");
                return;
            }

            base.OnSelectedTrace_AfterValueChanged(sender, e);
        }

        /// <summary>
        /// Swaps both the key list's parameter and the help ids, so the help shown always matches
        /// the detector set being edited.
        /// </summary>
        protected override void BindParameter()
        {
            if (RtsaCommon.IsPvtWindow(_dataDictionary))
            {
                _keyList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("PvtDetector");
                HelpContext = (int)CommandNameToHelpId.TRAC_DET_DETTYPE;
                _auto.HelpContext = (int)CommandNameToHelpId.TRAC_DET_DETAUTO;
                return;
            }

            _keyList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("RtsDetector");
            HelpContext = (int)CommandNameToHelpId.DETECT;
            _auto.HelpContext = (int)CommandNameToHelpId.DETAUTO;
        }

        /// <summary>
        /// In the PVT window no click behavior is installed on detector keys; outside it, the base
        /// behavior applies.
        /// </summary>
        protected override void SetClickBehavior(IOneOfNSelectionSoftKeyInfo softKey, Detector detector)
        {
            if (!RtsaCommon.IsPvtWindow(_dataDictionary))
            {
                base.SetClickBehavior(softKey, detector);
            }
        }
    }

    /// <summary>
    /// Math panel that leaves itself by calling Previous as soon as the active window turns into
    /// the PVT window.
    /// </summary>
    public class RtsaTraceMathPanelInfo : TraceMathPanelInfo
    {
        public RtsaTraceMathPanelInfo(IDataDictionary data, Hashtable theParamGroup)
            : base(data, theParamGroup)
        {
            /* empty */
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // The window-name parameter is looked up on each connect and disconnect rather than
            // being kept in a field.
            IStringParameter activeWindowName = _dataDictionary.SafeGet<IStringParameter>("ActiveWindowName");
            activeWindowName.AfterValueChanged += OnActiveWindow_AfterValueChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            IStringParameter activeWindowName = _dataDictionary.SafeGet<IStringParameter>("ActiveWindowName");
            activeWindowName.AfterValueChanged -= OnActiveWindow_AfterValueChanged;
        }

        private void OnActiveWindow_AfterValueChanged(object sender, EventArgs e)
        {
            // Only a change into the PVT window triggers anything; switching to a spectrum window
            // leaves the panel open.
            if (RtsaCommon.IsPvtWindow(_dataDictionary))
            {
                // Previous is queued through the parent control instead of being called inside the
                // event handler.
                System.Windows.Forms.MethodInvoker myPanelUpdate = new MethodInvoker(() => { Previous(); });
                ParentControl.SafeBeginInvoke(myPanelUpdate);
            }
        }
    }

    /// <summary>
    /// Copy/exchange panel with the same rule: it steps back to the previous panel once the PVT
    /// window is active.
    /// </summary>
    public class RtsaCopyExchangePanelInfo : CopyExchangePanelInfo
    {
        public RtsaCopyExchangePanelInfo(IDataDictionary data, Hashtable theParamGroup)
            : base(data, theParamGroup)
        {
            /* empty */
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            IStringParameter activeWindowName = _dataDictionary.SafeGet<IStringParameter>("ActiveWindowName");
            activeWindowName.AfterValueChanged += OnActiveWindow_AfterValueChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            IStringParameter activeWindowName = _dataDictionary.SafeGet<IStringParameter>("ActiveWindowName");
            activeWindowName.AfterValueChanged -= OnActiveWindow_AfterValueChanged;
        }

        private void OnActiveWindow_AfterValueChanged(object sender, EventArgs e)
        {
            // Same check as in the math panel: only a switch into the PVT window queues Previous.
            if (RtsaCommon.IsPvtWindow(_dataDictionary))
            {
                System.Windows.Forms.MethodInvoker myPanelUpdate = new MethodInvoker(() => { Previous(); });
                ParentControl.SafeBeginInvoke(myPanelUpdate);
            }
        }
    }

    /// <summary>
    /// Normalize panel with the open/short calibration key hidden, which also steps back when the
    /// PVT window becomes active.
    /// </summary>
    public class RtsaNormalizePanelInfo : NormalizePanelInfo
    {
        public RtsaNormalizePanelInfo(IDataDictionary data, GPSAMeasurement gpsameas, Hashtable theParamGroup)
            : base(data, gpsameas, theParamGroup)
        {
            // Hidden right after the base constructor builds the key, so it never shows in this
            // panel.
            _openShortCal.Visible = false;
        }
        
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            IStringParameter activeWindowName = _dataDictionary.SafeGet<IStringParameter>("ActiveWindowName");
            activeWindowName.AfterValueChanged += OnActiveWindow_AfterValueChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            IStringParameter activeWindowName = _dataDictionary.SafeGet<IStringParameter>("ActiveWindowName");
            activeWindowName.AfterValueChanged -= OnActiveWindow_AfterValueChanged;
        }

        private void OnActiveWindow_AfterValueChanged(object sender, EventArgs e)
        {
            // As in the other two panels, only a switch into the PVT window queues Previous on the
            // parent control.
            if (RtsaCommon.IsPvtWindow(_dataDictionary))
            {
                System.Windows.Forms.MethodInvoker myPanelUpdate = new MethodInvoker(() => { Previous(); });
                ParentControl.SafeBeginInvoke(myPanelUpdate);
            }
        }

        private class RtsaViewBlankPanelInfo : ViewBlankPanelInfo
        {
            public RtsaViewBlankPanelInfo(IDataDictionary data, Hashtable paramGroup)
                : base(data, paramGroup)
            {
                /* empty */
            }
        }
    }
}
