/*
 * Builds the soft-key panel that picks the list sequencer's active signal input port from up to
 * five keys, bound as one one-of-N group to that enum parameter. Before creating the keys, the
 * constructor reads a high-power RFIO flag from the platform database hashtable.
 * InitializeSoftkeys depends on that flag: it changes the first two keys' labels, values and help
 * IDs, and the RFIN key's style, supplemental text and availability. Each key's Enabled and
 * Visible are decided once from FlexCapCommonFunctions checks when the panel is built.
 * GetAcqHalfDuplexPortSupplementalText supplies RFIN's bracketed note when the flag is false.
 */
using System;
using System.Collections;
using System.Resources;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using System.Collections.Generic;
using Agilent.SA.DataAccess;
using KsaErrorInfo = Agilent.SA.Types.KsaErrorInfo;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    internal class AcqSignalInputPortPanelInfo : SoftPanelInfo
    {
        private IEnumParameter m_InputPort;
        private ResourceManager m_ResourceManager;

        private  bool m_Hprfio;

        IOneOfNSelectionSoftKeyInfo m_RFIO1;
        IOneOfNSelectionSoftKeyInfo m_RFIO2;
        IOneOfNSelectionSoftKeyInfo m_RFIO3;
        IOneOfNSelectionSoftKeyInfo m_RFIO4;
        IOneOfNSelectionSoftKeyInfo m_RFIN;

        public AcqSignalInputPortPanelInfo(IDataDictionary _dataDictionary)
            : base(_dataDictionary)
        {
            m_ResourceManager = new ResourceManager(typeof(FlexCapAcquisitionSetupPanelInfo));
            m_InputPort = _dataDictionary["List Seq Active Signal Input Port"] as IEnumParameter;

            Hashtable ht = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");

            // Unboxing with (bool) throws if the entry is missing (null) or is not a boolean.
            m_Hprfio = (bool)ht["HighPowerRFIOAvailable"];
        
             // This must follow the flag read above, since nearly every key branches on m_Hprfio.
             InitializeSoftkeys();


            OneOfNInfoList oneOfNList = new OneOfNInfoList();
            // The group order RFIO1, RFIO2, RFIN, RFIO3, RFIO4 matches the order in which
            // InitializeSoftkeys adds the keys.
            oneOfNList.AddRange(new ISoftKeyInfo[] { m_RFIO1, m_RFIO2, m_RFIN, m_RFIO3, m_RFIO4 });
            oneOfNList.BindParameter = m_InputPort;
            OneOfNInfoListCollection.Add(oneOfNList);

        }

        private void InitializeSoftkeys()
        {
           
            m_RFIO1 = SoftKeyInfoFactory.CreateInstance(m_RFIO1);
            m_RFIO1.ButtonStyle = ImmediateActionStyle.Normal;
            m_RFIO1.BranchContext = ReturnToPrevious;
            // With the flag set, the label is SoftpanelResources.RFIO formatted with "HD".
            // Otherwise it is the "RFIO1" resource string.
            m_RFIO1.LabelText1 = m_Hprfio ? string.Format(SoftpanelResources.RFIO, "HD") : m_ResourceManager.GetString("RFIO1");

            // The high-power case binds this key to the HD RFIO1 port value instead of the plain
            // port 1 value.
            m_RFIO1.ButtonData = m_Hprfio ? RfInputPort.RfInputPortHDRFIO1 : RfInputPort.RfInputPort1;
            m_RFIO1.KeyState = SoftKeyStates.Normal;
            m_RFIO1.HelpContext = m_Hprfio ? 0 : 37038;

            // Enabled and Visible are assigned only in high-power mode. Otherwise this key keeps
            // whatever the factory set.
            if(m_Hprfio)
            {
                m_RFIO1.Enabled = FlexCapCommonFunctions.CheckHighPowerHDPortAvailable();
                m_RFIO1.Visible = m_RFIO1.Enabled;
            }

            Add(m_RFIO1);

            m_RFIO2 = SoftKeyInfoFactory.CreateInstance(m_RFIO2);
            m_RFIO2.ButtonStyle = ImmediateActionStyle.Normal;
            m_RFIO2.BranchContext = ReturnToPrevious;
            m_RFIO2.LabelText1 = m_Hprfio ? string.Format(SoftpanelResources.RFIO, "FD") : m_ResourceManager.GetString("RFIO2");

            // This mirrors RFIO1: the "FD" label, the Max RFIO2 value and help ID 0 apply only
            // when the flag is set.
            m_RFIO2.ButtonData = m_Hprfio ? RfInputPort.RfInputPortMaxRFIO2 : RfInputPort.RfInputPort2;
            m_RFIO2.KeyState = SoftKeyStates.Normal;
            m_RFIO2.HelpContext = m_Hprfio ? 0 :  37039;

            if(m_Hprfio)
            {
                m_RFIO2.Enabled = FlexCapCommonFunctions.CheckHighPowerFDPortAvailable();
                m_RFIO2.Visible = m_RFIO2.Enabled;
            }

            Add(m_RFIO2);

            m_RFIN = SoftKeyInfoFactory.CreateInstance(m_RFIN);
            // The half style is used exactly when the flag is false, the same case in which
            // supplemental text is added below.
            m_RFIN.ButtonStyle = m_Hprfio ? ImmediateActionStyle.Normal : ImmediateActionStyle.Half;
            m_RFIN.BranchContext = ReturnToPrevious;
            m_RFIN.LabelText1 = m_ResourceManager.GetString("RFIN");

			if(!m_Hprfio)
			{
				// This produces, for example, "[" + the RF3 I/O string + "]". For an unrecognised
				// port the helper returns an empty string, giving "[]".
				m_RFIN.SupplementalText = "[" + GetAcqHalfDuplexPortSupplementalText() + "]";
			}

            m_RFIN.ButtonData = RfInputPort.RfInputPortRFIN;
            m_RFIN.KeyState = SoftKeyStates.Normal;
            // Both conditions are required. For example, with the switch available and no
            // half-duplex port, the key is still enabled when m_Hprfio is true, but disabled when
            // it is false.
            m_RFIN.Enabled = FlexCapCommonFunctions.isAcqInputPortSwitchAvailable() &&
                                    (FlexCapCommonFunctions.CheckHalfDuplexPortAvailable() || m_Hprfio);
            m_RFIN.Visible = m_RFIN.Enabled;
            m_RFIN.HelpContext = 37040;
            Add(m_RFIN);

            m_RFIO3 = SoftKeyInfoFactory.CreateInstance(m_RFIO3);
            m_RFIO3.ButtonStyle = ImmediateActionStyle.Normal;
            m_RFIO3.BranchContext = ReturnToPrevious;
            m_RFIO3.LabelText1 = m_ResourceManager.GetString("RFIO3");
            m_RFIO3.ButtonData = RfInputPort.RfInputPortRFIO3;
            m_RFIO3.KeyState = SoftKeyStates.Normal;
            // RFIO3 and RFIO4 use the same check, so they are always shown or hidden together.
            m_RFIO3.Enabled = FlexCapCommonFunctions.Check4FullDuplexPortAvailable();
            m_RFIO3.Visible = m_RFIO3.Enabled;
            m_RFIO3.HelpContext = 37061;
            Add(m_RFIO3);

            m_RFIO4 = SoftKeyInfoFactory.CreateInstance(m_RFIO4);
            m_RFIO4.ButtonStyle = ImmediateActionStyle.Normal;
            m_RFIO4.BranchContext = ReturnToPrevious;
            m_RFIO4.LabelText1 = m_ResourceManager.GetString("RFIO4");
            m_RFIO4.ButtonData = RfInputPort.RfInputPortRFIO4;
            m_RFIO4.KeyState = SoftKeyStates.Normal;
            m_RFIO4.Enabled = FlexCapCommonFunctions.Check4FullDuplexPortAvailable();
            m_RFIO4.Visible = m_RFIO4.Enabled;
            m_RFIO4.HelpContext = 37062;
            Add(m_RFIO4);

            // Add in the title and help ID
            Name = "AcqSignalInputPortPanelInfo";
            Title = m_ResourceManager.GetString("RFInputPort");
            HelpContext = 37037;
        }

        /// <summary>
        /// Reads the current "RF Half Duplex Input Port" value and maps port 3 or port 4 to its
        /// resource string. Any other value triggers a debug assert and returns the empty initial
        /// string.
        /// </summary>
        private string GetAcqHalfDuplexPortSupplementalText()
        {
            string htmlDesc = "";

            IEnumParameter rfHalfDuplexInPortParam = _dataDictionary.SafeGet<IEnumParameter>("RF Half Duplex Input Port");
            // The parameter's Value is cast directly to RfHalfDuplexPort, so it must hold a value
            // of that enum.
            RfHalfDuplexPort rfHalfDuplexPort = (RfHalfDuplexPort)rfHalfDuplexInPortParam.Value;

            if (rfHalfDuplexPort == RfHalfDuplexPort.RfHalfDuplexPort3)
            {
                htmlDesc = m_ResourceManager.GetString("RF3_I/O");
            }
            else if (rfHalfDuplexPort == RfHalfDuplexPort.RfHalfDuplexPort4)
            {
                htmlDesc = m_ResourceManager.GetString("RF4_I/O");
            }
            else
            {
                // After the assert, execution falls through and returns the empty string.
                AssertUtil.DebugAssert("UnKnown halfduplex port", false);
            }
            return htmlDesc;
        }

    }
}
