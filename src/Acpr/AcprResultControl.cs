/*
 * Hosts an AcprResultDisplay that fills the control and serves as its DefaultMetrics, and keeps
 * the display's labels in step with data-dictionary parameters. Changes to DirtyMarker,
 * AcpMeasurementMethod and AcpOffsetType are handled by delegates queued through
 * ControlsHelper.SafeBeginInvoke. These delegates set the measurement-type text, the
 * offset-frequency label and the dirty-marker visibility. Activate hooks the display's SizeChanged
 * event and applies the current method and offset type, InActivate unhooks it, and Dispose
 * detaches the handler and disposes the display once.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.MeasurementTypes;
using Agilent.SA.MAC;

namespace Agilent.SA.Measurements.Acpr
{
    [DesignerCategory("")]    
    public class AcprResultControl : ResultControl
	{
        private System.ComponentModel.Container components;
        private bool m_isDisposed;
        public AcprResultDisplay m_acprResultDisplay;

        AcprMeasurement m_acprMeasurement;
        /// <summary>
        /// InitializeComponent must run first, because it creates m_acprResultDisplay, which
        /// DefaultMetrics and every handler use.
        /// </summary>
        public AcprResultControl(IDataDictionary data, AcprMeasurement acprMeasurement)
            : base(data)
		{
			InitializeComponent();

            DefaultMetrics = m_acprResultDisplay;

            m_acprMeasurement = acprMeasurement;

            SubscribeEvents();
		}

        /// <summary>
        /// Each parameter is subscribed only if it is found with the expected type; a missing one
        /// leaves its label at the InitializeComponent default.
        /// </summary>
        private void SubscribeEvents()
        {
            IBooleanParameter dirtyMarkerParam = base.DataDictionary.SafeGet("DirtyMarker") as IBooleanParameter;
            if (dirtyMarkerParam != null)
            {
                base.EventConnectionManager.Add(dirtyMarkerParam, OnDirtyMarkerFlagValueChanged);
            }

            IEnumParameter measurementMethodParam = base.DataDictionary.SafeGet("AcpMeasurementMethod") as IEnumParameter;
            if (measurementMethodParam != null)
            {
                base.EventConnectionManager.Add(measurementMethodParam, OnMeasurementMethodChanged);
            }

            IEnumParameter offsetTypeParam = base.DataDictionary.SafeGet("AcpOffsetType") as IEnumParameter;
            if (offsetTypeParam != null)
            {
                base.EventConnectionManager.Add(offsetTypeParam, OnOffsetTypeChanged);
            }


        }

        protected override void Dispose(bool disposing)
        {
            if (m_isDisposed)
                return;

            if (disposing)
            {
                if (components != null)
                    components.Dispose();

                // ResultControl may dispose acprResultDisplay before us
                if (m_acprResultDisplay != null)
                {
                    // The size handler is detached before disposal so it no longer references the
                    // display.
                    m_acprResultDisplay.SizeChanged -= m_acprResultDisplay_SizeChanged;
                    m_acprResultDisplay.Dispose();
                    m_acprResultDisplay = null;
                }
            }
            components = null;
            base.Dispose(disposing);

            m_isDisposed = true;
        }

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.m_acprResultDisplay = new AcprResultDisplay();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(860, 200);
            // 
            // m_acprResultDisplay
            // 
            this.m_acprResultDisplay.BackColor = System.Drawing.Color.Black;
            this.m_acprResultDisplay.CarrierPowerHz = 0;
            this.m_acprResultDisplay.CarrierPowerHzUnit = "MHz";
            this.m_acprResultDisplay.CausesValidation = false;
            this.m_acprResultDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_acprResultDisplay.Location = new System.Drawing.Point(0, 0);
            this.m_acprResultDisplay.MeasType = "ACP-SWP";
            this.m_acprResultDisplay.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_acprResultDisplay.MetricsBackColor = System.Drawing.Color.Black;
            this.m_acprResultDisplay.MetricsRedColor = System.Drawing.Color.Red;
            this.m_acprResultDisplay.MetricsTextColor = System.Drawing.Color.White;
            this.m_acprResultDisplay.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_acprResultDisplay.Name = "m_acprResultDisplay";
            this.m_acprResultDisplay.PsdRefVisible = true;
            this.m_acprResultDisplay.Size = new System.Drawing.Size(860, 200);
            this.m_acprResultDisplay.TabIndex = 0;
            // 
            // AcprResultControl
            // 
            this.Controls.Add(this.m_acprResultDisplay);
            this.Name = "AcprResultControl";
            this.Size = new System.Drawing.Size(860, 200);
            this.Controls.SetChildIndex(this.m_acprResultDisplay, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Every activation subscribes SizeChanged again and refreshes both labels from the current
        /// parameter values. InActivate has to balance it, or the handler would be attached twice.
        /// </summary>
        protected override void Activate()
        {
            if (m_isDisposed)
                throw new ObjectDisposedException("SpuriousEmissionTextResultControl");

            m_acprResultDisplay.SizeChanged += m_acprResultDisplay_SizeChanged;

            //call Method
            OnMeasurementMethodChanged(this, null);
            OnOffsetTypeChanged(this, null);
        }

        protected override void InActivate()
        {
            if (m_isDisposed)
                throw new ObjectDisposedException("SpuriousEmissionTextResultControl");

            m_acprResultDisplay.SizeChanged -= m_acprResultDisplay_SizeChanged;
        }

        #region Event Handlers
        void OnMeasurementMethodChanged(object sender, EventArgs e)
        {
            // this will be invoked by the UI thread.
            MethodInvoker doWorkDelegate = delegate
            {
                // Checked when the queued delegate runs, not when the event fires, so a dispose in
                // between makes it throw ObjectDisposedException.
                if (m_isDisposed)
                    throw new ObjectDisposedException("SpuriousEmissionTextResultControl");

                var MeasurementMethod = base.DataDictionary.SafeGet("AcpMeasurementMethod") as IEnumParameter;
                if (MeasurementMethod == null)
                    return;

                // Unrecognized methods fall back to the ACP-IBW label, the same as Integration.
                switch ((AclrEnum.MeasurementMethod)MeasurementMethod.Value)
                {
                    case AclrEnum.MeasurementMethod.Integration:
                        m_acprResultDisplay.MeasType = "ACP-IBW";
                        break;
                    case AclrEnum.MeasurementMethod.FilteredIntegration:
                        m_acprResultDisplay.MeasType = "ACP-Filtered IBW";
                        break;
                    case AclrEnum.MeasurementMethod.RBW:
                        m_acprResultDisplay.MeasType = "ACP-RBW";
                        break;

                    case AclrEnum.MeasurementMethod.MultiCarrierFastACLR:
                        m_acprResultDisplay.MeasType = "ACP-FAST";
                        break;

                    case AclrEnum.MeasurementMethod.FastPower:
                        m_acprResultDisplay.MeasType = "ACP-Fast Power";
                        break;

                    default:
                        m_acprResultDisplay.MeasType = "ACP-IBW";
                        break;

                }
            };
            ControlsHelper.SafeBeginInvoke(this, doWorkDelegate);
        }

        void OnOffsetTypeChanged(object sender, EventArgs e)
        {
            // this will be invoked by the UI thread.
            MethodInvoker doWorkDelegate = delegate
            {
                if (m_isDisposed)
                    throw new ObjectDisposedException("SpuriousEmissionTextResultControl");

                var OffsetType = base.DataDictionary.SafeGet("AcpOffsetType") as IEnumParameter;
                if (OffsetType == null)
                    return;

                // Any offset type other than Center or Edge clears the label.
                switch ((AcprMiscParamStateFactory.OffsetType)OffsetType.Value)
                {
                    case AcprMiscParamStateFactory.OffsetType.Center:
                        m_acprResultDisplay.OffsetFrequencyLabel = "Offset Freq";
                        break;
                    case AcprMiscParamStateFactory.OffsetType.Edge:
                        m_acprResultDisplay.OffsetFrequencyLabel = "Offset to Edge";
                        break;

                    default:
                        m_acprResultDisplay.OffsetFrequencyLabel = "";
                        break;

                }
            };
            ControlsHelper.SafeBeginInvoke(this, doWorkDelegate);
        }

        void OnDirtyMarkerFlagValueChanged(object sender, EventArgs e)
        {
            // this will be invoked by the UI thread.
            MethodInvoker doWorkDelegate = delegate
            {
                if (m_isDisposed)
                    throw new ObjectDisposedException("SpuriousEmissionTextResultControl");
                var dirtyMarkerParam = base.DataDictionary.SafeGet("DirtyMarker") as IBooleanParameter;
                if (dirtyMarkerParam != null)
                {
                    // Marker visibility mirrors the parameter value, and then the display
                    // repaints.
                    m_acprResultDisplay.DirtyMarker.Visible = dirtyMarkerParam.Value;
                    m_acprResultDisplay.Invalidate(false);
                }
                return;
            };
            ControlsHelper.SafeBeginInvoke(this, doWorkDelegate);
        }


        void m_acprResultDisplay_SizeChanged(object sender, EventArgs e)
        {
            if (m_isDisposed)
                throw new ObjectDisposedException("SpuriousEmissionTextResultControl");

            // Keeps the table's width and makes it 90 pixels shorter than the display; for
            // example, a 200-pixel-high display gives a 110-pixel table.
            int width = m_acprResultDisplay.CarrierPowerTable.Width;
            int height = m_acprResultDisplay.Size.Height;
            m_acprResultDisplay.CarrierPowerTable.Size = new Size(width, height - 90);
        }


        #endregion
    }
}
