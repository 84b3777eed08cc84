/*
 * Code-behind whose constructor only loads the control's XAML-defined content.
 */
using System.Windows.Controls;

namespace Agilent.SA.Measurements.NoiseFigure
{
    public partial class NFUncertCalcParametersControl : UserControl
    {
        public NFUncertCalcParametersControl()
        {
            InitializeComponent();
        }
    }
}
