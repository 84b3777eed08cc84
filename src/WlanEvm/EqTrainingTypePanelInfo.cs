/*
 * Builds a two-key radio menu that sets the equalizer training parameter to sequence-only or
 * sequence-and-data channel estimation. The constructor names the panel, then calls CreateKeys,
 * which makes the keys and groups them in a one-of-N list bound to the training parameter. It then
 * calls AddKeys, which registers that list and places the keys on the panel. Subclasses can
 * override either step, but AddKeys depends on the fields that CreateKeys fills in.
 */
using Keysight.SA.Data;

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements.WlanEvm;
using Agilent.SA.Measurements.WlanEvm.Native;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.WlanEvm
{
    /// <summary>
    /// Eq Training
    /// </summary>
    internal class EqTrainingTypePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// The group that binds both keys to the training parameter, with each key's ButtonData
        /// giving the EqTraininType value it stands for.
        /// </summary>
        protected OneOfNInfoList selections;
        protected IOneOfNSelectionSoftKeyInfo _SeqOnly;
        protected IOneOfNSelectionSoftKeyInfo _SeqData;

        public EqTrainingTypePanelInfo(IDataDictionary data) : this(data, new object[] { }) { }
        public EqTrainingTypePanelInfo(IDataDictionary data, object[] args) : base(data, args)
        {
            this.Name = "EqTrainingType";
            this.Title = "Eq Training";
            this.HelpContext = 46363;

            // Creation must come before adding, because AddKeys reads selections and the key
            // fields that CreateKeys sets.
            CreateKeys(args);
            AddKeys(args);
        }

        protected virtual void CreateKeys(object[] args)
        {
            selections = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _SeqOnly, _SeqData });
            selections.BindParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.EqTraining);

            _SeqOnly = SoftKeyInfoFactory.CreateInstance(_SeqOnly);
            _SeqOnly.LabelText1 = "Channel Est";
            _SeqOnly.LabelText2 = "Seq Only";
            _SeqOnly.Position = 0;
            _SeqOnly.HelpContext = 46363;
            _SeqOnly.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Radio;
            _SeqOnly.ButtonData = EqTraininType.SeqOnly;
            // After a pick, the key branches back to the previous panel.
            _SeqOnly.BranchContext = SoftPanelInfo.ReturnToPrevious;
            selections.Add(_SeqOnly);
            _SeqData = SoftKeyInfoFactory.CreateInstance(_SeqData);
            _SeqData.LabelText1 = "Channel Est";
            _SeqData.LabelText2 = "Seq && Data";
            _SeqData.Position = 1;
            _SeqData.HelpContext = 46363;
            _SeqData.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Radio;
            _SeqData.ButtonData = EqTraininType.SeqData;
            _SeqData.BranchContext = SoftPanelInfo.ReturnToPrevious;
            selections.Add(_SeqData);
        }

        protected virtual void AddKeys(object[] args)
        {
            // The group is registered before the keys are added, and the null checks skip any key
            // that an overriding CreateKeys left unset.
            OneOfNInfoListCollection.Add(selections);
            if (_SeqOnly != null) this.Add(_SeqOnly);
            if (_SeqData != null) this.Add(_SeqData);
        }
    }
}
