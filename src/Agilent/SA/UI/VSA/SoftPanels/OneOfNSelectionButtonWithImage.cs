using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Agilent.SA.UI.VSA.SoftPanels
{
    /// <summary>
    /// This class is a subclass of OneOfNSelectionButton.  It draws an icon image
    /// on the button face in addition to the base button content.
    /// </summary>
    [DesignerCategory("")]
    public class OneOfNSelectionButtonWithImage : AppCommon.OneOfNSelectionButton
    {
        #region Constructor and destructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        public OneOfNSelectionButtonWithImage()
        {
            InitializeComponent();

            // initialize the position of the image
            m_width = 32;
            m_height = 32;
            // Centres a 32x32 icon on a point one fifth of the way across the soft key and halfway
            // down, e.g. x = Width/5 - 16, y = Height/2 - 16.
            m_xPos = (AppCommon.SoftKeyBase.Width/5) - (m_width / 2);
            m_yPos = (AppCommon.SoftKeyBase.Height/2) - (m_height/2);
        }


        /// <summary>
        /// Dispose method to destroy system resources when this object is disposed.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Only the container created in InitializeComponent is released here; the bitmap is
            // not disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Creates the container for the component's resources.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        #region Protected Methods and Event Handlers
        /// <summary>
        /// Handles the drawing of the button content.
        /// </summary>
        /// <param name="e">PaintEventArgs containing the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The base face is drawn first so the icon lands on top of it.
            base.OnPaint (e);

            // With no image nothing extra is drawn and the stored position and size stay as they
            // were.
            if(m_image != null)
            {
                m_width = m_image.Width;
                m_height = m_image.Height;

                // Recentres from the image's own size on every paint, so values set through
                // IconXPos, IconYPos, IconWidth and IconHeight are overwritten whenever an image
                // is present. With a 48x48 image the left edge sits 24 pixels left of one fifth of
                // the key width.
                m_xPos = AppCommon.SoftKeyBase.Width/5 - m_width / 2;
                m_yPos = (AppCommon.SoftKeyBase.Height/2) - (m_height/2);
                e.Graphics.DrawImage(m_image, m_xPos, m_yPos, m_width, m_height);
            }
        }
        #endregion

        #region Properties
        public Bitmap IconImage
        {
            get { return m_image; }
            set
            {
                // Setting the image does not invalidate the control, so it only appears on the
                // next repaint.
                m_image = value;
            }
        }

        public int IconXPos
        {
            get
            {
                return m_xPos;
            }
            set
            {
                m_xPos = value;
            }
        }
        public int IconYPos
        {
            get
            {
                return m_yPos;
            }
            set
            {
                m_yPos = value;
            }
        }
        public int IconWidth
        {
            get
            {
                return m_width;
            }
            set
            {
                m_width = value;
            }
        }
        public int IconHeight
        {
            get
            {
                return m_height;
            }
            set
            {
                m_height = value;
            }
        }
        #endregion

        #region Private Fields, Constants, and Enums
        private System.ComponentModel.Container components = null;

        #endregion

        #region Protected fields
        protected Bitmap m_image;

        protected int m_xPos;

        protected int m_yPos;

        protected int m_width;

        protected int m_height;
        #endregion

    }
}
