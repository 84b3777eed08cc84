/*
 * Builds a trigger setup soft panel whose keys are level, slope, delay, an optional
 * x-axis-relative-to-trigger switch, zero-span delay compensation and an optional
 * acquisitions-per-trigger count, each tied to a parameter named by the caller in the data
 * dictionary. The two shorter constructors fill in defaults and forward to the full one. The full
 * constructor settles the enable and visibility flags, then runs AddKeys, hooks the active-context
 * handler, runs AddHelpIds and then BindParameters. Later steps read the key properties that
 * AddKeys fills, so that order has to hold. Derived classes change the panel by overriding these
 * virtual steps.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// The key properties below are the state shared by the Add*, help and binding steps, and by
    /// derived panels that override them.
    /// </summary>
    public class TriggerSetupGenericPanelInfo : Agilent.SA.Application.SoftPanelInfo
    {
        #region Fields
        /// <summary>
        /// Set only by AddHelpIds, to the part of the level name before "Level", for example
        /// "External2 Trigger " from "External2 Trigger Level". It stays null when the name has no
        /// "Level".
        /// </summary>
        protected string m_trigName;
        private readonly string _title;
        private readonly string _levelName;
        private readonly string _slopeName;
        private readonly string _delayName;
        private readonly string _delayStateName;
        private readonly string _zeroSpanDelayCompName;
        private readonly string _acqPerTriggerName;
        private readonly string _triggerTotalTimeName;
        /// <summary>
        /// These flags are fixed once the constructor has adjusted them. The Add* methods copy them
        /// onto the keys, and after that BindParameters reads the keys' Enabled rather than these
        /// fields.
        /// </summary>
        private readonly bool _delayEnabled;
        private readonly bool _delayVisible;
        /// <summary>
        /// True when the data dictionary contains "XAxisRelativeToTriggerUi". When false,
        /// XAxisRelativeToTrigger is never created and stays null.
        /// </summary>
        private readonly bool _xAxisRelativeSupported;
        private readonly bool _levelEnabled;
        private readonly bool _levelVisible;
        private readonly bool _slopEnabled;
        private readonly bool _slopVisible;
        private readonly bool _zeroSpanDelayCompEnabled;
        private readonly bool _zeroSpanDelayCompVisible;
        /// <summary>
        /// Read from the platform database and defaults to false when the entry is absent.
        /// </summary>
        private readonly bool m_External1TriggerPulseSet;
        /// <summary>
        /// Set in BindParameters only when AcqPerTrigger exists and a total-time name was given.
        /// UpdateTotalTime reads it.
        /// </summary>
        private Keysight.SA.Data.ITimeParameter _totalTime;
        #endregion

        #region Properties
        // Protected version of properties that also get
        // created in the derived classes but does not hide the base properties
    protected Agilent.SA.Application.IActiveFunctionSoftKeyInfo Level
    {
      get;
      set;
    }

    /// <summary>
    /// Filled by AddSlope. Its Pos and Neg elements are added only in BindParameters, and only when
    /// the key is enabled.
    /// </summary>
    protected Agilent.SA.Application.IRotarySoftKeyInfo Slope
    {
      get;
      set;
    }

    protected Agilent.SA.Application.IActiveFunctionSoftKeyInfo Delay
    {
      get;
      set;
    }

    protected Agilent.SA.Application.IRotarySoftKeyInfo ZeroSpanDelayComp
    {
      get;
      set;
    }

    /// <summary>
    /// Null unless _xAxisRelativeSupported, so code touching it outside AddXAxisRelative must allow
    /// for null.
    /// </summary>
    protected Agilent.SA.Application.IRotarySoftKeyInfo XAxisRelativeToTrigger
    {
      get;
      set;
    }
        /// <summary>
        /// Stays null unless AddAcqPerTrigger finds its parameter name in the dictionary.
        /// BindParameters checks for null before using it.
        /// </summary>
        protected Agilent.SA.Application.IActiveFunctionSoftKeyInfo AcqPerTrigger
        {
            get;
            set;
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Forwards with slope enabled and visible.
        /// </summary>
        public TriggerSetupGenericPanelInfo(
            Agilent.SA.InstInterfaces.IDataDictionary data,
            string panelTitle,
            string levelName,
            string slopeName,
            string delayName,
            string delayStateName,
            string zeroSpanDelayCompName,
            bool levelEnabled,
            bool levelVisible,
            bool delayEnabled,
            bool delayVisible,
            bool zeroSpanDelayCompEnabled,
            bool zeroSpanDelayCompVisible)
            : this(data, panelTitle, levelName, slopeName, delayName, delayStateName,
                   zeroSpanDelayCompName, levelEnabled, levelVisible, delayEnabled, delayVisible,
                   zeroSpanDelayCompEnabled, zeroSpanDelayCompVisible, true, true)
        {

        }

        /// <summary>
        /// Forwards null acquisitions-per-trigger and total-time names, so AddAcqPerTrigger skips
        /// the key and no total-time binding happens.
        /// </summary>
        public TriggerSetupGenericPanelInfo(
            Agilent.SA.InstInterfaces.IDataDictionary data,
            string panelTitle,
            string levelName,
            string slopeName,
            string delayName,
            string delayStateName,
            string zeroSpanDelayCompName,
            bool levelEnabled,
            bool levelVisible,
            bool delayEnabled,
            bool delayVisible,
            bool zeroSpanDelayCompEnabled,
            bool zeroSpanDelayCompVisible,
            bool slopEnabled,
            bool slopVisible)
            : this(data, panelTitle, levelName, slopeName, delayName, delayStateName,
                   zeroSpanDelayCompName, levelEnabled, levelVisible, delayEnabled, delayVisible,
                   zeroSpanDelayCompEnabled, zeroSpanDelayCompVisible, slopEnabled, slopVisible, null, null)
        {

        }

    public TriggerSetupGenericPanelInfo(
      Agilent.SA.InstInterfaces.IDataDictionary data,
      string panelTitle,
      string levelName,
      string slopeName,
      string delayName,
      string delayStateName,
      string zeroSpanDelayCompName,
      bool levelEnabled,
      bool levelVisible,
      bool delayEnabled,
      bool delayVisible,
      bool zeroSpanDelayCompEnabled,
      bool zeroSpanDelayCompVisible,
      bool slopEnabled,
      bool slopVisible,
      string acqPerTriggerName,
      string triggerTotalTimeName)
      : base(data, new object[] {data, panelTitle, levelName, slopeName, delayName, delayStateName,
                   zeroSpanDelayCompName, levelEnabled, levelVisible, delayEnabled, delayVisible,
                   zeroSpanDelayCompEnabled, zeroSpanDelayCompVisible, slopEnabled, slopVisible, acqPerTriggerName, triggerTotalTimeName})
    {
      // The platform database is a Hashtable stored in the data dictionary under
      // "PlatformDatabase".
      Hashtable pd = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
      m_External1TriggerPulseSet = pd.SafeGet("External1 Trigger Pulse Set", false, true);
      // Reading this flag before the fields are stored means that when it is set for the External1
      // trigger, the level, slope and zero-span compensation keys are hidden and disabled, whatever
      // the caller passed. Delay is not affected.
      if (m_External1TriggerPulseSet && levelName.StartsWith("External1 Trigger "))
      {
        levelEnabled = false;
        levelVisible = false;
        slopEnabled = false;
        slopVisible = false;
        zeroSpanDelayCompEnabled = false;
        zeroSpanDelayCompVisible = false;
      }
      // Stores the flags after the External1 adjustment, so the Add* methods see the adjusted
      // values.
      _title = panelTitle;
      _levelName = levelName;
      _slopeName = slopeName;
      _delayName = delayName;
      _delayStateName = delayStateName;
      _zeroSpanDelayCompName = zeroSpanDelayCompName;
      _levelEnabled = levelEnabled;
      _levelVisible = levelVisible;
      _delayEnabled = delayEnabled;
      _delayVisible = delayVisible;
      _zeroSpanDelayCompEnabled = zeroSpanDelayCompEnabled;
      _zeroSpanDelayCompVisible = zeroSpanDelayCompVisible;
      _slopEnabled = slopEnabled;
      _slopVisible = slopVisible;
      _xAxisRelativeSupported = data.Contains("XAxisRelativeToTriggerUi");
      _acqPerTriggerName = acqPerTriggerName;
      _triggerTotalTimeName = triggerTotalTimeName;
            // AddHelpIds dereferences Level, Slope, Delay and ZeroSpanDelayComp, and
            // BindParameters reads their Enabled, so AddKeys must run first. These virtual calls
            // run from the constructor, so an override in a derived class executes before that
            // class's own constructor body has set its fields.
            AddKeys();
            ActiveContext = new System.EventHandler(OnActiveContext);
            AddHelpIds();
            BindParameters();
        }
        #endregion

        /// <summary>
        /// Each key is bound only if it is enabled. A missing or wrongly typed parameter for an
        /// enabled key throws ApplicationException with the parameter name, so construction fails
        /// rather than leaving the key unbound.
        /// </summary>
        protected virtual void BindParameters()
        {
      if (Level.Enabled)
      {
        // Looked up through the indexer and then type-checked. A missing entry and an entry that
        // is not an amplitude parameter give the same message.
        object param = _dataDictionary[_levelName];
        if (param == null)
        {
            throw new System.ApplicationException("Cannot find " + _levelName + " in state");
        }
            
        Keysight.SA.Data.IAmplitudeParameter ap = param as Keysight.SA.Data.IAmplitudeParameter;
        if (ap == null)
        {
          throw new System.ApplicationException("Cannot find " + _levelName + " in state");
        }
        Level.SelectedDataParameter = ap;
      }
      if (Slope.Enabled)
      {
            Keysight.SA.Data.IEnumParameter slopeParam = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>(_slopeName);
        if (slopeParam == null)
        {
          throw new System.ApplicationException("Cannot find " + _slopeName + " in state");
        }

        // Adding the Pos and Neg elements here, not in AddSlope, means a disabled slope key has no
        // elements at all.
        Slope.AddElement(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Pos, Agilent.SA.Types.Slope.Pos);
        Slope.AddElement(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Neg, Agilent.SA.Types.Slope.Neg);
        Slope.SelectedEnumParameter = slopeParam;
      }
      if (Delay.Enabled)
      {
                Keysight.SA.Data.ITimeParameter delayParam = _dataDictionary.SafeGet<Keysight.SA.Data.ITimeParameter>(_delayName);
        if (delayParam == null)
        {
          throw new System.ApplicationException("Cannot find " + _delayName + " in state");
        }
            
        // The delay key carries both the time value and the on/off state. BinaryToggle starts from
        // the state parameter's current value.
        Delay.SelectedDataParameter = delayParam;
            Keysight.SA.Data.IBooleanParameter delayOnParam = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>(_delayStateName);
        if (delayOnParam == null)
        {
          throw new System.ApplicationException("Cannot find " + _delayStateName + " in state");
        }
        Delay.SelectedBooleanParameter = delayOnParam;
        Delay.BinaryToggle = ((Keysight.SA.Data.IParameter<bool>)delayOnParam).Value;

        // The x-axis switch is bound only inside the delay branch, so it stays unbound when delay
        // is disabled, even though AddXAxisRelative may have added it.
        if (_xAxisRelativeSupported)
        {
                    Keysight.SA.Data.IBooleanParameter setting = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("XAxisRelativeToTriggerUi");
          XAxisRelativeToTrigger.SelectedBooleanParameter = setting;
        }
      }
      if (ZeroSpanDelayComp.Enabled)
      {
                Keysight.SA.Data.IBooleanParameter zeroSpanDelayCompParam = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>(_zeroSpanDelayCompName);
        if (zeroSpanDelayCompParam == null)
        {
          throw new System.ApplicationException("Cannot find " + _zeroSpanDelayCompName + " in state");
        }
        ZeroSpanDelayComp.SelectedBooleanParameter = zeroSpanDelayCompParam;
      }
      // Both an existing acquisitions key and a total-time name are needed.
      if (AcqPerTrigger != null && !string.IsNullOrEmpty(_triggerTotalTimeName))
      {
        // SafeGetIfExists is handled as returning null for an absent name, which the check below
        // relies on.
        _totalTime = _dataDictionary.SafeGetIfExists<Keysight.SA.Data.ITimeParameter>(_triggerTotalTimeName);
        if (_totalTime != null)
        {
          // Subscribing to AfterValueChanged keeps the supplemental text current as the total time
          // changes. The direct call fills it once straight away.
          AddEventInfo(_totalTime, this.UpdateTotalTime, "AfterValueChanged", true);
          UpdateTotalTime(this, null);
        }
        else
        {
          // With no total-time parameter, the key is switched from Title style to ReadOnly style.
          AcqPerTrigger.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.ReadOnly;
        }
      }
    }

    /// <summary>
    /// Acts only on ActiveContextEventArgs whose IsPrevious is false. It makes Level the active
    /// function if Level is enabled, otherwise Delay if Delay is enabled, and otherwise leaves the
    /// active function unchanged. For example, with level disabled and delay enabled, Delay becomes
    /// active.
    /// </summary>
    protected virtual void OnActiveContext(object sender, System.EventArgs e)
    {
      Agilent.SA.Application.ActiveContextEventArgs context = e as Agilent.SA.Application.ActiveContextEventArgs;
      if (context != null)
      {
        if (!context.IsPrevious)
        {
          if (Level.Enabled)
              ActiveFunction = Level;
          else if(Delay.Enabled)
            ActiveFunction = Delay;
        }
      }
    }

        /// <summary>
        /// Builds the text as the Total resource string, a space and the formatted total time. It
        /// relies on _totalTime being non-null, which holds because it is subscribed and called
        /// only after that check.
        /// </summary>
        protected virtual void UpdateTotalTime(object sender, System.EventArgs e)
        {
            AcqPerTrigger.SupplementalText = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Total + " " +
                _totalTime.FormattedValue;
        }

        /// <summary>
        /// Each Add* method both creates its key and adds it to the panel, so this call order is
        /// the order in which keys are added.
        /// </summary>
        protected virtual void AddKeys()
        {
      Title = _title;
      AddLevel();
      AddSlope();
      AddDelay();
      AddXAxisRelative();
      AddZeroSpanDelayComp();
      AddAcqPerTrigger();
    }

    /// <summary>
    /// Skipped when the name is null or empty, or is not in the dictionary, which leaves
    /// AcqPerTrigger null for BindParameters and UpdateTotalTime to test.
    /// </summary>
    protected virtual void AddAcqPerTrigger()
    {
      if (!string.IsNullOrEmpty(_acqPerTriggerName) && _dataDictionary.Contains(_acqPerTriggerName))
      {
        AcqPerTrigger = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(AcqPerTrigger);
        AcqPerTrigger.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Title;
                AcqPerTrigger.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>(_acqPerTriggerName);
                AcqPerTrigger.LabelText1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.AcqPerTrigger;
                Add(AcqPerTrigger);
      }

    }

    /// <summary>
    /// Enabled and Visible are set after Add, from the flags the constructor stored.
    /// </summary>
    protected virtual void AddLevel()
    {
      Level = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(Level);
      Level.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.ReadOnly;
      Level.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.TriggerLevel);
      Add(Level);
      Level.Enabled = _levelEnabled;
      Level.Visible = _levelVisible;
    }

    protected virtual void AddSlope()
        {
      Slope = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(Slope);
      Slope.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Arrows;
      Slope.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.TriggerSlope);
      Add(Slope);
      Slope.Enabled = _slopEnabled;
      Slope.Visible = _slopVisible;
    }

    /// <summary>
    /// UserEnabled and the Toggle style go with the boolean on/off parameter that BindParameters
    /// attaches alongside the time value.
    /// </summary>
    protected virtual void AddDelay()
        {
      Delay = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(Delay);
      Delay.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Toggle;
      Delay.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.TriggerDelay);
      Delay.UserEnabled = true;
      Add(Delay);
      Delay.Enabled = _delayEnabled;
      Delay.Visible = _delayVisible;
        }

        /// <summary>
        /// Returns early when unsupported, so no key is created or added.
        /// </summary>
        protected virtual void AddXAxisRelative()
        {
            if (!_xAxisRelativeSupported)
                return;

            XAxisRelativeToTrigger = BuildAxisRelativeToTrigger();
            XAxisRelativeToTrigger.Visible = _xAxisRelativeSupported;
            Add(XAxisRelativeToTrigger);
        }

        /// <summary>
        /// Static, so it returns a new, unbound key on each call and adds it to no panel. The On
        /// element maps to true and Off to false.
        /// </summary>
        public static Agilent.SA.Application.IRotarySoftKeyInfo BuildAxisRelativeToTrigger()
        {
            Agilent.SA.Application.IRotarySoftKeyInfo axisRelativeToTrigger = null;
            axisRelativeToTrigger = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(axisRelativeToTrigger);
            axisRelativeToTrigger.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.ON_OFF_Tabs;
            axisRelativeToTrigger.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.XAxisRelativeToTrigger);
            axisRelativeToTrigger.AddElement(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.On, true);
            axisRelativeToTrigger.AddElement(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Off, false);
            return axisRelativeToTrigger;
        }

    /// <summary>
    /// Created and added even when disabled or hidden, so AddHelpIds can set its help context
    /// without a null check.
    /// </summary>
    protected virtual void AddZeroSpanDelayComp()
    {
            ZeroSpanDelayComp = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(ZeroSpanDelayComp);
            ZeroSpanDelayComp.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.ON_OFF_Tabs;
            ZeroSpanDelayComp.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.ZeroSpanDelayComp);
            ZeroSpanDelayComp.AddElement(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.On, true);
            ZeroSpanDelayComp.AddElement(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Off, false);
            ZeroSpanDelayComp.UserEnabled = true;
            Add(ZeroSpanDelayComp);
            ZeroSpanDelayComp.Enabled = _zeroSpanDelayCompEnabled;
            ZeroSpanDelayComp.Visible = _zeroSpanDelayCompVisible;
        }

        /// <summary>
        /// Builds a time-qualified sub-panel from the three parameter names and adds its two
        /// duration keys and its criteria key to this panel.
        /// </summary>
        protected void AddTqtKeys(string timeDuration1, string timeDuration2, string tqtCriteria)
        {
            TimeQualifiedPropertiesSubPanelInfo tqtPanel = new TimeQualifiedPropertiesSubPanelInfo(_dataDictionary, timeDuration1, timeDuration2, tqtCriteria);
            tqtPanel.AddTQTKeys();
            Add(tqtPanel.TimeDuration1);
            Add(tqtPanel.TimeDuration2);
            Add(tqtPanel.TimeQualifiedCriteria); 
        }

    /// <summary>
    /// Sets default help contexts first, then replaces them according to the prefix of the level
    /// name. Prefixes that match no case keep the defaults.
    /// </summary>
    protected virtual void AddHelpIds()
    {
      HelpContext = 3382;
      Level.HelpContext = 3383;
      Slope.HelpContext = 3384;
      Delay.HelpContext = 3385;
    // ZeroSpanDelayComp does not exist in many trigger setup panels
      ZeroSpanDelayComp.HelpContext = 0; 

      // The first occurrence of "Level" is the split point. If it is absent, the defaults stay and
      // m_trigName is left unset.
      int indexOfLevel = _levelName.IndexOf("Level");
      if (indexOfLevel == -1)
      {
                return;
      }

      // Get the key we need to find a match for
      m_trigName = _levelName.Substring(0, indexOfLevel);
      string key = m_trigName;
      // Example: "Line Trigger Level" gives indexOfLevel 13 and key "Line Trigger ", so the Line
      // case runs and Level keeps its default help context.
      switch (key)
      {
        case "Video Trigger ":
          HelpContext = 3374;
          Level.HelpContext = 3375;
          Slope.HelpContext = 3377;
          Delay.HelpContext = 3378;
          break;
        case "Line Trigger ":
          HelpContext = 3379;
          Slope.HelpContext = 3380;
          Delay.HelpContext = 3381;
          break;
        // The External1 case repeats the defaults and differs only in giving ZeroSpanDelayComp a
        // nonzero help context.
        case "External1 Trigger ":
          HelpContext = 3382;
          Level.HelpContext = 3383;
          Slope.HelpContext = 3384;
          Delay.HelpContext = 3385;
          ZeroSpanDelayComp.HelpContext = 4041;
          break;
        case "External2 Trigger ":
          HelpContext = 3386;
          Level.HelpContext = 3387;
          Slope.HelpContext = 3388;
          Delay.HelpContext = 3389;
          ZeroSpanDelayComp.HelpContext = 4042;
          break;
      default:
        break;
      }
    }
  }
}
