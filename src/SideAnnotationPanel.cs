/*
 * Runtime half of the side annotation control: construction lays out the designer labels, then
 * turns on user painting with double buffering, and ThemeColorChanged later copies the stored
 * back-panel colour onto the inner state panel through ControlsHelper.SafeBeginInvoke.
 */
using System.Windows.Forms;

using Agilent.SA.Utils;

namespace Agilent.SA.Measurements
{
	/// <summary>
	/// Summary description for SideAnnotationPanel.
	/// </summary>
	public partial class SideAnnotationPanel : System.Windows.Forms.UserControl
	{
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

		public SideAnnotationPanel()
		{
			InitializeComponent();

            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer,
                    true);
		}

        public void ThemeColorChanged()
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // Setting BackPanelColor only stores the colour, so nothing changes on screen
                // until this runs.
                this.NFStatePanel.BackColor = m_panelBkColor;
            });
        }
        private delegate void ChangedDelegate();
	}
}
