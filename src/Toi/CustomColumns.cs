/*
 * Supplies a grid text column whose cells draw no borders. The column installs a CustomCell as its
 * cell template. Each cell answers the grid's border requests with its own stored style, and that
 * style starts with every side set to None.
 */
using System.Windows.Forms;

namespace Agilent.SA.Measurements.Toi
{
    //Custom column class
    public class CustomColumn : DataGridViewTextBoxColumn
    {
        public CustomColumn()
        {
            // The grid copies this template for each new cell in the column, so every cell of the
            // column is a CustomCell.
            this.CellTemplate = new CustomCell();
        }
    }
    //custom cell class, overriding DataGridViewTextBoxCell.
    public class CustomCell : DataGridViewTextBoxCell
    {
        private DataGridViewAdvancedBorderStyle m_style;
        public DataGridViewAdvancedBorderStyle BorderStyle
        {
            get
            {
                return m_style;
            }
            set
            {
                m_style = value;
            }

        }
        public CustomCell()
        {
            m_style = new DataGridViewAdvancedBorderStyle();
            m_style.All = DataGridViewAdvancedCellBorderStyle.None;
        }
        public override DataGridViewAdvancedBorderStyle AdjustCellBorderStyle(DataGridViewAdvancedBorderStyle dataGridViewAdvancedBorderStyleInput, DataGridViewAdvancedBorderStyle dataGridViewAdvancedBorderStylePlaceholder, bool singleVerticalBorderAdded, bool singleHorizontalBorderAdded, bool isFirstDisplayedColumn, bool isFirstDisplayedRow)
        {
            // This ignores the grid's input style, placeholder style and first-row or first-column
            // flags. Assigning BorderStyle is what changes the borders this cell draws.
            return m_style;
        }
    }
}
