/*
 * Fills a metrics panel with decoded AC fields read from the parent measurement's data dictionary,
 * and keeps the panel's dirty-marker indicator in step with a boolean parameter. The constructor
 * builds the child panel, caches the dictionary and hands the panel to the base as DefaultMetrics.
 * ControlActivate subscribes to the "DirtyMarker" parameter and ControlInactivate unsubscribes, so
 * the two are meant to be called in pairs. DrawResults runs on each update and sets colours, text
 * and row visibility, all looked up by string keys in the shared dictionary.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;

using MeasPresCommon = Agilent.SA.MeasurementPresentationCommon;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    /// <summary>
    /// Hosts one ISDBTACDecodingResultsMetrics panel docked to fill an 860 by 600 area. In
    /// InitializeComponent the panel is moved to child index 0 and then the base's _border is moved
    /// to index 0, so the border ends up in front of the panel.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class ACDecodingResultsMetrics : ResultControl
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The child panel whose labels DrawResults writes. It is created in InitializeComponent,
        /// so it is null until that call returns.
        /// </summary>
        private Agilent.SA.Graph.ISDBTACDecodingResultsMetrics m_ACDecodingResultsMetrics;
        private IMeasurement m_ParentMeas;
        private ISDBTEvmViewContainer m_ParentDisplay;
        /// <summary>
        /// Dictionary taken from the parent once, at construction. Every key this class reads,
        /// whether for text, visibility tests or the dirty marker, comes from this one reference.
        /// </summary>
        private IDataDictionary m_data;

        public ACDecodingResultsMetrics(IMeasurement parent, ISDBTEvmViewContainer display)
        {
            // Must run before the DefaultMetrics assignment below. It creates
            // m_ACDecodingResultsMetrics, and assigning it earlier would pass null to the base.
            InitializeComponent();
            m_ParentMeas = parent;
            m_ParentDisplay = display;
            // The parent must implement IDataContainer, or this cast throws InvalidCastException.
            // A null parent casts to null and then throws NullReferenceException when
            // DataDictionary is read.
            this.m_data = ((Agilent.SA.InstInterfaces.IDataContainer)m_ParentMeas).DataDictionary;
            DefaultMetrics = m_ACDecodingResultsMetrics;
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_ACDecodingResultsMetrics = new Agilent.SA.Graph.ISDBTACDecodingResultsMetrics();
            this.SuspendLayout();
            // 
            // m_AnnotationBorder (This is the border assigned in the base object)
            // 
            this._border.Size = new System.Drawing.Size(860, 600);
            // 
            // m_ACDecodingResultsMetrics
            // 
            this.m_ACDecodingResultsMetrics.AnnotationOn = true;
            this.m_ACDecodingResultsMetrics.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_ACDecodingResultsMetrics.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_ACDecodingResultsMetrics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ACDecodingResultsMetrics.Location = new System.Drawing.Point(0, 0);
            this.m_ACDecodingResultsMetrics.MetricsAquaColor = Color.Aqua;
            this.m_ACDecodingResultsMetrics.MetricsBackColor = Color.Black;
            this.m_ACDecodingResultsMetrics.MetricsRedColor = Color.Red;
            this.m_ACDecodingResultsMetrics.MetricsTextColor = Color.White;
            this.m_ACDecodingResultsMetrics.MetricsWhiteColor = Color.White;
            this.m_ACDecodingResultsMetrics.MetricsYellowColor = Color.Yellow;
            this.m_ACDecodingResultsMetrics.Name = "m_ACDecodingResultsMetrics";
            this.m_ACDecodingResultsMetrics.Size = new System.Drawing.Size(860, 600);
            this.m_ACDecodingResultsMetrics.TabIndex = 1;
            this.m_ACDecodingResultsMetrics.Theme = Themes.Default;
            // 
            // ACDecodingResultsMetrics
            // 
            this.BackColor = System.Drawing.SystemColors.ControlText;
            this.Controls.Add(this.m_ACDecodingResultsMetrics);
            this.Name = "ACDecodingResultsMetrics";
            this.Size = new System.Drawing.Size(860, 600);
            this.Controls.SetChildIndex(this.m_ACDecodingResultsMetrics, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public void ControlActivate()
        {
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");

            // The handler is added, not replaced. Calling this twice without ControlInactivate in
            // between subscribes it twice, and each change then runs it twice.
            dirtyMarker.AfterValueChanged += dirtyMarker_ValueChanged;
            // Runs the handler once straight away so the marker shows the current value instead of
            // waiting for the next change.
            dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }

        public void ControlInactivate()
        {
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");

            // Undoes the subscription made by ControlActivate so the parameter stops calling back
            // into this control while it is inactive.
            dirtyMarker.AfterValueChanged -= dirtyMarker_ValueChanged;
        }

        /// <summary>
        /// Writes one full refresh of the panel. The steps are colours first, then text chosen by
        /// radio standard and info type, and last an annotation check that can hide rows again.
        /// </summary>
        public void DrawResults()
        {
            // Colours are reset to fixed values before any text is written, on every draw.
            UpdateColors();

            // Any radio standard other than ISDB_TSB is decoded from the dictionary. ISDB_TSB
            // takes the else branch, which fills every field with dashes.
            if (!m_data.SafeGet<IEnumParameter>("Radio Std").Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDB_TSB))
            {
                // Raw bit groups go into the ACBits labels, bit fields into the B...Value labels,
                // and their decoded meanings into the ...Val labels. Each label is filled from its
                // own dictionary key.
                m_ACDecodingResultsMetrics.ACBits1to64.Text = Utilities.GetFormattedValue(m_data, "ACBits1to64");
                m_ACDecodingResultsMetrics.ACBits65to128.Text = Utilities.GetFormattedValue(m_data, "ACBits65to128");
                m_ACDecodingResultsMetrics.ACBits129to192.Text = Utilities.GetFormattedValue(m_data, "ACBits129to192");
                m_ACDecodingResultsMetrics.ACBits193to203.Text = Utilities.GetFormattedValue(m_data, "ACBits193to203");

                m_ACDecodingResultsMetrics.B1to3Value.Text = Utilities.GetFormattedValue(m_data, "SignalTypeBits");
                m_ACDecodingResultsMetrics.B17to18Value.Text = Utilities.GetFormattedValue(m_data, "StartStopFlagBits");
                m_ACDecodingResultsMetrics.B19to20Value.Text = Utilities.GetFormattedValue(m_data, "UpdateFlagBits");
                m_ACDecodingResultsMetrics.B21to23Value.Text = Utilities.GetFormattedValue(m_data, "IdentificationBits");
                m_ACDecodingResultsMetrics.B55Value.Text = Utilities.GetFormattedValue(m_data, "InfoTypeBits");

                m_ACDecodingResultsMetrics.SignalTypeVal.Text = Utilities.GetFormattedValue(m_data, "SignalType");
                m_ACDecodingResultsMetrics.StartStopFlagVal.Text = Utilities.GetFormattedValue(m_data, "StartStopFlag");
                m_ACDecodingResultsMetrics.UpdateFlagVal.Text = Utilities.GetFormattedValue(m_data, "UpdateFlag");
                m_ACDecodingResultsMetrics.IdentificationVal.Text = Utilities.GetFormattedValue(m_data, "Identification");
                m_ACDecodingResultsMetrics.CurrTimeVal.Text = Utilities.GetFormattedValue(m_data, "CurrTime");
                m_ACDecodingResultsMetrics.InfoTypeVal.Text = Utilities.GetFormattedValue(m_data, "InfoType");
                // Only the exact string "1" selects the detailed layout; any other value, such as
                // "0", selects the area layout. Both branches set every detailed row's visibility
                // explicitly, so switching layouts leaves no stale rows showing.
                if (m_data.SafeGet<IStringParameter>("InfoTypeBits").Value.Equals("1"))
                {
                    // Detailed layout: the shared heading reads Detailed Info, the single area
                    // value is hidden, and every detailed label/value row is shown and filled.
                    m_ACDecodingResultsMetrics.b56tob111Info.Text = "Detailed Info";
                    m_ACDecodingResultsMetrics.DetailedInfoValue.Visible = true;
                    m_ACDecodingResultsMetrics.DetailedInfoValue.Text = "Refer to the following";

                    m_ACDecodingResultsMetrics.AreaInfoVal.Visible = false;
                    m_ACDecodingResultsMetrics.b56_label.Visible = true;
                    m_ACDecodingResultsMetrics.B56Value.Visible = true;
                    m_ACDecodingResultsMetrics.EarthquakeInfoNum.Visible = true;
                    m_ACDecodingResultsMetrics.EarthquakeInfoNumVal.Visible = true;
                    m_ACDecodingResultsMetrics.b57_label.Visible = true;
                    m_ACDecodingResultsMetrics.B57Value.Visible = true;
                    m_ACDecodingResultsMetrics.EarthquakeInfoID.Visible = true;
                    m_ACDecodingResultsMetrics.EarthquakeInfoIDVal.Visible = true;
                    m_ACDecodingResultsMetrics.b58to66_label.Visible = true;
                    m_ACDecodingResultsMetrics.B58to66Value.Visible = true;
                    m_ACDecodingResultsMetrics.AlarmIdentification.Visible = true;
                    m_ACDecodingResultsMetrics.AlarmIdentificationVal.Visible = true;
                    m_ACDecodingResultsMetrics.b67_label.Visible = true;
                    m_ACDecodingResultsMetrics.B67Value.Visible = true;
                    m_ACDecodingResultsMetrics.Alarm.Visible = true;
                    m_ACDecodingResultsMetrics.AlarmVal.Visible = true;
                    m_ACDecodingResultsMetrics.b68to90_label.Visible = true;
                    m_ACDecodingResultsMetrics.Position.Visible = true;
                    m_ACDecodingResultsMetrics.PosVal.Visible = true;
                    m_ACDecodingResultsMetrics.b91to100_label.Visible = true;
                    m_ACDecodingResultsMetrics.B91to100Value.Visible = true;
                    m_ACDecodingResultsMetrics.EarthquakeDepth.Visible = true;
                    m_ACDecodingResultsMetrics.EarthquakeDepthVal.Visible = true;
                    m_ACDecodingResultsMetrics.b101to110_label.Visible = true;
                    m_ACDecodingResultsMetrics.B101to110Value.Visible = true;
                    m_ACDecodingResultsMetrics.OccurTime.Visible = true;
                    m_ACDecodingResultsMetrics.OccurTimeVal.Visible = true;

                    // The position row gets only a decoded value, PosVal. No bit-field text is
                    // written for it, although its b68to90_label is shown.
                    m_ACDecodingResultsMetrics.B56Value.Text = Utilities.GetFormattedValue(m_data, "EarthquakeInfoNumBits");
                    m_ACDecodingResultsMetrics.B57Value.Text = Utilities.GetFormattedValue(m_data, "EarthquakeInfoIDBits");
                    m_ACDecodingResultsMetrics.B58to66Value.Text = Utilities.GetFormattedValue(m_data, "AlarmIDBits");
                    m_ACDecodingResultsMetrics.B67Value.Text = Utilities.GetFormattedValue(m_data, "AlarmStateBits");
                    m_ACDecodingResultsMetrics.B91to100Value.Text = Utilities.GetFormattedValue(m_data, "EarthquakeDepthBits");
                    m_ACDecodingResultsMetrics.B101to110Value.Text = Utilities.GetFormattedValue(m_data, "OccurTimeBits");

                    m_ACDecodingResultsMetrics.EarthquakeInfoNumVal.Text = Utilities.GetFormattedValue(m_data, "EarthquakeInfoNum");
                    m_ACDecodingResultsMetrics.EarthquakeInfoIDVal.Text = Utilities.GetFormattedValue(m_data, "EarthquakeInfoIdentification");
                    m_ACDecodingResultsMetrics.AlarmIdentificationVal.Text = Utilities.GetFormattedValue(m_data, "AlarmIdentification");
                    m_ACDecodingResultsMetrics.AlarmVal.Text = Utilities.GetFormattedValue(m_data, "AlarmState");
                    m_ACDecodingResultsMetrics.PosVal.Text = Utilities.GetFormattedValue(m_data, "Position");
                    m_ACDecodingResultsMetrics.EarthquakeDepthVal.Text = Utilities.GetFormattedValue(m_data, "EarthquakeDepth");
                    m_ACDecodingResultsMetrics.OccurTimeVal.Text = Utilities.GetFormattedValue(m_data, "OccurTime");
                }
                else
                {
                    // Area layout: the heading reads Area Info and only AreaInfoVal is shown. The
                    // detailed rows are hidden, but their text keeps whatever the last detailed
                    // draw wrote.
                    m_ACDecodingResultsMetrics.b56tob111Info.Text = "Area Info";
                    m_ACDecodingResultsMetrics.AreaInfoVal.Visible = true;
                    m_ACDecodingResultsMetrics.AreaInfoVal.Text = Utilities.GetFormattedValue(m_data, "AreaInfo");

                    m_ACDecodingResultsMetrics.DetailedInfoValue.Visible = false;
                    m_ACDecodingResultsMetrics.b56_label.Visible = false;
                    m_ACDecodingResultsMetrics.B56Value.Visible = false;
                    m_ACDecodingResultsMetrics.EarthquakeInfoNum.Visible = false;
                    m_ACDecodingResultsMetrics.EarthquakeInfoNumVal.Visible = false;
                    m_ACDecodingResultsMetrics.b57_label.Visible = false;
                    m_ACDecodingResultsMetrics.B57Value.Visible = false;
                    m_ACDecodingResultsMetrics.EarthquakeInfoID.Visible = false;
                    m_ACDecodingResultsMetrics.EarthquakeInfoIDVal.Visible = false;
                    m_ACDecodingResultsMetrics.b58to66_label.Visible = false;
                    m_ACDecodingResultsMetrics.B58to66Value.Visible = false;
                    m_ACDecodingResultsMetrics.AlarmIdentification.Visible = false;
                    m_ACDecodingResultsMetrics.AlarmIdentificationVal.Visible = false;
                    m_ACDecodingResultsMetrics.b67_label.Visible = false;
                    m_ACDecodingResultsMetrics.B67Value.Visible = false;
                    m_ACDecodingResultsMetrics.Alarm.Visible = false;
                    m_ACDecodingResultsMetrics.AlarmVal.Visible = false;
                    m_ACDecodingResultsMetrics.b68to90_label.Visible = false;
                    m_ACDecodingResultsMetrics.Position.Visible = false;
                    m_ACDecodingResultsMetrics.PosVal.Visible = false;
                    m_ACDecodingResultsMetrics.b91to100_label.Visible = false;
                    m_ACDecodingResultsMetrics.B91to100Value.Visible = false;
                    m_ACDecodingResultsMetrics.EarthquakeDepth.Visible = false;
                    m_ACDecodingResultsMetrics.EarthquakeDepthVal.Visible = false;
                    m_ACDecodingResultsMetrics.b101to110_label.Visible = false;
                    m_ACDecodingResultsMetrics.B101to110Value.Visible = false;
                    m_ACDecodingResultsMetrics.OccurTime.Visible = false;
                    m_ACDecodingResultsMetrics.OccurTimeVal.Visible = false;
                }
            }
            else
            {
                // ISDB_TSB sets every text to dashes but changes no Visible property. Rows keep
                // the visibility the last decoded draw left; for example, after a detailed draw
                // the detailed rows stay visible showing ---, unless the annotation check below
                // hides them.
                m_ACDecodingResultsMetrics.ACBits1to64.Text = "---";
                m_ACDecodingResultsMetrics.ACBits65to128.Text = "---";
                m_ACDecodingResultsMetrics.ACBits129to192.Text = "---";
                m_ACDecodingResultsMetrics.ACBits193to203.Text = "---";

                m_ACDecodingResultsMetrics.B1to3Value.Text = "---";
                m_ACDecodingResultsMetrics.B17to18Value.Text = "---";
                m_ACDecodingResultsMetrics.B19to20Value.Text = "---";
                m_ACDecodingResultsMetrics.B21to23Value.Text = "---";
                m_ACDecodingResultsMetrics.B55Value.Text = "---";

                m_ACDecodingResultsMetrics.SignalTypeVal.Text = "---";
                m_ACDecodingResultsMetrics.StartStopFlagVal.Text = "---";
                m_ACDecodingResultsMetrics.UpdateFlagVal.Text = "---";
                m_ACDecodingResultsMetrics.IdentificationVal.Text = "---";
                m_ACDecodingResultsMetrics.CurrTimeVal.Text = "---";
                m_ACDecodingResultsMetrics.InfoTypeVal.Text = "---";
                m_ACDecodingResultsMetrics.b56tob111Info.Text = "---";
                m_ACDecodingResultsMetrics.DetailedInfoValue.Text = "---";

                m_ACDecodingResultsMetrics.B56Value.Text = "---";
                m_ACDecodingResultsMetrics.B57Value.Text = "---";
                m_ACDecodingResultsMetrics.B58to66Value.Text = "---";
                m_ACDecodingResultsMetrics.B67Value.Text = "---";
                m_ACDecodingResultsMetrics.B91to100Value.Text = "---";
                m_ACDecodingResultsMetrics.B101to110Value.Text = "---";

                m_ACDecodingResultsMetrics.EarthquakeInfoNumVal.Text = "---";
                m_ACDecodingResultsMetrics.EarthquakeInfoIDVal.Text = "---";
                m_ACDecodingResultsMetrics.AlarmIdentificationVal.Text = "---";
                m_ACDecodingResultsMetrics.AlarmVal.Text = "---";
                m_ACDecodingResultsMetrics.PosVal.Text = "---";
                m_ACDecodingResultsMetrics.EarthquakeDepthVal.Text = "---";
                m_ACDecodingResultsMetrics.OccurTimeVal.Text = "---";

                m_ACDecodingResultsMetrics.AreaInfoVal.Text = "---";

            }

            // Runs after the branches above and overrides them. If either screen annotation or
            // system annotations is off, the border and all detailed rows are hidden, even in
            // detailed layout. The heading, AreaInfoVal and DetailedInfoValue are not in this list
            // and keep their visibility.
            if (!m_data.SafeGet<IBooleanParameter>("ScreenAnnotState").Value ||
                !m_data.SafeGet<IBooleanParameter>("SystemAnnotations").Value)
            {
                m_ACDecodingResultsMetrics.m_Border.Visible = false;
                m_ACDecodingResultsMetrics.b56_label.Visible = false;
                m_ACDecodingResultsMetrics.B56Value.Visible = false;
                m_ACDecodingResultsMetrics.EarthquakeInfoNum.Visible = false;
                m_ACDecodingResultsMetrics.EarthquakeInfoNumVal.Visible = false;
                m_ACDecodingResultsMetrics.b57_label.Visible = false;
                m_ACDecodingResultsMetrics.B57Value.Visible = false;
                m_ACDecodingResultsMetrics.EarthquakeInfoID.Visible = false;
                m_ACDecodingResultsMetrics.EarthquakeInfoIDVal.Visible = false;
                m_ACDecodingResultsMetrics.b58to66_label.Visible = false;
                m_ACDecodingResultsMetrics.B58to66Value.Visible = false;
                m_ACDecodingResultsMetrics.AlarmIdentification.Visible = false;
                m_ACDecodingResultsMetrics.AlarmIdentificationVal.Visible = false;
                m_ACDecodingResultsMetrics.b67_label.Visible = false;
                m_ACDecodingResultsMetrics.B67Value.Visible = false;
                m_ACDecodingResultsMetrics.Alarm.Visible = false;
                m_ACDecodingResultsMetrics.AlarmVal.Visible = false;
                m_ACDecodingResultsMetrics.b68to90_label.Visible = false;
                m_ACDecodingResultsMetrics.Position.Visible = false;
                m_ACDecodingResultsMetrics.PosVal.Visible = false;
                m_ACDecodingResultsMetrics.b91to100_label.Visible = false;
                m_ACDecodingResultsMetrics.B91to100Value.Visible = false;
                m_ACDecodingResultsMetrics.EarthquakeDepth.Visible = false;
                m_ACDecodingResultsMetrics.EarthquakeDepthVal.Visible = false;
                m_ACDecodingResultsMetrics.b101to110_label.Visible = false;
                m_ACDecodingResultsMetrics.B101to110Value.Visible = false;
                m_ACDecodingResultsMetrics.OccurTime.Visible = false;
                m_ACDecodingResultsMetrics.OccurTimeVal.Visible = false;
            }            
            else
            {
                // Only the border is restored here. The detailed rows keep the visibility set by
                // the InfoType branch, or stay hidden under ISDB_TSB if an earlier draw with
                // annotations off hid them.
                m_ACDecodingResultsMetrics.m_Border.Visible = true;
            }
        }

        /// <summary>
        /// Handles DirtyMarker changes. The work runs inside a delegate passed to SafeBeginInvoke
        /// rather than directly in the event call.
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                // The value is read inside the delegate rather than taken from the event, so it
                // reflects the parameter when the delegate runs. Sender and args are unused, which
                // is why ControlActivate can call this with EventArgs.Empty.
                IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");

                m_ACDecodingResultsMetrics.DirtyMarker.Visible = dirtyMarker.Value;
                // Invalidate(false) repaints the panel itself without invalidating its child
                // controls.
                m_ACDecodingResultsMetrics.Invalidate(false);
            });
        }

        /// <summary>
        /// Applies hard-coded colours on each draw: aqua for the title and yellow for each decoded
        /// ...Val label, DetailedInfoValue and AreaInfoVal. The ACBits and B...Value labels are not
        /// touched here.
        /// </summary>
        private void UpdateColors()
        {
            m_ACDecodingResultsMetrics.Title_label.ForeColor = Color.Aqua;
            m_ACDecodingResultsMetrics.SignalTypeVal.ForeColor = Color.Yellow;
            m_ACDecodingResultsMetrics.StartStopFlagVal.ForeColor = Color.Yellow;
            m_ACDecodingResultsMetrics.UpdateFlagVal.ForeColor = Color.Yellow;
            m_ACDecodingResultsMetrics.IdentificationVal.ForeColor = Color.Yellow;
            m_ACDecodingResultsMetrics.CurrTimeVal.ForeColor = Color.Yellow;
            m_ACDecodingResultsMetrics.InfoTypeVal.ForeColor = Color.Yellow;
            m_ACDecodingResultsMetrics.DetailedInfoValue.ForeColor = Color.Yellow;
            m_ACDecodingResultsMetrics.AreaInfoVal.ForeColor = Color.Yellow;
            m_ACDecodingResultsMetrics.EarthquakeInfoNumVal.ForeColor = Color.Yellow;
            m_ACDecodingResultsMetrics.EarthquakeInfoIDVal.ForeColor = Color.Yellow;
            m_ACDecodingResultsMetrics.AlarmIdentificationVal.ForeColor = Color.Yellow;
            m_ACDecodingResultsMetrics.AlarmVal.ForeColor = Color.Yellow;
            m_ACDecodingResultsMetrics.PosVal.ForeColor = Color.Yellow;
            m_ACDecodingResultsMetrics.EarthquakeDepthVal.ForeColor = Color.Yellow;
            m_ACDecodingResultsMetrics.OccurTimeVal.ForeColor = Color.Yellow;
        }
    }
}
