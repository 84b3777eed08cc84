/*
 * Builds a two-pane WLAN power result view. The constructor has the helper create the
 * transmit-power and output-spec result controls, hand each the shared data dictionary and size
 * them. It then places the power result in the top third and the output spec in the bottom two
 * thirds, with the top pane focused first. Later update and release calls are forwarded to the
 * child controls.
 */
using System.ComponentModel;

using Agilent.SA.Measurements.CommonWlan.Presentation;
using Agilent.SA.Vsa;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.CombinedWlan
{
	[System.ComponentModel.DesignerCategory("")]
	public class CWlanPowerView : DualHorzResultView
	{
		private System.ComponentModel.IContainer components;

		private TxPowerResultControl m_TxPowerResultControl;
		private TxOutputSpecResultControl m_TxOutputSpecResultControl;
				
		#region Constructor/Destructor

		public CWlanPowerView(IDataDictionary data)
		{
			// The controls must exist before the assignments below, otherwise TopResult,
			// BottomResult and CurrentWindow would be set to null.
			InitializeControls(data);

			Proportion = WindowProportion.TopOneThirdBottomTwoThirds;
			TopResult = m_TxPowerResultControl;
			BottomResult = m_TxOutputSpecResultControl;
			CurrentWindow = m_TxPowerResultControl;
		}
				
		/// <summary>
		/// The components container is disposed only when disposing is true and it is non-null;
		/// base disposal runs in every case.
		/// </summary>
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

		#endregion Constructor/Destructor

		void InitializeControls(IDataDictionary data)
		{
			this.m_TxPowerResultControl = new TxPowerResultControl();
			this.m_TxOutputSpecResultControl = new TxOutputSpecResultControl();

			// Both controls read their parameters from the same dictionary the view was built
			// with.
			m_TxPowerResultControl.InitializeParameters(data);
			m_TxOutputSpecResultControl.InitializeParameters(data);

            this.m_TxPowerResultControl.Caption = "";
            this.m_TxPowerResultControl.DesiredSize = new System.Drawing.Size(120, 150);
            this.m_TxPowerResultControl.Location = new System.Drawing.Point(0, 0);
            // The two controls get distinct NextWindowOrder values (1 and 2) and tab indexes (0
            // and 1), following their top and bottom placement.
            this.m_TxPowerResultControl.NextWindowOrder = 1;
            this.m_TxPowerResultControl.ResultName = "m_TxPowerResultControl";

			this.m_TxPowerResultControl.Size = new System.Drawing.Size(750, 210);
			this.m_TxPowerResultControl.TabIndex = 0;

            this.m_TxOutputSpecResultControl.Caption = "";	// This Control does not have its own caption
            this.m_TxOutputSpecResultControl.DesiredSize = new System.Drawing.Size(120, 150);
            this.m_TxOutputSpecResultControl.Location = new System.Drawing.Point(0, 0);
            this.m_TxOutputSpecResultControl.NextWindowOrder = 2;
            this.m_TxOutputSpecResultControl.ResultName = "m_TxOutputSpecResultControl";
            this.m_TxOutputSpecResultControl.Size = new System.Drawing.Size(750, 210);
            this.m_TxOutputSpecResultControl.TabIndex = 1;

            this.Name = "CWlanPowerView";
            this.Size = new System.Drawing.Size(882, 440);
		}

		
	
		public void UpdateResults()
		{
            // The power control is refreshed before the output-spec control.
            m_TxPowerResultControl.UpdateResults();
            m_TxOutputSpecResultControl.UpdateResults();
		}


		// so far no data preparation 
		public void PrepareResources()
		{

		}

		// its dispose routine will dispose the resources
		public void ReleaseResources()
		{
            // Only the transmit-power control is asked to release resources here.
            m_TxPowerResultControl.ReleaseResources();

		}

	}
}
