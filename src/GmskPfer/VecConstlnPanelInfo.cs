/*
 * Builds a three-key soft panel titled "Vect/Constln" for choosing between combined vector and
 * constellation, vector only, or constellation only. Each key carries a VecConstlnType value, and
 * the three are grouped in one one-of-N list bound to the "VectConstln" dictionary parameter. The
 * constructor calls InitializePanel first, because the key fields are only assigned there. All
 * three keys are immediate-action keys that share one OnClick handler, which calls Previous after
 * any choice. Read-only properties expose the same key instances that the panel and the list hold.
 */
namespace Agilent.SA.Measurements.GmskPfer
{
    using System;
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.InstInterfaces;
    using Keysight.SA.Data;

    /// <summary>
    /// Defines the <see cref="VecConstlnPanelInfo" /> class for the GMSK application key panel.
    /// </summary>
    public class VecConstlnPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Defines the _vecConstln
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo _vecConstln;

        /// <summary>
        /// Defines the _vector
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo _vector;

        /// <summary>
        /// Defines the _constellation
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo _constellation;

        /// <summary>
        /// Initializes a new instance of the <see cref="VecConstlnPanelInfo"/> class.
        /// </summary>
        /// <param name="dic">The dic<see cref="IDataDictionary"/></param>
        public VecConstlnPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            // This must come first, since the ButtonData lines below dereference fields that
            // InitializePanel assigns.
            this.InitializePanel();
            this._vecConstln.ButtonData = VecConstlnType.VecConstln;
            this._vector.ButtonData = VecConstlnType.Vector;
            this._constellation.ButtonData = VecConstlnType.Constellation;
            // The list order (combined, vector, constellation) matches the order the keys are
            // added to the panel.
            OneOfNInfoList vecConstlnSkey = new OneOfNInfoList(
                new IOneOfNSelectionInfo[] { this._vecConstln, this._vector, this._constellation });
            // The as cast gives null rather than throwing when the "VectConstln" entry is not an
            // IParameter.
            vecConstlnSkey.BindParameter = dic["VectConstln"] as IParameter;
            this.OneOfNInfoListCollection.Add(vecConstlnSkey);
        }

        /// <summary>
        /// The InitializePanel
        /// </summary>
        private void InitializePanel()
        {
            // Each field is null when it is passed to the factory, and the returned key replaces
            // it.
            this._vecConstln = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(this._vecConstln);
            this._vector = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(this._vector);
            this._constellation = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(this._constellation);

            ////
            //// _vecConstln
            ////
            this._vecConstln.ButtonStyle = ImmediateActionStyle.Normal;
            this._vecConstln.KeyState = SoftKeyStates.Normal;
            // Names here are string literals matching the field names, unlike the view display
            // panel, which uses each key's ToString.
            this._vecConstln.Name = "_vecConstln";
            this._vecConstln.UserEnabled = false;
            // All three keys share this handler, so every choice leads to the same Previous call
            // no matter which key was pressed.
            this._vecConstln.Click = new EventHandler(this.OnClick);
            // All three keys and the panel itself use the same help context value.
            this._vecConstln.HelpContext = 14518;
            this._vecConstln.LabelText1 = "Vec && Constln";

            ////
            //// _vector
            ////
            this._vector.ButtonStyle = ImmediateActionStyle.Normal;
            this._vector.KeyState = SoftKeyStates.Normal;
            this._vector.Name = "_vector";
            this._vector.UserEnabled = false;
            this._vector.Click = new EventHandler(this.OnClick);
            this._vector.HelpContext = 14518;
            this._vector.LabelText1 = "Vector";

            ////
            //// Constellation
            ////
            this._constellation.ButtonStyle = ImmediateActionStyle.Normal;
            this._constellation.KeyState = SoftKeyStates.Normal;
            this._constellation.Name = "_constellation";
            this._constellation.UserEnabled = false;
            this._constellation.Click = new EventHandler(this.OnClick);
            this._constellation.HelpContext = 14518;
            this._constellation.LabelText1 = "Constellation";

            ////
            //// PanelInfo
            ////
            this.Add(this._vecConstln);
            this.Add(this._vector);
            this.Add(this._constellation);
            // Title is the text set for the panel, while Name is a separate identifier string.
            this.Title = "Vect/Constln";
            this.Name = "VecConstlnPanel";
            this.HelpContext = 14518;
        }

        /// <summary>
        /// The OnClick
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void OnClick(object sender, EventArgs e)
        {
            // The handler ignores sender and e, so it behaves the same for every key that uses it.
            this.Previous();
        }

        /// <summary>
        /// Gets the VecConstln
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo VecConstln
        {
            // This returns the same instance that was added to the panel and placed in the
            // one-of-N list, not a copy.
            get { return this._vecConstln; }
        }

        /// <summary>
        /// Gets the Vector
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo Vector
        {
            get { return this._vector; }
        }

        /// <summary>
        /// Gets the Constellation
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo Constellation
        {
            get { return this._constellation; }
        }
    }
}
