/*
 * Builds the amplitude correction import panel. It has a branch key that opens the correction
 * selection panel, and two one-of-N keys that choose between the user and preloaded default
 * directories. Those two keys are bound together to the "Emi Import Amptd Corr Def Directory" enum
 * parameter. Each time the panel becomes active, the branch key's supplemental text is refreshed
 * with the selected correction number. Pressing either directory key while it is disabled posts a
 * settings-conflict error.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.ResourceCatalog.files.Common;
using Agilent.SA.InstInterfaces;
using Keysight.Ccl.Api;
using Keysight.SA.Data;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.DisturbanceAnalyzer
	{
	/// ----------------------------------------------
	/// <summary>
	/// DanImportAmptdCorrPanelInfo is a branch softkey panel under the Import Amplitude Correction softkey.
	/// </summary>
	public class DanImportAmptdCorrPanelInfo : SoftPanelInfo
        {
        private IBranchSoftKeyInfo             m_selectAmptdCorr;
        private IOneOfNSelectionSoftKeyInfo    m_user;
        private IOneOfNSelectionSoftKeyInfo    m_preloaded;

        /// ----------------------------------------------
		/// <summary>
		/// Constructor
		/// </summary>
		/// <returns>none</returns>
        public DanImportAmptdCorrPanelInfo(IDataDictionary data)
            : base(data)
            {
            Name = "ImportAmptdCorrPanelInfo";
            Title = SoftpanelResources.Correction;
            HelpContext = 2649;

            m_selectAmptdCorr = SoftKeyInfoFactory.CreateInstance(m_selectAmptdCorr);
            m_user = SoftKeyInfoFactory.CreateInstance(m_user);
            m_preloaded = SoftKeyInfoFactory.CreateInstance(m_preloaded);

            // Branch key into DanSelectAmptdCorrPanelInfo, where the correction itself is picked;
            // its text is filled in by OnActiveContext.
            m_selectAmptdCorr = AddBranchKey(
                    BranchStyle.TransmittingMultiline,
                    SoftpanelResources.SelectCorrection);
            m_selectAmptdCorr.BranchContext = new SoftPanelActivationInfo( typeof( DanSelectAmptdCorrPanelInfo ) );
            m_selectAmptdCorr.Position = 0;
            m_selectAmptdCorr.HelpContext = 2649;

            m_user = AddOneOfnSelectionKey(
                        ImmediateActionStyle.OneOfNMultiline,
                        SoftpanelResources.Correction
                     );
            m_user.SetMultilineSupplemental( SoftpanelResources.UserInBracket );
            // ButtonData identifies this key within the one-of-N group built below; the preloaded
            // key uses DefaultDirectory.Preloaded.
            m_user.ButtonData = DefaultDirectory.User;
            // A disabled key does not change the selection; the press is routed to
            // OnDisabledClick, which reports the conflict.
            m_user.DisabledClick += new EventHandler(OnDisabledClick);
            m_user.Position = 1;
            m_user.HelpContext = 32086;

            m_preloaded = AddOneOfnSelectionKey(
                ImmediateActionStyle.OneOfNMultilineTransient,
                SoftpanelResources.PreloadedCorrections
            );
            m_preloaded.ButtonData = DefaultDirectory.Preloaded;
            m_preloaded.DisabledClick += new EventHandler(OnDisabledClick);
            m_preloaded.Position = 2;
            m_preloaded.HelpContext = 32086;

            // Grouping both keys in one list with a shared enum binding makes them mutually
            // exclusive, with the parameter value deciding which key is selected.
            OneOfNInfoList infoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_user, m_preloaded });
            infoList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("Emi Import Amptd Corr Def Directory");
            base.OneOfNInfoListCollection.Add(infoList);

            // The supplemental text is set only when the panel becomes active, not at
            // construction.
            ActiveContext += new EventHandler(OnActiveContext);
            }

        void OnActiveContext(object sender, EventArgs e)
            {
            // The enum value is cast to int so the key shows the correction number; for example, a
            // value of 3 displays "3" rather than the enum member name.
            m_selectAmptdCorr.SupplementalText =
                ((int)_dataDictionary.SafeGet<IEnumParameter>(
                    NameStrings.DANImportSelectedAmptdCorr).Value).ToString();
            }

        /// ----------------------------------------------
		/// <summary>
		/// Post an error message when a disabled correction key is pressed.
		/// </summary>
		/// <returns>none</returns>
        private void OnDisabledClick(object sender, EventArgs e)
            {
            // Both directory keys share this handler, so they post the same message.
            IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();
            ms.PostErrorMsg(
                ScpiStatusNumber.SettingsConflict,
                CommonResources.CannotLoadAmptd);
            }
		}
	}
