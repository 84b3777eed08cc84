/*
 * Builds the Trace/Det soft panel for Harmonics with two immediate-action keys, Clear Write and
 * Max Hold. Both are grouped in a OneOfNInfoList bound to the "Trace Type" parameter, and each key
 * carries its TraceType value in ButtonData. The constructor runs the virtual CreateKeys and then
 * AddKeys, so subclasses can replace either step.
 */
using System;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.Harmonics
{
    class TraceDetPanelAuto : SoftPanelInfo
    {
        protected OneOfNInfoList _TraceType;
        protected IOneOfNSelectionSoftKeyInfo _ClearWrite;
        protected IOneOfNSelectionSoftKeyInfo _MaxHold;

        public TraceDetPanelAuto(Agilent.SA.InstInterfaces.IDataDictionary data)
            : this(data, new object[] { })
        {
        }
        public TraceDetPanelAuto(Agilent.SA.InstInterfaces.IDataDictionary data, object[] args)
            : base(data, args)
        {
            this.Name = "TraceDet";
            this.Title = "Trace/Det";

            CreateKeys(args);
            AddKeys(args);
            HelpContext = 30636;
        }

        protected virtual void CreateKeys(object[] args)
        {
            _TraceType = new OneOfNInfoList();
            // The as-cast leaves the list unbound if "Trace Type" is missing or is not an
            // IParameter.
            _TraceType.BindParameter = _dataDictionary["Trace Type"] as Keysight.SA.Data.IParameter;

            _ClearWrite = SoftKeyInfoFactory.CreateInstance(_ClearWrite);
            _ClearWrite.LabelText1 = "Clear Write";
            _ClearWrite.HelpContext = 30634;
            _ClearWrite.ButtonStyle = ImmediateActionStyle.ImmediateType;
            // Normal and MaximumHold are the values the bound parameter takes when each key is
            // chosen.
            _ClearWrite.ButtonData = Types.TraceType.Normal;
            _TraceType.Add(_ClearWrite);

            _MaxHold = SoftKeyInfoFactory.CreateInstance(_MaxHold);
            _MaxHold.LabelText1 = "Max Hold";
            _MaxHold.HelpContext = 30635;
            _MaxHold.ButtonStyle = ImmediateActionStyle.ImmediateType;
            _MaxHold.ButtonData = Types.TraceType.MaximumHold;
            _TraceType.Add(_MaxHold);

        }
        protected virtual void AddKeys(object[] args)
        {
            // The group is registered with the panel in addition to its keys, which are added one
            // by one below.
            this.OneOfNInfoListCollection.Add(_TraceType);

            // The layout is blank, Clear Write, blank, Max Hold, which places the keys in the
            // second and fourth slots. A null key is replaced by a blank, so the later key keeps
            // its slot.
            this.AddBlankKey();
            if (_ClearWrite != null)
            {
                Add(_ClearWrite);
            }
            else
            {
                this.AddBlankKey();
            }

            this.AddBlankKey();
            if (_MaxHold != null)
            {
                Add(_MaxHold);
            }
            else
            {
                this.AddBlankKey();
            }
        }
    }
}
