using System;
using System.Linq;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.GPSA
{
    /// <summary>
    /// Soft-key menu for three banks of reference lines: display (amplitude), frequency and time.
    /// Each bank has a selector branch and an active-function key rebound to the selected line.
    /// </summary>
    internal class DisplayLinePanelInfo : SoftPanelInfo
    {
        public enum ActiveFuncSelector
        {
            DispLine,
            FreqLine,
            TimeLine
        }

        //
        // Parameters
        //

        // All
        IFrequencyParameter _span;          // double, not in GPSA common parameters

        // Display lines
        IIntParameter _selDisp;
        IBooleanParameterArray _dlineState;
        IAmplitudeParameterArray _dlineValue;

        // Frequency lines
        IIntParameter _selFreq;
        IBooleanParameterArray _flineState;
        IFrequencyParameterArray _flineValue;

        // Time lines
        IIntParameter _selTime;
        IBooleanParameterArray _tlineState;
        ITimeParameterArray _tlineValue;        

        //
        // SoftKeys
        //

        // Display lines
        IBranchSoftKeyInfo _selectDisplayLine;
        IActiveFunctionSoftKeyInfo _displayLine;

        // Freq lines
        IBranchSoftKeyInfo _selectFreqLine;
        IActiveFunctionSoftKeyInfo _freqLine;

        // Time lines
        IBranchSoftKeyInfo _selectTimeLine;
        IActiveFunctionSoftKeyInfo _timeLine;

        // Which should be selected on the next activation.
        ActiveFuncSelector _nextActiveFunc;
        /// <summary>
        /// Read by ActiveContextHandler on the next activation; the selection panel sets it before
        /// calling that handler.
        /// </summary>
        public ActiveFuncSelector NextActiveFunc { get { return _nextActiveFunc; } set { _nextActiveFunc = value; } }


        public DisplayLinePanelInfo(IDataDictionary dic)
            : base(dic)
        {
            // Get parameters

            // All
            _span = dic.SafeGet<IFrequencyParameter>("Span");

            // Display lines
            _selDisp    = dic.SafeGet<IIntParameter>("SelectedDisplayLine");
            _dlineState = dic.SafeGet<IBooleanParameterArray>(     "Defined Line State Array");
            _dlineValue = dic.SafeGet<IAmplitudeParameterArray>(   "Defined Line Array");

            // Frequency lines
            _selFreq     = dic.SafeGet<IIntParameter>("SelectedFreqLine");
            _flineState = dic.SafeGet<IBooleanParameterArray>("Frequency Line State Array");
            _flineValue = dic.SafeGet<IFrequencyParameterArray>(   "Frequency Line Array");

            // Time lines
            _selTime     = dic.SafeGet<IIntParameter>("SelectedTimeLine");
            _tlineState = dic.SafeGet<IBooleanParameterArray>(  "Time Line State Array");
            _tlineValue = dic.SafeGet<ITimeParameterArray>(     "Time Line Array");


            // Events

            // Re-fill active function SK when selection changes
            AddEventInfo(_selDisp,  new EventHandler(SelectedDisplayLineChanged), "AfterValueChanged", true); // First event handler
            AddEventInfo(_selFreq,  new EventHandler(SelectedFreqLineChanged),    "AfterValueChanged", true); // First event handler
            AddEventInfo(_selTime,  new EventHandler(SelectedTimeLineChanged),    "AfterValueChanged", true); // First event handler

            // Display or hide SK based on span
            AddEventInfo(_span,     new EventHandler(SpanChanged),                "AfterValueChanged", true); // First event handler

            // SoftKeys

            // Selected display line branch SK
            _selectDisplayLine = AddBranchKey(BranchStyle.FillIn, SoftpanelResources.SelectDisplayLine);
            _selectDisplayLine.HelpContext = 44385;
            // Arguments are the selection parameter, label, 4 choices, first label number 1, the
            // key to select on return, and help context; DisplayLineSelectionPanelInfo reads them
            // in that order.
            _selectDisplayLine.BranchContext = new SoftPanelActivationInfo( typeof(DisplayLineSelectionPanelInfo), _selDisp,
                                                                            SoftpanelResources.DisplayLine,        // Which parameter (for menus)
                                                                            4,                                     // How many choices
                                                                            1,                                     // First
                                                                            ActiveFuncSelector.DispLine,           // On context return, this one should be selected
                                                                            _selectDisplayLine.HelpContext );      // Help context

            // The display line (active function) SK
            _displayLine = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_displayLine);
            _displayLine.Name = "_displayLineSoftkey";
            _displayLine.ButtonStyle = ActiveFunctionStyle.FillIn;
            _displayLine.HelpContext = 44386;
            _displayLine.Position = 1;
            // BinaryToggle is false as on the other two line keys.
            _displayLine.BinaryToggle = false;      // Active function button toggling causes problems with overall spectrum analysis application framework
            Add(_displayLine);


            // Freq selected line branch SK
            _selectFreqLine = AddBranchKey( BranchStyle.FillIn, SoftpanelResources.SelectFreqLine );
            _selectFreqLine.HelpContext = 44387;
            _selectFreqLine.BranchContext = new SoftPanelActivationInfo( typeof(DisplayLineSelectionPanelInfo), _selFreq,
                                                                         SoftpanelResources.FreqLine, 4, 1,
                                                                         ActiveFuncSelector.FreqLine,
                                                                         _selectFreqLine.HelpContext );

            // The frequency line (active function) SK
            _freqLine = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_freqLine);
            _freqLine.Name = "_freqLineSoftkey";
            _freqLine.ButtonStyle = ActiveFunctionStyle.FillIn;
            _freqLine.HelpContext = 44388;
            _freqLine.BinaryToggle = false;      // Active function button toggling causes problems with overall spectrum analysis application framework            
            Add(_freqLine);

            // Time selected line branch SK
            _selectTimeLine = AddBranchKey( BranchStyle.FillIn, SoftpanelResources.SelectTimeLine );
            _selectTimeLine.HelpContext = 44389;
            _selectTimeLine.BranchContext = new SoftPanelActivationInfo( typeof(DisplayLineSelectionPanelInfo), _selTime,
                                                                         SoftpanelResources.TimeLine, 4, 1,
                                                                         ActiveFuncSelector.TimeLine,
                                                                         _selectTimeLine.HelpContext );
   
            // The time line (active function) SK
            _timeLine = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_timeLine);
            _timeLine.Name = "_timeLineSoftkey";
            _timeLine.ButtonStyle = ActiveFunctionStyle.FillIn;
            _timeLine.HelpContext = 44390;
            _timeLine.BinaryToggle = false;      // Active function button toggling causes problems with overall spectrum analysis application framework
            Add(_timeLine);

            //
            // Act.
            //
            ActiveContext = new EventHandler(ActiveContextHandler);
        }

        /// <summary>
        /// ActiveContext Handler: Just sets  the active function
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ActiveContextHandler(Object sender = null, EventArgs e = null)
        {
            // Any other value keeps the current ActiveFunction, which is still refreshed below.
            switch (_nextActiveFunc)
            {
                case ActiveFuncSelector.DispLine:
                    ActiveFunction = _displayLine;
                    break;

                case ActiveFuncSelector.FreqLine:
                    ActiveFunction = _freqLine;
                    break;

                case ActiveFuncSelector.TimeLine:
                    ActiveFunction = _timeLine;
                    break;

                default:
                    break;
            }

            UpdateActiveFunction(ActiveFunction);
        }

        protected void SpanChanged(object sender, EventArgs e)
        {
            // Span at or below zero counts as zero span; frequency lines are then hidden and time
            // lines shown, and the reverse otherwise.
            bool zeroSpan = !(_span.Value > 0.0);

            _selectFreqLine.Visible = !zeroSpan;
            _freqLine.Visible       = !zeroSpan;

            _selectTimeLine.Visible = zeroSpan;
            _timeLine.Visible       = zeroSpan;
        }

        protected void SelectedDisplayLineChanged(object sender, EventArgs e)
        {
            RebindForSelection( _selDisp, _dlineState, _dlineValue, _selectDisplayLine, _displayLine, SoftpanelResources.DisplayLine );
            UpdateActiveFunction(_displayLine);
        }

        protected void SelectedFreqLineChanged(object sender, EventArgs e)
        {
            RebindForSelection( _selFreq, _flineState, _flineValue, _selectFreqLine, _freqLine, SoftpanelResources.FreqLine );
            UpdateActiveFunction(_freqLine);
        }

        protected void SelectedTimeLineChanged(object sender, EventArgs e)
        {
            RebindForSelection( _selTime, _tlineState, _tlineValue, _selectTimeLine, _timeLine, SoftpanelResources.TimeLine );
            UpdateActiveFunction(_timeLine);
        }

        /// <summary>
        /// Update the active function softkey after its been rebound to another line.
        /// </summary>
        /// <param name="key">Which active function key is the current one</param>
        protected void UpdateActiveFunction(IActiveFunctionSoftKeyInfo key)
        {
            // Heavy re-binding going on...
            SoftPanel.ActiveFunction.SelectedObject = key.SelectedDataParameter;

            // 3 => Pressed, On
            key.KeyState = SoftKeyStates.Active | SoftKeyStates.KeyOn;
            key.SelectedKeyState = true;
        }

        /// <summary>
        /// Rebind parameters based on which display, freq, or time line is selected.
        /// </summary>
        /// <param name="selection">Which is selected 0, 1, 2, 3 </param>
        /// <param name="stateArray">Array of bool parameters to control which is active (on or off)</param>
        /// <param name="valArray">Array of parameters corresponding the amp, freq, or time value for each display, freq, or time line</param>
        /// <param name="selectionKey">The branch key that diplays which one is selected.</param>
        /// <param name="controlKey">The toggle WaveUp/WaveDn key for on/off and for changing it's value.</param>
        /// <param name="label">String representing the line type for object for forming the Title.</param>
        protected void RebindForSelection( IIntParameter selection, 
                                           IBooleanParameterArray stateArray, 
                                           IDoubleParameterArray valArray,
                                           IBranchSoftKeyInfo selectionKey,
                                           IActiveFunctionSoftKeyInfo controlKey,
                                           string label  )
        {
            int iSelected = selection.Value;
            // Selection is 0-based while labels are 1-based, so selection 0 is titled "<label> 1".
            string title = label + " " + (1 + iSelected);

            // Keys show which one is selected
            selectionKey.IndirectText = title;

            // Control key does on/off and values
            controlKey.SelectedBooleanParameter = stateArray[iSelected];
            controlKey.SelectedDataParameter    = valArray[iSelected];
            controlKey.SetMultilineLabels(title);
        }

    }

    public class DisplayLineSelectionPanelInfo : SoftPanelInfo
    {
        public DisplayLineSelectionPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // At least the selection parameter, label and choice count are required; the first
            // item, the key to select and the help context are optional.
            if (args.Length < 3) 
               throw new ArgumentException();

            _selection = ((IIntParameter)args[0]);

            string label = (String)args[1];
            int numChoices = (int)args[2];

            // The first number only shifts labels; the value stored on click is always the 0-based
            // position.
            int firstItem = (args.Length > 3 ) ? (int)args[3] : 0;        // e.g. 1, so that goes from 1 to numChoices for example

            int helpContext = (args.Length > 5) ? (int)args[5] : 0;       // Help context of selection panel.

            DisplayLinePanelInfo.ActiveFuncSelector toSelect = (args.Length > 4 ) ? (DisplayLinePanelInfo.ActiveFuncSelector)args[4] : DisplayLinePanelInfo.ActiveFuncSelector.DispLine;

            IImmediateActionSoftKeyInfo[] choiceKeys = new IImmediateActionSoftKeyInfo[numChoices]; 

            for (int i = 0; i < numChoices; i++)
            {
                choiceKeys[i] = AddImmediateActionKey( ImmediateActionStyle.Normal,  label + (i + firstItem).ToString() );
                choiceKeys[i].HelpContext = helpContext;

                // Copied into a local so each click delegate captures its own index rather than
                // the shared loop variable.
                int selIndex = i;    
                ((ISoftKeyInfo)choiceKeys[i]).Click = delegate(object sender, EventArgs eventArgs)
                {
                    _selection.Value = selIndex;        // Reset the selected display line
                    Previous();                         // Come back from this menu, with the new active function, and Title already set in softpanel.
                                                        // Particularly important for a trace: Changing lines, changes the active trace too,
                                                        // Defined lines and markers are displayed differently per trace.

                    if (SoftPanel.CurrentSoftPanelInfo is DisplayLinePanelInfo )
                    {
                        var currentSoftPanelInfo = (SoftPanel.CurrentSoftPanelInfo as DisplayLinePanelInfo);

                        // If the same bank is already chosen, nothing more is done here.
                        if ( currentSoftPanelInfo.NextActiveFunc == toSelect ) 
                                return;

                        currentSoftPanelInfo.NextActiveFunc = toSelect;
                        currentSoftPanelInfo.ActiveContextHandler();

                        // The ActiveContext would otherwise occur once it's activated. However, it has already been activated!
                        // So we call it directly.
                    }
                };
            }
        }

        IIntParameter _selection;
    }
}
