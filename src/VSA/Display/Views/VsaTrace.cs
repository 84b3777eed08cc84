/*
 * Black-background plot control built on DrawEngineCtl; InitializeComponent fixes its colors,
 * font, grid line styles and marker count.
 */
using System.ComponentModel;
using System.Drawing;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Measurements.VSA.Display.Views
{
    [DesignerCategory("")]
    public class VsaTrace : DrawEngineCtl
    {
        public VsaTrace()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;

        #region Component Designer generated code


        /// <summary>
        /// Sets only inherited properties; each string array starts with one empty entry.
        /// </summary>
        private void InitializeComponent()
        {
            this.BackColor = System.Drawing.Color.Black;
            this.DataAsStrings = new string[]{""};
            this.DrawAltColor = System.Drawing.Color.Yellow;
            this.DrawColor = System.Drawing.Color.Yellow;
            this.DrawLineWidth = 0.5F;
            this.DrawSymColor = System.Drawing.Color.Red;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.White;
            this.GridBorderColor = System.Drawing.Color.Gray;
            this.GridBorderLineWidth = 2F;
            this.GridColor = System.Drawing.Color.Gray;
            this.GridText = new string[]{""};
            this.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Line;
            this.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Line;
            this.MkrColor = System.Drawing.Color.White;
            this.MkrsCount = 1;
            this.Name = "VsaTrace";
            this.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Linear;
            this.Size = new System.Drawing.Size(384, 224);
        }
        #endregion
    }
}
