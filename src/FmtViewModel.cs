using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;
using System.Windows.Threading;

using Agilent.SA.Application;
using Agilent.SA.Application.WPF;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.WPF;
using Keysight.SA.Data;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements
{
    public class FmtViewModel : INotifyPropertyChanged
    {
        private IMeasurementViewContainer m_parentView;
        // For Code Behind Panel support  
        private IDataDictionary m_data;
        private Dispatcher m_dispatcher;

        private IBooleanParameter m_fmtViewState;
        private IEnumParameter m_maskType;
        private IEnumParameter m_triggerCriteria;
        private IEnumParameter m_triggerMask;
        private ITimeParameter m_trigDelay;
        private IBooleanParameter m_trigDelayState;
        private IIntParameter m_acqsPerTrigger;
        private ITimeParameter m_totalTime;
        private IEnumParameter m_trigger;
        private IEnumParameter m_timeCriteria;
        private ITimeParameter m_time1;
        private ITimeParameter m_time2;
        private ITimeFreqParameterArray m_xOffset;
        private IRelativeAmplitudeParameterArray m_yOffset;
        private IStringParameterArray m_fmtMaskName;
        private IBooleanParameter m_xRelative;
        private IBooleanParameter m_yRelative;

        public IDataDictionary FmtVmData
        {
            set { m_data = value; }
        }

        #region Properties

        public string MaskType
        {
            get
            {
                return m_maskType.Value.ToString();
            }
            set
            {
                // Matching is by enum name through an exact, culture-sensitive compare; an unknown
                // string is ignored and leaves the value unchanged. MaskTypes holds GUI names, so
                // a selected item matches only where the GUI name equals the enum name.
                foreach (FmtMaskType item in Enum.GetValues(typeof(FmtMaskType)))
                {
                    if (value.CompareTo(item.ToString()) == 0)
                    {
                        if (m_maskType != null)
                            m_maskType.Value = item;
                    }
                }
            }
        }

        public string TriggerCriteria
        {
            get
            {
                return EnumUtils.GetGuiName((FmtMaskTrigCriteria)m_triggerCriteria.Value, null);
            }
            set
            {
                // Here the match is against GUI names, consistent with the TriggerCriterias list
                // built from GetGuiName.
                foreach (FmtMaskTrigCriteria item in Enum.GetValues(typeof(FmtMaskTrigCriteria)))
                {
                    if (value.CompareTo(EnumUtils.GetGuiName(item, null)) == 0)
                    {
                        if (m_triggerCriteria != null)
                            m_triggerCriteria.Value = item;
                    }
                }
            }
        }

        public string TriggerMask
        {
            get
            {
                return m_triggerMask.Value.ToString();
            }
            set
            {
                foreach (FmtTriggerMask item in Enum.GetValues(typeof(FmtTriggerMask)))
                {
                    if (value.CompareTo(item.ToString()) == 0)
                    {
                        if (m_triggerMask != null)
                            m_triggerMask.Value = item;
                    }
                }
            }
        }

        public string TrigDelay
        {
            get
            {
                return m_trigDelay.FormattedValue;
            }
            set
            {
                // Parsing uses the invariant culture, so a comma decimal separator is not accepted
                // regardless of the user's locale.
                m_trigDelay.Value = Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
        }

        public bool TrigDelayState
        {
            get
            {
                return m_trigDelayState.Value;
            }
            set
            {
                m_trigDelayState.Value = value;
                // The setup panel's delay softkey is updated directly from the new state; this
                // casts the current panel context, so it assumes FmtTriggerSetupPanelInfo is the
                // active panel.
                TriggerDelaySoftkeyState(m_trigDelayState.Value);
            }
        }

        public string AcqsPerTrigger
        {
            get
            {
                return m_acqsPerTrigger.FormattedValue;
            }
            set
            {
                // Convert.ToInt16 throws OverflowException above 32767 and FormatException on
                // non-numeric text; the result is widened to int for the parameter.
                int temp = Convert.ToInt16(value, CultureInfo.InvariantCulture);
                m_acqsPerTrigger.Value = temp;
            }
        }

        public string TotalTime
        {
            get
            {
                return m_totalTime.FormattedValue;
            }
            set
            {
                m_totalTime.Value = Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
        }

        // The level trigger source is presented to the user as "Level",
        // the others are by their respective names.
        public string Trigger
        {
            get
            {
                if (!m_trigger.Value.Equals(TriggerSource.Level))
                    return m_trigger.Value.ToString();
                else
                    return "Level";
            }
            set
            {
                // The Level case is checked inside the loop, so when value is "Level" the
                // parameter is assigned once per enum member, always with the same value.
                foreach (TriggerSource item in Enum.GetValues(typeof(TriggerSource)))
                {
                    if (value.CompareTo(item.ToString()) == 0)
                    {
                        if (m_trigger != null)
                                m_trigger.Value = item;
                    }
                    else if (value == "Level")
                    {
                        if (m_trigger != null)
                            m_trigger.Value = TriggerSource.Level;
                    }
                }
            }
        }

        public string TimeCriteria
        {
            get
            {
                // If m_timeCriteria is null then this property is not relevent, it will never be called.
                // however We have to return something in this case and an empty string seems the most inoffensive.
                if (m_timeCriteria == null)
                    return string.Empty;

                return EnumUtils.GetGuiName((TimeQualifiedCriteria)m_timeCriteria.Value, null);
            }
            set
            {
                if (value != null)
                {
                    foreach (TimeQualifiedCriteria item in Enum.GetValues(typeof(TimeQualifiedCriteria)))
                    {
                        string guiName = EnumUtils.GetGuiName(item, null);
                        // Disabled criteria are refused silently, and an unmatched string leaves
                        // the parameter unchanged.
                        if ((value.CompareTo(guiName) == 0) && (m_timeCriteria != null) && (m_timeCriteria.GetEnumMemberInfo(item).Enabled))
                        {
                            m_timeCriteria.Value = item;
                        }
                    }
                }
            }
        }

        public string Time1
        {
            get
            {
                // Time1 and Time2 exist only with TQT support; the getters guard against null, but
                // the setters do not and assume the parameter was connected.
                if (m_time1 == null)
                    return string.Empty;

                return m_time1.FormattedValue;
            }
            set
            {
                m_time1.Value = Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
        }

        public string Time2
        {
            get
            {
                if (m_time2 == null)
                    return string.Empty;

                return m_time2.FormattedValue;
            }
            set
            {
                m_time2.Value = Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
        }

        public string XOffset
        {
            get
            {
                // The array is indexed by the current mask type's numeric value, so the offset
                // shown always belongs to the selected mask; MaskTypeValueChanged re-raises
                // XOffset, YOffset and MaskName for that reason.
                return m_xOffset[(int)m_maskType.Value].FormattedValue;
            }
            set
            {
                m_xOffset[(int)m_maskType.Value].Value = Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
        }

        public string YOffset
        {
            get
            {
                return m_yOffset[(int)m_maskType.Value].FormattedValue;
            }
            set
            {
                m_yOffset[(int)m_maskType.Value].Value = Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
        }

        public string MaskName
        {
            get
            {
                return m_fmtMaskName[(int)m_maskType.Value].Value;
            }
            set
            {
                m_fmtMaskName[(int)m_maskType.Value].Value = value;
            }
        }

        public bool XRelative
        {
            get
            {
                return m_xRelative.Value;
            }
            set
            {
                m_xRelative.Value = value;
            }
        }

        public bool YRelative
        {
            get
            {
                return m_yRelative.Value;
            }
            set
            {
                m_yRelative.Value = value;
            }
        }

        #endregion

        public ObservableCollection<string> TriggerCriterias { get; set; }

        public ObservableCollection<string> MaskTypes { get; set; }

        public ObservableCollection<string> TriggerMasks { get; set; }

        public ObservableCollection<string> Triggers { get; set; }

        public ObservableCollection<string> TimeCriterias { get; set; }

        /// <summary>
        /// Controls the visibility of the TQT controls in the ListView
        /// </summary>
        public System.Windows.Visibility TqtVisible { get; set; }

        /// <summary>
        /// The view model starts empty of parameters: every bound property except the TQT ones
        /// dereferences parameters that are fetched only in ConnectEvents, so FmtVmData must be set
        /// and ConnectEvents called before the view binds or reads any property.
        /// </summary>
        public FmtViewModel(MeasurementViewContainer view)
        {
            m_parentView = view;

            m_dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;

            TriggerCriterias = new ObservableCollection<string>();
            foreach (FmtMaskTrigCriteria item in Enum.GetValues(typeof(FmtMaskTrigCriteria)))
            {
                TriggerCriterias.Add(EnumUtils.GetGuiName(item, null));
            }

            MaskTypes = new ObservableCollection<string>();
            foreach (FmtMaskType item in Enum.GetValues(typeof(FmtMaskType)))
            {
                MaskTypes.Add(EnumUtils.GetGuiName(item, null));
            }

            TriggerMasks = new ObservableCollection<string>();
            foreach (FmtTriggerMask item in Enum.GetValues(typeof(FmtTriggerMask)))
            {
                TriggerMasks.Add(item.ToString());
            }

            Triggers = new ObservableCollection<string>();
            foreach (TriggerSource item in Enum.GetValues(typeof(TriggerSource)))
            {
                // Only these sources are offered in the view; any other current source is still
                // shown by its name in the getter but cannot be picked from the list.
                if (item.Equals(TriggerSource.Immediate) ||
                    item.Equals(TriggerSource.Pod1) ||
                    item.Equals(TriggerSource.Pod2) ||
                    item.Equals(TriggerSource.Pod3) ||
                    item.Equals(TriggerSource.RfBurst) ||
                    item.Equals(TriggerSource.VideoWidth) ||
                    item.Equals(TriggerSource.XAxisEngage))
                    Triggers.Add(item.ToString());
                else if (item.Equals(TriggerSource.Level))
                    Triggers.Add("Level");
            }

            TimeCriterias = new ObservableCollection<string>();

            // TqtVisible ends up Hidden here and becomes Visible only in ConnectEvents when the
            // platform reports TQT support; it raises no change notification, so it has to be
            // settled before the view reads it.
            TqtVisible = Visibility.Visible;
            TqtVisible = Visibility.Hidden;
        }

        // When the window is open, connect the SCPI parameters to event handlers
        public void ConnectEvents()
        {
            // The fields below are replaced on every connect; DisconnectEvents has to detach from
            // these same instances, so the dictionary must still hold the same parameter objects
            // when the window closes.
            m_fmtViewState = m_data.SafeGet<IBooleanParameter>("FmtViewState");

            m_maskType = m_data.SafeGet<IEnumParameter>("FmtMaskType");
            m_maskType.AfterValueChanged += MaskTypeValueChanged;

            m_triggerCriteria = m_data.SafeGet<IEnumParameter>("FmtTriggerCriteria");
            m_triggerCriteria.AfterValueChanged += TriggerCriteriaValueChanged;

            m_triggerMask = m_data.SafeGet<IEnumParameter>("FmtTriggerMask");
            m_triggerMask.AfterValueChanged += MaskTriggerValueChanged;

            m_trigDelay = m_data.SafeGet<ITimeParameter>("FmtTriggerDelay");
            m_trigDelay.AfterValueChanged += TrigDelayValueChanged;

            m_trigDelayState = m_data.SafeGet<IBooleanParameter>("FmtTriggerDelayState");
            m_trigDelayState.AfterValueChanged += TrigDelayStateValueChanged;

            m_acqsPerTrigger = m_data.SafeGet<IIntParameter>("FmtAcqPerTrigger");
            m_acqsPerTrigger.AfterValueChanged += AcqsPerTriggerValueChanged;

            m_totalTime = m_data.SafeGet<ITimeParameter>("FmtTotalTime");
            m_totalTime.AfterValueChanged += TotalTimeValueChanged;

            m_trigger = m_data.SafeGet<IEnumParameter>("TriggerSource");
            m_trigger.AfterValueChanged += TriggerValueChanged;

            m_xOffset = m_data.SafeGet<ITimeFreqParameterArray>("FmtXOffsets");
            // Only the Upper and Lower elements are subscribed; any other mask type index would
            // get no change notifications for its offsets or name.
            m_xOffset[(int)FmtMaskType.Upper].AfterValueChanged += XOffsetUpperValueChanged;
            m_xOffset[(int)FmtMaskType.Lower].AfterValueChanged += XOffsetLowerValueChanged;

            m_yOffset = m_data.SafeGet<IRelativeAmplitudeParameterArray>("FmtYOffsets");
            m_yOffset[(int)FmtMaskType.Upper].AfterValueChanged += YOffsetUpperValueChanged;
            m_yOffset[(int)FmtMaskType.Lower].AfterValueChanged += YOffsetLowerValueChanged;

            m_fmtMaskName = m_data.SafeGet<IStringParameterArray>("FmtMaskNames");
            m_fmtMaskName[(int)FmtMaskType.Upper].AfterValueChanged += FmtMaskNameUpperValueChanged;
            m_fmtMaskName[(int)FmtMaskType.Lower].AfterValueChanged += FmtMaskNameLowerValueChanged;

            m_xRelative = m_data.SafeGet<IBooleanParameter>("FmtRelToCF");
            m_xRelative.AfterValueChanged += XRelativeValueChanged;

            m_yRelative = m_data.SafeGet<IBooleanParameter>("FmtRelToRL");
            m_yRelative.AfterValueChanged += YRelativeValueChanged;

            //Check if TQT is NOT supported, skip the rest if false
            Hashtable platformDatabase = m_data.SafeGet<Hashtable>("PlatformDatabase");

            // The same availability test is repeated in DisconnectEvents; both must agree, or the
            // TQT handlers would be detached from null fields or left attached.
            if (platformDatabase.ContainsKey("FmtTqtAvailable") && platformDatabase.SafeGet<bool>("FmtTqtAvailable"))
            {
                // Time Criteria Enum
                // We could check the state of the FMT_TQT_Enabled parameter here, but instead we
                // add the values and update the display when that parameter enabled state changes
                TimeCriterias.Clear();
                foreach (TimeQualifiedCriteria item in Enum.GetValues(typeof(TimeQualifiedCriteria)))
                {
                    TimeCriterias.Add(EnumUtils.GetGuiName(item, null));
                }

                // The following parmameters only exist if TQT is supported
                m_timeCriteria = m_data.SafeGet<IEnumParameter>("FmtTqtCriteria");

                m_timeCriteria.AfterValueChanged += TimeCriteriaAfterValueChanged;
                foreach (TimeQualifiedCriteria item in Enum.GetValues(typeof(TimeQualifiedCriteria)))
                {
                    // Each criterion's enabled state is watched separately so the drop-down list
                    // can follow the instrument as criteria are enabled or disabled.
                    m_timeCriteria.GetEnumMemberInfo(item).EnabledChanged += TimeCriteriaEnabledChanged;
                }

                m_time1 = m_data.SafeGet<ITimeParameter>("FmtTqtTimeDuration1");
                m_time1.AfterValueChanged += Time1AfterValueChanged;

                m_time2 = m_data.SafeGet<ITimeParameter>("FmtTqtTimeDuration2");
                m_time2.AfterValueChanged += Time2AfterValueChanged;

                TqtVisible = Visibility.Visible;
            }
        }

        // When the window is closed, disconnect the SCPI parameters from event handlers
        public void DisconnectEvents()
        {
            m_maskType.AfterValueChanged -= MaskTypeValueChanged;
            m_triggerCriteria.AfterValueChanged -= TriggerCriteriaValueChanged;
            m_triggerMask.AfterValueChanged -= MaskTriggerValueChanged;
            m_trigDelay.AfterValueChanged -= TrigDelayValueChanged;
            m_trigDelayState.AfterValueChanged -= TrigDelayStateValueChanged;
            m_acqsPerTrigger.AfterValueChanged -= AcqsPerTriggerValueChanged;
            m_totalTime.AfterValueChanged -= TotalTimeValueChanged;
            m_trigger.AfterValueChanged -= TriggerValueChanged;
            m_xOffset[(int)FmtMaskType.Upper].AfterValueChanged -= XOffsetUpperValueChanged;
            m_xOffset[(int)FmtMaskType.Lower].AfterValueChanged -= XOffsetLowerValueChanged;
            m_yOffset[(int)FmtMaskType.Upper].AfterValueChanged -= YOffsetUpperValueChanged;
            m_yOffset[(int)FmtMaskType.Lower].AfterValueChanged -= YOffsetLowerValueChanged;
            m_fmtMaskName[(int)FmtMaskType.Upper].AfterValueChanged -= FmtMaskNameUpperValueChanged;
            m_fmtMaskName[(int)FmtMaskType.Lower].AfterValueChanged -= FmtMaskNameLowerValueChanged;
            m_xRelative.AfterValueChanged -= XRelativeValueChanged;
            m_yRelative.AfterValueChanged -= YRelativeValueChanged;

            Hashtable platformDatabase = m_data.SafeGet<Hashtable>("PlatformDatabase");
            if (platformDatabase.ContainsKey("FmtTqtAvailable") && platformDatabase.SafeGet<bool>("FmtTqtAvailable"))
            {
                m_timeCriteria.AfterValueChanged -= TimeCriteriaAfterValueChanged;
                foreach (TimeQualifiedCriteria item in Enum.GetValues(typeof(TimeQualifiedCriteria)))
                {
                    m_timeCriteria.GetEnumMemberInfo(item).EnabledChanged -= TimeCriteriaEnabledChanged;
                }

                m_time1.AfterValueChanged -= Time1AfterValueChanged;
                m_time2.AfterValueChanged -= Time2AfterValueChanged;
            }
        }
        #region Paramter Events

        private void MaskTypeValueChanged(object sender, EventArgs e)
        {
            // Notify property changed on MaskType
            NotifyPropertyChanged("MaskType");
            NotifyPropertyChanged("XOffset");
            NotifyPropertyChanged("YOffset");
            NotifyPropertyChanged("MaskName");
        }

        private void TriggerCriteriaValueChanged(object sender, EventArgs e)
        {
            // Notify property changed on TriggerCriteria
            NotifyPropertyChanged("TriggerCriteria");
        }

        private void MaskTriggerValueChanged(object sender, EventArgs e)
        {
            // Notify property changed on TriggerMask
            NotifyPropertyChanged("TriggerMask");
        }

        private void TrigDelayValueChanged(object sender, EventArgs e)
        {
            // Notify property changed on TrigDelay
            NotifyPropertyChanged("TrigDelay");
        }

        private void TrigDelayStateValueChanged(object sender, EventArgs e)
        {
            // Notify property changed on TrigDelayState
            NotifyPropertyChanged("TrigDelayState");
        }

        private void AcqsPerTriggerValueChanged(object sender, EventArgs e)
        {
            // Notify property changed on AcqsPerTrigger
            NotifyPropertyChanged("AcqsPerTrigger");
        }

        private void TotalTimeValueChanged(object sender, EventArgs e)
        {
            // Notify property changed on TotalTime
            NotifyPropertyChanged("TotalTime");
        }

        private void TriggerValueChanged(object sender, EventArgs e)
        {
            // Notify property changed on Trigger
            NotifyPropertyChanged("Trigger");
        }

        // This function is called to update a list of TimeCriterias that should be visible and 
        // get their name out of the hashtable.
        private void UpdateTimeCriteriaList()
        {
            // Remove any or all the TimeCriterias that should not be visible.
            foreach (TimeQualifiedCriteria item in Enum.GetValues(typeof(TimeQualifiedCriteria)))
            {
                // Each entry is removed and then re-added only if enabled, so the list never holds
                // duplicates, though enabled items move to the end in enumeration order rather
                // than keeping their original position.
                string timeCriteria = EnumUtils.GetGuiName(item, null);
                if (TimeCriterias.Contains(timeCriteria))
                {
                    TimeCriterias.Remove(timeCriteria);
                }
                
                if (m_timeCriteria.GetEnumMemberInfo(item).Enabled)
                {
                    TimeCriterias.Add(timeCriteria);
                }
            }
        }

        private void TimeCriteriaAfterValueChanged(object sender, EventArgs e)
        {
            NotifyPropertyChanged("TimeCriteria");
        }

        private void TimeCriteriaEnabledChanged(object sender, EventArgs e)
        {
            // EnabledChanged can arrive on a non-UI thread; TimeCriterias is an
            // ObservableCollection bound to the view, so it may only be changed on the dispatcher
            // thread captured in the constructor. Off that thread the update is queued with
            // BeginInvoke and runs later, not before this handler returns.
            if (m_dispatcher.CheckAccess()) //Return true if calling thread is the thread associated with this Dispatcher
            {
                UpdateTimeCriteriaList();
                NotifyPropertyChanged("TimeCriteria");
            }
            else
            {
                m_dispatcher.BeginInvoke
                (
                    (Action)(() =>
                    {
                        UpdateTimeCriteriaList();
                        NotifyPropertyChanged("TimeCriteria");
                    })
                );
            }
        }

        private void Time1AfterValueChanged(object sender, EventArgs e)
        {
            // Notify property changed on Time1
            NotifyPropertyChanged("Time1");
        }

        private void Time2AfterValueChanged(object sender, EventArgs e)
        {
            // Notify property changed on Time2
            NotifyPropertyChanged("Time2");
        }

        private void XOffsetUpperValueChanged(object sender, EventArgs e)
        {
            // A change to the mask that is not selected is ignored, because the bound XOffset
            // shows only the selected mask's value.
            if ((FmtMaskType)m_maskType.Value == FmtMaskType.Upper)
            {
                // Notify property changed on XOffset
                NotifyPropertyChanged("XOffset");
            }
        }

        private void XOffsetLowerValueChanged(object sender, EventArgs e)
        {
            if ((FmtMaskType)m_maskType.Value == FmtMaskType.Lower)
            {
                // Notify property changed on XOffset
                NotifyPropertyChanged("XOffset");
            }
        }

        private void YOffsetUpperValueChanged(object sender, EventArgs e)
        {
            if ((FmtMaskType)m_maskType.Value == FmtMaskType.Upper)
            {
                // Notify property changed on YOffset
                NotifyPropertyChanged("YOffset");
            }
        }

        private void YOffsetLowerValueChanged(object sender, EventArgs e)
        {
            if ((FmtMaskType)m_maskType.Value == FmtMaskType.Lower)
            {
                // Notify property changed on YOffset
                NotifyPropertyChanged("YOffset");
            }
        }

        private void FmtMaskNameUpperValueChanged(object sender, EventArgs e)
        {
            if ((FmtMaskType)m_maskType.Value == FmtMaskType.Upper)
            {
                // Notify property changed on MaskName
                NotifyPropertyChanged("MaskName");
            }
        }

        private void FmtMaskNameLowerValueChanged(object sender, EventArgs e)
        {
            if ((FmtMaskType)m_maskType.Value == FmtMaskType.Lower)
            {
                // Notify property changed on MaskName
                NotifyPropertyChanged("MaskName");
            }
        }

        private void XRelativeValueChanged(object sender, EventArgs e)
        {
            // Notify property changed on XRelative
            NotifyPropertyChanged("XRelative");
        }

        private void YRelativeValueChanged(object sender, EventArgs e)
        {
            // Notify property changed on YRelative
            NotifyPropertyChanged("YRelative");
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A handler is raised on whatever thread raised the parameter event; only the TimeCriteria
        /// enabled path is marshalled to the dispatcher.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        /// <summary>
        /// Activate FMT Trigger Panel Info
        /// </summary>
        /// <param name="pageTwo"></param>
        public void ActivateFmtTriggerPanel(bool pageTwo)
        {
            FmtTriggerPanelInfo panel = GetFmtPanelInfo();
            if (pageTwo)
            {
                panel.SelectPageTwo();
            }
        }

        /// <summary>
        /// Activate the Trigger Setup panel
        /// </summary>
        public void ActivateTriggerSetupPanel()
        {
            m_parentView.PanelBase.SetContext(new SoftPanelActivationInfo(
                    typeof(FmtTriggerSetupPanelInfo)));
        }

        /// <summary>
        /// Activate the Time Criteria Panel (Both, Sustain or Interval)
        /// </summary>
        public void ActivateTimeCriteriaPanel()
        {
            // When pushing the time criteria button, we can do everything we want here to call 
            // the FmtTriggerSetupPanelInfo base class's ActivateTimeCriteriaPanel().  But because the UI 
            // property binding interface cannot activate a given panel, we have to do this for now, 
            // to activate the panel.  Directly.  Good times.  And of course we do it at a higher abstraction 
            // level than the base class.
            m_parentView.PanelBase.SetContext(new SoftPanelActivationInfo(
                    typeof(FmtTriggerSetupPanelInfo)));
            // The setup panel is activated first so the criteria panel opens on top of it; it
            // receives the data dictionary and the name of the TQT criteria parameter it edits.
            m_parentView.PanelBase.SetContext(new SoftPanelActivationInfo(
                typeof(TimeQualifiedCriteriaPanelInfo),
                new object[] { m_data, "FmtTqtCriteria" }));
        }

        /// <summary>
        /// Activate the MaskSetupPanel to view/edit FMT
        /// </summary>
        public void ActivateMaskSetupPanel()
        {
            // When pushing the MaskSetup button, we can do everything we want 
            // here to call the FmtTriggerSetupPanelInfo base class's 
            // ActivateFmtTriggerSetupPanel().  But because the UI property
            // bining inferface cannot activate a given panel, we have to do this 
            // for now, to activate this panel directly. 
            m_parentView.PanelBase.SetContext(new SoftPanelActivationInfo(
                typeof(FmtMaskSetupPanelInfo), new object[] { m_data, m_parentView }));
        }

        public void BuildMaskFromTrace(EventArgs e)
        {
            // The mask setup panel must be the current context before the cast below; the button
            // event is then forwarded to that panel.
            m_parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FmtMaskSetupPanelInfo), new object[] { m_data, m_parentView }));

            FmtMaskSetupPanelInfo panel = (FmtMaskSetupPanelInfo)m_parentView.PanelBase.CurrentContextInfo;

            panel.BuildFromTraceClickEvent(e);
        }

        public void ImportTraceFromFile(EventArgs e)
        {
            m_parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FmtMaskSetupPanelInfo),
                                                    new object[] { m_data, m_parentView }));

            FmtMaskSetupPanelInfo panel = (FmtMaskSetupPanelInfo)m_parentView.PanelBase.CurrentContextInfo;

            panel.ImportTraceClickEvent(e);
        }

        public void ExportTraceFromFile(EventArgs e)
        {
            m_parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FmtMaskSetupPanelInfo),
                                                    new object[] { m_data, m_parentView }));

            FmtMaskSetupPanelInfo panel = (FmtMaskSetupPanelInfo)m_parentView.PanelBase.CurrentContextInfo;

            panel.ExportTraceClickEvent(e);
        }

        /// <summary>
        /// Activate the TriggerCriteriaPanel to view/edit FMT Trigger Criteria
        /// </summary>
        public void ActivateTriggerCriteriaPanel()
        {
            // When pushing the Trigger Criteria button, we can do everything we want 
            // here to call the FmtTriggerSetupPanelInfo base class's 
            // ActivateTriggerCriteriaPanel().  But because the UI property
            // bining inferface cannot activate a given panel, we have to do this 
            // for now, to activate this panel directly. 
            m_parentView.PanelBase.SetContext(new SoftPanelActivationInfo(
                    typeof(FmtTriggerSetupPanelInfo)));
            // Same two-step activation: the setup panel first, then the criteria panel over it.
            m_parentView.PanelBase.SetContext(new SoftPanelActivationInfo(
                typeof(FmtTriggerCriteriaPanelInfo)));
        }
        /// <summary>
        /// Activate the TriggerMaskPanel to view/edit FMT Trigger Mask
        /// </summary>
        public void ActivateTriggerMaskPanel()
        {
            // When pushing the Trigger Mask button, we can do everything we want 
            // here to call the FmtTriggerSetupPanelInfo base class's 
            // ActivateTriggerMaskPanel().  But because the UI property
            // bining inferface cannot activate a given panel, we have to do this 
            // for now, to activate this panel directly. 
            m_parentView.PanelBase.SetContext(new SoftPanelActivationInfo(
                    typeof(FmtTriggerSetupPanelInfo)));
            // Same two-step activation: the setup panel first, then the mask panel over it.
            m_parentView.PanelBase.SetContext(new SoftPanelActivationInfo(
                typeof(FmtTriggerMaskPanelInfo)));
        }

        /// <summary>
        /// Activate the Trigger Setup panel
        /// </summary>
        public void ActivateTriggerSetupPanel(bool isTrigDelay)
        {
            //because the activation of the softkeypanel has to be done 
            //no matter what we just directly call the panel here and don't 
            //use the function from the base class of the panel not to exchange
            //the main panel but onlt to activate a new one
            m_parentView.PanelBase.SetContext(new SoftPanelActivationInfo(
                    typeof(FmtTriggerSetupPanelInfo)));

            // SetContext above makes this panel the current context, so the cast relies on that
            // order.
            FmtTriggerSetupPanelInfo panel = (FmtTriggerSetupPanelInfo)m_parentView.PanelBase.CurrentContextInfo;
            //Activate trigger delay softkey
            if (isTrigDelay)
            {
                panel.SelectTriggerDelaySoftkey();
            }
            //Activate acq per trigger softkey
            else
            {
                panel.SelectAcqPerTriggerSoftkey();
            }
        }

        /// <summary>
        /// Activate the Trigger Setup panel for Time 1
        /// </summary>
        public void ActivateTriggerSetupPanelforTime1()
        {
            //because the activation of the softkeypanel has to be done 
            //no matter what we just directly call the panel here and don't 
            //use the function from the base class of the panel not to exchange
            //the main panel but onlt to activate a new one
            m_parentView.PanelBase.SetContext(new SoftPanelActivationInfo(
                    typeof(FmtTriggerSetupPanelInfo)));

            FmtTriggerSetupPanelInfo panel = (FmtTriggerSetupPanelInfo)m_parentView.PanelBase.CurrentContextInfo;

            panel.SelectTime1Softkey();
        }

        /// <summary>
        /// Activate the Trigger Setup panel for Time 2
        /// </summary>
        public void ActivateTriggerSetupPanelforTime2()
        {
            //because the activation of the softkeypanel has to be done 
            //no matter what we just directly call the panel here and don't 
            //use the function from the base class of the panel not to exchange
            //the main panel but onlt to activate a new one
            m_parentView.PanelBase.SetContext(new SoftPanelActivationInfo(
                    typeof(FmtTriggerSetupPanelInfo)));

            FmtTriggerSetupPanelInfo panel = (FmtTriggerSetupPanelInfo)m_parentView.PanelBase.CurrentContextInfo;

            panel.SelectTime2Softkey();
        }
        /// <summary>
        /// The cast throws InvalidCastException if another panel is the current context.
        /// </summary>
        public void TriggerDelaySoftkeyState(bool state)
        {
            FmtTriggerSetupPanelInfo panel = (FmtTriggerSetupPanelInfo)m_parentView.PanelBase.CurrentContextInfo;

            panel.TriggerDelaySoftkeyState(state);
        }
        /// <summary>
        /// Activate the Trigger panel
        /// </summary>
        public void ActivateTriggerPanel()
        {
        }

        /// <summary>
        /// Activate the FmtOffset panel for X or Y
        /// </summary>
        /// <param name="isY">true for Y; false for X</param>
        public void ActivateOffsetPanel(bool isY)
        {
            m_parentView.PanelBase.SetContext(new SoftPanelActivationInfo(
                typeof(FmtOffsetPanelInfo)));

            // Only the Y softkey is selected explicitly; for X the panel keeps whichever softkey
            // it selects by default.
            FmtOffsetPanelInfo panel = (FmtOffsetPanelInfo)m_parentView.PanelBase.CurrentContextInfo;

            if (isY)
            {
                panel.SelectOffsetYSoftkey();
            }
        }

        /// <summary>
        /// Method to apply FMT Offsets and close the window
        /// </summary>
        public void ApplyOffsets()
        {
            m_parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FmtOffsetPanelInfo)));
            FmtOffsetPanelInfo panel = (FmtOffsetPanelInfo)m_parentView.PanelBase.CurrentContextInfo;
            // This view model is passed as the sender, with no event arguments.
            panel.ApplyOffsets(this, null);
        }

        public void AddPoint(EventArgs e)
        {
            FmtTriggerPanelInfo panel = GetFmtPanelInfo();
            panel.AddMaskPoint(e);
        }

        public void DeletePoint(EventArgs e)
        {
            FmtTriggerPanelInfo panel = GetFmtPanelInfo();
            panel.DeleteMaskPoint(e);
        }

        public void NewMask(bool pageTwo, EventArgs e)
        {
            FmtTriggerPanelInfo panel = GetFmtPanelInfo();
            if (pageTwo)
            {
                panel.SelectPageTwo();
            }
            panel.NewMaskClickEvent(e);
        }

        public void DeleteMask(bool pageTwo, EventArgs e)
        {
            FmtTriggerPanelInfo panel = GetFmtPanelInfo();
            if (pageTwo)
            {
                panel.SelectPageTwo();
            }
            panel.DeleteMaskClickEvent(e);
        }

        public void DeleteAllMasks(bool pageTwo, EventArgs e)
        {
            FmtTriggerPanelInfo panel = GetFmtPanelInfo();
            if (pageTwo)
            {
                panel.SelectPageTwo();
            }
            panel.DeleteAllMaskClickEvent(e);
        }

        public void ExitEditor()
        {
            // The view state is cleared before the trigger source is forced to Immediate and the
            // previous panel is restored.
            m_fmtViewState.Value = false;

            // make sure the triggersource is immediate when in FMT view
            m_trigger.Value = TriggerSource.Immediate;

            FmtTriggerPanelInfo panel = GetFmtPanelInfo();

            panel.ActivatePreviousSoftPanelInfo();
        }

        /// <summary>
        /// The trigger panel is re-created on each call and gets its axis names from the currently
        /// selected mask type, so every mask action works on the selected mask.
        /// </summary>
        private FmtTriggerPanelInfo GetFmtPanelInfo()
        {
            TableEditorControl tableEditorCrtl = m_data.SafeGet<TableEditorControl>("FmtTableEditorControl");
            IListParameterArray fmtAbsFreqValues = m_data.SafeGet<IListParameterArray>("FmtAbsFreqValues");
            IListParameterArray fmtAbsAmplValues = m_data.SafeGet<IListParameterArray>("FmtAbsAmplValues");
            // The mask type is read fresh from the dictionary instead of from m_maskType, so this
            // works even before ConnectEvents has run.
            IEnumParameter maskType = m_data.SafeGet<IEnumParameter>("FmtMaskType");

            m_parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FmtTriggerPanelInfo),
                                                    new object[] { m_fmtViewState, 
                                                                    tableEditorCrtl,
                                                                    fmtAbsFreqValues[(int)maskType.Value].DisplayName, 
                                                                    fmtAbsAmplValues[(int)maskType.Value].DisplayName, 
                                                                    "FMT Setup", 
                                                                    m_parentView }));

            FmtTriggerPanelInfo panel = (FmtTriggerPanelInfo)m_parentView.PanelBase.CurrentContextInfo;

            return panel;
        }
    }
}
