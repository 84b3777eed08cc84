/*
 * Shows a bandwidth panel with Resolution BW and Video BW keys bound to their data-dictionary
 * parameters. Both keys are enabled only while the "MeasMethod" parameter equals
 * MeasureMethod.Triggered. The constructor fetches that parameter, builds both keys, and evaluates
 * MeasMethodChanged once for the starting state. ConnectEvents subscribes the same handler to the
 * parameter's AfterValueChanged so later changes re-evaluate it.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;


namespace Agilent.SA.Measurements.WlanIbspMeasurement
{
    /// <summary>
    /// Bandwidth panel with RBW and VBW softkeys
    /// </summary>
    public class BwPanel : SoftPanelInfo
    {
        private IActiveFunctionSoftKeyInfo m_rbw;              //: Resolution Bandwidth
        private IActiveFunctionSoftKeyInfo m_vbw;              //: Video Bandwidth
        /// <summary>
        /// Kept so ConnectEvents and DisconnectEvents can attach and detach the change handler.
        /// MeasMethodChanged reads the value from the dictionary itself.
        /// </summary>
        private IEnumParameter m_measMethod;

        public BwPanel(IDataDictionary dd)
            : base(dd)
        {

            // Initialize keys
            InitializeObjests();
            // The keys must exist before MeasMethodChanged runs, because it sets Enabled on both
            // of them.
            InitializeKeys();

            MeasMethodChanged(this, null);
            // Initialize states
            this.ActiveFunction = m_rbw;
            this.Name = "BwPanel";
            this.Title = SoftpanelResources.BandWidth;
            this.HelpContext = 6049;
        }


        private void InitializeObjests()
        {
            m_measMethod = _dataDictionary["MeasMethod"] as IEnumParameter;
        }
        private void InitializeKeys()
        {
            //"Resolution BW"

            m_rbw = SoftKeyInfoFactory.CreateInstance(m_rbw);
            // Both keys start disabled. The call at the end of the constructor enables them if the
            // method is already Triggered.
            m_rbw.ButtonStyle = ActiveFunctionStyle.Double;
            m_rbw.HelpContext = 59005;
            m_rbw.LabelText1 = SoftpanelResources.ResBw;
            m_rbw.Position = 0;
            m_rbw.UserEnabled = true;
            m_rbw.Enabled = false;
            m_rbw.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("Resolution Band Width");
            
            m_rbw.ApplyProperties ();

            this.Add(m_rbw);

            //"Video BW"
            m_vbw = SoftKeyInfoFactory.CreateInstance(m_vbw);
            m_vbw.ButtonStyle = ActiveFunctionStyle.Double;
            m_vbw.HelpContext = 59006;
            m_vbw.LabelText1 = SoftpanelResources.VideoBw;
            m_vbw.Position = 1;
            m_vbw.UserEnabled = true;
            m_vbw.Enabled = false;
            m_vbw.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("Video Bandwidth");
            
            m_vbw.ApplyProperties ();

            this.Add(m_vbw);
        }

        #region DataBinding
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // Each change of the measurement method re-runs the enable logic for both keys.
            m_measMethod.AfterValueChanged += new EventHandler(MeasMethodChanged);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            // Removing a new delegate with the same target and method detaches the one added in
            // ConnectEvents.
            m_measMethod.AfterValueChanged -= new EventHandler(MeasMethodChanged);
        }

        private void MeasMethodChanged(object sender, EventArgs e)
        {
            IEnumParameter measMethod = _dataDictionary.SafeGet("MeasMethod") as IEnumParameter;
            // If "MeasMethod" is missing or is not an IEnumParameter, measMethod is null and this
            // line throws.
            if ((MeasureMethod)measMethod.Value == MeasureMethod.Triggered)
            {
                m_vbw.Enabled = true; //enable RBW and VBW keys for a triggered measurement
                m_rbw.Enabled = true;
            }
            else
            {
                m_vbw.Enabled = false; //disable RBW and VBW keys otherwise
                m_rbw.Enabled = false;
            }
        }

        #endregion
    }
}
