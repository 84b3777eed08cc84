/*
 * Shows a two-column table editor docked beside a swept measurement result, and binds it to the x
 * and y lists of the amplitude correction entry that is currently selected. The constructor ties
 * the editor's visibility to the "AmpcorTableEditorState" boolean and subscribes to its changes.
 * On each change, the handler holds the data object's lock, finds the selected entry, and either
 * binds and refreshes its lists or unbinds them. Drawing goes straight through to the swept result
 * control.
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
    public class GpsaAmpcorTableEditorView : CommonTableEditorView, IGpsaResultsView
    {
        private SweptMeasResultControl m_sweptMeasResultControl;
        private IDataDictionary m_data;
        private IBooleanParameter m_ampcorViewOn;

        public GpsaAmpcorTableEditorView(IMeasurement theMeas, SweptMeasResultControl sweptMeasResultControl)
            : base(theMeas)
        {
            m_sweptMeasResultControl = sweptMeasResultControl;
            var meas = theMeas as GPSAMeasurement;
            m_data = meas.DataDictionary;

            // This one boolean drives both the editor's shown state (through BindStateSource) and
            // the rebinding done in AmpcorTableEditorStateChanged.
            m_ampcorViewOn = m_data.SafeGet<IBooleanParameter>("AmpcorTableEditorState");
            TableEditorResult.BindStateSource(m_ampcorViewOn);
            // This has a single entry, set before LayoutView, which lays out a single result
            // control.
            DockedControl = new bool[] { true };

            LayoutView(new ResultControl[] { sweptMeasResultControl });

            TableEditorResult.NumberOfColumns = 2;
            TableEditorResult.AllowDuplicateEntries = true;

            EventConnectionManager.Add(m_ampcorViewOn, AmpcorTableEditorStateChanged);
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

        private void AmpcorTableEditorStateChanged(object sender, EventArgs e)
        {
            // The lock keeps rebinding from interleaving with other code that holds the same data
            // object lock.
            lock (DataObject.SyncRoot)
            {
                // bind data object for rendering
                IIntParameter selectedObj = m_data.SafeGet<IIntParameter>("AmpcorSelected");
                // "AmpcorSelected" is 1-based, so a value of 1 selects index 0 of both the
                // "AmpcorX" and "AmpcorY" arrays. The lists are looked up before the state test,
                // so the off branch unbinds the lists of the entry selected now.
                var selIndex = selectedObj.Value - 1;
                IListParameter xParamList = m_data.SafeGet<IListParameterArray>("AmpcorX")[selIndex];
                IListParameter yParamList = m_data.SafeGet<IListParameterArray>("AmpcorY")[selIndex];

                if (m_ampcorViewOn.Value)
                {
                    TableEditorResult.NumberOfColumns = 2;
                    TableEditorResult.AllowDuplicateEntries = true;
                    TableEditorResult.BindDataSource(xParamList, yParamList);
                    // The refresh comes after the bind so the grid shows the rows of the newly
                    // bound lists.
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
