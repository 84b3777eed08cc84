/*
 * Hosts one AcprInnerOuterResultDisplay that fills the control and serves as its default metrics
 * source; the outer view reaches it through InnerOuterResultDisplay to push table rows. The
 * constructor builds the display, sets sizes and child order, then subscribes to the DirtyMarker
 * parameter, whose handler is queued through SafeBeginInvoke and throws ObjectDisposedException if
 * m_isDisposed is true.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Utils;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using SA = Agilent.SA;
using SAData = Keysight.SA.Data;

namespace Agilent.SA.Measurements.Acpr
{
    /// <summary>
    /// ACPR inner/outer table result control.
    /// </summary>
    [DesignerCategory("")]
    public class AcprInnerOuterTableResultControl : ResultControl
    {
        private bool m_isDisposed = false;
        private System.ComponentModel.IContainer components;

        #region ctor and dtor
        /// <summary>Table result control constructor.</summary>
        public AcprInnerOuterTableResultControl(IDataDictionary data) : 
            base(data)
        {
            InitializeComponent();
            // The display is created before the layout block because the lines below add it to
            // Controls and reorder it.
            this.InnerOuterResultDisplay = new AcprInnerOuterResultDisplay();
            this.SuspendLayout();

            //
            // _border
            //
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(860, 200);

            //
            // AcprInnerOuterTableResultControl
            //
            this.Controls.Add(this.InnerOuterResultDisplay);
            this.Name = "AcprInnerOuterTableResultControl";
            this.Size = new System.Drawing.Size(860, 200);
            // Setting the display to index 0 and then _border to index 0 leaves _border at the
            // front of the z-order with the display just behind it.
            this.Controls.SetChildIndex(this.InnerOuterResultDisplay, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
            // DefaultMetrics points the base control at the display.
            this.DefaultMetrics = this.InnerOuterResultDisplay;
            this.InnerOuterResultDisplay.Dock = DockStyle.Fill;

            this.SubscribeEvents();
        }

        private void SubscribeEvents()
        {
            // The SafeGet result goes straight to the connection manager, so this step expects the
            // "DirtyMarker" parameter to exist.
            var dirtyMarkerParam = this.DataDictionary.SafeGet<SAData.IBooleanParameter>("DirtyMarker");
            this.EventConnectionManager.Add(dirtyMarkerParam, OnDirtyMarkerFlagValueChanged);
        }

        private void OnDirtyMarkerFlagValueChanged(object sender, EventArgs e)
        {
            MethodInvoker func = delegate
            {
                if (m_isDisposed)
                {
                    throw new ObjectDisposedException("");
                }
            };
            this.SafeBeginInvoke(func);
        }
        #endregion
        /// <summary>
        /// The window (control) that displays results.
        /// </summary>
        public AcprInnerOuterResultDisplay InnerOuterResultDisplay { get; set; }

        #region IDisposable overrides
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here before the base disposal runs.
            if (disposing && components != null)
                components.Dispose();
            
            base.Dispose(disposing);
        }
        #endregion

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
