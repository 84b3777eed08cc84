/*
 * Builds a soft-key panel for viewing and editing one value of a SAMManager data model. The
 * constructor picks the layout from the type of args[1]: a plain parameter, a parameter array, a
 * list reached directly or through SCPI query and command delegates, a two-dimensional value, or
 * an immediate-action command. Most layouts first add one or two index keys bound to integer
 * parameters, looked up in the data dictionary under "SAMManager" plus a model key plus a suffix.
 * A value key follows, bound either to the selected element or to a shared temporary parameter.
 * Handlers on the index parameters re-point or reload the value key when an index changes, and
 * handlers on the temporary parameter write edits back into the list, array or command. Temporary
 * parameters are cached per type in a static dictionary used by every panel instance, and their
 * handlers are tracked statically so each new panel can detach the ones left by earlier panels.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;

using Agilent.SA.Scpi.Scpi_Parser;
using Agilent.SA.Vsa;
using Agilent.SA.UI;
using Agilent.SA.UI.DataBlocks;
using Agilent.SA.UI.HardkeySets;
using Agilent.SA.DrawEngine;
using Agilent.SA.Scpi;
using Agilent.SA.Vsa.SpectrumAnalyzerMeasurement;
using Agilent.SA.Vsa.SpectrumAnalyzerMeasurementPresentation;


using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Agilent.SA.Data;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;

#endregion

namespace Agilent.SA.Measurements
{
    using SaveRecallType = Agilent.SA.Serialize.SaveRecallType;
    /// <summary>
    /// This presentation maps a list of parameters to softkeys to accomodate UI parameters.
    /// It handles the following cases:
    /// A single IParameter
    /// An IParameterArray
    /// A PSA-style list model defined by a list parameter and an int parameter that points to an index in the list.
    /// A PSA-style matrix model defined by a 2D array parameter, and two int parameters that index the array.
    /// An arbitrary SCPI query that returns a ListValue and a delegate for the corresponding set command.
    /// 
    /// This presentation also accepts an optional HelpContext argument, which is set on the panel and on every key
    /// displayed in the Soft Panel, and an optional second help context that, when supplied, is set on the keys instead.
    /// </summary>
    public class SAMParamViewSoftPanel : SoftPanelInfo
    {
        // Shared params. in order for the active char to share the same settings with source key,
        // rather than use a deepcopy method, we creat a shared param for each type we need.
        // key is the type, each enumtype assign a new param for itself.
        static Dictionary<Type, IParameter> m_sharedParamDic = new Dictionary<Type, IParameter>();
        // To keep track of which event handlers are added to shared parameters via the
        // AddEventHandlerToTable method, use a static dictionary to keep state between calls.
        static Dictionary<IParameter, EventHandler> m_eventHandlerDic = new Dictionary<IParameter, EventHandler>();
        
        /// <summary>
        /// These are the index parameters that choose which element the value key shows.
        /// m_listIndex1 is assigned only by builders that add an index key, and m_listIndex2 only
        /// by the two-dimensional builders through CreateSoftkeysForSuffixes.
        /// </summary>
        private IIntParameter m_listIndex1 = null;
        private IIntParameter m_listIndex2 = null;
        /// <summary>
        /// Handlers attached to the index parameters are kept per instance so DisconnectEvents can
        /// detach exactly these. Handlers on shared temporary parameters are tracked in the static
        /// table instead.
        /// </summary>
        private EventHandler m_listIndex1ChangedHandler = null;
        private EventHandler m_listIndex2ChangedHandler = null;

        /// <summary>
        /// Clear the static event handler dictionary. This should be called at the beginning of a presentation's
        /// constructor or wherever a softpanel is first initialized before any adding any buttons;
        /// </summary>
        public static void ClearEventHandlers()
        {
            // Each tracked handler is removed from the parameter it was attached to, so a shared
            // temporary parameter stops writing into a model set up by an earlier panel. The table
            // is then emptied so the same entries are not removed again.
            foreach (KeyValuePair<IParameter, EventHandler> kvp in m_eventHandlerDic)
            {
                kvp.Key.AfterValueChanged -= kvp.Value;
            }
            m_eventHandlerDic.Clear();
        }

        /// <summary>
        /// Constructor. This gets called from the boilerplate in a C# measurement,
        /// and it is not recommended that a C# presentation call this constructor.
        /// </summary>
        /// <param name="dic"></param>
        /// <param name="args"></param>
        public SAMParamViewSoftPanel(IDataDictionary dic, object[] args) : base(dic, args)
        {
            // Clearing first detaches write-back handlers that earlier panels left on the static
            // shared parameters, before this panel attaches its own; args[0] is only handed to the
            // base class.
            ClearEventHandlers();            
            // args[1] selects the layout. The tests run in this order and the first match wins, so
            // an object implementing several of these types takes the earliest branch. An object
            // matching none gets no keys here but still receives the title and help contexts
            // below.
            if (args[1] is IParameter)
            {
                CreateButtonsForParameter(dic, (IParameter)args[1], (string)args[2]);
            }
            else if (args[1] is NonDataObjectScpiCommand)
            {
                CreateButtonsForNonDataObjectScpiCommand(dic, (NonDataObjectScpiCommand)args[1]);
            }
            else if (args[1] is ImmediateScpiCommand)
            {
                CreateButtonForImmediateActionCommand((ImmediateScpiCommand)args[1]);
            }
            else if (args[1] is IParameterArray)
            {
                CreateButtonsForParameterArray(dic, (IParameterArray)args[1], (string)args[2]);
            }            
            else if (args[1] is OneDimensionalImmediateScpiCommand)
            {
                CreateButtonsForOneDimentionalImmediateScpiCommand(dic, (OneDimensionalImmediateScpiCommand)args[1]);
            }
            else if (args[1] is OneDimensionalImmediateScpiCommandWithOneArg<int>)
            {
                CreateButtonsForOneDimentionalImmediateScpiWithOneArgCommand(dic, (OneDimensionalImmediateScpiCommandWithOneArg<int>)args[1]);
            }
            else if (args[1] is TwoDimensionalScpiCommand)
            {
                CreateButtonForTwoDimensionalScpiCommand(dic, (TwoDimensionalScpiCommand)args[1]);
            }
            else if (args[1] is TwoDimensionalImmediateActionCommand)
            {
                CreateButtonForTwoDimensionalImmediateActionCommand(dic, (TwoDimensionalImmediateActionCommand)args[1]);
            }

            // Help contexts are optional. args[3], when an int, becomes the panel's context and
            // the default for each key, and args[4], when also an int, overrides it on the keys
            // only. Example: args ending in 100, 200 give the panel 100 and every soft key 200;
            // without args[4], all use 100. Entries that are not ISoftKeyInfo are skipped.
            if (args.Length > 3 && args[3] is int)
            {
                int helpContext = (int)args[3];
                base.HelpContext = helpContext;
                foreach (object obj in InfoList)
                {
                    ISoftKeyInfo softKeyInfo = obj as ISoftKeyInfo;
                    if (softKeyInfo != null)
                    {
                        if (args.Length > 4 && args[4] is int)
                        {
                            softKeyInfo.HelpContext = (int)args[4];
                        }
                        else
                        {
                            softKeyInfo.HelpContext = helpContext;
                        }
                    }
                }
            }
            // The title is set after every builder has run, so it applies whichever case was
            // taken.
            base.Title = "Parameter List";
        }

        /// <summary>
        /// Given a parameter and a command, create an appropriate softkey to represent the parameter.
        /// Pass the supplied command to the softkey.
        /// If the commmand ends in "?", the key will be Q-only.
        /// </summary>
        /// <param name="dic"></param>
        /// <param name="data"></param>
        /// <param name="command"></param>
        private void CreateButtonsForParameter(IDataDictionary dic, IParameter data, string command)
        {
            // A command ending in "?" marks a query-only setting: the value key is created
            // disabled, so it shows the value but cannot edit it, while the same command without
            // "?" gives an enabled key.
            bool isQOnly = command.EndsWith("?");
            // Numeric parameters bind directly to an active-function key, which is also made the
            // panel's active function.
            if (data is INumericParameter)
            {
                IActiveFunctionSoftKeyInfo keyInfo = CreateActiveFunctionSoftKey(isQOnly);
                keyInfo.SelectedDataParameter = data;
                base.Add(keyInfo);
                base.ActiveFunction = keyInfo;
            }
            else if (data is IBooleanParameter)
            {
                IRotarySoftKeyInfo keyInfo = CreateRotarySoftKey(isQOnly);
                keyInfo.SelectedBooleanParameter = (IBooleanParameter)data;
                base.Add(keyInfo);
            }
            else if (data is IEnumParameter)
            {
                IOneOfNMenuSoftKeyInfo keyInfo = CreateOneOfNMenuSoftKey(isQOnly);
                keyInfo.Param = data;
                // The runtime type of the current value supplies the menu entries, so SetKeyNames
                // requires that value to be an enum.
                SetKeyNames(((IDataObject)data).Value.GetType(), keyInfo);
                base.Add(keyInfo);
            }
            //for Array eg: EditLimitLineSegmentList, this presentation only create the current editing item
            else if (data is IListParameter)
            {
                // A list is shown one element at a time. An index key bound to the model's
                // ActiveIndex integer picks the element, and a second key edits a shared temporary
                // parameter that holds a copy of it. If the current value is not a ListValue,
                // nothing is added.
                IListParameter list = data as IListParameter;
                Keysight.Ccl.Api.UI.ListValue listValue = ((IDataObject)data).Value as Keysight.Ccl.Api.UI.ListValue;
                if (listValue != null)
                {
                    // The index key is created enabled even for query-only commands, because the
                    // two-argument overload takes "enabled", not a query-only flag.
                    IActiveFunctionSoftKeyInfo keyInfoList = CreateActiveFunctionSoftKey(true, "Index");
                    // The index is one-based: every access subtracts 1, so ActiveIndex 1 addresses
                    // element 0 and ActiveIndex 3 addresses element 2.
                    m_listIndex1 = dic.SafeGet<IIntParameter>("SAMManager" + ((ISetting)data).Key + "ActiveIndex");
                    keyInfoList.SelectedDataParameter = m_listIndex1;
                    base.Add(keyInfoList);
                    base.ActiveFunction = keyInfoList;

                    IParameter tempListParameter = null;
                    // ElementType serves as a template: GetSharedParam copies its read-write
                    // settings onto the temporary parameter, and each branch then sets Value from
                    // the selected element.
                    IParameter eleType = list.ElementType;
                    EventHandler tempListParameter2ListHandler;
                    if (eleType is IBooleanParameter)
                    {
                        IRotarySoftKeyInfo keyInfo = CreateRotarySoftKey(isQOnly);
                        tempListParameter = GetSharedParam(eleType);
                        // The unboxing cast requires the stored element to be a bool.
                        tempListParameter.Value = (bool)listValue[m_listIndex1.Value - 1];
                        keyInfo.SelectedBooleanParameter = (IBooleanParameter)tempListParameter;
                        base.Add(keyInfo);
                    }
                    else if (list.ElementType is IEnumParameter)
                    {
                        IOneOfNMenuSoftKeyInfo keyInfo = CreateOneOfNMenuSoftKey(isQOnly);
                        // For an enum element, the overload taking a parameter builds a new
                        // similar enum parameter instead of reusing a cached one. Its menu entries
                        // come from the runtime type of the element just stored.
                        tempListParameter = GetSharedParam(eleType);
                        tempListParameter.Value = listValue[m_listIndex1.Value - 1];
                        keyInfo.Param = tempListParameter;
                        SetKeyNames(((IDataObject)tempListParameter).Value.GetType(), keyInfo);
                        base.Add(keyInfo);
                    }
                    else if (list.ElementType is INumericParameter)
                    {
                        IActiveFunctionSoftKeyInfo keyInfo = CreateActiveFunctionSoftKey(isQOnly);
                        tempListParameter = GetSharedParam(eleType);
                        // Numeric elements are unboxed as double, so the list must hold boxed
                        // doubles for this cast to succeed.
                        tempListParameter.Value = (double)listValue[m_listIndex1.Value - 1];
                        keyInfo.SelectedDataParameter = tempListParameter;
                        base.Add(keyInfo);
                    }
                    // This write-back handler re-reads the list from the parameter at edit time
                    // rather than using the copy captured at setup. It replaces the element at the
                    // active index in an array copy and assigns a new ListValue, so the list
                    // parameter receives a whole new value. Example: list [a, b, c] with
                    // ActiveIndex 2 and an edit to x becomes [a, x, c].
                    tempListParameter2ListHandler = 
                        (sender, ev) => { listValue = (Keysight.Ccl.Api.UI.ListValue)((IDataObject)data).Value; Array array = listValue.ToArray(); array.SetValue(((IDataObject)tempListParameter).Value, m_listIndex1.Value - 1); ((IDataObject)data).Value = new Keysight.Ccl.Api.UI.ListValue(array); };
                    // Registering the handler in the static table lets a later ClearEventHandlers,
                    // or a later registration on the same shared parameter, detach it. Without
                    // that, the shared parameter would keep writing into this list after another
                    // panel reuses it.
                    AddEventHandlerToTable(tempListParameter, tempListParameter2ListHandler);
                    tempListParameter.AfterValueChanged += tempListParameter2ListHandler;

                    // When the index moves, the newly selected element is loaded into the
                    // temporary parameter so the value key follows the index. DisconnectEvents
                    // detaches this handler.
                    m_listIndex1ChangedHandler = 
                        (sender, ev) => { listValue = (Keysight.Ccl.Api.UI.ListValue)((IDataObject)data).Value; ((IDataObject)tempListParameter).Value = listValue[m_listIndex1.Value - 1]; };
                    m_listIndex1.AfterValueChanged += m_listIndex1ChangedHandler;
                }
            }
        }

        /// <summary>
        /// This method creates softkeys for SAMManager.X.Y commands, which usually means data models with single dimentions.
        /// </summary>
        /// <param name="dic"></param>
        /// <param name="ndosc"></param>
        private void CreateButtonsForNonDataObjectScpiCommand(IDataDictionary dic, NonDataObjectScpiCommand ndosc)
        {
            // The current list comes from invoking the query delegate with its stored arguments;
            // any non-null result must be a ListValue for the cast to succeed.
            Keysight.Ccl.Api.UI.ListValue list = (Keysight.Ccl.Api.UI.ListValue)ndosc.QueryDelegate.DynamicInvoke(ndosc.QueryArgs);
            IActiveFunctionSoftKeyInfo keyInfoList = CreateActiveFunctionSoftKey(true, "Index");
            // The index key is looked up under "SAMManager" plus the command name plus
            // "ActiveIndex", and, as in the list case, it is one-based.
            m_listIndex1 = dic.SafeGet<IIntParameter>("SAMManager" + ndosc.Name + "ActiveIndex");
            keyInfoList.SelectedDataParameter = m_listIndex1;
            base.Add(keyInfoList);
            base.ActiveFunction = keyInfoList;

            IParameter tempListParameter = null;
            IParameter eleType = ndosc.ElementType;
            EventHandler tempListParameter2ListHandler;
            // Element kinds are tested in order. IIntParameter comes before the general numeric
            // case so integer elements are stored as int rather than double.
            if (eleType is IBooleanParameter)
            {
                IRotarySoftKeyInfo keyInfo = CreateRotarySoftKey(false);
                tempListParameter = GetSharedParam(eleType);
                tempListParameter.Value = list[m_listIndex1.Value - 1];
                keyInfo.SelectedBooleanParameter = (IBooleanParameter)tempListParameter;
                base.Add(keyInfo);
            }
            else if (eleType is IEnumParameter)
            {
                IOneOfNMenuSoftKeyInfo keyInfo = CreateOneOfNMenuSoftKey(false);
                tempListParameter = GetSharedParam(eleType);
                tempListParameter.Value = list[m_listIndex1.Value - 1];
                keyInfo.Param = tempListParameter;
                SetKeyNames(((IDataObject)tempListParameter).Value.GetType(), keyInfo);
                base.Add(keyInfo);
            }
            else if (eleType is IIntParameter)
            {
                IActiveFunctionSoftKeyInfo keyInfo = CreateActiveFunctionSoftKey(false);
                tempListParameter = GetSharedParam(eleType);
                tempListParameter.Value = (int)list[m_listIndex1.Value - 1];
                keyInfo.SelectedDataParameter = tempListParameter;
                base.Add(keyInfo);
            }
            else if (eleType is INumericParameter)
            {
                IActiveFunctionSoftKeyInfo keyInfo = CreateActiveFunctionSoftKey(false);
                tempListParameter = GetSharedParam(eleType);
                tempListParameter.Value = (double)list[m_listIndex1.Value - 1];
                keyInfo.SelectedDataParameter = tempListParameter;
                base.Add(keyInfo);
            }

            // This write-back handler is for command-backed lists. It re-queries the list,
            // replaces the element at the active index in an array copy, then calls the command
            // delegate with its stored arguments. Every argument that is a ListValue is swapped
            // for a new ListValue built from that array. Example: CommandArgs {5, oldList} become
            // {5, newList}, with the edited element in place.
            tempListParameter2ListHandler = (sender, ev) =>
            {
                list = (Keysight.Ccl.Api.UI.ListValue)ndosc.QueryDelegate.DynamicInvoke(ndosc.QueryArgs);
                Array array = list.ToArray();
                array.SetValue(((IDataObject)tempListParameter).Value, m_listIndex1.Value - 1);
                // A fresh argument array is built on each edit, so the stored CommandArgs are
                // never modified and stay available for the next substitution.
                object[] cmdDelegateArgs = new object[((object[])ndosc.CommandArgs).Length];
                for (int i = 0; i < ((object[])ndosc.CommandArgs).Length; i += 1)
                {
                    if (((object[])ndosc.CommandArgs)[i] is Keysight.Ccl.Api.UI.ListValue)
                    {
                        cmdDelegateArgs[i] = new Keysight.Ccl.Api.UI.ListValue(array);
                    }
                    else
                    {
                        cmdDelegateArgs[i] = ((object[])ndosc.CommandArgs)[i];
                    }
                }
                ndosc.CommandDelegate.DynamicInvoke(cmdDelegateArgs);
            };
            AddEventHandlerToTable(tempListParameter, tempListParameter2ListHandler);
            tempListParameter.AfterValueChanged += tempListParameter2ListHandler;
            // On an index change the list is queried again, so the temporary parameter shows the
            // element as the query currently reports it, not the copy taken when the panel was
            // built.
            m_listIndex1ChangedHandler = (sender, ev) =>
            {
                list = (Keysight.Ccl.Api.UI.ListValue)ndosc.QueryDelegate.DynamicInvoke(ndosc.QueryArgs);
                ((IDataObject)tempListParameter).Value = list[m_listIndex1.Value - 1];
            };
            m_listIndex1.AfterValueChanged += m_listIndex1ChangedHandler;
            // RefParamArray, when present, holds parameters that mirror the list's elements. A
            // change to the one whose position equals the active zero-based index is copied into
            // the temporary parameter, and changes to others are ignored. Example: ActiveIndex 2
            // reacts only to the parameter at position 1.
            if (ndosc.RefParamArray != null)
            {
                EventHandler refParam2ListHandler = (sender, args) =>
                {
                    int index = ndosc.RefParamArray.FindIndex(sender);
                    if (index == m_listIndex1.Value - 1)
                    {
                        ((IDataObject)tempListParameter).Value = ((IParameter)sender).Value;
                    }
                };
                foreach (IParameter p in ndosc.RefParamArray)
                {
                    // Every reference parameter gets the same handler and is tracked in the static
                    // table. Registering after += is harmless because registration only removes
                    // the delegate stored earlier for that parameter.
                    p.AfterValueChanged += refParam2ListHandler;
                    AddEventHandlerToTable(p, refParam2ListHandler);
                }
            }
        }

        /// <summary>
        /// Create a single immediate action softkey that invokes the command's callback when pressed.
        /// </summary>
        /// <param name="isc"></param>
        private void CreateButtonForImmediateActionCommand(ImmediateScpiCommand isc)
        {
            // This layout adds only the action key, with no index key and no index handlers, so
            // DisconnectEvents has nothing to detach for it.
            IImmediateActionSoftKeyInfo keyInfo = CreateImmediateActionSoftKey();
            keyInfo.Click = (sender, ev) =>
            {
                try
                {
                    // DynamicInvoke wraps exceptions thrown inside the callback in
                    // TargetInvocationException, so the second catch swallows callback failures.
                    // An InstrumentException is caught only if it arrives unwrapped. Either way
                    // the key press ends silently.
                    isc.CallbackDelegate.DynamicInvoke(isc.CallbackArgs);
                }
                catch (Keysight.Ccl.Api.InstrumentException)
                {
                    //It's OK.
                }
                catch (TargetInvocationException)
                {
                    //Sink this one too.
                }
            };
            base.Add(keyInfo);
        }

        /// <summary>
        /// Given a parameter array, index it using the supplied user int parameter.
        /// Create an active function for the array.
        /// </summary>
        /// <param name="dic"></param>
        /// <param name="array"></param>
        /// <param name="command"></param>
        private void CreateButtonsForParameterArray(IDataDictionary dic, IParameterArray array, string command)
        {            
            // This must run first: it adds the "Param Suffix1" key and assigns m_listIndex1, which
            // every branch below reads.
            CreateSoftKeyForSingleNumericSuffix(dic, ((ISetting)array).Key);

            bool isQOnly = command.EndsWith("?");
            if (array is INumericParameterArray)
            {
                IActiveFunctionSoftKeyInfo keyInfo = CreateActiveFunctionSoftKey(isQOnly);
                // The suffix maps to an array slot by subtracting the index parameter's MinValue,
                // so the lowest valid suffix selects slot 0. Example: MinValue 1 with suffix 3
                // selects array[2]; MinValue 0 with suffix 3 selects array[3].
                keyInfo.SelectedDataParameter = array[m_listIndex1.Value - ((INumericParameter<int>)m_listIndex1).MinValue];
                base.Add(keyInfo);
                base.ActiveFunction = keyInfo;                    
                // On a suffix change, the existing key is re-pointed at the new element and
                // returned to the not-pressed state, rather than a new key being created.
                m_listIndex1ChangedHandler = (sender, ev) => 
                        {
                            keyInfo.SelectedDataParameter = array[m_listIndex1.Value - ((INumericParameter<int>)m_listIndex1).MinValue]; 
                            keyInfo.KeyState = SoftKeyStates.NotBeingPressed;
                        };                
            }
            else if (array is IBooleanParameterArray)
            {
                IRotarySoftKeyInfo keyInfo = CreateRotarySoftKey(isQOnly);
                keyInfo.SelectedBooleanParameter = (IBooleanParameter)array[m_listIndex1.Value - ((INumericParameter<int>)m_listIndex1).MinValue];
                base.Add(keyInfo);
                m_listIndex1ChangedHandler = (sender, ev) =>
                        {
                            keyInfo.SelectedBooleanParameter = (IBooleanParameter)array[m_listIndex1.Value - ((INumericParameter<int>)m_listIndex1).MinValue]; 
                            keyInfo.KeyState = SoftKeyStates.NotBeingPressed;
                        };
            }
            else if (array is IEnumParameterArray)
            {
                IOneOfNMenuSoftKeyInfo keyInfo = CreateOneOfNMenuSoftKey(isQOnly);
                keyInfo.Param = array[m_listIndex1.Value - ((INumericParameter<int>)m_listIndex1).MinValue];
                // Menu entries are built once, from the enum type of the element at the starting
                // suffix; re-pointing the key later does not rebuild them.
                SetKeyNames(((IDataObject)array[m_listIndex1.Value - ((INumericParameter<int>)m_listIndex1).MinValue]).Value.GetType(), keyInfo);
                base.Add(keyInfo);
                m_listIndex1ChangedHandler = (sender, ev) =>
                        {
                            keyInfo.Param = array[m_listIndex1.Value - ((INumericParameter<int>)m_listIndex1).MinValue];
                            keyInfo.KeyState = SoftKeyStates.NotBeingPressed;
                        };
            }
            // If the array is none of the three kinds, no value key is added and the handler stays
            // null, which += ignores.
            m_listIndex1.AfterValueChanged += m_listIndex1ChangedHandler;
        }

        /// <summary>
        /// For OneDimensionalImmediateScpiCommand with Index parameter only
        /// Update the index first using softkeys, then perform commands on the index
        /// </summary>
        /// <param name="dic"></param>
        /// <param name="odisc"></param>
        private void CreateButtonsForOneDimentionalImmediateScpiCommand(IDataDictionary dic, OneDimensionalImmediateScpiCommand odisc)
        {
            // The layout is the suffix key, a blank key, then the action key. The suffix is read
            // at click time, so pressing the action after changing the suffix acts on the new
            // suffix.
            CreateSoftKeyForSingleNumericSuffix(dic, odisc.Name);

            IImmediateActionSoftKeyInfo keyInfo = CreateImmediateActionSoftKey();
            keyInfo.Click = (sender, ev) =>
            {
                try
                {
                    // Invoke is a direct call, not DynamicInvoke, so callback exceptions arrive
                    // unwrapped. The TargetInvocationException catch applies only if the callback
                    // itself raises one.
                    odisc.CallbackDelegate.Invoke(m_listIndex1.Value);
                }
                catch (Keysight.Ccl.Api.InstrumentException)
                {
                    //It's OK.
                }
                catch (TargetInvocationException)
                {
                    //Sink this one too.
                }
            };
            base.Add(keyInfo);
        }

        /// <summary>
        /// For OneDimensionalImmediateScpiCommandWithOneArg with Index parameter and a Argument parameter
        /// The Argument is a INumeric parameter
        /// </summary>
        /// <param name="dic"></param>
        /// <param name="odisc"></param>
        private void CreateButtonsForOneDimentionalImmediateScpiWithOneArgCommand(IDataDictionary dic, OneDimensionalImmediateScpiCommandWithOneArg<int> odisc)
        {
            // No blank key is added after the suffix, because the argument key takes that slot:
            // the layout is suffix, argument, blank, action.
            CreateSoftKeyForSingleNumericSuffix(dic, odisc.Name, false);

            m_listIndex1 = dic.SafeGet<IIntParameter>("SAMManager" + odisc.Name + "ParamSuffix1");
            // The argument is an integer parameter stored under "SAMManager" plus the name plus
            // "Argument1", and its key is always enabled.
            IIntParameter argParam = dic.SafeGet<IIntParameter>("SAMManager" + odisc.Name + "Argument1");
            IActiveFunctionSoftKeyInfo keyInfoArg = CreateActiveFunctionSoftKey(true, "Argument1");
            keyInfoArg.SelectedDataParameter = argParam;
            base.Add(keyInfoArg);
            base.AddBlankKey();

            IImmediateActionSoftKeyInfo keyInfo = CreateImmediateActionSoftKey();
            keyInfo.Click = (sender, ev) =>
            {
                try
                {
                    // Both the suffix and the argument are read when the key is pressed, so the
                    // latest values of both keys are sent.
                    odisc.CallbackDelegate.Invoke(m_listIndex1.Value, argParam.Value);
                }
                catch (Keysight.Ccl.Api.InstrumentException)
                {
                    //It's OK.
                }
                catch (TargetInvocationException)
                {
                    //Sink this one too.
                }
            };
            base.Add(keyInfo);
        }

        /// <summary>
        /// Create softkeys for two-dimensional parameter array
        /// </summary>
        /// <param name="dic"></param>
        /// <param name="tdsc"></param>
        private void CreateButtonForTwoDimensionalScpiCommand(IDataDictionary dic, TwoDimensionalScpiCommand tdsc)
        {
            // This adds both suffix keys and assigns m_listIndex1 and m_listIndex2, which must
            // happen before the indexes are read just below.
            CreateSoftkeysForSuffixes(dic, tdsc.ObjectKeyName);

            // The command receives the current suffixes before CurrentValue and IsActive are read,
            // the same order the index handlers use later.
            tdsc.FirstScpiIndex = m_listIndex1.Value;
            tdsc.SecondScpiIndex = m_listIndex2.Value;

            ISoftKeyInfo keyInfo = null;            
            IParameter tmpParam = null;
            // With no current value, no value key is added and no index handlers are attached, so
            // DisconnectEvents finds both handler fields null and skips them.
            if (tdsc.CurrentValue != null)
            {
                Type t = tdsc.CurrentValue.GetType();
                // The type of the boxed current value picks the key. An int uses the shared int
                // parameter, a double or float the shared double parameter, an enum a one-of-N
                // menu and a bool a rotary key; any other type throws.
                if (t == typeof(int) || t == typeof(double) || t == typeof(float))
                {
                    Type targetType;
                    if (t == typeof(int))
                    {
                        targetType = typeof(IIntParameter);
                    }
                    else
                    {
                        // one Eminum key may need bigger rangemax
                        targetType = typeof(IDoubleParameter);
                    }

                    INumericParameter numTmpParameter = (INumericParameter)GetSharedParam(targetType);
                    // The numeric range is copied from the element template selected by the first
                    // suffix, turned into a zero-based slot by subtracting Suffix1Base. Example:
                    // Suffix1Base 1 with suffix 2 reads the template at slot 1. When the suffix
                    // exceeds the array size, the copy is skipped and the shared parameter keeps
                    // the range it last had.
                    if (tdsc.Array.Size >= m_listIndex1.Value)
                    {
                        //What zero-based element does the current operational suffix point to?
                        INumericParameter scopeParameter = tdsc.Array[m_listIndex1.Value - tdsc.Suffix1Base].ElementType as INumericParameter;
                        if (scopeParameter != null)
                        {
                            numTmpParameter.MinValue = scopeParameter.MinValue;
                            numTmpParameter.MaxValue = scopeParameter.MaxValue;
                        }
                    }


                    // A DynamicMax, when present, overrides the template's maximum; its value is
                    // truncated to int before it is assigned.
                    if (tdsc.DynamicMax != null)
                    {
                        numTmpParameter.MaxValue = (int)(tdsc.DynamicMax.Value);
                    }

                    numTmpParameter.Value = tdsc.CurrentValue;
                    // Passing !IsActive as the query-only flag makes the key editable only while
                    // the command reports the current suffix pair as active.
                    keyInfo = CreateActiveFunctionSoftKey(!tdsc.IsActive);
                    ((IActiveFunctionSoftKeyInfo)keyInfo).SelectedDataParameter = numTmpParameter;
                    tmpParam = numTmpParameter;
                }
                else if (t.IsSubclassOf(typeof(System.Enum)))
                {
                    IEnumParameter enumTmpParameter = (IEnumParameter)GetSharedParam(tdsc.CurrentValue.GetType());
                    enumTmpParameter.Value = tdsc.CurrentValue;
                    keyInfo = CreateOneOfNMenuSoftKey(!tdsc.IsActive);
                    ((IOneOfNMenuSoftKeyInfo)keyInfo).Param = enumTmpParameter;
                    SetKeyNames(t, (IOneOfNMenuSoftKeyInfo)keyInfo);
                    tmpParam = enumTmpParameter;
                }
                else if (t == typeof(bool))
                {
                    IBooleanParameter boolTmpParameter = (IBooleanParameter)GetSharedParam(typeof(IBooleanParameter));
                    boolTmpParameter.Value = (bool)tdsc.CurrentValue;
                    keyInfo = CreateRotarySoftKey(!tdsc.IsActive);
                    ((IRotarySoftKeyInfo)keyInfo).SelectedBooleanParameter = boolTmpParameter;
                    tmpParam = boolTmpParameter;
                }
                else
                {
                    // Any other value type aborts panel construction with an exception.
                    throw new Exception("Unsupportted Data Object type: " + t.ToString());
                }

                // Edits on the temporary parameter are written back by assigning them to
                // CurrentValue.
                EventHandler tmpParam2ArrayHandler = (sender, ev) => { tdsc.CurrentValue = tmpParam.Value; };
                AddEventHandlerToTable(tmpParam, tmpParam2ArrayHandler);
                tmpParam.AfterValueChanged += tmpParam2ArrayHandler;

                // On a suffix change, the command is re-pointed, the key's enabled state is
                // recomputed from IsActive, and the value at the new position is loaded into the
                // temporary parameter.
                m_listIndex1ChangedHandler = (sender, ev) =>
                {
                    tdsc.FirstScpiIndex = m_listIndex1.Value;
                    keyInfo.Enabled = tdsc.IsActive;
                    tmpParam.Value = tdsc.CurrentValue;
                };
                m_listIndex1.AfterValueChanged += m_listIndex1ChangedHandler;

                m_listIndex2ChangedHandler = (sender, ev) =>
                {
                    tdsc.SecondScpiIndex = m_listIndex2.Value;
                    keyInfo.Enabled = tdsc.IsActive;
                    tmpParam.Value = tdsc.CurrentValue;
                };
                m_listIndex2.AfterValueChanged += m_listIndex2ChangedHandler;

                // The value key is added only after its handlers are attached.
                base.Add(keyInfo);
            }            
        }

        /// <summary>
        /// Create softkeys for two-dimensional immediate action commmand
        /// </summary>
        /// <param name="dic"></param>
        /// <param name="tdiac"></param>
        private void CreateButtonForTwoDimensionalImmediateActionCommand(IDataDictionary dic, TwoDimensionalImmediateActionCommand tdiac)
        {
            CreateSoftkeysForSuffixes(dic, tdiac.Name);

            // The indexes are pushed into the command before IsActive is read for the key's
            // starting enabled state.
            tdiac.FirstScpiIndex = m_listIndex1.Value;
            tdiac.SecondScpiIndex = m_listIndex2.Value;           
            IImmediateActionSoftKeyInfo keyInfo = CreateImmediateActionSoftKey();
            keyInfo.Enabled = tdiac.IsActive;
            keyInfo.Click = (sender, ev) =>
            {
                try
                {
                    // The callback receives the suffix values read at press time. Only
                    // InstrumentException is swallowed, and the finally block re-evaluates Enabled
                    // even when the callback throws something else.
                    tdiac.Callback.Invoke(m_listIndex1.Value, m_listIndex2.Value);
                }
                catch (Keysight.Ccl.Api.InstrumentException)
                {
                    //It's OK.
                }
                finally
                {
                    keyInfo.Enabled = tdiac.IsActive;
                }
            };
            // These handlers keep the command's indexes and the key's enabled state in step with
            // the suffix keys.
            m_listIndex1ChangedHandler = (sender, ev) =>
            {
                tdiac.FirstScpiIndex = m_listIndex1.Value;
                keyInfo.Enabled = tdiac.IsActive;
            };
            m_listIndex1.AfterValueChanged += m_listIndex1ChangedHandler;

            m_listIndex2ChangedHandler = (sender, ev) =>
            {
                tdiac.SecondScpiIndex = m_listIndex2.Value;
                keyInfo.Enabled = tdiac.IsActive;
            };
            m_listIndex2.AfterValueChanged += m_listIndex2ChangedHandler;

            base.Add(keyInfo);
        }

        /// <summary>
        /// This adds the "Param Suffix1" key bound to "SAMManager" plus key plus "ParamSuffix1" and
        /// makes it the active function. The parameter is stored in m_listIndex1 for the caller,
        /// and the optional blank key pads the row.
        /// </summary>
        private void CreateSoftKeyForSingleNumericSuffix(IDataDictionary dic, string key, bool addBlankKey = true)
        {
            IActiveFunctionSoftKeyInfo keyInfo = CreateActiveFunctionSoftKey(true, "Param Suffix1");
            m_listIndex1 = dic.SafeGet<IIntParameter>("SAMManager" + key + "ParamSuffix1");
            keyInfo.SelectedDataParameter = m_listIndex1;
            base.Add(keyInfo);
            base.ActiveFunction = keyInfo;
            if (addBlankKey)
            {
                base.AddBlankKey();
            }
        }

        /// <summary>
        /// The two-suffix version binds m_listIndex1 and m_listIndex2 to "ParamSuffix1" and
        /// "ParamSuffix2", makes the first the active function, and always ends with a blank key.
        /// </summary>
        private void CreateSoftkeysForSuffixes(IDataDictionary dic, string key)
        {
            IActiveFunctionSoftKeyInfo keyInfo1 = CreateActiveFunctionSoftKey(true, "Param Suffix1");
            m_listIndex1 = dic.SafeGet<IIntParameter>("SAMManager" + key + "ParamSuffix1");
            keyInfo1.SelectedDataParameter = m_listIndex1;
            base.Add(keyInfo1);
            base.ActiveFunction = keyInfo1;


            IActiveFunctionSoftKeyInfo keyInfo2 = CreateActiveFunctionSoftKey(true, "Param Suffix2");
            m_listIndex2 = dic.SafeGet<IIntParameter>("SAMManager" + key + "ParamSuffix2");
            keyInfo2.SelectedDataParameter = m_listIndex2;
            base.Add(keyInfo2);
            base.AddBlankKey();
        }

        /// <summary>
        /// This overload takes a query-only flag and passes its negation as "enabled" to the
        /// overload below, with the label "Value".
        /// </summary>
        private IActiveFunctionSoftKeyInfo CreateActiveFunctionSoftKey(bool isQOnly)
        {
            return CreateActiveFunctionSoftKey(!isQOnly, "Value");
        }

        private IActiveFunctionSoftKeyInfo CreateActiveFunctionSoftKey(bool enabled, string label1Text)
        {
            IActiveFunctionSoftKeyInfo keyInfo = null;
            // keyInfo is null here, so only its declared type tells the factory which kind of key
            // to build; the other key creators follow the same pattern.
            keyInfo = SoftKeyInfoFactory.CreateInstance(keyInfo);
            keyInfo.ButtonStyle = ActiveFunctionStyle.LabelAndValue;
            keyInfo.Enabled = enabled;
            keyInfo.UserEnabled = true;
            keyInfo.LabelText1 = label1Text;
            // Every active-function key gets the same Name, whatever its label.
            keyInfo.Name = "ValueKey";
            return keyInfo;
        }

        private IRotarySoftKeyInfo CreateRotarySoftKey(bool isQOnly)
        {
            IRotarySoftKeyInfo keyInfo = null;
            keyInfo = SoftKeyInfoFactory.CreateInstance(keyInfo);
            keyInfo.ButtonStyle = RotaryStyle.LabelAndValue;
            keyInfo.Enabled = !isQOnly;
            keyInfo.UserEnabled = true;
            keyInfo.LabelText1 = "Value";
            // "On" maps to true and "Off" to false in the bound boolean parameter.
            keyInfo.AddElement("On", true);
            keyInfo.AddElement("Off", false);
            return keyInfo;
        }

        private IOneOfNMenuSoftKeyInfo CreateOneOfNMenuSoftKey(bool isQOnly)
        {
            IOneOfNMenuSoftKeyInfo keyInfo = null;
            keyInfo = SoftKeyInfoFactory.CreateInstance(keyInfo);
            keyInfo.Enabled = !isQOnly;
            keyInfo.UserEnabled = true;
            keyInfo.LabelText1 = "Value";
            keyInfo.SupplementalText = "";
            keyInfo.ButtonStyle = OneOfNBranchStyle.LabelAndValueAndSelection;
            keyInfo.MenuTitle = "Value";
            return keyInfo;
        }

        private IImmediateActionSoftKeyInfo CreateImmediateActionSoftKey()
        {
            IImmediateActionSoftKeyInfo keyInfo = null;
            keyInfo = SoftKeyInfoFactory.CreateInstance(keyInfo);
            // Immediate-action keys get a fixed two-line "Immediate Action" label, and their
            // Enabled state is left to the callers.
            keyInfo.ButtonStyle = ImmediateActionStyle.Toggle;
            keyInfo.LabelText1 = "Immediate";
            keyInfo.LabelText2 = "Action";
            return keyInfo;
        }

        private void SetKeyNames(Type t, IOneOfNMenuSoftKeyInfo keyInfo)
        {
            // One menu entry is added per value returned by Enum.GetValues, in that order. The
            // label is the member's ScpiNameAttribute MixedName when present, otherwise the member
            // name. t must be an enum type, or GetValues throws.
            Array names = Enum.GetValues(t);
            for (int i = 0; i < names.Length; ++i)
            {
                MemberInfo[] info = t.GetMember(names.GetValue(i).ToString());
                ScpiNameAttribute attrib = (ScpiNameAttribute)Attribute.GetCustomAttribute(info[0], typeof(ScpiNameAttribute));
                if (attrib != null)
                {
                    keyInfo.Add(names.GetValue(i), attrib.MixedName);
                }
                else
                {
                    keyInfo.Add(names.GetValue(i), names.GetValue(i).ToString());
                }
            }
        }

        /// <summary>
        /// This builds the temporary parameter that mirrors a template. Enums get a new similar
        /// enum parameter, while other kinds reuse the cached parameter for the template's runtime
        /// type. Every readable and writable property is then copied by reflection, except
        /// FormattedValue, Key, DisplayName and SaveRecallType. A cached copy therefore keeps its
        /// own key, its "Value" display name and its save/recall exclusion while taking over the
        /// template's other settings.
        /// </summary>
        private IParameter GetSharedParam(IParameter baseParam)
        {
            IParameter newParam = null;
            if (baseParam is IEnumParameter)
            {                
                newParam = ((IEnumParameter)baseParam).CreateSimilarEnumParameter(true, false);
                                
            }
            else
            {
                newParam = GetSharedParam(baseParam.GetType());
            }

            PropertyInfo[] properties = baseParam.GetType().GetProperties();
            foreach (PropertyInfo pi in properties)
            {
                if (pi.CanRead && pi.CanWrite && pi.Name != "FormattedValue" && pi.Name != "Key" && pi.Name != "DisplayName" && pi.Name != "SaveRecallType")
                {
                    if (baseParam.ParameterArray == null || pi.Name != "SaveRecallType")
                    {
                        pi.SetValue(newParam, pi.GetValue(baseParam, null), null);
                    }
                }
            }
            return newParam;
        }

        /// <summary>
        /// At most one handler is tracked per parameter. Registering again first detaches the
        /// previously stored handler from the parameter and replaces the entry, and the caller
        /// attaches the new handler itself.
        /// </summary>
        private void AddEventHandlerToTable(IParameter p, EventHandler handler)
        {
            if (m_eventHandlerDic.ContainsKey(p))
            {
                p.AfterValueChanged -= m_eventHandlerDic[p];
                m_eventHandlerDic[p] = handler;
            }
            else
            {
                m_eventHandlerDic.Add(p, handler);
            }
        }

        /// <summary>
        /// There is one parameter per requested type, never removed by this class and shared by all
        /// panels. The first request creates it, as an EnumParameter for enum types or otherwise
        /// through t's parameterless constructor. Later requests return the same object, with
        /// whatever value and range its last user left.
        /// </summary>
        private IParameter GetSharedParam(Type t)
        {
            if (m_sharedParamDic.ContainsKey(t))
            {
                return m_sharedParamDic[t];
            }
            else
            {
                IParameter newParam;
                if (t.IsEnum)
                {
                    newParam = new EnumParameter(t, false);
                }
                else
                {
                    newParam = (IParameter)Activator.CreateInstance(t);
                }

                //Don't want these parameters showing up in save/recalls.
                newParam.Key = t.Name + "-SharedParam";
                // The display name matches the "Value" key labels, and the key is the type name
                // followed by "-SharedParam".
                newParam.DisplayName = "Value";
                newParam.SaveRecallType = SaveRecallType.NotIncludedInSaveRecall;

                m_sharedParamDic.Add(t, newParam);
                return newParam;
            }
        }

        /// <summary>
        /// Overrides SoftPanelInfo's behavior when it exits such that sub-classes of SAMParamViewSoftPanel
        /// know when they are no longer receiving updates.
        /// </summary>
        protected override void DisconnectEvents()
        {
            // Only the per-instance index handlers are detached here. Handlers on shared temporary
            // and reference parameters stay in the static table until the next ClearEventHandlers.
            base.DisconnectEvents();
            if (m_listIndex1 != null && m_listIndex1ChangedHandler != null)
            {
                m_listIndex1.AfterValueChanged -= m_listIndex1ChangedHandler;
            }
            if (m_listIndex2 != null && m_listIndex2ChangedHandler != null)
            {
                m_listIndex2.AfterValueChanged -= m_listIndex2ChangedHandler;
            }
        }
    }
}
