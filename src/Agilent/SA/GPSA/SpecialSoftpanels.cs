/*
 * Builds two softkey panels. LimitTableEditPanel adds Copy From, Build From, Offset and Scale X
 * Axis keys to the base table editor. When it connects, it turns off the peak and marker tables
 * and turns on the selected limit's display, the limit test and its trace. Once per editing
 * session, it gives the limit amplitude element types a unit and an impedance and subscribes to
 * the container's PanelInfoCreated. The LimitsTableEditorState flag guards that subscription, so
 * ConnectTable and DisconnectTable each act only when the flag shows the opposite state.
 * MAMarkerDetectorPanelInfo binds three detector selectors and three dwell-time keys to elements
 * 0–2 of the MAMDetector and MAMDetDwell arrays.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Linq;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.Drawing;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Scpi;
using Agilent.SA.Types;

namespace Agilent.SA.GPSA
{
    public partial class LimitTableEditPanel : TableEditorPanelInfo
    {
        private IBranchSoftKeyInfo m_offset;
        private IBranchSoftKeyInfo m_copyFrom;
        private IBranchSoftKeyInfo m_buildFrom;
        private IImmediateActionSoftKeyInfo m_scaleXAxis;
        /// <summary>
        /// Labels "&lt;Limit&gt; 1" to "&lt;Limit&gt; 6" built from the localized word; they are
        /// handed to LimitImmediateActionPanel as its choice list.
        /// </summary>
        private string[] _limitKeyNames;
        /// <summary>
        /// Labels "&lt;Trace&gt; 1" to "&lt;Trace&gt; 6", used the same way for the Build From
        /// choice list.
        /// </summary>
        private string[] _traceKeyNames;

        /// <summary>
        /// Parameter dictionary read by name throughout; each lookup is cast with "as", so a
        /// missing key or a different type yields null and fails when used.
        /// </summary>
        private IDataDictionary m_data;

        public LimitTableEditPanel(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            m_data = dic;

            // The base table-editor keys are already added; the page break comes before the
            // limit-specific keys added below.
            AddPageBreak();

            #region CopyFrom
            string limitName = SoftpanelResources.Limit;
            if (_limitKeyNames == null)
            {
                // Six fixed entries, for example "Limit 3" when the resource word is "Limit".
                _limitKeyNames = new String[] { limitName + " 1", limitName + " 2", limitName + " 3", limitName + " 4", limitName + " 5", limitName + " 6" };
            }
            m_copyFrom = SoftKeyInfoFactory.CreateInstance(m_copyFrom);
            m_copyFrom.ButtonStyle = BranchStyle.Generic;
            m_copyFrom.SetMultilineLabels(SoftpanelResources.CopyfromLimit);
            m_copyFrom.HelpContext = 3874;
            // The activation arguments are, in order: a caption, the choice labels, the int
            // callback CopyFromLimit and this panel; LimitImmediateActionPanel receives them when
            // the key branches.
            m_copyFrom.BranchContext = new SoftPanelActivationInfo(typeof(LimitImmediateActionPanel), new object[] { "Copy From", _limitKeyNames, new ImmediateActionPanel.delegate_int(CopyFromLimit), this });
            Add(m_copyFrom);
            #endregion

            #region BuildFrom
            string traceName = SoftpanelResources.Trace;
            if (_traceKeyNames == null)
            {
                _traceKeyNames = new String[] { traceName + " 1", traceName + " 2", traceName + " 3", traceName + " 4", traceName + " 5", traceName + " 6" };
            }
            m_buildFrom = SoftKeyInfoFactory.CreateInstance(m_buildFrom);
            m_buildFrom.ButtonStyle = BranchStyle.Generic;
            m_buildFrom.SetMultilineLabels(SoftpanelResources.BuildfromTrace);
            m_buildFrom.HelpContext = 3873;
            // Same argument layout as Copy From, but the choices are trace labels and the callback
            // is BuildFromTrace.
            m_buildFrom.BranchContext = new SoftPanelActivationInfo(typeof(LimitImmediateActionPanel), new object[] { "Build From", _traceKeyNames, new ImmediateActionPanel.delegate_int(BuildFromTrace), this });
            Add(m_buildFrom);
            #endregion

            #region Offset
            m_offset = SoftKeyInfoFactory.CreateInstance(m_offset);
            m_offset.ButtonStyle = BranchStyle.Panel;
            m_offset.SetMultilineLabels(SoftpanelResources.Offset);
            m_offset.HelpContext = 3870;
            // Offset branches to a full panel (BranchStyle.Panel) and passes this editor as its
            // only argument, so LimitOffsetPanel can reach it.
            m_offset.BranchContext = new SoftPanelActivationInfo(typeof(LimitOffsetPanel), new object[] { this });
            m_offset.Position = 2;
            Add(m_offset);
            #endregion

            #region Scale X Axis
            m_scaleXAxis = SoftKeyInfoFactory.CreateInstance(m_scaleXAxis);
            m_scaleXAxis.ButtonStyle = ImmediateActionStyle.Generic;
            m_scaleXAxis.SetMultilineLabels(SoftpanelResources.ScaleXAxis);
            m_scaleXAxis.HelpContext = 3867;
            m_scaleXAxis.Position = 3;
            // Scale X Axis opens no sub-panel; pressing it raises Click, which runs ScaleXAxis
            // directly.
            m_scaleXAxis.Click += new EventHandler(ScaleXAxis);
            Add(m_scaleXAxis);
            #endregion //Scale X Axix

            #region softpanel help context
            // Help contexts for the panel and for the keys created by the base editor (m_Navigate,
            // m_SoftkeyOne, m_SoftkeyTwo, m_InsertPoint, m_DeletePoint) are set here so they point
            // to limit-table topics.
            HelpContext = 3848;
            m_Navigate.HelpContext = 3849;
            m_SoftkeyOne.HelpContext = 3850;
            m_SoftkeyTwo.HelpContext = 3851;
            m_InsertPoint.HelpContext = 3852;
            m_DeletePoint.HelpContext = 3853;
            #endregion
        }

        /// <summary>
        /// Connects events.  This method is called when the selected display for this panel is attached to the observer.
        /// </summary>
        protected override void ConnectEvents()
        {
            #region Display control
            // switch off other display at firs time entering limit table
            (m_data["PeakTableOn"] as IBooleanParameter).Value = false;
            (m_data["MarkerTableState"] as IBooleanParameter).Value = false;

            // switch on limit display of current limit and show current limit test result
            int updateIndex = (m_data["SelectedLimit"] as IIntParameter).Value - 1;
            // SelectedLimit is 1-based, so a value of 1 selects element 0 of LimitDisplay.
            IBooleanParameter limitDc = (m_data["LimitDisplay"] as IBooleanParameterArray)[updateIndex];
            // Writes only when the value is off, so a limit that is already displayed is not set
            // again.
            if (!limitDc.Value)
                limitDc.Value = true;

            IBooleanParameter limitTest = m_data["LimitTest"] as IBooleanParameter;
            if (!limitTest.Value)
                limitTest.Value = true;

            // switch on trace display of current limit trace and show current limit table trace
            int traceIndex = (m_data["LimitTrace"] as IIntParameterArray)[updateIndex].Value - 1;
            // LimitTrace holds a 1-based trace number for each limit; for example, if limit 1 uses
            // trace 2, then traceIndex is 1 and Trace Display[1] is turned on.
            IBooleanParameterArray traceDispArray = m_data["Trace Display"] as IBooleanParameterArray;
            if (!traceDispArray[traceIndex].Value)
                traceDispArray[traceIndex].Value = true;             
            #endregion

            // The editor-state flag limits the unit setup and the subscription to the first
            // connect; later connects in the same session only refresh the display state above.
            if (!(m_data["LimitsTableEditorState"] as IBooleanParameter).Value)
            {
                #region strip the unit and impedance information from limit value
                IListParameterArray limUpArray = m_data["LimitUpper"] as IListParameterArray;
                IListParameterArray limLowArray = m_data["LimitLower"] as IListParameterArray;
                IAmplitudeUnitParameter amplitudeUnitParamater = m_data["Y Axis Unit"] as IAmplitudeUnitParameter;
                IImpedanceParameter impedanceParamater = m_data["Impedance"] as IImpedanceParameter;
                IBooleanParameterArray limRelToRLArray = m_data.SafeGet<IBooleanParameterArray>("LimitRelToRL");
                // Visits every limit in LimitUpper; LimitRelToRL, LimitLower and the upper array
                // are indexed together, so they must be at least as long as LimitUpper.
                for (int i = 0; i < limUpArray.Size; i++)
                {
                    if (!limRelToRLArray[i].Value)
                    {//if relative to reference level disable, add "dB" for table editor
                        // Upper and lower element types both get the same current Y Axis Unit and
                        // Impedance objects.
                        IAmplitudeParameter amplitudeDc = (limUpArray[i].ElementType as IAmplitudeParameter);
                        amplitudeDc.AmplitudeUnit = amplitudeUnitParamater;
                        amplitudeDc.Impedance = impedanceParamater;
                        amplitudeDc = (limLowArray[i].ElementType as IAmplitudeParameter);
                        amplitudeDc.AmplitudeUnit = amplitudeUnitParamater;
                        amplitudeDc.Impedance = impedanceParamater;
                    }
                }

                // ParentControl is assumed to be a SoftPanelContainer; any other parent makes spc
                // null and the subscription throws.
                SoftPanelContainer spc = this.ParentControl as SoftPanelContainer;
                // While subscribed, every new panel created in the container is checked by
                // SoftPanelContainer_PanelInfoCreated, which ends editing for panels outside the
                // limit family.
                spc.PanelInfoCreated += new SoftPanelContainer.CreatePanelInfoEventHandler(SoftPanelContainer_PanelInfoCreated); // Listening an event somewhere
                (m_data["LimitsTableEditorState"] as IBooleanParameter).Value = true;
                #endregion
            }

            // Base connection runs last, after the display state and the subscription are in
            // place.
            base.ConnectEvents();
        }

        /// <summary>
        /// Re-arms editing without the display and unit steps of ConnectEvents; when the flag is
        /// already set it does nothing, so the handler is never added twice.
        /// </summary>
        internal void ConnectTable()
        {
            if (!(m_data["LimitsTableEditorState"] as IBooleanParameter).Value)
            {
                SoftPanelContainer spc = this.ParentControl as SoftPanelContainer;
                spc.PanelInfoCreated += new SoftPanelContainer.CreatePanelInfoEventHandler(SoftPanelContainer_PanelInfoCreated); // Listening an event somewhere

                (m_data["LimitsTableEditorState"] as IBooleanParameter).Value = true;
            }               
        }
        /// <summary>
        /// Reverses ConnectTable: it unsubscribes, clears the flag and clears the active function's
        /// selected object. When the flag is already clear it does nothing, so a second call has no
        /// effect.
        /// </summary>
        internal void DisconnectTable()
        {
            if ((m_data["LimitsTableEditorState"] as IBooleanParameter).Value)
            {
                SoftPanelContainer spc = this.ParentControl as SoftPanelContainer;
                // A new delegate built from the same target and method is equal to the one added
                // earlier, so this removes that subscription.
                spc.PanelInfoCreated -= new SoftPanelContainer.CreatePanelInfoEventHandler(SoftPanelContainer_PanelInfoCreated);

                (m_data["LimitsTableEditorState"] as IBooleanParameter).Value = false;

                (this.ParentControl as SoftPanelContainer).ActiveFunction.SelectedObject = null;
            }
        }

        /// <summary>
        /// Returns true for the limit editor, its offset and immediate-action sub-panels, and any
        /// TermPanelInfo; when one of these panels is created, editing stays connected.
        /// </summary>
        static private bool IsLimitTableEditPanel(SoftPanelInfo spi)
        {
            return spi is LimitTableEditPanel
                   || spi is LimitOffsetPanel
                   || spi is LimitImmediateActionPanel
                   // Actually we shouldn't listen to Smart keys and branch family keys but Terminator ones
                   || spi is TermPanelInfo;
        }

        /// <summary>
        /// Handles the container's panel-created event: creating any panel type not accepted by
        /// IsLimitTableEditPanel ends the table-editing session.
        /// </summary>
        void SoftPanelContainer_PanelInfoCreated(object sender, PanelInfoCreatedEventArgs ea)
        {
            if (!IsLimitTableEditPanel(ea.SoftPanelInfo))
            {
                DisconnectTable();
            }
        }

        /// <summary>
        /// Disconnects events.  This method is called when another display is selected.
        /// </summary>
        protected override void DisconnectEvents()
        {            
            Type controlType = null;
            // With no SoftPanelContainer parent, the table state is left as it is and only the
            // base disconnection runs.
            SoftPanelContainer containerControl = this.ParentControl as SoftPanelContainer;           
            if (containerControl != null)
            {                
                if (containerControl.Controls.Count > 0)
                {
                    controlType = containerControl.Controls[0].GetType();
                }
                // This is an exact type comparison, so only a context whose runtime type is
                // TermPanelInfo itself keeps the table connected; subclasses lead to
                // DisconnectTable.
                if (containerControl.CurrentContextInfo.GetType() != typeof(TermPanelInfo))
                {
                    DisconnectTable(); // Should be invoked when the selected display for this panel is detached from the observer.
                }
            }

            // Runs whether or not the table was disconnected above.
            BaseDisconnectEvents();
        }
    }

  
    /// <summary>
    /// Panel for the SPA Measure at Marker detectors.
    ///  
    /// This only contains what is relevant to the Measure at Marker detectors.
    /// </summary>
    public class MAMarkerDetectorPanelInfo : SoftPanelInfo
    {
        #region Member variables
        // Measurement specific Softkeys
        protected IOneOfNMenuSoftKeyInfo m_mamDetector1Btn;
        /// <summary>
        /// Detector selectors 2 and 3; each is bound to its own element of the MAMDetector array.
        /// </summary>
        protected IOneOfNMenuSoftKeyInfo m_mamDetector2Btn;
        protected IOneOfNMenuSoftKeyInfo m_mamDetector3Btn;
        /// <summary>
        /// Dwell-time keys; key N edits element N-1 of the MAMDetDwell array.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_mamDetector1DwellTimeBtn;
        protected IActiveFunctionSoftKeyInfo m_mamDetector2DwellTimeBtn;
        protected IActiveFunctionSoftKeyInfo m_mamDetector3DwellTimeBtn;
        /// <summary>
        /// Dictionary from which InitializePage takes the detector and dwell-time arrays.
        /// </summary>
        private IDataDictionary m_data;

        #endregion

        #region Constructor(s) and destructor

        /// <summary>
        /// Keys are built and added before Name, Title and HelpContext are assigned.
        /// </summary>
        public MAMarkerDetectorPanelInfo(IDataDictionary data) : base(data)
        {
            m_data = data;
            InitializePage();
            Name = "_measureatmarkerdetectors";
            Title = SoftpanelResources.DetectorsTitle;
            HelpContext = 3821;
        }

        #endregion

        /// <summary>
        /// The method is used to create a panel, add a softkey to this panel and set its properties.
        /// </summary>
        private void InitializePage()
        {
            // Elements 0, 1 and 2 of both arrays are used below, so each array needs at least
            // three entries.
            IEnumParameterArray detParams = m_data["MAMDetector"] as IEnumParameterArray;
            ITimeParameterArray dwellTimeParams = m_data["MAMDetDwell"] as ITimeParameterArray;

            // Selector for detector 1. Its choice list has nine modes, and Average carries a
            // second label from LogRMSV; selectors 2 and 3 repeat the same list.
            m_mamDetector1Btn = SoftKeyInfoFactory.CreateInstance(m_mamDetector1Btn);
            m_mamDetector1Btn.ButtonStyle = OneOfNBranchStyle.Generic;
            m_mamDetector1Btn.SetMultilineLabels(string.Format(SoftpanelResources.DetectorN, 1));
            m_mamDetector1Btn.MenuTitle = string.Format(SoftpanelResources.DetectorNTitle, 1);
            m_mamDetector1Btn.Param = detParams[0];
            m_mamDetector1Btn.Add(DetectorMAM.Off, SoftpanelResources.Off);
            m_mamDetector1Btn.Add(DetectorMAM.Normal, SoftpanelResources.Normal);
            m_mamDetector1Btn.Add(DetectorMAM.Average, SoftpanelResources.Average, SoftpanelResources.LogRMSV);
            m_mamDetector1Btn.Add(DetectorMAM.Peak, SoftpanelResources.Peak);
            m_mamDetector1Btn.Add(DetectorMAM.Sample, SoftpanelResources.Sample);
            m_mamDetector1Btn.Add(DetectorMAM.NegativePeak, SoftpanelResources.NegativePeak);
            m_mamDetector1Btn.Add(DetectorMAM.QuasiPeak, SoftpanelResources.QuasiPeak);
            m_mamDetector1Btn.Add(DetectorMAM.EMIAverage, SoftpanelResources.EMIAverage);
            m_mamDetector1Btn.Add(DetectorMAM.RMSAverage, SoftpanelResources.RMSAverage);
            m_mamDetector1Btn.HelpContext = 3822;

            // Identical to detector 1 except for the label number, menu title, array element 1 and
            // help context.
            m_mamDetector2Btn = SoftKeyInfoFactory.CreateInstance(m_mamDetector2Btn);
            m_mamDetector2Btn.ButtonStyle = OneOfNBranchStyle.Generic;
            m_mamDetector2Btn.SetMultilineLabels(string.Format(SoftpanelResources.DetectorN, 2));
            m_mamDetector2Btn.MenuTitle = string.Format(SoftpanelResources.DetectorNTitle, 2);
            m_mamDetector2Btn.Param = detParams[1];
            m_mamDetector2Btn.Add(DetectorMAM.Off, SoftpanelResources.Off);
            m_mamDetector2Btn.Add(DetectorMAM.Normal, SoftpanelResources.Normal);
            m_mamDetector2Btn.Add(DetectorMAM.Average, SoftpanelResources.Average, SoftpanelResources.LogRMSV);
            m_mamDetector2Btn.Add(DetectorMAM.Peak, SoftpanelResources.Peak);
            m_mamDetector2Btn.Add(DetectorMAM.Sample, SoftpanelResources.Sample);
            m_mamDetector2Btn.Add(DetectorMAM.NegativePeak, SoftpanelResources.NegativePeak);
            m_mamDetector2Btn.Add(DetectorMAM.QuasiPeak, SoftpanelResources.QuasiPeak);
            m_mamDetector2Btn.Add(DetectorMAM.EMIAverage, SoftpanelResources.EMIAverage);
            m_mamDetector2Btn.Add(DetectorMAM.RMSAverage, SoftpanelResources.RMSAverage);
            m_mamDetector2Btn.HelpContext = 3823;

            // Identical to detector 1 except for the label number, menu title, array element 2 and
            // help context.
            m_mamDetector3Btn = SoftKeyInfoFactory.CreateInstance(m_mamDetector3Btn);
            m_mamDetector3Btn.ButtonStyle = OneOfNBranchStyle.Generic;
            m_mamDetector3Btn.SetMultilineLabels(string.Format(SoftpanelResources.DetectorN, 3));
            m_mamDetector3Btn.MenuTitle = string.Format(SoftpanelResources.DetectorNTitle, 3);
            m_mamDetector3Btn.Param = detParams[2];
            m_mamDetector3Btn.Add(DetectorMAM.Off, SoftpanelResources.Off);
            m_mamDetector3Btn.Add(DetectorMAM.Normal, SoftpanelResources.Normal);
            m_mamDetector3Btn.Add(DetectorMAM.Average, SoftpanelResources.Average, SoftpanelResources.LogRMSV);
            m_mamDetector3Btn.Add(DetectorMAM.Peak, SoftpanelResources.Peak);
            m_mamDetector3Btn.Add(DetectorMAM.Sample, SoftpanelResources.Sample);
            m_mamDetector3Btn.Add(DetectorMAM.NegativePeak, SoftpanelResources.NegativePeak);
            m_mamDetector3Btn.Add(DetectorMAM.QuasiPeak, SoftpanelResources.QuasiPeak);
            m_mamDetector3Btn.Add(DetectorMAM.EMIAverage, SoftpanelResources.EMIAverage);
            m_mamDetector3Btn.Add(DetectorMAM.RMSAverage, SoftpanelResources.RMSAverage);
            m_mamDetector3Btn.HelpContext = 3824;

            // Time-style active-function key that edits dwellTimeParams[0]; it is given the name
            // "_dwelltime" with no number, while the other two are named "_dwelltime2" and
            // "_dwelltime3".
            m_mamDetector1DwellTimeBtn = SoftKeyInfoFactory.CreateInstance(m_mamDetector1DwellTimeBtn);
            m_mamDetector1DwellTimeBtn.ButtonStyle = ActiveFunctionStyle.Time;
            m_mamDetector1DwellTimeBtn.Enabled = true;
            m_mamDetector1DwellTimeBtn.KeyState = SoftKeyStates.Enabled;
            m_mamDetector1DwellTimeBtn.Name = "_dwelltime";
            m_mamDetector1DwellTimeBtn.UserEnabled = false;
            m_mamDetector1DwellTimeBtn.Visible = true;
            m_mamDetector1DwellTimeBtn.SetMultilineLabels(string.Format(SoftpanelResources.DetectorDwellTime, 1));
            m_mamDetector1DwellTimeBtn.SelectedDataParameter = dwellTimeParams[0];
            m_mamDetector1DwellTimeBtn.HelpContext = 3825;

            // Same setup as the first dwell key, bound to dwellTimeParams[1].
            m_mamDetector2DwellTimeBtn = SoftKeyInfoFactory.CreateInstance(m_mamDetector2DwellTimeBtn);
            m_mamDetector2DwellTimeBtn.ButtonStyle = ActiveFunctionStyle.Time;
            m_mamDetector2DwellTimeBtn.Enabled = true;
            m_mamDetector2DwellTimeBtn.KeyState = SoftKeyStates.Enabled;
            m_mamDetector2DwellTimeBtn.Name = "_dwelltime2";
            m_mamDetector2DwellTimeBtn.UserEnabled = false;
            m_mamDetector2DwellTimeBtn.Visible = true;
            m_mamDetector2DwellTimeBtn.SetMultilineLabels(string.Format(SoftpanelResources.DetectorDwellTime, 2));
            m_mamDetector2DwellTimeBtn.SelectedDataParameter = dwellTimeParams[1];
            m_mamDetector2DwellTimeBtn.HelpContext = 3826;

            // Same setup as the first dwell key, bound to dwellTimeParams[2].
            m_mamDetector3DwellTimeBtn = SoftKeyInfoFactory.CreateInstance(m_mamDetector3DwellTimeBtn);
            m_mamDetector3DwellTimeBtn.ButtonStyle = ActiveFunctionStyle.Time;
            m_mamDetector3DwellTimeBtn.Enabled = true;
            m_mamDetector3DwellTimeBtn.KeyState = SoftKeyStates.Enabled;
            m_mamDetector3DwellTimeBtn.Name = "_dwelltime3";
            m_mamDetector3DwellTimeBtn.UserEnabled = false;
            m_mamDetector3DwellTimeBtn.Visible = true;
            m_mamDetector3DwellTimeBtn.SetMultilineLabels(string.Format(SoftpanelResources.DetectorDwellTime, 3));
            m_mamDetector3DwellTimeBtn.SelectedDataParameter = dwellTimeParams[2];
            m_mamDetector3DwellTimeBtn.HelpContext = 3827;

            // Set the enabled state of the dwell time buttons
            //
            for (int i = 0; i < 3; i++)
            {
                // A dwell time is enabled exactly when its detector is not Off; for example, if
                // detector 2 is Off, only dwellTimeParams[1] is disabled. In this class this state
                // is set only while the page is built.
                if ((DetectorMAM)detParams[i].Value == DetectorMAM.Off)
                {
                    dwellTimeParams[i].Enabled = false;
                }
                else
                {
                    dwellTimeParams[i].Enabled = true;
                }
            }
            // Keys are added in this order: the three detector selectors, then the three
            // dwell-time keys.
            Add(m_mamDetector1Btn);
            Add(m_mamDetector2Btn);
            Add(m_mamDetector3Btn);
            Add(m_mamDetector1DwellTimeBtn);
            Add(m_mamDetector2DwellTimeBtn);
            Add(m_mamDetector3DwellTimeBtn);
        }

        #region Measurement specific properties

        /// <summary>
        /// Read-only accessors return the key instances created in InitializePage.
        /// </summary>
        public IOneOfNMenuSoftKeyInfo MAMarkerDetector1Btn
        {
            get { return m_mamDetector1Btn; }
        }

        public IOneOfNMenuSoftKeyInfo MAMarkerDetector2Btn
        {
            get { return m_mamDetector2Btn; }
        }

        public IOneOfNMenuSoftKeyInfo MAMarkerDetector3Btn
        {
            get { return m_mamDetector3Btn; }
        }

        public IActiveFunctionSoftKeyInfo MAMarkerDetector1DwellTimeBtn
        {
            get
            {
                return m_mamDetector1DwellTimeBtn;
            }
        }

        public IActiveFunctionSoftKeyInfo MAMarkerDetector2DwellTimeBtn
        {
            get
            {
                return m_mamDetector2DwellTimeBtn;
            }
        }

        public IActiveFunctionSoftKeyInfo MAMarkerDetector3DwellTimeBtn
        {
            get
            {
                return m_mamDetector3DwellTimeBtn;
            }
        }

        #endregion //measurement specific properties

        /// <summary>
        /// Connects events.  This method is called when the selected display for this panel is attached to the observer.
        /// </summary>
        protected override void ConnectEvents()
        {
            // Adds no behaviour of its own; it only forwards to the base connection.
            base.ConnectEvents();
        }

        /// <summary>
        /// Disconnects events.  This method is called when another display is selected.
       /// </summary>
        protected override void DisconnectEvents()
        {
            // Adds no behaviour of its own; it only forwards to the base disconnection.
            base.DisconnectEvents();
        }
    }
}
