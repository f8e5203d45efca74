using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Xunit;
using Xunit.Sdk;

// Forms, the adapters' virtual bus and the one embedded server are shared by the whole run:
// test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: Programmer.Tests.KnownToTheServer]

namespace Programmer.Tests
{
	/// <summary>
	/// One embedded MySQL server per test run (it cannot start twice in a process), on a copy of
	/// the data folder the build put beside the program, opened as Form1 does it: MySqlDatabase
	/// on EmbeddedMysql, database Turbo. Data is the turbo data model on it, built as the
	/// DataBaseControl builds it (InitTurboActData, CreateListst).
	/// </summary>
	public class DatabaseFixture : IDisposable
	{
		public string DataFolder { get; private set; }
		public Base.Connection Connection { get; private set; }
		public Base.DataBase Database { get; private set; }
		public InitDatabase.GeneralParameterlist Parameterlist { get; private set; }
		public TurboActObjects.InitTurboActData Data { get; private set; }

		/// <summary>
		/// Set once the server runs, for the life of the test run.
		/// </summary>
		public static bool Started { get; private set; }

		public DatabaseFixture()
		{
			string built = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "mysqlembeddeddata");
			DataFolder = Path.Combine(Path.GetTempPath(), "turbo-tests-" + Guid.NewGuid().ToString("N"));
			CopyFolder(built, DataFolder);
			// The server reads its option file (my.cnf, shipped in the data folder) from MYSQL_HOME.
			Environment.SetEnvironmentVariable("MYSQL_HOME", DataFolder);
			// Mono's file dialogs open on the desktop folder when the folder they last showed is
			// gone, and without one they wait on an error box: the tests' desktop is the data folder.
			Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", DataFolder);

			Database = Client(DataFolder);
			Connection = Database.connection;
			Database.Open("Turbo", "localhost", "dbacu", "");

			Parameterlist = new InitDatabase.GeneralParameterlist();
			Data = new TurboActObjects.InitTurboActData();
			Data.CoupledParameterList = Parameterlist.CoupledParameterList;
			Data.DatamanagersList = Parameterlist.Datamanagers;
			Data.Database = Database;
			Data.CreateListst(null, "all");
			Started = true;
		}

		/// <summary>
		/// A new client of the embedded server on the data folder, not yet open. The Mysql classes
		/// are internal to the program; they are made as Form1 makes them.
		/// </summary>
		internal static Base.DataBase Client(string dataFolder)
		{
			var program = typeof(Base.DataBase).Assembly;
			Base.Connection connection = (Base.Connection)Activator.CreateInstance(program.GetType("Mysql.EmbeddedMysql"), dataFolder);
			return (Base.DataBase)Activator.CreateInstance(program.GetType("Mysql.MySqlDatabase"), connection);
		}

		/// <summary>
		/// The embedded library must know every thread that uses it; the program does its work on
		/// the window's thread, but xunit runs tests and disposes fixtures on pool threads, so
		/// KnownToTheServer calls this before each test, and Dispose before it closes the connection.
		/// </summary>
		[DllImport("mysqlembeddeddata\\libmysqld.dll")]
		public static extern bool mysql_thread_init();

		public static void CopyFolder(string from, string to)
		{
			Directory.CreateDirectory(to);
			foreach (string file in Directory.GetFiles(from))
				File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
			foreach (string dir in Directory.GetDirectories(from))
				CopyFolder(dir, Path.Combine(to, Path.GetFileName(dir)));
		}

		public void Dispose()
		{
			mysql_thread_init();
			Database.close();
			Directory.Delete(DataFolder, true);
		}
	}

	/// <summary>
	/// xunit runs each test on a pool thread, and a query on the fixture's connection from a
	/// thread the library does not know ends the run (SIGSEGV): every test after the server's start
	/// first makes its thread known.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly)]
	public class KnownToTheServerAttribute : BeforeAfterTestAttribute
	{
		public override void Before(MethodInfo methodUnderTest)
		{
			if (DatabaseFixture.Started)
				DatabaseFixture.mysql_thread_init();
		}
	}

	[CollectionDefinition("Database")]
	public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
	{
	}
}
