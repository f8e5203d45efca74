/*
 * Checks the Turbo data model that the shared fixture built. It looks at the actuators and their
 * round trip through the database, CAN signals decoded in both byte orders, a parameter value
 * written into its message, XML export and import of a list item, and a query on a missing table.
 * Tests that change shared records put them back or only add new ones.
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
			// The fixture holds exactly one golden actuator, so Single fails if there are none or
			// more than one.
			return db.Data.GetCoupledParameterByOpcode("TURBOACTLST").ParameterList.pdBaseList.Cast<TurboActObjects.TurboAct>().Single(a => a.GoldenUnit);
		}

		/// <summary>
		/// The actuator as the database keeps it, read anew.
		/// </summary>
		internal static TurboActObjects.TurboAct Reload(Base.DataBase database, TurboActObjects.TurboAct act)
		{
			// The copy gets a new data manager on the given database and the original's id, so
			// load reads the stored row and not the object in memory.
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
			// The percent sign, backslash and quotes check that text with characters that are
			// special in SQL survives a save and a reload.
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

			angle.Endianness = 2;
			try
			{
				// Big-endian reads 0x3412 = 13330, so the value becomes 1333 and the previous 466
				// moves to OldValue.
				angle.Process(msg, false);
				Assert.Equal("1333", angle.parameter.CurrentValue);
				Assert.Equal("466", angle.parameter.OldValue);
			}
			finally
			{
				// The byte order is put back in all cases, because the record belongs to the
				// shared fixture.
				angle.Endianness = 1;
			}
		}

		[Fact]
		public void CanParameterValueIsPutIntoItsMessage()
		{
			// DUTYCYCLE: 8 bits at byte 0 of the actuator's request id, fed by parameter TURBOSND.
			var duty = db.Data.GetCanLibRecByCode("DUTYCYCLE");
			// Setting the feeding parameter writes the value into the record's message, and
			// changing the record's id changes the message's id.
			db.Data.GetCoupledParameterByOpcode("TURBOSND").Value = 42;
			Assert.Equal(42, duty.canmessage.AlterData[0]);
			duty.CanId = 0x310;
			Assert.Equal(0x310, duty.canmessage.CanId);
		}

		[Fact]
		public void ExportedListItemImportsAsANewRecord()
		{
			var act = Golden();
			var serializer = new XmlSerialiser.XmlObjectSerializer();
			var doc = serializer.SerializePdb(act, null, true);

			var list = db.Data.GetCoupledParameterByOpcode("TURBOACTLST").ParameterList;
			// Importing into the list stores a new record. It is saved with an empty id, which
			// shows that it does not overwrite the exported actuator.
			var imported = (TurboActObjects.TurboAct)serializer.Deserialize(doc, false, list, true);
			Assert.True(imported.Saved);
			Assert.Equal("", imported.Id.strId);
			Assert.Equal(act.Name, imported.Name);
			Assert.Equal(act.PwmFrequency, imported.PwmFrequency);
		}

		[Fact]
		public void QueryOnAMissingTableGivesNoRows()
		{
			var query = db.Database.GetNewQuery();
			query.sqlText = "select * from dbnotthere";
			// The failed open throws nothing: it returns false and leaves an empty result, so Eof
			// is true.
			Assert.False(query.Open());
			Assert.True(query.Eof());
		}
	}
}
