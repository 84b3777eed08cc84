/*
 * Shows a two-column table editor docked beside a swept measurement result, bound to the frequency
 * list and the amplitude list of the selected limit line. Changes to the "LimitsTableEditorState"
 * boolean trigger a rebind or an unbind while the data object's lock is held. The static LimitsXY
 * decides which lists make up the pair. It reads the selected limit's type to choose between the
 * upper and lower amplitude arrays, and it can be called from outside this view.
 */
using System;
using Agilent.SA.Application.ResultStyles;
using Agilent.SA.Application.Controls;
using System.ComponentModel;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.Types;
using System.Drawing.Drawing2D;
using Agilent.SA.Vsa;
using Agilent.SA.Graph;
using Keysight.SA.Data;

namespace Agilent.SA.GPSA
{
    [DesignerCategory("")]
    public class GpsaLimitsTableEditorView : CommonTableEditorView, IGpsaResultsView
    {
        private SweptMeasResultControl m_sweptMeasResultControl;
        private IDataDictionary m_data;
        
        public GpsaLimitsTableEditorView(IMeasurement theMeas, SweptMeasResultControl sweptMeasResultControl)
            : base(theMeas)
        {
            m_sweptMeasResultControl = sweptMeasResultControl;
            var meas = theMeas as GPSAMeasurement;
            m_data = meas.DataDictionary;

            IBooleanParameter limitTableEditorState = m_data.SafeGet<IBooleanParameter>("LimitsTableEditorState");
            // Binding the state source lets the editor follow the boolean's value, and the same
            // parameter is subscribed to at the end of the constructor.
            TableEditorResult.BindStateSource(limitTableEditorState);
            DockedControl = new bool[] { true };

            LayoutView(new ResultControl[] { sweptMeasResultControl });
            
            TableEditorResult.NumberOfColumns = 2;
            TableEditorResult.AllowDuplicateEntries = true;

            EventConnectionManager.Add(limitTableEditorState, LimitsTableEditorStateChanged);
        }

        public void DrawResults()
        {
            // Ask SweptMeasResult to draw
            m_sweptMeasResultControl.DrawResults();
        }

        public void AddDataDisplay()
        {
        }

        public void SetupView()
        {
            AddDockedResults();
        }

        private void LimitsTableEditorStateChanged(object sender, EventArgs e)
        {
            lock (DataObject.SyncRoot)
            {
                // The handler reads the state parameter from the dictionary again here, because
                // this view keeps no field for it.
                IBooleanParameter limitTableEditorState = m_data.SafeGet<IBooleanParameter>("LimitsTableEditorState");
                if (limitTableEditorState.Value)
                {
                    // bind data object for rendering
                    LimitsXY(m_data, out var limitX, out var limitY);
                    TableEditorResult.NumberOfColumns = 2;
                    TableEditorResult.AllowDuplicateEntries = true;
                    TableEditorResult.BindDataSource(limitX, limitY);
                    TableEditorResult.RefreshDataGrid();
                }
                else
                {
                    // The off branch resolves the lists through the same LimitsXY path, so it
                    // unbinds the pair of the limit that is selected when the change arrives.
                    LimitsXY(m_data, out var limitX, out var limitY);
                    TableEditorResult.UnbindDataSource(limitX, limitY);
                }
            }
        }

        /// <summary>
        /// Returns, through out parameters, the x list and the matching y list for the selected
        /// limit.
        /// </summary>
        public static void LimitsXY(IDataDictionary data, out IListParameter limitX, out IListParameter limitY)
        {
            IIntParameter SelectedLimitParam = data.SafeGet<IIntParameter>("SelectedLimit");
            // "SelectedLimit" is 1-based. For example, a value of 2 gives index 1, which is used
            // for "LimitType", "LimitX" and the chosen y array alike.
            int limitIndex = SelectedLimitParam.Value - 1;
            IEnumParameter LimitTypeParam = data.SafeGet<IEnumParameterArray>("LimitType")[limitIndex];
            limitX = data.SafeGet<IListParameterArray>("LimitX")[limitIndex];

            // An upper-type limit pairs its x list with "LimitUpper". Every other type value falls
            // to "LimitLower", while the x list comes from "LimitX" either way.
            if ((LimitUpperLower)LimitTypeParam.Value == LimitUpperLower.UpperLimitType)
            {
                limitY = data.SafeGet<IListParameterArray>("LimitUpper")[limitIndex];
            }
            else
            {
                limitY = data.SafeGet<IListParameterArray>("LimitLower")[limitIndex];
            }
        }
    }
}
