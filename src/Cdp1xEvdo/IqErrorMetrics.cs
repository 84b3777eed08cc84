/*
 * Shows a measurement's scalar IQ-error results as a text metrics panel hosted in a ResultControl.
 * The constructor builds the panel and makes it the default metrics. InitializeParameters binds
 * the result parameters and hides three panel fields that DrawResults does not fill. DrawResults
 * formats the code channel, symbol rate, modulation, error and power values into the panel's text
 * fields. OnRefresh and the dirty-flag handler only repaint the panel or toggle its dirty marker.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using Keysight.SA.Data;

using Agilent.SA.Graph;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph.DrawEngine;

using Agilent.Common.Tbs.Memory;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    [DesignerCategory("")]
    public class IqErrorMetrics : ResultControl
    {
        private Agilent.SA.Graph.IqErrorMetrics m_iqErrorMetrics;      
        private IBooleanParameter m_dirtyFlag;

        private IDataDictionary _data;

        private IEnumParameter m_measType;

        private IDoubleParameter m_sresSymbolEvmRms;
        private IDoubleParameter m_sresSymbolEvmPeak;
        private IDoubleParameter m_sresSymbolMagError;
        private IDoubleParameter m_sresSymbolPhaseError;
        private IDoubleParameter m_sresTotalPowerByChip;
        private IDoubleParameter m_sresAvgChannelPower;
        private IIntParameter m_sresModScheme;
        private IIntParameter m_sresCodeLevel;
        private IIntParameter m_sresCodeNumber;

        public Agilent.SA.Graph.IqErrorMetrics IqErrMetrics
        {
            get
            {
                return m_iqErrorMetrics;
            }
        }

        /// <summary>
        /// The panel field is null until InitializeComponent creates it, so that call must come
        /// before DefaultMetrics is assigned.
        /// </summary>
        public IqErrorMetrics(IDataDictionary data)
        {
            _data = data;

            InitializeComponent();

            DefaultMetrics = m_iqErrorMetrics; 
        }

        /// <summary>
        /// Must run before DrawResults, which reads these parameters. Channel code length and
        /// number come from the WalshCodeLength and WalshCodeNum parameters rather than from
        /// results-name constants.
        /// </summary>
        public void InitializeParameters()
        {
            m_sresSymbolEvmRms = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(RLNameStringResults.SresSymbolEvmRms);
            m_sresSymbolEvmPeak = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(RLNameStringResults.SresSymbolEvmPeak);
            m_sresSymbolMagError = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(RLNameStringResults.SresSymbolMagError);
            m_sresSymbolPhaseError = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(RLNameStringResults.SresSymbolPhaseError);
            m_sresTotalPowerByChip = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(RLNameStringResults.SresTotalPowerByChip);
            m_sresAvgChannelPower = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(RLNameStringResults.SresAvgChannelPower);
           
            m_iqErrorMetrics.LabelTDpch.Visible = false;
            m_iqErrorMetrics.ValueTau.Visible = false;
            m_iqErrorMetrics.ValueSymbsAndSlot.Visible = false;
            
            m_sresModScheme = _data.SafeGet<Keysight.SA.Data.IIntParameter>(RLNameStringResults.SresModScheme);
            m_sresCodeLevel = _data.SafeGet<Keysight.SA.Data.IIntParameter>("WalshCodeLength");
            m_sresCodeNumber = _data.SafeGet<Keysight.SA.Data.IIntParameter>("WalshCodeNum");

            m_dirtyFlag = _data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");
            m_measType = _data.SafeGet<Keysight.SA.Data.IEnumParameter>("MeasType");            
        }

        /// <summary>
        /// Adds the dirty-flag handler after the base class wires its own events;
        /// UnInitializeEvents removes it again.
        /// </summary>
        protected override void InitializeEvents()
        {
            base.InitializeEvents();

            // Data change            
            EventConnectionManager.Add(m_dirtyFlag, DirtyFlagValueChanged);
        }

        protected override void UnInitializeEvents()
        {
            base.UnInitializeEvents();

            EventConnectionManager.Remove(m_dirtyFlag);    
        }

        /// <summary>
        /// Syncs the dirty marker with the current flag as soon as the control becomes active.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            DirtyFlagValueChanged(null, EventArgs.Empty);
        }

        protected override void InActivate()
        {
            base.InActivate();
        }
       
        /// <summary>
        /// Sizes the control, the border and the panel to 440 by 280, and docks the panel to fill.
        /// The two SetChildIndex calls end with the border at index 0, in front of the panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_iqErrorMetrics = new Agilent.SA.Graph.IqErrorMetrics();
            this.SuspendLayout();
            // 
            // _border
            // 			
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(440, 280);

            // 
            // m_iqErrorMetrics
            // 
            this.m_iqErrorMetrics.BackColor = System.Drawing.Color.Black;
            this.m_iqErrorMetrics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_iqErrorMetrics.Location = new System.Drawing.Point(0, 0);
            this.m_iqErrorMetrics.Name = "m_iqErrorMetrics";
            this.m_iqErrorMetrics.Size = new System.Drawing.Size(440, 280);
            this.m_iqErrorMetrics.TabIndex = 1;
            // 
            // IqErrorMetrics
            // 
            this.Controls.Add(this.m_iqErrorMetrics);
            this.Name = "IqErrorMetrics";
            this.Size = new System.Drawing.Size(440, 280);
            this.Controls.SetChildIndex(this.m_iqErrorMetrics, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Builds the channel label from code length and code number: 16 and 3 give W16(3). A
        /// non-positive length or a negative number gives the placeholder W-(-).
        /// </summary>
        private string GenChannelInfoText(int codeLevel, int codeIndex)
        {
            string ret;
            
            if ((codeLevel > 0) && (codeIndex >= 0))
            {
                ret = "W" + codeLevel + "(" + codeIndex + ")";
            }
            else
            {
                ret = "W-(-)";
            }

            return ret;
        }

        private void SetTextDisplayString(TextDisplay tx, string text)
        {
            tx.UseExternalFormat = true;
            tx.FormatedString = text;
        }

        /// <summary>
        /// Values above -999 are shown with the given number format. -999 or lower, including
        /// -999.0 itself, is shown as three dashes.
        /// </summary>
        private void SetTextDisplayDoubleValue(TextDisplay tx, double txValue, string  format)
        {
            if (txValue > -999.0)
            {
                tx.UseExternalFormat = false;                
                tx.FormatType = format;
                tx.Value = txValue;
            }
            else
            {
                tx.UseExternalFormat = true;
                tx.FormatedString = "---";
            }
        }

        /// <summary>
        /// Channel power is labelled dBc for the SymbolEvmRho measurement type and dBm for every
        /// other type.
        /// </summary>
        private string UnitDbStringByMeasType(RLMeasType measType)
        {
            if (measType == RLMeasType.SymbolEvmRho)
            {
                return "dBc";
            }
            else
            {
                return "dBm";
            }
        }

        public void DrawResults()
        {
            int codeLevel = m_sresCodeLevel.Value;
            int codeIndex = m_sresCodeNumber.Value;            
 
            string modScheme = CalculateUtil.GetModSchemeInString(m_sresModScheme.Value);
 
            string channelInfoText = GenChannelInfoText(codeLevel, codeIndex);                         
            
            int symolRate = CalculateUtil.GetSymbolRate(codeLevel);
            
            double symbolRateInKhz = (double)symolRate / 1000.0;
            
            // A rate of 7500 is written as the fixed text 7.5. Other rates are divided by 1000 and
            // printed with double.ToString, so 38400 prints as 38.4 under a dot-decimal culture.
            string symbolRateText = (symolRate == 7500) ? "7.5" : symbolRateInKhz.ToString();
                        
            // Produces text such as W16(3) 38.4ksps followed by the modulation scheme string.
            string codeInfoText = channelInfoText + " " + symbolRateText + "ksps" + " " + modScheme;            
            
            SetTextDisplayString(m_iqErrorMetrics.ValueCode, codeInfoText);

            SetTextDisplayDoubleValue(m_iqErrorMetrics.ValueEvmRms, m_sresSymbolEvmRms.Value, "F3");
            SetTextDisplayDoubleValue(m_iqErrorMetrics.ValueEvmPeak, m_sresSymbolEvmPeak.Value, "F3");            
            SetTextDisplayDoubleValue(m_iqErrorMetrics.ValueMagError, m_sresSymbolMagError.Value, "F3");
            SetTextDisplayDoubleValue(m_iqErrorMetrics.ValuePhaseError, m_sresSymbolPhaseError.Value, "F3");

            SetTextDisplayDoubleValue(m_iqErrorMetrics.ValueTotalPower, m_sresTotalPowerByChip.Value, "F3");

            string unitOfAverageChannelPower = UnitDbStringByMeasType((RLMeasType)m_measType.Value);
            // Unlike the other values, channel power skips the -999 check and is always printed
            // with three decimals plus its unit.
            string averageChannelPowerWithUnit = m_sresAvgChannelPower.Value.ToString("F3") + " " + unitOfAverageChannelPower;
            SetTextDisplayString(m_iqErrorMetrics.ValueChannelPower, averageChannelPowerWithUnit);
                        
            m_iqErrorMetrics.Invalidate(false);
        }

        /// <summary>
        /// Only ScalarResults repaints the panel; the text values themselves change only when
        /// DrawResults is called.
        /// </summary>
        public void OnRefresh(object sender, EventArgs e)
        {
            RefreshEventArgs rea = (RefreshEventArgs)e;
            string refreshType = rea.RefreshType;
            switch (refreshType)
            {
                case "ScalarResults":
                    m_iqErrorMetrics.Invalidate(false);
                    break;
            }             
        }

        private void DirtyFlagValueChanged(object sender, EventArgs e)
        {
            // Queued onto this control's UI thread; shows the panel's dirty marker while the flag
            // is true, then repaints.
            ControlsHelper.SafeBeginInvoke(this,
                delegate
                {
                    IqErrMetrics.DirtyMarker.Visible = m_dirtyFlag.Value;
                    IqErrMetrics.Invalidate(false);
                });
        }     
    }
}
