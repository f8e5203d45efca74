/*
 * Checks the turbo data model and the database layer under it on the shared fixture. It covers
 * loading the actuator list and the CAN library, saving and reloading records, decoding and
 * encoding CAN signals, XML export and import, and literal quoting per dialect. It also checks
 * tables made by the mappers and the lever check. Golden gives the tests the golden unit, and
 * Reload reads an actuator anew from the database. Some tests put shared records or signal
 * settings back in finally blocks, and the tests that need empty tables create a database of their
 * own on the same server and drop it afterwards.
 */
using System.Linq;
using Xunit;

namespace Programmer.Tests
{
	[Collection("Database")]
	public class DataLayerTests
	{
		private readonly DatabaseFixture db;

		public DataLayerTests(DatabaseFixture fixture)
		{
			db = fixture;
		}

		private TurboActObjects.TurboAct Golden()
		{
			// Single throws unless exactly one actuator of TURBOACTLST is marked GoldenUnit.
			return db.Data.GetCoupledParameterByOpcode("TURBOACTLST").ParameterList.pdBaseList.Cast<TurboActObjects.TurboAct>().Single(a => a.GoldenUnit);
		}

		/// <summary>
		/// The actuator as the database keeps it, read anew.
		/// </summary>
		internal static TurboActObjects.TurboAct Reload(Base.DataBase database, TurboActObjects.TurboAct act)
		{
			// A new object with its own DMTurboAct on the given database and only the id copied,
			// so load reads every other value from the table rather than from act.
			var copy = new TurboActObjects.TurboAct();
			copy.DmObject = new TurboActObjects.DMTurboAct(database);
			copy.Id.Id = act.Id.strId;
			copy.load();
			return copy;
		}

		[Fact]
		public void OpensTurboAndLoadsTheTurboDataModel()
		{
			Assert.True(db.Database.Opened);
			var actuators = db.Data.GetCoupledParameterByOpcode("TURBOACTLST").ParameterList.pdBaseList.Cast<TurboActObjects.TurboAct>().ToList();
			// The fixture's data holds two actuators, and exactly one of them is the golden unit.
			Assert.Equal(2, actuators.Count);
			Assert.Single(actuators, a => a.GoldenUnit);
			foreach (string code in new[] { "TURBOANGLE", "DUTYCYCLE", "TEMP", "EXTRADC" })
				Assert.NotNull(db.Data.GetCanLibRecByCode(code));
			foreach (string code in new[] { "TURBOANGLE", "CABLEID1", "CABLEID2", "TURBOSND", "TTT", "TURBOTRQLST" })
				Assert.NotNull(db.Data.GetCoupledParameterByOpcode(code));
		}

		[Fact]
		public void ChangedActuatorIsSavedAndReadBack()
		{
			var act = Golden();
			act.PwmFrequency = 155;
			act.CloseAngle = 13.5;
			// The percent sign, backslash and single quotes must come back from the database as
			// written.
			act.Gnummer = @"50% \ 'x'";
			act.Save();

			var copy = Reload(db.Database, act);
			Assert.Equal(155, copy.PwmFrequency);
			Assert.Equal(13.5, copy.CloseAngle);
			Assert.True(copy.GoldenUnit);
			Assert.Equal(act.Gnummer, copy.Gnummer);
		}

		[Fact]
		public void CanSignalIsDecodedIntoItsParameterInBothByteOrders()
		{
			var angle = db.Data.GetCanLibRecByCode("TURBOANGLE");
			var msg = new Diagnose.CanMess();
			msg.CanId = angle.CanId;
			msg.DataLength = 8;
			msg.Data[0] = 0x34;
			msg.Data[1] = 0x12;

			// TURBOANGLE: 16 bits from byte 0, times 0.1; the message carries TEMP and EXTRADC too.
			var updated = db.Data.UpdateAlloutputLibraryItemsAssociatedWith(msg);
			Assert.Equal(3, updated.Count);
			Assert.Equal("466", angle.parameter.CurrentValue);

			// Endianness 2 reads the same bytes as 0x3412 = 13330, giving 1333, while OldValue
			// keeps the earlier 466.
			angle.Endianness = 2;
			try
			{
				angle.Process(msg, false);
				Assert.Equal("1333", angle.parameter.CurrentValue);
				Assert.Equal("466", angle.parameter.OldValue);
			}
			finally
			{
				// Restored because the library record belongs to the fixture, and later tests
				// decode with it.
				angle.Endianness = 1;
			}
		}

		[Fact]
		public void CanParameterValueIsPutIntoItsMessage()
		{
			// DUTYCYCLE: 8 bits at byte 0 of the actuator's request id, fed by parameter TURBOSND.
			var duty = db.Data.GetCanLibRecByCode("DUTYCYCLE");
			// Setting the feeding parameter writes its value into byte 0 of the record's message.
			db.Data.GetCoupledParameterByOpcode("TURBOSND").Value = 42;
			Assert.Equal(42, duty.canmessage.AlterData[0]);
			// Changing the record's id moves its message to that id.
			duty.CanId = 0x310;
			Assert.Equal(0x310, duty.canmessage.CanId);
		}

		[Fact]
		public void ExportedListItemImportsAsANewRecord()
		{
			var act = Golden();
			var serializer = new XmlSerialiser.XmlObjectSerializer();
			// The golden unit is serialized and then deserialized into the same list, which saves
			// it as a record of its own with the same name and PWM frequency.
			var doc = serializer.SerializePdb(act, null, true);

			var list = db.Data.GetCoupledParameterByOpcode("TURBOACTLST").ParameterList;
			var imported = (TurboActObjects.TurboAct)serializer.Deserialize(doc, false, list, true);
			Assert.True(imported.Saved);
			Assert.Equal("", imported.Id.strId);
			Assert.Equal(act.Name, imported.Name);
			Assert.Equal(act.PwmFrequency, imported.PwmFrequency);
		}

		[Fact]
		public void TextWithAQuoteStaysOneLiteralInTheOtherDialectsAndAnAccessTrueReadsBack()
		{
			foreach (var type in new[] { Base.DataBaseType.SQLite, Base.DataBaseType.MSSQL, Base.DataBaseType.Access, Base.DataBaseType.Sybase })
			{
				var field = new Base.BField { dataBaseType = type };
				field.setMyStringValue("12\" pipe");
				// In each of the four dialects the inner quote is doubled and the whole value is
				// wrapped in double quotes, so 12" pipe becomes "12"" pipe".
				Assert.Equal("\"12\"\" pipe\"", field.Value);
			}
			var flag = new Base.BField { dataBaseType = Base.DataBaseType.Access };
			flag.setBoolValue(true);
			Assert.True(flag.getBoolValue());
		}

		[Fact]
		public void TablesMadeByTheMappersInANewDatabaseHoldWhatTheyStore()
		{
			// A separate database on the same embedded server, dropped in finally, so the mappers'
			// CreateTable runs where no tables exist yet.
			db.Connection.Execsql("CREATE DATABASE IF NOT EXISTS tablecreate");
			Base.DataBase fresh = DatabaseFixture.Client(db.DataFolder);
			Assert.True(fresh.Open("tablecreate", "localhost", "dbacu", ""));
			try
			{
				// A parameter's fields come back in their tab order.
				Assert.True(new Diagnose.DMListField(fresh, false).CreateTable());
				var pm = new Diagnose.Parameter { DmObject = new Diagnose.DMParameter(fresh) };
				pm.Id.Id = System.Guid.NewGuid().ToString("N");
				foreach (var name in new[] { "Second", "First" })
				{
					var field = new Diagnose.ListField { DmObject = new Diagnose.DMListField(fresh, false), ParameterId = pm.Id.strId, PropName = name };
					// Saved in the order Second, First but with tab orders 2 and 1, so
					// GetFieldTableList(true) must sort by tab order and not by save order.
					field.TabOrder = name == "First" ? 1 : 2;
					field.Save();
				}
				Assert.Equal(new[] { "First", "Second" }, pm.GetFieldTableList(true).Cast<Diagnose.ListField>().Select(f => f.PropName));

				// A bench keeps its settings.
				Assert.True(new TurboActObjects.DMTurboTester(fresh).CreateTable());
				var bench = new TurboActObjects.TurboTester { DmObject = new TurboActObjects.DMTurboTester(fresh), Name = "Bench 1", CANbusSpeed = 500, UnitTest = true };
				bench.Save();
				var copy = new TurboActObjects.TurboTester { DmObject = new TurboActObjects.DMTurboTester(fresh) };
				copy.Id.Id = bench.Id.strId;
				copy.load();
				// Reloading by id alone shows that the name, the CAN speed and the UnitTest flag
				// were stored.
				Assert.Equal(new object[] { "Bench 1", 500, true }, new object[] { copy.Name, copy.CANbusSpeed, copy.UnitTest });
			}
			finally
			{
				db.Connection.Execsql("DROP DATABASE tablecreate");
			}
		}

		[Fact]
		public void ActuatorListIsWrittenAsXml()
		{
			string file = System.IO.Path.GetTempFileName();
			db.Data.GetCoupledParameterByOpcode("TURBOACTLST").ParameterList.SerializeList(file);
			string xml = System.IO.File.ReadAllText(file);
			System.IO.File.Delete(file);
			Assert.Contains("<Name>Golden unit</Name>", xml);
			Assert.Contains("<Name>Actuator 1</Name>", xml);
		}

		[Fact]
		public void AFailedLeverCheckKeepsItsReasonWhenTheOtherChecksPass()
		{
			var list = db.Data.GetCoupledParameterByOpcode("TURBOACTLST").ParameterList;
			var act = list.pdBaseList.Cast<TurboActObjects.TurboAct>().Single(a => a.Name == "Actuator 1");
			list.SelectedItem = act;
			// LeverAngle 31.5 lies 1.5 from GLeverAngle 30.0, more than the tolerance of 1.0.
			act.GLeverAngle = 30.0;
			act.LeverAngle = 31.5;
			act.LeverAngleTol = 1.0;
			try
			{
				list.UpdateDetailList();
				Assert.False(act.TestOK);
				Assert.StartsWith("Lever angle is out of range!", act.TestResult);
			}
			finally
			{
				// Puts the values back and saves, since the actuator is shared with the other
				// tests.
				act.LeverAngleTol = 0;
				act.LeverAngle = 30.0;
				act.Save();
			}
		}

		[Fact]
		public void QueryOnAMissingTableGivesNoRows()
		{
			var query = db.Database.GetNewQuery();
			query.sqlText = "select * from dbnotthere";
			// Open reports false for the missing table, and the query then stands at end of file.
			Assert.False(query.Open());
			Assert.True(query.Eof());
		}
	}
}
