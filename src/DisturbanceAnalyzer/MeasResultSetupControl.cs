/*
 * A Windows Forms result panel for the disturbance analyzer measurement: editable report header
 * fields, three check boxes choosing extra report content, and read-only boxes with click analysis
 * figures, limit, continuous disturbance, exception rule and overload status, frequency and
 * duration. The constructor fetches named parameters from the data dictionary, builds the
 * controls, wires events, then fills every box once. Header strings and check box states stay in
 * step both ways: parameter ValueChanged events queue UI updates, and CheckedChanged writes the
 * check box back to its boolean parameter. Analysis figures are read only in ConnectTextBoxes, so
 * they change on screen only when the constructor or UpdateInfo runs it. Focusing a header box
 * switches the soft-key context and opens an alpha editor bound to the matching string parameter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Measurements;
using Agilent.SA.Application.ExportImport;
using Agilent.SA.ApplicationCommon;
using Agilent.SA.Graph.DrawEngine;

using Keysight.SA.Data;

namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
    [DesignerCategory("")]
    public class MeasResultSetupControl : ResultControl
    {
        #region "Declarations"

        /// <summary>
        /// Set in the constructor to the check box that receives the first focus.
        /// </summary>
        private Control currentControl;

        /// <summary>
        /// Dictionary every parameter is looked up in by name; the header focus handlers look their
        /// string parameters up here again.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// Cast with as, so it is null when the view is not a DanViewContainer; ConnectEvents and
        /// every focus handler dereference it, making that type a precondition.
        /// </summary>
        private DanViewContainer parentView;
        /// <summary>
        /// Also cast with as; ConnectTextBoxes reads all click analysis figures from its
        /// DanClickAnalysis, so it must be a DanMeasurement.
        /// </summary>
        private DanMeasurement m_meas;
        private IFrequencyParameter m_freq;
        private IAmplitudeUnitParameter m_yUnit;
        private IAmplitudeParameter m_limit;
        private IAmplitudeParameter m_yValue;
        /// <summary>
        /// Cached Y axis unit; refreshed in ConnectTextBoxes just before the L limit is converted.
        /// </summary>
        private AntennaAmplitudeUnit unit;
        private IImpedanceParameter m_impedance;

        #endregion

        #region "Constructor"

        /// <summary>
        /// Order matters: parameters are fetched before InitializeComponent, controls must exist
        /// before ConnectEvents registers their events, and ConnectTextBoxes and ConnectCheckBoxes
        /// then fill the controls from the fetched parameters.
        /// </summary>
        public MeasResultSetupControl(IDataDictionary data, MeasurementViewContainer view, IMeasurement meas)
        {       
            m_data = data;
            this.parentView = view as DanViewContainer;
            this.m_meas = meas as DanMeasurement;

            m_headerTitle = m_data.SafeGet<IStringParameter>(NameStrings.MeasResultHeaderTitle);
            m_headerClient = m_data.SafeGet<IStringParameter>(NameStrings.MeasResultHeaderClient);
            m_headerOperator = m_data.SafeGet<IStringParameter>(NameStrings.MeasResultHeaderOperator);
            m_headerProductDesc = m_data.SafeGet<IStringParameter>(NameStrings.MeasResultHeaderProductDesc);
            m_headerComment = m_data.SafeGet<IStringParameter>(NameStrings.MeasResultHeaderComment);
            m_measSetupState = m_data.SafeGet<IBooleanParameter>(NameStrings.MeasResultMeasSetupState);
            m_distListState = m_data.SafeGet<IBooleanParameter>(NameStrings.MeasResultDisturbanceListState);
            m_traceState = m_data.SafeGet<IBooleanParameter>(NameStrings.MeasResultDisturbanceTraceState);
            m_freq = m_data.SafeGet<IFrequencyParameter>(NameStrings.Frequency);
            m_yUnit = m_data.SafeGet<IAmplitudeUnitParameter>(NameStrings.YAxisUnit);
            m_seconds = m_data.SafeGet<IIntParameter>(NameStrings.Seconds);
            m_minutes = m_data.SafeGet<IIntParameter>(NameStrings.Minutes);
            m_hours = m_data.SafeGet<IIntParameter>(NameStrings.Hours);
            m_limit = m_data.SafeGet<IAmplitudeParameter>(NameStrings.Limit);
            // This key is a string literal, not a NameStrings constant, so renaming the parameter
            // elsewhere will not update it.
            m_impedance = m_data.SafeGet<IImpedanceParameter>("Impedance");
            // These two use the indexer with an as cast, which gives null for a value of another
            // type; ConnectTextBoxes reads m_clickRateLqType.Value unconditionally.
            m_clickRateLq = m_data[NameStrings.ClickRateLq] as IDoubleParameter;
            m_clickRateLqType = m_data[NameStrings.ClickRateLqType] as IEnumParameter;
            m_yValue = new AmplitudeParameter();
            m_yValue.Impedance = m_impedance;
            m_yValue.FormatString = "{0:A6} dBm";
            m_yValue.AmplitudeUnit = m_yUnit;
            // The amplitude unit is read here and again on every refresh, so the L limit text is
            // converted with the same unit whose label is read from the parameter.
            unit = default(AntennaAmplitudeUnit);
            unit = m_yUnit.Value;
            InitializeComponent();
            ConnectEvents();
            ConnectTextBoxes();
            ConnectCheckBoxes();
            DisableTabStops();
            currentControl = this.measSetup_checkBox;
            measSetup_checkBox.Focus();
        }

        /// <summary>
        /// Days are folded into the hour count so durations past one day keep counting hours: 90000
        /// seconds is 1 day 1 hour, giving (1 * 24) + 1 = 25 and the text "25:00:00".
        /// </summary>
        private string ConvertToTimeFormatString(int seconds)
        {
            TimeSpan t = new TimeSpan(0, 0, 0, seconds, 0);
            int hours = (t.Days * 24) + (t.Hours);
            return string.Format("{0:00}:{1:00}:{2:00}", hours, t.Minutes, t.Seconds);
        }

        #endregion

        #region "Events Handling"

        /// <summary>
        /// All handlers go through the parent view's EventConnectionManager; the header parameter
        /// handlers come first, then control events named by string. Each check box gets focus,
        /// CheckedChanged and KeyPress handlers. The CheckedChanged and ValueChanged pair forms a
        /// loop that settles, because WinForms raises CheckedChanged only when Checked actually
        /// changes.
        /// </summary>
        protected void ConnectEvents()
        {
            parentView.EventConnectionManager.Add(m_headerTitle, HeaderTitle_ValueChanged);
            parentView.EventConnectionManager.Add(m_headerClient, HeaderClient_ValueChanged);
            parentView.EventConnectionManager.Add(m_headerOperator, HeaderOperator_ValueChanged);
            parentView.EventConnectionManager.Add(m_headerProductDesc, HeaderProductDesc_ValueChanged);
            parentView.EventConnectionManager.Add(m_headerComment, HeaderComment_ValueChanged);
            parentView.EventConnectionManager.Add(m_measSetupState, MeasSetupState_ValueChanged);
            parentView.EventConnectionManager.Add(m_distListState, DistListState_ValueChanged);
            parentView.EventConnectionManager.Add(m_traceState, TraceState_ValueChanged);            
            parentView.EventConnectionManager.Add(title_txtBox, new EventHandler(TitleTxtBox_GotFocus), "GotFocus");
            parentView.EventConnectionManager.Add(client_txtBox, new EventHandler(ClientTxtBox_GotFocus), "GotFocus");
            parentView.EventConnectionManager.Add(operator_txtBox, new EventHandler(OperatorTxtBox_GotFocus), "GotFocus");
            parentView.EventConnectionManager.Add(productDesc_txtBox, new EventHandler(ProductDescTxtBox_GotFocus), "GotFocus");
            parentView.EventConnectionManager.Add(comment_txtBox, new EventHandler(CommentTxtBox_GotFocus), "GotFocus");
            parentView.EventConnectionManager.Add(measSetup_checkBox, new EventHandler(MeasSetupCheckBox_GotFocus), "GotFocus");
            parentView.EventConnectionManager.Add(distList_checkBox, new EventHandler(DistListCheckBox_GotFocus), "GotFocus");            
            parentView.EventConnectionManager.Add(trace_checkBox, new EventHandler(TraceCheckBox_GotFocus), "GotFocus");
            parentView.EventConnectionManager.Add(measSetup_checkBox, new EventHandler(MeasSetupCheckBox_CheckedChanged), "CheckedChanged");
            parentView.EventConnectionManager.Add(distList_checkBox, new EventHandler(DistListCheckBox_CheckedChanged), "CheckedChanged");
            parentView.EventConnectionManager.Add(trace_checkBox, new EventHandler(TraceCheckBox_CheckedChanged), "CheckedChanged");
            // Each check box filters key presses through IgnoreKeyStrokes, which lets only the tab
            // character through unhandled.
            parentView.EventConnectionManager.Add(measSetup_checkBox, (Delegate)new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
            parentView.EventConnectionManager.Add(distList_checkBox, (Delegate)new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
            parentView.EventConnectionManager.Add(trace_checkBox, (Delegate)new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress"); 
        }
        
        /// <summary>
        /// Layout built in designer style between SuspendLayout and ResumeLayout. Header text boxes
        /// are editable while all result boxes are ReadOnly. click7_txtBox, labelled by label10,
        /// sits between click1 and click2 at y 52. The final SetChildIndex calls leave _border at
        /// child index 0, the front of the z-order, and the base class border is sized to the full
        /// 848 by 640 control.
        /// </summary>
        private void InitializeComponent()
        {
            this.measResult_groupBox = new System.Windows.Forms.GroupBox();
            this.duration_txtBox = new System.Windows.Forms.TextBox();
            this.duration_lbl = new System.Windows.Forms.Label();
            this.freq_txtBox = new System.Windows.Forms.TextBox();
            this.freq_lbl = new System.Windows.Forms.Label();
            this.overload_groupBox = new System.Windows.Forms.GroupBox();
            this.overload1_txtBox = new System.Windows.Forms.TextBox();
            this.overload1_lbl = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.contDist_groupBox = new System.Windows.Forms.GroupBox();
            this.contDist2_txtBox = new System.Windows.Forms.TextBox();
            this.contDist1_txtBox = new System.Windows.Forms.TextBox();
            this.contDist2_lbl = new System.Windows.Forms.Label();
            this.contDist1_lbl = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.expRules_groupBox = new System.Windows.Forms.GroupBox();
            this.expRule2_txtBox = new System.Windows.Forms.TextBox();
            this.expRule1_txtBox = new System.Windows.Forms.TextBox();
            this.expRule2_lbl = new System.Windows.Forms.Label();
            this.expRule1_lbl = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.limit_groupBox = new System.Windows.Forms.GroupBox();
            this.limit2_txtBox = new System.Windows.Forms.TextBox();
            this.limit1_txtBox = new System.Windows.Forms.TextBox();
            this.limit2_lbl = new System.Windows.Forms.Label();
            this.limit1_lbl = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.addContent_groupBox = new System.Windows.Forms.GroupBox();
            this.trace_checkBox = new System.Windows.Forms.CheckBox();
            this.distList_checkBox = new System.Windows.Forms.CheckBox();
            this.measSetup_checkBox = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.clicks_groupBox = new System.Windows.Forms.GroupBox();
            this.click6_txtBox = new System.Windows.Forms.TextBox();
            this.click5_txtBox = new System.Windows.Forms.TextBox();
            this.click4_txtBox = new System.Windows.Forms.TextBox();
            this.click3_txtBox = new System.Windows.Forms.TextBox();
            this.click2_txtBox = new System.Windows.Forms.TextBox();
            this.click1_txtBox = new System.Windows.Forms.TextBox();
            this.click6_lbl = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.click3_lbl = new System.Windows.Forms.Label();
            this.click2_lbl = new System.Windows.Forms.Label();
            this.click1_lbl = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.header_groupBox = new System.Windows.Forms.GroupBox();
            this.productDesc_txtBox = new System.Windows.Forms.TextBox();
            this.comment_txtBox = new System.Windows.Forms.TextBox();
            this.operator_txtBox = new System.Windows.Forms.TextBox();
            this.client_txtBox = new System.Windows.Forms.TextBox();
            this.title_txtBox = new System.Windows.Forms.TextBox();
            this.comment_lbl = new System.Windows.Forms.Label();
            this.productDesc_lbl = new System.Windows.Forms.Label();
            this.operator_lbl = new System.Windows.Forms.Label();
            this.client_lbl = new System.Windows.Forms.Label();
            this.title_lbl = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.click7_txtBox = new System.Windows.Forms.TextBox();
            this.measResult_groupBox.SuspendLayout();
            this.overload_groupBox.SuspendLayout();
            this.contDist_groupBox.SuspendLayout();
            this.expRules_groupBox.SuspendLayout();
            this.limit_groupBox.SuspendLayout();
            this.addContent_groupBox.SuspendLayout();
            this.clicks_groupBox.SuspendLayout();
            this.header_groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(848, 640);
            this._border.TabIndex = 1;
            this._border.TabStop = false;
            // 
            // measResult_groupBox
            // 
            this.measResult_groupBox.Controls.Add(this.duration_txtBox);
            this.measResult_groupBox.Controls.Add(this.duration_lbl);
            this.measResult_groupBox.Controls.Add(this.freq_txtBox);
            this.measResult_groupBox.Controls.Add(this.freq_lbl);
            this.measResult_groupBox.Controls.Add(this.overload_groupBox);
            this.measResult_groupBox.Controls.Add(this.contDist_groupBox);
            this.measResult_groupBox.Controls.Add(this.expRules_groupBox);
            this.measResult_groupBox.Controls.Add(this.limit_groupBox);
            this.measResult_groupBox.Controls.Add(this.addContent_groupBox);
            this.measResult_groupBox.Controls.Add(this.clicks_groupBox);
            this.measResult_groupBox.Controls.Add(this.header_groupBox);
            this.measResult_groupBox.ForeColor = System.Drawing.Color.Blue;
            this.measResult_groupBox.Location = new System.Drawing.Point(20, 19);
            this.measResult_groupBox.Name = "measResult_groupBox";
            this.measResult_groupBox.Size = new System.Drawing.Size(808, 601);
            this.measResult_groupBox.TabIndex = 2;
            this.measResult_groupBox.TabStop = false;
            this.measResult_groupBox.Text = "Meas Result";
            // 
            // duration_txtBox
            // 
            this.duration_txtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.duration_txtBox.Location = new System.Drawing.Point(650, 245);
            this.duration_txtBox.Name = "duration_txtBox";
            this.duration_txtBox.ReadOnly = true;
            this.duration_txtBox.Size = new System.Drawing.Size(141, 23);
            this.duration_txtBox.TabIndex = 30;
            this.duration_txtBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // duration_lbl
            // 
            this.duration_lbl.AutoSize = true;
            this.duration_lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.duration_lbl.ForeColor = System.Drawing.Color.Black;
            this.duration_lbl.Location = new System.Drawing.Point(580, 247);
            this.duration_lbl.Name = "duration_lbl";
            this.duration_lbl.Size = new System.Drawing.Size(64, 18);
            this.duration_lbl.TabIndex = 29;
            this.duration_lbl.Text = "Duration";
            this.duration_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // freq_txtBox
            // 
            this.freq_txtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.freq_txtBox.Location = new System.Drawing.Point(349, 245);
            this.freq_txtBox.Name = "freq_txtBox";
            this.freq_txtBox.ReadOnly = true;
            this.freq_txtBox.Size = new System.Drawing.Size(136, 23);
            this.freq_txtBox.TabIndex = 28;
            this.freq_txtBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // freq_lbl
            // 
            this.freq_lbl.AutoSize = true;
            this.freq_lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.freq_lbl.ForeColor = System.Drawing.Color.Black;
            this.freq_lbl.Location = new System.Drawing.Point(265, 246);
            this.freq_lbl.Name = "freq_lbl";
            this.freq_lbl.Size = new System.Drawing.Size(77, 18);
            this.freq_lbl.TabIndex = 27;
            this.freq_lbl.Text = "Frequency";
            this.freq_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // overload_groupBox
            // 
            this.overload_groupBox.Controls.Add(this.overload1_txtBox);
            this.overload_groupBox.Controls.Add(this.overload1_lbl);
            this.overload_groupBox.Controls.Add(this.label29);
            this.overload_groupBox.Controls.Add(this.label30);
            this.overload_groupBox.Controls.Add(this.label31);
            this.overload_groupBox.ForeColor = System.Drawing.Color.Blue;
            this.overload_groupBox.Location = new System.Drawing.Point(503, 377);
            this.overload_groupBox.Name = "overload_groupBox";
            this.overload_groupBox.Size = new System.Drawing.Size(288, 93);
            this.overload_groupBox.TabIndex = 25;
            this.overload_groupBox.TabStop = false;
            this.overload_groupBox.Text = "Overload";
            // 
            // overload1_txtBox
            // 
            this.overload1_txtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.overload1_txtBox.Location = new System.Drawing.Point(166, 26);
            this.overload1_txtBox.Name = "overload1_txtBox";
            this.overload1_txtBox.ReadOnly = true;
            this.overload1_txtBox.Size = new System.Drawing.Size(100, 23);
            this.overload1_txtBox.TabIndex = 26;
            this.overload1_txtBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // overload1_lbl
            // 
            this.overload1_lbl.AutoSize = true;
            this.overload1_lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.overload1_lbl.ForeColor = System.Drawing.Color.Black;
            this.overload1_lbl.Location = new System.Drawing.Point(11, 25);
            this.overload1_lbl.Name = "overload1_lbl";
            this.overload1_lbl.Size = new System.Drawing.Size(65, 18);
            this.overload1_lbl.TabIndex = 19;
            this.overload1_lbl.Text = "Occured";
            this.overload1_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.label29.ForeColor = System.Drawing.Color.Black;
            this.label29.Location = new System.Drawing.Point(89, 550);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(148, 13);
            this.label29.TabIndex = 17;
            this.label29.Text = "*Attenuation ( AMPTD Menu )";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.label30.ForeColor = System.Drawing.Color.Black;
            this.label30.Location = new System.Drawing.Point(89, 531);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(125, 13);
            this.label30.TabIndex = 16;
            this.label30.Text = "*Duration ( SPAN Menu )";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.label31.ForeColor = System.Drawing.Color.Black;
            this.label31.Location = new System.Drawing.Point(89, 512);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(135, 13);
            this.label31.TabIndex = 15;
            this.label31.Text = "*Frequency ( FREQ Menu )";
            // 
            // contDist_groupBox
            // 
            this.contDist_groupBox.Controls.Add(this.contDist2_txtBox);
            this.contDist_groupBox.Controls.Add(this.contDist1_txtBox);
            this.contDist_groupBox.Controls.Add(this.contDist2_lbl);
            this.contDist_groupBox.Controls.Add(this.contDist1_lbl);
            this.contDist_groupBox.Controls.Add(this.label12);
            this.contDist_groupBox.Controls.Add(this.label15);
            this.contDist_groupBox.Controls.Add(this.label21);
            this.contDist_groupBox.ForeColor = System.Drawing.Color.Blue;
            this.contDist_groupBox.Location = new System.Drawing.Point(248, 378);
            this.contDist_groupBox.Name = "contDist_groupBox";
            this.contDist_groupBox.Size = new System.Drawing.Size(237, 93);
            this.contDist_groupBox.TabIndex = 24;
            this.contDist_groupBox.TabStop = false;
            this.contDist_groupBox.Text = "Continuous Disturbance";
            // 
            // contDist2_txtBox
            // 
            this.contDist2_txtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contDist2_txtBox.Location = new System.Drawing.Point(94, 55);
            this.contDist2_txtBox.Name = "contDist2_txtBox";
            this.contDist2_txtBox.ReadOnly = true;
            this.contDist2_txtBox.Size = new System.Drawing.Size(100, 23);
            this.contDist2_txtBox.TabIndex = 27;
            this.contDist2_txtBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // contDist1_txtBox
            // 
            this.contDist1_txtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contDist1_txtBox.Location = new System.Drawing.Point(95, 24);
            this.contDist1_txtBox.Name = "contDist1_txtBox";
            this.contDist1_txtBox.ReadOnly = true;
            this.contDist1_txtBox.Size = new System.Drawing.Size(100, 23);
            this.contDist1_txtBox.TabIndex = 26;
            this.contDist1_txtBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // contDist2_lbl
            // 
            this.contDist2_lbl.AutoSize = true;
            this.contDist2_lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.contDist2_lbl.ForeColor = System.Drawing.Color.Black;
            this.contDist2_lbl.Location = new System.Drawing.Point(11, 54);
            this.contDist2_lbl.Name = "contDist2_lbl";
            this.contDist2_lbl.Size = new System.Drawing.Size(58, 18);
            this.contDist2_lbl.TabIndex = 20;
            this.contDist2_lbl.Text = "< 10ms";
            this.contDist2_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // contDist1_lbl
            // 
            this.contDist1_lbl.AutoSize = true;
            this.contDist1_lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.contDist1_lbl.ForeColor = System.Drawing.Color.Black;
            this.contDist1_lbl.Location = new System.Drawing.Point(11, 25);
            this.contDist1_lbl.Name = "contDist1_lbl";
            this.contDist1_lbl.Size = new System.Drawing.Size(76, 18);
            this.contDist1_lbl.TabIndex = 19;
            this.contDist1_lbl.Text = "Click Rate";
            this.contDist1_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.label12.ForeColor = System.Drawing.Color.Black;
            this.label12.Location = new System.Drawing.Point(89, 550);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(148, 13);
            this.label12.TabIndex = 17;
            this.label12.Text = "*Attenuation ( AMPTD Menu )";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.label15.ForeColor = System.Drawing.Color.Black;
            this.label15.Location = new System.Drawing.Point(89, 531);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(125, 13);
            this.label15.TabIndex = 16;
            this.label15.Text = "*Duration ( SPAN Menu )";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.label21.ForeColor = System.Drawing.Color.Black;
            this.label21.Location = new System.Drawing.Point(89, 512);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(135, 13);
            this.label21.TabIndex = 15;
            this.label21.Text = "*Frequency ( FREQ Menu )";
            // 
            // expRules_groupBox
            // 
            this.expRules_groupBox.Controls.Add(this.expRule2_txtBox);
            this.expRules_groupBox.Controls.Add(this.expRule1_txtBox);
            this.expRules_groupBox.Controls.Add(this.expRule2_lbl);
            this.expRules_groupBox.Controls.Add(this.expRule1_lbl);
            this.expRules_groupBox.Controls.Add(this.label24);
            this.expRules_groupBox.Controls.Add(this.label25);
            this.expRules_groupBox.Controls.Add(this.label26);
            this.expRules_groupBox.ForeColor = System.Drawing.Color.Blue;
            this.expRules_groupBox.Location = new System.Drawing.Point(501, 278);
            this.expRules_groupBox.Name = "expRules_groupBox";
            this.expRules_groupBox.Size = new System.Drawing.Size(290, 93);
            this.expRules_groupBox.TabIndex = 23;
            this.expRules_groupBox.TabStop = false;
            this.expRules_groupBox.Text = "Exception Rule Used";
            // 
            // expRule2_txtBox
            // 
            this.expRule2_txtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.expRule2_txtBox.Location = new System.Drawing.Point(208, 54);
            this.expRule2_txtBox.Name = "expRule2_txtBox";
            this.expRule2_txtBox.ReadOnly = true;
            this.expRule2_txtBox.Size = new System.Drawing.Size(62, 23);
            this.expRule2_txtBox.TabIndex = 27;
            this.expRule2_txtBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // expRule1_txtBox
            // 
            this.expRule1_txtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.expRule1_txtBox.Location = new System.Drawing.Point(208, 22);
            this.expRule1_txtBox.Name = "expRule1_txtBox";
            this.expRule1_txtBox.ReadOnly = true;
            this.expRule1_txtBox.Size = new System.Drawing.Size(62, 23);
            this.expRule1_txtBox.TabIndex = 26;
            this.expRule1_txtBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // expRule2_lbl
            // 
            this.expRule2_lbl.AutoSize = true;
            this.expRule2_lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.expRule2_lbl.ForeColor = System.Drawing.Color.Black;
            this.expRule2_lbl.Location = new System.Drawing.Point(11, 54);
            this.expRule2_lbl.Name = "expRule2_lbl";
            this.expRule2_lbl.Size = new System.Drawing.Size(188, 18);
            this.expRule2_lbl.TabIndex = 20;
            this.expRule2_lbl.Text = "Seperation of click< 200ms";
            this.expRule2_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // expRule1_lbl
            // 
            this.expRule1_lbl.AutoSize = true;
            this.expRule1_lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.expRule1_lbl.ForeColor = System.Drawing.Color.Black;
            this.expRule1_lbl.Location = new System.Drawing.Point(11, 25);
            this.expRule1_lbl.Name = "expRule1_lbl";
            this.expRule1_lbl.Size = new System.Drawing.Size(141, 18);
            this.expRule1_lbl.TabIndex = 19;
            this.expRule1_lbl.Text = "600ms Combination";
            this.expRule1_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.label24.ForeColor = System.Drawing.Color.Black;
            this.label24.Location = new System.Drawing.Point(89, 550);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(148, 13);
            this.label24.TabIndex = 17;
            this.label24.Text = "*Attenuation ( AMPTD Menu )";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.label25.ForeColor = System.Drawing.Color.Black;
            this.label25.Location = new System.Drawing.Point(89, 531);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(125, 13);
            this.label25.TabIndex = 16;
            this.label25.Text = "*Duration ( SPAN Menu )";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.label26.ForeColor = System.Drawing.Color.Black;
            this.label26.Location = new System.Drawing.Point(89, 512);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(135, 13);
            this.label26.TabIndex = 15;
            this.label26.Text = "*Frequency ( FREQ Menu )";
            // 
            // limit_groupBox
            // 
            this.limit_groupBox.Controls.Add(this.limit2_txtBox);
            this.limit_groupBox.Controls.Add(this.limit1_txtBox);
            this.limit_groupBox.Controls.Add(this.limit2_lbl);
            this.limit_groupBox.Controls.Add(this.limit1_lbl);
            this.limit_groupBox.Controls.Add(this.label18);
            this.limit_groupBox.Controls.Add(this.label19);
            this.limit_groupBox.Controls.Add(this.label20);
            this.limit_groupBox.ForeColor = System.Drawing.Color.Blue;
            this.limit_groupBox.Location = new System.Drawing.Point(248, 282);
            this.limit_groupBox.Name = "limit_groupBox";
            this.limit_groupBox.Size = new System.Drawing.Size(237, 93);
            this.limit_groupBox.TabIndex = 21;
            this.limit_groupBox.TabStop = false;
            this.limit_groupBox.Text = "Limit";
            // 
            // limit2_txtBox
            // 
            this.limit2_txtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.limit2_txtBox.Location = new System.Drawing.Point(95, 52);
            this.limit2_txtBox.Name = "limit2_txtBox";
            this.limit2_txtBox.ReadOnly = true;
            this.limit2_txtBox.Size = new System.Drawing.Size(100, 23);
            this.limit2_txtBox.TabIndex = 27;
            this.limit2_txtBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // limit1_txtBox
            // 
            this.limit1_txtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.limit1_txtBox.Location = new System.Drawing.Point(95, 24);
            this.limit1_txtBox.Name = "limit1_txtBox";
            this.limit1_txtBox.ReadOnly = true;
            this.limit1_txtBox.Size = new System.Drawing.Size(100, 23);
            this.limit1_txtBox.TabIndex = 26;
            this.limit1_txtBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // limit2_lbl
            // 
            this.limit2_lbl.AutoSize = true;
            this.limit2_lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.limit2_lbl.ForeColor = System.Drawing.Color.Black;
            this.limit2_lbl.Location = new System.Drawing.Point(11, 54);
            this.limit2_lbl.Name = "limit2_lbl";
            this.limit2_lbl.Size = new System.Drawing.Size(24, 18);
            this.limit2_lbl.TabIndex = 20;
            this.limit2_lbl.Text = "Lq";
            this.limit2_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // limit1_lbl
            // 
            this.limit1_lbl.AutoSize = true;
            this.limit1_lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.limit1_lbl.ForeColor = System.Drawing.Color.Black;
            this.limit1_lbl.Location = new System.Drawing.Point(11, 25);
            this.limit1_lbl.Name = "limit1_lbl";
            this.limit1_lbl.Size = new System.Drawing.Size(16, 18);
            this.limit1_lbl.TabIndex = 19;
            this.limit1_lbl.Text = "L";
            this.limit1_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.label18.ForeColor = System.Drawing.Color.Black;
            this.label18.Location = new System.Drawing.Point(89, 550);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(148, 13);
            this.label18.TabIndex = 17;
            this.label18.Text = "*Attenuation ( AMPTD Menu )";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.label19.ForeColor = System.Drawing.Color.Black;
            this.label19.Location = new System.Drawing.Point(89, 531);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(125, 13);
            this.label19.TabIndex = 16;
            this.label19.Text = "*Duration ( SPAN Menu )";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.label20.ForeColor = System.Drawing.Color.Black;
            this.label20.Location = new System.Drawing.Point(89, 512);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(135, 13);
            this.label20.TabIndex = 15;
            this.label20.Text = "*Frequency ( FREQ Menu )";
            // 
            // addContent_groupBox
            // 
            this.addContent_groupBox.Controls.Add(this.trace_checkBox);
            this.addContent_groupBox.Controls.Add(this.distList_checkBox);
            this.addContent_groupBox.Controls.Add(this.measSetup_checkBox);
            this.addContent_groupBox.Controls.Add(this.label7);
            this.addContent_groupBox.Controls.Add(this.label8);
            this.addContent_groupBox.Controls.Add(this.label9);
            this.addContent_groupBox.ForeColor = System.Drawing.Color.Blue;
            this.addContent_groupBox.Location = new System.Drawing.Point(16, 493);
            this.addContent_groupBox.Name = "addContent_groupBox";
            this.addContent_groupBox.Size = new System.Drawing.Size(775, 96);
            this.addContent_groupBox.TabIndex = 20;
            this.addContent_groupBox.TabStop = false;
            this.addContent_groupBox.Text = "Additional Contents";
            // 
            // trace_checkBox
            // 
            this.trace_checkBox.AutoSize = true;
            this.trace_checkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.trace_checkBox.ForeColor = System.Drawing.Color.Black;
            this.trace_checkBox.Location = new System.Drawing.Point(217, 32);
            this.trace_checkBox.Name = "trace_checkBox";
            this.trace_checkBox.Size = new System.Drawing.Size(141, 21);
            this.trace_checkBox.TabIndex = 20;
            this.trace_checkBox.Text = "Trace (All Traces)";
            this.trace_checkBox.UseVisualStyleBackColor = true;
            // 
            // distList_checkBox
            // 
            this.distList_checkBox.AutoSize = true;
            this.distList_checkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.distList_checkBox.ForeColor = System.Drawing.Color.Black;
            this.distList_checkBox.Location = new System.Drawing.Point(13, 55);
            this.distList_checkBox.Name = "distList_checkBox";
            this.distList_checkBox.Size = new System.Drawing.Size(129, 21);
            this.distList_checkBox.TabIndex = 19;
            this.distList_checkBox.Text = "Disturbance List";
            this.distList_checkBox.UseVisualStyleBackColor = true;
            // 
            // measSetup_checkBox
            // 
            this.measSetup_checkBox.AutoSize = true;
            this.measSetup_checkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.measSetup_checkBox.ForeColor = System.Drawing.Color.Black;
            this.measSetup_checkBox.Location = new System.Drawing.Point(12, 32);
            this.measSetup_checkBox.Name = "measSetup_checkBox";
            this.measSetup_checkBox.Size = new System.Drawing.Size(102, 21);
            this.measSetup_checkBox.TabIndex = 18;
            this.measSetup_checkBox.Text = "Meas Setup";
            this.measSetup_checkBox.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Location = new System.Drawing.Point(89, 550);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(148, 13);
            this.label7.TabIndex = 17;
            this.label7.Text = "*Attenuation ( AMPTD Menu )";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.label8.ForeColor = System.Drawing.Color.Black;
            this.label8.Location = new System.Drawing.Point(89, 531);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(125, 13);
            this.label8.TabIndex = 16;
            this.label8.Text = "*Duration ( SPAN Menu )";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.label9.ForeColor = System.Drawing.Color.Black;
            this.label9.Location = new System.Drawing.Point(89, 512);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(135, 13);
            this.label9.TabIndex = 15;
            this.label9.Text = "*Frequency ( FREQ Menu )";
            // 
            // clicks_groupBox
            // 
            this.clicks_groupBox.Controls.Add(this.click7_txtBox);
            this.clicks_groupBox.Controls.Add(this.label10);
            this.clicks_groupBox.Controls.Add(this.click6_txtBox);
            this.clicks_groupBox.Controls.Add(this.click5_txtBox);
            this.clicks_groupBox.Controls.Add(this.click4_txtBox);
            this.clicks_groupBox.Controls.Add(this.click3_txtBox);
            this.clicks_groupBox.Controls.Add(this.click2_txtBox);
            this.clicks_groupBox.Controls.Add(this.click1_txtBox);
            this.clicks_groupBox.Controls.Add(this.click6_lbl);
            this.clicks_groupBox.Controls.Add(this.label14);
            this.clicks_groupBox.Controls.Add(this.label13);
            this.clicks_groupBox.Controls.Add(this.click3_lbl);
            this.clicks_groupBox.Controls.Add(this.click2_lbl);
            this.clicks_groupBox.Controls.Add(this.click1_lbl);
            this.clicks_groupBox.Controls.Add(this.label4);
            this.clicks_groupBox.Controls.Add(this.label5);
            this.clicks_groupBox.Controls.Add(this.label6);
            this.clicks_groupBox.ForeColor = System.Drawing.Color.Blue;
            this.clicks_groupBox.Location = new System.Drawing.Point(16, 222);
            this.clicks_groupBox.Name = "clicks_groupBox";
            this.clicks_groupBox.Size = new System.Drawing.Size(212, 250);
            this.clicks_groupBox.TabIndex = 19;
            this.clicks_groupBox.TabStop = false;
            this.clicks_groupBox.Text = "Clicks";
            // 
            // click6_txtBox
            // 
            this.click6_txtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.click6_txtBox.Location = new System.Drawing.Point(106, 217);
            this.click6_txtBox.Name = "click6_txtBox";
            this.click6_txtBox.ReadOnly = true;
            this.click6_txtBox.Size = new System.Drawing.Size(100, 23);
            this.click6_txtBox.TabIndex = 30;
            this.click6_txtBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // click5_txtBox
            // 
            this.click5_txtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.click5_txtBox.Location = new System.Drawing.Point(106, 184);
            this.click5_txtBox.Name = "click5_txtBox";
            this.click5_txtBox.ReadOnly = true;
            this.click5_txtBox.Size = new System.Drawing.Size(100, 23);
            this.click5_txtBox.TabIndex = 29;
            this.click5_txtBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // click4_txtBox
            // 
            this.click4_txtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.click4_txtBox.Location = new System.Drawing.Point(106, 151);
            this.click4_txtBox.Name = "click4_txtBox";
            this.click4_txtBox.ReadOnly = true;
            this.click4_txtBox.Size = new System.Drawing.Size(100, 23);
            this.click4_txtBox.TabIndex = 28;
            this.click4_txtBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // click3_txtBox
            // 
            this.click3_txtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.click3_txtBox.Location = new System.Drawing.Point(106, 118);
            this.click3_txtBox.Name = "click3_txtBox";
            this.click3_txtBox.ReadOnly = true;
            this.click3_txtBox.Size = new System.Drawing.Size(100, 23);
            this.click3_txtBox.TabIndex = 27;
            this.click3_txtBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // click2_txtBox
            // 
            this.click2_txtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.click2_txtBox.Location = new System.Drawing.Point(106, 85);
            this.click2_txtBox.Name = "click2_txtBox";
            this.click2_txtBox.ReadOnly = true;
            this.click2_txtBox.Size = new System.Drawing.Size(100, 23);
            this.click2_txtBox.TabIndex = 26;
            this.click2_txtBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // click1_txtBox
            // 
            this.click1_txtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.click1_txtBox.Location = new System.Drawing.Point(106, 19);
            this.click1_txtBox.Name = "click1_txtBox";
            this.click1_txtBox.ReadOnly = true;
            this.click1_txtBox.Size = new System.Drawing.Size(100, 23);
            this.click1_txtBox.TabIndex = 25;
            this.click1_txtBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // click6_lbl
            // 
            this.click6_lbl.AutoSize = true;
            this.click6_lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.click6_lbl.ForeColor = System.Drawing.Color.Black;
            this.click6_lbl.Location = new System.Drawing.Point(3, 217);
            this.click6_lbl.Name = "click6_lbl";
            this.click6_lbl.Size = new System.Drawing.Size(98, 18);
            this.click6_lbl.TabIndex = 24;
            this.click6_lbl.Text = ">Lq (Percent)";
            this.click6_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.label14.ForeColor = System.Drawing.Color.Black;
            this.label14.Location = new System.Drawing.Point(3, 185);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(33, 18);
            this.label14.TabIndex = 23;
            this.label14.Text = ">Lq";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.label13.ForeColor = System.Drawing.Color.Black;
            this.label13.Location = new System.Drawing.Point(3, 153);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(54, 18);
            this.label13.TabIndex = 22;
            this.label13.Text = ">20ms";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // click3_lbl
            // 
            this.click3_lbl.AutoSize = true;
            this.click3_lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.click3_lbl.ForeColor = System.Drawing.Color.Black;
            this.click3_lbl.Location = new System.Drawing.Point(3, 121);
            this.click3_lbl.Name = "click3_lbl";
            this.click3_lbl.Size = new System.Drawing.Size(96, 18);
            this.click3_lbl.TabIndex = 21;
            this.click3_lbl.Text = ">10ms-20ms";
            this.click3_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // click2_lbl
            // 
            this.click2_lbl.AutoSize = true;
            this.click2_lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.click2_lbl.ForeColor = System.Drawing.Color.Black;
            this.click2_lbl.Location = new System.Drawing.Point(3, 89);
            this.click2_lbl.Name = "click2_lbl";
            this.click2_lbl.Size = new System.Drawing.Size(63, 18);
            this.click2_lbl.TabIndex = 20;
            this.click2_lbl.Text = "<=10ms";
            this.click2_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // click1_lbl
            // 
            this.click1_lbl.AutoSize = true;
            this.click1_lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.click1_lbl.ForeColor = System.Drawing.Color.Black;
            this.click1_lbl.Location = new System.Drawing.Point(3, 25);
            this.click1_lbl.Name = "click1_lbl";
            this.click1_lbl.Size = new System.Drawing.Size(76, 18);
            this.click1_lbl.TabIndex = 19;
            this.click1_lbl.Text = "Click Rate";
            this.click1_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(89, 550);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(148, 13);
            this.label4.TabIndex = 17;
            this.label4.Text = "*Attenuation ( AMPTD Menu )";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Location = new System.Drawing.Point(89, 531);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(125, 13);
            this.label5.TabIndex = 16;
            this.label5.Text = "*Duration ( SPAN Menu )";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.Location = new System.Drawing.Point(89, 512);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(135, 13);
            this.label6.TabIndex = 15;
            this.label6.Text = "*Frequency ( FREQ Menu )";
            // 
            // header_groupBox
            // 
            this.header_groupBox.Controls.Add(this.productDesc_txtBox);
            this.header_groupBox.Controls.Add(this.comment_txtBox);
            this.header_groupBox.Controls.Add(this.operator_txtBox);
            this.header_groupBox.Controls.Add(this.client_txtBox);
            this.header_groupBox.Controls.Add(this.title_txtBox);
            this.header_groupBox.Controls.Add(this.comment_lbl);
            this.header_groupBox.Controls.Add(this.productDesc_lbl);
            this.header_groupBox.Controls.Add(this.operator_lbl);
            this.header_groupBox.Controls.Add(this.client_lbl);
            this.header_groupBox.Controls.Add(this.title_lbl);
            this.header_groupBox.Controls.Add(this.label1);
            this.header_groupBox.Controls.Add(this.label2);
            this.header_groupBox.Controls.Add(this.label3);
            this.header_groupBox.ForeColor = System.Drawing.Color.Blue;
            this.header_groupBox.Location = new System.Drawing.Point(14, 25);
            this.header_groupBox.Name = "header_groupBox";
            this.header_groupBox.Size = new System.Drawing.Size(777, 193);
            this.header_groupBox.TabIndex = 18;
            this.header_groupBox.TabStop = false;
            this.header_groupBox.Text = "Header";
            // 
            // productDesc_txtBox
            // 
            this.productDesc_txtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.productDesc_txtBox.Location = new System.Drawing.Point(185, 113);
            this.productDesc_txtBox.Name = "productDesc_txtBox";
            this.productDesc_txtBox.Size = new System.Drawing.Size(566, 23);
            this.productDesc_txtBox.TabIndex = 27;
            this.productDesc_txtBox.Text = "Enter product description";
            // 
            // comment_txtBox
            // 
            this.comment_txtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comment_txtBox.Location = new System.Drawing.Point(185, 144);
            this.comment_txtBox.Name = "comment_txtBox";
            this.comment_txtBox.Size = new System.Drawing.Size(566, 23);
            this.comment_txtBox.TabIndex = 26;
            this.comment_txtBox.Text = "Enter comment";
            // 
            // operator_txtBox
            // 
            this.operator_txtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.operator_txtBox.Location = new System.Drawing.Point(185, 81);
            this.operator_txtBox.Name = "operator_txtBox";
            this.operator_txtBox.Size = new System.Drawing.Size(566, 23);
            this.operator_txtBox.TabIndex = 25;
            this.operator_txtBox.Text = "Enter operator name";
            // 
            // client_txtBox
            // 
            this.client_txtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.client_txtBox.Location = new System.Drawing.Point(185, 49);
            this.client_txtBox.Name = "client_txtBox";
            this.client_txtBox.Size = new System.Drawing.Size(566, 23);
            this.client_txtBox.TabIndex = 24;
            this.client_txtBox.Text = "Enter client name";
            // 
            // title_txtBox
            // 
            this.title_txtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.title_txtBox.Location = new System.Drawing.Point(185, 18);
            this.title_txtBox.Name = "title_txtBox";
            this.title_txtBox.Size = new System.Drawing.Size(566, 23);
            this.title_txtBox.TabIndex = 23;
            this.title_txtBox.Text = "Enter title";
            // 
            // comment_lbl
            // 
            this.comment_lbl.AutoSize = true;
            this.comment_lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.comment_lbl.ForeColor = System.Drawing.Color.Black;
            this.comment_lbl.Location = new System.Drawing.Point(40, 146);
            this.comment_lbl.Name = "comment_lbl";
            this.comment_lbl.Size = new System.Drawing.Size(74, 18);
            this.comment_lbl.TabIndex = 22;
            this.comment_lbl.Text = "Comment";
            // 
            // productDesc_lbl
            // 
            this.productDesc_lbl.AutoSize = true;
            this.productDesc_lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.productDesc_lbl.ForeColor = System.Drawing.Color.Black;
            this.productDesc_lbl.Location = new System.Drawing.Point(38, 113);
            this.productDesc_lbl.Name = "productDesc_lbl";
            this.productDesc_lbl.Size = new System.Drawing.Size(99, 18);
            this.productDesc_lbl.TabIndex = 21;
            this.productDesc_lbl.Text = "Product Desc";
            // 
            // operator_lbl
            // 
            this.operator_lbl.AutoSize = true;
            this.operator_lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.operator_lbl.ForeColor = System.Drawing.Color.Black;
            this.operator_lbl.Location = new System.Drawing.Point(37, 83);
            this.operator_lbl.Name = "operator_lbl";
            this.operator_lbl.Size = new System.Drawing.Size(67, 18);
            this.operator_lbl.TabIndex = 20;
            this.operator_lbl.Text = "Operator";
            // 
            // client_lbl
            // 
            this.client_lbl.AutoSize = true;
            this.client_lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.client_lbl.ForeColor = System.Drawing.Color.Black;
            this.client_lbl.Location = new System.Drawing.Point(39, 52);
            this.client_lbl.Name = "client_lbl";
            this.client_lbl.Size = new System.Drawing.Size(45, 18);
            this.client_lbl.TabIndex = 19;
            this.client_lbl.Text = "Client";
            // 
            // title_lbl
            // 
            this.title_lbl.AutoSize = true;
            this.title_lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.title_lbl.ForeColor = System.Drawing.Color.Black;
            this.title_lbl.Location = new System.Drawing.Point(40, 22);
            this.title_lbl.Name = "title_lbl";
            this.title_lbl.Size = new System.Drawing.Size(35, 18);
            this.title_lbl.TabIndex = 18;
            this.title_lbl.Text = "Title";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(89, 550);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(148, 13);
            this.label1.TabIndex = 17;
            this.label1.Text = "*Attenuation ( AMPTD Menu )";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(89, 531);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(125, 13);
            this.label2.TabIndex = 16;
            this.label2.Text = "*Duration ( SPAN Menu )";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(89, 512);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(135, 13);
            this.label3.TabIndex = 15;
            this.label3.Text = "*Frequency ( FREQ Menu )";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.Location = new System.Drawing.Point(3, 57);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(54, 18);
            this.label10.TabIndex = 31;
            this.label10.Text = "<10ms";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label10.Click += new System.EventHandler(this.label10_Click);
            // 
            // click7_txtBox
            // 
            this.click7_txtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.click7_txtBox.Location = new System.Drawing.Point(106, 52);
            this.click7_txtBox.Name = "click7_txtBox";
            this.click7_txtBox.ReadOnly = true;
            this.click7_txtBox.Size = new System.Drawing.Size(100, 23);
            this.click7_txtBox.TabIndex = 32;
            this.click7_txtBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // MeasResultSetupControl
            // 
            this.Controls.Add(this.measResult_groupBox);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "MeasResultSetupControl";
            this.Size = new System.Drawing.Size(848, 640);
            this.Controls.SetChildIndex(this.measResult_groupBox, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.measResult_groupBox.ResumeLayout(false);
            this.measResult_groupBox.PerformLayout();
            this.overload_groupBox.ResumeLayout(false);
            this.overload_groupBox.PerformLayout();
            this.contDist_groupBox.ResumeLayout(false);
            this.contDist_groupBox.PerformLayout();
            this.expRules_groupBox.ResumeLayout(false);
            this.expRules_groupBox.PerformLayout();
            this.limit_groupBox.ResumeLayout(false);
            this.limit_groupBox.PerformLayout();
            this.addContent_groupBox.ResumeLayout(false);
            this.addContent_groupBox.PerformLayout();
            this.clicks_groupBox.ResumeLayout(false);
            this.clicks_groupBox.PerformLayout();
            this.header_groupBox.ResumeLayout(false);
            this.header_groupBox.PerformLayout();
            this.ResumeLayout(false);
            
        }
        /// <summary>
        /// On the AlphaEditorPanel context, its F2 soft key is pressed first. The header edit panel
        /// is then made current if it is not already. Last, an AlphaEditorPanel bound to the title
        /// parameter is opened on top. Edits reach the box through HeaderTitle_ValueChanged, not
        /// through this handler.
        /// </summary>
        private void TitleTxtBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);
            if (parentView.PanelBase.CurrentContext.Name == "AlphaEditorPanel")
            {
                parentView.PanelBase.CurrentContext.PerformClick(SoftKeyPosition.SK_F2);
            }
            if (parentView.PanelBase.CurrentContext.Name != "MeasResultEditHeaderPanelInfo")
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasResultEditHeaderPanelInfo), parentView));

            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(AlphaEditorPanel), parentView, m_data.SafeGet<IStringParameter>(NameStrings.MeasResultHeaderTitle)));
        }

        /// <summary>
        /// Same three-step context switch as the title box, bound to the client header parameter.
        /// </summary>
        private void ClientTxtBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);

            if (parentView.PanelBase.CurrentContext.Name == "AlphaEditorPanel")
            {
                parentView.PanelBase.CurrentContext.PerformClick(SoftKeyPosition.SK_F2);
            }
            if (parentView.PanelBase.CurrentContext.Name != "MeasResultEditHeaderPanelInfo")
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasResultEditHeaderPanelInfo), parentView));

            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(AlphaEditorPanel), parentView, m_data.SafeGet<IStringParameter>(NameStrings.MeasResultHeaderClient)));
        }

        /// <summary>
        /// Same sequence, bound to the operator header parameter.
        /// </summary>
        private void OperatorTxtBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);

            if (parentView.PanelBase.CurrentContext.Name == "AlphaEditorPanel")
            {
                parentView.PanelBase.CurrentContext.PerformClick(SoftKeyPosition.SK_F2);
            }
            if (parentView.PanelBase.CurrentContext.Name != "MeasResultEditHeaderPanelInfo")
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasResultEditHeaderPanelInfo), parentView));

            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(AlphaEditorPanel), parentView, m_data.SafeGet<IStringParameter>(NameStrings.MeasResultHeaderOperator)));
        }

        /// <summary>
        /// Same sequence, bound to the product description header parameter.
        /// </summary>
        private void ProductDescTxtBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);

            if (parentView.PanelBase.CurrentContext.Name == "AlphaEditorPanel")
            {
                parentView.PanelBase.CurrentContext.PerformClick(SoftKeyPosition.SK_F2);
            }
            if (parentView.PanelBase.CurrentContext.Name != "MeasResultEditHeaderPanelInfo")
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasResultEditHeaderPanelInfo), parentView));

            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(AlphaEditorPanel), parentView, m_data.SafeGet<IStringParameter>(NameStrings.MeasResultHeaderProductDesc)));
        }

        /// <summary>
        /// Same sequence, bound to the comment header parameter.
        /// </summary>
        private void CommentTxtBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);

            if (parentView.PanelBase.CurrentContext.Name == "AlphaEditorPanel")
            {
                parentView.PanelBase.CurrentContext.PerformClick(SoftKeyPosition.SK_F2);
            }
            if (parentView.PanelBase.CurrentContext.Name != "MeasResultEditHeaderPanelInfo")
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasResultEditHeaderPanelInfo), parentView));

            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(AlphaEditorPanel), parentView, m_data.SafeGet<IStringParameter>(NameStrings.MeasResultHeaderComment)));
        }

        /// <summary>
        /// The context is compared by name; while "MeasResultTracePanel" is current, focusing a
        /// check box leaves it in place, otherwise the export panel is activated.
        /// </summary>
        private void MeasSetupCheckBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);

            if (parentView.PanelBase.CurrentContext.Name != "MeasResultTracePanel")
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DanExportMeasResultPanelInfo), parentView));
        }

        private void DistListCheckBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);

            if (parentView.PanelBase.CurrentContext.Name != "MeasResultTracePanel")
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DanExportMeasResultPanelInfo), parentView));
        }

        private void TraceCheckBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);

            if (parentView.PanelBase.CurrentContext.Name != "MeasResultTracePanel")
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DanExportMeasResultPanelInfo), parentView));
        }

        /// <summary>
        /// Runs for user clicks and also when ConnectCheckBoxes or MeasSetupState_ValueChanged set
        /// Checked, in which case it writes back the value just read.
        /// </summary>
        private void MeasSetupCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            m_measSetupState.Value = measSetup_checkBox.Checked;
        }

        private void DistListCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            m_distListState.Value = distList_checkBox.Checked;
        }

        private void TraceCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            m_traceState.Value = trace_checkBox.Checked;
        }

        /// <summary>
        /// Queues the text update through SafeBeginInvoke instead of touching the box directly in
        /// the raising code's call; the value is read when the queued action runs, so it is the
        /// latest one.
        /// </summary>
        private void HeaderTitle_ValueChanged(object sender, System.EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                title_txtBox.Text = m_headerTitle.Value;
            });
        }

        private void HeaderClient_ValueChanged(object sender, System.EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                client_txtBox.Text = m_headerClient.Value;
            });
        }

        private void HeaderOperator_ValueChanged(object sender, System.EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                operator_txtBox.Text = m_headerOperator.Value;
            });
        }

        private void HeaderProductDesc_ValueChanged(object sender, System.EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                productDesc_txtBox.Text = m_headerProductDesc.Value;
            });
        }

        private void HeaderComment_ValueChanged(object sender, System.EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                comment_txtBox.Text = m_headerComment.Value;
            });
        }

        /// <summary>
        /// Assigning the same value does not raise CheckedChanged, so the write-back to the
        /// parameter stops here.
        /// </summary>
        private void MeasSetupState_ValueChanged(object sender, System.EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                measSetup_checkBox.Checked = m_measSetupState.Value;
            });
        }

        private void DistListState_ValueChanged(object sender, System.EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                distList_checkBox.Checked = m_distListState.Value;
            });
        }

        private void TraceState_ValueChanged(object sender, System.EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                trace_checkBox.Checked = m_traceState.Value;
            });
        }

        private void FocusChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Character 9 is tab; every other key press is marked handled so it goes no further.
        /// </summary>
        private void IgnoreKeyStrokes(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != 9)
                e.Handled = true;
        }

        /// <summary>
        /// Walks only the direct children of this control (the outer group box and the border), so
        /// controls nested in group boxes keep their TabStop settings.
        /// </summary>
        private void DisableTabStops()
        {
            foreach (Control c in this.Controls)
            {
                if( c.GetType() != typeof(ComboBox) || c.GetType() != typeof(TextBox) )
                c.TabStop = false;
            } 
        }

        private void label10_Click(object sender, System.EventArgs e)
        {
        }

        #endregion

        #region "IResultSetupControl Members"

        /// <summary>
        /// Re-reads every box and check box from the parameters and the click analysis; this is the
        /// only refresh path for the analysis figures after construction.
        /// </summary>
        public void UpdateInfo()
        {
            ConnectTextBoxes();
            ConnectCheckBoxes();
        }


        /// <summary>
        /// Focusing the check box runs MeasSetupCheckBox_GotFocus, which may switch the soft-key
        /// context.
        /// </summary>
        public void FocusFirstControl()
        {
           measSetup_checkBox.Focus();
        }

        #endregion

        /// <summary>
        /// Connects Check Boxes to Measurement Result set up params
        /// </summary>
        private void ConnectCheckBoxes()
        {
            // Each assignment that changes Checked raises CheckedChanged, which writes the same
            // value back to its parameter.
            measSetup_checkBox.Checked = m_measSetupState.Value;
            distList_checkBox.Checked = m_distListState.Value;
            trace_checkBox.Checked = m_traceState.Value;
        }

        /// <summary>
        /// Connects Text Boxes to info data 
        /// </summary>
        private void ConnectTextBoxes()
        {
            // No TextChanged handler exists in this file, so setting these texts does not write
            // back to the parameters.
            title_txtBox.Text = m_headerTitle.Value;
            client_txtBox.Text = m_headerClient.Value;
            operator_txtBox.Text = m_headerOperator.Value;
            productDesc_txtBox.Text = m_headerProductDesc.Value;
            comment_txtBox.Text = m_headerComment.Value;

            // The enum picks the click rate source: AnalysisLevel takes the rate computed by the
            // click analysis, any other value takes the stored parameter. Both print with two
            // decimals, so 1.234 shows as "1.23".
            if (m_clickRateLqType.Value.Equals(ClickRateLqType.AnalysisLevel))
            {
                click1_txtBox.Text = m_meas.DanClickAnalysis.GetAnalysisClickRate().ToString("F2");
            }
            else
            {
                click1_txtBox.Text = m_clickRateLq.Value.ToString("F2");   
            }
            
            
            // Counts are shown in click order by duration; click7 holds the under-10ms count that
            // the layout places right below the click rate.
            click2_txtBox.Text = m_meas.DanClickAnalysis.ClickLessThanOrEqualToTenMiliSecond.ToString("");
            click3_txtBox.Text = m_meas.DanClickAnalysis.ClickMoreThanTenToTwentyMiliSecond.ToString("");
            click4_txtBox.Text = m_meas.DanClickAnalysis.ClickMoveThanTwentyMiliSecond.ToString("");
            click5_txtBox.Text = m_meas.DanClickAnalysis.AnalysisLqClickCounted.ToString("");
            click6_txtBox.Text = m_meas.DanClickAnalysis.GetAnalysisClickOverLqPercentage().ToString("");
            click7_txtBox.Text = m_meas.DanClickAnalysis.ClickLessThanTenMiliSecond.ToString("");

            freq_txtBox.Text = m_freq.FormattedValue;
            // Each part is padded to two digits, so 1 hour, 5 minutes and 7 seconds shows as
            // "01:05:07"; a part over 99 prints wider.
            duration_txtBox.Text = m_hours.Value.ToString("D2") + ":" + m_minutes.Value.ToString("D2") + ":" + m_seconds.Value.ToString("D2");

            // The limit is converted to the current axis unit with two decimals, followed by the axis
            // unit name. For example, a value of 40 shows as "40.00" and then the unit name.
            unit = m_yUnit.Value;
            // Lq is shown as the analysis returns it, with one decimal, so 35.26 shows as "35.3";
            // its unit text is the string form of the parameter itself, not the
            // ConvertYAxisUnitToString label used for L.
            limit1_txtBox.Text = m_limit.GetValue(unit).ToString("F2") + " " + YAxisUnitsStateFactory.ConvertYAxisUnitToString(m_yUnit);
            limit2_txtBox.Text = m_meas.DanClickAnalysis.GetAnalysisLq().ToString("F1") + " " + m_yUnit;

            contDist1_txtBox.Text = m_meas.DanClickAnalysis.AnalysisContDistCounted.ToString();
            // Total time prints with four decimals and a seconds suffix, so 1.5 shows as "1.5000
            // s".
            contDist2_txtBox.Text = m_meas.DanClickAnalysis.AnalysisDistTotalTime.ToString("F4") + " s";

            // Exception rule and overload texts are shown exactly as the click analysis returns
            // them.
            expRule1_txtBox.Text = m_meas.DanClickAnalysis.GetSixHundredMiliSecondRuleUsedStatus();
            expRule2_txtBox.Text = m_meas.DanClickAnalysis.GetFreezerRuleUsedStatus();

            overload1_txtBox.Text = m_meas.DanClickAnalysis.GetOverloadStatus();
        }


        #region "Declarations"

        /// <summary>
        /// Control fields created in InitializeComponent; click7_txtBox and label10 are declared
        /// further down with the parameter fields.
        /// </summary>
        private GroupBox measResult_groupBox;
        private GroupBox header_groupBox;
        private Label label1;
        private Label label2;
        private Label label3;
        private GroupBox addContent_groupBox;
        private Label label7;
        private Label label8;
        private Label label9;
        private GroupBox clicks_groupBox;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label click6_lbl;
        private Label label14;
        private Label label13;
        private Label click3_lbl;
        private Label click2_lbl;
        private Label click1_lbl;
        private Label comment_lbl;
        private Label productDesc_lbl;
        private Label operator_lbl;
        private Label client_lbl;
        private Label title_lbl;
        private GroupBox overload_groupBox;
        private Label overload1_lbl;
        private Label label29;
        private Label label30;
        private Label label31;
        private GroupBox contDist_groupBox;
        private Label contDist2_lbl;
        private Label contDist1_lbl;
        private Label label12;
        private Label label15;
        private Label label21;
        private GroupBox expRules_groupBox;
        private Label expRule2_lbl;
        private Label expRule1_lbl;
        private Label label24;
        private Label label25;
        private Label label26;
        private GroupBox limit_groupBox;
        private Label limit2_lbl;
        private Label limit1_lbl;
        private Label label18;
        private Label label19;
        private Label label20;
        private TextBox productDesc_txtBox;
        private TextBox comment_txtBox;
        private TextBox operator_txtBox;
        private TextBox client_txtBox;
        private TextBox title_txtBox;
        private TextBox duration_txtBox;
        private Label duration_lbl;
        private TextBox freq_txtBox;
        private Label freq_lbl;
        private TextBox overload1_txtBox;
        private TextBox contDist2_txtBox;
        private TextBox contDist1_txtBox;
        private TextBox expRule2_txtBox;
        private TextBox expRule1_txtBox;
        private TextBox limit2_txtBox;
        private TextBox limit1_txtBox;
        private TextBox click6_txtBox;
        private TextBox click5_txtBox;
        private TextBox click4_txtBox;
        private TextBox click3_txtBox;
        private TextBox click2_txtBox;
        private TextBox click1_txtBox;
        private CheckBox distList_checkBox; 
        private CheckBox measSetup_checkBox;       

        /// <summary>
        /// Parameter fields filled in the constructor; the header and state ones also drive the
        /// ValueChanged handlers.
        /// </summary>
        private IStringParameter m_headerTitle;
        private IStringParameter m_headerClient;
        private IStringParameter m_headerOperator;
        private IStringParameter m_headerProductDesc;
        private IStringParameter m_headerComment;
        private IBooleanParameter m_measSetupState;
        private IBooleanParameter m_distListState;
        /// <summary>
        /// Click rate shown only when m_clickRateLqType is not AnalysisLevel.
        /// </summary>
        private IDoubleParameter m_clickRateLq;
        private IEnumParameter m_clickRateLqType;
        private CheckBox trace_checkBox;
        private IBooleanParameter m_traceState;
        private IIntParameter m_hours;
        private IIntParameter m_minutes;
        private IIntParameter m_seconds;
        private TextBox click7_txtBox;
        private Label label10;
        #endregion
    }
}
