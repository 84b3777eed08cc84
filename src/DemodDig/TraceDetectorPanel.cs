/*
 * Builds the menu of trace data names for the active trace of this demodulation measurement, in
 * groups that each become a submenu. AddDataNames calls one helper per group in a fixed order.
 * Each helper creates its submenu with DataNameSubmenu, sets its help context, and passes
 * index-matched arrays of data names and help ids (and sometimes resource keys) to AddNames.
 * AddNames turns each entry into a key whose label comes from this class's resources. The input
 * port and whether the modulation is FSK decide which names appear.
 */
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.Types;
namespace Agilent.SA.Measurements.DemodDig
{
    internal class TraceDetectorPanel : Agilent.SA.UI.VSA.Common.TraceDetectorPanel
    {
        public TraceDetectorPanel( IDataDictionary data )
            : base( data )
        {

        }

        /// <summary>
        /// The call order here is the key order in the menu. The page break starts a new row of
        /// keys, and the two blank keys leave the first two positions of that row empty before the
        /// ACP and OBW groups.
        /// </summary>
        protected override void AddDataNames( IOneOfNMenuSoftKeyInfo data )
        {
            // get the active trace
            ITraceView trc = Traces[Traces.ActiveTrace];
            AddDataNamesPreDemod( trc, data );

            AddDataNamesDemod( trc, data );
            AddDataNamesDemodError( trc, data );
            AddDataNamesTables( trc, data );
            AddDataNamesResponse( trc, data );

            // new line
            data.Add( SoftKeyInfo.PageBreakInfo );

            data.Add( SoftKeyInfo.BlankKeyInfo );
            data.Add( SoftKeyInfo.BlankKeyInfo );
            AddDataNamesACP( trc, data );
            AddDataNamesOBW( trc, data );

            AddDataNamesRegister( trc, data );
            AddDataNamesNoData( trc, data );
        }

        private void AddDataNamesPreDemod( ITraceView trc, IOneOfNMenuSoftKeyInfo data )
        {
            ResourceManager res = ResourceMgr;

            IOneOfNMenuSoftKeyInfo submenu = DataNameSubmenu( data, "_preDemod", res );
            submenu.HelpContext = 22271;

            if ( InputPort == SignalInput.IQ )
            {
                string[] names = new string[]	{"Spectrum1", "Inst Spectrum1", 
					"Search Time1", "Time1", "Raw Main Time I1","Raw Main Time Q1"};

                int[] helpIds = new int[]				{25900,	25901,
					22273, 22274, 25905,25905};
                AddNames( names, helpIds, submenu, res );
            }
            else
            {
                string[] names = new string[]	{"Spectrum1", "Inst Spectrum1", 
					"Search Time1", "Time1", "Raw Main Time1"};

                int[] helpIds = new int[]				{25900,	25901,
					22273, 22274,25905};
                AddNames( names, helpIds, submenu, res );

            }
        }

        private void AddDataNamesDemod( ITraceView trc, IOneOfNMenuSoftKeyInfo data )
        {
            ResourceManager res = ResourceMgr;

            IOneOfNMenuSoftKeyInfo submenu = DataNameSubmenu( data, "_demod", res );
            submenu.HelpContext = 22275;

            // For FSK, the keys array overrides the resource lookup by index. An empty key means
            // the name itself is looked up. For example, index 2 keeps the data name "Inst IQ Meas
            // Spec1" but takes its label from the resource "Inst FSK Meas Spec1".
            if ( Measurement.IsFskMod )
            {
                string[] names = new string[]	{
					"FSK Meas Time1","FSK Meas Spec1", "Inst IQ Meas Spec1","FSK Ref Time1","FSK Ref Spec1", "Inst IQ Ref Spec1"};
                string[] keys = new string[] {
					"","","Inst FSK Meas Spec1","","","Inst FSK Ref Spec1"};
                int[] helpIds = new int[]				{
					22282,22283,22284,22285,22286,22287};
                AddNames( names, helpIds, keys, submenu, res );
            }
            else
            {
                string[] names = new string[]	{
					"IQ Meas Time1","IQ Meas Spec1", "Inst IQ Meas Spec1","IQ Ref Time1","IQ Ref Spec1", "Inst IQ Ref Spec1"};
                int[] helpIds = new int[]				{
					22276,22277,22278,22279,22280,22281};
                AddNames( names, helpIds, submenu, res );

            }
        }

        private void AddDataNamesDemodError( ITraceView trc, IOneOfNMenuSoftKeyInfo data )
        {
            ResourceManager res = ResourceMgr;

            IOneOfNMenuSoftKeyInfo submenu = DataNameSubmenu( data, "_demodError", res );
            submenu.HelpContext = 22288;

            // The FSK list has four error entries instead of five, and its keys array has the same
            // length.
            if ( Measurement.IsFskMod )
            {
                string[] names = new string[]	{
					"FSK Error Time1","FSK Error Spec1","Inst Err Vect Spec1","Carrier Mag Error1"};
                string[] keys = new string[] {
					"","","Inst FSK Err Spec1",""};
                int[] helpIds = new int[]				{
					22294,22295,22296,22297};
                AddNames( names, helpIds, keys, submenu, res );
            }
            else
            {
                string[] names = new string[]	{
					"Error Vector Time1","Error Vector Spec1","Inst Err Vect Spec1", "IQ Mag Error1", "IQ Phase Error1"};
                int[] helpIds = new int[]				{
					22289,22290,22291,22292,22293};
                AddNames( names, helpIds, submenu, res );
            }
        }

        private void AddDataNamesTables( ITraceView trc, IOneOfNMenuSoftKeyInfo data )
        {
            ResourceManager res = ResourceMgr;

            IOneOfNMenuSoftKeyInfo submenu = DataNameSubmenu( data, "_tables", res );
            submenu.HelpContext = 22272;

            // The single table entry reuses the submenu's own help id, 22272.
            string[] names = new string[] { "Syms/Errs1" };
            int[] helpIds = new int[] { 22272 };
            AddNames( names, helpIds, submenu, res );
        }


        private void AddDataNamesResponse( ITraceView trc, IOneOfNMenuSoftKeyInfo data )
        {
            ResourceManager res = ResourceMgr;

            IOneOfNMenuSoftKeyInfo submenu = DataNameSubmenu( data, "_response", res );
            submenu.HelpContext = 22298;

            string[] names = new string[] { "Ch Frequency Response1", "Eq Impulse Response1" };
            int[] helpIds = new int[] { 22300, 22299 };
            AddNames( names, helpIds, submenu, res );

        }


        /// <summary>
        /// For each index, an empty name adds a blank key. Otherwise the lookup key is keys[ii]
        /// when non-empty, or else names[ii], passed through ValidResourceKey and then ResString.
        /// keys and helpIds must have at least as many entries as names.
        /// </summary>
        private void AddNames( string[] names, int[] helpIds, string[] keys, IOneOfNMenuSoftKeyInfo data, System.Resources.ResourceManager res )
        {
            for ( int ii = 0; ii < names.Length; ii++ )
            {
                if ( names[ii] == "" )
                {
                    data.Add( SoftKeyInfo.BlankKeyInfo );
                }
                else
                {
                    // Get the string resource, example "Meas Complex Trc 1" "Meas Complex Trc 1_ShortLabel"
                    string resourceStr = ResString( res, ValidResourceKey( keys[ii].Length == 0 ? names[ii] : keys[ii] ) );
                    // When no resource string is found, the raw data name becomes the label, so
                    // the entry still appears.
                    if ( resourceStr == null )
                        resourceStr = names[ii];
                    data.Add( names[ii], resourceStr, helpIds[ii] );
                }
            }

        }

        /// <summary>
        /// Each read creates a new ResourceManager for this class's resources. The helpers read it
        /// once into a local so that one instance serves a whole submenu.
        /// </summary>
        protected System.Resources.ResourceManager ResourceMgr
        {
            get
            {
                return new System.Resources.ResourceManager( typeof( TraceDetectorPanel ) );

            }
        }
    }
}
