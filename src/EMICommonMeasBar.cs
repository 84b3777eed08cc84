/*
 * Builds and keeps current an annotation bar for an EMI measurement. Its text cells show the EMC
 * standard, noise correction, preamp, trigger, gain, attenuation, averaging progress, RBW and
 * dwell time, and a detector panel at the top right shows per-trace detectors. The constructor
 * takes the measurement's data dictionary, creates the detector panel, looks up each parameter by
 * key, blanks every cell and then writes the measurement name. A caller must next call
 * InitializeValueChangedEvents, which subscribes a handler to each parameter found and runs it
 * once so the cells show the current values. Every handler queues its cell writes onto the
 * control's thread through ControlsHelper.SafeBeginInvoke, and Dispose detaches the
 * CounterSurpassed handler that InitializeValueChangedEvents attaches.
 */
namespace Agilent.SA.Measurements
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Graph;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Types;
    using Agilent.SA.Utils;
    using Keysight.SA.Data;

    /// <summary>
    /// EMI MeasurementBar
    /// </summary>
    [System.ComponentModel.DesignerCategory("")] //prevent (invisible) designer support to run on this panel and crash with OutOfMemory error.
    public class EMICommonMeasBar : MeasurementBar
    {
        /// <summary>
        /// Supplies the data dictionary, the CounterSurpassed event and the IsCounterSurpassed flag
        /// that the averaging text depends on.
        /// </summary>
        private IMeasurement m_parentMeas;      
        /// <summary>
        /// Parameter lookups use this dictionary by string key; the null checks in
        /// InitializeValueChangedEvents treat a key that SafeGet cannot resolve as a parameter to
        /// skip.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// Source of the theme colors, per-trace colors and the ThemeChanged event used to recolor
        /// the detector panel.
        /// </summary>
        private DisplayBase m_display;
        /// <summary>
        /// Compared against "SPECTRUM" to choose fixed Sample detectors, and shown in CellE0.
        /// </summary>
        private string m_measName;
        private IEnumParameter m_emcStandard;
        private IBooleanParameter m_intPreamp;
        private IEnumParameter m_triggerSource;
        private IOnOffParameter m_nfe;
        private IRelativeAmplitudeParameter m_extGain;
        private IRelativeAmplitudeParameter m_atten;
        private IIntParameter m_averageCounter;
        private IIntParameter m_averageNumber;
        private IBooleanParameter m_averageState;
        /// <summary>
        /// Created in InitializeComponent and fed the trace type, detector, update and visibility
        /// arrays in InitializeDataObject, so it must exist before that method runs.
        /// </summary>
        private DetectorAnnotationPanel m_detAnnotPanel;
        private IEnumParameter m_themes;
        private IFrequencyParameter m_rbw;
        private ITimeParameter m_measTime;
        

        // delegate to update the panel
        private delegate void UpdateAnnotDelegate();

        /// <summary>
        /// Constructor.
        /// </summary>
        public EMICommonMeasBar(IMeasurement parentMeas, DisplayBase display, string measName)
        {
            m_parentMeas = parentMeas;
            // The measurement must implement IDataContainer; a null or non-container measurement
            // throws here, before any other setup.
            m_data = ((IDataContainer)m_parentMeas).DataDictionary;

            m_display = display;
            m_measName = measName;

            // Must precede InitializeDataObject, which assigns parameter arrays to m_detAnnotPanel
            // and would dereference null otherwise.
            InitializeComponent();

            // Get Data Items
            InitializeDataObject();

            // Initalize the cells
            InitializeCells();

            // Set after InitializeCells because that method blanks CellE0; reversing the two calls
            // would lose the name.
            CellE0 = measName;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.m_parentMeas != null)
                {
                    // Removes the measurement's reference to this bar's handler so a disposed bar
                    // is not called when the counter is surpassed.
                    this.m_parentMeas.CounterSurpassed -= OnAvgCounter_ValueChanged;
                }
            }

            base.Dispose(disposing);
        }

        // initialize the user control
        private void InitializeComponent()
        {            
            // add a detector panel at the top right
            m_detAnnotPanel = new DetectorAnnotationPanel(m_data);
            SuspendLayout();

            // set the name of the active function panel 
            // sets the name if PAD is installed
            this._activeFunction.Name = "_activeFunction";
            
            // detector annotation panel
            this.m_detAnnotPanel.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.m_detAnnotPanel.AutoDetectors = null;
            this.m_detAnnotPanel.BackPanelColor = Color.Black;
            this.m_detAnnotPanel.DetectorAutoColor = Color.Green;
            this.m_detAnnotPanel.DetectorManuColor = Color.White;
            this.m_detAnnotPanel.Detectors = null;
            this.m_detAnnotPanel.Location = new Point(600, 0);
            this.m_detAnnotPanel.Name = "m_detAnnotPanel";
            this.m_detAnnotPanel.Size = new Size(94, 48);
            this.m_detAnnotPanel.StateLock = null;
            this.m_detAnnotPanel.TabIndex = 3;
            this.m_detAnnotPanel.TraceModeLiveColor = Color.White;
            this.m_detAnnotPanel.TraceModeViewColor = Color.Gray;
            this.m_detAnnotPanel.TraceTypes = null;
            this.m_detAnnotPanel.TraceUpdates = null;
            this.m_detAnnotPanel.TraceVisible = null;
            this.Controls.Add(m_detAnnotPanel);

            this.Name = "EMICommonMeasBar";
            Controls.SetChildIndex(this._activeFunction, 0);
            Controls.SetChildIndex(this.m_detAnnotPanel, 0);
            ResumeLayout(false);
        }
                
        /// <summary>
        /// Intit the data object.
        /// </summary>
        private void InitializeDataObject()
        {
            m_emcStandard = m_data.SafeGet<IEnumParameter>(Names.EmcStandard);
            m_intPreamp = m_data.SafeGet<IBooleanParameter>("Internal Preamp");  // "Internal Preamp" is a Keyword 
            m_triggerSource = m_data.SafeGet<IEnumParameter>("TriggerSource");
            m_nfe = m_data.SafeGet<IOnOffParameter>("NoiseCorrections");
            m_extGain = m_data.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb");
            m_atten = m_data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            m_averageCounter = m_data.SafeGet<IIntParameter>("Average Counter");
            m_averageNumber = m_data.SafeGet<IIntParameter>("Average Number");
            m_averageState = m_data.SafeGet<IBooleanParameter>("Average State");
            m_detAnnotPanel.TraceTypes = m_data.SafeGet<IEnumParameterArray>("Trace Type"); 
            
            // String.Equals here is an ordinal, case-sensitive comparison, so only the exact text
            // "SPECTRUM" takes the fixed-detector branch.
            if (!m_measName.Equals("SPECTRUM"))
            {
                m_detAnnotPanel.Detectors = m_data.SafeGet<IEnumParameterArray>("Detector");
            }
            else
            {
                // Set the detector to always say "Sample" and be gray for Spectrum.
                EnumMemberInfoHashtable enumMemberInfoHashtable = new EnumMemberInfoHashtable();
                // The hashtable has this single member, so the locally built array offers Sample
                // as its only choice.
                enumMemberInfoHashtable.Add(new EnumMemberInfo(Detector.Sample, "Sample", "SAMPle", (int)Detector.Sample, true, true));
                  IEnumParameterArray detectorTypes =
                      new EnumParameterArray<Detector>(
                          enumMemberInfoHashtable,
                          true);
                // Three elements are created, and the loop sets both Value and DefaultValue of
                // each to Sample so the current and default values agree.
                detectorTypes.Size = 3;
                for (int idx = 0; idx < 3; idx++)
                {
                    detectorTypes[idx].Value = detectorTypes[idx].DefaultValue = Detector.Sample;
                }

                // This array is local and not taken from the data dictionary, so detector changes
                // in the measurement do not alter what the panel shows in this case.
                m_detAnnotPanel.Detectors = detectorTypes;
            }

            m_detAnnotPanel.TraceUpdates = m_data.SafeGet<IBooleanParameterArray>("Trace Update");
            m_detAnnotPanel.TraceVisible = m_data.SafeGet<IBooleanParameterArray>("Trace Display");
            m_themes = m_data.SafeGet<IEnumParameter>("Themes");
            m_rbw = m_data.SafeGet<IFrequencyParameter>("Resolution Band Width");
            m_measTime = m_data.SafeGet<ITimeParameter>(Names.MeasTime);
            m_inputPort = m_data.SafeGet<IEnumParameter>("Input Port");
            m_rfInput = m_data.SafeGet<IEnumParameter>("RF Signal Input");
            m_bbiqInput = m_data.SafeGet<IEnumParameter>("BBIQ SignalInput");
        }

        // initialize the cells
        protected virtual void InitializeCells()
        {
            // All annotation cells use bold text; CellABStyle and CellA2Style are set bold again
            // on the line below.
            CellA1Style = FontStyle.Bold;
            CellA2Style = FontStyle.Bold;
            CellA3Style = FontStyle.Bold;
            CellB1Style = FontStyle.Bold;
            CellB2Style = FontStyle.Bold;
            CellB3Style = FontStyle.Bold;
            CellE1Style = FontStyle.Bold;
            CellF0Style = FontStyle.Bold;
            CellF1Style = FontStyle.Bold;
            CellF2Style = FontStyle.Bold;
            CellG0Style = FontStyle.Bold;
            CellG1Style = FontStyle.Bold;
            CellG2Style = FontStyle.Bold;
            CellABStyle = FontStyle.Bold;
            CellB2B3Style = FontStyle.Bold;

            // Turning normal cell visibility off and enabling CellAB lets the single wide cell
            // take the place of the separate top cells.
            CellVisible = false;
            UseCellAB = true;

            CellABStyle = CellA2Style = FontStyle.Bold;
            CellAB = "";     // annotations in 2nd row are very wide. Hence used this cell, place it over cell A1, A2 and CellVisible have to be turned off.

            // The handlers below write these cells: A1 standard, A2 noise correction, A3 averaging
            // progress, B1 preamp, B3 trigger, E2 meters, F0 external gain, F2 RBW, G0 attenuation
            // and G2 dwell time.
            CellA1 = "";    //EMC Rev string
            CellA2 = "";    // NFE annot
            CellA3 = "";    // Int Preamp annot
            CellB1 = "";    // Ext Preamp annot
            CellB2 = "";    // Input Port annot
            CellB3 = "";    // trigger
            CellE0 = "";    // measurement name
            CellE1 = "";    // identified peaks string
            CellE2 = "";    // "Meters" annot, it should be always turned On
            CellF0 = "";    // ext gain value
            CellF1 = "";    // empty annot
            CellF2 = "";    // RBW
            CellG0 = "";    // atten annot
            CellG1 = "";    // empty annot
            CellG2 = "";    // DetTime annot
        }

        /// <summary>
        /// Call once after construction. Each found parameter is registered with the connection
        /// manager and its handler is then invoked with EventArgs.Empty. Those seeding calls only
        /// queue work through SafeBeginInvoke, so the cells show current values without waiting for
        /// a change.
        /// </summary>
        public virtual void InitializeValueChangedEvents(EventConnectionManager eventConnectionManager)
        {
            if (m_emcStandard != null)
            {
                eventConnectionManager.Add(m_emcStandard, OnEmcStandard_ValueChanged);
                this.OnEmcStandard_ValueChanged(m_emcStandard, EventArgs.Empty);
            }

            if (m_intPreamp != null)
            {
                eventConnectionManager.Add(m_intPreamp, OnIntPreamp_ValueChanged);
                this.OnIntPreamp_ValueChanged(m_intPreamp, EventArgs.Empty);
            }

            if (m_triggerSource != null)
            {
                eventConnectionManager.Add(m_triggerSource, OnTriggerSource_ValueChanged);
                this.OnTriggerSource_ValueChanged(m_triggerSource, EventArgs.Empty);
            }

            if (m_nfe != null)
            {
                eventConnectionManager.Add(m_nfe, OnNfeChanged);
                this.OnNfeChanged(m_nfe, EventArgs.Empty);
            }

            if (m_extGain != null)
            {
                eventConnectionManager.Add(m_extGain, OnExtGain_ValueChanged);
                this.OnExtGain_ValueChanged(m_extGain, EventArgs.Empty);
            }

            if (m_atten != null)
            {
                eventConnectionManager.Add(m_atten, OnAtten_ValueChanged);
                this.OnAtten_ValueChanged(m_atten, EventArgs.Empty);
            }

            if (m_averageCounter != null)
            {
                // Counter, number and state all route to the same handler because the averaging
                // text combines all three values.
                eventConnectionManager.Add(m_averageCounter, OnAvgCounter_ValueChanged);
                this.OnAvgCounter_ValueChanged(m_averageCounter, EventArgs.Empty);
            }

            if (m_averageNumber != null)
            {
                eventConnectionManager.Add(m_averageNumber, OnAvgCounter_ValueChanged);
                this.OnAvgCounter_ValueChanged(m_averageNumber, EventArgs.Empty);
            }

            if (m_averageState != null)
            {
                eventConnectionManager.Add(m_averageState, OnAvgCounter_ValueChanged);
                this.OnAvgCounter_ValueChanged(m_averageState, EventArgs.Empty);
            }

            if (this.m_parentMeas != null)
            {
                // The measurement's own CounterSurpassed event also rebuilds the averaging text,
                // so the ">" prefix appears as soon as the counter is surpassed.
                this.m_parentMeas.CounterSurpassed += OnAvgCounter_ValueChanged;
            }

            if (this.m_rbw != null)
            {
                eventConnectionManager.Add(m_rbw, OnRbw_ValueChanged);
                // A second subscription to "FormattedValueChanged" refreshes CellF2 when only the
                // formatting of the RBW changes, since the cell shows FormattedValue.
                eventConnectionManager.Add(m_rbw, OnRbw_ValueChanged, "FormattedValueChanged");
                this.OnRbw_ValueChanged(m_rbw, EventArgs.Empty);
            }

            if (m_measTime != null)
            {
                eventConnectionManager.Add(m_measTime, OnMeasTime_ValueChanged);
                this.OnMeasTime_ValueChanged(m_measTime, EventArgs.Empty);
            }

            //theme change
            this.m_display.Themes.ThemeChanged += new EventHandler(DisplayThemeChanged);
            // Runs the theme handler once with null arguments so the detector panel starts with
            // the current theme's colors.
            this.DisplayThemeChanged(this, null);
        }

        /// <summary>
        /// On load the bar's Width is known, so UpdateMetersAnnot can place the detector panel.
        /// These updates run directly on the control's thread rather than being queued.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            UpdateTriggerSource();
            UpdateMetersAnnot();
            UpdateIntPreampAnnot();
        }

        public void RefreshPaint()
        {
            // Asks the detector panel to re-read its parameter arrays and redraw.
            m_detAnnotPanel.DataChanged();
        }

        #region callback function for components

        private void OnEmcStandard_ValueChanged(object sender, EventArgs e)
        {
            // The update runs asynchronously on the control's thread after this handler returns,
            // so the cell is written from the thread that owns the control.
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                // Update the EMC standard annotation
                this.UpdateEMCStandardAnnot();
            });
        }

        private void OnIntPreamp_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                // Update the IntPreamp annotation
                this.UpdateIntPreampAnnot();
            });
        }

        private void OnTriggerSource_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                // update the trigger source
                this.UpdateTriggerSource();
            });
        }

        protected void OnNfeChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                // Checked inside the queued delegate because the delegate runs later than the
                // event that queued it.
                if (m_nfe == null)
                {
                    return;
                }

                // On shows the noise correction text; any other value clears CellA2.
                CellA2 = (m_nfe.Value == OnOffValue.On) ? NameStringMeasBar.Nfe : String.Empty;
            });
        }

        private void OnExtGain_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                // update the Ext Gain annotation
                this.UpdateExtGain();                
            });
        }

        private void OnAtten_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                // update the Atten annotation
                this.UpdateAttenAnnot();                
            });
        }

        // this is one function for all the changes in averaging        
        private void OnAvgCounter_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                // update the average/hold annotation
                this.UpdateAvgHoldAnnot();                
            });
        }

        private void OnRbw_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                // update the meters rbw annotation
                this.UpdateMetersRBWAnnot();                
            });
        }

        private void OnMeasTime_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                // update the dwell time
                this.UpdateMeasTimeAnnot();                
            });
        }

        private void DisplayThemeChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                // The lock is held only while the inner delegate is queued; the color updates
                // themselves run later on the control's thread, outside the lock.
                lock (Keysight.SA.Data.DataObject.SyncRoot)
                {
                    MethodInvoker updateAnnotation =
                        new MethodInvoker(() =>
                        {
                            this.UpdateDetectorLabelColor();
                            this.UpdateDetectorColorTheme();
                        });

                    ControlsHelper.SafeBeginInvoke(this, updateAnnotation);
                }
            });
        }

        #endregion        

        #region Operations Methods

        private void UpdateMetersAnnot()
        {
            // Places the panel at 60.5% of the bar's width. For a Width of 1000, 1000 - 0.395 *
            // 1000 gives x = 605, at the top edge.
            this.m_detAnnotPanel.Location = new Point((int)(this.Width - 0.395 * (double)this.Width), 0);

            CellE2 = "METERS";

            // update rbw annotation
            UpdateMetersRBWAnnot();
        }

        private void UpdateEMCStandardAnnot()
        {
            // Only Cispr, Mil and Off are handled; any other value leaves CellA1 as it was.
            switch ((EmcStandard)m_emcStandard.Value)
            {
                case EmcStandard.Cispr:
                    CellA1 = "CISPR";
                    break;
                case EmcStandard.Mil:
                    CellA1 = "MIL";
                    break;
                case EmcStandard.Off:
                    CellA1 = "";
                    break;
            }
        }

        private void UpdateIntPreampAnnot()
        {
            var tmp = this.InputPort;
            // With an I/Q input the preamp text is cleared whatever the preamp setting. Other
            // inputs show the preamp text only while m_intPreamp is true.
            if (tmp != SignalInput.Iq)
            {
                CellB1 = m_intPreamp.Value ? NameStringMeasBar.Preamp : "";
            }
            else
            {
                CellB1 = "";
            }           
        }

        private void UpdateTriggerSource()
        {
            if (m_triggerSource != null)
            {
                // Every listed case overwrites this initial text. A missing trigger parameter
                // leaves CellB3 unchanged, while any unlisted source value throws instead of
                // writing text.
                string switchValue = "Free Run";
                switch ((TriggerSource)m_triggerSource.Value)
                {
                    case TriggerSource.ExternalTwo:
                        switchValue = "Ext 2";
                        break;
                    case TriggerSource.ExternalOne:
                        switchValue = "Ext 1";
                        break;
                    case TriggerSource.FreeRun:
                        switchValue = "Free Run";
                        break;
                    case TriggerSource.Line:
                        switchValue = "Line";
                        break;
                    case TriggerSource.Video:
                    // Video and wideband video share one label.
                    case TriggerSource.WidebandVideo:
                        switchValue = "Video";
                        break;
                    case TriggerSource.PeriodicTimer:
                        switchValue = "Periodic Timer";
                        break;
                    case TriggerSource.RfBurst:
                        switchValue = "RF Burst";
                        break;
                    case TriggerSource.LxiLan:
                        switchValue = "LXI LAN";
                        break;
                    case TriggerSource.LxiAlarm:
                        switchValue = "LXI Alarm";
                        break;
                    case TriggerSource.IqMagnitude:
                        switchValue = "I/Q Mag";
                        break;
                    case TriggerSource.I:
                        switchValue = "I";
                        break;
                    case TriggerSource.Q:
                        switchValue = "Q";
                        break;
                    case TriggerSource.ExternalIOnly:
                        switchValue = "Input I";
                        break;
                    case TriggerSource.ExternalQOnly:
                        switchValue = "Input Q";
                        break;
                    case TriggerSource.AuxIqMagnitude:
                        switchValue = "Aux I/Q Mag";
                        break;
                    default:
                        throw new Exception("EMICommonMeasBar: Unspecified TriggerSource Member:" + m_triggerSource.Value.ToString());
                }

                CellB3 = switchValue;

            }
        }

        private void UpdateExtGain()
        {
            if (m_extGain.Value.Equals(0))
            {
                CellF0 = " ";
            }
            else
            {
                // Uses FormattedValue, so the unit and precision follow the parameter's own
                // formatting.
                CellF0 = ("Ext Gain: " + m_extGain.FormattedValue);
            }
        }

        private void UpdateAttenAnnot()
        {
            // Unlike RBW and dwell time, this uses the raw Value with " dB" appended, so a value
            // that prints as 10 gives "Atten: 10 dB". Invalidate then requests a repaint.
            CellG0 = "Atten: " + m_atten.Value.ToString() + " dB";
            this.Invalidate();
        }

        private void UpdateAvgHoldAnnot()
        {
            String strAvg = "";

            // With averaging off, the empty string clears CellA3.
            if (m_averageState.Value)
            {
                // The surpassed check comes first, so it wins even at a zero count. With number
                // 10: surpassed and count 5 gives ">5/10", count 0 gives "--/10", and count 5
                // gives "5/10".
                if (this.m_parentMeas.IsCounterSurpassed)
                {
                    strAvg = ">" + m_averageCounter.Value + @"/" + m_averageNumber.Value;
                }
                else if (m_averageCounter.Value == 0)
                {
                    strAvg = @"--/" + m_averageNumber.Value;
                }
                else
                {
                    strAvg =
                        m_averageCounter.Value + @"/"
                        + m_averageNumber.Value;
                }
            }

            CellA3 = strAvg;
        }

        private void UpdateMetersRBWAnnot()
        {
            // Shows the parameter's formatted text, so the display follows its unit scaling.
            CellF2 = "RBW: " + m_rbw.FormattedValue.ToString();
            this.Invalidate();
        }

        private void UpdateMeasTimeAnnot()
        {
            // Shows the formatted measurement time, followed by a repaint request.
            CellG2 = "Dwell Time: " + m_measTime.FormattedValue.ToString();
            this.Invalidate();
        }

        protected void UpdateDetectorLabelColor()
        {            
            // Reads the Themes parameter fresh on each call instead of using the m_themes field.
            IEnumParameter themesData = m_data.SafeGet<IEnumParameter>("Themes");
            if (themesData != null)
            {
                // In the Normal bar state the label background follows the theme; in any other
                // state it is always white. Themes not listed in the switch leave the current
                // background unchanged.
                if (_barState == MeasBarState.Normal)
                {
                    switch ((Themes)(themesData.Value))
                    {
                        case Themes.Classic:
                        case Themes.AfterDark:
                        case Themes.BlackWhite:
                            this.m_detAnnotPanel.LabelBackgroundColor = Control.DefaultBackColor;
                            break;

                        case Themes.ObsidianOrange:
                        case Themes.ObsidianBlue:
                        case Themes.ObsidianPurple:
                            this.m_detAnnotPanel.LabelBackgroundColor = Color.White;
                            break;
                    }
                }
                else
                {
                    this.m_detAnnotPanel.LabelBackgroundColor = Color.White;
                }
            }
        }

        private void UpdateDetectorColorTheme()
        {
            // The loop length comes from the panel's TraceColors, and the display's Traces list is
            // indexed with the same i. The display must therefore hold at least as many traces as
            // the panel has colors.
            for(int i =0; i < this.m_detAnnotPanel.TraceColors.Length; i++)
            {
                this.m_detAnnotPanel.TraceColors[i]=this.m_display.Traces[i].NormalColor;
            }
            this.m_detAnnotPanel.BackPanelColor = this.m_display.Themes.BackColor;
            this.m_detAnnotPanel.TraceModeLiveColor = this.m_display.Themes.NormalAnnotColor;
            this.m_detAnnotPanel.TraceModeViewColor = this.m_display.Graticule.AnnotColor;
            this.m_detAnnotPanel.DetectorAutoColor = this.m_display.Themes.SelectColor;
            this.m_detAnnotPanel.DetectorManuColor = this.m_display.Themes.NormalAnnotColor;
            // Called last, once every panel color has been assigned from the current theme.
            this.m_detAnnotPanel.ThemeColorChanged();
        }
        
        #endregion

    }

}
