/*
 * Builds soft-key menu panels whose keys edit properties of an object passed in as the panel's
 * context. That object is reached through reflection paths such as "A.B" or "List[2]". Each
 * parameter made by the Create methods writes its new value into the context and reads it back.
 * Property-change notifications from the context, and from nested objects reached by dotted shadow
 * properties, push values back into the matching parameters. _synchTargetParam stops these two
 * directions from echoing into each other. ConnectEvents and DisconnectEvents attach and detach
 * the context and coupling handlers, and OnActiveContext attaches key clicks and restores focus.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.GpsaTypes;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.Vsa.LTE;
using Agilent.SA.Measurements.Lte;

using _LteAdvEvmResources = Agilent.SA.Measurements.Lte.LteResources;
using _LteLinkType = Agilent.Vsa.LTE.LteLinkType;

namespace Agilent.SA.Measurements.LteAdvEvm
{
	internal abstract partial class EditMappingBase : SoftPanelInfo
	{
		/// <summary>
		/// Mirrors every key added through Add. The event handlers search this list to map a key or
		/// a property name to its attached parameters.
		/// </summary>
		protected List<ISoftKeyInfo> _softKeys;
		/// <summary>
		/// Nested objects reached through dotted shadow properties whose PropertyChanged is hooked
		/// to OnContextChanged. The list is emptied on every re-initialization and on disconnect so
		/// no handler is attached twice.
		/// </summary>
		private List<INotifyPropertyChanged> _otherContexts;
		private IActiveFunctionSoftKeyInfo _defaultActiveFunction;
		private bool _isReturning;
		private bool _isConnected;
		/// <summary>
		/// The parameter currently being synchronized. Both sync directions return early when they
		/// meet it, and save and restore the previous value so nested synchronizations unwind
		/// correctly.
		/// </summary>
		private IParameter _synchTargetParam;
		/// <summary>
		/// Couplings registered by SetCoupling. Their handlers are attached only in ConnectEvents,
		/// so couplings added after connecting are not hooked until the next connect.
		/// </summary>
		private List<ParameterCoupling> _couplingList;

		protected IEnumParameter  _SelectedCC;
		protected IDataDictionary _dataDictionaryCC;

		/// <summary>
		/// This property is to specify the properties of the shadow measurement parameters.
		/// The elements of this array are used to search for softkey parameters to synchronize.
		/// </summary>
		protected abstract string[] ShadowProperties { get; }

		/// <summary>
		/// Pairs a boolean with the parameters it controls. While the boolean parameter is enabled,
		/// its Value becomes the Enabled state of every coupled parameter.
		/// </summary>
		private struct ParameterCoupling
		{
			public readonly IBooleanParameter CoupleState;
			public readonly IParameter[] CoupledParameters;
			public ParameterCoupling(IBooleanParameter coupleState, IParameter[] coupledParameters)
			{
				CoupleState = coupleState;
				CoupledParameters = coupledParameters;
			}
		}

		/// <summary>
		/// Fallback for focus restoration when FocusProperty is empty: its data parameter's key is
		/// used instead.
		/// </summary>
		protected IActiveFunctionSoftKeyInfo DefaultActiveFunction
		{
			set { _defaultActiveFunction = value; }
		}

		/// <summary>
		/// True when the panel was re-activated by navigating back; set from IsPrevious in
		/// OnActiveContext.
		/// </summary>
		protected bool IsReturning
		{
			get { return _isReturning; }
		}

		public EditMappingBase(IDataDictionary data, object[] args)
			: base(data, args)
		{
			// The selected component carrier's enum value is used as an index into LteAdvParamSet,
			// which gives the key of that carrier's own data dictionary. For example, value 1
			// selects LteAdvParamSet[1].
			_SelectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");

			int    dictIndex = Convert.ToInt32(_SelectedCC.Value);
			string key       = LteAdvEvmNameStrings.LteAdvParamSet[dictIndex];

			_dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(key);

			_softKeys = new List<ISoftKeyInfo>();
			_otherContexts = new List<INotifyPropertyChanged>();
			_couplingList = new List<ParameterCoupling>();

			// Activation of the panel is routed to OnActiveContext, which attaches click handlers
			// and restores focus.
			ActiveContext = new EventHandler(OnActiveContext);
		}

		protected override void ConnectEvents()
		{
			base.ConnectEvents();

			INotifyPropertyChanged context = Context;
			if (context != null)
			{
				context.PropertyChanged += new PropertyChangedEventHandler(OnContextChanged);
				// Pulls the current context values into the parameters once the context is
				// subscribed, so later changes are caught.
				InitializeParameters();
			}
			foreach (ParameterCoupling coupling in _couplingList)
				coupling.CoupleState.AfterValueChanged += new EventHandler(OnCoupleStateChanged);
			// The Context setter moves the PropertyChanged subscription to a new context only
			// while this flag is set.
			_isConnected = true;
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			// Multi-page panels re-read their shadow properties from the context on disconnect.
			if (NumberOfPages > 1)
				InitializeParameters();

			INotifyPropertyChanged context = Context;
			if (context != null)
				context.PropertyChanged -= new PropertyChangedEventHandler(OnContextChanged);
			foreach (INotifyPropertyChanged otherContext in _otherContexts)
				otherContext.PropertyChanged -= new PropertyChangedEventHandler(OnContextChanged);
			_otherContexts.Clear();
			// Click handlers were attached in OnActiveContext and are removed here.
			foreach (ISoftKeyInfo info in _softKeys)
			{
				if (info.SoftKey != null)
					info.SoftKey.Click -= new EventHandler(OnKeyClick);
			}
			foreach (ParameterCoupling coupling in _couplingList)
				coupling.CoupleState.AfterValueChanged -= new EventHandler(OnCoupleStateChanged);
			_isConnected = false;
		}

		/// <summary>
		/// Attaches key clicks and adjusts coupled keys. When returning, it moves focus to the
		/// first active-function or one-of-N key that has an enabled parameter with the focus key.
		/// It then clears the active function's selected object unless that object's key is one of
		/// the shadow properties.
		/// </summary>
		protected virtual void OnActiveContext(object sender, EventArgs e)
		{
			_isReturning = ((ActiveContextEventArgs)e).IsPrevious;

			ActiveFunctionControl activeFunction = MeasViewContainer.ActiveFunction;
			// Multi-page panels re-read values and remove earlier click handlers first, so each
			// key ends with exactly one OnKeyClick subscription.
			if (NumberOfPages > 1)
			{
				InitializeParameters();
				foreach (ISoftKeyInfo info in _softKeys)
				{
					if (info.SoftKey != null)
						info.SoftKey.Click -= new EventHandler(OnKeyClick);
				}
			}
			foreach (ISoftKeyInfo info in _softKeys)
			{
				if (info.SoftKey != null)
					info.SoftKey.Click += new EventHandler(OnKeyClick);
			}

			AdjustKeyState();

			if (IsReturning)
			{
				string focusProperty = FocusProperty;
				if (string.IsNullOrEmpty(focusProperty) && _defaultActiveFunction != null && _defaultActiveFunction.SelectedDataParameter != null)
					focusProperty = _defaultActiveFunction.SelectedDataParameter.Key;

				foreach (ISoftKeyInfo info in _softKeys)
				{
					if (info is IActiveFunctionSoftKeyInfo || info is IOneOfNMenuSoftKeyInfo)
					{
						bool matched = false;
						IParameter[] attachedParams = GetAttachedParameters(info);
						foreach (IParameter param in attachedParams)
						{
							if (param != null && param.Enabled && param.Key == focusProperty)
							{
								MeasViewContainer.SetFocus(Context, focusProperty);
								// Switches the active function only when the selected object has
								// the focus key but is a different parameter instance. Any input
								// in progress is ended first so it is not applied to the wrong
								// parameter.
								if (activeFunction.SelectedObject != null &&
									activeFunction.SelectedObject.Key == focusProperty &&
									activeFunction.SelectedObject != param &&
									info is IActiveFunctionSoftKeyInfo)
								{
									if (activeFunction.InputInProgress())
										activeFunction.EndInput();
									ActiveFunction = (IActiveFunctionSoftKeyInfo)info;
								}
								matched = true;
								break;
							}
						}
						if (matched)
							break;
					}
				}
			}

			bool inShadow = false;
			if (activeFunction.SelectedObject != null
				&& !string.IsNullOrEmpty(activeFunction.SelectedObject.Key)
				&& ShadowProperties != null)
			{
				foreach (string prop in ShadowProperties)
				{
					if (activeFunction.SelectedObject.Key == prop)
					{
						inShadow = true;
						break;
					}
				}
			}
			// Without shadow properties the selected object is always cleared.
			if (!inShadow || ShadowProperties == null)
				activeFunction.SelectedObject = null;
		}

		/// <summary>
		/// Empty by default. Derived panels may override it, for example by returning
		/// GetFocusProperty(...).
		/// </summary>
		protected virtual string FocusProperty
		{
			get { return string.Empty; }
		}

		/// <summary>
		/// The focus key is the third constructor argument when present. With args of length 3 this
		/// returns args[2].ToString(); otherwise it returns defaultName.
		/// </summary>
		protected string GetFocusProperty(string defaultName)
		{
			object[] args = ConstructorArgs;
			if (args.Length > 2)
				return args[2].ToString();
			else
				return defaultName;
		}

		/// <summary>
		/// For a one-of-N branch button with a data parameter, its key is stored into constructor
		/// argument 2 so GetFocusProperty returns it when the panel is revisited. For other keys,
		/// focus goes to the attached boolean if it is currently true, otherwise to the first
		/// attached parameter. A null first parameter clears focus.
		/// </summary>
		private void OnKeyClick(object sender, EventArgs e)
		{
			OneOfNBranchButton oob = sender as OneOfNBranchButton;
			if (oob != null && oob.SelectedDataParameter != null && ((object[])ConstructorArgs).Length > 2)
			{
				((object[])ConstructorArgs)[2] = oob.SelectedDataParameter.Key;
				MeasViewContainer.SetFocus(Context, oob.SelectedDataParameter.Key);
			}
			else
			{
				IParameter param = null;
				foreach (ISoftKeyInfo info in _softKeys)
				{
					if (info.SoftKey == sender)
					{
						IParameter[] attachedParams = GetAttachedParameters(info);
						if (attachedParams.Length == 2)
						{
							IBooleanParameter boolParam = attachedParams[1] as IBooleanParameter;
							if (boolParam != null && boolParam.Value)
							{
								param = boolParam;
								break;
							}
						}
						param = attachedParams[0];
						break;
					}
				}
				if (param == null)
					MeasViewContainer.SetFocus(Context, string.Empty);
				else
					MeasViewContainer.SetFocus(Context, param.Key);
			}
		}

		/// <summary>
		/// For each shadow property, a dotted path first subscribes to the nested object it leads
		/// to. Then the property is replayed through OnContextChanged with the root context as
		/// sender, so parameters take the current values. A full dotted key such as "A.B" matches
		/// there because its length equals the property name.
		/// </summary>
		protected virtual void InitializeParameters()
		{
			foreach (INotifyPropertyChanged otherContext in _otherContexts)
				otherContext.PropertyChanged -= new PropertyChangedEventHandler(OnContextChanged);
			_otherContexts.Clear();
			INotifyPropertyChanged context = Context;
			if (context != null)
			{
				string[] shadowProperties = ShadowProperties;
				if (shadowProperties != null)
				{
					foreach (string shadowProperty in shadowProperties)
					{
						if (shadowProperty.Contains("."))
						{
							INotifyPropertyChanged otherContext = SubContext(context, shadowProperty) as INotifyPropertyChanged;
							if (otherContext != null)
							{
								otherContext.PropertyChanged += new PropertyChangedEventHandler(OnContextChanged);
								_otherContexts.Add(otherContext);
							}
						}
						OnContextChanged(context, new PropertyChangedEventArgs(shadowProperty));
					}
				}
			}
		}

		/// <summary>
		/// Runs queued through the view container's SafeBeginInvoke and does nothing without a
		/// container or context. It writes the parameter value into the context, reads it back, and
		/// copies the read-back into the parameter if the context changed or rejected the value.
		/// </summary>
		protected virtual void OnParameterChanged(object sender, EventArgs e)
		{
			LteAdvEvmViewContainer viewContainer = MeasViewContainer;
			if (viewContainer == null)
				return;
			viewContainer.SafeBeginInvoke(delegate()
			{
				if (Context == null)
					return;
				IParameter param = (IParameter)sender;
				// The parameter is being set from the context right now, so writing it back would
				// loop.
				if (_synchTargetParam == param)    // To escape from the inifinite loop in case of synching the value
					return;
				bool enabled = param.Enabled;   // Save current "Enabled" state to restore later.
				string key = param.Key;
				object value = param.Value;
				if (param is IDoubleParameter)
				{
					FixedAccuracy fixedAccuracy = ((IDoubleParameter)param).Accuracy as FixedAccuracy;
					// Rounds to the parameter's fixed digits before writing. With 3 digits,
					// 1.23456 is written as 1.235.
					if (fixedAccuracy != null)
						value = Math.Round((double)value, fixedAccuracy.FixedDigits);
				}
				IParameter savedParam = _synchTargetParam;
				// Marks this parameter as the sync target, so the context notification raised by
				// SetValue and the read-back assignment below both return early instead of
				// re-entering.
				_synchTargetParam = param;
				param.Enabled = true;
				SetValue(key, value);
				object contextValue = GetValue(key);
				// The parameter may hold a different enum type, or an int, from the context
				// property, so such values are compared as integers.
				if (contextValue is Enum && value.GetType() != contextValue.GetType())
				{
					if (!object.Equals((int)value, (int)contextValue))
						param.Value = Convert.ToInt32(contextValue);
				}
				else if (!object.Equals(value, contextValue))
					param.Value = contextValue;
				param.Enabled = enabled;
				_synchTargetParam = savedParam;
			});
		}

		/// <summary>
		/// Finds the first attached parameter matching the changed property, copies the context
		/// value into it, and stops. The parameter is enabled during the assignment and disabled
		/// again if it was disabled before. Keys with an index such as "X[2]" are refreshed
		/// whenever property "X" changes.
		/// </summary>
		protected virtual void OnContextChanged(object sender, PropertyChangedEventArgs e)
		{
			foreach (ISoftKeyInfo info in _softKeys)
			{
				IParameter[] attachedParams = GetAttachedParameters(info);
				foreach (IParameter param in attachedParams)
				{
					if (ParameterMatches(sender, param, e.PropertyName))
					{
						if (_synchTargetParam == param)    // To escape from the inifinite loop in case of synching the value
							return;
						object value = GetValue(param.Key);
						// Context enum values of another type are converted to int before
						// assignment to an enum-valued parameter.
						if (param.Value is Enum && param.Value.GetType() != value.GetType())
							value = (int)value;
						IParameter savedParam = _synchTargetParam;
						_synchTargetParam = param;
						bool reset = !param.Enabled;
						if (reset)
							param.Enabled = true;
						param.Value = value;
						if (reset)
							param.Enabled = false;
						_synchTargetParam = savedParam;
						return;
					}
					else if (param != null && param.Key.Contains("["))
					{
						// Use for setting to array element
						string[] keyWords = param.Key.Split('[',']');
						if (keyWords[0] == e.PropertyName)
						{
							object value = GetValue(param.Key);
							if (param.Value != value)
								param.Value = value;
						}
					}
				}
			}
		}

		/// <summary>
		/// Plain keys must equal the property name. For a dotted key whose length differs from
		/// prop, the sender must be the object the path's leading segments reach. The last segment
		/// must then equal prop. For example, key "A.B" matches a "B" notification raised by
		/// context.A.
		/// </summary>
		private bool ParameterMatches(object sender, IParameter p, string prop)
		{
			if (p == null)
				return false;
			if (p.Key.Contains(".") && p.Key.Length != prop.Length)
			{
				object input = SubContext(Context, p.Key);
				string inputProp = p.Key.Substring(p.Key.LastIndexOf('.') + 1);
				return sender == input && inputProp == prop;
			}
			else
				return p.Key == prop;
		}

		/// <summary>
		/// Walks every segment except the last. For "A.B.C" it returns context.A.B, and for a key
		/// with no dot it returns the context itself. A missing property or a null along the way
		/// gives null.
		/// </summary>
		private object SubContext(object context, string path)
		{
			if (context == null)
				return null;
			if (!path.Contains("."))
				return context;
			string[] propNames = path.Split(new char[] { '.' }, 2);
			PropertyInfo info = context.GetType().GetProperty(propNames[0]);
			if (info != null)
				return SubContext(info.GetValue(context, null), propNames[1]);
			else
				return null;
		}

		/// <summary>
		/// Element 0 is the main parameter; for active-function keys element 1, when present, is
		/// the boolean or enum companion. Every branch returns at least one element, possibly null,
		/// which is why callers index [0] without a length check. Rotary keys return their boolean,
		/// otherwise their enum.
		/// </summary>
		private IParameter[] GetAttachedParameters(ISoftKeyInfo softKeyInfo)
		{
			if (softKeyInfo is IActiveFunctionSoftKeyInfo)
			{
				IActiveFunctionSoftKeyInfo info = (IActiveFunctionSoftKeyInfo)softKeyInfo;
				IParameter[] values = null;
				if (info.SelectedBooleanParameter != null || info.SelectedEnumParameter != null)
				{
					values = new IParameter[2];
					if (info.SelectedBooleanParameter != null)
						values[1] = info.SelectedBooleanParameter;
					else
						values[1] = info.SelectedEnumParameter;
				}
				else
					values = new IParameter[1];
				values[0] = info.SelectedDataParameter;
				return values;
			}
			else if (softKeyInfo is IRotarySoftKeyInfo)
			{
				IRotarySoftKeyInfo info = (IRotarySoftKeyInfo)softKeyInfo;
				if (info.SelectedBooleanParameter != null)
					return new IParameter[] { info.SelectedBooleanParameter };
				else
					return new IParameter[] { info.SelectedEnumParameter };
			}
			else if (softKeyInfo is IOneOfNMenuSoftKeyInfo)
			{
				IOneOfNMenuSoftKeyInfo info = (IOneOfNMenuSoftKeyInfo)softKeyInfo;
				return new IParameter[] { info.Param };
			}
			else if (softKeyInfo is IOneOfNSelectionSoftKeyInfo)
			{
				// One-of-N selection keys share the enum parameter bound to the list that contains
				// them.
				foreach (OneOfNInfoList oni in OneOfNInfoListCollection)
				{
					foreach (ISoftKeyInfo skInfo in oni)
					{
						if (skInfo == softKeyInfo)
							return new IParameter[] { oni.BindParameter };
					}
				}
			}
			return new IParameter[1];
		}

		/// <summary>
		/// Returns the owner of an allocation by reference match. Downlink users are searched first
		/// and the user is returned. For uplink, the PUSCH or PUCCH channel object holding it is
		/// returned. It gives null when nothing matches or there is no description.
		/// </summary>
		protected virtual object Channel(_LteAllocation alloc)
		{
			_DemodLTE demod = Description;
			if (demod != null)
			{
				for (int i = 0; i < demod.DownlinkUsers.Count; ++i)
				{
					_LteDownlinkUser user = demod.DownlinkUsers.Item(i);
					for (int j = 0; j < user.Allocations.Count; ++j)
					{
						_LteAllocation alloc1 = user.Allocations.Item(j);
						if (alloc1 == alloc)
							return user;
					}
				}
				for (int i = 0; i < demod.UplinkUsers.Count; ++i)
				{
					_LteUplinkUser user = demod.UplinkUsers.Item(i);
					for (int j = 0; j < user.PUSCH.Allocations.Count; ++j)
					{
						_LteAllocation alloc1 = user.PUSCH.Allocations.Item(j);
						if (alloc1 == alloc)
							return user.PUSCH;
					}
					for (int j = 0; j < user.PUCCH.Allocations.Count; ++j)
					{
						_LteAllocation alloc1 = user.PUCCH.Allocations.Item(j);
						if (alloc1 == alloc)
							return user.PUCCH;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// The context is constructor argument 1. The setter moves the PropertyChanged subscription
		/// only while connected, and stores the new value back into the arguments so the getter
		/// returns it.
		/// </summary>
		protected virtual INotifyPropertyChanged Context
		{
			get
			{
				if (ConstructorArgs.Length > 1)
					return ConstructorArgs[1] as INotifyPropertyChanged;
				return null;
			}
			set
			{
				INotifyPropertyChanged currentContext = Context;
				if (value != currentContext)
				{
					if (_isConnected && currentContext != null)
						currentContext.PropertyChanged -= new PropertyChangedEventHandler(OnContextChanged);
					currentContext = value;
					if (_isConnected && currentContext != null)
						currentContext.PropertyChanged += new PropertyChangedEventHandler(OnContextChanged);
					if (ConstructorArgs.Length > 1)
						((object[])ConstructorArgs)[1] = value;
				}
			}
		}

		protected _DemodLTE Description
		{
			get
			{
				LteAdvEvmViewContainer viewContainer = MeasViewContainer;
				if (viewContainer != null)
					return viewContainer.Description;
				return null;
			}
		}

		protected object GetValue(string name)
		{
			return GetValue(Context, name);
		}

		/// <summary>
		/// Resolves a path on the given object. A dot is handled before brackets, so "A.B[2]"
		/// descends into A and then indexes B. "Items[3]" splits into "Items", "3" and an empty
		/// string, and reads element 3 of the IList property. Unknown properties give null.
		/// </summary>
		protected object GetValue(object context, string name)
		{
			if (context != null)
			{
				if (name.Contains("."))
				{
					string[] propNames = name.Split(new char[] { '.' }, 2);
					PropertyInfo info = context.GetType().GetProperty(propNames[0]);
					if (info != null)
					{
						object prop = info.GetValue(context, null);
						return GetValue(prop, propNames[1]);
					}
					return null;
				}
				else if (name.Contains("["))
				{
					// For array element
					string[] keyWords = name.Split('[', ']');
					int index = Int32.Parse(keyWords[1]);
					PropertyInfo info = context.GetType().GetProperty(keyWords[0]);
					if (info != null)
					{
						IList list = info.GetValue(context, null) as IList;
						return list[index];
					}

				}
				else
				{
					PropertyInfo info = context.GetType().GetProperty(name);
					if (info != null)
						return info.GetValue(context, null);
				}
			}
			return null;
		}

		protected bool IsRbAuto
		{
			get
			{
				_DemodLTE demod = Description;
				if (demod == null)
					return false;
				return demod.RbAutoDetect;
			}
		}

		/// <summary>
		/// True only when auto-detection is on and its mode is Power.
		/// </summary>
		protected bool ISRbAutoDetectModePowerBased
		{
			get
			{
				_DemodLTE demod = Description;
                if (demod.RbAutoDetect)
				{
					if (demod.RbAutoDetectMode == LteRbAutoDetectMode.Power)
						return true;
				    else
				        return false;
				}
				return false;
			}
		}

		/// <summary>
		/// Constructor argument 0 is the view container; a different type yields null.
		/// </summary>
		protected LteAdvEvmViewContainer MeasViewContainer
		{
			get { return ConstructorArgs[0] as LteAdvEvmViewContainer; }
		}

		/// <summary>
		/// Upper resource-block index for the current bandwidth, or 0 without a description;
		/// CreateRbParameter uses it as the maximum.
		/// </summary>
		protected int MaxRB
		{
			get
			{
				_DemodLTE demod = Description;
				if (demod != null)
					return LteAdvEvmMeasurement.GetMaxRbIndex(demod.Bandwidth);
				return 0;
			}
		}

		/// <summary>
		/// Downlink panels use the selected downlink user's selected allocation. Others use
		/// SelectedULAlloc, which is null unless a derived panel overrides it.
		/// </summary>
		protected _LteAllocation SelectedAlloc
		{
			get
			{ 
				     if (Description.Direction == _LteLinkType.Downlink) return   SelectedDLAlloc;   
				else                                                     return   SelectedULAlloc;   
			}
		}
		protected virtual _LteAllocation    SelectedULAlloc   { get { return null; } }

		/// <summary>
		/// Null when there are no downlink users; otherwise it is the item at the collection's
		/// SelectedIndex.
		/// </summary>
		protected _LteDownlinkUser     SelectedDLUser
		{
			get
			{
				_LteDownlinkUsers users = Description.DownlinkUsers;
				if (users == null || users.Count == 0)
					return null;
				return users.Item(users.SelectedIndex);
			}
		}

		protected _LteAllocation     SelectedDLAlloc
		{
			get
			{
				_LteDownlinkUser user = SelectedDLUser;
				if (user != null)
					return GetSelectedAllocation(user.Allocations);
				return null;
			}
		}

		protected _LteUplinkUser   SelectedULUser
		{
			get
			{
				_LteUplinkUsers users = Description.UplinkUsers;
				if (users == null || users.Count == 0)
					return null;
				return users.Item(users.SelectedIndex);
			}
		}

		protected _LteAllocation   SelectedULPuschAlloc
		{
			get
			{
				_LteUplinkUser user = SelectedULUser;
				if (user != null)
					return GetSelectedAllocation(user.PUSCH.Allocations);
				return null;
			}
		}

		protected _LteAllocation   SelectedULPucchAlloc
		{
			get
			{
				_LteUplinkUser user = SelectedULUser;
				if (user != null)
					return GetSelectedAllocation(user.PUCCH.Allocations);
				return null;
			}
		}

		/// <summary>
		/// Null for a missing or empty collection; otherwise it is the item at SelectedIndex.
		/// </summary>
		private _LteAllocation GetSelectedAllocation(_LteAllocations allocations)
		{
			if (allocations == null || allocations.Count == 0)
				return null;
			return allocations.Item(allocations.SelectedIndex);
		}

		protected void SetValue(string name, object value)
		{
			SetValue(Context, name, value);
		}

		/// <summary>
		/// Uses the same path rules as GetValue. Writes through unknown properties are silently
		/// dropped.
		/// </summary>
		protected void SetValue(object context, string name, object value)
		{
			if (context != null)
			{
				if (name.Contains("."))
				{
					string[] propNames = name.Split(new char[] { '.' }, 2);
					PropertyInfo info = context.GetType().GetProperty(propNames[0]);
					if (info != null)
					{
						object prop = info.GetValue(context, null);
						SetValue(prop, propNames[1], value);
					}
				}
				else if (name.Contains("["))
				{
					// For array element
					string[] keyWords = name.Split('[',']');
					int index = Int32.Parse(keyWords[1]);
					PropertyInfo info = context.GetType().GetProperty(keyWords[0]);
					if (info != null)
					{
						IList list = info.GetValue(context, null) as IList;
						list[index] = value;
						// The list is assigned back through the property setter after changing the
						// element, so the owning object's setter runs with the updated list.
						info.SetValue(context, list, null);
					}
				}
				else
				{
					PropertyInfo info = context.GetType().GetProperty(name);
					if (info != null)
						info.SetValue(context, value, null);
				}
			}
		}

		/// <summary>
		/// Registers a coupling; call it before ConnectEvents so the state-change handler gets
		/// attached. Both arguments are required.
		/// </summary>
		protected void SetCoupling(IBooleanParameter coupleState, params IParameter[] coupledParameters)
		{
			if (coupleState == null || coupledParameters == null)
				throw new ArgumentNullException();
			_couplingList.Add(new ParameterCoupling(coupleState, coupledParameters));
		}

		private void OnCoupleStateChanged(object sender, EventArgs e)
		{
			AdjustKeyState();
		}

		/// <summary>
		/// Couplings whose boolean is disabled are left untouched, so their coupled parameters keep
		/// whatever Enabled state they have.
		/// </summary>
		protected virtual void AdjustKeyState()
		{
			foreach (ParameterCoupling coupling in _couplingList)
			{
				if (coupling.CoupleState.Enabled)
				{
					foreach (IParameter param in coupling.CoupledParameters)
						param.Enabled = coupling.CoupleState.Value;
				}
			}
		}

		/// <summary>
		/// Queued on the view container. The first parameter with the given key wins. If it is the
		/// data parameter of an active-function key, that key becomes the active function;
		/// otherwise the parameter itself is selected.
		/// </summary>
		public void SetActiveFunction(string focusedProperty)
		{
			MeasViewContainer.SafeBeginInvoke(delegate()
			{
				foreach (ISoftKeyInfo info in _softKeys)
				{
					IParameter[] attachedParams = GetAttachedParameters(info);
					foreach (IParameter param in attachedParams)
					{
						if (param != null && param.Key == focusedProperty)
						{
							if (info is IActiveFunctionSoftKeyInfo && ((SoftKeyInfo)info).SelectedDataParameter == param)
								ActiveFunction = (IActiveFunctionSoftKeyInfo)info;
							else
								MeasViewContainer.ActiveFunction.SelectedObject = param;
							return;
						}
					}
				}
			});
		}

		/// <summary>
		/// Hides the base Add so every key is also tracked in _softKeys. Because it uses new rather
		/// than override, a call made through a base-class reference bypasses the tracking.
		/// </summary>
		public new void Add(ISoftKeyInfo info)
		{
			_softKeys.Add(info);
			base.Add(info);
		}

		protected IActiveFunctionSoftKeyInfo AddActiveFunctionSoftKey(string multilineLabel, INumericParameter numericParameter, int helpContext)
		{
			IActiveFunctionSoftKeyInfo info = null;
			info = SoftKeyInfoFactory.CreateInstance(info);
			info.SelectedDataParameter = numericParameter;
			info.HelpContext = helpContext;
			SetKeyLabel(info, multilineLabel);
			Add(info);
			return info;
		}

		/// <summary>
		/// Sets LabelText1 directly without splitting. The style is fixed to the on/off form, with
		/// the boolean shown as the two binary texts.
		/// </summary>
		protected IActiveFunctionSoftKeyInfo AddActiveFunctionAutoManSoftKey(string label, INumericParameter numericParameter, IBooleanParameter autoManParameter, int helpContext)
		{
			IActiveFunctionSoftKeyInfo info = null;
			info = SoftKeyInfoFactory.CreateInstance(info);
			info.SelectedDataParameter = numericParameter;
			info.SelectedBooleanParameter = autoManParameter;
			info.ButtonStyle = ActiveFunctionStyle.OnOffParameter;
			info.BinaryLeftText = _LteAdvEvmResources.Auto;
			info.BinaryRightText = _LteAdvEvmResources.Man;
			info.LabelText1 = label;
			info.HelpContext = helpContext;
			Add(info);
			return info;
		}

		protected IRotarySoftKeyInfo  AddOnOffSoftKey(string multilineLabel, IBooleanParameter boolParameter, int helpContext)
		{
			IRotarySoftKeyInfo info = null;
			info = SoftKeyInfoFactory.CreateInstance(info);
			info.SelectedBooleanParameter = boolParameter;
			info.HelpContext = helpContext;
			info.AddElement(_LteAdvEvmResources.On, _LteAdvEvmResources.Off);
			SetKeyLabel(info,  multilineLabel);
			Add(info);
			return info;
		}

		protected IRotarySoftKeyInfo AddCoupleSoftKey(IBooleanParameter boolParameter, int helpContext)
		{
			// The couple key is enabled only while resource blocks are not auto-detected, and the
			// boolean parameter's Enabled state follows it.
			IRotarySoftKeyInfo info = AddOnOffSoftKey(_LteAdvEvmResources.Couple, boolParameter, helpContext);
			info.Enabled = !IsRbAuto;                              // Only use couple when RB is set manually
			boolParameter.Enabled = info.Enabled;
			return info;
		}

		protected IRotarySoftKeyInfo  AddIncludeSoftKey(string multilineLabel, IBooleanParameter boolParameter, int helpContext)
		{
			IRotarySoftKeyInfo info = null;
			info = SoftKeyInfoFactory.CreateInstance(info);
			info.SelectedBooleanParameter = boolParameter;
			info.HelpContext = helpContext;
			info.AddElement(_LteAdvEvmResources.Include, _LteAdvEvmResources.Exclude);
			SetKeyLabel(info,  multilineLabel);
			Add(info);
			return info;
		}

		protected IImmediateActionSoftKeyInfo AddImmediateActionSoftKey(string multilineLabel, EventHandler eventHandler, int helpContext)
		{
			IImmediateActionSoftKeyInfo info = null;
			info = SoftKeyInfoFactory.CreateInstance(info);
			info.Click = eventHandler;
			info.HelpContext = helpContext;
			info.UserEnabled = true;
			SetKeyLabel(info, multilineLabel);
			Add(info);
			return info;
		}

		protected IOneOfNMenuSoftKeyInfo  AddOneOfNMenuSoftKey(string multilineLabel, IEnumParameter enumParameter, int helpContext, params int[] branchHelpContexts)
		{
			// Forwards with no branch labels, supplementals or readbacks, and with the final flag
			// set to true.
			return AddOneOfNMenuSoftKey(multilineLabel, enumParameter, helpContext, null, null, null, branchHelpContexts);
		}

		protected IOneOfNMenuSoftKeyInfo  AddOneOfNMenuSoftKey(string multilineLabel, IEnumParameter enumParameter, int helpContext, string[] branchLabels, string[] branchSupplementals, string[] branchReadbacks, int[] branchHelpContexts)
		{
			return AddOneOfNMenuSoftKey(multilineLabel, enumParameter, helpContext, branchLabels, branchSupplementals, branchReadbacks, branchHelpContexts, true);
		}

		/// <summary>
		/// Creates one selection key per value that Enum.GetValues returns and that the parameter's
		/// member table contains. Help contexts are assigned by the order of included keys. For
		/// example, an enum with 4 values, 3 of them in the table, and 2 help contexts gives 3
		/// keys, the last without a help context.
		/// </summary>
		protected void AddOneOfNSoftKeys(IEnumParameter enumParameter, params int[] helpContexts)
		{
			int row = 0;
			OneOfNInfoList oneOfNInfoList = new OneOfNInfoList();
			EnumMemberInfoHashtable memberInfoTable = enumParameter.Members;
			Array values = Enum.GetValues(enumParameter.Value.GetType());
			foreach	(object val in values)
			{
				if (memberInfoTable.Contains(val))
				{
					IOneOfNSelectionSoftKeyInfo info = null;
					info = SoftKeyInfoFactory.CreateInstance(info);
					info.Position = -1;
					info.ButtonData = val;
					SetKeyLabel(info, GetEnumLabel(memberInfoTable, (Enum)val, true));
					if (row < helpContexts.Length)
					{
						info.HelpContext = helpContexts[row];
					}
					oneOfNInfoList.Add(info);
					Add(info);
					++row;
				}
			}
			// The enum parameter is bound to the list so GetAttachedParameters can map each
			// selection key back to it.
			oneOfNInfoList.BindParameter = enumParameter;
			OneOfNInfoListCollection.Add(oneOfNInfoList);
		}

		/// <summary>
		/// A resource string named after the enum value wins when useResource is set; otherwise the
		/// member's DisplayName is used, and the value's name is the fallback.
		/// </summary>
		private static string GetEnumLabel(EnumMemberInfoHashtable memberInfoTable, Enum enumValue, bool useResource)
		{
			string name = enumValue.ToString();
			string label = _LteAdvEvmResources.ResourceManager.GetString(name);
			if (label != null && useResource)
				return label;
			EnumMemberInfo memberInfo = memberInfoTable[enumValue];
			if (memberInfo.DisplayName != null)
				return memberInfo.DisplayName;
			return name;
		}

		/// <summary>
		/// Exactly two label lines select the value style, any other count selects no value; lines
		/// beyond the second are ignored.
		/// </summary>
		internal static void SetKeyLabel(IActiveFunctionSoftKeyInfo info, string multilineLabel)
		{
			string[] labelStrings = SplitMultilineLabel(multilineLabel);
			switch (labelStrings.Length)
			{
				case 2:
					info.ButtonStyle = ActiveFunctionStyle.Value;
					break;
				default:
					info.ButtonStyle = ActiveFunctionStyle.NoValue;
					break;
			}
			info.LabelText1 = labelStrings[0];
			if (labelStrings.Length > 1)
				info.LabelText2 = labelStrings[1];
		}

		/// <summary>
		/// Immediate-action keys show up to three lines; one line, or more than three, uses the
		/// one-line style.
		/// </summary>
		internal static void SetKeyLabel(IImmediateActionSoftKeyInfo info, string multilineLabel)
		{
			string[] labelStrings = SplitMultilineLabel(multilineLabel);
			switch (labelStrings.Length)
			{
				case 2:
					info.ButtonStyle = ImmediateActionStyle.TwoLine;
					break;
				case 3:
					info.ButtonStyle = ImmediateActionStyle.ThreeLine;
					break;
				default:
					info.ButtonStyle = ImmediateActionStyle.OneLine;
					break;
			}
			info.LabelText1 = labelStrings[0];
			if (labelStrings.Length > 1)
				info.LabelText2 = labelStrings[1];
			if (labelStrings.Length > 2)
				info.LabelText3 = labelStrings[2];
		}

		internal static void SetKeyLabel(IRotarySoftKeyInfo info, string multilineLabel)
		{
			string[] labelStrings = SplitMultilineLabel(multilineLabel);
			switch (labelStrings.Length)
			{
				case 2:
					info.ButtonStyle = RotaryStyle.TwoLine;
					break;
				default:
					info.ButtonStyle = RotaryStyle.NoValue;
					break;
			}
			info.LabelText1 = labelStrings[0];
			if (labelStrings.Length > 1)
				info.LabelText2 = labelStrings[1];
		}

		internal static void SetKeyLabel(IOneOfNMenuSoftKeyInfo info, string multilineLabel)
		{
			string[] labelStrings = SplitMultilineLabel(multilineLabel);
			switch (labelStrings.Length)
			{
				case 2:
					info.ButtonStyle = OneOfNBranchStyle.Value;
					break;
				default:
					info.ButtonStyle = OneOfNBranchStyle.NoValue;
					break;
			}
			info.LabelText1 = labelStrings[0];
			if (labelStrings.Length > 1)
				info.LabelText2 = labelStrings[1];
		}

		/// <summary>
		/// Splits on the two-character sequence backslash and n, not on a newline. "Ref\\nLevel"
		/// gives "Ref" and "Level", and a label without it gives one element.
		/// </summary>
		private static string[] SplitMultilineLabel(string multilineLabel)
		{
			return multilineLabel.Split(new string[] { "\\n" }, StringSplitOptions.None);
		}

		/// <summary>
		/// The same backslash-n sequence becomes a space in the display name. Hooking
		/// AfterValueChanged is what makes edits of the parameter flow into the context.
		/// </summary>
		protected TParameter CreateParameter<TParameter>(string key, string displayName)
			where TParameter: IParameter, new()
		{
			TParameter param = new TParameter();
			param.DisplayName = displayName.Replace("\\n", " ");
			param.Key = key;
			param.AfterValueChanged += new EventHandler(OnParameterChanged);
			return param;
		}

		protected IBooleanParameter CreateCoupleParameter(string key)
		{
			return this.CreateParameter<BooleanParameter>(key, _LteAdvEvmResources.Couple);
		}

		protected IEnumParameter CreateEnumParameter(string key, string displayName, Type enumType)
		{
			IEnumParameter parameter = new EnumParameter(enumType);
			parameter.DisplayName = displayName.Replace("\\n", " ");
			parameter.Key = key;
			parameter.AfterValueChanged += new EventHandler(OnParameterChanged);
			return parameter;
		}

		/// <summary>
		/// Each knob step changes the value by 1, with 12 ticks per revolution.
		/// </summary>
		protected IIntParameter CreateIntParameter(string key, string displayName)
		{
			IIntParameter param = this.CreateParameter<IntParameter>(key, displayName);
			param.RpgProvider = new ConstantStepProvider(1);
			param.RpgTicksPerRevolution = 12;
			return param;
		}

		/// <summary>
		/// The maximum comes before the minimum in the argument list.
		/// </summary>
		protected IIntParameter CreateIntParameter(string key, string displayName, int maxValue, int minValue)
		{
			IIntParameter param = CreateIntParameter(key, displayName);
			param.MaxValue = maxValue;
			param.MinValue = minValue;
			return param;
		}

		protected IIntParameter CreateRbParameter(string key, string displayName)
		{
			return CreateIntParameter(key, displayName, MaxRB, 0);
		}

		/// <summary>
		/// Three fixed digits match the rounding applied in OnParameterChanged. The range is -100
		/// to 100 dB, the default is 0, and each knob step is 0.1 dB.
		/// </summary>
		protected IRelativeAmplitudeParameter CreatePowerBoostParameter(string key, string displayName)
		{
			IRelativeAmplitudeParameter param = this.CreateParameter<RelativeAmplitudeParameter>(key, displayName);
			param.Accuracy = new FixedAccuracy(3);
			param.DefaultValue = 0.0;
			param.MaxValue = 100.0;
			param.MinValue = -100.0;
			param.FormatString = "{0:F3}dB";
			param.RpgProvider = new ConstantStepProvider(0.1);
			param.RpgTicksPerRevolution = 12;
			return param;
		}
	}
}
