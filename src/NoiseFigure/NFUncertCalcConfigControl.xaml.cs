using System.Windows.Controls;
using Keysight.SA.Data;
using Agilent.SA.Data;
using Agilent.SA.Vsa.MeasUserInterface;
using System.Windows;

namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>
    /// Interaction logic for NFUncertCalcConfigControl.xaml
    /// </summary>
    public partial class NFUncertCalcConfigControl : UserControl
    {
        /// <summary>
        /// Constructs an instance of the NFUncertCalcConfigControl class
        /// </summary>
        public NFUncertCalcConfigControl()
        {
            InitializeComponent();
        }
    }
}
