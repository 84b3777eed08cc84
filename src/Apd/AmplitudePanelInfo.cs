using System;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;

using Keysight.SA.Data;


namespace Agilent.SA.Measurements.Apd
{
    public class AmplitudePanelInfo : Agilent.SA.Measurements.AmplitudePanelInfo
    {
        // The autorange branch key
        private IBranchSoftKeyInfo m_autoRange;

        /// <summary>
        /// The constructor just calls its base class constructor.
        /// </summary>
        public AmplitudePanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
        }

        /// <summary>
        /// Initializes panel 1 through the base class, then adds the
        /// auto range branch key and makes attenuation the active function.
        /// </summary>
        protected override void InitializePanel1()
        {
            base.InitializePanel1();
            // Autorange is placed at position 2 and opens AutoRangePanelInfo.
            m_autoRange = this.AddBranchKey(BranchStyle.Static, SoftpanelResources.Autorange);
            m_autoRange.HelpContext = 48002;
            m_autoRange.Position = 2;
            m_autoRange.BranchContext = new SoftPanelActivationInfo(typeof(AutoRangePanelInfo));
            // Attenuation is the active function when the panel opens.
            ActiveFunction = m_attenuation;
        }

        protected override void InitializePanel2()
        {
            base.InitializePanel2();
            // Enable and configure the Y Axis Unit panel
            m_yAxisUnit.BranchContext
                = new SoftPanelActivationInfo(
                    typeof(YAxisUnitPanelInfo),
                    new int[] {
                        48005,
                        48006,
                        48007,
                        48008,
                        48009,
                        48010,
                        48011,
                        48012,
                        48013,
                        48014,
                        48131},
                    new int[] {
                        48131,
                        48015, 
                        48016, 
                        48132,
                        48017,
                        48018,
                        48133
                    });
            // Set the panel title
            m_yAxisUnit.SetMultilineLabels(SoftpanelResources.AmplitudeUnit);
        }

        protected override void ConfigEvent()
        {
            base.ConfigEvent();
            // Update the auto range key text when auto range or auto preamp changes
            AddEventInfo(_dataDictionary[Names.AutoPreamp],
                this.AutoRange_ValueChanged, "AfterValueChanged", true);
            // One handler serves both parameters because the key text shows both states.
            AddEventInfo(_dataDictionary[Names.AutoRange],
                this.AutoRange_ValueChanged, "AfterValueChanged", true);
        }
        
        protected override void AddHelpMapID()
        {
            base.AddHelpMapID();
            HelpContext = 48001;
        }
        /// <summary>
        /// Event triggered when auto range state changes
        /// </summary>
        private void AutoRange_ValueChanged(object sender, EventArgs e)
        {
            IBooleanParameter par = _dataDictionary.SafeGet<IBooleanParameter>("AutoRange");
            IBooleanParameter preamp = _dataDictionary.SafeGet<IBooleanParameter>("AutoPreamp");

            string autoRange = par.Value ? SoftpanelResources.On : SoftpanelResources.Off;
            string autoPreamp = preamp.Value ? SoftpanelResources.On : SoftpanelResources.Off;

            // The key text shows both states; for example, with both on it reads "[Rng:On ,
            // Pre:On]".
            m_autoRange.IndirectText = "[Rng:" + autoRange + " , Pre:" + autoPreamp + "]";
        }
    }
}
