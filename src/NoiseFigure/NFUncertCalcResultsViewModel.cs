/*
 * Exposes noise figure uncertainty results and sweep settings to a WPF view as display strings and
 * an enum. Each property reads live from the result and sweep parameter objects passed to the
 * constructor. The only cached value is the fixed list of option labels. ConnectEvents subscribes
 * to each parameter's AfterValueChanged event and raises PropertyChanged for the matching
 * property. It also calls each handler once so the view shows current values at once.
 * DisconnectEvents removes those same handlers, and both methods forward to the traces view model.
 * Calling ConnectEvents twice without a disconnect in between would subscribe each handler twice.
 */
using System;

using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Vsa;
using Keysight.SA.Data;
using MeasPresentation.Views;

namespace Agilent.SA.Measurements.NoiseFigure
{
   public class NFUncertCalcResultsViewModel : NFUncertCalcViewModelBase
   {
      IUncertCalcResults m_Results;
      IUncertCalcSweepParameters m_SweepParams;
      NFUncertCalcTracesViewModel m_SweepTracesViewModel;
      /// <summary>
      /// Shown in place of any uncertainty whose underlying value is NaN.
      /// </summary>
      private readonly string InvalidString = "---";

      #region Constructor
      public NFUncertCalcResultsViewModel(
         IUncertCalcResults results, 
         IUncertCalcSweepParameters uncertCalcSweepParameters,
         NFUncertCalcTracesViewModel sweepTracesViewModel)
      {
         m_Results = results;
         m_SweepParams = uncertCalcSweepParameters;
         m_SweepTracesViewModel = sweepTracesViewModel;
      }
      #endregion Constructor

      #region Properties
      /// <summary>
      /// The NaN test uses the raw Value, but the text shown is FormattedValue with a plus-minus
      /// prefix, so a formatted "0.25 dB" becomes "±0.25 dB". The two properties below follow the
      /// same rule.
      /// </summary>
      public string UserCalUncertainty
      {
         get
         {
            double result = m_Results.UserCalUncertainty.Value;
            if (!Double.IsNaN(result))
               return NFUnicode.PlusMinus + m_Results.UserCalUncertainty.FormattedValue;
            else
               return InvalidString;
         }
      }
      public string IntCalUncertainty
      {
         get
         {
            double result = m_Results.IntCalUncertainty.Value;
            if (!Double.IsNaN(result))
               return NFUnicode.PlusMinus + m_Results.IntCalUncertainty.FormattedValue;
            else
               return InvalidString;
         }
      }
      public string UnCalUncertainty
      {
         get
         {
            double result = m_Results.UnCalUncertainty.Value;
            if (!Double.IsNaN(result))
               return NFUnicode.PlusMinus + m_Results.UnCalUncertainty.FormattedValue;
            else
               return InvalidString;
         }
      }

      public NFUncertCalcTracesViewModel TracesViewModel
      {
         get
         {
            return m_SweepTracesViewModel;
         }
      }
      #endregion Properties
      #region Data Controls

      private string[] m_SweepParamTypeOptions;
      public string[] SweepParamTypeOptions
      {
         get
         {
            // The array is built on the first read and the same instance is returned afterwards.
            return m_SweepParamTypeOptions ?? (m_SweepParamTypeOptions = new string[] { 
               "DUT NF",
               "DUT Gain",
               "DUT Input Match", 
               "DUT Output Match" });
         }
      }
      public NoiseFigureEnums.UncertaintyCalcSweepParamType SweepParamType
      {
         get
         {
            // The stored value is cast to the enum type. The setter writes the enum straight back
            // into the parameter. Once connected, any change reported through AfterValueChanged
            // reaches the view via SweepParamTypeValueChanged.
            return (NoiseFigureEnums.UncertaintyCalcSweepParamType)m_SweepParams.SweepParamType.Value;
         }
         set
         {
            m_SweepParams.SweepParamType.Value = value;
         }
      }
      /// <summary>
      /// Points, lower and upper are read-only here and come already formatted from their
      /// parameters.
      /// </summary>
      public string SweepPoints
      {
         get
         {
            return m_SweepParams.Points.FormattedValue;
         }
      }
      public string SweepLower
      {
         get
         {
            return m_SweepParams.Lower.FormattedValue;
         }
      }
      public string SweepUpper
      {
         get
         {
            return m_SweepParams.Upper.FormattedValue;
         }
      }

      public override void ConnectEvents()
      {
         // A null results or sweep parameter object is skipped. m_SweepTracesViewModel, however,
         // is used without a null check, so it must be non-null.
         if (m_Results != null)
         {
            m_Results.UserCalUncertainty.AfterValueChanged += UserCalUncertaintyValueChanged;
            m_Results.IntCalUncertainty.AfterValueChanged += IntCalUncertaintyValueChanged;
            m_Results.UnCalUncertainty.AfterValueChanged += UnCalUncertaintyValueChanged;
            // Each handler is invoked directly with a null sender and null args so that bound
            // views pick up the current values at connect time. The handlers ignore both
            // arguments.
            UserCalUncertaintyValueChanged(null, null);
            IntCalUncertaintyValueChanged(null, null);
            UnCalUncertaintyValueChanged(null, null);
         }
         if(m_SweepParams != null)
         {
            m_SweepParams.SweepParamType.AfterValueChanged += SweepParamTypeValueChanged;
            m_SweepParams.Points.AfterValueChanged += PointsValueChanged;
            m_SweepParams.Lower.AfterValueChanged += LowerValueChanged;
            m_SweepParams.Upper.AfterValueChanged += UpperValueChanged;
            SweepParamTypeValueChanged(null, null);
            PointsValueChanged(null, null);
            LowerValueChanged(null, null);
            UpperValueChanged(null, null);
         }
         m_SweepTracesViewModel.ConnectEvents();
      }

      public override void DisconnectEvents()
      {
         // Removes exactly the handlers that ConnectEvents added. Removing a handler that was
         // never added leaves a standard .NET event unchanged.
         if (m_Results != null)
         {
            m_Results.UserCalUncertainty.AfterValueChanged -= UserCalUncertaintyValueChanged;
            m_Results.IntCalUncertainty.AfterValueChanged -= IntCalUncertaintyValueChanged;
            m_Results.UnCalUncertainty.AfterValueChanged -= UnCalUncertaintyValueChanged;
         }
         if(m_SweepParams != null)
         {
            m_SweepParams.SweepParamType.AfterValueChanged -= SweepParamTypeValueChanged;
            m_SweepParams.Points.AfterValueChanged -= PointsValueChanged;
            m_SweepParams.Lower.AfterValueChanged -= LowerValueChanged;
            m_SweepParams.Upper.AfterValueChanged -= UpperValueChanged;
         }
         m_SweepTracesViewModel.DisconnectEvents();
      }

      /// <summary>
      /// Each handler raises PropertyChanged with the name of the property it backs. Each name must
      /// match its property exactly, or bindings will not refresh.
      /// </summary>
      void UpperValueChanged(object sender, EventArgs e)
      {
         OnPropertyChanged("SweepUpper");
      }

      void LowerValueChanged(object sender, EventArgs e)
      {
         OnPropertyChanged("SweepLower");
      }

      void PointsValueChanged(object sender, EventArgs e)
      {
         OnPropertyChanged("SweepPoints");
      }
      #endregion Data Controls

      private void SweepParamTypeValueChanged(Object sender, EventArgs e)
      {
         OnPropertyChanged("SweepParamType");
      }

      private void UnCalUncertaintyValueChanged(Object sender, EventArgs e)
      {
         OnPropertyChanged("UnCalUncertainty");
      }
      private void IntCalUncertaintyValueChanged(Object sender, EventArgs e)
      {
         OnPropertyChanged("IntCalUncertainty");
      }
      private void UserCalUncertaintyValueChanged(Object sender, EventArgs e)
      {
         OnPropertyChanged("UserCalUncertainty");
      }
   }
}
