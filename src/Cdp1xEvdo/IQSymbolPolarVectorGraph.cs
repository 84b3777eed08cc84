using System;
using System.Windows.Forms;
using System.ComponentModel;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Agilent.Common.MemoryManager;
using Agilent.SA.Application.Controls;
using Agilent.SA.Utils;
using Agilent.SA.Utils.Accessors;
using Agilent.SA.Measurements.DemodMeasUtil;


namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// Summary description for IQSymbolPolarVectorGraph.
    /// </summary>
    [DesignerCategory("")]
    public class IqSymbolPolarVectorGraph : ResultControl
    {
        /// <summary>
        /// The default number of slots is 15 to allow for DOSlot - 1.
        /// </summary>
        public const int DEFAULT_NUM_OF_SLOTS = 15;
        /// <summary>
        /// The default number of symbols per slot is 10.
        /// </summary>
        public const int DEFAULT_NUM_OF_SYMBOLS_PER_SLOT = 10;
        
        ConstellationGraph m_iqPolarGraph;
        IBooleanParameter m_dirtyFlag;

        #region Member Variables

      

        const int Y_MARGIN_TOP = 50;

        //Hidden member variables that do not affect layout
        public const int DIRTY_MARKER_X_ADJUSMENT = -30;                // Move the X position to the left by this amount of pixels 

        private SpannedArray<Single> m_iSymbolVector;   // for results from traces
        private SpannedArray<Single> m_qSymbolVector;   // for results from traces
        IDataDictionary _data = null;

        //Results
        SAListParameterArray<double> m_traceArray;


        int m_sressf;  // spreading factor calculated by SA 
        //parameters

        IIntParameter m_sresCodeNumber;
        IIntParameter m_sresMeasInterval;
        IEnumParameter m_sresBurstType;
        IEnumParameter m_sresSubType;
        #endregion

        #region Events

        /// <summary>
        /// The event of TraceRefreshed.
        /// </summary>
        public event EventHandler TraceRefreshed;

        #endregion

        /// <summary>
        /// The constructor of IqSymbolPolarVectorGraph.
        /// </summary>
        /// <param name="data">The IDataDictionary interface of agilent's instrument 
        /// configuration library.</param>
        public IqSymbolPolarVectorGraph(IDataDictionary data)
        {
            _data = data;
            InitializeComponent();

            // Placed at half the control width until UpdateGraphTitle repositions it against the
            // graticule.
            m_iqPolarGraph.GraphTitleText = new SimpleTextDisplay("I/Q Symb Polar Vector", Width / 2, 25, 0, 0);
            ((SimpleTextDisplay)m_iqPolarGraph.TextUnderGraph).Visible = true;
            m_iqPolarGraph.DirtyMarkerXAdjust = DIRTY_MARKER_X_ADJUSMENT;

            DefaultGraph = m_iqPolarGraph;
        }

        #region get parameters

        /// <summary>
        /// This function initiates all of the SA parameters needed by IqSymbolPolarVectorGraph.
        /// </summary>
        public void InitializeParameters()
        {
            m_traceArray = _data.SafeGet<SAListParameterArray<double>>(NameStringResults.TraceArray);

            m_sresCodeNumber = _data.SafeGet<IIntParameter>("WalshCodeNum");
            m_sresMeasInterval = _data.SafeGet<IIntParameter>("MeasInterval");
            m_sresBurstType = _data.SafeGet<IEnumParameter>("ChannelType");
            m_sresSubType = _data.SafeGet<IEnumParameter>("CDMA1XEVDO_Mode_Physical Layer SubType");

            m_dirtyFlag = _data.SafeGet<IBooleanParameter>("DirtyMarker");
        }

        #endregion

        #region Override base class methods
        /// <summary>
        /// Initialize event
        /// </summary>
        protected override void InitializeEvents()
        {
            base.InitializeEvents();

            // Needs InitializeParameters to have run first; otherwise m_dirtyFlag is null when
            // registered.
            EventConnectionManager.Add(m_dirtyFlag, DirtyFlagValueChanged);
        }

        /// <summary>
        /// Uninitialize event
        /// </summary>
        protected override void UnInitializeEvents()
        {
            base.UnInitializeEvents();

            // Must pair with the Add in InitializeEvents so the handler does not outlive the
            // control.
            EventConnectionManager.Remove(m_dirtyFlag);
        }

        /// <summary>
        /// Update and refresh graph when activate the graph
        /// </summary>
        protected override void Activate()
        {
            base.Activate();

            // The dirty marker is synced on activation because changes made while the control was
            // inactive may not have been applied.
            DirtyFlagValueChanged(null, EventArgs.Empty);
        }

        protected override void InActivate()
        {
            base.InActivate();
        }
        #endregion

        #region InitializeComponent
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_iqPolarGraph = new Agilent.SA.Graph.ConstellationGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(472, 360);
            // 
            // m_iqPolarGraph
            // 
            this.m_iqPolarGraph.AllowDrop = true;
            this.m_iqPolarGraph.AnnIsLinesTopAuto = true;
            this.m_iqPolarGraph.AnnotationOn = true;
            this.m_iqPolarGraph.AnnXColor = System.Drawing.Color.White;
            this.m_iqPolarGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.ProhibitSI;
            this.m_iqPolarGraph.AnnXTitle = "";
            this.m_iqPolarGraph.AnnXVisible = false;
            this.m_iqPolarGraph.AnnXYIsForeColor = true;
            this.m_iqPolarGraph.AnnYColor = System.Drawing.Color.White;
            this.m_iqPolarGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.ProhibitSI;
            this.m_iqPolarGraph.AnnYTitle = "";
            this.m_iqPolarGraph.AnnYVisible = false;
            this.m_iqPolarGraph.BackColor = System.Drawing.Color.Black;
            this.m_iqPolarGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Raised;
            this.m_iqPolarGraph.DataAsStrings = new string[] {
        ""};
            this.m_iqPolarGraph.DataCount = 6;
            this.m_iqPolarGraph.DataXUnit = "";
            this.m_iqPolarGraph.DataYUnit = "";
            this.m_iqPolarGraph.DebugMask = 0;
            this.m_iqPolarGraph.DebugName = "";
            this.m_iqPolarGraph.DirtyFlag = true;
            this.m_iqPolarGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_iqPolarGraph.DrawAltColor = System.Drawing.Color.Yellow;
            this.m_iqPolarGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Bar;
            this.m_iqPolarGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_iqPolarGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.GraticuleOnly;
            this.m_iqPolarGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.Line;
            this.m_iqPolarGraph.DrawLineWidth = 0F;
            this.m_iqPolarGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Dot;
            this.m_iqPolarGraph.DrawShapeSize = 180;
            this.m_iqPolarGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Box;
            this.m_iqPolarGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_iqPolarGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Box;
            this.m_iqPolarGraph.DrawSymPilotSize = 15F;
            this.m_iqPolarGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Dot;
            this.m_iqPolarGraph.DrawSymStateSize = 15F;
            this.m_iqPolarGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.State;
            this.m_iqPolarGraph.GraticuleOn = true;
            this.m_iqPolarGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_iqPolarGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_iqPolarGraph.GridBorderLineWidth = 2F;
            this.m_iqPolarGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Raised;
            this.m_iqPolarGraph.GridColor = System.Drawing.Color.Gray;
            this.m_iqPolarGraph.GridLineWidth = 1F;
            this.m_iqPolarGraph.GridText = new string[] {
        ""};
            this.m_iqPolarGraph.GridVisible = true;
            this.m_iqPolarGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Log;
            this.m_iqPolarGraph.GridXMaxDecades = 10;
            this.m_iqPolarGraph.GridXTicks = ((short)(2));
            this.m_iqPolarGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Log;
            this.m_iqPolarGraph.GridYTicks = ((short)(2));
            this.m_iqPolarGraph.IsChanged = false;
            this.m_iqPolarGraph.IsCustomerMarker = false;
            this.m_iqPolarGraph.IsKeyTranslateEnable = false;
            this.m_iqPolarGraph.IsLineOn = true;
            this.m_iqPolarGraph.IsRefreshOnChanged = true;
            this.m_iqPolarGraph.IsSymbolOn = true;
            this.m_iqPolarGraph.Location = new System.Drawing.Point(0, 0);
            this.m_iqPolarGraph.MkrColor = System.Drawing.Color.Red;
            this.m_iqPolarGraph.MkrIsOnDataPoint = true;
            this.m_iqPolarGraph.MkrsCount = 0;
            this.m_iqPolarGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Crosshairs;
            this.m_iqPolarGraph.MkrsIsAnnotVisible = true;
            this.m_iqPolarGraph.MkrsIsCustom = true;
            this.m_iqPolarGraph.MkrsIsKeyEnable = true;
            this.m_iqPolarGraph.MkrsIsMouseEnable = true;
            this.m_iqPolarGraph.MkrsLineWidth = 0F;
            this.m_iqPolarGraph.MkrVisible = false;
            this.m_iqPolarGraph.Name = "m_iqPolarGraph";
            this.m_iqPolarGraph.NumHDisplayLines = 2;
            this.m_iqPolarGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            this.m_iqPolarGraph.SclXDataMax = 255.75;
            this.m_iqPolarGraph.SclXDataMin = 0;
            this.m_iqPolarGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Conventional;
            this.m_iqPolarGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.QuarterCircle;
            this.m_iqPolarGraph.SclYMax = 1.5D;
            this.m_iqPolarGraph.SclYMin = -1.5D;
            this.m_iqPolarGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Conventional;
            this.m_iqPolarGraph.SelectedMarker = 1;
            this.m_iqPolarGraph.SelectedTrace = 1;
            this.m_iqPolarGraph.Size = new System.Drawing.Size(472, 360);
            this.m_iqPolarGraph.TabIndex = 1;
            this.m_iqPolarGraph.Text = "constellationGraph";
            this.m_iqPolarGraph.Title = "";
            this.m_iqPolarGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_iqPolarGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_iqPolarGraph.YCenter = null;
            // 
            // IqSymbolPolarVectorGraph
            // 
            this.Controls.Add(this.m_iqPolarGraph);
            this.Name = "IqSymbolPolarVectorGraph";
            this.Size = new System.Drawing.Size(472, 360);
            this.Controls.SetChildIndex(this.m_iqPolarGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }

        #endregion

        #region calculations
        /// <summary>
        /// Property for accesing IQPolarGraph
        /// </summary>
        public ConstellationGraph IqPolarGraph
        {
            get { return m_iqPolarGraph; }
        }

        /// <summary>
        /// Gets I symbol vector.
        /// </summary>
        public SpannedArray<Single> ISymbolVector
        {
            get { return m_iSymbolVector; }
        }

        /// <summary>
        /// Gets Q symbol vector.
        /// </summary>
        public SpannedArray<Single> QSymbolVector
        {
            get { return m_qSymbolVector; }
        }

        #endregion

        #region Plot Graph

        private void UpdateGraphTitle()
        {
            string grapTitle;
            grapTitle = "I/Q Symb Polar Vector";
            // The title is placed 25 pixels above the graticule origin, so it moves with the
            // graticule's layout.
            m_iqPolarGraph.GraphTitleText = new SimpleTextDisplay(grapTitle,
                IqPolarGraph.Graticule.Xorig,
                IqPolarGraph.Graticule.Yorig - 25,0,0);
        }

        private void UpdateSymbolSlotInfo(int codeLevel, int codeIndex, int numOfSymbols, int numOfSlots)
        {
            string txt = "W" + codeLevel + "(" + codeIndex + ") : " + numOfSymbols + " symbs (" + numOfSlots + " slots)";
            // The text is preformatted here so the display does not reformat numbers using the
            // current culture.
            SetTextDisplayString(m_iqPolarGraph.TextUnderGraph, txt);
            ((SimpleTextDisplay)m_iqPolarGraph.TextUnderGraph).X = IqPolarGraph.Graticule.Xorig;
            ((SimpleTextDisplay)m_iqPolarGraph.TextUnderGraph).Y = IqPolarGraph.Graticule.Yorig + IqPolarGraph.Graticule.Height;
        }

        /// <summary>
        /// Writing this function 1) to comtrol the format of the display, 2)
        /// to make the text numerical formatted correctly even under the conditions of changing culture of the OS. 
        /// In addition, by setting 'UseExternalFormat' and send the content of 'FormatedString' into the constructor
        /// of the TextDisplay class, , we can fit in the condition of 1) .net version 1.1, 1.0, (2) Windows 98, 
        /// (3) the situation that the culture info has been changed with the OS.  The format is the same as 
        /// FormatNumberAssured, and which is used to deal with Chinese format of representing digital number.
        /// </summary>
        /// <param name="tx">Textdispaly which will been set text.</param>
        /// <param name="text">The text to display.</param>
        private void SetTextDisplayString(TextDisplay tx, string text)
        {
            // UseExternalFormat must be set for FormatedString to be shown as given.
            tx.UseExternalFormat = true;
            tx.FormatedString = text;
        }

        /// <summary>
        /// Query the active-channel of the evm of EVDO,and draw the result.
        /// </summary>
        public void DrawResults()
        {

            ListValue traceArray = m_traceArray[5].Value;


            int numSlots = m_sresMeasInterval.Value;


            // An odd trailing value is dropped by the integer division, so 21 values still count
            // as 10 symbols.
            int numSymbols = traceArray.Length / 2; //real andimage

            //calculate the spreading factor by the active type 

            int evdoDLCodeLevel;
            String strBurstSelection;

            // Sub-type 0 and any unknown value fall back to 1, so the code level lookup always
            // receives 1, 2 or 3.
            switch ((int)m_sresSubType.Value)
            {
                case 1:
                    evdoDLCodeLevel = 2;
                    break;
                case 2:
                    evdoDLCodeLevel = 3;
                    break;
                case 0:
                default:
                    evdoDLCodeLevel = 1;
                    break;
            }

            // Unknown channel types are treated as Data, which gives the fixed code level 4.
            switch ((BurstType)m_sresBurstType.Value)
            {
                case BurstType.Mac:
                    strBurstSelection = "MAC";
                    break;
                case BurstType.Pilot:
                    strBurstSelection = "Pilot";
                    break;
                case BurstType.Preamble:
                    strBurstSelection = "Preamble";
                    break;
                case BurstType.Data:
                default:
                    strBurstSelection = "Data";
                    break;
            } 
            
            int codeLevel = Get1xEvdoDownLinkCodeLevel(evdoDLCodeLevel, strBurstSelection);
            // The label shows the spreading factor 2^level, not the level itself: Data (level 4)
            // shows W16, MAC level 7 shows W128.
            m_sressf = 1 << codeLevel;
            // Update grapg title and subtitle
            UpdateGraphTitle();
            UpdateSymbolSlotInfo(m_sressf, m_sresCodeNumber.Value, numSymbols, numSlots);


            #region if no value  
            // With no trace data the trace is switched off and cleared, but the label and the
            // TraceRefreshed event are still updated so listeners see the empty result.
            if (traceArray.Length == 0)
            {
                m_iqPolarGraph.Traces[0].NumValidPoints = 0;
                m_iqPolarGraph.Traces[0].On = false;
                // Update graph title and subtitle
                UpdateGraphTitle();
                // The symbol count is shown as 0 here; numSymbols is already 0 in this case.
                UpdateSymbolSlotInfo(m_sressf, m_sresCodeNumber.Value, 0, numSlots);
                // Refresh graphs
                m_iqPolarGraph.Refresh(RefreshType.ClearData);
                m_iqPolarGraph.Refresh(RefreshType.OnlyGraph);
                // Raise trace refreshed event
                if (TraceRefreshed != null)
                {
                    TraceRefreshed(this, EventArgs.Empty);
                }
                return;
            }
            #endregion

            // Extract sub-vector from traceArray 
            // An even number represents I symbol vector
            // An odd number represents Q symbol vector

            int numPoints = traceArray.Length / 2;

            // Reached only when exactly one value arrives: no pairs exist, and this returns
            // without refreshing the graph or raising TraceRefreshed.
            if (numPoints == 0)
            {
                return;
            }

            // Assign I and Q symbols vectors to their respective vectors
            // Set up and pass in I and Q symbol vectors to the Polar Vector Graph

            WcdmaCommonUtil.AllocateArray(ref m_iSymbolVector, numPoints);
            // Both vectors are sized to numPoints before the loop writes indices up to numPoints -
            // 1.
            WcdmaCommonUtil.AllocateArray(ref m_qSymbolVector, numPoints);

            for (int i = 0; i < numPoints; i++)
            {
                m_iSymbolVector[i] = Convert.ToSingle(traceArray[2 * i]);
                m_qSymbolVector[i] = Convert.ToSingle(traceArray[2 * i + 1]);
            }

            // Set up graph parameters
            m_iqPolarGraph.Traces[0].NumValidPoints = numPoints;
            m_iqPolarGraph.Traces[0].UpdateComplexTrace(0, 1, m_iSymbolVector, m_qSymbolVector, numPoints);

            // Turn trace on
            m_iqPolarGraph.Traces[0].On = true;

            // Refresh graphs

            m_iqPolarGraph.Refresh(RefreshType.ClearData);
            // ClearData must come before OnlyGraph so the old symbols are removed before the new
            // trace is drawn.
            m_iqPolarGraph.Refresh(RefreshType.OnlyGraph);

            // Raise trace refreshed event 
            if (TraceRefreshed != null)
            {
                TraceRefreshed(this, EventArgs.Empty);
            }
        }
         
        #endregion

        #region Dirty marker

        /// <summary>
        /// Raise refresh event to refresh graph according to refresh type   
        /// </summary>
        public void OnRefresh(object sender, EventArgs e)
        {
            // Cast without a check: any other EventArgs type throws InvalidCastException.
            RefreshEventArgs refreshEvent = (RefreshEventArgs)(e);
            // Only "TraceResults" redraws; every other refresh type is ignored.
            switch (refreshEvent.RefreshType)
            {
                    //Only draw a new plot
                case "TraceResults":
                    IqPolarGraph.Refresh(RefreshType.ClearData);
                    IqPolarGraph.Refresh(RefreshType.OnlyGraph);

                    // Raise trace refreshed event
                    if (TraceRefreshed != null)
                    {
                        TraceRefreshed(this, EventArgs.Empty);
                    }
                    break;
            }
        }

        /// <summary>
        /// Update dirty marker according to the dirty flag parameter
        /// </summary>
        private void DirtyFlagValueChanged(object sender, EventArgs e)
        {
            // The dirty flag event may arrive off the UI thread, so the marker is changed through
            // an invoke on the control's thread.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                IqPolarGraph.DirtyMarker.Visible = m_dirtyFlag.Value;
                // The marker only needs a repaint, not a data refresh, so Invalidate is used
                // instead of Refresh.
                IqPolarGraph.Invalidate(false);  //refresh
            }));
        }

        #endregion
        public void ReleaseResources()
        {
            // The vectors are reallocated by the next DrawResults call, so drawing again after
            // release is allowed.
            m_iSymbolVector = null;
            m_qSymbolVector = null;
            IqPolarGraph.Traces.ReleaseResources();
        }
        /// <summary>
        /// Codetree level for 1xevdo 
        /// 
        /// </summary>
        /// <param name="evdoDownSubtype">evdo downlink format
        ///  1 : 1xEVDO 80, 
        ///  2 : 1xEVDO 16 ,
        ///  3 : 1xEVDO 32 </param>
        /// <param name="burstSelection">"Preamble", "Pilot", "MAC", "Data" </param>
        /// <returns>The code tree level.</returns>
        private int Get1xEvdoDownLinkCodeLevel(int evdoDownSubtype, String burstSelection)
        {
            int codeLevel;
            if (burstSelection == "MAC")
            {
                // MAC uses level 7 (SF 128) for sub-types 2 and 3 and level 6 (SF 64) otherwise.
                codeLevel = (evdoDownSubtype == 2 || evdoDownSubtype == 3) ? 7 : 6;
            }
            else if (burstSelection == "Data")
            {
                codeLevel = 4;
            }
            else if (burstSelection == "Preamble")
            {
                // Preamble uses level 6 (SF 64) for sub-types 2 and 3 and level 5 (SF 32)
                // otherwise.
                codeLevel = (evdoDownSubtype == 2 || evdoDownSubtype == 3) ? 6 : 5;
            }
            else
            {//pilot
                // Pilot and any string not matched above use level 5 (SF 32).
                codeLevel = 5;
            }
            return codeLevel;
        }
    }
}
