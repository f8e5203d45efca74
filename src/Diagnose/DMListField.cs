/*
 * Maps ListField objects to and from rows of the dblistfield table. The query constructors run a
 * SELECT on it. CreateTable defines its columns. PopulateFields copies a ListField's properties
 * into the named fields of the current record, setting each field's display name and type.
 * PopulateObject copies those fields back into the object. The two methods share column names and,
 * for doubles, the "en-US" culture, so a value written by one reads back through the other. Every
 * override casts the PDBase it receives to ListField with "as", so any other type makes each
 * property access throw.
 */
using System;
using System.Linq;
using Base;
using System.Drawing;

namespace Diagnose {
    public class DMListField : DMBase {
        /// <summary>
        /// Writes R, G and B as two uppercase hex digits each and drops alpha. For example, R=255,
        /// G=128, B=0 gives "#FF8000". That is seven characters, which fits the VARCHAR(10) colour
        /// columns.
        /// </summary>
        static string HexConverter(Color c) {
            return "#" + c.R.ToString("X2") + c.G.ToString("X2") + c.B.ToString("X2");
        }

        /// <summary>
        /// Sets the object type and table name. The query constructors call this before building
        /// SQL, because Tablename is part of every statement.
        /// </summary>
        protected override void init() {
            PDObject = typeof(ListField);
            Tablename = "dblistfield";
        }

        /// <summary>
        /// Querey constructor voor lijst van velden
        /// </summary>
        /// <param name="dbase">database waaruit een lijst geproduceerd moet worden</param>
        public DMListField(DataBase dbase, bool lijst) : base(dbase, lijst) {
        }


        /// <summary>
        /// Querey constructor voor een database veld
        /// </summary>
        public DMListField(DataBase dbQuery, ListField table) : base(dbQuery, false) {
            // Must come first, or Tablename is still unset when the query string is built.
            init();
            // A table with a non-null id selects that single row. A null table, or one whose id is
            // null, selects every row in the table.
            if (table != null && !table.Id.nullid()) {
                // The id takes this connection's database type before its Id is placed directly
                // into the SQL text.
                table.Id.dbaseType = Dbase.dataBaseType;
                ExecuteSql("Select * from " + Tablename + " where ID = " + table.Id.Id);
            } else {
                // Fallback with no filter: the whole table is read.
                ExecuteSql("Select * from " + Tablename);
            }
        }
        /// <summary>
        /// Querey constructor voor alle fields in een parameter
        /// </summary>
        public DMListField(DataBase dbQuery, Parameter pm) : base(dbQuery, false) {
            // Same ordering need as the other constructor: Tablename must be set before the query.
            init();
            // Unlike the ListField constructor, a null parameter runs no query at all rather than
            // reading the whole table.
            if (pm != null) {
                pm.Id.dbaseType = Dbase.dataBaseType;
                // Only the fields of this parameter are selected, sorted on taborder, so they come
                // back in tab order.
                ExecuteSql("Select * from " + Tablename + " where IDParameter = " + pm.Id.Id + " order by taborder");
            }
        }


        /// <summary>
        /// IF NOT EXISTS leaves an existing table as it is, so columns added here never reach a
        /// table that already exists. The table holds every column that PopulateFields writes.
        /// </summary>
        public bool CreateTable() {
            // Boolean flags are stored as one-character strings and colours as short text. Id,
            // VARCHAR(32), is the primary key, so a second row with the same Id is rejected by the
            // database.
            string stSQL = "CREATE TABLE IF NOT EXISTS " + Tablename + " (Id VARCHAR(32), Discription  VARCHAR(100), Unit VARCHAR(50), Position int, Mask int, Waarde VARCHAR(20),  WaardeTo VARCHAR(20), WaardeRust VARCHAR(20), IDParameter VARCHAR(32), "
                + "Color VARCHAR(10), OORColor VARCHAR(10), MarkerColor VARCHAR(10), HasIndex VARCHAR(1), Report VARCHAR(1), Readonly VARCHAR(1), Filter VARCHAR(1), FilterValue VARCHAR(100), "
                + "PropName VARCHAR(100), Displaylength int, ReportWidth int, Marker int, TabOrder int, Decimals int, LineSerie int, FieldType int, Idxaxis VARCHAR(32), "
                + "ShowGraph VARCHAR(1), ShowList VARCHAR(1), ShowReport VARCHAR(1), Editable VARCHAR(1), CloneField VARCHAR(1), GraphXaxis VARCHAR(1), GraphXValue VARCHAR(1), XMeasureOnly VARCHAR(1), PRIMARY KEY (id))";

            // Returns what ExecuteSql reports for the statement.
            return ExecuteSql(stSQL);
        }

        /// <summary>
        /// Each block looks up one column by name and skips it when GetField returns null. A record
        /// without a given column is therefore left alone rather than failing. Inside a block, the
        /// display name and field type are set before the value is written.
        /// </summary>
        public override void PopulateFields(PDBase pdObject) {
            Base.BField bf = null;
            // The three colours pass through HexConverter, so any alpha channel in the object's
            // colour is not stored.
            bf = GetField("Color");
            if (bf != null) {
                bf.DisplayName = "Color";
                bf.FieldType = Fieldtype.T_COLOR;
                bf.setColorValue(HexConverter((pdObject as ListField).LineColor));
            }
            bf = GetField("OORColor");
            if (bf != null) {
                bf.DisplayName = "Out of range color";
                bf.FieldType = Fieldtype.T_COLOR;
                bf.setColorValue(HexConverter((pdObject as ListField).LineOORColor));
            }
            bf = GetField("MarkerColor");
            if (bf != null) {
                bf.DisplayName = "Graph Marker color";
                bf.FieldType = Fieldtype.T_COLOR;
                bf.setColorValue(HexConverter((pdObject as ListField).MarkerColor));
            }
            // Boolean properties are written with setBoolValue; PopulateObject reads them back
            // with getBoolValue.
            bf = GetField("HasIndex");
            if (bf != null) {
                bf.DisplayName = "HasIndex";
                bf.FieldType = Fieldtype.T_BOOLEAN;
                bf.setBoolValue((pdObject as ListField).HasIndex);
            }
            bf = GetField("Report");
            if (bf != null) {
                bf.DisplayName = "Report";
                bf.FieldType = Fieldtype.T_BOOLEAN;
                bf.setBoolValue((pdObject as ListField).Report);
            }
            bf = GetField("Readonly");
            if (bf != null) {
                bf.DisplayName = "Readonly";
                bf.FieldType = Fieldtype.T_BOOLEAN;
                bf.setBoolValue((pdObject as ListField).Readonly);
            }
            bf = GetField("Filter");
            if (bf != null) {
                bf.DisplayName = "Filter";
                bf.FieldType = Fieldtype.T_BOOLEAN;
                bf.setBoolValue((pdObject as ListField).Filter);
            }
            // The text columns are marked for reporting and given a display length: 30 for these,
            // 10 for Unit.
            bf = GetField("FilterValue");
            if (bf != null) {
                bf.DisplayName = "FilterValue";
                bf.Report = true;
                bf.Displaylength = 30;
                bf.FieldType = Fieldtype.T_STRING;
                bf.setMyStringValue((pdObject as ListField).FilterValue);
            }
            bf = GetField("Discription");
            if (bf != null) {
                bf.DisplayName = "Discription";
                bf.Report = true;
                bf.Displaylength = 30;
                bf.FieldType = Fieldtype.T_STRING;
                bf.setMyStringValue((pdObject as ListField).Discription);
            }
            bf = GetField("PropName");
            if (bf != null) {
                bf.DisplayName = "PropName";
                bf.Report = true;
                bf.Displaylength = 30;
                bf.FieldType = Fieldtype.T_STRING;
                bf.setMyStringValue((pdObject as ListField).PropName);
            }
            bf = GetField("Unit");
            if (bf != null) {
                bf.DisplayName = "Unit";
                bf.Report = true;
                bf.Displaylength = 10;
                bf.FieldType = Fieldtype.T_STRING;
                bf.setMyStringValue((pdObject as ListField).Unit);
            }
            // Displaylength and ReportWidth are reported but get no display length of their own
            // here.
            bf = GetField("Displaylength");
            if (bf != null) {
                bf.DisplayName = "Displaylength";
                bf.Report = true;
                bf.FieldType = Fieldtype.T_INTEGER;
                bf.setIntValue((pdObject as ListField).Displaylength);
            }
            bf = GetField("ReportWidth");
            if (bf != null) {
                bf.DisplayName = "ReportWidth";
                bf.Report = true;
                bf.FieldType = Fieldtype.T_INTEGER;
                bf.setIntValue((pdObject as ListField).ReportWidth);
            }
            bf = GetField("Marker");
            if (bf != null) {
                bf.DisplayName = "Marker";
                bf.Report = true;
                bf.Displaylength = 10;
                bf.FieldType = Fieldtype.T_INTEGER;
                bf.setIntValue((pdObject as ListField).Marker);
            }
            // The Position column holds the object's Index property, and PopulateObject reads it
            // back into Index.
            bf = GetField("Position");
            if (bf != null) {
                bf.DisplayName = "Position";
                bf.Report = true;
                bf.Displaylength = 10;
                bf.FieldType = Fieldtype.T_INTEGER;
                bf.setIntValue((pdObject as ListField).Index);
            }
            bf = GetField("TabOrder");
            if (bf != null) {
                bf.DisplayName = "TabOrder";
                bf.Report = true;
                bf.Displaylength = 10;
                bf.FieldType = Fieldtype.T_INTEGER;
                bf.setIntValue((pdObject as ListField).TabOrder);
            }
            bf = GetField("Mask");
            if (bf != null) {
                bf.DisplayName = "Mask";
                bf.Report = true;
                bf.Displaylength = 10;
                bf.FieldType = Fieldtype.T_INTEGER;
                bf.setIntValue((pdObject as ListField).Mask);
            }
            // The display name is "Decimalen" although the column is Decimals.
            bf = GetField("Decimals");
            if (bf != null) {
                bf.DisplayName = "Decimalen";
                bf.Report = true;
                bf.Displaylength = 10;
                bf.FieldType = Fieldtype.T_INTEGER;
                bf.setIntValue((pdObject as ListField).Decimals);
            }
            // The enum is stored as its integer. DisplayValue holds the member name from
            // Enum.GetName, which is null when the integer matches no named member.
            bf = GetField("LineSerie");
            if (bf != null) {
                bf.DisplayName = "LineSerie";
                bf.Report = true;
                bf.Displaylength = 10;
                bf.FieldType = Fieldtype.T_INTEGER;
                bf.setIntValue((int)(pdObject as ListField).LineSerie);
                bf.DisplayValue = Enum.GetName(typeof(PlotLineSerie), (pdObject as ListField).LineSerie);
            }
            // Two types meet here. bf.FieldType is T_INTEGER, describing the column itself. The
            // stored value is the ListField's own Fieldtype, cast to int, with its name in
            // DisplayValue.
            bf = GetField("FieldType");
            if (bf != null) {
                bf.DisplayName = "FieldType";
                bf.Report = true;
                bf.Displaylength = 10;
                bf.FieldType = Fieldtype.T_INTEGER;
                bf.setIntValue((int)(pdObject as ListField).FieldType);
                bf.DisplayValue = Enum.GetName(typeof(Fieldtype), (pdObject as ListField).FieldType);
            }
            // The id columns use the quoted-string type; ParameterId links the field to its
            // parameter row.
            bf = GetField("IDParameter");
            if (bf != null) {
                bf.DisplayName = "IDParameter";
                bf.FieldType = Fieldtype.T_QSTRING;
                bf.setQuotedStringValue((pdObject as ListField).ParameterId);
            }
            bf = GetField("Idxaxis");
            if (bf != null) {
                bf.DisplayName = "Idxaxis";
                bf.FieldType = Fieldtype.T_QSTRING;
                bf.setQuotedStringValue((pdObject as ListField).Idxaxis);
            }
            // Doubles are formatted with the "en-US" culture, so the decimal separator is always
            // "." whatever the machine's locale. PopulateObject parses them with the same culture.
            bf = GetField("Waarde");
            if (bf != null) {
                bf.DisplayName = "Waarde";
                bf.FieldType = Fieldtype.T_DOUBLE;
                bf.setDoubleValue((pdObject as ListField).Waarde, "en-US");
            }
            bf = GetField("WaardeTo");
            if (bf != null) {
                bf.DisplayName = "WaardeTo";
                bf.FieldType = Fieldtype.T_DOUBLE;
                bf.setDoubleValue((pdObject as ListField).WaardeTo, "en-US");
            }
            bf = GetField("WaardeRust");
            if (bf != null) {
                bf.DisplayName = "WaardeRust";
                bf.FieldType = Fieldtype.T_DOUBLE;
                bf.setDoubleValue((pdObject as ListField).WaardeRust, "en-US");
            }
            // Display flags: whether the field appears on the graph, the list and the report.
            bf = GetField("ShowGraph");
            if (bf != null) {
                bf.DisplayName = "Show on graph";
                bf.FieldType = Fieldtype.T_BOOLEAN;
                bf.setBoolValue((pdObject as ListField).ShowGraph);
            }
            bf = GetField("ShowList");
            if (bf != null) {
                bf.DisplayName = "Show on list";
                bf.FieldType = Fieldtype.T_BOOLEAN;
                bf.setBoolValue((pdObject as ListField).ShowList);
            }
            bf = GetField("ShowReport");
            if (bf != null) {
                bf.DisplayName = "Show on report";
                bf.FieldType = Fieldtype.T_BOOLEAN;
                bf.setBoolValue((pdObject as ListField).ShowReport);
            }
            bf = GetField("Editable");
            if (bf != null) {
                bf.DisplayName = "Editable";
                bf.FieldType = Fieldtype.T_BOOLEAN;
                bf.setBoolValue((pdObject as ListField).Editable);
            }
            bf = GetField("CloneField");
            if (bf != null) {
                bf.DisplayName = "Clone";
                bf.FieldType = Fieldtype.T_BOOLEAN;
                bf.setBoolValue((pdObject as ListField).CloneField);
            }
            bf = GetField("GraphXaxis");
            if (bf != null) {
                bf.DisplayName = "Use as Graph X axis";
                bf.FieldType = Fieldtype.T_BOOLEAN;
                bf.setBoolValue((pdObject as ListField).GraphXaxis);
            }
            bf = GetField("GraphXValue");
            if (bf != null) {
                bf.DisplayName = "Use as Graph X value";
                bf.FieldType = Fieldtype.T_BOOLEAN;
                bf.setBoolValue((pdObject as ListField).GraphXValue);
            }
            bf = GetField("XMeasureOnly");
            if (bf != null) {
                bf.DisplayName = "Xaxis Measure value only";
                bf.FieldType = Fieldtype.T_BOOLEAN;
                bf.setBoolValue((pdObject as ListField).XMeasureOnly);
            }
        }

        /// <summary>
        /// De velden lezen schrijven naar het object en daarna het object laden
        /// </summary>
        public override void PopulateObject(PDBase pdObject) {
            (pdObject as ListField).LineColor = ((Field)GetField("Color")).getColorValue();
            (pdObject as ListField).LineOORColor = ((Field)GetField("OORColor")).getColorValue();
            (pdObject as ListField).MarkerColor = ((Field)GetField("MarkerColor")).getColorValue();

            (pdObject as ListField).Discription = GetField("Discription").getStringValue();
            (pdObject as ListField).PropName = GetField("PropName").getStringValue();
            (pdObject as ListField).value = GetField("Discription").getStringValue();
            (pdObject as ListField).Unit = GetField("Unit").getStringValue();
            (pdObject as ListField).Displaylength = GetField("Displaylength").getIntValue();
            (pdObject as ListField).Marker = GetField("Marker").getIntValue();
            (pdObject as ListField).Index = GetField("Position").getIntValue();
            (pdObject as ListField).TabOrder = GetField("TabOrder").getIntValue();
            (pdObject as ListField).Mask = GetField("Mask").getIntValue();
            (pdObject as ListField).Decimals = GetField("Decimals").getIntValue();
            (pdObject as ListField).ParameterId = GetField("IDParameter").getStringValue();
            (pdObject as ListField).Idxaxis = GetField("Idxaxis").getStringValue();
            (pdObject as ListField).Waarde = GetField("Waarde").getDoubleValue("en-US");
            (pdObject as ListField).WaardeTo = GetField("WaardeTo").getDoubleValue("en-US");
            (pdObject as ListField).WaardeRust = GetField("WaardeRust").getDoubleValue("en-US");
            (pdObject as ListField).ShowGraph = GetField("ShowGraph").getBoolValue();
            (pdObject as ListField).ShowList = GetField("ShowList").getBoolValue();
            (pdObject as ListField).ShowReport = GetField("ShowReport").getBoolValue();
            (pdObject as ListField).GraphXaxis = GetField("GraphXaxis").getBoolValue();
            (pdObject as ListField).GraphXValue = GetField("GraphXValue").getBoolValue();
            (pdObject as ListField).XMeasureOnly = GetField("XMeasureOnly").getBoolValue();
            (pdObject as ListField).HasIndex = GetField("HasIndex").getBoolValue();
            (pdObject as ListField).Report = GetField("Report").getBoolValue();
            (pdObject as ListField).Readonly = GetField("Readonly").getBoolValue();
            (pdObject as ListField).Filter = GetField("Filter").getBoolValue();
            (pdObject as ListField).FilterValue = GetField("FilterValue").getStringValue();
            (pdObject as ListField).Editable = GetField("Editable").getBoolValue();
            (pdObject as ListField).CloneField = GetField("CloneField").getBoolValue();
            (pdObject as ListField).FieldType = (Fieldtype)GetField("FieldType").getIntValue();
            (pdObject as ListField).ReportWidth = GetField("ReportWidth").getIntValue();
            (pdObject as ListField).LineSerie = (PlotLineSerie)GetField("LineSerie").getIntValue();
        }
        /// <summary>
        /// Returns false and deletes nothing from any table.
        /// </summary>
        public override bool DeleteFromAllTables(PDBase ObjectToDelete) {
            return false;
        }
    }

}
