/*
 * Builds a two-page Y-scale soft-key panel for an EVM measurement whose keys follow whichever
 * trace is active. Initialize creates the keys in panel order and puts a page break between the
 * two groups; AddFirstKey adds an Auto Scale key. ConnectEvents subscribes to the active-trace
 * parameter and calls OnActiveTraceChanged once at once. That handler rebinds each key to the
 * per-trace parameters of the new trace, refreshes readbacks and highlights the key bound to the
 * current active function. Every key field must be created before OnActiveTraceChanged runs,
 * because it uses them without null checks.
 */
using System;
using System.Collections.Generic;

using Agilent.Sa.Measurements.LTE.ObjectModel;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.Measurements.LTE.Enum;
using Agilent.SA.UI.VSA.Common;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    /// <summary>
    /// Soft-key panel whose key fields are created once, then rebound to a different trace's
    /// parameters each time the active trace changes.
    /// </summary>
    public class EvmAmplitudeYScalePanelInfo : AmplitudeYScalePanelInfo
    {
        /// <summary>
        /// Key fields are filled by SoftKeyInfoFactory.CreateInstance during AddFirstKey and
        /// Initialize; OnActiveTraceChanged reads every one of them.
        /// </summary>
        private IImmediateActionSoftKeyInfo _autoScale;
        private IOneOfNBranchSoftKeyInfo _trace;
        private IRotarySoftKeyInfo _couple;
        private IActiveFunctionSoftKeyInfo _refValueTraceDependent;
        private IActiveFunctionSoftKeyInfo _perDiv;
        private IRotarySoftKeyInfo _refPos;
        private IRotarySoftKeyInfo _refLine;
        /// <summary>
        /// A second Select Trace key for the second page, so each page has its own; both readbacks
        /// are updated together.
        /// </summary>
        private IOneOfNBranchSoftKeyInfo _trace1;
        private IOneOfNMenuSoftKeyInfo _unitPref;
        private IActiveFunctionSoftKeyInfo _logRatio;
        private IActiveFunctionSoftKeyInfo _vectCtr;
        private IBranchSoftKeyInfo _copyScale;

        public EvmAmplitudeYScalePanelInfo(IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            HelpContext = (int)SoftPanelHelpTopics.Amplitude_Scale_Y_Scale;
        }


        #region SoftPanel Members

        /// <summary>
        /// Overridden with an empty body, so nothing is created through this hook; the keys come
        /// from AddFirstKey and Initialize instead.
        /// </summary>
        protected override void CreateYScaleSoftkeyInfo()
        {
        }

        protected override void AddFirstKey()
        {
            _autoScale = SoftKeyInfoFactory.CreateInstance(_autoScale);
            this._autoScale.SetMultilineLabels(SoftpanelResources.AutoScale);
            this._autoScale.ButtonStyle = ImmediateActionStyle.InteriorMenu;
            // Clicking runs OnAutoScaleClick, which acts on whichever trace is active at the time
            // of the click.
            this._autoScale.Click += new System.EventHandler(this.OnAutoScaleClick);
            this._autoScale.HelpContext = (int)SoftPanelHelpTopics.Amplitude_Scale_Auto_Scale__Y;
            Add(this._autoScale);
        }

        private void OnAutoScaleClick(object sender, System.EventArgs e)
        {
            // The ActiveTrace value is a 1-based trace number, the same value ActiveTrc turns into
            // a list index by subtracting one.
            IIntParameter iAct = _dataDictionary.SafeGet<IIntParameter>(NameStringTraces.ActiveTrace);
            // Looks up the Y auto-scale action state for the active trace, and DoCallback then
            // runs that action.
            StateObject stateObj = MeasUtil.StateActionIndex1(_dataDictionary, NameStringTrace.YAutoScale, iAct.Value);
            stateObj.DoCallback();
        }



        /// <summary>
        /// Initialize SoftKeys in this panel
        /// </summary>
        protected override void Initialize()
        {
            // Order sets key order: the first group ends with a page break, so the keys added by
            // InitializePanel4 go onto the next page.
            InitializePanel3();
            InitializePanel4();
        }

        /// <summary>
        /// Initialize. In this function just add in from common.PanelInfoContainer
        /// </summary>
        private void InitializePanel3()
        {
            //Top-level keys

            //Select Trc
            _trace = SoftKeyInfoFactory.CreateInstance(_trace);
            _trace.ButtonStyle = OneOfNBranchStyle.Vertical;
            // Pressing the key branches to the trace-selection panel, which changes the
            // ActiveTrace parameter that this panel listens to.
            _trace.BranchContext = new SoftPanelActivationInfo(typeof(OneOfNTraceSelectPanel));
            _trace.SetMultilineLabels(SoftpanelResources.SelectTrace);
            _trace.KeyState = SoftKeyStates.Black; // Unfortunately you cant make this change in SoftKeyObject Objectmodel
            _trace.Name = "Select Trace";
            _trace.UserEnabled = true;
            _trace.Visible = true;
            _trace.HelpContext = (int)SoftPanelHelpTopics.Amplitude_Scale_Select_Trace;
            _trace.Position = 0;
            Add(_trace);

            //Couple
            _couple = SoftKeyInfoFactory.CreateInstance(_couple);
            _couple.ButtonStyle = RotaryStyle.Toggle;
            // The "\r\n" splits the label over two lines on the key.
            _couple.SetMultilineLabels("Couple Ref\r\n to Range");
            // Two-state toggle; its boolean parameter is bound per trace in OnActiveTraceChanged,
            // not here.
            _couple.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            _couple.HelpContext = (int)SoftPanelHelpTopics.Amplitude_Scale_Ref_to_Range;
            Add(_couple);

            // Ref Value, trace dependent
            _refValueTraceDependent = SoftKeyInfoFactory.CreateInstance(_refValueTraceDependent);
            _refValueTraceDependent.SetMultilineLabels(SoftpanelResources.RefValue);
            _refValueTraceDependent.ButtonStyle = ActiveFunctionStyle.Button;
            _refValueTraceDependent.HelpContext = (int)SoftPanelHelpTopics.Amplitude_Scale_Ref_Value;
            Add(_refValueTraceDependent);

            //Scale/Div
            _perDiv = SoftKeyInfoFactory.CreateInstance(_perDiv);
            _perDiv.SetMultilineLabels(SoftpanelResources.ScalePerDiv);
            _perDiv.ButtonStyle = ActiveFunctionStyle.Button;
            _perDiv.HelpContext = (int)SoftPanelHelpTopics.Amplitude_Scale_Scale_per_Div_for_EVM;
            Add(_perDiv);

            //Reference Position
            _refPos = SoftKeyInfoFactory.CreateInstance(_refPos);
            _refPos.SetMultilineLabels(SoftpanelResources.ReferencePosition);
            _refPos.ButtonStyle = RotaryStyle.Vertical;
            // Each element pairs a label with a YReferencePos value, matching the enum parameter
            // bound to this key in OnActiveTraceChanged.
            _refPos.AddElement(SoftpanelResources.Top, YReferencePos.Top);
            _refPos.AddElement(SoftpanelResources.Center, YReferencePos.Center);
            _refPos.AddElement(SoftpanelResources.Bottom, YReferencePos.Bottom);
            _refPos.HelpContext = (int)SoftPanelHelpTopics.Amplitude_Scale_Ref_Position;
            Add(_refPos);

            //Reference line off
            _refLine = SoftKeyInfoFactory.CreateInstance(_refLine);
            _refLine.SetMultilineLabels("Reference Line");
            _refLine.ButtonStyle = RotaryStyle.Horizontal;
            _refLine.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            _refLine.HelpContext = (int)SoftPanelHelpTopics.Amplitude_Scale_Reference_Line;
            Add(_refLine);
            // Closes the first page; without it the second group of keys would run on from this
            // page.
            base.AddPageBreak();
        }


        /// <summary>
        /// Initialize. In this function just add in from common.PanelInfoContainer
        /// </summary>
        private void InitializePanel4()
        {   //Top-level keys

            //Select Trc
            _trace1 = SoftKeyInfoFactory.CreateInstance(_trace1);
            _trace1.ButtonStyle = OneOfNBranchStyle.Vertical;
            _trace1.BranchContext = new SoftPanelActivationInfo(typeof(OneOfNTraceSelectPanel));
            _trace1.SetMultilineLabels(SoftpanelResources.SelectTrace);
            _trace1.KeyState = SoftKeyStates.Black; // Unfortunately you cant make this change in SoftKeyObject Objectmodel
            _trace1.Name = "Select Trace";
            _trace1.UserEnabled = true;
            _trace1.Visible = true;
            _trace1.HelpContext = (int)SoftPanelHelpTopics.Amplitude_Scale_Select_Trace;
            Add(_trace1);

            _unitPref = SoftKeyInfoFactory.CreateInstance(_unitPref);
            this._unitPref.ButtonStyle = OneOfNBranchStyle.Horizontal;
            this._unitPref.SetMultilineLabels("Y Unit\r\n Preference");
            this._unitPref.KeyState = SoftKeyStates.Black;
            // Each choice pairs a YUnitType value with its label and all use the same help topic;
            // the enum parameter is bound per trace in OnActiveTraceChanged.
            _unitPref.Add(YUnitType.Mixed, SoftpanelResources.Auto, null, null, (int)SoftPanelHelpTopics.Amplitude_Scale_Y_Unit_Preference, null);
            _unitPref.Add(YUnitType.Log, SoftpanelResources.Peak, null, null, (int)SoftPanelHelpTopics.Amplitude_Scale_Y_Unit_Preference, null);
            _unitPref.Add(YUnitType.LinSqrtPower, SoftpanelResources.RMSOnly, null, null, (int)SoftPanelHelpTopics.Amplitude_Scale_Y_Unit_Preference, null);
            _unitPref.Add(YUnitType.LinPower, SoftpanelResources.Power, null, null, (int)SoftPanelHelpTopics.Amplitude_Scale_Y_Unit_Preference, null);
            _unitPref.Add(YUnitType.CompressedLTE, "MilliRms", null, null, (int)SoftPanelHelpTopics.Amplitude_Scale_Y_Unit_Preference, null);
            this._unitPref.HelpContext = (int)SoftPanelHelpTopics.Amplitude_Scale_Y_Unit_Preference;
            Add(this._unitPref);

            //Ratio trace dependent
            _logRatio = SoftKeyInfoFactory.CreateInstance(_logRatio);
            this._logRatio.SetMultilineLabels("Log Ratio");
            this._logRatio.ButtonStyle = ActiveFunctionStyle.Button;
            this._logRatio.HelpContext = (int)SoftPanelHelpTopics.Amplitude_Scale_Log_Ratio;
            Add(this._logRatio);

            //Vector center
            _vectCtr = SoftKeyInfoFactory.CreateInstance(_vectCtr);
            this._vectCtr.SetMultilineLabels("Vector\r\n Horiz Center");
            // Uses the Numeric style, unlike the other active-function keys, which use Button.
            this._vectCtr.ButtonStyle = ActiveFunctionStyle.Numeric;
            this._vectCtr.HelpContext = (int)SoftPanelHelpTopics.Amplitude_Scale_Vector_Horiz_Center;
            Add(this._vectCtr);

            //Copy Y Scale
            _copyScale = SoftKeyInfoFactory.CreateInstance(_copyScale);
            this._copyScale.SetMultilineLabels("Copy Y Scale");
            this._copyScale.ButtonStyle = BranchStyle.InteriorMenu;
            // Branches to the Copy Y Scale panel instead of editing a value on this panel.
            this._copyScale.BranchContext = new SoftPanelActivationInfo(typeof(CopyYScalePanel));//from common
            this._copyScale.HelpContext = (int)SoftPanelHelpTopics.Amplitude_Scale_Copy_Y_Scale;
            Add(this._copyScale);
        }

        protected override void ConnectEvents()
        {
            // The base class connects its own handlers first, then the active-trace subscription
            // is added.
            base.ConnectEvents();
            if (_dataDictionary != null)
            {
                IIntParameter atObj = _dataDictionary[NameStringTraces.ActiveTrace] as IIntParameter;
                // Subscribing and then calling the handler once binds the keys to the current
                // trace straight away, without waiting for the first trace change.
                atObj.AfterValueChanged += new EventHandler(OnActiveTraceChanged);
                OnActiveTraceChanged(atObj, null);
            }
        }


        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            if (_dataDictionary != null)
            {
                IIntParameter atObj = _dataDictionary[NameStringTraces.ActiveTrace] as IIntParameter;
                if(atObj != null)
                {
                    // A new delegate still unsubscribes the handler added in ConnectEvents,
                    // because delegates with the same target and method compare equal.
                    atObj.AfterValueChanged -= new EventHandler(OnActiveTraceChanged);
                }
            }
        }

        #endregion //SoftPanel Members

        #region Get Dictionary

        /// <summary>
        /// Maps the 1-based active trace number to the 0-based trace list; for example, active
        /// trace 2 gives Traces[1].
        /// </summary>
        protected ITraceView ActiveTrc
        {
            get
            {
                // We assume all traces are on if there is more than 1 trace
                return Measurement.Traces[ActiveTrcInx - 1];
            }
        }

        /// <summary>
        /// Active trace index
        /// </summary>
        protected virtual int ActiveTrcInx
        {
            get
            {
                // Reads the ActiveTrace parameter on each access, so the value is never cached.
                return _dataDictionary.SafeGet<IIntParameter>(NameStringTraces.ActiveTrace).Value; ;
            }
        }

        protected IParameter TrcKey(string key, int iTrc)
        {
            // Builds the trace-specific key name with TraceStateFactory.KeyTrc, using an empty
            // suffix, and fetches that parameter.
            return _dataDictionary.SafeGet<IParameter>(TraceStateFactory.KeyTrc(key, iTrc, ""));
        }
        /// <summary>
        /// Same lookup as above, for the trace that is active at call time.
        /// </summary>
        protected IParameter TrcKey(string key)
        {
            return TrcKey(key, ActiveTrcInx);
        }
        protected IParameter TrcKeyArray(string key, int iTrc)
        {
            // Resolves the per-trace state through MeasUtil.StateIndex1; OnActiveTraceChanged uses
            // this form for every key binding.
            return MeasUtil.StateIndex1(_dataDictionary, key, iTrc);
        }
        protected IParameter TrcKeyArray(string key)
        {
            return TrcKeyArray(key, ActiveTrcInx);
        }

        #endregion //Get Dictionary

        #region Traces Handlers

        /// <summary>
        /// Rebinds every trace-dependent key to the parameters of the trace now active, then fixes
        /// key highlighting to match.
        /// </summary>
        protected virtual void OnActiveTraceChanged(object sender, EventArgs e)
        {

            // Update title
            Title = PanelTitle;

            // Read once so every key below is bound to the same trace, even if the parameter
            // changes while the handler runs.
            int iTrc = ActiveTrcInx;

            // Update all softkeys.
            _autoScale.SupplementalText = string.Format("[Trace {0}]", iTrc);

            // Both Select Trace keys get the same readback, for example the Trace resource
            // followed by "2".
            _trace.Readback1 = SoftpanelResources.Trace + iTrc.ToString();
            _trace1.Readback1 = SoftpanelResources.Trace + iTrc.ToString();
            // Each "as" cast gives null when the parameter is not of the type the key expects, and
            // the key is then left unbound.
            _couple.SelectedBooleanParameter = TrcKeyArray(NameStringTrace.YRefTrackRange, iTrc) as IBooleanParameter;
            _refValueTraceDependent.SelectedDataParameter = TrcKeyArray(NameStringTrace.YRefLevel, iTrc) as IDoubleParameter;
            _perDiv.SelectedDataParameter = TrcKeyArray(NameStringTrace.YPerDiv, iTrc) as IDoubleParameter;
            _refPos.SelectedEnumParameter = TrcKeyArray(NameStringTrace.YRefPosEnum, iTrc) as IEnumParameter;
            _refLine.SelectedBooleanParameter = TrcKeyArray(NameStringTrace.YRefVisible, iTrc) as IBooleanParameter;
            _unitPref.Param = TrcKeyArray(NameStringTrace.YUnit, iTrc) as IEnumParameter;
            _logRatio.SelectedDataParameter = TrcKeyArray(NameStringTrace.YLogRatio, iTrc) as IDoubleParameter;
            _vectCtr.SelectedDataParameter = TrcKeyArray(NameStringTrace.VectXCtr, iTrc) as IDoubleParameter;

            // The old active-function key may belong to the trace that was just replaced, so
            // highlighting is worked out again.
            ResetActiveFunction();
        }

        /// <summary>
        /// Marks as Active the key on the current page whose bound parameter is the active
        /// function's selected object, and sets every other key there to Black.
        /// </summary>
        protected void ResetActiveFunction()
        {
            // Find the function we need to adjust
            if (this.SoftPanel != null && ((Agilent.SA.AppCommon.SoftPanel)this.SoftPanel).ActiveFunction != null)
            {
                IParameter boundParameter = ((Agilent.SA.AppCommon.SoftPanel)this.SoftPanel).ActiveFunction.SelectedObject;
                if (boundParameter != null)
                {
                    // We now have a bound parameter.  We need to go through all the keys on this panel
                    // and find the key that binds this parameter and make it active key.  We reset the
                    // rest of the keys.
                    foreach (object key in this.PageInfoList(CurrentPage).Keys)
                    {
                        ISoftKeyInfo skInfo = key as ISoftKeyInfo;
                        if (skInfo != null && skInfo.SoftKey != null)
                        {
                            // Uses Equals to compare the active function's parameter with each
                            // key's bound parameter; for example, if Scale/Div was active before a
                            // trace change, it matches only once rebound to the new trace's Y
                            // per-division parameter.
                            if (boundParameter.Equals(skInfo.SoftKey.SelectedDataParameter))
                            {
                                skInfo.KeyState = SoftKeyStates.Active;
                            }
                            else
                            {
                                skInfo.KeyState = SoftKeyStates.Black;
                            }
                        }
                    }
                }
            }
        }

        #endregion Treaces Handlers

        #region Panel Info

        /// <summary>
        /// Panel Title
        /// </summary>
        protected string PanelTitle
        {
            get
            {
                // Always empty, so the title set in OnActiveTraceChanged is blank.
                return string.Empty;
            }
        }

        protected Agilent.SA.Application.IApplication Application
        {
            get
            {
                // Looked up from the instrument service provider on each access; returns null when
                // no application container is registered.
                IApplicationContainer container = Agilent.SA.InstInterfaces.InstrumentServiceProvider.GetService<IApplicationContainer>();
                if (container == null) return null;

                return (container as IApplicationContainer).CurrentApplication as Agilent.SA.Application.IApplication;
            }
        }

        protected Agilent.SA.Measurements.VSA.IVsaMeasurementBase Measurement
        {
            get
            {
                // Null when there is no application, or when the current measurement is not an
                // IVsaMeasurementBase.
                return (Application != null) ? Application.CurrentMeasurement as Agilent.SA.Measurements.VSA.IVsaMeasurementBase : null;
            }
        }

        protected ITraceViewList Traces
        {
            get
            {
                // The same trace list that ActiveTrc indexes with the 1-based active trace number.
                return Measurement.Traces;
            }
        }

        #endregion
    }
}
