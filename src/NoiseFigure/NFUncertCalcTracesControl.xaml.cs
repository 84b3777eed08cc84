/*
 * Code-behind for the traces view. When the canvas is resized, it passes the canvas's actual width
 * and height to the traces view model held in DataContext.
 */
using System.Windows;
using System.Windows.Controls;

namespace Agilent.SA.Measurements.NoiseFigure
{
   /// <summary>
   /// Interaction logic for NFUncertCalcTracesControl.xaml
   /// </summary>
   public partial class NFUncertCalcTracesControl : UserControl
   {
      public NFUncertCalcTracesControl()
      {
         InitializeComponent();
      }

      /// <summary>
      /// Does nothing if DataContext is not an NFUncertCalcTracesViewModel, for example before one
      /// has been assigned.
      /// </summary>
      private void CanvasSizeChanged(object sender, SizeChangedEventArgs e)
      {
         NFUncertCalcTracesViewModel viewModel = DataContext as NFUncertCalcTracesViewModel;
         if(viewModel != null)
         {
            viewModel.Width = Canvas.ActualWidth;
            viewModel.Height = Canvas.ActualHeight;
         }
      }
   }
}
