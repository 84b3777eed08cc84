/*
 * Builds a trigger setup panel with up to three keys: backplane line, trigger slope and delay.
 * Each key is enabled and shown according to a constructor flag and bound to a data-dictionary
 * parameter named by the caller. The constructor order matters: AddKeys creates the Line, Slope
 * and Delay properties and sets their Enabled flags, and AddHelpIds and BindParameters rely on
 * both. BindParameters throws ApplicationException when an enabled key's parameter is missing. On
 * activation, the delay key becomes the active function when it is enabled. The line key branches
 * to a line-selection panel whose range depends on the title prefix.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements
{
    public class PxiTriggerSetupPanelInfo : SoftPanelInfo
    {
        #region Constructors

        public PxiTriggerSetupPanelInfo(IDataDictionary data, string panelTitle
            , string lineName, string slopeName, string delayName, string delayStateName
            , bool lineEnabled, bool slopeEnabled, bool delayEnabled) 
            : base(data,new object[] {data, panelTitle,lineName,slopeName,delayName,delayStateName,lineEnabled,slopeEnabled,delayEnabled})
        {
            _title = panelTitle;
            _lineName = lineName;
            _slopeName = slopeName;
            _delayName = delayName;
            _delayStateName = delayStateName;
            _lineEnabled = lineEnabled;
            _delayEnabled = delayEnabled;
            _slopeEnabled = slopeEnabled;

            // AddKeys must run first. It creates the key properties that AddHelpIds and
            // BindParameters dereference, and it sets the Enabled flags that BindParameters
            // checks.
            AddKeys();
            ActiveContext += new EventHandler(OnActiveContext);
            AddHelpIds();
            BindParameters();
        }

        #endregion 

        #region Binding

        void BindParameters()
        {
            // Only enabled keys are bound, so parameter names passed for disabled keys are never
            // looked up.
            if (Line.Enabled)
            {
                // A missing entry and an entry that is not an IIntParameter both raise the same
                // exception message.
                object element = _dataDictionary[_lineName];
                if (element == null)
                    throw new ApplicationException("Cannot find " + _lineName + " in state");
                if (!(element is IIntParameter))
                    throw new ApplicationException("Cannot find " + _lineName 
                        + " in state");
                IIntParameter linePar = element as IIntParameter;
                Line.SelectedDataParameter = linePar;
            }
            if (Slope.Enabled)
            {
                IEnumParameter slopePar = _dataDictionary.SafeGet<IEnumParameter>(_slopeName);
                if (slopePar == null) 
                    throw new ApplicationException("Cannot find " + _slopeName 
                        + " in state");
                // Slope choices are added only when the slope key is enabled, so a disabled slope
                // key has no elements.
                Slope.AddElement(SoftpanelResources.Pos, Types.Slope.Pos);
                Slope.AddElement(SoftpanelResources.Neg, Types.Slope.Neg);
                Slope.SelectedEnumParameter = slopePar;

            }
            if (Delay.Enabled)
            {
                ITimeParameter delayPar = _dataDictionary.SafeGet<ITimeParameter>(_delayName);
                if (delayPar == null) 
                    throw new ApplicationException("Cannot find " + _delayName 
                        + " in state");
                Delay.SelectedDataParameter = delayPar;
                // The delay key is bound to two parameters: a time value and a boolean on/off
                // state. BinaryToggle is seeded from the boolean's value at bind time.
                IBooleanParameter Par = _dataDictionary.SafeGet<IBooleanParameter>(_delayStateName);
                if (Par == null) 
                    throw new ApplicationException("Cannot find " + _delayStateName 
                        + " in state");
                Delay.SelectedBooleanParameter = Par;
                Delay.BinaryToggle = Par.Value;
            }
        }
        #endregion 
        #region Add Keys and Controls

        private void AddKeys()
        {
            Title = _title;

            AddLine();
            AddSlope();
            AddDelay();
        }
        private void AddLine()
        {
            // Line is first assigned here. Until AddKeys runs, the Line, Slope and Delay
            // properties are unset.
            Line = SoftKeyInfoFactory.CreateInstance(Line);
            Line.ButtonStyle = OneOfNBranchStyle.None;
            Line.SetMultilineLabels(SoftpanelResources.BackplaneLine);
            Line.BranchContext = CreatePxiLineSetupPanel();
            Line.Name = "Line";
            Add(Line);
            // Enabled and Visible are set from the same flag, so a disabled key is also hidden.
            Line.Enabled = _lineEnabled;
            Line.Visible = _lineEnabled;

        }
        private void AddSlope()
        {
            Slope = SoftKeyInfoFactory.CreateInstance(Slope);
            Slope.ButtonStyle = RotaryStyle.None;
            Slope.SetMultilineLabels(SoftpanelResources.TriggerSlope);
            Add(Slope);
            Slope.Enabled = _slopeEnabled;
            Slope.Visible = _slopeEnabled;
        }
        private void AddDelay()
        {
            Delay = SoftKeyInfoFactory.CreateInstance(Delay);
            Delay.ButtonStyle = ActiveFunctionStyle.StateScaleLabelValue;
            Delay.SetMultilineLabels(SoftpanelResources.TriggerDelay);
            // UserEnabled is set before the key is added.
            Delay.UserEnabled = true;
            Add(Delay);
            Delay.Enabled = _delayEnabled;
            Delay.Visible = _delayEnabled;

        }
        #endregion 

        #region HelpIds

        private void AddHelpIds()
        {
            HelpContext = 3382;
            Line.HelpContext = 3383;
            Slope.HelpContext = 3384;
            Delay.HelpContext = 3385;
        }

        #endregion

        #region Event Handlers

        private void OnActiveContext(object sender, EventArgs e)
        {
            // The question to ask here is NOT whether our context (the meas) is
            // being entered or returned to; instead we need to ask whether someone
            // below us asked us to set up a specific context, which can be true
            // whether we are entering or returning.
            ActiveContextEventArgs args = e as ActiveContextEventArgs;
            if ((args != null) && (!args.IsPrevious))
            {
                // When delay is disabled, the active function is left unchanged.
                if (Delay.Enabled)
                    ActiveFunction = Delay;
            }
        }

        #endregion

        #region Creation Members
        private SoftPanelActivationInfo CreatePxiLineSetupPanel()
        {
            int first, up ;
            int[] exclude;
            string name = "";

            // The prefix test is case-sensitive, and a null title would throw here. Examples:
            // "Src…" gives first 4 and up 4; "Ana…" gives first 0 and up 4; "PXI…" or any other
            // title gives first 0 and up 8. In every branch the exclude array length is up + 1.
            if (_title.StartsWith("PXI"))
            {
                // Pxi
                first = 0;
                up = 8;
                name = "Pxi Backplane Trigger Line";
                exclude = new int[9];
            }
            else if (_title.StartsWith("Ana"))
            {
                first = 0;
                up = 4;
                name = "Pxi Backplane Trigger Line";
                exclude = new int[5];
            }
            else if (_title.StartsWith("Src"))
            {
                first = 4;
                up = 4;
                name = "Pxi Backplane Trigger Line";
                exclude = new int[5];
            }
            else // all others       
            {
                first = 0;
                up = 8;
                name = "Pxi Backplane Trigger Line";
                exclude = new int[9];
            }


            // The line panel receives its arguments in this order: dictionary, exclude, name,
            // first, up.
            return new SoftPanelActivationInfo(typeof(SelectPxiTriggerLinePanelInfo),
                                                   new object[] { _dataDictionary, exclude, name, first, up });
        }

        #endregion

        #region Protected and Private Members
        protected string m_trigName;
        private readonly string _title;
        private readonly string _lineName;
        private readonly string _slopeName;
        private readonly string _delayName;
        private readonly string _delayStateName;
        private readonly bool _delayEnabled;
        private readonly bool _lineEnabled;
        private readonly bool _slopeEnabled;

        #endregion

        #region Protected Properties

        /// <summary>
        /// These keys are created in AddLine, AddSlope and AddDelay and are left settable so
        /// derived panels can reach them.
        /// </summary>
        protected IOneOfNBranchSoftKeyInfo Line { get; set; } 
        protected IRotarySoftKeyInfo Slope { get; set; }
        protected IActiveFunctionSoftKeyInfo Delay { get; set; }

        #endregion
    }
}
