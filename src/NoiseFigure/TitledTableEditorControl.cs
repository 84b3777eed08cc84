using System.Windows.Forms;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>
    /// The noise figure table editor: the table editor result with a title line above its grid
    /// that names the table being edited (frequency list, ENR table and its noise source, loss
    /// table, limit line).
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class TitledTableEditorControl : TableEditorControl
    {
        private readonly Label m_Title = new Label();

        public TitledTableEditorControl(NoiseFigureMeasurement meas, IDataDictionary data) : base(meas)
        {
            m_Title.Dock = DockStyle.Top;
            m_Title.Name = "TableTitle";
            m_Title.AutoEllipsis = true;
            Controls.Add(m_Title);
            m_Title.SendToBack();
        }

        /// <summary>The title shown: the given parts, one after the other.</summary>
        public string TableTitle
        {
            get { return m_Title.Text; }
        }

        public void SetTableTitle(params string[] parts)
        {
            m_Title.Text = string.Join("  ", parts);
        }
    }
}
