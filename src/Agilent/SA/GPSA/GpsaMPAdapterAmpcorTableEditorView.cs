/*
 * Shows a two-column table editor for the correction lists of the selected MP adapter entry,
 * alongside a swept measurement result. The "MPAdapterAmpcorTableEditorState" boolean sets the
 * editor's shown state, and changes to it are subscribed to. On each change, under the data
 * object's lock, the handler finds the entry named by "MPAdapterAmpcorSelected" and binds and
 * refreshes its x and y lists, or unbinds them. Drawing is passed to the swept result control.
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
    public class GpsaMPAdapterAmpcorTableEditorView : CommonTableEditorView, IGpsaResultsView
    {
        private SweptMeasResultControl m_sweptMeasResultControl;
        private IDataDictionary m_data;
        private IBooleanParameter m_mpaAmpcorViewOn;

        public GpsaMPAdapterAmpcorTableEditorView(IMeasurement theMeas, SweptMeasResultControl sweptMeasResultControl)
            : base(theMeas)
        {
            m_sweptMeasResultControl = sweptMeasResultControl;
            var meas = theMeas as GPSAMeasurement;
            m_data = meas.DataDictionary;

            // The field is kept so the change handler can read the current on or off value without
            // another dictionary lookup.
            m_mpaAmpcorViewOn = m_data.SafeGet<IBooleanParameter>("MPAdapterAmpcorTableEditorState");
            TableEditorResult.BindStateSource(m_mpaAmpcorViewOn);

            LayoutView(new ResultControl[] { sweptMeasResultControl });

            TableEditorResult.NumberOfColumns = 2;
            TableEditorResult.AllowDuplicateEntries = true;

            EventConnectionManager.Add(m_mpaAmpcorViewOn, MPAdapterAmpcorTableEditorStateChanged);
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

        private void MPAdapterAmpcorTableEditorStateChanged(object sender, EventArgs e)
        {
            lock (DataObject.SyncRoot)
            {
                // bind data object for rendering
                IIntParameter selectedObj = m_data.SafeGet<IIntParameter>("MPAdapterAmpcorSelected");
                // The selection is 1-based. A value of 1 maps to index 0 of "MPAdapterAmpcorX" and
                // "MPAdapterAmpcorY".
                var selIndex = selectedObj.Value - 1;
                IListParameter xParamList = m_data.SafeGet<IListParameterArray>("MPAdapterAmpcorX")[selIndex];
                IListParameter yParamList = m_data.SafeGet<IListParameterArray>("MPAdapterAmpcorY")[selIndex];

                // Both lists are resolved before this test, so turning the view off unbinds the
                // pair for the entry selected at that moment.
                if (m_mpaAmpcorViewOn.Value)
                {
                    TableEditorResult.NumberOfColumns = 2;
                    TableEditorResult.AllowDuplicateEntries = true;
                    TableEditorResult.BindDataSource(xParamList, yParamList);
                    // The refresh follows the bind so the grid redraws from the lists just
                    // attached.
                    TableEditorResult.RefreshDataGrid();
                }
                else
                {
                    TableEditorResult.UnbindDataSource(xParamList, yParamList);
                }
            }
        }
    }
}
