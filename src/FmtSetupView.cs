/*
 * A Windows Forms table-editor view that shows the points of the selected mask as a two-column
 * frequency and amplitude table beside a graphical control. The constructor reads its parameters
 * from the data dictionary and binds the table's state source and its mid-point insertion
 * frequencies. It then lays out the graphical and editor controls and subscribes to parameter
 * changes. On each change, the handlers pick one list from each of four list-parameter arrays,
 * relative or absolute frequency and relative or absolute amplitude, indexed by the current mask
 * type value, and bind that pair to the table. Both handlers run while holding
 * DataObject.SyncRoot.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.GPSA;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// User control for displaying and editing the FMT mask points.
    /// </summary>
    [DesignerCategory("")]
    public class FmtSetupView : CommonTableEditorView, ICommonResultsView
    {
        /// <summary>
        /// Source of every parameter below; each is fetched by its string key in
        /// InitializeDataObjects.
        /// </summary>
        private IDataDictionary m_data;
        private MeasurementViewContainer m_vc;
        private FmtEditorControl   m_fmtEditorControl;
        private IBooleanParameter    m_fmtViewState;
        private IFrequencyParameter  m_stopFreq;
        private IFrequencyParameter  m_span;
        /// <summary>
        /// These four arrays hold one list per mask type, always indexed with
        /// (int)m_fmtMaskType.Value.
        /// </summary>
        private IListParameterArray  m_fmtAbsFreqValues;
        private IListParameterArray  m_fmtRelFreqValues;
        private IListParameterArray  m_fmtAbsAmplValues;
        private IListParameterArray  m_fmtRelAmplValues;
        private IEnumParameter       m_fmtMaskType;
        private IBooleanParameter    m_fmtRelativeToCF;
        private IBooleanParameter    m_fmtRelativeToRL;
        private Control              m_fmtGraphicalControl;

        /// <summary>
        /// Constructor for the user control
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        /// <param name="meas">Access to IMeasurement</param>
        public FmtSetupView(IDataDictionary data, IMeasurement meas, MeasurementViewContainer vc, Control defaultGraphicalControl, bool[] dockedControl) : base(meas)
        {
            m_data = data;
            m_vc = vc;
            m_fmtGraphicalControl = defaultGraphicalControl;

            // This must run before the Bind calls below, because it sets the fields they pass.
            InitializeDataObjects();

            TableEditorResult.BindStateSource(m_fmtViewState);

            // The stop frequency, span and relative-to-CF flag are handed to the table for
            // inserting mid-points.
            TableEditorResult.BindFreqsForInsertMidPoint(m_stopFreq, m_span, m_fmtRelativeToCF);


            DockedControl = dockedControl;           
            LayoutView(m_fmtGraphicalControl, m_fmtEditorControl);


            // The two columns are frequency and amplitude; duplicates are allowed, so two points
            // may share a value.
            TableEditorResult.NumberOfColumns = 2;
            TableEditorResult.AllowDuplicateEntries = true;

            ViewName = "FmtSetupView";

            // Subscriptions are made last, after every field they use is assigned.
            EventConnectionManager.Add(m_fmtViewState,    FmtViewStateChanged);
            // The relative-to-RL, relative-to-CF and mask type changes all share one handler,
            // which rebinds the table.
            EventConnectionManager.Add(m_fmtRelativeToRL, UpdateFreqAmplValues);
            EventConnectionManager.Add(m_fmtRelativeToCF, UpdateFreqAmplValues);
            EventConnectionManager.Add(m_fmtMaskType,     UpdateFreqAmplValues);
        }

        private void InitializeDataObjects()
        {
            m_fmtViewState    = m_data.SafeGet<IBooleanParameter>("FmtViewState");

            m_fmtAbsFreqValues = m_data.SafeGet<IListParameterArray>("FmtAbsFreqValues");
            m_fmtRelFreqValues = m_data.SafeGet<IListParameterArray>("FmtRelFreqValues");
            m_fmtAbsAmplValues = m_data.SafeGet<IListParameterArray>("FmtAbsAmplValues");
            m_fmtRelAmplValues = m_data.SafeGet<IListParameterArray>("FmtRelAmplValues");

            m_fmtMaskType    = m_data.SafeGet<IEnumParameter>("FmtMaskType");
            m_fmtRelativeToCF  = m_data.SafeGet<IBooleanParameter>("FmtRelToCF");
            m_fmtRelativeToRL  = m_data.SafeGet<IBooleanParameter>("FmtRelToRL");
            m_stopFreq       = m_data.SafeGet<IFrequencyParameter>("Stop Frequency");
            m_span           = m_data.SafeGet<IFrequencyParameter>("Span");

            //Set the amplitude unit and impedance for the amplitude values
            ((IAmplitudeBaseParameter)m_fmtAbsAmplValues[(int)m_fmtMaskType.Value].ElementType).AmplitudeUnit = m_data["Y Axis Unit"] as IAmplitudeUnitParameter;
            ((IAmplitudeBaseParameter)m_fmtAbsAmplValues[(int)m_fmtMaskType.Value].ElementType).Impedance = m_data["Impedance"] as IImpedanceParameter;


            // Created after the parameters are read; the same instance is reused by LayoutView in
            // the constructor and in SetupView.
            m_fmtEditorControl = new FmtEditorControl(m_data, m_vc);
        }

        private void FmtViewStateChanged(object sender, EventArgs e)
        {
            lock(DataObject.SyncRoot)
            {

                // The flag is read again from the dictionary, not from m_fmtViewState.
                IBooleanParameter FmtViewState = m_data.SafeGet<IBooleanParameter>("FmtViewState");

                // Example: mask type value 2 with FmtRelToCF true selects m_fmtRelFreqValues[2];
                // with it false, m_fmtAbsFreqValues[2].
                IListParameter FreqValue = (m_fmtRelativeToCF.Value == true) ? m_fmtRelFreqValues[(int)m_fmtMaskType.Value] :
                                                                               m_fmtAbsFreqValues[(int)m_fmtMaskType.Value] ;

                IListParameter AmplValue = (m_fmtRelativeToRL.Value == true) ? m_fmtRelAmplValues[(int)m_fmtMaskType.Value] :
                                                                               m_fmtAbsAmplValues[(int)m_fmtMaskType.Value] ;

                // When shown, the column count and duplicate rule are set again before binding,
                // then the grid is refreshed.
                if (FmtViewState.Value == true)
                {
                    TableEditorResult.NumberOfColumns = 2;
                    TableEditorResult.AllowDuplicateEntries = true;
                    TableEditorResult.BindDataSource(FreqValue, AmplValue);
                    TableEditorResult.RefreshDataGrid();
                }
                else
                {
                    // Unbinds the pair chosen from the current flags and mask type.
                    TableEditorResult.UnbindDataSource(FreqValue, AmplValue);
                }
            }
        }

        private void UpdateFreqAmplValues(object sender, EventArgs e)
        {
            lock(DataObject.SyncRoot)
            {
                IBooleanParameter FmtViewState = m_data.SafeGet<IBooleanParameter>("FmtViewState");

                //the event is being delivered when FmtViewState disabled after switching to other measurements 
                if(FmtViewState.Value == true)
                {
                    //Set the amplitude unit and impedance for the amplitude values
                    ((IAmplitudeBaseParameter)m_fmtAbsAmplValues[(int)m_fmtMaskType.Value].ElementType).AmplitudeUnit = m_data["Y Axis Unit"] as IAmplitudeUnitParameter;
                    ((IAmplitudeBaseParameter)m_fmtAbsAmplValues[(int)m_fmtMaskType.Value].ElementType).Impedance = m_data["Impedance"] as IImpedanceParameter;

                    // The same selection as in FmtViewStateChanged, made after the unit and
                    // impedance of the absolute amplitude list are updated.
                    IListParameter AmplValue = (m_fmtRelativeToRL.Value == true) ? m_fmtRelAmplValues[(int)m_fmtMaskType.Value] :
                                                                                   m_fmtAbsAmplValues[(int)m_fmtMaskType.Value];

                    IListParameter FreqValue = (m_fmtRelativeToCF.Value == true) ? m_fmtRelFreqValues[(int)m_fmtMaskType.Value] :
                                                                                   m_fmtAbsFreqValues[(int)m_fmtMaskType.Value];

                    // Rebinding replaces the table contents with the lists for the new mask type
                    // or reference choice.
                    TableEditorResult.BindDataSource(FreqValue, AmplValue);
                    TableEditorResult.RefreshDataGrid();
                    // Any insert in progress is ended, since the rows it belonged to may no longer
                    // be shown.
                    TableEditorResult.Inserting = false;
                }
            }
        }

    /// <summary>
    /// Called to draw results back when the measurement is paused or completed.
    /// </summary>
        public void DrawResults()
        {
            ((ICommonResultsControl)m_fmtGraphicalControl).DrawResults();
        }

        /// <summary>
        /// Setup the initial graphical control type
        /// </summary>
        public void SetupView(Control fmtGraphicalControl, FmtGraphicalControl fmtGraphicalControlType)
        {
            // Replaces the graphical control, lays out again with the existing editor control,
            // then adds the docked results.
            m_fmtGraphicalControl = fmtGraphicalControl;
            LayoutView(m_fmtGraphicalControl, m_fmtEditorControl);
            AddDockedResults();
        }

        public void EndInsertMode()
        {
            // Clears the same Inserting flag that UpdateFreqAmplValues resets after a rebind.
            TableEditorResult.Inserting = false;
        }
    }
}
