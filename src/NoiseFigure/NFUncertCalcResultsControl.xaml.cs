/*
 * Code-behind for the uncertainty results view. It only loads the content defined in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Agilent.SA.Measurements.NoiseFigure
{
   /// <summary>
   /// Interaction logic for NFUncertCalcResultsControl.xaml
   /// </summary>
   public partial class NFUncertCalcResultsControl : UserControl
   {
      public NFUncertCalcResultsControl()
      {
         InitializeComponent();
      }
   }
}
