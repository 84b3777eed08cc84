/*
 * Shows six keys for choosing a trace. Each key carries its trace number 1–6 as ButtonData and
 * returns to the previous menu when pressed. The keys form a one-of-N list bound to the
 * "SelectedTrace" integer parameter. A change to UserTraceGroup.SelectedTrace highlights the key
 * whose ButtonData equals the new value. A change to signal ID or its mode works out again which
 * keys are enabled. Both handlers also run each time the panel becomes the active context, so it
 * matches current state whenever it is shown.
 */
using System;
using System.Collections;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.FrameworkPresentation.Menu;
using Agilent.SA.Physics;
using Agilent.SA.FrameworkPresentation.MenuDispatcher;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Vsa;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Data;
using Keysight.SA.Data;

namespace Agilent.SA.GPSA
{
    public class SelectTracePanelInfo : SoftPanelInfo
    {
        #region variables

        protected IOneOfNSelectionSoftKeyInfo _trace1;
        protected IOneOfNSelectionSoftKeyInfo _trace2;
        protected IOneOfNSelectionSoftKeyInfo _trace3;
        protected IOneOfNSelectionSoftKeyInfo _trace4;
        protected IOneOfNSelectionSoftKeyInfo _trace5;
        protected IOneOfNSelectionSoftKeyInfo _trace6;
        /// <summary>
        /// Taken from the parameter-group table under "UserTraceGroup"; a missing entry leaves it
        /// null, and the selection handlers then do nothing.
        /// </summary>
        protected UserTraceGroup _traceParam;
        protected OneOfNInfoList _keyList;
        // Helpcontext for all the keys in this panel
        protected const int KEY_HELPID = 3314;

        /// <summary>
        /// The enable logic in OnSigId_ValueChanged reads all three of these together with
        /// _traceParam.
        /// </summary>
        private IBooleanParameter _sigId;
        private IEnumParameter _sigIdMode;
        private IEnumParameter _inputType;

        #endregion
        #region constructors

        public SelectTracePanelInfo(IDataDictionary dic, Hashtable theParamGroup )
            : base(dic, dic, theParamGroup)
        {
            // A missing key gives null and casts to null; an entry of another type throws here.
            _traceParam = (UserTraceGroup)theParamGroup[("UserTraceGroup")];
            _sigId      = dic.SafeGet<IBooleanParameter>("SigID");
            _sigIdMode  = dic.SafeGet<IEnumParameter>("SigIDMode");
            _inputType = _dataDictionary.SafeGet<IEnumParameter>("Input Port");

            // Called from the constructor and virtual: a subclass override runs before the
            // subclass constructor body, so it can use only state set up before then.
            InitializePanel();

            // Refreshes key highlighting and enabled state each time the panel becomes active,
            // because events may have been missed while disconnected.
            ActiveContext += delegate(object sender, EventArgs e)
            {
                OnSelectedTraceValueChanged(sender, e);
                OnSigId_ValueChanged(sender, e);
            };
        }

        #endregion
        #region properties

        protected override void ConnectEvents()
        {
            if ( _traceParam != null )
                _traceParam.SelectedTrace.AfterValueChanged += OnSelectedTraceValueChanged;

            if (_sigId != null)
                _sigId.AfterValueChanged += OnSigId_ValueChanged;

            if (_sigIdMode != null)
                _sigIdMode.AfterValueChanged += OnSigId_ValueChanged;
            base.ConnectEvents();
        }

        private void OnSigId_ValueChanged(object sender, EventArgs e)
        {
            // Applies only to memory-only input with time-mode signal ID. Key i is enabled when
            // signal ID is off or trace i+1 is displayed. Example: signal ID on and
            // TraceDisplays[2] false disables the Trace 3 key. TraceDisplays must hold at least as
            // many entries as the key list (six).
            if (_inputType.Value.Equals(SignalInput.MemoryOnly) && _sigIdMode.Value.Equals(SigIDMode.Time))
            {
                for (int i = 0; i < _keyList.Count; i++)
                {
                    IOneOfNSelectionSoftKeyInfo s = (IOneOfNSelectionSoftKeyInfo)_keyList[i];

                    s.Enabled = (!_sigId.Value || _traceParam.TraceDisplays[i].Value);
                }
            }
            else
            {
                // For every other input or mode, all keys are re-enabled, undoing any earlier
                // restriction.
                for (int i = 0; i < _keyList.Count; i++)
                {
                    IOneOfNSelectionSoftKeyInfo s = (IOneOfNSelectionSoftKeyInfo)_keyList[i];

                    s.Enabled = true;
                }
            }
        }

        protected override void DisconnectEvents()
        {
            if (_traceParam != null)
                _traceParam.SelectedTrace.AfterValueChanged -= OnSelectedTraceValueChanged;

            if (_sigId != null)
                _sigId.AfterValueChanged -= OnSigId_ValueChanged;

            if (_sigIdMode != null)
                _sigIdMode.AfterValueChanged -= OnSigId_ValueChanged;
            base.DisconnectEvents();
        }

        #endregion
        #region Event Handling

        protected virtual void InitializePanel()
        {
            _trace1 = SoftKeyInfoFactory.CreateInstance(_trace1);
            _trace1.ButtonStyle = ImmediateActionStyle.NormalWithARC;
            _trace1.SetMultilineLabels(String.Format(SoftpanelResources.TraceFormat, 1));
            // Pressing a trace key returns to the menu that opened this panel.
            _trace1.BranchContext = ReturnToPrevious;
            // ButtonData holds the trace number, which OnSelectedTraceChanged compares with the
            // selected trace value.
            _trace1.ButtonData = 1;
            _trace1.Enabled = true;
            _trace1.KeyState = SoftKeyStates.Normal;
            _trace1.Name = "_trace1";

            _trace2 = SoftKeyInfoFactory.CreateInstance(_trace2);
            _trace2.ButtonStyle = ImmediateActionStyle.NormalWithARC;
            _trace2.SetMultilineLabels(String.Format(SoftpanelResources.TraceFormat, 2));
            _trace2.BranchContext = ReturnToPrevious;
            _trace2.ButtonData = 2;
            _trace2.Enabled = true;
            _trace2.KeyState = SoftKeyStates.Normal;
            _trace2.Name = "_trace2";

            _trace3 = SoftKeyInfoFactory.CreateInstance(_trace3);
            _trace3.ButtonStyle = ImmediateActionStyle.NormalWithARC;
            _trace3.SetMultilineLabels(String.Format(SoftpanelResources.TraceFormat, 3));
            _trace3.BranchContext = ReturnToPrevious;
            _trace3.ButtonData = 3;
            _trace3.Enabled = true;
            _trace3.KeyState = SoftKeyStates.Normal;
            _trace3.Name = "_trace3";

            _trace4 = SoftKeyInfoFactory.CreateInstance(_trace4);
            _trace4.ButtonStyle = ImmediateActionStyle.NormalWithARC;
            _trace4.SetMultilineLabels(String.Format(SoftpanelResources.TraceFormat, 4));
            _trace4.BranchContext = ReturnToPrevious;
            _trace4.ButtonData = 4;
            _trace4.Enabled = true;
            _trace4.KeyState = SoftKeyStates.Normal;
            _trace4.Name = "_trace4";

            _trace5 = SoftKeyInfoFactory.CreateInstance(_trace5);
            _trace5.ButtonStyle = ImmediateActionStyle.NormalWithARC;
            _trace5.SetMultilineLabels(String.Format(SoftpanelResources.TraceFormat, 5));
            _trace5.BranchContext = ReturnToPrevious;
            _trace5.ButtonData = 5;
            _trace5.Enabled = true;
            _trace5.KeyState = SoftKeyStates.Normal;
            _trace5.Name = "_trace5";

            _trace6 = SoftKeyInfoFactory.CreateInstance(_trace6);
            _trace6.ButtonStyle = ImmediateActionStyle.NormalWithARC;
            _trace6.SetMultilineLabels(String.Format(SoftpanelResources.TraceFormat, 6));
            _trace6.BranchContext = ReturnToPrevious;
            _trace6.ButtonData = 6;
            _trace6.Enabled = true;
            _trace6.KeyState = SoftKeyStates.Normal;
            _trace6.Name = "_trace6";


            Add(_trace1);
            Add(_trace2);
            Add(_trace3);
            Add(_trace4);
            Add(_trace5);
            Add(_trace6);


            Name = "selecttrace";
            Title = SoftpanelResources.SelectTraceTitle;
            HelpContext = KEY_HELPID;
            _trace1.HelpContext = KEY_HELPID;
            _trace2.HelpContext = KEY_HELPID;
            _trace3.HelpContext = KEY_HELPID;
            _trace4.HelpContext = KEY_HELPID;
            _trace5.HelpContext = KEY_HELPID;
            _trace6.HelpContext = KEY_HELPID;

            // List order gives index i for trace i+1, which OnSigId_ValueChanged relies on when it
            // indexes TraceDisplays.
            _keyList = new OneOfNInfoList( new IOneOfNSelectionInfo[] { _trace1, _trace2, _trace3, _trace4, _trace5, _trace6 });
            // Binding ties the one-of-N group to the selected-trace parameter so the key choice
            // and the parameter track each other.
            _keyList.BindParameter = _dataDictionary.SafeGet<IIntParameter>("SelectedTrace");
            OneOfNInfoListCollection.Add(_keyList);
        }

        /// <summary>
        /// Clears both the selected flag and the visual state on all six keys, leaving none
        /// highlighted.
        /// </summary>
        protected virtual void ResetSelectedKeyState()
        {
            _trace1.SelectedKeyState = false;
            _trace1.KeyState = SoftKeyStates.Normal;
            _trace2.SelectedKeyState = false;
            _trace2.KeyState = SoftKeyStates.Normal;
            _trace3.SelectedKeyState = false;
            _trace3.KeyState = SoftKeyStates.Normal;
            _trace4.SelectedKeyState = false;
            _trace4.KeyState = SoftKeyStates.Normal;
            _trace5.SelectedKeyState = false;
            _trace5.KeyState = SoftKeyStates.Normal;
            _trace6.SelectedKeyState = false;
            _trace6.KeyState = SoftKeyStates.Normal;
        }



        protected virtual void OnSelectedTraceValueChanged(object sender, EventArgs e)
        {
            if ( _traceParam == null )
                return;
            // The value is the trace number (1–6), matched against ButtonData rather than a list
            // index.
            int traceIndex = _traceParam.SelectedTrace.Value;
            OnSelectedTraceChanged(traceIndex);
        }

        protected void OnSelectedTraceChanged(int selectTraceIndex)
        {
            for (int i = 0; i < _keyList.Count; ++i)
            {
                IOneOfNSelectionSoftKeyInfo s = (IOneOfNSelectionSoftKeyInfo)_keyList[i];

                // Example: a value of 3 marks only _trace3 Selected and sets the rest to Normal; a
                // value outside 1–6 leaves every key Normal.
                s.KeyState = (((int)s.ButtonData == selectTraceIndex)) ? SoftKeyStates.Selected : SoftKeyStates.Normal;
            }
        }

        #endregion


    }
}
