/*
 * Holds one database column's settings and its current value in two forms: _value, the literal
 * written into a statement and quoted or escaped to suit dataBaseType, and orgValue, the plain
 * text that the get*Value methods read back. Each typed set method writes both forms, and each
 * typed get method parses orgValue, returning 0 and logging when the text is empty or unreadable.
 * DisplayName and DisplayValue derive report labels cut to Displaylength. Setting strType sets
 * FieldType, and FieldType then decides how setFieldStrValue parses text. The reflection methods
 * move values between a PDBase object's property named PropertyName and this text.
 */
using System;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Globalization;

namespace Base
{
	public class BField
	{
		public string TrueValue {
			get {
				return trueValue;
			}
			set {
				trueValue = value;
			}
		}
		public string FalseValue {
			get {
				return falseValue;
			}
			set {
				falseValue = value;
			}
		}
		public string VeldType {
			get {
				return veldType;
			}
			set {
				veldType = value;
			}
		}
		public int TabOrder {
			get {
				return tabOrder;
			}
			set {
				tabOrder = value;
			}
		}
		/// <summary>
		/// Enum type of the mapped property; when set, GetFieldStringValue returns the member name
		/// and GetFieldValue and setFieldEnumValue treat the property as that enum.
		/// </summary>
		public Type EnumTypeField { get; set; }
		/// <summary>
		/// Decides the literal format in setMyStringValue, setBoolValue and setFloatValue, and a
		/// dialect outside their cases leaves _value as it was, so set it before those calls.
		/// </summary>
		public DataBaseType dataBaseType { get; set; }
		public int ReportWidth{ get; set; }
		/// <summary>
		/// The name as found in the database file.
		/// </summary>
		public string Name{ get; set; }
		/// <summary>
		/// Name of the propert in the PDBase.
		/// </summary>
		/// <value>The name of the property.</value>
		public string PropertyName{ get; set; }
		bool useDisplayName = false;
		public bool UseDisplayName {
			get { return useDisplayName; }
			set { useDisplayName = value; }
		}

		private string trueValue = "Yes";
		private string falseValue = "No";
		private string veldType = "";

		private int tabOrder = 0;
		/// <summary>
		/// Unquoted text of the value; every typed getter parses this, never _value.
		/// </summary>
		private string orgValue = "";
		/// <summary>
		/// Receives the getters' parse errors, prefixed with the field's Name.
		/// </summary>
		Logging.Log log = new Logging.Log("", false, null, false);

		public string OrgValue {
			get {
				return orgValue;
			}
			set {
				orgValue = value;
			}
		}
		string _DisplayName = "";
		public string DisplayName {
			get {
				// The first read with no display name set copies Name in, so later changes to Name
				// no longer show here.
				if (_DisplayName == "") {
					_DisplayName = Name;
				}
				// The text is cut only when Name itself is longer than Displaylength, e.g. Name
				// "Description" (11 characters) with Displaylength 10 gives "Descriptio".
				if (Name.Length > Displaylength) {
					if (_DisplayName.Length > Displaylength)
						return _DisplayName.Substring (0, Displaylength);
				}
				return _DisplayName;
			}
			set {
				_DisplayName = value;
			}
		}
		string _DisplayValue = "";
		/// <summary>
		/// Set by the DisplayValue setter and not cleared in this class, so after one explicit
		/// assignment DisplayValue stops following Value.
		/// </summary>
		bool DisplayOverride = false;
		public string DisplayValue {
			get {
				if (!DisplayOverride) {
					_DisplayValue = Value;
				}
				// Cut to Displaylength characters, the same limit as DisplayName.
				if (_DisplayValue.Length > Displaylength)
					return _DisplayValue.Substring (0, Displaylength);
				else
					return _DisplayValue;
			}
			set {
				_DisplayValue = value;
				DisplayOverride = true;
			}
		}

		string _value = "";

		public string Value {
			get {
				return _value;
			}
			// Both forms get the same text, so a value given here reads back through the getters
			// unchanged, including any quotes it carries.
			set {
				_value = value;
				orgValue = value;
			}
		}
		public string FValue {
			get {
				// Removes every double quote and the outer whitespace, e.g. the literal written by
				// setStrIntValue(5) becomes "5".
				return _value.Replace ("\"", "").Trim ();
			}
		}
		public int datalength { get; set; }
		/// <summary>
		/// Defaults to 10, and 0 means the width comes from the label instead.
		/// </summary>
		int _DisplayLength = 10;

		public int Displaylength {
			get {
				// With 0, an explicit display name's length is used first, then Name's, and if
				// both are empty 0 is returned.
				if (_DisplayLength == 0) {
					if (_DisplayName != "") {
						return _DisplayName.Length;
					} else if (Name != "") {
						return Name.Length;
					}
				}

				return _DisplayLength;
			}
			set {
				_DisplayLength = value;
			}
		}


		bool _HasIndex = false;

		public bool HasIndex {
			get {
				return _HasIndex;
			}
			set {
				_HasIndex = value;
			}
		}

		bool _Report = false;

		public bool Report {
			get {
				return _Report;
			}
			set {
				_Report = value;
			}
		}

		public byte Field_Type { get; set; }

		Fieldtype fieldType;

		public Fieldtype FieldType {
			get {
				return fieldType;
			}
			set {
				fieldType = value;
			}
		}

		public int FieldLength { get; set; }
		public string org_table { get; set; }

		string _strType = "";

		public string strType {
			get {
				return _strType;
			}
			set {
				_strType = value;
				// Maps OLE DB type names onto FieldType; DBTYPE_DATE and DBTYPE_LONGVARBINARY both
				// become Text, and any other name leaves FieldType as it was.
				if (_strType == "DBTYPE_WVARCHAR") {
					fieldType = Fieldtype.Text;
				} else if (_strType == "DBTYPE_WLONGVARCHAR") {
					fieldType = Fieldtype.Memo;
				} else if (_strType == "DBTYPE_I4") {
					fieldType = Fieldtype.Integer;
				} else if (_strType == "DBTYPE_I2") {
					fieldType = Fieldtype.Short;
				} else if (_strType == "DBTYPE_UI1") {
					fieldType = Fieldtype.Byte;                    } else if (_strType == "DBTYPE_BOOL")
				{
					fieldType = Fieldtype.Bool;
				}
				else if (_strType == "DBTYPE_R4")
				{
					fieldType = Fieldtype.Float;
				}
				else if (_strType == "DBTYPE_DATE")
				{
					fieldType = Fieldtype.Text;
				}
				else if (_strType == "DBTYPE_LONGVARBINARY")
				{
					fieldType = Fieldtype.Text;
				}
			}
		}

		bool _trim = false;

		public bool trim {
			get {
				return _trim;
			}
			set {
				_trim = value;
			}
		}


		/// <summary>
		/// Backslash-escapes NUL, quotes, control characters, Ctrl-Z and backslash for
		/// MySQL-style literals; null becomes an empty string.
		/// </summary>
		static string MySQLEscape(string str)
		{
			if (str != null) {
				return Regex.Replace (str, @"[\x00'""\b\n\r\t\cZ\\]", (match) => {
					var s = match.Value;
					switch(s)
					{
					case "\x00":
						return @"\0";
					case "\b":
						return @"\b";
					case "\n":
						return @"\n";
					case "\r":
						return @"\r";
					case "\t":
						return @"\t";
					case "\u001A":
						return @"\Z";
					default:
						return @"\"+s;
					}
				});
			}
			return  "";
		}

		/// <summary>
		/// Works like MySQLEscape except that % is matched instead of backslash, so % gets a
		/// backslash prefix and backslashes pass through unchanged; null also gives an empty
		/// string.
		/// </summary>
		static string MsSQLEscape(string str)
		{
			if (str != null) {
				return Regex.Replace (str, @"[\x00'""\b\n\r\t\cZ\%]", (match) => {
					var s = match.Value;
					switch(s)
					{
					case "\x00":
						return @"\0";
					case "\b":
						return @"\b";
					case "\n":
						return @"\n";
					case "\r":
						return @"\r";
					case "\t":
						return @"\t";
					case "\u001A":
						return @"\Z";
					default:
						return @"\"+s;
					}
				});
			}
			return  "";
		}

		public void setColorValue(string value)
		{
			Value = string.Format("\"{0}\"",value);
		}

		/// <summary>
		/// Reads the colour stored as its #RRGGBB text; an empty or unreadable value gives Color.Empty.
		/// </summary>
		public System.Drawing.Color getColorValue()
		{
			try {
				return System.Drawing.ColorTranslator.FromHtml(orgValue ?? "");
			} catch (Exception) {
				return System.Drawing.Color.Empty;
			}
		}

		public void setMyStringValue(string value)
		{
			// The raw text goes to orgValue, and _value gets a double-quoted literal escaped for
			// the dialect.
			orgValue = value;
			switch (dataBaseType) {
			case DataBaseType.MySQL:
			case DataBaseType.EmbeddedMySQL:
			case DataBaseType.MySQLClient:
				// MySQL variants use backslash escapes, so a double quote inside the text becomes
				// \" within the surrounding quotes.
				_value =string.Format("\"{0}\"",MySQLEscape(value));
				break;
			case DataBaseType.SQLite:
				// SQLite takes no backslash escapes: a double quote in the text is doubled.
				_value = string.Format ("\"{0}\"", (value ?? "").Replace ("\"","\"\""));
				break;
			case DataBaseType.MSSQL:
			case DataBaseType.Access:
			case DataBaseType.Sybase:
				_value = string.Format ("\"{0}\"", (value ?? "").Replace ("\"","\"\""));
				// Double quotes in the text are doubled before it is wrapped, and single quotes
				// after, e.g. O'Neil becomes "O''Neil".
				_value = _value.Replace ("'","''");
				break;

			// For any other dialect only orgValue changes, and _value keeps its earlier literal.
			default:
				break;
			}
				;
		}

		public void setQuotedStringValue (string value)
		{
			orgValue = value;
			// Wrapped in double quotes with no escaping, so quotes inside the text reach _value
			// unchanged.
			_value = string.Format ("\"{0}\"", value);
		}

		public void setStringValue (string value)
		{
			orgValue = value;
			// Both forms get the same raw text, with no quotes added.
			_value =value;
		}

		public void setStrIntValue (int value)
		{
			// {0,2} right-aligns to two characters and three spaces follow, e.g. 5 gives " 5   "
			// here and the same inside quotes in _value; int.Parse in getStrIntValue accepts the
			// surrounding spaces.
			orgValue = string.Format("{0,2}   ", value);
			_value = string.Format ("\"{0,2}   \"", value);
		}
		public void setIntValue(int value)
		{
			// Unquoted and right-aligned to width 2: 7 becomes " 7", while 123 stays "123".
			_value = string.Format ("{0,2}", value);
			orgValue = _value;
		}
		/// <summary>
		/// Bools are stored as 1/0 for most dialects and as true/false for Access; getBoolValue
		/// reads "1" and "true" in any case as true.
		/// </summary>
		public void setBoolValue(bool value)
		{
			switch (dataBaseType) {
			case DataBaseType.MSSQL:
			case DataBaseType.MySQL:
			case DataBaseType.SQLite:
			case DataBaseType.Sybase:
            case DataBaseType.EmbeddedMySQL:
            case DataBaseType.MySQLClient:
                if (value) {
					_value = "1";
				} else {
					_value = "0";
				}
				orgValue = _value;
				break;
			case DataBaseType.Access:
				if (value) {
					_value = "true";
				} else {
					_value = "false";
				}
				orgValue = _value;
				break;
			default:
				break;
			}
				;

		}

		public void setDateTimeValue (DateTime value, string formatStr = "dd-MM-yyyy HH.mm.ss.fff")
		{
			// getDateTimeValue must be given the same formatStr for this text to parse back.
			_value = string.Format ("\"{0}\"", value.ToString (formatStr));
			orgValue = string.Format ("{0}", value.ToString (formatStr));
		}
		public void setHexByteValue(byte value)
		{
			// Two upper-case hex digits and a space, e.g. 10 gives "0A "; getHexByteValue trims
			// this and parses it back.
			_value = string.Format("\"{0:X2} \"",value);
			orgValue = string.Format("{0:X2} ",value);
		}
		public void setHexIntValue(int value)
		{
			// Eight zero-padded hex digits, e.g. 255 gives "000000FF ".
			_value = string.Format("\"{0:X8} \"",value);
			orgValue = string.Format("{0:X8} ",value);
		}

		public void setDoubleValue(double value, string numNotation = "en-US")
		{
			CultureInfo tempInfo = new CultureInfo(numNotation);
			// N6 adds group separators and six decimals, so 1234.5 under en-US gives "1,234.500000
			// ", which getDoubleValue with the same culture reads back because double.Parse with a
			// provider accepts thousands separators.
			_value = string.Format ("\"{0} \"", value.ToString ("N6", tempInfo));
			orgValue = string.Format("{0} ",value.ToString("N6",tempInfo));
		}
		public void setShortValue(short value)
		{
			// Culture-free ToString plus a trailing space; setByteValue below does the same, and
			// the matching getters accept the whitespace.
			_value = string.Format("\"{0} \"",value.ToString() );
			orgValue = string.Format("{0} ",value.ToString());
		}
		public void setByteValue(byte value)
		{
			_value = string.Format("\"{0} \"",value.ToString() );
			orgValue = string.Format("{0} ",value.ToString());
		}

		public void setFloatValue(float value, string numNotation = "en-US")
		{
			CultureInfo tempInfo = new CultureInfo(numNotation);
			switch (dataBaseType) {
			case DataBaseType.MSSQL:
			case DataBaseType.MySQL:
			case DataBaseType.SQLite:
			case DataBaseType.Sybase:
            case DataBaseType.EmbeddedMySQL:
            case DataBaseType.MySQLClient:
                _value = string.Format("\"{0} \"",value.ToString("N6",tempInfo));
				orgValue = string.Format("{0} ",value.ToString("N6",tempInfo));
				break;
			// Access gets two decimals and no space inside the quotes, e.g. 3.14159 gives "3.14"
			// in quotes for _value and "3.14 " for orgValue.
			case DataBaseType.Access:
					string qt = "\"";
				string de = "\"";
				_value = qt + value.ToString ("N2", tempInfo) + de;
				orgValue = string.Format ("{0} ", value.ToString ("N2", tempInfo));
				break;
			default:
				break;
			}
				;
		}

		public string getStringValue()
		{
			return orgValue;
		}

		public byte getHexByteValue ()
		{
			byte val = 0;
			// An empty orgValue gives 0 without logging, while unreadable or out-of-range text is
			// logged and also gives 0.
			if (orgValue == "") {
				val = 0;
			} else {
				try{
					val = byte.Parse (orgValue.Trim (), NumberStyles.HexNumber);
				}
				catch (Exception e) {
					log.logging(Name +" " + e.Message);                    }
			}
			return val;
		}

		public int getHexIntValue ()
		{
			int val = 0;
			if (orgValue == "") {
				val = 0;
			} else {
				try{
					// Up to eight hex digits are read as a signed value, so "FFFFFFFF" parses to
					// -1.
					val = int.Parse (orgValue.Trim (), NumberStyles.HexNumber);
				}
				catch (Exception e) {
					log.logging(Name +" " + e.Message);                    }
			}
			return val;
		}


		public DateTime getDateTimeValue(string formatStr = "dd-MM-yyyy HH.mm.ss.fff")
		{
			DateTime retVal = DateTime.Now;
			// Exact parse with the invariant culture; text that doesn't match formatStr gives the
			// current time, with no exception and no log entry.
			if (DateTime.TryParseExact (orgValue.Trim (),formatStr,CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AllowWhiteSpaces ,out  retVal)) {
				return retVal;
			}
			else
			{
				return DateTime.Now;
			}
		}


		public int getStrIntValue()
		{
			int val = 0;
			if (orgValue == "") {
				val = 0;
			} else {
				try{
					// Parses decimal text; the leading and trailing spaces written by
					// setStrIntValue and setIntValue are accepted.
					val = int.Parse(orgValue);	
				}
				catch (Exception e) {
					log.logging(Name +" " + e.Message);                    }
			}
			return val;
		}
		public byte getByteValue()
		{
			byte val = 0;
			if (orgValue == "") {
				val = 0;
			} else {
				try{
					// Text above 255 or below 0 fails the parse, which is logged, and the method
					// gives 0.
					val = byte.Parse(orgValue);	
				}
				catch (Exception e) {
					log.logging(Name +" " + e.Message);                    }
			}
			return val;
		}
		public short getShortValue()
		{
			short val = 0;
			if (orgValue == "") {
				val = 0;
			} else {
				try{
					val = short.Parse(orgValue);	
				}
				catch (Exception e) {
					log.logging(Name +" " + e.Message);                    }
			}
			return val;
		}
		public int getIntValue()
		{
			int val = 0;
			if (orgValue == "") {
				val = 0;
			} else {
				try{
					val = int.Parse(orgValue);
				}
				catch (Exception e) {
					log.logging(Name +" " + e.Message);                    }
			}
			return val;
		}
		public int getEnumerableValue()
		{
			int val = 0;
			if (orgValue == "") {
				val = 0;
			} else {
				try{
					// Reads back the width-2 integer written by setEnumerableValue.
					val = int.Parse(orgValue);
				}
				catch (Exception e) {
					log.logging(Name +" " + e.Message);                    }
			}
			return val;
		}
		public bool getBoolValue()
		{
			bool val = false;
			// Anything other than "1" or "true" in any letter case gives false, including null and
			// empty text.
			if (orgValue != null) {
				if (orgValue == "1" || string.Equals (orgValue, "True", StringComparison.OrdinalIgnoreCase)) {
					val = true;
				}
			}
			return val;
		}
		public double getDoubleValue(string numberNotation = "en-US")
		{
			double val = 0.0f;
			if (orgValue == "") {
				val = 0.0f;
			} else {
				try{
					CultureInfo tempInfo = new CultureInfo (numberNotation);
					// Parsed with the named culture, so it has to match the culture given to
					// setDoubleValue; a failure is logged and gives 0.
					val = double.Parse(orgValue.Trim(),tempInfo);
				}
				catch (Exception e) {
					log.logging(Name +" " + e.Message);                    }
			}
			return val;
		}
		public float getFloatValue(string numberNotation = "en-US")
		{
			float val = 0.0f;
			if (orgValue == "") {
				val = 0.0f;
			} else {
				try{
					CultureInfo tempInfo = new CultureInfo (numberNotation);
					val = float.Parse(orgValue.Trim(),tempInfo);
				}
				catch (Exception e) {
					log.logging(Name +" " + e.Message);                    }
			}
			return val;
		}

		public void setEnumerableValue(int val)
		{
			// Stored like setIntValue, unquoted and width 2, in both forms.
			_value =  string.Format("{0,2}",val); 
			orgValue = _value;
		}

		public bool GetFieldBoolValue(PDBase pdb)
		{
			// Looks up the public property named PropertyName on pdb's runtime type; false if
			// there is none or it isn't bool.
			PropertyInfo pInfo = pdb.GetType().GetProperty(PropertyName);
			if (pInfo != null) {
				if (pInfo.PropertyType == typeof(bool)) {
					return (bool)pInfo.GetValue (pdb, null);
				}
			}
			return false;
		}

		public string GetFieldStringValue (PDBase pdb, string numberNotation = "en-US")
		{
			// Renders the property for display: double and float with two decimals and a trailing
			// space (1234.567 under en-US gives "1,234.57 "), whole numbers right-aligned to width
			// 2 plus a space, the enum member name, or Yes/No for bool; a missing property or
			// another type gives "".
			PropertyInfo pInfo = pdb.GetType().GetProperty(PropertyName);
			if (pInfo != null) {
				if (pInfo.PropertyType == typeof(string)) {
					return (string)pInfo.GetValue (pdb, null);
				}
				else if (pInfo.PropertyType == typeof(double)) {
					CultureInfo tempInfo = new CultureInfo (numberNotation);
					double val = (double)(pInfo.GetValue (pdb, null));
					string formatStr = "N2";
						return string.Format ("{0} ", val.ToString (formatStr,tempInfo));
				}
				else if (pInfo.PropertyType == typeof(int)) {
					int val = (int)(pInfo.GetValue (pdb, null));
					return string.Format ("{0,2} ",val);
				}
				else if((EnumTypeField != null) && pInfo.PropertyType == EnumTypeField)
				{
					return Enum.GetName (EnumTypeField, (int)pInfo.GetValue (pdb, null));
				}
				else if(pInfo.PropertyType == typeof(bool))
				{
					if (((bool)pInfo.GetValue (pdb, null)) == false) {
						return "No";
					}
					else {

						return "Yes";
					}
				}
				else if (pInfo.PropertyType == typeof(short)) {
					short val = (short)(pInfo.GetValue (pdb, null));
					return string.Format ("{0,2} ",val);
				}
				else if (pInfo.PropertyType == typeof(byte)) {
					byte val = (byte)(pInfo.GetValue (pdb, null));
					return string.Format ("{0,2} ",val);
				}
				else if (pInfo.PropertyType == typeof(float)) {
					CultureInfo tempInfo = new CultureInfo (numberNotation);
					float val = (float)(pInfo.GetValue (pdb, null));
					string formatStr = "N2";
					return string.Format ("{0} ", val.ToString (formatStr,tempInfo));
				}
				else {
					return "";
				}
			}
			return "";
		}

		public double GetFieldValue (PDBase pdb, string numNotation = "en-US")
		{
			// Returns the property as a double for double, int and EnumTypeField properties,
			// taking an enum through its int value; any other type gives 0.
			if (pdb.GetType ().GetProperty (PropertyName).PropertyType == typeof(double)) {
				CultureInfo tempInfo = new CultureInfo (numNotation);
				double val = (double)(pdb.GetType ().GetProperty (PropertyName).GetValue (pdb, null));
				return val;
			} else if (pdb.GetType ().GetProperty (PropertyName).PropertyType == typeof(int)) {
				int val = (int)(pdb.GetType ().GetProperty (PropertyName).GetValue (pdb, null));
				return val;
			} else if((EnumTypeField != null) && pdb.GetType().GetProperty(PropertyName).PropertyType == EnumTypeField)
			{
				int val = (int)(pdb.GetType ().GetProperty (PropertyName).GetValue (pdb, null));
				return val;
			}
			else
				return 0;
		}

		public bool setFieldStrValue(PDBase pdb, string val, string numNotation = "en-US")
		{
			CultureInfo tempInfo = new CultureInfo (numNotation);
			bool retVal = false;
			// The parse is chosen by FieldType, not by the property's type, so the two must agree
			// or reflection's SetValue throws, and parse errors also propagate; true comes back
			// for each handled FieldType and false for others such as Bool or Enumerable.
			switch (FieldType) {
			case Fieldtype.Text:
			case Fieldtype.Varchar:
			case Fieldtype.Memo:
				pdb.GetType ().GetProperty (PropertyName).SetValue (pdb, val);
				retVal = true;
				break;
			case Fieldtype.Integer:
				pdb.GetType ().GetProperty (PropertyName).SetValue (pdb, int.Parse(val,tempInfo));
				retVal = true;
				break;
			case Fieldtype.Short:
				pdb.GetType ().GetProperty (PropertyName).SetValue (pdb, short.Parse(val,tempInfo));
				retVal = true;
				break;
			case Fieldtype.Byte:
				pdb.GetType ().GetProperty (PropertyName).SetValue (pdb, byte.Parse(val,tempInfo));
				retVal = true;
				break;
			case Fieldtype.Double:
				double result = double.Parse (val,tempInfo);
				pdb.GetType ().GetProperty (PropertyName).SetValue (pdb, double.Parse(val,tempInfo));
				retVal = true;
				break;
			case Fieldtype.Float:
				float result2 = float.Parse (val,tempInfo);
				pdb.GetType ().GetProperty (PropertyName).SetValue (pdb, float.Parse(val,tempInfo));
				retVal = true;
				break;
			case Fieldtype.HexByte:
			case Fieldtype.HexInt:
				// Hex text is parsed to the property's own width, e.g. "1A" becomes 26; a property
				// of another type is left unset, yet true is still returned.
				if (pdb.GetType ().GetProperty (PropertyName).PropertyType == typeof(byte)) {
					pdb.GetType ().GetProperty (PropertyName).SetValue (pdb, byte.Parse (val.Trim (), NumberStyles.HexNumber));
				} else if (pdb.GetType ().GetProperty (PropertyName).PropertyType == typeof(int)) {
					pdb.GetType ().GetProperty (PropertyName).SetValue (pdb, int.Parse (val.Trim (), NumberStyles.HexNumber));
				}  else if (pdb.GetType ().GetProperty (PropertyName).PropertyType == typeof(long)) {
					pdb.GetType ().GetProperty (PropertyName).SetValue (pdb, long.Parse (val.Trim (), NumberStyles.HexNumber));
				} 
				retVal = true;
				break;
			}
			return retVal;
		}

		public bool setFieldBoolValue(PDBase pdb, bool val)
		{
			bool retVal = false;
			// Writes only when FieldType is Bool and reports whether it did.
			switch (FieldType) {
			case Fieldtype.Bool:
				pdb.GetType ().GetProperty (PropertyName).SetValue (pdb,val);
				retVal = true;
				break;
			}
			return retVal;
		}

		public void setFieldEnumValue(PDBase pDBase, int p)
		{
			// The raw int goes to SetValue only when EnumTypeField is set and FieldType is
			// Enumerable; otherwise nothing happens.
			if (EnumTypeField != null) {
				if (FieldType == Fieldtype.Enumerable) {
					pDBase.GetType ().GetProperty (PropertyName).SetValue (pDBase, p);
				}
			}
		}
	}
}
