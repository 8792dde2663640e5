using System;
using System.Threading;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Globalization;

namespace Drarivan.Loader.Net
{
	/// <summary>
	/// Extracts the native worker library from an embedded resource, which may be packed in SSM
	/// form, into a per-install folder and loads it. The state is static and shared by every
	/// instance, guarded by a reference count.
	/// </summary>
	internal class WorkerLoader
	{
	/// <summary>
	/// S S M H E A D
	/// </summary>
	/// <remarks>
	/// S S M  H E A D E R
	///
	///  Every packed SSM file begins with the following 24 byte header
	/// </remarks>
	[CLSCompliant(false)]
	private struct _SSMHEAD
	{
		/// <summary>System signature</summary>
		public UInt32		Sig;
		/// <summary>Module name</summary>
		public Byte[]		Name;
		/// <summary>Packed date</summary>
		public UInt16		Date;
		/// <summary>Packed time</summary>
		public UInt16		Time;
		/// <summary>Unpacked file size</summary>
		public UInt32		UPSize;
		/// <summary>64k window size</summary>
		public Int32		WinSize;

		public _SSMHEAD(Int32 iNameSize)
		{
			Name = new Byte[iNameSize];
			Sig = 0;
			Date = 0;
			Time = 0;
			UPSize = 0;
			WinSize = 0;
		}
	}

		private const Int32	_SSMHEAD_SIZEOF_NAME = 12;	// Size of name portion of _SSMHEAD
		/// <summary>
		/// These are the three bytes 'S','S','M' read as a little-endian UInt32 with a zero high
		/// byte. The first four bytes of the resource must equal this value for it to be treated as
		/// packed.
		/// </summary>
		private const UInt32 _SSM_SIGNATURE	= 0x4D5353; // SSM

		private static Byte[] SSMInverseFreq = new Byte[256] {
		/* 0 */ 0x00,0xFF,0x8B,0x01,0x45,0x03,0x80,0xE8,0x02,0x66,0x89,0x08,0x26,0x04,0x67,0x05,
		/* 1 */ 0x83,0x77,0x10,0x50,0xC3,0xCD,0x0A,0x76,0x0F,0xCB,0x06,0x90,0x0C,0xC0,0x0B,0xEB,
		/* 2 */ 0x85,0xB7,0xE9,0xA1,0x55,0x47,0xC7,0x14,0x75,0xF0,0x74,0x46,0x09,0x20,0x18,0x88,
		/* 3 */ 0x07,0x4C,0x56,0xEC,0x8A,0x8D,0xC4,0xC1,0x1C,0x5E,0x31,0xE0,0x0E,0xB8,0xF8,0x3B,
		/* 4 */ 0x40,0x3F,0xFE,0xD0,0xC2,0x72,0x7D,0x81,0x44,0x52,0x6A,0xB6,0x24,0xE4,0x57,0xD8,
		/* 5 */ 0x1F,0x0D,0x5D,0x1E,0x8E,0x5F,0x16,0xFC,0x34,0xE5,0x11,0xA0,0xD2,0x30,0xFA,0x33,
		/* 6 */ 0x12,0xC8,0x8C,0x65,0x94,0x2B,0xC6,0x7E,0x53,0xDC,0x32,0x35,0x1A,0x64,0x15,0x19,
		/* 7 */ 0x7C,0x38,0x4E,0xF4,0xB0,0x51,0xD3,0x73,0x5B,0xA3,0x29,0x28,0x4D,0x3D,0x82,0x58,
		/* 8 */ 0xF6,0xC9,0xCA,0x36,0x2C,0x39,0x78,0xF7,0xE2,0x84,0xD1,0x70,0x5A,0x13,0x68,0xD4,
		/* 9 */ 0xFB,0x9A,0x6C,0xF3,0xBD,0x21,0xCC,0xB4,0x69,0x3E,0x2E,0x60,0x42,0x3C,0x98,0x6E,
		/* A */ 0x1D,0x54,0xB3,0xA4,0xDB,0x25,0xB2,0xA5,0x6F,0x2D,0xE1,0x61,0x49,0x95,0x5C,0x59,
		/* B */ 0x6D,0xEA,0xF2,0x17,0xD6,0xBC,0x4A,0xA8,0xDA,0xEF,0x3A,0x37,0xFD,0x22,0x86,0x2A,
		/* C */ 0x41,0x63,0x7B,0x9C,0xEE,0xF9,0x48,0x7F,0x92,0x43,0xE3,0x6B,0x7A,0xB9,0xBA,0x62,
		/* D */ 0xE6,0x79,0x4F,0xF1,0xD9,0x2F,0xDE,0xA7,0xBF,0x4B,0xF5,0xCE,0x71,0xD7,0xED,0x96,
		/* E */ 0xAE,0xAC,0xA2,0x9D,0xCF,0xC5,0x1B,0xAF,0xAA,0xBE,0xB1,0x87,0xB5,0xBB,0xDF,0xA6,
		/* F */ 0x99,0x91,0x27,0xE7,0xDD,0x9E,0x23,0xA9,0x93,0xAD,0x8F,0xD5,0x9B,0x9F,0xAB,0x97};

		public enum Platform
		{
			X86,
			X64,
			Unknown
		};

		[StructLayout(LayoutKind.Sequential)]
		public struct SYSTEM_INFO 
		{
			public ushort processorArchitecture;
			ushort reserved;
			public uint pageSize;
			public IntPtr minimumApplicationAddress;
			public IntPtr maximumApplicationAddress;
			public IntPtr activeProcessorMask;
			public uint numberOfProcessors;
			public uint processorType;
			public uint allocationGranularity;
			public ushort processorLevel;
			public ushort processorRevision;
		}

		internal const ushort PROCESSOR_ARCHITECTURE_INTEL = 0;
		internal const ushort PROCESSOR_ARCHITECTURE_AMD64 = 9;
		internal const ushort PROCESSOR_ARCHITECTURE_X86_WIN64 = 10;
		internal const ushort PROCESSOR_ARCHITECTURE_UNKNOWN = 0xFFFF;

		private const UInt32 MAX_PATH_AND_FILENAME = 516; // Max length of path plus file name.

		private static String m_strWorkerLibNameAndPath;

		[DllImport("kernel32.dll")]
		private static extern IntPtr LoadLibrary(string strDllName);
		[DllImport("kernel32.dll")]
		private static extern UInt32 GetLongPathName(string strShortPath, [Out]StringBuilder sbLongPath, UInt32 nBufferLength);
		[DllImport("kernel32.dll")]
		private static extern UInt32 GetSystemDirectory([Out]StringBuilder sbSystemDir, UInt32 nBufferLength);
		[DllImport("kernel32.dll")]
		private static extern UInt32 GetWindowsDirectory([Out]StringBuilder sbWindowsDir, UInt32 nBufferLength);
		[DllImport("kernel32.dll")]
		private static extern UInt32 GetPrivateProfileString(String strSectionName, String strKeyName, String strDefaulValue, [Out]StringBuilder sbValue, UInt32 dwValueSize, String strIniName);
		[DllImport("kernel32.dll")]
		private static extern UInt32 GetModuleFileName(IntPtr hModule, [Out]StringBuilder sbModuleFilename, UInt32 dwFilenameSize);
		[DllImport("kernel32.dll")]
		internal static extern void GetNativeSystemInfo(ref SYSTEM_INFO lpSystemInfo);

		private static IntPtr m_hWorkerLib = new IntPtr(0);
		private static bool m_bInitialized = false;
		private static Int32 m_iRefCount = 0;
		private static Int32 m_iReadWriteBufferSize = 512000;

		internal WorkerLoader()
		{
		}

		/// <summary>
		/// WorkerLoaderRefCount returns the reference count of the Worker Loader.
		/// </summary>
		internal Int32 WorkerLoaderRefCount()
		{
			return m_iRefCount;
		}

		internal static bool CheckSupportedPlatform()
		{
			return CheckSupportedPlatform(true);
		}

		internal static bool CheckSupportedPlatform(bool bThrowException)
		{
			// Windows 2000 is accepted without asking for the native processor architecture.
			if (Environment.OSVersion.Version.Major == 5 && Environment.OSVersion.Version.Minor == 0)
			{
				// Win2k
				return true;
			}

			WorkerLoader.SYSTEM_INFO info = new SYSTEM_INFO();
			GetNativeSystemInfo(ref info);
			// Only x86 and x64 are accepted. Any other architecture, including x86 on Win64 as
			// reported natively, is rejected.
			switch(info.processorArchitecture)
			{
				case PROCESSOR_ARCHITECTURE_INTEL:
					return true;
				case PROCESSOR_ARCHITECTURE_AMD64:
					return true;
				default:
					if(bThrowException)
					{
						Assembly assembly = Assembly.GetExecutingAssembly();
						AssemblyName an = assembly.GetName();
						string strError = "The " + an.Name + " component does not support this environment." + info.processorArchitecture.ToString();
						throw new PlatformNotSupportedException(strError);
					}
					return false;
			}			
		}

		/// <summary>
		/// WorkerLoaderInitialize sets up the WorkerLoader to load its Worker.
		/// </summary>
		internal bool WorkerLoaderInitialize(String strWorkerDllName, String strGUID, String strResourceName)
		{
			// Locking on the type serialises first-time extraction across all instances and
			// threads, so only one thread writes and loads the file.
			lock(typeof(WorkerLoader))
			{
				CheckSupportedPlatform();

				// Only the first caller extracts. Later callers just add to the count and get back
				// the flag set by that first run. A first run that throws gives its count back, so
				// the next caller extracts again.
				m_iRefCount++;
				if (m_iRefCount == 1)
				{
					StringBuilder sb = new StringBuilder((Int32)MAX_PATH_AND_FILENAME);
					GetSystemDirectory(sb, MAX_PATH_AND_FILENAME);
					String str = new String(Path.DirectorySeparatorChar, 1);
					if (!(sb.ToString().EndsWith(str)))
					{
						sb.Append(str);
					}
					// If this marker file exists in the system directory, extraction and loading
					// are skipped, and m_bInitialized stays false.
					sb.Append("PicWorkerLoaderDebug.txt");

					// Don't check for file existence if we already read it
					// and we're doing another PrintDevice.
					if((System.IO.File.Exists(sb.ToString()) == false) && (m_bInitialized == false))
					{		
						try
						{
							LoadWorkerDllFromAssemblyResource(strWorkerDllName, strGUID, strResourceName);
						}
						catch
						{
							m_iRefCount--;
							throw;
						}
						WorkerCleanUp.Initialize(GetExtractionNameAndPath(), m_hWorkerLib);
						m_bInitialized = true;
					}
				}
			}
			return m_bInitialized;
		}

		internal bool WorkerLoaded()
		{
			return WorkerCleanUp.WorkerLoaded();
		}
		/// <summary>
		/// WorkerLoaderTerminate terminates and cleans up. 
		/// </summary>
		internal bool WorkerLoaderTerminate()
		{
			// This only decrements the count, under the lock that WorkerLoaderInitialize changes it
			// under. The library is never freed here, and the method always returns false.
			// Unloading happens in the process-exit handler.
			lock(typeof(WorkerLoader))
			{
				Interlocked.Decrement(ref m_iRefCount);
			}
			return false;
		}

		/// <summary>
		/// GetExtractionNameAndPath returns the name of the file that the
		/// Worker Loader extracted to, and the path where it extracted it.
		/// </summary>
		/// <returns>Worker Lib name and path as a String.</returns>
		internal String GetExtractionNameAndPath()
		{
			return m_strWorkerLibNameAndPath;
		}

		/// <summary>
		/// LoadWorkerDllFromAssemblyResource loads Worker Dll from Assembly Resource.
		/// </summary>
		/// <param name="strWorkerDllName">Worker Dll Name as a String.</param>
		/// <param name="strGUID">GUID as a String.</param>
		/// <param name="strResourceName">Resource Name as a String.</param>
		private void LoadWorkerDllFromAssemblyResource(String strWorkerDllName, String strGUID, String strResourceName)
		{
			// Get the Assembly.
			Assembly thisAssembly = Assembly.GetExecutingAssembly();

			// If no resource name is supplied, use the conventional form
			if (strResourceName == null)
			{
				// The default resource name is built from the text after the last '.' in the
				// assembly name, then the upper-cased DLL name with an .ssm extension. For
				// example, "A.B" plus "w.dll" gives "B.W.SSM".
				int stringPosition = thisAssembly.GetName().Name.LastIndexOf( "." );

				if (stringPosition > -1)
				{
					strResourceName = thisAssembly.GetName().Name.Remove( 0, stringPosition + 1 );
				}
				else
				{
					strResourceName = thisAssembly.GetName().Name; 
				}

				String strSSMName = strWorkerDllName.ToUpper( CultureInfo.CurrentCulture );
				strSSMName = Path.ChangeExtension( strSSMName, ".ssm" );

				strResourceName = strResourceName + "." + strSSMName;
			}

			// Read the Resource.
			Stream fileStream = thisAssembly.GetManifestResourceStream(strResourceName);
			
			if (fileStream == null)
			{
				throw new WorkerLoaderException("No resource found by the name of " + strResourceName);
			}

			if (fileStream.Length == 0)
			{
				throw new WorkerLoaderException("Zero length resource found by the name of " + strResourceName);
			}

			BinaryReader br = new BinaryReader(fileStream);			
			_SSMHEAD ssmhead = new _SSMHEAD(_SSMHEAD_SIZEOF_NAME);
			bool _bIsSSMRead = false;

			// The header is 4+12+2+2+4+4 = 28 bytes read in this order. If the signature does not
			// match, the stream is rewound and treated as a raw DLL.
			ssmhead.Sig = br.ReadUInt32();
			if (_SSM_SIGNATURE == ssmhead.Sig)
			{
				_bIsSSMRead = true;
				ssmhead.Name = br.ReadBytes(_SSMHEAD_SIZEOF_NAME);
				ssmhead.Date = br.ReadUInt16();
				ssmhead.Time = br.ReadUInt16();
				ssmhead.UPSize = br.ReadUInt32();
				ssmhead.WinSize = br.ReadInt32();
			}
			else
			{
				// The file does not have the SSM header, thus return to the beginning
				fileStream.Seek(0, SeekOrigin.Begin);
			}
			String strDirectorySeparatorCharacter = new String(Path.DirectorySeparatorChar, 1);
			
			// Read possible alternative paths from ini file.
			String strTemp = "";
			
			// An ini file next to the host executable can override the extraction folder. Any
			// failure while reading it is ignored.
			try
			{
				StringBuilder iniPath = new StringBuilder((int)MAX_PATH_AND_FILENAME);
				if(GetModuleFileName(IntPtr.Zero, iniPath, MAX_PATH_AND_FILENAME) > 0)
				{
					int slash = iniPath.ToString().LastIndexOf(Path.DirectorySeparatorChar);
					if(slash > 0)
					{

						int len = iniPath.Length;
						iniPath.Remove(slash, len - slash);
						iniPath.Append("\\pegasusworkerloader.ini");
						StringBuilder sbTemp = new StringBuilder((int)MAX_PATH_AND_FILENAME);
						if(GetPrivateProfileString("pegasusworkerloader", "tempdir", "", sbTemp, MAX_PATH_AND_FILENAME, iniPath.ToString()) > 0)
						{
							if(sbTemp.Length > 0)
							{
								if(sbTemp[sbTemp.Length - 1] == Path.DirectorySeparatorChar)
								{
									sbTemp.Remove(sbTemp.Length - 1, 1);
								}
								strTemp = sbTemp.ToString();
							}
						}
					}
				}
			}
			catch
			{
				// Ignore any errors like file not found etc.
			}

			// The GUID subfolder is only added to the default temp location. An ini override is
			// used as given, with one trailing separator removed.
			if (strTemp.Length == 0)
			{
				// Try XP/2003+ GetTempPath API.
				bool bHaveGetTempPath = false;
				try
				{
					bHaveGetTempPath = ((Environment.OSVersion.Platform == PlatformID.Win32NT) && (Environment.OSVersion.Version.Major > 4));
					if(bHaveGetTempPath)
						strTemp = Path.GetTempPath();
					else
						strTemp = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
				}
				catch
				{					
				}

				// Fall back on the "windows directory" if the call fails.
				if ( strTemp.Length == 0 ) 
				{
					StringBuilder windir = new StringBuilder((int)MAX_PATH_AND_FILENAME);
					GetWindowsDirectory(windir, MAX_PATH_AND_FILENAME);
					strTemp = windir.ToString();
				}
				if(bHaveGetTempPath)
				{					
					// GetTempPath might return an 8.3 path so we need to 
					// to make sure it is a long path.
					StringBuilder longPath = new StringBuilder((int)MAX_PATH_AND_FILENAME);
					GetLongPathName(strTemp, longPath, MAX_PATH_AND_FILENAME);
					strTemp = longPath.ToString();
				}
				strTemp = Path.Combine(strTemp, "Drarivan");
				if(!strTemp.EndsWith(strDirectorySeparatorCharacter))
				{
					strTemp += strDirectorySeparatorCharacter;
				}
				// The GUID is a unique folder name for each PrintPro install
				strTemp += strGUID;
			}
			// Append the (x64) folder so that we don't conflict with the underlying libraries when
			// running as a 32-bit process on a 64-bit environment.
			if(IntPtr.Size == 8)
				strTemp = strTemp + strDirectorySeparatorCharacter + "x64";
			
			m_strWorkerLibNameAndPath = strTemp + strDirectorySeparatorCharacter + strWorkerDllName;
			FileStream fsWorkerLib = null;
			FileStream fsTemporaryFile = null;
			int iTimeOutMS = 100;
			// Up to 100 attempts, with 100 ms pauses on IO contention, let several processes race
			// for the same file. Each attempt either opens an existing copy for read or creates it
			// with CreateNew, which fails if another process created it first.
			for (int i = 0; i < 100; i++)
			{
				try
				{
					// Determine if the file already exists, in which case this is unecessary.
					fsWorkerLib = File.Open(m_strWorkerLibNameAndPath, FileMode.Open, FileAccess.Read, FileShare.Read);
				}
				catch (DirectoryNotFoundException)
				{
					try
					{
						Directory.CreateDirectory(strTemp);
						// Retry the open once the directory exists. If creation failed but the
						// directory now exists, another process made it.
						continue;
					}
					catch (IOException)
					{
						Thread.Sleep(iTimeOutMS);
						if (Directory.Exists(strTemp))
							continue;

						throw;
					}
				}
				catch (FileNotFoundException)
				{
					// The File wasn't found, so we'll try to create the file.
					try
					{
						// CreateNew with FileShare.None means only one writer can own the file.
						// Losers get an IOException and retry the open path.
						fsTemporaryFile = File.Open(m_strWorkerLibNameAndPath, FileMode.CreateNew, FileAccess.Write, FileShare.None);
						if (!_bIsSSMRead)
						{
							// Determine the appropriate block size to use to read from the resource we already got
							if (m_iReadWriteBufferSize > fileStream.Length)
							{
								// The buffer is shrunk to the resource length, so a small resource
								// does not allocate the full 512000 bytes. This static value stays
								// shrunk for later calls.
								m_iReadWriteBufferSize = System.Convert.ToInt32(fileStream.Length);
							}
							Byte[] buffer;
							buffer = new Byte[m_iReadWriteBufferSize];
						
							int iNoOfBytes;							
							while (true)
							{
								iNoOfBytes = fileStream.Read(buffer, 0, m_iReadWriteBufferSize);
								if (iNoOfBytes == 0) 
								{
									break;
								}

								fsTemporaryFile.Write(buffer, 0, iNoOfBytes);
							}
						}
						else
						{
							Byte[] compressedPackage = new Byte[(Int32)fileStream.Length];
							Byte[] package = new Byte[(Int32)ssmhead.UPSize];
							// Because the header was already read, the stream position is past it.
							// Asking for the full Length reads up to EOF, and the loop stops on a
							// zero-length read.
							int totalLength = (int)fileStream.Length;
							int pos = 0;
						
                         
							while(totalLength > 0)
							{
								int readLength = fileStream.Read(compressedPackage, pos, totalLength);
								
								// unexpected, but need to guard our code against badness
								if((readLength == 0) && (totalLength > 0))
								{
									break;
								}
                
								pos += readLength;
								totalLength -= readLength;
							}

							// unpack the data from the SSM container and create the worker dll file
							if(!this.SSMUnpack (compressedPackage, package))
							{
								// The handle is closed and the empty file removed, so no later
								// open finds a file that only looks extracted.
								fsTemporaryFile.Close();
								File.Delete(m_strWorkerLibNameAndPath);
								throw new WorkerLoaderException ("Error occurred decompressing resource: " + strResourceName);
							}

							fsTemporaryFile.Write(package , 0, (Int32)ssmhead.UPSize);
						}
					}
					catch (IOException)
					{
						// A failed write closes its handle, so the next attempt can open the
						// partial file, find its size wrong and delete it.
						if (fsTemporaryFile != null)
						{
							fsTemporaryFile.Close();
						}
						Thread.Sleep(iTimeOutMS);
						continue;
					}
				}
				catch (IOException)
				{
					Thread.Sleep(iTimeOutMS);
					continue;
				}

				// If the temporary file was opened for write, we have to flush its contents to disk
				// before we close it
				if (fsTemporaryFile != null)
				{
					fsTemporaryFile.Close();
				}

				// Since we're at this point, there should now be a fully-written file.
				FileInfo wrkfi = new FileInfo(m_strWorkerLibNameAndPath);
				bool bFileSizeCheck = false;
				if (_bIsSSMRead && wrkfi.Length == ssmhead.UPSize)
				{
					// if extracted file is the same size as the descriptor member UPSize
					bFileSizeCheck = true;
				}
				else if (_bIsSSMRead == false && wrkfi.Length == fileStream.Length)
				{
					// if extracted file has same size as the full reference file e.g raw worker
					bFileSizeCheck = true;
				}

				if (bFileSizeCheck)
				{
					m_hWorkerLib = LoadLibrary(m_strWorkerLibNameAndPath);
				}

				// Now close the fileStream (if its open) ASAP so that our process doesn't deadlock on itself		
				if (fsWorkerLib != null)
				{
					// The read handle is closed only after LoadLibrary, so the file cannot be
					// replaced between the check and the load.
					fsWorkerLib.Close();
				}

				bool bForceDelete = false;
				if (_bIsSSMRead && wrkfi.Length != ssmhead.UPSize)
				{
					bForceDelete = true;
				}
				else if (_bIsSSMRead == false && wrkfi.Length != fileStream.Length)
				{
					bForceDelete = true;
				}
				
				if (bForceDelete)
				{
					try
					{
						File.Delete(m_strWorkerLibNameAndPath);
					}
					catch(IOException)
					{
						Thread.Sleep(iTimeOutMS);
						continue;
					}
				}

				if (m_hWorkerLib != new IntPtr(0))
				{
					break; 
				}
			}

			// If 100 attempts pass without a module handle, extraction is reported as failed.
			if (m_hWorkerLib == new IntPtr(0)) 
            {
				throw new WorkerLoaderException("Failed to load worker dll: " + m_strWorkerLibNameAndPath);
			}
		}

	/// <summary>
	/// Decodes the SSM byte stream. Bytes below 192 are single symbols looked up in the table. 240
	/// to 254 copy (low nibble + 1) raw bytes. 192 to 239 are back-references into the output. 0xFF
	/// 0xFF ends the stream. Success also requires that the output exactly fills OutBuffer.
	/// </summary>
	private bool SSMUnpack(Byte[] InBuffer, Byte[] OutBuffer)
	{
		UInt32 iFreq, iSize, iOffs;
		Byte[] pInBuf, pOutBuf;
		pInBuf = InBuffer;
		pOutBuf = OutBuffer;
		Byte iByte, iCnt;
		Int32 iInIdx = 0;
		Int32 iOutIdx = 0;
	
		for ( ; ; )
		{
			iByte = pInBuf[iInIdx++];
			if (iByte < 192)
			{
				pOutBuf[iOutIdx++] = SSMInverseFreq[iByte];
			}
			else
			{
				if (iByte >= 240)
				{
					if (iByte == 0xFF)
					{
						if (pInBuf[iInIdx++] == 0xFF)
						{
							break;
						}
						return false;
					}
					else
					{
						iCnt = (Byte)(iByte & 0xF);
						do
						{
							pOutBuf[iOutIdx++] = pInBuf[iInIdx++];
							iByte = iCnt;
							iCnt = (byte)(iByte - 1);
						}
						while (iByte != 0);
					}
				}
				else
				{
					iFreq = (uint)((iByte << 8) + pInBuf[iInIdx++]); 
					if ((iFreq & 0x2000) == 0)
					{
						// In the short form, a two-byte code gives length 3 to 10 and an offset of
						// 1 to 1024 bytes back. For example, 0xC4 0x05 gives length 4, copied from
						// 6 bytes back.
						iSize = (iFreq >> 10 & 7) + 3;
						iOffs = iFreq & 0x3FF;
					}
					else
					{
						// In the long form, bit 0x2000 adds a third byte, giving length 4 to 67
						// and an offset of up to 16384.
						iSize = (iFreq >> 6 & 0x3F) + 4;
						iOffs = ((iFreq & 0x3f) << 8) + pInBuf[iInIdx++];
					}
					// The copy runs byte by byte, so an offset shorter than the length repeats
					// recently written bytes.
					int iOutIdxTemp = iOutIdx - (int)(iOffs+1);
					while (iSize-- > 0)
					{
						pOutBuf[iOutIdx++] = pOutBuf[iOutIdxTemp++];
					}
				}
			}
		}		

		return (iInIdx > InBuffer.Length || OutBuffer.Length != iOutIdx)? false : true;
	}

	}
}
