/*
 * A soft panel with Off, Low Band and Full Range keys that both sets and mirrors two shared
 * data-dictionary parameters: the "Internal Preamp" boolean and the "Internal Preamp Band" enum. A
 * key click writes the parameters. Their AfterValueChanged events then run preamp_ValueChanged and
 * preampBand_ValueChanged, which post work to the UI thread and mark the matching key with
 * StateThree and the others with StateZero. Handlers are attached when the panel's context becomes
 * active and removed when it becomes inactive. Activation also decides whether the Full key joins
 * the one-of-N group, depending on whether a highband preamp exists.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Resources;
using System.ComponentModel;

using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.AppCommon;
using Agilent.SA.InstConfInterfaces;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using System.Collections.Generic;
using System.Drawing;

namespace Agilent.SA.Measurements
{
    [DesignerCategory("")]
    public class InternalPreampPanel : SoftPanel
    {
        /// <summary>
        /// One-of-N group handed to the base as OneOfNButtonList; it starts with Off and Low, and
        /// OnActiveContext adds or removes Full on every activation.
        /// </summary>
        private OneOfNButtonCollection m_ButtonCollection;

        private OneOfNSelectionButton m_OffButton;

        public OneOfNSelectionButton OffButton
        {
            get { return m_OffButton; }
        }

        private OneOfNSelectionButton m_LowButton;

        public OneOfNSelectionButton LowButton
        {
            get { return m_LowButton; }
        }

        private OneOfNSelectionButton m_FullButton;

        public OneOfNSelectionButton FullButton
        {
            get { return m_FullButton; }
        }

        private System.ComponentModel.IContainer components;

        #region Constructor
        // ---------------------------------------------------------------------
        public InternalPreampPanel(IDataDictionary data)
            : base(data)
        {
            // The assert checks only that the table exists; the unboxing casts below throw if
            // "PreampMaxFreq" or "PreampLowBandMaxFreq" is missing or not a boxed double.
            Hashtable dBase = data.SafeGet<Hashtable>("PlatformDatabase");
            AssertUtil.DebugAssert("InternalPreampPanel", dBase != null);
            // Must run before any button property is set, because it is what creates the three
            // buttons.
            InitializeComponent();
            double maxFreq = (double)dBase["PreampMaxFreq"];
            IFrequencyParameter freqParam = new FrequencyParameter();
            freqParam.FormatString = "{0:A4}Hz";
            freqParam.Value = maxFreq;
            freqParam.SaveRecallType = ParameterSaveRecallType.Ignore;
            // Replaces the designer placeholder text: Full shows the top preamp frequency in
            // square brackets with A4 formatting, Low shows the low-band limit in parentheses with
            // A3 formatting.
            m_FullButton.SupplementalText = "[" + freqParam.ToString() + "]";

            maxFreq = (double)dBase["PreampLowBandMaxFreq"];
            IFrequencyParameter freqParam1 = new FrequencyParameter();
            freqParam1.FormatString = "{0:A3}Hz";
            freqParam1.Value = maxFreq;
            m_LowButton.SupplementalText = "(" + freqParam1.ToString() + ")";

            // Current and previous context activations share one handler pair, so subscription and
            // key refresh happen whichever event fires.
            this.ActiveContext += OnActiveContext;
            this.ActivePreviousContext += OnActiveContext;
            this.InActiveContext += OnInactiveContext;
            this.InActivePreviousContext += OnInactiveContext;

            // Full is deliberately left out here; OnActiveContext adds it only when a highband
            // preamp exists.
            m_ButtonCollection = new OneOfNButtonCollection();
            m_ButtonCollection.Add(m_OffButton);
            m_ButtonCollection.Add(m_LowButton);

            // Tags 1 to 3 identify the keys; no code in this panel reads them.
            m_OffButton.ButtonData = 1;
            m_LowButton.ButtonData = 2;
            m_FullButton.ButtonData = 3;

            this.OneOfNButtonList = m_ButtonCollection;

            // Delegates run in the order they are added, so each click writes the preamp
            // parameters before SoftPanelUtilities.UpdateSelection runs.
            m_OffButton.Click += m_OffButton_Click;
            m_OffButton.Click += SoftPanelUtilities.UpdateSelection;
            m_LowButton.Click += m_LowButton_Click;
            m_LowButton.Click += SoftPanelUtilities.UpdateSelection;
            m_FullButton.Click += m_FullButton_Click;
            m_FullButton.Click += SoftPanelUtilities.UpdateSelection;

            #region Help Key
            this.HelpContext = 3036;
            m_OffButton.HelpContext = 3038;
            m_LowButton.HelpContext = 3039;
            m_FullButton.HelpContext = 3040;
            #endregion
        }
        #endregion

        #region Disposal Support
        // ---------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // Detaches exactly the handlers the constructor attached; the parameter
                // AfterValueChanged handlers are removed only by OnInactiveContext.
                this.ActiveContext -= OnActiveContext;
                this.ActivePreviousContext -= OnActiveContext;
                this.InActiveContext -= OnInactiveContext;
                this.InActivePreviousContext -= OnInactiveContext;

                m_OffButton.Click -= m_OffButton_Click;
                m_OffButton.Click -= SoftPanelUtilities.UpdateSelection;
                m_LowButton.Click -= m_LowButton_Click;
                m_LowButton.Click -= SoftPanelUtilities.UpdateSelection;
                m_FullButton.Click -= m_FullButton_Click;
                m_FullButton.Click -= SoftPanelUtilities.UpdateSelection;
            }

            base.Dispose(disposing);
        }
        #endregion //Disposal Support

        #region Initialize Panel
        /// <summary>
        /// Designer-style setup that stacks the keys at y = 40, 135 and 230 with placeholder texts;
        /// the constructor overwrites the supplemental texts afterwards.
        /// </summary>
        void InitializeComponent()
        {
            this.m_OffButton = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_LowButton = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_FullButton = new Agilent.SA.AppCommon.OneOfNSelectionButton();

            this.SuspendLayout();

            //
            // m_OffButton
            //
            this.m_OffButton.BoolEnabled = false;
            this.m_OffButton.BoolValue = false;
            this.m_OffButton.DataEnabled = false;
            this.m_OffButton.DataText = "DataText";
            this.m_OffButton.EnumEnabled = false;
            this.m_OffButton.EnumValue = null;
            this.m_OffButton.HelpContext = -1;
            this.m_OffButton.Hint = "";
            this.m_OffButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.StateZero;
            this.m_OffButton.LabelText1 = "Off";
            this.m_OffButton.Location = new System.Drawing.Point(1, 40);
            this.m_OffButton.Name = "m_OffButton";
            this.m_OffButton.SelectedBooleanParameter = null;
            this.m_OffButton.SelectedDataParameter = null;
            this.m_OffButton.SelectedEnumParameter = null;
            this.m_OffButton.SelectedKeyState = false;
            this.m_OffButton.SupplementalText = "(Supplemental)";
            this.m_OffButton.SupplementalText2 = "(Supplemental2)";
            this.m_OffButton.TabIndex = 3;
            this.m_OffButton.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_OffButton.UserEnabled = false;

            //
            // m_LowButton
            //
            this.m_LowButton.BoolEnabled = false;
            this.m_LowButton.BoolValue = false;
            this.m_LowButton.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.IndicationStep;
            this.m_LowButton.DataEnabled = false;
            this.m_LowButton.DataText = "DataText";
            this.m_LowButton.EnumEnabled = false;
            this.m_LowButton.EnumValue = null;
            this.m_LowButton.HelpContext = -1;
            this.m_LowButton.Hint = "";
            this.m_LowButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.StateZero;
            this.m_LowButton.LabelText1 = "Low Band";
            this.m_LowButton.Location = new System.Drawing.Point(1, 135);
            this.m_LowButton.Name = "m_LowButton";
            this.m_LowButton.Position = Agilent.SA.AppCommon.SoftKeyPosition.Middle;
            this.m_LowButton.SelectedBooleanParameter = null;
            this.m_LowButton.SelectedDataParameter = null;
            this.m_LowButton.SelectedEnumParameter = null;
            this.m_LowButton.SelectedKeyState = false;
            this.m_LowButton.SupplementalText = "(3.6 GHz)";
            this.m_LowButton.SupplementalText2 = "(Supplemental2)";
            this.m_LowButton.TabIndex = 2;
            this.m_LowButton.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_LowButton.UserEnabled = false;

            // 
            // m_FullButton
            // 
            this.m_FullButton.BoolEnabled = false;
            this.m_FullButton.BoolValue = false;
            this.m_FullButton.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.IndicationStep;
            this.m_FullButton.DataEnabled = false;
            this.m_FullButton.DataText = "DataText";
            this.m_FullButton.EnumEnabled = false;
            this.m_FullButton.EnumValue = null;
            this.m_FullButton.HelpContext = -1;
            this.m_FullButton.Hint = "";
            this.m_FullButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.StateZero;
            this.m_FullButton.LabelText1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.FullRange;
            this.m_FullButton.Location = new System.Drawing.Point(1, 230);
            this.m_FullButton.Name = "m_FullButton";
            this.m_FullButton.Position = Agilent.SA.AppCommon.SoftKeyPosition.Bottom;
            this.m_FullButton.SelectedBooleanParameter = null;
            this.m_FullButton.SelectedDataParameter = null;
            this.m_FullButton.SelectedEnumParameter = null;
            this.m_FullButton.SelectedKeyState = false;
            this.m_FullButton.SupplementalText = "((Supplemental1)";
            this.m_FullButton.SupplementalText2 = "(Supplemental2)";
            this.m_FullButton.TabIndex = 0;
            this.m_FullButton.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_FullButton.UserEnabled = false;

            this.Controls.Add(this.m_FullButton);
            this.Controls.Add(this.m_LowButton);
            this.Controls.Add(this.m_OffButton);
            this.Name = "MarkerTracePanel";
            this.Size = new System.Drawing.Size(156, 547);
            this.Title = "Internal Preamp";            
            this.ResumeLayout(false);
        }
        #endregion

        #region Support
        private void preamp_ValueChanged(object sender, EventArgs e)
        {
            // Parameter events may come from another thread, so key states are changed only inside
            // the posted delegate.
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                IBooleanParameter preampBoolean = m_data.SafeGet<IBooleanParameter>("Internal Preamp");

                // Preamp off means Off is the selected key, whatever the band holds.
                if (preampBoolean.Value == false)
                {
                    m_OffButton.KeyState = SoftKeyStates.StateThree;
                    m_LowButton.KeyState = SoftKeyStates.StateZero;
                    m_FullButton.KeyState = SoftKeyStates.StateZero;
                }
                else
                {
                    // When the preamp is on, the band decides between Low and Full, so the work is
                    // handed to the band handler; nothing changes if the entry is not an
                    // IEnumParameter.
                    IEnumParameter preampBand = m_data["Internal Preamp Band"] as IEnumParameter;
                    if (preampBand != null)
                        preampBand_ValueChanged(preampBand, EventArgs.Empty);
                }
            });
        }

        private void preampBand_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                IBooleanParameter preampBoolean = m_data.SafeGet<IBooleanParameter>("Internal Preamp");
                IEnumParameter preampBandEnum = m_data.SafeGet<IEnumParameter>("Internal Preamp Band");
                if (preampBoolean != null)
                {
                    if (preampBoolean.Value == true)
                    {
                        // Band 0 selects Low and band 1 selects Full; any other value leaves the
                        // key states as they were.
                        if (preampBandEnum.Value.Equals((PreampBand)0))
                        {
                            m_OffButton.KeyState = SoftKeyStates.StateZero;
                            m_LowButton.KeyState = SoftKeyStates.StateThree;
                            m_FullButton.KeyState = SoftKeyStates.StateZero;
                        }
                        else if (preampBandEnum.Value.Equals((PreampBand)1))
                        {
                            m_OffButton.KeyState = SoftKeyStates.StateZero;
                            m_LowButton.KeyState = SoftKeyStates.StateZero;
                            m_FullButton.KeyState = SoftKeyStates.StateThree;
                        }
                    }
                    else
                    {
                        // Each handler calls the other only from its opposite branch, off here and
                        // on in preamp_ValueChanged, so while the boolean stays the same they
                        // never call each other back and forth.
                        preamp_ValueChanged(preampBoolean, EventArgs.Empty);
                    }
                }
            });

        }

        void m_OffButton_Click(object sender, EventArgs e)
        {
            // Only the boolean is cleared; the band value is left as it was.
            IBooleanParameter preampDisableSetting = m_data["Internal Preamp"] as IBooleanParameter;
            if(preampDisableSetting != null)
                preampDisableSetting.Value = false;
        }

        void m_LowButton_Click(object sender, EventArgs e)
        {
            IBooleanParameter preampDisableSetting = m_data["Internal Preamp"] as IBooleanParameter;
            IEnumParameter preampBandEnum = m_data["Internal Preamp Band"] as IEnumParameter;
            // Both parameters must exist, or the click changes nothing.
            if (preampDisableSetting != null && preampBandEnum != null)
            {
                // The boolean is written before the band, so each write can raise its own
                // AfterValueChanged. Both handlers re-read both parameters, so the key states
                // follow the latest values.
                preampDisableSetting.Value = true;
                preampBandEnum.Value = (PreampBand)0;
            }
        }

        void m_FullButton_Click(object sender, EventArgs e)
        {
            IBooleanParameter preampDisableSetting = m_data["Internal Preamp"] as IBooleanParameter;
            IEnumParameter preampBandEnum = m_data["Internal Preamp Band"] as IEnumParameter;
            if (preampDisableSetting != null && preampBandEnum != null)
            {
                preampDisableSetting.Value = true;
                // Band 1 is the value preampBand_ValueChanged maps to the Full key.
                preampBandEnum.Value = (PreampBand)1;
            }
        }

        /// <summary>
        /// When Context becomes active, show the full range key only if a highband preamp exists and 
        /// set the keystate accordingly. Subscribe to the preamp events so we would get notification when 
        /// the Preamp Boolean or Preamp Band is changed in future.
        /// </summary>
        protected virtual void OnActiveContext(object sender, EventArgs e)
        {
            // Subscribing also syncs the keys right away through the two handlers; the posted
            // block below then rebuilds the group and sets the states again.
            SubscribePreampValueChangeEvent();
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                bool hasHighbandPreamp = PreampBandUtilities.HighbandPreampExists(m_data);
                if (hasHighbandPreamp)
                {
                    // The Contains checks keep repeated activations from adding Full twice or
                    // removing it when absent.
                    if (!m_ButtonCollection.Contains(m_FullButton))
                    {
                        m_ButtonCollection.Add(m_FullButton);
                    }
                }
                else
                {
                    if (m_ButtonCollection.Contains(m_FullButton))
                    {
                        m_ButtonCollection.Remove(m_FullButton);
                    }
                    // Without a highband preamp, Full is both removed from the group and hidden.
                    m_FullButton.Visible = false;
                }

                IEnumParameter preampBandEnum = m_data.SafeGet<IEnumParameter>("Internal Preamp Band");
                IBooleanParameter preampBoolean = m_data.SafeGet<IBooleanParameter>("Internal Preamp");

                // Same mapping as the two handlers, repeated here so the keys are right straight
                // after the group changes; when the preamp is off, the else branch posts the same
                // Off selection again.
                if (preampBoolean.Value == false)
                {
                    m_OffButton.KeyState = SoftKeyStates.StateThree;
                    m_LowButton.KeyState = SoftKeyStates.StateZero;
                    m_FullButton.KeyState = SoftKeyStates.StateZero;
                }
                if (preampBoolean != null)
                {
                    if (preampBoolean.Value == true && preampBandEnum != null)
                    {
                        if (preampBandEnum.Value.Equals((PreampBand)0))
                        {
                            m_OffButton.KeyState = SoftKeyStates.StateZero;
                            m_LowButton.KeyState = SoftKeyStates.StateThree;
                            m_FullButton.KeyState = SoftKeyStates.StateZero;
                        }
                        else if (preampBandEnum.Value.Equals((PreampBand)1))
                        {
                            m_OffButton.KeyState = SoftKeyStates.StateZero;
                            m_LowButton.KeyState = SoftKeyStates.StateZero;
                            m_FullButton.KeyState = SoftKeyStates.StateThree;
                        }
                    }
                    else
                    {
                        preamp_ValueChanged(preampBoolean, EventArgs.Empty);
                    }
                }
            });            
        }

        /// <summary>
        /// When Context becomes inactive, Unsubscribe to the Preamp events.
        /// </summary>
        protected virtual void OnInactiveContext(object sender, EventArgs e)
        {
            // Without this, the parameters keep calling into this panel after its context goes
            // inactive.
            UnsubscribePreampValueChangeEvent();
        }

        /// <summary>
        /// Handlers are attached only for parameters present in m_data. Each attach is followed by
        /// a direct call, so the keys match the current values without waiting for a change. Every
        /// call adds another copy of each handler.
        /// </summary>
        private void SubscribePreampValueChangeEvent()
        {
            if (m_data.Contains("Internal Preamp"))
            {
                IBooleanParameter preampBoolean = m_data.SafeGet<IBooleanParameter>("Internal Preamp");
                preampBoolean.AfterValueChanged += preamp_ValueChanged;
                preamp_ValueChanged(preampBoolean, EventArgs.Empty);
            }

            if (m_data.Contains("Internal Preamp Band"))
            {
                IEnumParameter preampBandEnum = m_data.SafeGet<IEnumParameter>("Internal Preamp Band");
                preampBandEnum.AfterValueChanged += preampBand_ValueChanged;
                preampBand_ValueChanged(preampBandEnum, EventArgs.Empty);
            }

        }

        private void UnsubscribePreampValueChangeEvent()
        {
            // Mirrors SubscribePreampValueChangeEvent; each -= removes one attached copy, and does
            // nothing if none is attached.
            if (m_data.Contains("Internal Preamp"))
            {
                IBooleanParameter preampBoolean = m_data.SafeGet<IBooleanParameter>("Internal Preamp");
                preampBoolean.AfterValueChanged -= preamp_ValueChanged;
            }

            if (m_data.Contains("Internal Preamp Band"))
            {
                IEnumParameter preampBandEnum = m_data.SafeGet<IEnumParameter>("Internal Preamp Band");
                preampBandEnum.AfterValueChanged -= preampBand_ValueChanged;
            }

        }
        #endregion
    }
}
