/*
 * Each list enum ends with None, so None is its highest value rather than the default 0;
 * IListViewSorter compares two strings.
 */
namespace InitDatabase
{
	public enum DbList
	{
		Parameter,
		CanMessages,
		IODevicePorts,
		MotorControls,
		PowersupplyControls,
		ErrorMessages,
        DiagnoseModule,
        CanLibraries,
        None
	}

	public enum DataTableList
	{
		binFilecontents,
		OEMNumbers,
		Items,
        LetterExtension,
        None
	}

	public enum J1939DbList
	{
		Manufacturers,
		Slots,
		SourceAddresses,
		SPNandPGN,
		None
	}

	public interface IListViewSorter
	{
		int Compare(string lhs, string rhs);
	}
}
