using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.GPSA
{
    /// <summary>
    /// The results view of the list sweep: one window that names the list sweep. The list sweep
    /// keeps no results of its own in the measurement, so the window holds its title only.
    /// </summary>
    [DesignerCategory("")]
    public class ListSweepView : ResultsView
    {
        private Label m_title;

        public ListSweepView()
        {
            InitializeComponent();
            AddWindow(m_title);
            SelectedWindow = 1;
        }

        private void InitializeComponent()
        {
            this.m_title = new Label();
            this.SuspendLayout();
            this.m_title.Name = "m_title";
            this.m_title.Text = "List Sweep";
            this.m_title.TextAlign = ContentAlignment.MiddleCenter;
            this.m_title.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ListSweepView";
            this.ResumeLayout(false);
        }
    }
}
