using System;

namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
    [System.ComponentModel.DesignerCategory("")]
    public class BERResultMetrics : Agilent.SA.Application.Controls.ResultControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Agilent.SA.Application.IMeasurement m_ParentMeas;
        private Agilent.SA.InstInterfaces.IDataDictionary m_data;
        private SA.Graph.DigitalCATVBERViewResultMetrics m_BERResultMetrics;
       
        /// <summary>
        /// Constructor - pass in a reference to the parent measurement
        /// </summary>
        /// <param name="parent"></param>
        public BERResultMetrics(Agilent.SA.Application.IMeasurement parent)
        {
            InitializeComponent();

            this.m_ParentMeas = parent;
            m_data = ((SA.InstInterfaces.IDataContainer)m_ParentMeas).DataDictionary;

            this.DefaultMetrics = this.m_BERResultMetrics;
        }

        #region Component Designer generated code
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_BERResultMetrics = new SA.Graph.DigitalCATVBERViewResultMetrics();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(848, 616);
            // 
            // m_BERResultMetrics
            // 
            this.m_BERResultMetrics.AnnotationOn = true;
            this.m_BERResultMetrics.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_BERResultMetrics.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_BERResultMetrics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_BERResultMetrics.Location = new System.Drawing.Point(0, 0);
            this.m_BERResultMetrics.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_BERResultMetrics.MetricsBackColor = System.Drawing.Color.Black;
            this.m_BERResultMetrics.MetricsRedColor = System.Drawing.Color.Red;
            this.m_BERResultMetrics.MetricsTextColor = System.Drawing.Color.White;
            this.m_BERResultMetrics.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_BERResultMetrics.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_BERResultMetrics.Name = "m_BERResultMetrics";
            this.m_BERResultMetrics.Size = new System.Drawing.Size(848, 616);
            this.m_BERResultMetrics.TabIndex = 1;
            this.m_BERResultMetrics.Theme = default(Agilent.SA.Types.Themes);
            // 
            // BERResultMetrics
            // 
            this.BackColor = System.Drawing.SystemColors.ControlText;
            this.Controls.Add(this.m_BERResultMetrics);
            this.Name = "BERResultMetrics";
            this.Size = new System.Drawing.Size(848, 616);
            this.Controls.SetChildIndex(this.m_BERResultMetrics, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Called from the results view when the control is activated 
        /// </summary>
        public void ControlActivate()
        {
            Keysight.SA.Data.IBooleanParameter dirtyMarker = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged += new EventHandler(dirtyMarker_ValueChanged);

            dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        ///  Called from the results view when the control is deactivated
        /// </summary>
        public void ControlInactivate()
        {
            Keysight.SA.Data.IBooleanParameter dirtyMarker = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged -= new EventHandler(dirtyMarker_ValueChanged);
        }

        /// <summary>
        /// Called to draw the results on display
        /// </summary>
        public void DrawResults()
        {
            UpdateColors();

            if (m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("Radio Std").Value.Equals(
                                                                  DigitalCATVModeParamStateFactory.enumRadioStd.J83ASingle))
            {
                m_BERResultMetrics.PacketErrorRatio_label.Visible = false;
                m_BERResultMetrics.PacketErrorRatio.Visible = false;
                m_BERResultMetrics.PacketErrorCount.Visible = false;
                m_BERResultMetrics.PacketCount.Visible = false;
                m_BERResultMetrics.LeftBracket_label2.Visible = false;
                m_BERResultMetrics.RightBracket_label2.Visible = false;
                m_BERResultMetrics.Slash_label2.Visible = false;
                m_BERResultMetrics.label1.Visible = false;
                m_BERResultMetrics.label32.Visible = false;
                m_BERResultMetrics.label33.Visible = false;
                m_BERResultMetrics.IJValueLabel.Visible = true;
                m_BERResultMetrics.IJValueText.Visible = true;
            }
            else
            {
                m_BERResultMetrics.PacketErrorRatio_label.Visible = true;
                m_BERResultMetrics.PacketErrorRatio.Visible = true;
                m_BERResultMetrics.PacketErrorCount.Visible = true;
                m_BERResultMetrics.PacketCount.Visible = true;
                m_BERResultMetrics.LeftBracket_label2.Visible = true;
                m_BERResultMetrics.RightBracket_label2.Visible = true;
                m_BERResultMetrics.Slash_label2.Visible = true;
                m_BERResultMetrics.label1.Visible = true;
                m_BERResultMetrics.label32.Visible = true;
                m_BERResultMetrics.label33.Visible = true;
                m_BERResultMetrics.IJValueLabel.Visible = false;
                m_BERResultMetrics.IJValueText.Visible = false;
            }

            if (m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResBitNumberBeforeRS").Value > 0)
            {
                m_BERResultMetrics.ErrCountBeforeRS.Text = Utilities.GetFormattedValue(m_data, "ResBitErrCountBeforeRS");
                m_BERResultMetrics.TotalNumBeforeRS.Text = Utilities.GetFormattedValue(m_data, "ResBitNumberBeforeRS");
                m_BERResultMetrics.BERBeforeRS.Text = Utilities.GetFormattedValue(m_data, "ResBERBeforeRS");
                m_BERResultMetrics.ErrCountAfterRS.Text = Utilities.GetFormattedValue(m_data, "ResBitErrCountAfterRS");
                m_BERResultMetrics.TotalNumAfterRS.Text = Utilities.GetFormattedValue(m_data, "ResBitNumberAfterRS");
                m_BERResultMetrics.BERAfterRS.Text = Utilities.GetFormattedValue(m_data, "ResBERAfterRS");

                m_BERResultMetrics.PacketErrorCount.Text = Utilities.GetFormattedValue(m_data, "ResPacketErrCountAfterRS");
                m_BERResultMetrics.PacketCount.Text = Utilities.GetFormattedValue(m_data, "ResPacketCountBeforeRS");
                m_BERResultMetrics.PacketErrorRatio.Text = Utilities.GetFormattedValue(m_data, "ResPacketErrorRatio");
            }
            else
            {
                m_BERResultMetrics.ErrCountBeforeRS.Text = "---";
                m_BERResultMetrics.TotalNumBeforeRS.Text = "---";
                m_BERResultMetrics.BERBeforeRS.Text = "---";
                m_BERResultMetrics.ErrCountAfterRS.Text = "---";
                m_BERResultMetrics.TotalNumAfterRS.Text = "---";
                m_BERResultMetrics.BERAfterRS.Text = "---";
                m_BERResultMetrics.PacketErrorCount.Text = "---";
                m_BERResultMetrics.PacketCount.Text = "---";
                m_BERResultMetrics.PacketErrorRatio.Text = "---";
            }

           switch (m_data.SafeGet<Keysight.SA.Data.IIntParameter>("ResInterleaverControlWord").Value)
           {
                case -1:
                    m_BERResultMetrics.IJValueText.Text = "---/---";
                    break;
                case 0: case 1:
                    m_BERResultMetrics.IJValueText.Text = "128/1";
                    break;
                case 2:
                    m_BERResultMetrics.IJValueText.Text = "128/2";
                    break;
                case 3:
                    m_BERResultMetrics.IJValueText.Text = "64/2";
                    break;
                case 4:
                    m_BERResultMetrics.IJValueText.Text = "128/3";
                    break;
                case 5:
                    m_BERResultMetrics.IJValueText.Text = "32/4";
                    break;
                case 6:
                    m_BERResultMetrics.IJValueText.Text = "128/4";
                    break;
                case 7:
                    m_BERResultMetrics.IJValueText.Text = "16/8";
                    break;
                case 8:
                    m_BERResultMetrics.IJValueText.Text = "128/5";
                    break;
                case 9:
                    m_BERResultMetrics.IJValueText.Text = "8/16";
                    break;
                case 10:
                    m_BERResultMetrics.IJValueText.Text = "128/6";
                    break;
                case 12:
                    m_BERResultMetrics.IJValueText.Text = "128/7";
                    break;
                case 14:
                    m_BERResultMetrics.IJValueText.Text = "128/8";
                    break;
            }


            this.Invalidate(); 
        }

        private void UpdateColors()
        {
            //Update color information for each text to the defined themes
            m_BERResultMetrics.ErrCountBeforeRS.ForeColor = m_BERResultMetrics.MetricsTextColor;
            m_BERResultMetrics.TotalNumBeforeRS.ForeColor = m_BERResultMetrics.MetricsTextColor;
            m_BERResultMetrics.BERBeforeRS.ForeColor = m_BERResultMetrics.MetricsTextColor;
            m_BERResultMetrics.ErrCountAfterRS.ForeColor = m_BERResultMetrics.MetricsTextColor;
            m_BERResultMetrics.TotalNumAfterRS.ForeColor = m_BERResultMetrics.MetricsTextColor;
            m_BERResultMetrics.BERAfterRS.ForeColor = m_BERResultMetrics.MetricsTextColor;

            m_BERResultMetrics.PacketCount.ForeColor = m_BERResultMetrics.MetricsTextColor;
            m_BERResultMetrics.PacketErrorCount.ForeColor = m_BERResultMetrics.MetricsTextColor;
            m_BERResultMetrics.PacketErrorRatio.ForeColor = m_BERResultMetrics.MetricsTextColor;

            this.BackColor = m_BERResultMetrics.MetricsBackColor;
        }
		private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, new System.Windows.Forms.MethodInvoker(
            delegate()
            {
                Keysight.SA.Data.IBooleanParameter dirtyMarker = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");
                m_BERResultMetrics.DirtyMarker.Visible = dirtyMarker.Value;
                m_BERResultMetrics.Invalidate(false);
            }
            ));
        }

    }//class BERResultMetrics
}
