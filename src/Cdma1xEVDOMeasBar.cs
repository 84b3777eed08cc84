/*
 * Labels the bar as 1xEV-DO and shows the physical-layer subtype in CellF2, which is set to bold.
 * The constructor looks up the subtype parameter; if it exists, InitializeValueChangedEvents hooks
 * it and shows it once. The handler maps each known enum value to its display text inside a
 * delegate passed to ControlsHelper.SafeBeginInvoke.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.WaveForm;
using Agilent.SA.Application.WaveForm.MeasurementPlugins;
using Agilent.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Utils.Debugging;
using Keysight.SA.Data;


namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Cdma2000 demodmeasbar that uses the notable parameters in Model table
    /// </summary>
    [DesignerCategory("")]
    public class Cdma1xEVDOMeasBar : CommonMeasBar
    {
        #region member
        private Container components = null;
        IMeasurement m_meas;

        //for status showing
        private IEnumParameter m_PlSubtype;
        #endregion

        public Cdma1xEVDOMeasBar(IMeasurement meas, Boolean radioStandard, Boolean radioDevice, Boolean chFreq)
            : base(meas, radioStandard, radioDevice, chFreq)
        {
            m_meas = meas;
            InitializeComponent();

            // Fixed text, not tied to any parameter, unlike the subtype in CellF2.
            CellE2 = NameStringMeasBar.RadioStandard + "1xEV-DO";

            m_PlSubtype = DataDictionary.SafeGet<IEnumParameter>("CDMA1XEVDO_Mode_Physical Layer SubType");

            //show the status.
            this.CellF2Style = System.Drawing.FontStyle.Bold;


        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion


        // Construct measurement-specific events.
        // Custom operations involving more than one parameter, etc.
        public override void InitializeValueChangedEvents(EventConnectionManager eventConnectManager)
        {
            base.InitializeValueChangedEvents(eventConnectManager);

            if (m_PlSubtype != null)
            {
                eventConnectManager.Add(m_PlSubtype, OnPlSubtype_ValueChanged);
                // Run once at hook-up so the subtype appears before any change event.
                OnPlSubtype_ValueChanged(m_PlSubtype, EventArgs.Empty);
            }
        }

        public void OnPlSubtype_ValueChanged(object sender, EventArgs e)
        {
            String SubtypeTitle = "Subtype: ";
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
              {
                  if (m_PlSubtype != null)
                  {
                      // Three subtype values have text: _0_1 as "0/1", _2 as "2" and _3_NFM as
                      // "3(NFM)". There is no default case, so any other value leaves CellF2
                      // showing the previous text.
                      switch ((Agilent.SA.Application.CDMA1XEVDO.Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType)m_PlSubtype.Value)
                      {
                          case Agilent.SA.Application.CDMA1XEVDO.Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType._0_1:
                              CellF2 = SubtypeTitle + "0/1";
                              break;

                          case Agilent.SA.Application.CDMA1XEVDO.Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType._2:
                              CellF2 = SubtypeTitle + "2";
                              break;

                          case Agilent.SA.Application.CDMA1XEVDO.Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType._3_NFM:
                              CellF2 = SubtypeTitle + "3(NFM)";
                              break;
                      }

                  }
                  else
                  {
                      // Clears the cell when there is no subtype parameter to read; the handler is
                      // public, so it can be called without the hook-up's null check.
                      CellF2 = "";
                  }
              }));

        }//end OnPlSubtype_ValueChanged
    }
}
