/*
 * Builds the Frequency soft panel: a Center Frequency key that is always created, plus optional CF
 * Step and Frequency Offset keys, each bound to a parameter from the data dictionary. The
 * constructor runs a fixed chain of virtual steps, and later steps rely on the support flags and
 * key properties that earlier ones set, so an override must keep that order of effects. The
 * positional args array carries the measurement, the two support flags, an optional int array of
 * help IDs, and event handlers from index 3 onward.
 */
using System;
using System.Resources;

using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;


namespace Agilent.SA.Measurements
{
    public class FreqPanelInfo : SoftPanelInfo
    {
        #region Members and Properties
        /// <summary>
        /// Holds the first int array found anywhere in args, or null; InitializeHelpID reads index
        /// 0 for the panel, 1 for the center key and 2 for the step key.
        /// </summary>
        private int[] _helpIDArgs; // HeplIDs passed in.
        /// <summary>
        /// Set only from args[0] when that object implements IMeasurement; otherwise it stays null,
        /// and nothing else in this class reads it.
        /// </summary>
        protected IMeasurement _measurement { get; set; } 

        #region Property Softkeys

        public IActiveFunctionSoftKeyInfo CenterFrequencyKey { get; protected set; }
        /// <summary>
        /// Created only when _supportCenterFrequencyStep is true at CreateKeys time, so it may stay
        /// null; InitializeHelpID checks for null, while BindData and AddKeys rely on the same flag
        /// instead.
        /// </summary>
        public IActiveFunctionSoftKeyInfo CenterFrequencyStepKey { get; protected set; }
        /// <summary>
        /// Likewise null unless _supportFrequencyOffset is true; its help context is fixed at 3064
        /// and is never taken from the help-ID array.
        /// </summary>
        public IActiveFunctionSoftKeyInfo FrequencyOffsetKey { get; protected set; }

        #endregion

        #region Property Support Flag

        /// <summary>
        /// Support for the Center Frequency Step Key.
        /// </summary>
        protected bool _supportCenterFrequencyStep { get; set; }

        /// <summary>
        /// Support for the Center Frequency Offset Key.
        /// </summary>
        protected bool _supportFrequencyOffset { get; set; }

        #endregion
        #endregion

        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        public FreqPanelInfo(IDataDictionary data, object[] args)
            :base(data,args)
        {
            // Set (default) soft panel properties.
            //
            Name = "FreqPanelInfo";
            Title = SoftpanelResources.FrequencyTitle;
            // This default matters only when args is null, because ExtractArgs otherwise
            // overwrites it; _supportFrequencyOffset has no such default and stays false in that
            // case.
            _supportCenterFrequencyStep = true;

            // Extract Args.
            //
            ExtractArgs(args);

            // Create Softkeys
            //
            CreateKeys();

            // Bind Data to Softkeys.
            //
            BindData();

            // Initialize Help IDs.
            //
            InitializeHelpID();

            // Add Softkeys to SoftPanelInfo.
            //
            AddKeys();
            
            // Hook up Event Handlers.
            //
            DoEventHandlers(args);
        }

        /// <summary>
        /// Extract args object.
        /// </summary>
        /// <param name="args">Arguments.</param>
        protected virtual void ExtractArgs(object[] args)
        {
            if (args != null)
            {
                if (args.Length > 0)
                {
                    if (args[0] != null)
                    {
                        // A non-null object that is not an IMeasurement leaves _measurement null
                        // without raising an error.
                        _measurement = args[0] as IMeasurement;
                    }
                }

                // Center Freq Step.
                //
                if (args.Length > 1 && args[1] != null)
                {
                    // Any non-null value in this slot must be a boxed bool, or the unboxing cast
                    // throws InvalidCastException; only null falls back to the dictionary lookup.
                    _supportCenterFrequencyStep = (bool)args[1];
                }
                else
                {
                    // Derrive Center Freq Step support if not explicitly passed in.
                    //
                    _supportCenterFrequencyStep = _dataDictionary.Contains("Center Frequency Step");
                }

                // Freq Offset.
                //
                if (args.Length > 2 && args[2] != null)
                {
                    // Same rule as slot 1: a non-null, non-bool value throws, and null falls back
                    // to whether the dictionary holds "Frequency Offset".
                    _supportFrequencyOffset = (bool)args[2];
                }
                else
                {
                    // Derrive support if not explicitly passed in.
                    //
                    _supportFrequencyOffset = _dataDictionary.Contains("Frequency Offset");
                }

                // Look for int array after Measurement. (Assume not more than 1 in Args).
                //
                foreach (object obj in args)
                {
                    // Every element is tried, including args[0], and the field is overwritten on
                    // each pass, so it ends as the first int array found or null; for example,
                    // {meas, null, null, new[]{100,101}} yields {100,101}.
                    _helpIDArgs = obj as int[];

                    if (_helpIDArgs != null)
                    {
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Create the Soft Keys.
        /// </summary>
        protected virtual void CreateKeys()
        {
            // Center Frequency Key.
            //
            CenterFrequencyKey = SoftKeyInfoFactory.CreateInstance(CenterFrequencyKey);
            // These help IDs are provisional: InitializeHelpID runs later and reassigns the center
            // and step key contexts, either from the help-ID array or from these same defaults.
            CenterFrequencyKey.HelpContext = 3059;
            CenterFrequencyKey.SetMultilineLabels(SoftpanelResources.CenterFreq);
            CenterFrequencyKey.Position = 1;

            if (_supportCenterFrequencyStep)
            {
                CenterFrequencyStepKey = SoftKeyInfoFactory.CreateInstance(CenterFrequencyStepKey);
                CenterFrequencyStepKey.HelpContext = 3062;
                // StepSize style with the Auto/Man binary texts pairs with the boolean "Center
                // Frequency Step State" parameter that BindData attaches alongside the step value.
                CenterFrequencyStepKey.ButtonStyle = AppCommon.ActiveFunctionStyle.StepSize;
                CenterFrequencyStepKey.SetMultilineLabels(SoftpanelResources.CFStep);
                CenterFrequencyStepKey.Position = 4;
                CenterFrequencyStepKey.BinaryLeftText = SoftpanelResources.Auto;
                CenterFrequencyStepKey.BinaryRightText = SoftpanelResources.Man;
            }

            if (_supportFrequencyOffset)
            {
                FrequencyOffsetKey = SoftKeyInfoFactory.CreateInstance(FrequencyOffsetKey);
                FrequencyOffsetKey.ButtonStyle = ActiveFunctionStyle.Default;
                FrequencyOffsetKey.Enabled = true;
                FrequencyOffsetKey.HelpContext = 3064;
                FrequencyOffsetKey.KeyState = SoftKeyStates.None;
                FrequencyOffsetKey.SetMultilineLabels(SoftpanelResources.FreqOffset);
                FrequencyOffsetKey.Name = "_frequencyOffsetKey";
                FrequencyOffsetKey.Position = 5;
                FrequencyOffsetKey.Visible = true;
            }

            // Handle Active Context
            //
            ActiveContext += OnActiveContext;
        }

        /// <summary>
        /// Bind the data soft keys in the dictionary.
        /// </summary>
        protected virtual void BindData()
        {
            // Bind Softkeys.
            //
            if (_supportFrequencyOffset)
            {
                // Center Freq.
                //
                IFrequencyParameter centerFrequencyParameter = _dataDictionary.SafeGet("Center Frequency UI") as IFrequencyParameter;
                // When an offset key exists, the center key binds to "Center Frequency UI" instead
                // of "Center Frequency"; a missing parameter, or one that is not an
                // IFrequencyParameter, disables the key instead of leaving it enabled but unbound.
                if (centerFrequencyParameter != null)
                {
                    CenterFrequencyKey.Enabled = true;
                    CenterFrequencyKey.SelectedDataParameter = centerFrequencyParameter;
                }
                else
                {
                    CenterFrequencyKey.Enabled = false;
                }

                // Freq Offset.
                //
                IFrequencyParameter centerOffsetParameter = _dataDictionary.SafeGet("Frequency Offset") as IFrequencyParameter;
                if (centerOffsetParameter != null)
                {
                    // FrequencyOffsetKey is non-null here only because CreateKeys tested the same
                    // flag; changing the flag between the two calls would make this line throw
                    // NullReferenceException.
                    FrequencyOffsetKey.Enabled = true;
                    FrequencyOffsetKey.SelectedDataParameter = centerOffsetParameter;
                }
                else
                {
                    FrequencyOffsetKey.Enabled = false;
                }

            }
            else
            {
                // Center Freq.
                //
                IFrequencyParameter centerParameter = _dataDictionary.SafeGet("Center Frequency") as IFrequencyParameter;
                if (centerParameter != null)
                {
                    CenterFrequencyKey.Enabled = true;
                    CenterFrequencyKey.SelectedDataParameter = centerParameter;
                }
                else
                {
                    CenterFrequencyKey.Enabled = false;
                }
            }

            if (_supportCenterFrequencyStep)
            {
                // Center Freq Step
                //
                IFrequencyParameter centerStepParameter = _dataDictionary.SafeGet("Center Frequency Step") as IFrequencyParameter;
                IBooleanParameter centerStepStateParameter = _dataDictionary.SafeGet("Center Frequency Step State") as IBooleanParameter;
                // Both the step value and its auto/manual state must be present; if either is
                // missing, the whole step key is disabled rather than bound to just one.
                if (centerStepParameter != null
                    && centerStepStateParameter != null)
                {
                    CenterFrequencyStepKey.Enabled = true;
                    CenterFrequencyStepKey.SelectedBooleanParameter = centerStepStateParameter; 
                    CenterFrequencyStepKey.SelectedDataParameter = centerStepParameter;
                }
                else
                {
                    CenterFrequencyStepKey.Enabled = false;
                }
            }
        }
        
        /// <summary>
        /// Initialize Help IDs.
        /// </summary>
        protected virtual void InitializeHelpID()
        {
            // Panel Info.
            //
            if ((_helpIDArgs != null) && (_helpIDArgs.Length > 0))
            {
                // Example: help IDs {100, 101} give the panel 100 and the center key 101, while
                // the step key falls back to 3062 because index 2 is absent.
                HelpContext = _helpIDArgs[0];
            }
            else
            {
                HelpContext = 3057;
            }

            // Center Frequency.
            //
            if (CenterFrequencyKey != null)
            {
                if ((_helpIDArgs != null) && (_helpIDArgs.Length > 1))
                {
                    CenterFrequencyKey.HelpContext = _helpIDArgs[1];
                }
                else
                {
                    CenterFrequencyKey.HelpContext = 3059;
                }
            }

            // Center Frequency Step.
            //
            if (CenterFrequencyStepKey != null)
            {
                if ((_helpIDArgs != null) && (_helpIDArgs.Length > 2))
                {
                    CenterFrequencyStepKey.HelpContext = _helpIDArgs[2];
                }
                else
                {
                    CenterFrequencyStepKey.HelpContext = 3062;
                }
            }
        }

        /// <summary>
        /// Add the soft keys to the parent.
        /// </summary>
        protected virtual void AddKeys()
        {
            // The center key is added unconditionally; the optional keys are added under the same
            // flags that created them, so Add never receives a key that was never created.
            Add(CenterFrequencyKey);

            if (_supportCenterFrequencyStep)
            {
                Add(CenterFrequencyStepKey);
            }

            if (_supportFrequencyOffset)
            {
                Add(FrequencyOffsetKey);
            }

            // Makes Center Frequency the active key when the panel first opens; OnActiveContext
            // restores this on later activations.
            ActiveFunction = CenterFrequencyKey;
        }

        /// <summary>
        /// Handle Active Context Event.
        /// </summary>
        protected virtual void OnActiveContext(object sender, EventArgs e)
        {
            ActiveContextEventArgs activeArgs = e as ActiveContextEventArgs;
            if (activeArgs != null)
            {
                // Only an activation with IsPrevious false resets the active function; when
                // IsPrevious is true, whichever key was active is kept.
                if (activeArgs.IsPrevious == false)
                {
                    ActiveFunction = CenterFrequencyKey;
                }
            }
        }

        /// <summary>
        /// Hook up Event Handlers passed into Args.
        /// </summary>
        /// <param name="args">Arguments.</param>
        protected virtual void DoEventHandlers(object[] args)
        {
            // Handlers start at index 3 because indices 0 to 2 are the positional measurement and
            // flags. A null args array is skipped, as in ExtractArgs.
            if (args != null && args.Length > 3)
            {
                for (int i = 3; i < args.Length; i++)
            {
                    // Entries at index 3 or later that are not EventHandler instances are skipped
                    // without error.
                    if (args[i] is EventHandler)
                    {
                        EventHandler handler = args[i] as EventHandler;

                        if (handler != null)
                        {
                            // Each handler is called once, immediately, with this panel as sender
                            // and empty event data; it is not subscribed to any event, so it runs
                            // only during construction, after all keys have been added.
                            handler(this, EventArgs.Empty);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
