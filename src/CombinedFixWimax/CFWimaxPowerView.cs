/*
 * Shows a two-pane result view with a transmit power result control in the top pane and a transmit
 * output spec result control in the bottom pane. Both controls are initialized from the same data
 * dictionary. The constructor creates and lays out both controls first. It then sets the pane
 * proportion, places the controls in the top and bottom panes, and makes the power control the
 * current window. UpdateResults refreshes both controls. ReleaseResources forwards only to the
 * power control, and PrepareResources does nothing.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;


namespace Agilent.SA.Measurements.CombinedFixWimax
{
    [System.ComponentModel.DesignerCategory("")]  // avoid showing us in Designer
    public class CFWimaxPowerView : DualHorzResultView
	{
        IContainer components;
        TxPowerResultControl m_TxPowerResultControl;
        TxOutputSpecResultControl m_TxOutputSpecResultControl;

        public CFWimaxPowerView(IDataDictionary data)
            : base()

        {
            // This must run first because the following lines read the two control fields, which
            // are only created inside InitializeControls.
            InitializeControls(data);
            Proportion = WindowProportion.Hi2LowRatio_2;
            TopResult = m_TxPowerResultControl;
            BottomResult = m_TxOutputSpecResultControl;
            CurrentWindow = m_TxPowerResultControl;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Called from Contructor of its View Class
        /// </summary>
        private void InitializeControls(IDataDictionary data)
        {
            this.m_TxPowerResultControl = new TxPowerResultControl();
            this.m_TxOutputSpecResultControl = new TxOutputSpecResultControl();

            // Each control is given the data dictionary right after it is constructed, before its
            // layout properties are set.
            this.m_TxPowerResultControl.InitializeParameters(data);
            this.m_TxOutputSpecResultControl.InitializeParameters(data);

            //
            // TxPowerResultControl
            // 
            this.m_TxPowerResultControl.Caption = "";
            this.m_TxPowerResultControl.DesiredSize = new System.Drawing.Size(120, 150);
            this.m_TxPowerResultControl.Location = new System.Drawing.Point(0, 0);
            // The two controls get NextWindowOrder values 1 and 2 and tab indexes 0 and 1,
            // matching their top-then-bottom placement.
            this.m_TxPowerResultControl.NextWindowOrder = 1;
            this.m_TxPowerResultControl.ResultName = "m_TxPowerResultControl";
            this.m_TxPowerResultControl.Size = new System.Drawing.Size(750, 210);
            this.m_TxPowerResultControl.TabIndex = 0;

            // 
            // TxOutputSpecResultControl
            // 
            this.m_TxOutputSpecResultControl.Caption = "";
            this.m_TxOutputSpecResultControl.DesiredSize = new System.Drawing.Size(120, 150);
            this.m_TxOutputSpecResultControl.Location = new System.Drawing.Point(0, 0);
            this.m_TxOutputSpecResultControl.NextWindowOrder = 2;
            this.m_TxOutputSpecResultControl.ResultName = "m_TxOutputSpecResultControl";
            this.m_TxOutputSpecResultControl.Size = new System.Drawing.Size(750, 210);
            this.m_TxOutputSpecResultControl.TabIndex = 1;

            // 
            // CWlanPowerView
            // 
            this.Name = "CWlanPowerView";
            this.Size = new System.Drawing.Size(882, 440);
        }

        public void UpdateResults()
        {
            // The top control is refreshed before the bottom one; the two calls do not depend on
            // each other here.
            this.m_TxPowerResultControl.UpdateResults();
            this.m_TxOutputSpecResultControl.UpdateResults();
        }

        public void PrepareResources()
        {
        }

        /// <summary>
        /// Only the power control has its resources released here; the output spec control is not
        /// called.
        /// </summary>
        public void ReleaseResources()
        {
            m_TxPowerResultControl.ReleaseResources();
        }

    }
}
