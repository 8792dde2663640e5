using System;
using System.Runtime.InteropServices;
using Drarivan.Common;

namespace Drarivan.Loader.Net
{
	/// <summary>
	/// Summary description for WorkerCleanUp.
	/// </summary>
	internal class WorkerCleanUp
	{
		public static IntPtr hWorkerLib = new IntPtr(0);
		public static String strFilePath;

		// The dll that is attempted to be unloaded is WORKERDLLNAME.SSM
		[DllImport(WorkerName.workerDLL,EntryPoint="WorkerCanDestroy")]
		internal static extern bool WorkerCanDestroy();

		[DllImport("kernel32.dll",EntryPoint = "FreeLibrary", 
			 SetLastError=true)]
		    private static extern bool FreeLibrary(IntPtr hModule);

		/// <summary>
		/// This field holds a delegate but is not the one subscribed. Initialize attaches a new
		/// handler each time it is called.
		/// </summary>
		private static EventHandler eventH = new EventHandler(ProcessExitHandler);

		public static bool WorkerLoaded()
		{
			return WorkerCleanUp.hWorkerLib != new IntPtr(0);
		}

		/// <summary>
		/// Final Cleanup - part of the singleton/refcounting cleanup
		/// </summary>
		public static void ProcessExitHandler(object sender, System.EventArgs e)
		{
			// If any memory that our dll allocated is freed after we unload the dll -> AV.
			// So lets give pending finalizers a chance to run first.

			System.GC.Collect(); 
			System.GC.WaitForPendingFinalizers();

			if(hWorkerLib != new IntPtr(0) )
			{
				if (WorkerCanDestroy())
				{
					bool bFreed = false;

					// FreeLibrary is repeated until it fails, which drops every load reference
					// this process holds on the module.
					do
					{
						bFreed = FreeLibrary(hWorkerLib);
					}
					while ( bFreed );

					hWorkerLib = new IntPtr(0);
				}
			}
            
			try 
			{
				// The file is deleted only if the library was actually freed. A handle still
				// loaded keeps the file locked, and delete errors are ignored.
				if( strFilePath != null && hWorkerLib == new IntPtr(0) && strFilePath.Length > 0 )
					System.IO.File.Delete( strFilePath );
			}
			catch( System.IO.IOException )
			{
			}
			catch( System.UnauthorizedAccessException )
			{
			}
		}

		/// <summary>
		/// Sets up WorkerCleanUp Process
		/// </summary>
		public static void Initialize (string FilePath, IntPtr WorkerLib )
		{            
			strFilePath = FilePath;
			hWorkerLib = WorkerLib;
            
			try
			{
				AppDomain.CurrentDomain.ProcessExit += new EventHandler(ProcessExitHandler);
			}
			catch
			{
			}
		}

	}
}
