using System;

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.FrameworkPresentation;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;

using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FrequencyScan
{
	/// <summary>
	/// Amplitude panel soft key info for the Frequency Scan Amplitude panel
	/// </summary>
	public class AmplitudePanelInfo : Measurements.AmplitudePanelInfo
	{
		// constructors
		public AmplitudePanelInfo(IDataDictionary data, object[] args)
						: base(data, new object[] { true, true, true})
		{
		}

		protected override void InitializePanel1()
		{
			// The base class creates the panel keys, so it must run before the attenuation key is
			// relabelled.
			base.InitializePanel1();

			// Set the measurement label to the approperiate value.
			m_attenuation.SetMultilineLabels
				(SoftpanelResources.AttenMeters);
		}

		protected override void InitializePanel2()
		{
			// The base call must come first; the internal preamp key is set up there and only then
			// retitled.
			base.InitializePanel2();

			// Change label to shown the unit is displayed in meter.
			m_internalPreamp.SupplementalText = SoftpanelResources.MetersInBracket;
		}

		/// <summary>
		/// Assigns help map ids to measurement-specific soft keys.
		/// </summary>
		protected override void AddHelpMapID()
		{
			base.AddHelpMapID();

			// SoftPanel
			this.HelpContext = (int)IDs.ApplicationHelpMapId.Amplitude;
			m_refLevel.HelpContext			 = (int)IDs.ApplicationHelpMapId.RefLevel;
			m_scalePerDiv.HelpContext		 = (int)IDs.ApplicationHelpMapId.ScalePerDiv;
			m_refLevelOffset.HelpContext	 = (int)IDs.ApplicationHelpMapId.ReferenceOffset;
		}

		/// <summary>
		/// Override the update pre amp display from the base class
		/// </summary>
		protected override void UpdateInternalPreampReadback()
		{
			// When the preamp is off the band is never read, so the label shows Off whatever band
			// is stored.
			bool isPreampOn
				= _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.InternalPreamp).Value;
			if (!isPreampOn)
			{
				m_internalPreamp.SupplementalText2 = SoftpanelResources.Off;
				return;
			}

			// Only the Low band gets its own label; every other band value reads back as Full
			// Range.
			if (_dataDictionary.SafeGet<IEnumParameter>(NameStrings.InternalPreampBand).Value.Equals(PreampBand.Low))
			{
				m_internalPreamp.SupplementalText2 = SoftpanelResources.LowBand;
			}
			else
			{
				m_internalPreamp.SupplementalText2 = SoftpanelResources.FullRange;
			}
		}
	}
}
