/*
 * Abstract base for a database query that holds SQL text and a field list and lets callers look up
 * fields by name, while subclasses supply the connection, opening, row stepping, execution and
 * table-driven update, insert and create statements.
 */
using System;
using Logging;

namespace Base{
public abstract class DMDQuery : IDisposable 
{
	protected Log        log = new Log("", false, null, false);
	public FieldList fieldlist = new FieldList();
	protected string _sqlText = "";

	public abstract DataBase dbase
	{ 
		get;
	}

	public   string   sqlText 
	{
		get { return _sqlText; }
		set { _sqlText = value;}
	}

	/// <summary>
	/// Delegates to fieldlist, so results depend on the fields a subclass has loaded there.
	/// </summary>
	public  BField  FieldByName(String Fieldname){
		return fieldlist.getFieldByName(Fieldname);
	}



	public abstract  bool    Eof();
	public abstract  int  NumerOfHeader{ set;get;}

	public abstract  bool Open();
	public abstract  void Close();
	public abstract  bool ExecSql(string SqlText);




	public abstract  void Next();
	public abstract  bool ExeIntUpdateQuery (string tabel,IdBase Id);
	public abstract  bool ExeUpdateQuery (string tabel,IdBase Id);
	public abstract  bool ExeInsertQuery (string tabel,IdBase Id);
	public abstract  bool ExeCreateQuery (string tabel,IdBase Id);


	protected virtual void Dispose(bool disposing)
    {
    }

    public virtual void Dispose()
    {
        // Standard dispose pattern, so subclasses override Dispose(bool) for cleanup.
        Dispose (true);
        GC.SuppressFinalize (this);
    }

 }


}
