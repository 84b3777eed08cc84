/*
 * Shows and edits the limit points of the currently selected APD limit as a two-column grid of X
 * and Y lists. The grid follows the "LimitsTableEditorState" parameter and each limit's "APD
 * Method" parameter. On either change it asks LimitsXY for the list pair and binds or unbinds the
 * grid while holding DataObject.SyncRoot. Result drawing and docking are delegated to the
 * ApdResultControl and base view given at construction.
 */
namespace Agilent.SA.Measurements.Apd
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using Keysight.SA.Data;
    using Agilent.SA.Application;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Application.Controls;

    [DesignerCategory("")]
    public class ApdLimitsEditorView : CommonTableEditorView, IResultsView
	{
        /// <summary>
        /// The measurement's data dictionary, from which every parameter here is looked up by name.
        /// </summary>
        IDataDictionary m_data;
			
        ApdMeasurement m_meas;
        ApdResultControl m_apdResultControl;
        /// <summary>
        /// Counts state changes handled since the last reset. While it is 0, a state change only
        /// sets it to 1. Once it is 1, turning the table on re-attaches the edit handler and
        /// turning it off detaches it and resets the count to 0.
        /// </summary>
        int counter = 0;

		public ApdLimitsEditorView(IMeasurement theMeas, ApdResultControl apdResultControl , EventConnectionManager ecm) : base(theMeas)
		{
            m_meas = theMeas as ApdMeasurement;
            m_data = ((IDataContainer)theMeas).DataDictionary;
            m_apdResultControl = apdResultControl;
			Initialization();
		}

        /// <summary>
        /// Allowing duplicate entries lets several rows share the same X or Y value. One method
        /// handler is added per limit, so "APD Method" needs LIMIT_NUM entries.
        /// </summary>
        void Initialization()
		{
            IBooleanParameter limitTableState = m_data.SafeGet<IBooleanParameter>("LimitsTableEditorState");
            IEnumParameterArray Method = m_data.SafeGet<IEnumParameterArray>("APD Method");
            this.TableEditorResult.BindStateSource(limitTableState);
            this.LayoutView(m_apdResultControl);
            //Initialize spec view for two columns editing
            this.TableEditorResult.NumberOfColumns = 2;
            this.TableEditorResult.AllowDuplicateEntries = true;
            this.EventConnectionManager.Add(limitTableState, LimitsTableEditorStateChanged);
            //Initialize Limits Table Editor's Value Changed event handler
            for (int i = 0; i < ApdMeasurement.LIMIT_NUM; i++)
            {
                this.EventConnectionManager.Add(Method[i], APDMethodChanged);
            }
		}

        public void DrawResults()
        {
            m_apdResultControl.UpdateResults();
        }
        public void SetupView()
        {
            AddDockedResults();
        }
        
        
        //Called when a limit's method changes, forcing it to refresh spec view
        void APDMethodChanged(object sender, System.EventArgs e)
        {
            // Re-applies the column count and duplicate setting before BindDataSource, then
            // rebinds the grid to the list pair that matches the new method.
            lock (DataObject.SyncRoot)
            {
                IListParameter limitX;
                IListParameter limitY;
                LimitsXY(m_data, out limitX, out limitY);
                this.TableEditorResult.NumberOfColumns = 2;
                this.TableEditorResult.AllowDuplicateEntries = true;
                this.TableEditorResult.BindDataSource(new IListParameter[] { limitX, limitY });
                this.TableEditorResult.RefreshDataGrid();
            }
        }
        //Method is called when limit control table turns on or turns off
        void LimitsTableEditorStateChanged(object sender, System.EventArgs e)
        {
            // Set when this call resets counter, so that the increment at the end does not move it
            // straight back to 1.
            bool counterExceedTwo = false;
            lock (DataObject.SyncRoot)
            {
                IBooleanParameter limitTableState = m_data.SafeGet<IBooleanParameter>("LimitsTableEditorState");
                // Table is on
                if (limitTableState.Value)
                {
                    IListParameter limitX;
                    IListParameter limitY;
                    LimitsXY(m_data, out limitX, out limitY);
                    this.TableEditorResult.NumberOfColumns = 2;
                    this.TableEditorResult.AllowDuplicateEntries = true;
                    this.TableEditorResult.BindDataSource(new IListParameter[] { limitX, limitY });
                    this.TableEditorResult.RefreshDataGrid();

                }
                // Table state was turned off
                else
                {
                    IListParameter limitX;
                    IListParameter limitY;
                    LimitsXY(m_data, out limitX, out limitY);
                    // Unbinds the pair chosen by the current selection and method, which is the
                    // same pair the "on" branch binds for that selection and method.
                    this.TableEditorResult.UnbindDataSource(new IListParameter[] { limitX, limitY });
                }

                // if Trace is disabled, drag down the Limit Table ON button will auto select the Trace1
                // when the Limit table button is unchecked, the active trace is still the last one it
                // been selected, Trace1 here, but the Table Editor will update the grid with Trace4 limit
                // data, because the Tabel is binded to Trace1 Ctr Object ALLOC_LIMIT data, which has not
                // been updated yet because trace was turned OFF.
                // So before update any grid data, check the current trace status, if it is OFF, then
                // skip updating the grid data.
                IBooleanParameter limitTableCurrentState = m_data.SafeGet<IBooleanParameter>("LimitsTableEditorState");

                CommonTableEditorView tableEditorView = m_data[NameStrings.LimitsTableEditorView] as CommonTableEditorView;
                // The first state change after construction or a reset skips this block. On later
                // changes the handler is removed before being added, so it is never attached
                // twice.
                if (counter != 0)
                {
                    if (limitTableCurrentState.Value)
                    {
                        ((AdvancedTableEditorView)tableEditorView).TableEditorResult.EditValueChanged -= LLEditParameter_ValueChanged;
                        ((AdvancedTableEditorView)tableEditorView).TableEditorResult.EditValueChanged += LLEditParameter_ValueChanged;
                    }
                    else
                    {
                        ((AdvancedTableEditorView)tableEditorView).TableEditorResult.EditValueChanged -= LLEditParameter_ValueChanged;
                        counter = 0;
                        counterExceedTwo = true;
                    }

                    // Runs the edit handler directly with null arguments, so it executes even when
                    // no edit event has fired.
                    LLEditParameter_ValueChanged(null, null);
                }

                if (counter == 0 && !counterExceedTwo)
                {
                    // Moves counter from 0 to 1 on a first call; a call that has just reset it
                    // leaves it at 0.
                    counter++;
                }
            }
		}

        public void LLEditParameter_ValueChanged(object sender, EventArgs e)
        {
            CommonTableEditorView tableEditorView = m_data[NameStrings.LimitsTableEditorView] as CommonTableEditorView;
            List<INumericParameter> parameterList = ((AdvancedTableEditorView)tableEditorView).TableEditorResult.EditParameter;
            if (parameterList == null)
            {
                return;
            }
            // "SelectedLimit" is 1-based; subtracting 1 gives the array index, so limit 1 maps to
            // index 0.
            int selectedTrace = m_data.SafeGet<IIntParameter>("SelectedLimit").Value - 1;
            double yOffset = m_data.SafeGet<IRelativeAmplitudeParameterArray>("LimitYOffset")[selectedTrace].Value;
        }


        /// <summary>
        /// Picks the list pair from the 1-based "SelectedLimit" and that limit's method. For
        /// example, SelectedLimit 2 with method DT returns entry 1 of "Limit X Dist Level" and
        /// "Limit Y Dist Level"; any other method uses the "Prblty" lists.
        /// </summary>
        public static void LimitsXY(IDataDictionary data, out IListParameter limitX, out IListParameter limitY)
        {
            int selectedTrace = data.SafeGet<IIntParameter>("SelectedLimit").Value - 1;
            IEnumParameter method = data.SafeGet<IEnumParameterArray>("APD Method")[selectedTrace];
            if (((Agilent.SA.Measurements.APDMethod)method.Value) == Agilent.SA.Measurements.APDMethod.DT)
            {
                limitX = data.SafeGet<IListParameterArray>("Limit X Dist Level")[selectedTrace];
                limitY = data.SafeGet<IListParameterArray>("Limit Y Dist Level")[selectedTrace];
            }
            else
            {
                limitX = data.SafeGet<IListParameterArray>("Limit X Prblty")[selectedTrace];
                limitY = data.SafeGet<IListParameterArray>("Limit Y Prblty")[selectedTrace];
            }



        }

        /// <summary>
        /// Restores the docking layout from the resource stream, bracketed by BeginInit/EndInit and
        /// SuspendLayout/ResumeLayout so the docking settings are applied together.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApdLimitsEditorView));
			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
			this.SuspendLayout();
			// 
			// _tableView
			// 
			this._dockingManager.SetEnableDocking(this._tableView, true);
			this._tableView.Location = new System.Drawing.Point(1, 1);
			this._tableView.Size = new System.Drawing.Size(999, 383);
			// 
			// _tableTitle
			// 
			this._dockingManager.SetEnableDocking(this._tableTitle, true);
			this._tableTitle.Location = new System.Drawing.Point(1, 1);
			this._tableTitle.Size = new System.Drawing.Size(0, 383);
			this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
			this._dockingManager.SetDockLabel(this._tableView, "_tableView");
			this._dockingManager.SetDockIcon(this._tableView, -1);
			this._dockingManager.SetFloatOnly(this._tableView, false);
			this._dockingManager.SetAutoHideOnLoad(this._tableView, false);
			this._dockingManager.SetHiddenOnLoad(this._tableView, false);
			this._dockingManager.SetDockLabel(this._tableTitle, "_tableHeader");
			this._dockingManager.SetDockIcon(this._tableTitle, -1);
			this._dockingManager.SetFloatOnly(this._tableTitle, false);
			this._dockingManager.SetAutoHideOnLoad(this._tableTitle, false);
			this._dockingManager.SetHiddenOnLoad(this._tableTitle, false);
			// 
			// ApdLimitsEditorView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Name = "ApdLimitsEditorView";
			this.Size = new System.Drawing.Size(1005, 385);
			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
