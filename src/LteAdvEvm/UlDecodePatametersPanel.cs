/*
 * Base class for the uplink decode-parameter panels. It provides two helpers, each of which
 * creates a soft key, binds it to the given parameters, adds it to this panel and returns it so
 * that subclasses can rebind it when the carrier changes. The info-size key pairs a numeric value
 * with an auto-detect/manual boolean, while the offset-index key binds a single integer.
 */
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Vsa;
using Agilent.SA.Vsa.LTE;
using Agilent.SA.Vsa.LTE.UI.ObjectModel.MeasurementAssist;
using Agilent.SA.Vsa.LTE.UI.PropertyEditor;
using Agilent.SA.Measurements.LteAdvEvm;
using Agilent.SA.PlatformDatabase;
using Keysight.SA.Data;
using Agilent.SA.Measurements.Lte;
using ADModel = Agilent.SA.Vsa.LTE.UI.ObjectModel.ADModel;
using System.Windows.Forms;
using Agilent.SA.Vsa.LTE.UI;
using Agilent.SA.Application;

namespace Agilent.SA.Measurements.LteAdvEvm
{
	    internal class UlDecodePatametersPanel: SoftPanelInfo
        {
            public UlDecodePatametersPanel(IDataDictionary data)
                : base(data)
            {
            }

            /// <summary>
            /// numericParameter holds the size value and autoDetManParameter the mode flag. Callers
            /// pass an IIntParameter here, which this INumericParameter argument accepts.
            /// </summary>
            protected IActiveFunctionSoftKeyInfo AddInfoSizeAutoDetManSoftKey(INumericParameter numericParameter, IBooleanParameter autoDetManParameter, int helpContext)
            {
                IActiveFunctionSoftKeyInfo softKey = null;
                // The local is null when passed in; the factory's returned instance replaces it.
                softKey = SoftKeyInfoFactory.CreateInstance(softKey);
                softKey.SelectedDataParameter = numericParameter;
                softKey.SelectedBooleanParameter = autoDetManParameter;
                // In the KeyPairNumber style, the left and right texts label the two sides of the
                // key pair shown beside the number.
                softKey.ButtonStyle = ActiveFunctionStyle.KeyPairNumber;
                softKey.BinaryLeftText = LteResources.AutoDet;
                softKey.BinaryRightText = LteResources.Man;
                softKey.LabelText1 = LteResources.InfoSize;
                softKey.HelpContext = helpContext;
                // Add runs only after every property is set. The returned key is the object that
                // subclasses keep in a field and rebind later.
                Add(softKey);
                return softKey;
            }

            /// <summary>
            /// Binds a single integer parameter with no boolean partner, which is why it takes no
            /// auto/manual argument.
            /// </summary>
            protected IActiveFunctionSoftKeyInfo AddOffsetIndexSoftKey(IIntParameter indexParam, int helpContext)
            {
                IActiveFunctionSoftKeyInfo offsetIndexSk = null;
                offsetIndexSk = SoftKeyInfoFactory.CreateInstance(offsetIndexSk);
                offsetIndexSk.SelectedDataParameter = indexParam;
                offsetIndexSk.ButtonStyle = ActiveFunctionStyle.Normal;
                offsetIndexSk.LabelText1 = LteResources.OffsetIndex;
                offsetIndexSk.HelpContext = helpContext;
                // As with the info-size helper, the key is added to the panel before it is
                // returned, so callers must not add it a second time.
                Add(offsetIndexSk);
                return offsetIndexSk;
            }
        }
}
