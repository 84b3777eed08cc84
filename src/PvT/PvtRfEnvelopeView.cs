/*
 * Hosts the PvT measurement's RF envelope as a two-pane docked view, with the trace graph on top
 * and the text result below. The graph starts as the current window. Both result controls are kept
 * in the shared view container, and the properties read and write through it. Moving to the next
 * window raises WindowFocusChanged after the base class has switched windows.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.PvT
{
	[DesignerCategory("")]
	public class PvTRfEnvelopeView : DualHorzResultView
	{
		public event System.EventHandler WindowFocusChanged;

		private System.ComponentModel.Container	components		= null;
		private	bool							m_isDisposed	= false;
		private IDataDictionary					m_data			= null;
		private PvTViewContainer				_viewContainer	= null;

		public PvTRfEnvelopeView(Agilent.SA.Application.IMeasurement theMeas, 
			Agilent.SA.Application.EventConnectionManager eventConnectionMgr,  PvTViewContainer viewContainer)
		{
			// The container must be stored before the property assignments below, because those
			// properties delegate to it.
			_viewContainer = viewContainer;
			InitializeComponent();
			
			///////////////////////////
			// Set main variables
			PvTMeasurement meas		= theMeas as PvTMeasurement;
			IDataContainer iDc		= meas as IDataContainer;
			m_data					= iDc.DataDictionary;

			this.TopResult			= RfEnvelopeTraceResult;
			this.BottomResult		= RfEnvelopeTextResult;
			this.CurrentWindow		= RfEnvelopeTraceResult;         

		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Repeated Dispose calls return at once. The flag is set only after base disposal
			// completes.
			if(m_isDisposed)
			{
				return;
			}
			if(disposing && components != null)
			{
				components.Dispose();
			}
			m_data		= null;

			base.Dispose(disposing);
			m_isDisposed = true;
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PvTRfEnvelopeView));

			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
			this._dockingManager.SetEnableDocking(this._topView, true);
			this._topView.Name = "_topView";
			this._topView.Size = new System.Drawing.Size(854, 401);
			this._dockingManager.SetEnableDocking(this._bottomView, true);
			this._bottomView.Name = "_bottomView";
			this._bottomView.Size = new System.Drawing.Size(854, 191);
			this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
			this._dockingManager.SetDockLabel(this._topView, "_topView");
			this._dockingManager.SetDockIcon(this._topView, -1);
			this._dockingManager.SetFloatOnly(this._topView, false);
			this._dockingManager.SetAutoHideOnLoad(this._topView, false);
			this._dockingManager.SetHiddenOnLoad(this._topView, false);
			this._dockingManager.SetDockLabel(this._bottomView, "_bottomView");
			this._dockingManager.SetDockIcon(this._bottomView, -1);
			this._dockingManager.SetFloatOnly(this._bottomView, false);
			this._dockingManager.SetAutoHideOnLoad(this._bottomView, false);
			this._dockingManager.SetHiddenOnLoad(this._bottomView, false);
			this.Name = "PvTRfEnvelopeView";
			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();

		}
		#endregion

		protected override void DoNextWindow()
		{
			base.DoNextWindow();
			// The event is raised after base.DoNextWindow, so handlers see the state that follows
			// the switch.
			if (WindowFocusChanged != null)
			{
				WindowFocusChanged(this, System.EventArgs.Empty);
			}
		}

		public PvTRfEnvelopeGraphControl RfEnvelopeTraceResult
		{
			get { return _viewContainer.RfEnvelopeTraceResult;}
			set { _viewContainer.RfEnvelopeTraceResult = value;}
		}

		public PvTResultControlBase RfEnvelopeTextResult
		{
			get { return _viewContainer.RfEnvelopeTextResult;}
			set { _viewContainer.RfEnvelopeTextResult = value;}
		}
	}
}
