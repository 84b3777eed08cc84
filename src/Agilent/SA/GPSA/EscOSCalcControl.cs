/*
 * Shows a fixed picture of the open or the short calculation connection, loaded from JPG images
 * embedded in the assembly. SetupResult shows the open picture. After that, Activate and changes
 * to the two calc-active flags call UpdateDiagram, which picks the picture from those flags.
 * InitializeEvents and UnInitializeEvents add and remove the flag subscriptions as a pair. Each
 * picture swap is sent to the UI thread through ControlsHelper.SafeBeginInvoke.
 */
using System;
using System.IO;
using System.Reflection;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Backplane;

namespace Agilent.SA.GPSA
{
    /// <summary>
    /// Control for ESC Open/Short Calculation
    /// </summary>
    [DesignerCategory("")]
    public class EscOSCalcControl : ResultControl, ICommonResultsControl
    {
        private GroupBox DiagramGroup;
        private PictureBox DiagramDisplay;

        private IDataDictionary m_data;
        /// <summary>
        /// Flags read by UpdateDiagram; open is checked first and so wins if both are true.
        /// </summary>
        private IBooleanParameter m_escOpenCalcActive;
        private IBooleanParameter m_escShortCalcActive;


        /// <summary>
        /// Initializes an instance of this class.
        /// </summary>
        /// <param name="data">data.</param>
        public EscOSCalcControl(IDataDictionary data)
        {
            m_data = data;
            // These must be read before InitializeEvents runs, since it subscribes to both
            // parameters.
            m_escOpenCalcActive = data.SafeGet<IBooleanParameter>("EscOpenCalcActive");
            m_escShortCalcActive = data.SafeGet<IBooleanParameter>("EscShortCalcActive");

            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public EscOSCalcControl()
        {
            // This constructor leaves m_data and both flag parameters unset.
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.DiagramGroup = new System.Windows.Forms.GroupBox();
            this.DiagramDisplay = new System.Windows.Forms.PictureBox();
            this.DiagramGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DiagramDisplay)).BeginInit();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(848, 640);
            this._border.TabStop = false;
            // 
            // DiagramGroup
            // 
            this.DiagramGroup.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.DiagramGroup.Controls.Add(this.DiagramDisplay);
            this.DiagramGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DiagramGroup.Location = new System.Drawing.Point(8, 19);
            this.DiagramGroup.Name = "DiagramGroup";
            this.DiagramGroup.Size = new System.Drawing.Size(832, 605);
            this.DiagramGroup.TabIndex = 2;
            this.DiagramGroup.TabStop = false;
            // 
            // DiagramDisplay
            // 
            this.DiagramDisplay.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.DiagramDisplay.Enabled = false;
            this.DiagramDisplay.Location = new System.Drawing.Point(21, 25);
            this.DiagramDisplay.Name = "DiagramDisplay";
            this.DiagramDisplay.Size = new System.Drawing.Size(767, 552);
            this.DiagramDisplay.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.DiagramDisplay.TabIndex = 18;
            this.DiagramDisplay.TabStop = false;
            // 
            // DUTSetupForm
            // 
            this.Controls.Add(this.DiagramGroup);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "DUTSetupControl";
            this.Size = new System.Drawing.Size(848, 640);
            this.Controls.SetChildIndex(this.DiagramGroup, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.DiagramGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DiagramDisplay)).EndInit();
            this.ResumeLayout(false);

            this.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.Caption = "";
            this.DefaultGraph = null;
            this.DefaultMetrics = null;
            this.DesiredSize = new System.Drawing.Size(120, 232);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Location = new System.Drawing.Point(1, 8);
            this.Name = "DutSetupForm";
            this.ResultName = "DUTSetupForm";
            this.Size = new System.Drawing.Size(878, 568);
            this.TabIndex = 0;
            this.TabStop = false;
        }

        /// <summary>
        /// Draw results.
        /// </summary>
        public void DrawResults()
        {

        }

        /// <summary>
        /// Activate.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            // Refreshes the picture whenever the control becomes active, so it matches the flags
            // even if they changed while inactive.
            this.UpdateDiagram(this, EventArgs.Empty);
        }

        /// <summary>
        /// Initialize Events.
        /// </summary>
        protected override void InitializeEvents()
        {
            base.InitializeEvents();
            // Each subscription added here is removed in UnInitializeEvents; the two methods must
            // stay paired to avoid handling events twice.
            m_escOpenCalcActive.AfterValueChanged += UpdateDiagram;
            m_escShortCalcActive.AfterValueChanged += UpdateDiagram;
        }
        
        /// <summary>
        /// Uninitialize Events.
        /// </summary>
        protected override void UnInitializeEvents()
        {
            base.UnInitializeEvents();
            m_escOpenCalcActive.AfterValueChanged -= UpdateDiagram;
            m_escShortCalcActive.AfterValueChanged -= UpdateDiagram;
        }

        /// <summary>
        /// Setup result.
        /// </summary>
        public void SetupResult()
        {
            // Starts from the open picture, whatever the flags are; the next Activate or flag
            // change corrects it.
            InitDiagram();
        }
        
        #region Private Methods
        /// <summary>
        /// Shows the default diagram.
        /// </summary>
        private void InitDiagram()
        {
            SetOpenDiagram();   //Default Diagram
        }

        /// <summary>
        /// Updates diagram.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void UpdateDiagram(object sender, EventArgs e)
        {
            // If neither flag is true, the current picture stays as it is.
            if (m_escOpenCalcActive.Value)
            {
                SetOpenDiagram();
            }
            else if (m_escShortCalcActive.Value)
            {
                SetShortDiagram();
            }
        }

        /// <summary>
        /// Sets up open diagram.
        /// </summary>
        private void SetOpenDiagram()
        {
            MethodInvoker del = delegate
            {
                // The name must match the embedded resource's manifest name, which is made of the
                // default namespace, the folder path and the file name.
                Stream im = Assembly.GetExecutingAssembly().GetManifestResourceStream("Agilent.SA.MeasPresentation.Gpsa.Images.EscOpenCalc.JPG");
                // Each call builds a new Bitmap from the resource stream and replaces the one
                // shown before.
                Bitmap bm = new Bitmap(im);
                DiagramDisplay.Image = bm;
            };
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, del);
        }

        /// <summary>
        /// Sets up shorted diagram.
        /// </summary>
        private void SetShortDiagram()
        {
            MethodInvoker del = delegate
            {
                Stream im = Assembly.GetExecutingAssembly().GetManifestResourceStream("Agilent.SA.MeasPresentation.Gpsa.Images.EscShortCalc.JPG");
                Bitmap bm = new Bitmap(im);
                DiagramDisplay.Image = bm;
            };
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, del);

        }
        #endregion
    }
}
