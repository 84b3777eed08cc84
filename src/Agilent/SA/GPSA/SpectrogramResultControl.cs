/*
 * Shows spectrogram results in a result control by pairing a GpsaSpectCtl graph adapter with a
 * SpectrogramResultData object. The result data is built around the measurement, the adapter and
 * the synchronized display. The constructor creates both before InitializeComponent, because that
 * method and SetXMarginDefault already use them. It then calls Activate. Drawing, playback,
 * resource release and disposal are all passed on to the result data.
 */
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;

using Agilent.Sa.System;
using Xsc = Agilent.SA.GPSA;

namespace Agilent.SA.GPSA
{
    [System.ComponentModel.DesignerCategory("")]
    public class SpectrogramResultControl : ResultControl, ICommonResultsControl

	{
        #region constructors 

        public SpectrogramResultControl(Agilent.SA.Application.IMeasurement theMeas, Agilent.SA.Measurements.ISynchronizedSADisplay synchDisplay )
		{
		    // These sizes are set before InitializeComponent, which sizes the control from them.
		    // The height here replaces the field's initial 640 with 649.
		    m_rectHeight = 649;
	        m_rectWidth = 856;

            m_synchDisplay = synchDisplay;
            m_gtcAdapter = new GpsaSpectCtl();

            // Created before InitializeComponent, because SetXMarginDefault calls into this object
            // from there.
            m_spectrogramResultData = new SpectrogramResultData(theMeas, m_gtcAdapter, synchDisplay, default(Agilent.SA.Types.StoredGramType));
            
            InitializeComponent();
			
			// Activates the base control first, then the result data.
			Activate();
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.DefaultGraph = m_gtcAdapter;

            SetXMarginDefault();

			this.SuspendLayout();
			
			// 
			// _border
			// 
			this._border.Name = "_border";
			// 
			// SpectrogramResultControl
			// 
            this.Controls.Add(this.DefaultGraph);
			this.Name = "SpectrogramControl";
			this.Size = new System.Drawing.Size(m_rectWidth, m_rectHeight);
			this.Controls.SetChildIndex(this.m_gtcAdapter, 0);
			this.Controls.SetChildIndex(this._border, 0);
			this.ResumeLayout(false);
		}
		#endregion

        protected override void Activate()
        {
            base.Activate();

            m_spectrogramResultData.Activate();
        }

        protected override void Dispose(bool disposing)
        {
            // The result data is disposed whatever the value of disposing.
            if (m_spectrogramResultData != null)
                m_spectrogramResultData.Dispose();

			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			
			base.Dispose( disposing );
        }

        #region Props & Methods

        public ISynchronizedSADisplay SynchSADisplayRef
        {
            get
            {
                return m_synchDisplay;
            }
            set
            {
                m_synchDisplay = value;
            }
        }

		public void ReleaseResources()
		{
            m_spectrogramResultData.ReleaseResources();
        }

        /// <summary>
        /// Draws the elements of the spectrogram results.
        /// </summary>
        public virtual void DrawResults()
        {
            // Colors are refreshed before each draw, so palette changes show up in the next
            // drawing.
            m_spectrogramResultData.UpdateColors();
            m_spectrogramResultData.DrawResults();
        }

        /// <summary>
        /// Gets/Sets DoPlayback
        /// </summary>
        public bool DoPlayback
        {
            get
            {
                // Reports true when no result data exists; the setter then does nothing.
                bool returnValue = true;
                if( null != m_spectrogramResultData)
                {
                    returnValue = m_spectrogramResultData.DoPlayback;
                }
                return returnValue;
            }
            set
            {
                if (null != m_spectrogramResultData)
                {
                    m_spectrogramResultData.DoPlayback = value;
                }
            }
        }

        public void SetXMarginDefault()
        {
            m_spectrogramResultData.SetXMarginDefault( 49, 0 );
        }

        /// <summary>Event for a color list changes.</summary>
        public delegate void ColorArrayEventHandler( Xsa.Presentation.BaseColor.Color[] userPalette);
        public event ColorArrayEventHandler PaletteChanged;

        /// <summary>
        /// Raises PaletteChanged only when a handler is attached.
        /// </summary>
        protected void OnPaletteChanged( Xsa.Presentation.BaseColor.Color[] userPalette)
        {
            if(null != PaletteChanged)
                PaletteChanged( userPalette);
        }

		#endregion
    
		#region Instance variables

		// Identifies if we have set up event handling
		private bool m_eventsInitialized = false;

        protected GpsaSpectCtl m_gtcAdapter;
        protected SpectrogramResultData m_spectrogramResultData;
        protected ISynchronizedSADisplay m_synchDisplay;

        private int m_rectWidth = 856; 
        private int m_rectHeight = 640;

        private System.ComponentModel.Container components = null;
		#endregion
    }
}
