/*
 * Shows DTMB ACPR results in a docked AcprSpecialResultDisplay and keeps its labels and
 * dirty-marker note in step with three data dictionary parameters. The constructor builds the
 * display and subscribes change handlers for "DirtyMarker", "AcpMeasurementMethod" and
 * "AcpOffsetType". Each handler queues a delegate that rereads its parameter from the dictionary
 * and updates the display. Activate hooks resizing of the display and replays the method and
 * offset-type handlers so the labels match current settings, while InActivate unhooks resizing. A
 * disposed flag guards each entry point, so calls after Dispose throw ObjectDisposedException.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Graph;
using Agilent.SA.Utils;
using Agilent.SA.MAC;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.Acpr
{
	/// <summary>
	/// Summary description for ResultControl.
	/// </summary>
	public class DTMBAcprResultControl : Agilent.SA.Application.Controls.ResultControl
	{
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Set at the end of Dispose, so a repeated Dispose returns early and later activation or
		/// handler runs throw.
		/// </summary>
		private bool m_isDisposed = false;

		#region Controls
		public AcprSpecialResultDisplay m_acprResultDisplay;
		private AcprMeasurement m_acprMeasurement;
		#endregion

        public DTMBAcprResultControl(IDataDictionary data, AcprMeasurement acprMeasurement)
            : base(data)
        { 
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// InitializeComponent must run first because it creates the display that becomes the
			// base control's default metrics view.
			DefaultMetrics = m_acprResultDisplay;
            m_acprMeasurement = acprMeasurement;
			// Set up listeners
			SubscribeEvents();
		}

		private void SubscribeEvents()
		{
			// Post it note needs to be visible or not
			// Subscribe Dirty Marker flag and update the post it note in the result
			IBooleanParameter boolParam = DataDictionary.SafeGet("DirtyMarker") as IBooleanParameter;
			// A subscription is skipped when the dictionary lacks the parameter or holds another
			// type, and that handler then never fires from change events.
			if (boolParam != null)
			{
				EventConnectionManager.Add(boolParam,
					new EventHandler(OnDirtyMarkerFlagValueChanged));
			}

			// measurement method
			IEnumParameter enumParam = DataDictionary.SafeGet("AcpMeasurementMethod") as IEnumParameter;
			if (enumParam != null)
			{
				EventConnectionManager.Add(enumParam,
					new System.EventHandler(OnMeasurementMethodChanged));
			}

			// offset type
			enumParam = DataDictionary.SafeGet("AcpOffsetType") as IEnumParameter;
			if (enumParam != null)
			{
				EventConnectionManager.Add(enumParam,
					new System.EventHandler(OnOffsetTypeChanged));
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (m_isDisposed)
				return;

			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

            if (m_acprResultDisplay != null)
            {
                m_acprResultDisplay.Dispose();
            }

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
            this.m_acprResultDisplay = new AcprSpecialResultDisplay();
			this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
			this._border.Size = new System.Drawing.Size(860, 200);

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
			this.m_acprResultDisplay.FirstAcpPassFail = false;
			this.m_acprResultDisplay.SecondAcpPassFail = false;
			this.m_acprResultDisplay.FirstAcpPassFailVisible = true;
			this.m_acprResultDisplay.SecondAcpPassFailVisible = true;
			this.m_acprResultDisplay.SpecialResultMetricOn = true;
			this.Controls.Add(this.m_acprResultDisplay);
			this.Name = "DTMBAcprResultControl";
			this.Size = new System.Drawing.Size(860, 200);
			this.Controls.SetChildIndex(this.m_acprResultDisplay, 0);
			this.Controls.SetChildIndex(this._border, 0);
			this.ResumeLayout(false);
		}
		#endregion

		protected override void Activate()
		{
			if (m_isDisposed)
				throw new ObjectDisposedException("SpuriousEmissionTextResultControl");

			// Hooked here and removed in InActivate, so the carrier table follows display resizes
			// only while the control is active.
			m_acprResultDisplay.SizeChanged += new System.EventHandler(this.m_acprResultDisplay_SizeChanged);

			// Called directly with null arguments to sync the labels with parameter values that
			// may have changed while the control was inactive; the handlers ignore sender and
			// args.
			OnMeasurementMethodChanged(this, null);
			OnOffsetTypeChanged(this, null);
		}

		protected override void InActivate()
		{
			if (m_isDisposed)
				throw new ObjectDisposedException("SpuriousEmissionTextResultControl");

			// Removing a new delegate instance works because delegates compare by target and
			// method, so this detaches the one added in Activate.
			m_acprResultDisplay.SizeChanged -= new System.EventHandler(this.m_acprResultDisplay_SizeChanged);
		}

		#region Event Handlers

		private void OnMeasurementMethodChanged(object sender, EventArgs e)
		{
			// Force to update the result control on UI thread
			MethodInvoker mi = delegate()
			{
				if (m_isDisposed)
					throw new ObjectDisposedException("SpuriousEmissionTextResultControl");

                IEnumParameter enumParam =
                        DataDictionary.SafeGet("AcpMeasurementMethod") as IEnumParameter;
                // With the parameter missing, the label keeps its last value, initially "ACP-SWP"
                // from InitializeComponent.
                if (enumParam == null)
                {
                    return;
                }
                switch ((AclrEnum.MeasurementMethod)enumParam.Value)
                {
                    case AclrEnum.MeasurementMethod.Ibw:
                        m_acprResultDisplay.MeasType = "ACP-IBW";
                        break;
                    case AclrEnum.MeasurementMethod.FilteredIbw:
                        m_acprResultDisplay.MeasType = "ACP-Filtered IBW";
                        break;
                    case AclrEnum.MeasurementMethod.Rbw:
                        m_acprResultDisplay.MeasType = "ACP-RBW";
                        break;
                    case AclrEnum.MeasurementMethod.Fast:
                        m_acprResultDisplay.MeasType = "ACP-FAST";
                        break;
                    // Any method value outside the four listed cases falls back to the IBW label,
                    // the same as Ibw.
                    default:
                        m_acprResultDisplay.MeasType = "ACP-IBW";
                        break;
                }
			};
			mi.SafeBeginInvoke(this);
		}

		private void OnOffsetTypeChanged(object sender, EventArgs e)
		{
			// Force to update the result control on UI thread
			MethodInvoker mi = delegate()
			{
				if (m_isDisposed)
					throw new ObjectDisposedException("SpuriousEmissionTextResultControl");

				IEnumParameter enumParam =
						DataDictionary.SafeGet("AcpOffsetType") as IEnumParameter;
				if (enumParam == null)
				{
					return;
				}
				switch ((AcprMiscParamStateFactory.OffsetType)enumParam.Value)
				{
					case AcprMiscParamStateFactory.OffsetType.Offset:
						m_acprResultDisplay.OffsetFrequencyLabel = "Offset Freq";
						break;
					case AcprMiscParamStateFactory.OffsetType.OffsetToEdge:
						m_acprResultDisplay.OffsetFrequencyLabel = "Offset to Edge";
						break;
					// An unknown offset type clears the column label rather than keeping the
					// previous text.
					default:
						m_acprResultDisplay.OffsetFrequencyLabel = "";
						break;
				}
			};
			mi.SafeBeginInvoke(this);
		}

		private void OnDirtyMarkerFlagValueChanged(object sender, EventArgs e)
		{
			// Force to update the result control on UI thread
			MethodInvoker mi = delegate()
			{
				if (m_isDisposed)
					throw new ObjectDisposedException("SpuriousEmissionTextResultControl");

				IBooleanParameter boolParam = DataDictionary.SafeGet("DirtyMarker") as IBooleanParameter;
				if (boolParam != null)
				{
					m_acprResultDisplay.DirtyMarker.Visible = boolParam.Value;
					// Redraws the display so the toggled note shows, without invalidating its
					// child controls.
					m_acprResultDisplay.Invalidate(false);
				}
			};
			mi.SafeBeginInvoke(this);
		}


		private void m_acprResultDisplay_SizeChanged(object sender, EventArgs e)
		{
			if (m_isDisposed)
				throw new ObjectDisposedException("SpuriousEmissionTextResultControl");

			int nWidth = m_acprResultDisplay.CarrierPowerTable.Width;
			int nHeight = m_acprResultDisplay.Size.Height;
			// The carrier power table keeps its width and fills the display height less 90 pixels;
			// the designer height of 200 gives 110.
			m_acprResultDisplay.CarrierPowerTable.Size = new Size(nWidth, nHeight - 90);
		}
        #endregion

    }
}
