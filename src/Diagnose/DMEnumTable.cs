/*
 * Maps EnumTable objects to and from rows of the dbenumtable table. The constructors select rows
 * by the table's own Id, by the owning parameter ordered by Position, or take all of them.
 * PopulateFields copies an EnumTable into the named fields of a row before it is written, and
 * PopulateObject copies a loaded row back into an EnumTable. Waarde, WaardeTo and WaardeRust are
 * written and read with the same en-US culture name.
 */
namespace Diagnose
{
  using Base;
  using System;
  using System.Drawing;

  public class DMEnumTable : DMBase
  {
    public DMEnumTable(DataBase dbase, bool lijst)
      : base(dbase, lijst, null, null)
    {
    }

    /// <summary>
    /// Loads one row when the table has a non-null Id, otherwise every row; init runs first because
    /// it sets Tablename, which both queries need.
    /// </summary>
    public DMEnumTable(DataBase dbQuery, EnumTable table)
         : base(dbQuery, false, null, null)
    {
      init();
      if (table != null && !table.Id.nullid())
      {
        // The Id gets the connection's database type before Id.Id is read into the query text.
        table.Id.dbaseType = Dbase.dataBaseType;
        ExecuteSql("Select * from " + Tablename + " where ID = " + table.Id.Id);
      }
      else
        ExecuteSql("Select * from " + Tablename);
    }

    public DMEnumTable(DataBase dbQuery, Parameter pm)
      : base(dbQuery, false, null, null)
    {
      init();
      // With a null parameter no query runs and nothing is loaded.
      if (pm != null)
      {
        pm.Id.dbaseType = Dbase.dataBaseType;
        // Rows come back sorted by Position, which PopulateObject stores in Index.
        ExecuteSql("Select * from " + Tablename + " where IDParameter = " + pm.Id.Id + " order by Position");
      }
    }

    protected override void init()
    {
      this.PDObject = typeof(EnumTable);
      Tablename = "dbenumtable";
    }

    /// <summary>
    /// Returns the result of ExecuteSql; IF NOT EXISTS leaves an existing table as it is on a
    /// second call.
    /// </summary>
    public bool CreateTable()
    {
      // id Field and Primary key must be present. Fields should be COma seperated, no blanks
      string query;
      query = "CREATE TABLE IF NOT EXISTS " + Tablename + " (Id VARCHAR(32), Discription  VARCHAR(100), Unit VARCHAR(50), Position int, Mask int, Waarde VARCHAR(20),  WaardeTo VARCHAR(20), WaardeRust VARCHAR(20), IDParameter VARCHAR(32), PRIMARY KEY (id))";
      return ExecuteSql(query);
    }

    /// <summary>
    /// Writes only the red, green and blue bytes, as two upper-case hex digits each, so alpha is
    /// dropped: R 255, G 128, B 0 gives "#FF8000".
    /// </summary>
    private static String HexConverter(System.Drawing.Color c)
    {
      return "#" + c.R.ToString("X2") + c.G.ToString("X2") + c.B.ToString("X2");
    }


    /// <summary>
    /// Each block runs only when GetField finds a field of that name, so a row without that column
    /// is skipped rather than failing; pdObject must be an EnumTable or the cast throws.
    /// </summary>
    public override void PopulateFields(PDBase pdObject)
    {
      BField Fi = null;

      Fi = GetField("Color", Fieldtype.None);
      if (Fi != null)
      {
        Fi.DisplayName = "Color";
        Fi.FieldType = Fieldtype.Color;
        Fi.setColorValue(HexConverter(((EnumTable)pdObject).LineColor));
      }

      Fi = GetField("OORColor", Fieldtype.None);
      if (Fi != null)
      {
        Fi.DisplayName = "Out of range color";
        Fi.FieldType = Fieldtype.Color;
        Fi.setColorValue(HexConverter(((EnumTable)pdObject).LineOORColor));
      }
      Fi = GetField("Discription", Fieldtype.None);
      if (Fi != null)
      {
        Fi.DisplayName = "Discription";
        Fi.Report = true;
        Fi.Displaylength = 30;
        Fi.FieldType = Fieldtype.String;
        Fi.setMyStringValue(((EnumTable)pdObject).Discription);
      }


      Fi = GetField("Unit", Fieldtype.None);
      if (Fi != null)
      {
        Fi.DisplayName = "Unit";
        Fi.Report = true;
        Fi.Displaylength = 10;
        Fi.FieldType = Fieldtype.String;
        Fi.setMyStringValue(((EnumTable)pdObject).Unit);
      }

      Fi = GetField("Position", Fieldtype.None);
      if (Fi != null)
      {
        Fi.DisplayName = "Position";
        Fi.Report = true;
        Fi.Displaylength = 10;
        Fi.FieldType = Fieldtype.Int;
        // Index is written to the Position column.
        Fi.setIntValue(((EnumTable)pdObject).Index);
      }

      Fi = GetField("Mask", Fieldtype.None);
      if (Fi != null)
      {
        Fi.DisplayName = "Mask";
        Fi.Report = true;
        Fi.Displaylength = 10;
        Fi.FieldType = Fieldtype.Int;
        Fi.setIntValue(((EnumTable)pdObject).Mask);
      }

      Fi = GetField("IDParameter", Fieldtype.None);
      if (Fi != null)
      {
        Fi.DisplayName = "IDParameter";
        Fi.FieldType = Fieldtype.UnQuotedString;
        Fi.setQuotedStringValue(((EnumTable)pdObject).ParameterId);
      }

      Fi = GetField("Waarde", Fieldtype.None);
      if (Fi != null)
      {
        Fi.DisplayName = "Waarde";
        Fi.FieldType = Fieldtype.Double;
        // The culture name passed here must match the one given to getDoubleValue in
        // PopulateObject for a value to read back as it was written.
        Fi.setDoubleValue(((EnumTable)pdObject).Waarde, "en-US");
      }

      Fi = GetField("WaardeTo", Fieldtype.None);
      if (Fi != null)
      {
        Fi.DisplayName = "WaardeTo";
        Fi.FieldType = Fieldtype.Double;
        Fi.setDoubleValue(((EnumTable)pdObject).WaardeTo, "en-US");
      }

      Fi = GetField("WaardeRust", Fieldtype.None);
      if (Fi != null)
      {
        Fi.DisplayName = "WaardeRust";
        Fi.FieldType = Fieldtype.Double;
        Fi.setDoubleValue(((EnumTable)pdObject).WaardeRust, "en-US");
      }
    }

    /// <summary>
    /// Every named field must be present in the loaded row, as each GetField result is used
    /// directly; value is filled from Discription, so both hold the same text after a load.
    /// </summary>
    public override void PopulateObject(PDBase pdObject)
    {
      ((EnumTable)pdObject).LineColor = ((BField)GetField("Color", Fieldtype.None)).getColorValue();
      ((EnumTable)pdObject).LineOORColor = ((BField)GetField("OORColor", Fieldtype.None)).getColorValue();
      ((EnumTable)pdObject).Discription = GetField("Discription", Fieldtype.None).getStringValue();
      ((EnumTable)pdObject).value = GetField("Discription", Fieldtype.None).getStringValue();
      ((EnumTable)pdObject).Unit = GetField("Unit", Fieldtype.None).getStringValue();
      ((EnumTable)pdObject).Index = GetField("Position", Fieldtype.None).getIntValue();
      ((EnumTable)pdObject).Mask = GetField("Mask", Fieldtype.None).getIntValue();
      ((EnumTable)pdObject).ParameterId = GetField("IDParameter", Fieldtype.None).getStringValue();
      ((EnumTable)pdObject).Waarde = GetField("Waarde", Fieldtype.None).getDoubleValue("en-US");
      ((EnumTable)pdObject).WaardeTo = GetField("WaardeTo", Fieldtype.None).getDoubleValue("en-US");
      ((EnumTable)pdObject).WaardeRust = GetField("WaardeRust", Fieldtype.None).getDoubleValue("en-US");
    }


    public override bool DeleteFromAllTables(PDBase ObjectToDelete)
    {
      throw new NotImplementedException();
    }
  }
}
