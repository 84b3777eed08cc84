/*
 * Hosts one docked slot metrics control as the only window of a results view. The constructor
 * creates and docks the control in InitializeComponent, registers it with AddWindow, gives it
 * window order 1 and makes it the current window. DrawResults forwards result updates to it, and
 * Dispose releases it together with the view.
 */
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
	#region "View"
	/// <summary>
	/// Summary description for ResultMetrics1SlotView.
	/// </summary>
	[DesignerCategory("")]
	public class ResultMetrics1SlotView : ResultsView
	{

		#region _ResultMetricsControl
		/// <summary>
		/// Created in InitializeComponent and owned by this view; Dispose disposes it and sets it
		/// to null.
		/// </summary>
		private RhoCdma1xev1SlotMetricsControl m_ResultMetricsControl;

		#endregion


		IDataDictionary _data;

		#region constructor
		public ResultMetrics1SlotView( IDataDictionary data )
			: base( data )
		{
			// Must be assigned before InitializeComponent, which passes _data to the metrics
			// control's constructor.
			_data = data;

			InitializeComponent();

			//デフォルトのデザイン表示コントロールを、画面に表示するコントロールリストに登録する。
			AddWindow( m_ResultMetricsControl );

			// メトリクスの表示順
			this.m_ResultMetricsControl.NextWindowOrder = 1;

			//初期画面を規定
			this.CurrentWindow = m_ResultMetricsControl;
		}
		#endregion

		/// <summary> 
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit dispose releases the child control; a finalizer-driven call skips
			// straight to the base.
			if ( disposing )
			{
				if ( m_ResultMetricsControl != null )
				{
					m_ResultMetricsControl.Dispose();
					// After this, DrawResults and the property getter can no longer reach the
					// control, so neither should be used after disposal.
					m_ResultMetricsControl = null;
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager( typeof( ResultMetrics1SlotView ) );
			m_ResultMetricsControl = new RhoCdma1xev1SlotMetricsControl( _data );
			( (System.ComponentModel.ISupportInitialize)( this._dockingManager ) ).BeginInit();
			// m_ResultMetricsControl
			this._dockingManager.DockLayoutStream = ( (System.IO.MemoryStream)( resources.GetObject( "_dockingManager.DockLayoutStream" ) ) );
			this._dockingManager.SetDockLabel( this.m_ResultMetricsControl, "RhoCdma1xev1SlotMetricsControl" );
			this.m_ResultMetricsControl.Caption = "";
			this.m_ResultMetricsControl.DesiredSize = new System.Drawing.Size( 120, 232 );
			this._dockingManager.SetEnableDocking( this.m_ResultMetricsControl, true );
			this.m_ResultMetricsControl.Location = new System.Drawing.Point( 1, 21 );
			this.m_ResultMetricsControl.Name = "m_ResultMetricsControl";
			this.m_ResultMetricsControl.ResultName = "RhoWcdmaResultMetricsAllResultControl";
			this.m_ResultMetricsControl.Size = new System.Drawing.Size( 148, 128 );
			this.m_ResultMetricsControl.TabIndex = 0;
			// ResultMetrics1SlotView
			this.Name = "ResultMetrics1SlotView";
			( (System.ComponentModel.ISupportInitialize)( this._dockingManager ) ).EndInit();

		}
		#endregion

		/// <summary>
		/// 測定結果を画面に反映する。
		/// </summary>
		public void DrawResults()
		{
			// Only delegates to the metrics control; the view itself draws nothing.
			m_ResultMetricsControl.OnResultsUpdated();
		}

		/// <summary>
		/// Returns the rho cdma1xev1SlotMetricsControl ResultControl
		/// </summary>
		public RhoCdma1xev1SlotMetricsControl RhoCdma1xev1SlotMetricsControl
		{
			get
			{
				// Returns null once the view has been disposed.
				return m_ResultMetricsControl;
			}

		}
	}
	#endregion
}
