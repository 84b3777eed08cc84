/*
 * Shows a table of logical channel settings, read from the parent measurement's data dictionary,
 * inside a CMMBLCHConfig graph control hosted on a ResultControl. The constructor builds the child
 * control and caches the dictionary. ControlActivate and ControlInactivate attach and detach the
 * dirty-marker handler and should be called in pairs. DrawResults sets the child's visibility from
 * the annotation flags. It then fills either one placeholder row of "---" or one row per channel
 * through UpdateTableElement, and pushes the row array to the child. The array is kept across
 * draws and replaced only when the needed row count changes.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.CMMBEvmMeasurement
{
    [DesignerCategory("")]
    public class QuadLCHConfigControl : ResultControl
    {
        private System.ComponentModel.IContainer components;
        private Agilent.SA.Graph.CMMBLCHConfig m_LCHConfigWindow;
        private Agilent.SA.Application.IMeasurement m_ParentMeas;
        private CMMBEvmViewContainer m_ParentDisplay;
        private IDataDictionary m_data;
        /// <summary>
        /// Row buffer reused by every DrawResults call; it is reallocated only when its length
        /// differs from the number of rows needed.
        /// </summary>
        private CMMBLCHConfigTableMember[] m_ResultTableElements = null;

        public QuadLCHConfigControl( Agilent.SA.Application.IMeasurement parent, CMMBEvmViewContainer display)
        {
            this.InitializeComponent();
            m_ParentMeas = parent;
            m_ParentDisplay = display;
            // Cached once, so every later parameter lookup in this control goes through the same
            // dictionary.
            m_data = m_ParentMeas.DataDictionary;
            this.DefaultMetrics = this.m_LCHConfigWindow;
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Places the 440x323 child at (3,0) inside the 449x349 control. The two SetChildIndex
        /// calls run in order, which leaves _border at index 0, in front of the child in z-order.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_LCHConfigWindow = new Agilent.SA.Graph.CMMBLCHConfig();
            this.SuspendLayout();
            // 
            // _border 

            this._border.Size = new System.Drawing.Size(449, 349);
            // 
            // ScreenAnnotations
            //
            this.m_LCHConfigWindow.AnnotationOn = true;
            // 
            // m_LCHConfigWindow
            // 
            this.m_LCHConfigWindow.BackColor = System.Drawing.Color.Black;
            this.m_LCHConfigWindow.CausesValidation = false;
            this.m_LCHConfigWindow.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_LCHConfigWindow.Location = new System.Drawing.Point(3, 0);
            this.m_LCHConfigWindow.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_LCHConfigWindow.MetricsBackColor = System.Drawing.Color.Black;
            this.m_LCHConfigWindow.MetricsRedColor = System.Drawing.Color.Red;
            this.m_LCHConfigWindow.MetricsTextColor = System.Drawing.Color.White;
            this.m_LCHConfigWindow.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_LCHConfigWindow.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_LCHConfigWindow.Name = "m_LCHConfigWindow";
            this.m_LCHConfigWindow.Size = new System.Drawing.Size(440, 323);
            this.m_LCHConfigWindow.TabIndex = 1;
            this.m_LCHConfigWindow.Theme = Agilent.SA.Types.Themes.Trace;
            // 
            // QuadLCHConfigControl
            // 
            this.Controls.Add(this.m_LCHConfigWindow);
            this.Name = "QuadLCHConfigControl";
            this.Size = new System.Drawing.Size(449, 349);
            this.Controls.SetChildIndex(this.m_LCHConfigWindow, 0);
            this.Controls.SetChildIndex(this._border, 0);

            this.ResumeLayout(false);
        }

        /// <summary>
        /// Calls the handler once right after subscribing, so the marker matches the current
        /// parameter value without waiting for a change. A second call without ControlInactivate in
        /// between would subscribe the handler twice.
        /// </summary>
        public void ControlActivate()
        {
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged += new EventHandler(dirtyMarker_ValueChanged);
            dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }

        public void ControlInactivate()
        {
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // A freshly created delegate still unsubscribes, because delegate equality compares
            // the target object and the method.
            dirtyMarker.AfterValueChanged -= new EventHandler(dirtyMarker_ValueChanged);
        }

        public void DrawResults()
        {
            #region Set visibility of the control

            // The child is hidden when either annotation flag is off; both must be true for it to
            // show.
            if (!m_data.SafeGet<IBooleanParameter>("ScreenAnnotState").Value ||
                !m_data.SafeGet<IBooleanParameter>("SystemAnnotations").Value)
            {
                this.m_LCHConfigWindow.Visible = false;
            }

            else
            {
                this.m_LCHConfigWindow.Visible = true;
            }
            #endregion

            UpdateColors();

            #region Invalidations

            // Any one of these conditions shows the placeholder row: no frame sync, invalid LCH,
            // invalid slot, or trigger source None.
            if (!m_data.SafeGet<IBooleanParameter>("IsFrameSync").Value || m_data.SafeGet<IBooleanParameter>("InvalidLCH").Value ||
                m_data.SafeGet<IBooleanParameter>("InvalidSlot").Value || m_data.SafeGet<IEnumParameter>("TriggerSource").Value.Equals(TriggerSource.None)) 
            {
                if (m_ResultTableElements == null || m_ResultTableElements.Length != 1)
                {
                    m_ResultTableElements = new CMMBLCHConfigTableMember[1];
                }

                // The single row has every column set to "---" so the table shows no stale channel
                // data.
                for (int t = 0; t < 1; t++)
                {
                    m_ResultTableElements[t].LCHName = "---";
                    m_ResultTableElements[t].Range = "---";
                    m_ResultTableElements[t].ModType = "---";
                    m_ResultTableElements[t].RSCodeRate = "---";
                    m_ResultTableElements[t].LDPCCodeRate = "---";
                    m_ResultTableElements[t].Scramble = "---";
                    m_ResultTableElements[t].Interleaving = "---";
                }
            }
            #endregion

            else
            {
                // The row count follows LCH_Number; for example, 3 gives rows named CLCH, SLCH0
                // and SLCH1.
                IIntParameter lchNumber = m_data.SafeGet("LCH_Number") as IIntParameter;
                if (m_ResultTableElements == null || m_ResultTableElements.Length != lchNumber.Value)
                {
                    m_ResultTableElements = new CMMBLCHConfigTableMember[lchNumber.Value];
                }

                for (int i = 0; i < lchNumber.Value; i++)
                {

                    UpdateTableElement(ref m_ResultTableElements, i);

                }
            }
            // The whole array is handed over on every draw, including unchanged rows.
            m_LCHConfigWindow.SetLCHTableValue(this.m_ResultTableElements);
            this.Invalidate();
            
        }

        /// <summary>
        /// The lambda rereads the parameter when it runs, so it shows the value at that moment
        /// rather than the value when the event fired.
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                this.m_LCHConfigWindow.DirtyMarker.Visible = dirtyMarker.Value;
                this.m_LCHConfigWindow.Invalidate(false);
            });
        }

        private void UpdateColors()
        {
			this.BackColor = m_LCHConfigWindow.MetricsBackColor;
            
       }

        /// <summary>
        /// Fills one row from seven per-channel integer arrays, all read at the same index, so
        /// index must be within every array. Row 0 is named "CLCH", and row n is named "SLCH"
        /// followed by n-1; index 3 gives "SLCH2".
        /// </summary>
        private void UpdateTableElement(ref CMMBLCHConfigTableMember[] tableElements, int index)
        {
                IIntParameterArray LCH_RSCodeRate2 = m_data.SafeGet("LCH_RS") as IIntParameterArray;
                IIntParameterArray LCH_InterleavingMode2 = m_data.SafeGet("LCH_Interleaving") as IIntParameterArray;
                IIntParameterArray LCH_LDPCCodeRate2 = m_data.SafeGet("LCH_LDPC") as IIntParameterArray;
                IIntParameterArray LCH_ModulationType2 = m_data.SafeGet("LCH_ModType") as IIntParameterArray;
                IIntParameterArray LCH_Sync2 = m_data.SafeGet("LCH_Scramble") as IIntParameterArray;
                IIntParameterArray LCH_Length2 = m_data.SafeGet("LCH_Length") as IIntParameterArray;
                IIntParameterArray LCH_Start2 = m_data.SafeGet("LCH_Start") as IIntParameterArray;
                int temp;

                if (index == 0)
                    tableElements[index].LCHName = "CLCH";
                else
                {
                    temp = index - 1;
                    tableElements[index].LCHName = "SLCH" + temp.ToString();
                }

                // A one-symbol channel shows only its start. Otherwise the range is start to
                // start+length-1; start 5 with length 4 gives "5-8".
                temp = (LCH_Length2)[index].Value;
                if (temp.Equals(1))
                    tableElements[index].Range = (LCH_Start2)[index].Value.ToString();
                else
                    tableElements[index].Range = ((LCH_Start2)[index].Value).ToString() + "-" + ((LCH_Start2)[index].Value + (LCH_Length2)[index].Value - 1).ToString();

                // Codes are compared as the decimal text of the integer: 0, 1 and 2 map to BPSK,
                // QPSK and 16QAM, and any other value shows "---".
                var modType = (LCH_ModulationType2)[index].Value.ToString();
                switch (modType)
                {
                    case "0":
                        tableElements[index].ModType = "BPSK";
                        break;
                    case "1":
                        tableElements[index].ModType = "QPSK";
                        break;
                    case "2":
                        tableElements[index].ModType = "16QAM";
                        break;
                    default:
                        tableElements[index].ModType = "---";
                        break;
                }

                // Codes 0 to 3 map to the four listed code pairs; other values show "---".
                var rsCodeRate = (LCH_RSCodeRate2)[index].Value.ToString();
                switch (rsCodeRate)
                {
                    case "0":
                        tableElements[index].RSCodeRate = "240,240";
                        break;
                    case "1":
                        tableElements[index].RSCodeRate = "240,224";
                        break;
                    case "2":
                        tableElements[index].RSCodeRate = "240,192";
                        break;
                    case "3":
                        tableElements[index].RSCodeRate = "240,176";
                        break;
                    default:
                        tableElements[index].RSCodeRate = "---";
                        break;
                }

                // Only codes 0 and 1 have labels.
                var ldpcCodeRate = (LCH_LDPCCodeRate2)[index].Value.ToString();
                switch (ldpcCodeRate)
                {
                    case "0":
                        tableElements[index].LDPCCodeRate = "1/2";
                        break;
                    case "1":
                        tableElements[index].LDPCCodeRate = "3/4";
                        break;
                    default:
                        tableElements[index].LDPCCodeRate = "---";
                        break;
                }

                // Values 0 through 7 inclusive become "Mode" plus the value, so 5 gives "Mode5".
                if ((LCH_Sync2)[index].Value >= 0 && (LCH_Sync2)[index].Value <= 7)
                {
                    temp = (LCH_Sync2)[index].Value;
                    tableElements[index].Scramble = "Mode" + temp.ToString();
                }

                else
                    tableElements[index].Scramble = "---";


                // Only 1 through 3 are accepted here; 0 shows "---", unlike the scramble range,
                // which starts at 0.
                if ((LCH_InterleavingMode2)[index].Value >= 1 && (LCH_InterleavingMode2)[index].Value <= 3)
                {
                    temp = (LCH_InterleavingMode2)[index].Value;
                    tableElements[index].Interleaving = "Mode" + temp.ToString();
                }
                else
                    tableElements[index].Interleaving = "---";



        }

        /// <summary>
        /// Exposes the child graph control to code outside this class.
        /// </summary>
        public CMMBLCHConfig LCHConfigWindow
		{
			get { return this.m_LCHConfigWindow; }
		}
    }
    
}
