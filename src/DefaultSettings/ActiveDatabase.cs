/*
 * Lists the selectable databases; None comes first, so it is the default value 0.
 */
using System.Windows.Forms;

namespace DefaultSettings
{
	public enum ActiveDatabase
	{        
		None,
		DSGData,
		acintegrate2,
		Voorraad,
		Valve,
		DSG6,
		DSG7,
		ASTronic,
        Diagnose,
        J1939,
        VoorraadTest,
        DSGbinData,
        dsgSearch,
        Turbo,
        vision,
        dbacu,
        TurboLv2,
        ITB1000,
    }
}
