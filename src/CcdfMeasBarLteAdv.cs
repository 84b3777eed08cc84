/*
 * Extends the LTE CCDF measurement bar so it shows the number of component carriers in cell G2.
 * InitializeMeasurementBar looks up the NumComponentCarriers parameter in the parent measurement's
 * data dictionary. InitializeValueChangedEvents must run after it: it subscribes to that parameter
 * and fills the cell at once. Each later change rewrites the cell on the control's thread.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements
{
    [DesignerCategory("")]
    public class CcdfMeasBarLteAdv : CcdfMeasBarLte
    {
        #region member data
        /// <summary>
        /// Stays null until InitializeMeasurementBar runs, and also stays null if the lookup yields
        /// nothing.
        /// </summary>
        private Keysight.SA.Data.IIntParameter _numberOfComponentCarrier;

        #endregion

        #region construction & destruction

        public CcdfMeasBarLteAdv(IMeasurement meas) : base(meas)
        {
        }

        public override void InitializeMeasurementBar(EventConnectionManager manager)
        {
            base.InitializeMeasurementBar(manager);

            // Get member variables from IData object
            _numberOfComponentCarrier
                         = m_parentMeas.DataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("NumComponentCarriers");
        }

        #endregion
        /// <summary>
        /// Overrides the base hook with an empty body, so this bar sets up no specific parameters
        /// here.
        /// </summary>
        protected override void InitSpecificParameters()
        {
        }

        #region parameter changed events

        public override void InitializeValueChangedEvents(EventConnectionManager eventConnectManager)
        {
            base.InitializeValueChangedEvents(eventConnectManager);

            // When the lookup produced null there is no subscription, and cell G2 is never written
            // by this class.
            if (_numberOfComponentCarrier != null)
            {
                eventConnectManager.Add(_numberOfComponentCarrier, OnNumberOfComponentCarrier_ValueChanged);

                // Runs the handler once right away so the cell shows the current value before any
                // change is raised.
                OnNumberOfComponentCarrier_ValueChanged(_numberOfComponentCarrier, EventArgs.Empty);
            }
        }

        private void OnNumberOfComponentCarrier_ValueChanged(object sender, EventArgs e)
        {
            // The update is posted through SafeBeginInvoke so the cell is written on the control's
            // thread, not on the thread raising the change. For example, a FormattedValue of "2"
            // sets CellG2 to the carrier-count caption followed by "2".
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, delegate
            {
                CellG2 = NameStringMeasBarLte.NumberOfComponentCarrier + _numberOfComponentCarrier.FormattedValue;
            });
        }
        #endregion
    }
}
