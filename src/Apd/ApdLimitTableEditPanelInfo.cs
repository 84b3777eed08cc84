/*
 * Drives a two-column limit table editor for the selected APD limit from soft keys and the
 * keyboard. The constructor takes an editor-state flag, the editor view, a first-column label and
 * an optional title from args. It picks how the second-column key works from the limit's APD
 * method. ConnectEvents switches the limit display and test on, attaches the table and places the
 * selected cell. DisconnectEvents stores the last row and releases the table unless a related
 * branch panel is taking over. Column keys, NextCell and ProcessKeys all act on
 * TableEditorResult's SelectedColumn or SelectedCell, and RefreshSelectedButton then matches the
 * key highlight to the column.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Framework;
using Agilent.SA.AppCommon;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;
using Agilent.SA.Types;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Graph;
using Agilent.SA.Data;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Controls.Functions;

namespace Agilent.SA.Measurements.Apd
{
    using ScaleType = Agilent.SA.Types.ScaleType;
    public class ApdLimitTableEditPanelInfo : SoftPanelInfo
    {
        protected IOneOfNSelectionSoftKeyInfo m_Navigate;
        protected IOneOfNSelectionSoftKeyInfo m_SoftkeyOne;
        protected IOneOfNSelectionSoftKeyInfo m_SoftkeyTwo;
        protected IOneOfNSelectionBranchSoftKeyInfo m_SoftkeyTwoBranch;
        private IBranchSoftKeyInfo m_apdMethod;
        protected IImmediateActionSoftKeyInfo m_InsertPoint;
        protected IImmediateActionSoftKeyInfo m_DeletePoint;
        private IBooleanParameter m_TableEditorState;
        /// <summary>
        /// The Y scale type saved on activation; it is valid only while m_scaleSaved is true.
        /// </summary>
        private ScaleType m_savedScale;
        /// <summary>
        /// Set when a scale was saved and cleared once it is restored, so deactivation restores
        /// only a value that was really saved.
        /// </summary>
        private bool m_scaleSaved;
        private AdvancedTableEditorView m_TableEditorView;
        protected TableEditorControl TableEditorResult;
        /// <summary>
        /// True when the limit's APD method is not Probability; it decides whether the second
        /// column uses m_SoftkeyTwo or m_SoftkeyTwoBranch, and only the chosen one is ever created.
        /// </summary>
        private bool softkeyTwoAsSelectionBranch;
        public ApdLimitTableEditPanelInfo(IDataDictionary data, object[] args)
          : base(data, args)
        {
            // args[0] is the editor-state flag and args[1] the view whose TableEditorResult every
            // handler here edits; args[2] labels the first-column key and an optional args[3]
            // becomes Title, which is also the key for the stored last row.
            m_TableEditorState = (IBooleanParameter)args[0];
            m_TableEditorView = (AdvancedTableEditorView)args[1];
            if (args.Length > 3 && args[3] != null)
                base.Title = (string)args[3];

            IIntParameter selectedLimit = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit");
            IEnumParameterArray apdMethodType = _dataDictionary.SafeGet<IEnumParameterArray>("APD Method");
            // SelectedLimit is 1-based, so limit 2 reads element 1. Probability gives a plain
            // selection key for column 1; any other method gives a branch key that opens the
            // probability selector.
            if ((APDMethod)apdMethodType[selectedLimit.Value-1].Value == APDMethod.Probability)
            {
                softkeyTwoAsSelectionBranch = false;
            }
            else
            {
                softkeyTwoAsSelectionBranch = true;
            }

            //save the current display in the tableEditorView
            TableEditorResult = m_TableEditorView.TableEditorResult;
            
            ActiveContext = OnActivated;
            InactiveContext = OnDeactivated;

            // Each column key maps to a SelectedColumn value: Navigate to -1, SoftkeyOne to 0 and
            // the second key to 1.
            m_Navigate = AddOneOfnSelectionKey(Agilent.SA.AppCommon.ImmediateActionStyle.NoExecute,
                SoftpanelResources.Navigate);

            m_Navigate.Enabled = true;
            m_Navigate.KeyState = SoftKeyStates.Normal;
            m_Navigate.UserEnabled = false;                  // Softkeys start off as visible
            m_Navigate.Visible = true;
            m_Navigate.Click = Navigate_Clicked;
            m_Navigate.HelpContext = 48074;

            m_SoftkeyOne = AddOneOfnSelectionKey(Agilent.SA.AppCommon.ImmediateActionStyle.NoExecute,
                args[2] as string);
            m_SoftkeyOne.Enabled = true;
            m_SoftkeyOne.KeyState = SoftKeyStates.Normal;
            m_SoftkeyOne.UserEnabled = false;               // Softkeys start off as visible
            m_SoftkeyOne.Visible = true;
            m_SoftkeyOne.Click = SoftkeyOne_Clicked;
            m_SoftkeyOne.HelpContext = 48075;

            if (!softkeyTwoAsSelectionBranch)
            {
                m_SoftkeyTwo = AddOneOfnSelectionKey(Agilent.SA.AppCommon.ImmediateActionStyle.Execute,
                    SoftpanelResources.DistLevelElimit);
                m_SoftkeyTwo.Enabled = true;
                m_SoftkeyTwo.KeyState = SoftKeyStates.Normal;
                m_SoftkeyTwo.UserEnabled = false;           // Softkeys start off as visible
                m_SoftkeyTwo.Visible = true;
                m_SoftkeyTwo.Click = SoftkeyTwo_Clicked;
                m_SoftkeyTwo.HelpContext = 48076;
            }
            else
            {
                m_SoftkeyTwoBranch = AddOneOfNSelBranchKey(BranchStyle.Execute,
                    SoftpanelResources.PrbltyOfTimePlimit, null, null);

                m_SoftkeyTwoBranch.Enabled = true;
                m_SoftkeyTwoBranch.KeyState = SoftKeyStates.Normal;
                m_SoftkeyTwoBranch.BranchContext = new SoftPanelActivationInfo(
                        typeof(PrbltySelectPanelInfo), new object[] { "LimitEditor" }
                );
                m_SoftkeyTwoBranch.Name = "m_SoftkeyTwoBranch";
                m_SoftkeyTwoBranch.UserEnabled = false;          // Softkeys start off as visible
                m_SoftkeyTwoBranch.Visible = true;
                m_SoftkeyTwoBranch.Click = SoftkeyTwo_Clicked;
                m_SoftkeyTwoBranch.HelpContext = 48076;
            }

            // Groups the column keys as one one-of-N set; only the second-column key that was
            // actually created is added.
            OneOfNInfoList list = new OneOfNInfoList();
            list.Add(m_Navigate);
            list.Add(m_SoftkeyOne);
            if (!softkeyTwoAsSelectionBranch)
            {
                list.Add(m_SoftkeyTwo);
            }
            if (softkeyTwoAsSelectionBranch)
            {
                list.Add(m_SoftkeyTwoBranch);
            }
            OneOfNInfoListCollection.Add(list);

            m_apdMethod = AddBranchKey(BranchStyle.Normal, SoftpanelResources.APDMethod, null, null);
            m_apdMethod.BranchContext = new SoftPanelActivationInfo(
                typeof(ApdMethodPanelInfo));
            m_apdMethod.HelpContext = 48078;
            m_apdMethod.Position = 3;

            m_InsertPoint = AddImmediateActionKey(ImmediateActionStyle.Execute, 
                SoftpanelResources.InsertPointBelow);
            m_InsertPoint.Position = 4;
            m_InsertPoint.Click = InsertPoint_Clicked;
            m_InsertPoint.HelpContext = 48090;

            m_DeletePoint = AddImmediateActionKey(ImmediateActionStyle.NoExecute, 
                SoftpanelResources.DeletePoint);
            m_DeletePoint.Position = 5;
            m_DeletePoint.Click = DeletePoint_Clicked;
            m_DeletePoint.HelpContext = 48091;

            HelpContext = 48073;
            ActiveContext = OnActiveContext;
        }

        /// <summary>
        /// Connect events 
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // For limit 1 the index is 0; the display flag of that limit and the global limit test
            // are forced on so edits are visible and tested.
            int index = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value - 1;
            IBooleanParameter limitDisplayParam = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitDisplay")[index];
            if (!limitDisplayParam.Value)
                limitDisplayParam.Value = true;

            IBooleanParameter limitTestParam = _dataDictionary.SafeGet<IBooleanParameter>("LimitTest");
            if (!limitTestParam.Value)
                limitTestParam.Value = true;

            // Runs only while the shared table editor is not yet attached. It gives each Y level
            // element the current amplitude unit and impedance, and it subscribes to panel
            // creation so that moving to an unrelated panel releases the table.
            if (_dataDictionary.SafeGet<IBooleanParameter>("LimitsTableEditorState").Value == false)
            {
                //get the appropriate amplitude unit and impedance settings for the extended points
                IListParameterArray yLevelParam = 
                    _dataDictionary.SafeGet<IListParameterArray>("Limit Y Dist Level");
                IAmplitudeUnitParameter ampUnitParam 
                    = _dataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
                IImpedanceParameter impedanceParam
                     = _dataDictionary.SafeGet<IImpedanceParameter>("Impedance");

                for (int i = 0; i < yLevelParam.Size; i++)
                {
                    IAmplitudeParameter element = yLevelParam[i].ElementType as IAmplitudeParameter;
                    element.AmplitudeUnit = ampUnitParam;
                    element.Impedance = impedanceParam;
                }

                ((ParentControl as SoftPanelContainer)).PanelInfoCreated
                    += new SoftPanelContainer.CreatePanelInfoEventHandler(
                    SoftPanelContainer_PanelInfoCreated);
            }

            // Unsubscribed in BaseDisconnectEvents; the key highlight follows cell changes made by
            // clicking in the table.
            m_TableEditorView.TableEditorResult.SelectedCellChanged += SelectedCellChanged;
            RefreshSelectedButton();

            SoftPanelContainer spc = ParentControl as SoftPanelContainer;
            // First entry for this editor: attach the container, mark the editor active and select
            // column -1 (navigate) on the row last used under this Title, falling back to row 0
            // when none is stored or Title is null.
            if (m_TableEditorState.Value == false)
            {
                m_TableEditorView.TableEditorResult.SoftPanelContainer = ParentControl as SoftPanelContainer;
                m_TableEditorState.Value = true;
                //set the cell to the last row editted in this this limit type
                int lastRow = 0;
                if (Title != null)
                {
                    m_TableEditorView.TableEditorResult.LastRow.TryGetValue(Title, out lastRow);
                }
                m_TableEditorView.TableEditorResult.SelectedCell = new Point(-1, lastRow);
            }
            else if (m_TableEditorState.Value == false ||
              spc.CurrentContextInfo.GetType() != typeof(ApdLimitTableEditPanelInfo))
            {
                //the limit table editor is already active while another panel is current,
                //so move on to the next cell
                NextCell();
            }
        }

        /// <summary>
        /// Disconnect events
        /// </summary>
        protected override void DisconnectEvents()
        {
            // With a null container the table is not released here; BaseDisconnectEvents still
            // runs in every case.
            SoftPanelContainer spc = ParentControl as SoftPanelContainer;
            //don't disconnect the table editor here if its going to the branch panel.   
            //Panel gets disconnected after panel revert completes.  
            if (spc != null &&
                spc.CurrentContextInfo.GetType() != typeof(TermPanelInfo) &&
                spc.CurrentContextInfo.GetType() != typeof(ApdMethodPanelInfo) &&
                spc.CurrentContextInfo.GetType() != typeof(PrbltySelectPanelInfo))
            {
                DisconnectTable();
            }
            BaseDisconnectEvents();
        }

        #region Activation Events
        /// <summary>
        /// Saves the current Y scale type and forces Log while the editor is shown; without a
        /// measurement state, or with no "Y Scale Type" entry, nothing is changed.
        /// </summary>
        private void OnActivated(object sender, System.EventArgs e)
        {
            IDataDictionary mstate = GetMeasState();
            if (mstate == null)
                return;

            if (mstate.Contains("Y Scale Type"))
            {
                IEnumParameter newValue = mstate.SafeGet<IEnumParameter>("Y Scale Type");
                m_savedScale = (ScaleType)newValue.Value;
                m_scaleSaved = true;
                newValue.Value = ScaleType.Log;
            }

            RefreshSelectedButton();
        }

        /// <summary>
        /// Restores the saved scale once and clears the flag, so a repeated deactivation leaves the
        /// scale alone.
        /// </summary>
        private void OnDeactivated(object sender, System.EventArgs e)
        {
            IDataDictionary mstate = GetMeasState();
            if (mstate == null)
                return;

            if (m_scaleSaved && mstate.Contains("Y Scale Type"))
            {
                IEnumParameter newValue = mstate.SafeGet<IEnumParameter>("Y Scale Type"); ;
                newValue.Value = m_savedScale;
                m_scaleSaved = false;
            }
        }

        #endregion Activation Events

        #region Event Handling
        /// <summary>
        /// Event handler for whenever this softpanel is called with OnActiveContext 
        /// </summary>
        /// <param name="sender">object firing this event</param>
        /// <param name="e">event argument.</param>
        private void OnActiveContext(object sender, EventArgs e)
        {
            // Refreshes the APD method key's supplemental label whenever the panel becomes the
            // active context.
            UpdateContext();
        }

        /// <summary>
        /// Fires for every panel the container creates; the table is released only when that panel
        /// is outside the limit-editing family.
        /// </summary>
        private void SoftPanelContainer_PanelInfoCreated(object sender,
            PanelInfoCreatedEventArgs ea)
        {
            if (!IsLimitTableEditPanel(ea.SoftPanelInfo))
            {
                DisconnectTable();
            }
        }

        private void SelectedCellChanged(object sender, System.EventArgs e)
        {
            RefreshSelectedButton();
        }

        /// <summary>
        /// Clears the active function's selected object as well as the column, so no cell value is
        /// being edited in navigate mode.
        /// </summary>
        private void Navigate_Clicked(object sender, System.EventArgs e)
        {
            SoftPanelContainer spc = ParentControl as SoftPanelContainer;
            if (spc != null)
                spc.ActiveFunction.SelectedObject = null;
            m_TableEditorView.TableEditorResult.SelectedColumn = -1;
        }

        private void SoftkeyOne_Clicked(object sender, System.EventArgs e)
        {
            m_TableEditorView.TableEditorResult.SelectedColumn = 0;
        }

        private void SoftkeyTwo_Clicked(object sender, System.EventArgs e)
        {
            m_TableEditorView.TableEditorResult.SelectedColumn = 1;
        }

        private void InsertPoint_Clicked(object sender, System.EventArgs e)
        {
            m_TableEditorView.TableEditorResult.InsertPoint();
        }

        private void DeletePoint_Clicked(object sender, System.EventArgs e)
        {
            m_TableEditorView.TableEditorResult.DeletePoint();
        }
        #endregion SoftKey Events

        #region Functions
        /// <summary>
        /// Guarded by LimitsTableEditorState, so a second call does nothing; it unsubscribes, marks
        /// the editor released and clears the selected object.
        /// </summary>
        internal void DisconnectTable()
        {
            if (_dataDictionary.SafeGet<IBooleanParameter>("LimitsTableEditorState").Value == true)
            {
                ((ParentControl as SoftPanelContainer)).PanelInfoCreated -=
                    new SoftPanelContainer.CreatePanelInfoEventHandler(
                    SoftPanelContainer_PanelInfoCreated);
                //our panel is being deactivated from the parent -- release the table limit editor
                _dataDictionary.SafeGet<IBooleanParameter>("LimitsTableEditorState").Value = false;
                (ParentControl as SoftPanelContainer).ActiveFunction.SelectedObject = null;
            }
        }

        /// <summary>
        /// The panels counted as part of the limit-editing flow; creating any of them keeps the
        /// table attached.
        /// </summary>
        private static bool IsLimitTableEditPanel(SoftPanelInfo spi)
        {
            return (spi is ApdLimitTableEditPanelInfo ||
                spi is LimitOffsetPanelInfo ||
                spi is LimitImmediateActionPanelInfo ||
                spi is TermPanelInfo||
                spi is ApdMethodPanelInfo ||
                spi is DistLevelPanelInfo ||
                spi is PrbltySelectPanelInfo ||
                spi is PrbltyPanelInfo);
        }

        private void UpdateContext()
        {
            // Update the APD method label for this limit on the panel
            IIntParameter selectedLimit = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit");
            int limitIndex = selectedLimit.Value - 1;
            IEnumParameterArray apdMethodType = _dataDictionary.SafeGet<IEnumParameterArray>("APD Method");
            IEnumParameterArray distLevelProvablityParam = _dataDictionary.SafeGet<IEnumParameterArray>("Dist Level At Prblty");
            IAmplitudeParameterArray probabilityLevelParam = _dataDictionary.SafeGet<IAmplitudeParameterArray>("Prblty At Dist Level");

            // For Probability the key shows the distance-level setting with rho from the chosen
            // probability, e.g. Thousandth gives "10<sup>-3<sup>". A value not in the switch
            // leaves rho empty.
            if ((APDMethod)apdMethodType[limitIndex].Value == APDMethod.Probability)
            {
                string rho = "";
                switch ((Probability)distLevelProvablityParam[limitIndex].Value)
                {
                    case Probability.Tenth:
                        rho = "10<sup>-1<sup>";
                        break;

                    case Probability.Hundredth:
                        rho = "10<sup>-2<sup>";
                        break;

                    case Probability.Thousandth:
                        rho = "10<sup>-3<sup>";
                        break;

                    case Probability.Ten_thousandth:
                        rho = "10<sup>-4<sup>";
                        break;

                    case Probability.Hundred_thousandth:
                        rho = "10<sup>-5<sup>";
                        break;

                    case Probability.Millionth:
                        rho = "10<sup>-6<sup>";
                        break;

                    case Probability.Ten_millionth:
                        rho = "10<sup>-7<sup>";
                        break;
                }
                m_apdMethod.SupplementalText = "[Dist Level,";
                m_apdMethod.SupplementalText2 = "ρ=" + rho + "]";
            }
            else
            {
                // Other methods show the formatted amplitude stored for this limit in "Prblty At
                // Dist Level".
                m_apdMethod.SupplementalText = "[Prblty,";
                m_apdMethod.SupplementalText2 = "E= " +
                    probabilityLevelParam[limitIndex].FormattedValue + "]";
            }
        }

        /// <summary>
        /// Stores the selected row under Title so the next ConnectEvents can return to it, then
        /// unhooks the cell-change handler before the base disconnect.
        /// </summary>
        private void BaseDisconnectEvents()
        {

            if (Title != null)
            {
                m_TableEditorView.TableEditorResult.LastRow[Title] =
                    m_TableEditorView.TableEditorResult.SelectedCell.Y;
            }
            m_TableEditorView.TableEditorResult.SelectedCellChanged -= SelectedCellChanged;
            base.DisconnectEvents();
        }

        /// <summary>
        /// Returns null when there is no application container or current application; both
        /// activation handlers then return without touching the scale.
        /// </summary>
        private static IDataDictionary GetMeasState()
        {
            IDataDictionary mstate = null;
            // Get the ApplicationContainer
            IApplicationContainer appContainer = InstrumentServiceProvider.GetService<IApplicationContainer>();
            if (appContainer != null)
            {
                IApplication app = appContainer.CurrentApplication as IApplication;
                if (app != null)
                {
                    mstate = app.CurrentMeasurement.DataDictionary;
                }
            }
            return mstate;
        }

        //This should be called when the active cell, and ergo also the key state 
        //to the cell editing buttons, is changed by user toggling buttons or 
        //clicking a cell directly. 
        private void RefreshSelectedButton()
        {
            // Exactly one column key is highlighted for columns -1, 0 and 1; other column values
            // leave all of them Normal.
            int selectedcol = m_TableEditorView.TableEditorResult.SelectedColumn;
            m_Navigate.KeyState = (selectedcol == -1) ? SoftKeyStates.ActiveLabeled : SoftKeyStates.Normal;
            m_SoftkeyOne.KeyState = (selectedcol == 0) ? SoftKeyStates.ActiveLabeled : SoftKeyStates.Normal;
            if (!softkeyTwoAsSelectionBranch)
            {
                m_SoftkeyTwo.KeyState = (selectedcol == 1) ? SoftKeyStates.ActiveLabeled : SoftKeyStates.Normal;
            }
            if (softkeyTwoAsSelectionBranch)
            {
                m_SoftkeyTwoBranch.KeyState = (selectedcol == 1) ? SoftKeyStates.ActiveLabeled : SoftKeyStates.Normal;
            }
        }

        /// <summary>
        /// Moves one column right within the two editable columns; from column 1 it inserts a row
        /// instead. For example (0,3) goes to (1,3), and (1,3) calls InsertPoint.
        /// </summary>
        public void NextCell()
        {
            Point cell = m_TableEditorView.TableEditorResult.SelectedCell;
            if (cell.X + 1 >= 2)
                //this is the last column, so the keyboard enter means insert a new row
                m_TableEditorView.TableEditorResult.InsertPoint();
            else
                m_TableEditorView.TableEditorResult.SelectedCell = new Point(cell.X + 1, cell.Y);

            RefreshSelectedButton();
        }

        /// <summary>
        /// Returns true for the keys it handles and false otherwise, so the caller can process the
        /// rest.
        /// </summary>
        public bool ProcessKeys(Keys e)
        {
            Point cell;
            switch (e)
            {
                case System.Windows.Forms.Keys.Left:
                    cell = m_TableEditorView.TableEditorResult.SelectedCell;
                    // Left wraps to column 1 of the previous row, e.g. (0,3) goes to (1,2). At
                    // (0,0) the cell stays but the key still counts as handled.
                    if (cell.X > 0)
                        m_TableEditorView.TableEditorResult.SelectedCell = new Point(cell.X - 1, cell.Y);
                    else if (cell.Y > 0) //user is at the furthest left cell that be edited
                        m_TableEditorView.TableEditorResult.SelectedCell = new Point(1, cell.Y - 1);
                    return true;

                case System.Windows.Forms.Keys.Right:
                    cell = m_TableEditorView.TableEditorResult.SelectedCell;
                    // Right wraps to column 0 of the next row, e.g. (1,2) goes to (0,3); unlike
                    // NextCell it never inserts a row.
                    if (cell.X + 1 >= 2)
                        m_TableEditorView.TableEditorResult.SelectedCell = new Point(0, cell.Y + 1);
                    else
                        m_TableEditorView.TableEditorResult.SelectedCell = new Point(cell.X + 1, cell.Y);
                    return true;

                case System.Windows.Forms.Keys.Up:
                    cell = m_TableEditorView.TableEditorResult.SelectedCell;
                    // Up and Down change only the row, e.g. (1,4) goes to (1,3); no range check is
                    // made here.
                    m_TableEditorView.TableEditorResult.SelectedCell = new Point(cell.X, cell.Y - 1);
                    return true;

                case System.Windows.Forms.Keys.Down:
                    cell = m_TableEditorView.TableEditorResult.SelectedCell;
                    m_TableEditorView.TableEditorResult.SelectedCell = new Point(cell.X, cell.Y + 1);

                    return true;

                case System.Windows.Forms.Keys.Delete:
                    m_TableEditorView.TableEditorResult.DeletePoint();
                    return true;

                case System.Windows.Forms.Keys.Return:
                    // Commits the edited value before moving, then advances like Right.
                    m_TableEditorView.TableEditorResult.EditParameter_ValueChanged(null, null);
                    cell = m_TableEditorView.TableEditorResult.SelectedCell;
                    if (cell.X + 1 >= 2)
                        m_TableEditorView.TableEditorResult.SelectedCell = new Point(0, cell.Y + 1);
                    else
                        m_TableEditorView.TableEditorResult.SelectedCell = new Point(cell.X + 1, cell.Y);

                    return true;
                default:
                    return false;
            }
        }

        #endregion Functions

    }
}
