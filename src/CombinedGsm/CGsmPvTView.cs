/*
 * Builds the combined GSM power-versus-time result view. A graph control sits in the top pane and
 * a text metrics control in the bottom pane, and both are created from the data dictionary passed
 * to the constructor. Callers drive both panes through this view. UpdateResults refreshes both
 * children, ReleaseResources reaches only the graph, and PrepareResources does nothing.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.CGsmEdgeGraph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Measurements.CombinedGsm
{
    #region CGsmPvTView

	/// <summary>
	/// Summary description for CGsmPvTView.
	/// </summary>
	[DesignerCategory("")]  // Required to support PhotoEditor.
	public partial class CGsmPvTView : DualHorzResultView
	{
        private IContainer components = null;

		private CGsmPvtGraphControl m_CGsmPvtGraphControl;
		private CGsmPvtTextControl m_CGsmPvtTextControl;

        #region public CGsmPvTView(IDataDictionary data)
		public CGsmPvTView(IDataDictionary data)
		{
			// This must run before the TopResult and BottomResult assignments because it creates
			// the two controls they read. Without it, both panes would be set to null.
			InitializeControls(data);

			// The graph fills the upper slot of the DualHorzResultView base and the text metrics
			// fill the lower slot.
			TopResult = m_CGsmPvtGraphControl;
			BottomResult = m_CGsmPvtTextControl;

            // Set the CurrentWindow explicitly so the menu is set to
			// the correct value
			this.CurrentWindow = m_CGsmPvtGraphControl;
        }
        #endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		private void InitializeControls(IDataDictionary data)
		{
			m_CGsmPvtGraphControl = new CGsmPvtGraphControl(data);
			m_CGsmPvtTextControl = new CGsmPvtTextControl(data);

			//m_CGsmPvtGraphControl
			this.m_CGsmPvtGraphControl.Caption = "";
			this.m_CGsmPvtGraphControl.DesiredSize = new System.Drawing.Size(120, 150);
			this.m_CGsmPvtGraphControl.Location = new System.Drawing.Point(0, 0);
			// The graph gets window order 1 and the text panel gets order 2, so the graph comes
			// first, matching its selection as the current window.
			this.m_CGsmPvtGraphControl.NextWindowOrder = 1;
			this.m_CGsmPvtGraphControl.ResultName = "m_CGsmPvtGraphControl";
			this.m_CGsmPvtGraphControl.Size = new System.Drawing.Size(750, 302);
			this.m_CGsmPvtGraphControl.TabIndex = 0;

			//m_CGsmPvtTextControl
			this.m_CGsmPvtTextControl.Caption = "";
			this.m_CGsmPvtTextControl.DesiredSize = new System.Drawing.Size(120, 150);
			this.m_CGsmPvtTextControl.Location = new System.Drawing.Point(0, 0);
			this.m_CGsmPvtTextControl.NextWindowOrder = 2;
			this.m_CGsmPvtTextControl.ResultName = "m_CGsmPvtTextControl";
			this.m_CGsmPvtTextControl.Size = new System.Drawing.Size(750, 302);
			this.m_CGsmPvtTextControl.TabIndex = 1;
			
			//CGsmPvTView
			this.Name = "CGsmPvTView";
			this.Size = new System.Drawing.Size(882, 440);
		}
		#endregion

		/// <summary>
		/// The graph is updated first, then the text panel. Each child pulls its own values when
		/// asked.
		/// </summary>
		public void UpdateResults()
		{
			m_CGsmPvtGraphControl.UpdateResults();
			m_CGsmPvtTextControl.UpdateResults();
		}

		public void PrepareResources()
		{
		}

		/// <summary>
		/// Only the graph is asked to free resources, because the text control offers no
		/// ReleaseResources method.
		/// </summary>
		public void ReleaseResources()
		{
			m_CGsmPvtGraphControl.ReleaseResources();
		}
	}
	#endregion
}
