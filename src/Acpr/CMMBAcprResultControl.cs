/*
 * Shows ACP results in a docked special result display and keeps its labels in step with data
 * dictionary parameters. The constructor builds the display, makes it the default metrics view and
 * subscribes to changes of the dirty marker, measurement method and offset type parameters. Each
 * handler re-reads its parameter and passes the display update to SafeBeginInvoke. Activate hooks
 * display resizing and pulls in the current method and offset labels, and InActivate unhooks
 * resizing. Once Dispose sets its flag, Activate, InActivate and every handler throw
 * ObjectDisposedException.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.FrameworkCommon;
using Agilent.SA.FrameworkPresentation;
using Agilent.SA.InstConfInterfaces;
using Agilent.SA.InstInterfaces;
using Agilent.SA.GpsaInterfaces;
using Agilent.SA.MAC;
using Agilent.SA.Utils;

using Keysight.SA.Data;
using Keysight.SA.Workflow;
using Keysight.SA.Workflow.Layout;
using Keysight.SA.Workflow.Graph;

namespace Agilent.SA.Measurements.Acpr
{
    public class CMMBAcprResultControl : Agilent.SA.Application.Controls.ResultControl
    {
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Set at the end of Dispose; later Dispose calls return early, and other members throw
        /// once it is true.
        /// </summary>
        private bool m_isDisposed;
        public Agilent.SA.Graph.AcprSpecialResultDisplay m_acprResultDisplay;
        private AcprMeasurement m_acprMeasurement;

        public CMMBAcprResultControl(IDataDictionary data, AcprMeasurement acprMeasurement) : base(data)
        {
            // The display is created inside InitializeComponent, so this call must come before
            // DefaultMetrics is assigned, or DefaultMetrics would receive null.
            InitializeComponent();
            DefaultMetrics = m_acprResultDisplay;
            m_acprMeasurement = acprMeasurement;
            SubscribeEvents();
            
        }

        private void SubscribeEvents()
        {
            // SafeGet is paired with an "as" cast, so a missing entry or one of another parameter
            // type leaves the variable null and that subscription is skipped.
            IBooleanParameter dirtyMarkerCtrl = DataDictionary.SafeGet("DirtyMarker") as IBooleanParameter;
            if (dirtyMarkerCtrl != null)
            {
                EventConnectionManager.Add(dirtyMarkerCtrl, OnDirtyMarkerFlagValueChanged);
            }

            IEnumParameter acpMeasurementMethodController = DataDictionary.SafeGet("AcpMeasurementMethod") as IEnumParameter;
            if (acpMeasurementMethodController != null)
            {
                EventConnectionManager.Add(acpMeasurementMethodController, OnMeasurementMethodChanged);
            }

            IEnumParameter acpOffsetTyeController = DataDictionary.SafeGet("AcpOffsetType") as IEnumParameter;
            if (acpOffsetTyeController != null)
            {
                EventConnectionManager.Add(acpOffsetTyeController, OnOffsetTypeChanged);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Makes repeated Dispose calls return at once, so the display and components are not
            // disposed again.
            if (m_isDisposed)
            {
                return;
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // The display is disposed whether or not disposing is true, as long as it was created.
            if (m_acprResultDisplay != null)
            {
                m_acprResultDisplay.Dispose();
            }

            base.Dispose(disposing);

            m_isDisposed = true;
        }

        private void InitializeComponent()
        {
            this.m_acprResultDisplay = new Agilent.SA.Graph.AcprSpecialResultDisplay();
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
            this.m_acprResultDisplay.CarrierPowerHz = 0D;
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
            this.m_acprResultDisplay.FirstAcpPassFail = false;
            this.m_acprResultDisplay.SecondAcpPassFail = false;
            this.m_acprResultDisplay.FirstAcpPassFailVisible = true;
            this.m_acprResultDisplay.SecondAcpPassFailVisible = true;
            this.m_acprResultDisplay.SpecialResultMetricOn = true;

            // 
            // CMMBAcprResultControl
            // 
            this.Controls.Add(this.m_acprResultDisplay);
            this.Name = "CMMBAcprResultControl";
            this.Size = new System.Drawing.Size(860, 200);
            this.Controls.SetChildIndex(this.m_acprResultDisplay, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }

        protected override void Activate()
        {
            if (m_isDisposed)
            {
                throw new ObjectDisposedException("SpuriousEmissionTextResultControl");
            }

            // Activate and InActivate form a pair: each Activate adds this handler and each
            // InActivate removes it.
            m_acprResultDisplay.SizeChanged += m_acprResultDisplay_SizeChanged;

            // Passing null event arguments works because both handlers ignore sender and e and
            // read the parameter values themselves; this applies the current method and offset
            // labels without waiting for a change event.
            OnMeasurementMethodChanged(this, null);
            OnOffsetTypeChanged(this, null);
        }

        protected override void InActivate()
        {
            if (m_isDisposed)
            {
                throw new ObjectDisposedException("SpuriousEmissionTextResultControl");
            }

            m_acprResultDisplay.SizeChanged -= m_acprResultDisplay_SizeChanged;
        }

        private void OnMeasurementMethodChanged(object sender, System.EventArgs e)
        {
            MethodInvoker methodInvoker = () =>
            {
                if (m_isDisposed)
                {
                    throw new ObjectDisposedException("SpuriousEmissionTextResultControl");
                }

                // The parameter is fetched again here rather than taken from the event, so the
                // handler gives the same result when Activate calls it directly.
                IEnumParameter measurementMethodCtrl = DataDictionary.SafeGet("AcpMeasurementMethod") as IEnumParameter;
                if (measurementMethodCtrl == null)
                {
                    return;
                }

                switch ((AclrEnum.MeasurementMethod)(measurementMethodCtrl.Value))
                {
                    case AclrEnum.MeasurementMethod.IBW:
                        m_acprResultDisplay.MeasType = "ACP-IBW";
                        break;
                    case AclrEnum.MeasurementMethod.FilteredIBW:
                        m_acprResultDisplay.MeasType = "ACP-Filtered IBW";
                        break;
                    case AclrEnum.MeasurementMethod.RBW:
                        m_acprResultDisplay.MeasType = "ACP-RBW";
                        break;
                    case AclrEnum.MeasurementMethod.FastIBW:
                        m_acprResultDisplay.MeasType = "ACP-FAST";
                        break;
                    // Unrecognised methods fall back to the same "ACP-IBW" label as IBW, which
                    // replaces the "ACP-SWP" value set in InitializeComponent.
                    default:
                        m_acprResultDisplay.MeasType = "ACP-IBW";
                        break;
                }
            };
            this.SafeBeginInvoke(methodInvoker);
        }

        private void OnOffsetTypeChanged(object sender, System.EventArgs e)
        {
            MethodInvoker methodInvoker = () =>
            {
                if (m_isDisposed)
                {
                    throw new ObjectDisposedException("SpuriousEmissionTextResultControl");
                }

                IEnumParameter offsetTypeCtrl = DataDictionary.SafeGet("AcpOffsetType") as IEnumParameter;
                if (offsetTypeCtrl == null)
                {
                    return;
                }

                AcprMiscParamStateFactory.OffsetType offsetType = (AcprMiscParamStateFactory.OffsetType)offsetTypeCtrl.Value;
                switch (offsetType)
                {
                    case AcprMiscParamStateFactory.OffsetType.Fixed:
                        m_acprResultDisplay.OffsetFrequencyLabel = "Offset Freq";
                        break;
                    case AcprMiscParamStateFactory.OffsetType.OffsetToEdge:
                        m_acprResultDisplay.OffsetFrequencyLabel = "Offset to Edge";
                        break;
                    // Any offset type other than Fixed or OffsetToEdge clears the label instead of
                    // leaving the previous text.
                    default:
                        m_acprResultDisplay.OffsetFrequencyLabel = "";
                        break;
                }
            };

            this.SafeBeginInvoke(methodInvoker);
        }

        private void OnDirtyMarkerFlagValueChanged(object sender, System.EventArgs e)
        {
            MethodInvoker methodInvoker = () =>
            {
                if (m_isDisposed)
                {
                    throw new ObjectDisposedException("SpuriousEmissionTextResultControl");
                }

                IBooleanParameter dirtyMarkerCtrl = DataDictionary.SafeGet("DirtyMarker") as IBooleanParameter;
                if (dirtyMarkerCtrl != null)
                {
                    // The marker's visibility follows the boolean parameter directly, and
                    // Invalidate makes the display repaint so the change appears.
                    m_acprResultDisplay.DirtyMarker.Visible = dirtyMarkerCtrl.Value;
                    m_acprResultDisplay.Invalidate();
                }
            };
            this.SafeBeginInvoke(methodInvoker);
        }

        private void m_acprResultDisplay_SizeChanged(object sender, System.EventArgs e)
        {
            if (m_isDisposed)
            {
                throw new ObjectDisposedException("SpuriousEmissionTextResultControl");
            }

            // The table keeps its current width, and its height is the display height minus 90
            // pixels; at the designer height of 200 the table becomes 110 pixels tall.
            int tableWidth = m_acprResultDisplay.CarrierPowerTable.Width;
            int height = m_acprResultDisplay.Size.Height;
            m_acprResultDisplay.CarrierPowerTable.Size = new System.Drawing.Size(tableWidth, height - 90);
        }
    }
}
