/*
 * Runs one database schema job described by a settings file whose path is the first command-line
 * argument. The file is read as UTF-8 and deserialized through WorkerManager, and its Type picks a
 * TestSchima call, each preceded by InitTests.Init(null). Any exception is printed to standard
 * error and turned into a nonzero exit code.
 */
namespace ALRIMEX.Worker.DbSchema {

	using System;
	using System.IO;
	using System.Text;

	using MiroLin.Tech.BL.Worker;
	using Presentation.Test;

	internal static class Program {

		public static int Main(string[] args) {
			// Without a settings path nothing can be loaded, so the process exits with 1 before
			// touching the file system.
			if(args.Length == 0) {
				Console.Error.WriteLine("This process doesn't work in standalone mode");
				return 1;
			}
			int retCode;
			try {
				var settingsFileName = args[0];
				var bytes = File.ReadAllBytes(settingsFileName);
				var str = Encoding.UTF8.GetString(bytes);
				var dbSchemaWorkerData = WorkerManager.DeserializeData<DbSchemaWorkerData>(str);
				// A Type that matches none of the cases runs nothing and still exits with 0.
				switch(dbSchemaWorkerData.Type) {
					case DbSchemaWorkerDataType.ReCreateTestDB:
						InitTests.Init(null);
						// ReCreateEmptyDB below makes the same call with its first two flags set
						// to true instead.
						TestSchima.ReCreateTestDB(false, false, false, "en-US");
						break;
					case DbSchemaWorkerDataType.ReCreateEmptyDB:
						InitTests.Init(null);
						TestSchima.ReCreateTestDB(true, true, false, "en-US");
						break;
					case DbSchemaWorkerDataType.ReCreateUITestDB:
						InitTests.Init(null);
						TestSchima.ReCreateUITestDB(false);
						break;
					case DbSchemaWorkerDataType.CreateSchema:
						InitTests.Init(null);
						TestSchima.OnCreateAction(dbSchemaWorkerData.ConnectionString, dbSchemaWorkerData.LocaleForDataInit);
						break;
					case DbSchemaWorkerDataType.UpdateSchema:
						InitTests.Init(null);
						TestSchima.OnUpdateAction(dbSchemaWorkerData.ConnectionString, dbSchemaWorkerData.LocaleForDataInit,
							dbSchemaWorkerData.IdRangeExceedThreshold);
						break;
				}
				retCode = 0;
			} catch(Exception ex) {
				Console.Error.WriteLine(ex.Message);
				// The exception's HResult becomes the exit code, with 1 as the fallback, so a
				// failure never exits with 0 (where exit codes keep only their low byte, as on Linux, too).
				retCode = (ex.HResult & 0xFF) != 0 ? ex.HResult : 1;
			}
			return retCode;
		}

	}

}
