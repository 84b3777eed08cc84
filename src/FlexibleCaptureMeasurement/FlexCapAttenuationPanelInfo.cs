using System.Collections.Generic;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
	// This panel is for adding a softkey to the AMPTD/Y Scale panel
	// which when pressed brings up the attenuation panel.
	class FlexCapAttenuationPanelInfo : SoftPanelInfo
	{
        /// <summary>
        /// FlexCapAttenuationPanelInfo constructor.
        /// </summary>
        /// <param name="dd"></param>
        public FlexCapAttenuationPanelInfo(IDataDictionary dd)
            : base(dd)
		{
			// Sub-panel with a single mechanical attenuation key, reached from the Attenuation key
			// on the AMPTD/Y Scale panel.
			InitializeSoftkeys();

			// Add in the name, title, and help ID
			Name  = "AttenuationPanel";
			Title = "Attenuation";
			HelpContext = 35010;
		}

		private void InitializeSoftkeys()
		{
            m_MechAtten = SoftKeyInfoFactory.CreateInstance(m_MechAtten);
            m_MechAtten.ButtonStyle = ActiveFunctionStyle.Normal;
            m_MechAtten.LabelText1 = "Mech Atten";
            // If the entry is not a relative amplitude parameter, the "as" cast leaves the key
            // bound to null.
            m_MechAtten.SelectedDataParameter = _dataDictionary["List Seq Mech Atten"] as IRelativeAmplitudeParameter;
            m_MechAtten.Position = 0;
            m_MechAtten.HelpContext = -1;
            Add(m_MechAtten);
        }

        IActiveFunctionSoftKeyInfo m_MechAtten;
	}
}
