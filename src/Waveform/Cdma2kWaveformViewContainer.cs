using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using System.Windows.Forms;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Types;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.Waveform
{
   /// <summary>
   /// This class implements a Waveform View Container.
   /// </summary>
   public class Cdma2kWaveformViewContainer : WaveformViewContainer
   {
      #region Constructors
      /// <summary>
      /// Create a Cdma2k waveform view container.
      /// </summary>
      /// <param name="theMeas">the measurement</param>
      /// <param name="parentView">the parent of this waveform view container</param>
      public Cdma2kWaveformViewContainer(
         IMeasurement theMeas,
         IApplicationView parentView)
         : base(theMeas, parentView)
      {
      }
      #endregion

      /// <summary>
      /// The CDMA2000 measurement bar replaces the default bar, with three true flags passed to
      /// Cdma2kMeasBar.
      /// </summary>
      protected override void CreateMeasurementBar()
      {
         m_measBar = new Cdma2kMeasBar(Measurement, true, true, true);
      }
   }
} // namespace
