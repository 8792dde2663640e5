using System;
using System.IO;
using System.Text;
using System.Reflection;
using Microsoft.Win32;
using System.Security.Cryptography;
 
namespace Drarivan.ThumbnailXpressSdk
{
	//-------------------------------------------------------------------------
    // Licensing 
	//-------------------------------------------------------------------------
	/// <summary>
	/// Used to specify various licensing options of ThumbnailXpress.
	/// </summary>
	public class Licensing
	{
        /// <summary>
        /// Upper bound for a serial-number buffer; nothing in this file uses it.
        /// </summary>
        internal const int SN_MAX_SIZE = 256;
		
        //Store our (windows forms) pdfXpressObject if user has called AccessPdfXpress.
        private Object objWinFormsPDFXpress = null;

        //Store what version of pdfXpress the user note, set it in AccessPdfXpress4 or AccessPdfXpress function.
        internal int pdfXpressVersionUsed = 0;

        /// <summary>
        /// Native handle shared with the worker library; every TN_ call here passes it, so a
        /// Licensing object only acts on the instance it was made with.
        /// </summary>
        private IntPtr WorkerId = IntPtr.Zero;

        //----------------------------------------------------------------------
        internal Licensing( IntPtr instanceId )
        {
            // The handle is copied once and never changed, so this object stays bound to the
            // worker that made it.
            WorkerId = instanceId;
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Sets the solution name that was returned by the Web distributor.
        /// </summary>
        public void SetSolutionName(string solutionName)
        {
            WorkerImports.TN_SetSolutionName( WorkerId, solutionName );
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Sets the solution key that was returned by the Web distributor.
        /// </summary>       
        public void SetSolutionKey(Int64 key1, Int64 key2, Int64 key3, Int64 key4)
        {
            // Accepts any value that fits in either an Int32 or a UInt32, from -2147483648 to
            // 4294967295. Negative values wrap when cast, so -1 is sent as 4294967295. The first
            // test alone is enough; any value below Int32.MinValue is already negative.
            if ((key1 < 0 && key1 < Int32.MinValue) ||
                (key1 > UInt32.MaxValue))
            {
                throw new ArgumentOutOfRangeException("key1", "Please use a supplied solution key.");
            }
            if ((key2 < 0 && key2 < Int32.MinValue) ||
                (key2 > UInt32.MaxValue))
            {
                throw new ArgumentOutOfRangeException("key2", "Please use a supplied solution key.");
            }
            if ((key3 < 0 && key3 < Int32.MinValue) ||
                (key3 > UInt32.MaxValue))
            {
                throw new ArgumentOutOfRangeException("key3", "Please use a supplied solution key.");
            }
            if ((key4 < 0 && key4 < Int32.MinValue) ||
                (key4 > UInt32.MaxValue))
            {
                throw new ArgumentOutOfRangeException("key4", "Please use a supplied solution key.");
            }
            
            // Each key is checked before any is sent, so a bad fourth key throws before the native
            // call and no part of the key is set.
            WorkerImports.TN_SetSolutionKey( WorkerId, (UInt32)key1, (UInt32)key2, (UInt32)key3, (UInt32)key4 );           
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Sets the OEM license key.
        /// </summary>
        public void SetOEMLicenseKey( string oemKey )
        {
            WorkerImports.TN_SetOEMLicenseKey( WorkerId, oemKey );
        }
        
        //----------------------------------------------------------------------
        /// <summary>
        /// Specifies how ThumbnailXpress should behave if the library has
        /// not been properly licensed.  For more information, refer to the
        /// documentation for the EvaluationMode enumeration.
        /// </summary>
        public EvaluationMode EvaluationMode
		{
			get
			{
                int eval = 0;
				EvaluationMode evalModeEnum = EvaluationMode.TrialDialog;
				
                // The return code of this call is not checked, so eval keeps 0 if the call fails,
                // which reads as TrialDialog.
                WorkerImports.TN_GetEvalMode( WorkerId, out eval );
				
				try
				{
					// Values other than 0 and 1 don't throw; they fall through and return
					// TrialDialog. The switch cannot throw, so the catch below is only reached
					// through an unexpected runtime exception.
					switch( eval )
					{
						case 0:
							evalModeEnum = EvaluationMode.TrialDialog; 
							break;
						case 1:
							evalModeEnum = EvaluationMode.Watermark;
							break;
					}

					return evalModeEnum;
				}
				catch( System.Exception )
				{
					throw ErrorHandler.HandleLibraryError( 16002, "Invalid evaluation mode value." );
				}

			}
			set
			{
				// The enum is passed as its underlying int, so the enum's numeric values must
				// match the native codes read back by the getter (0 and 1).
				WorkerImports.TN_SetEvalMode( WorkerId, (int)value );
			}
		}

        //----------------------------------------------------------------------
        /// <summary>
        /// Sets the solution name that was returned by the Web distributor. 
        /// This is to be used, when given a seperate Thumbnail*ImageXpress* 
        /// and Thumbnail*Xpress* licenseinformation.
        /// </summary>
        public void SetIXSolutionName(string solutionName)
        {
            WorkerImports.TN_SetIXSolutionName( WorkerId, solutionName );
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Sets the solution key that was returned by the Web distributor.  
        /// This is to be used, when given a seperate Thumbnail*ImageXpress* 
        /// and Thumbnail*Xpress* licenseinformation.
        /// </summary>        
        public void SetIXSolutionKey(Int64 key1, Int64 key2, Int64 key3, Int64 key4)
        {
            // Same range rule as SetSolutionKey: any value that fits in an Int32 or a UInt32 is
            // accepted, and negatives wrap when cast.
            if ((key1 < 0 && key1 < Int32.MinValue) ||
                (key1 > UInt32.MaxValue))
            {
                throw new ArgumentOutOfRangeException("key1", "Please use a supplied solution key.");
            }
            if ((key2 < 0 && key2 < Int32.MinValue) ||
                (key2 > UInt32.MaxValue))
            {
                throw new ArgumentOutOfRangeException("key2", "Please use a supplied solution key.");
            }
            if ((key3 < 0 && key3 < Int32.MinValue) ||
                (key3 > UInt32.MaxValue))
            {
                throw new ArgumentOutOfRangeException("key3", "Please use a supplied solution key.");
            }
            if ((key4 < 0 && key4 < Int32.MinValue) ||
                (key4 > UInt32.MaxValue))
            {
                throw new ArgumentOutOfRangeException("key4", "Please use a supplied solution key.");
            }
            
            WorkerImports.TN_SetIXSolutionKey( WorkerId, (UInt32)key1, (UInt32)key2, (UInt32)key3, (UInt32)key4 );           
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Sets the OEM license key.  This is to be used, when given a seperate 
        /// Thumbnail*ImageXpress* and Thumbnail*Xpress* licenseinformation.
        /// </summary>
        public void SetIXOEMLicenseKey(string oemKey)
        {
            WorkerImports.TN_SetIXOEMLicenseKey( WorkerId, oemKey );
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Sets the solution name that was returned by the Web distributor.  
        /// This is to be used, when given a seperate Thumbnail*ImageXpress* 
        /// and Thumbnail*Xpress* licenseinformation.
        /// </summary>
        public void SetPDFXSolutionName(string solutionName)
        {            
            // The PDFX license calls need a loaded PDF library. They only apply to version 5;
            // version 4 is unlocked through UnlockPdfXpressRuntime.
            if (objWinFormsPDFXpress == null )
            {
                throw ErrorHandler.HandleLibraryError("AccessPdfXpress() must be successfully called before calling SetPDFXSolutionName().");
            }
            else if (this.pdfXpressVersionUsed == 4)
            {
                throw ErrorHandler.HandleLibraryError("When PDFXpress version 4 is used, SetPDFXSolutionName() can't be used, please use UnlockPdfXpressRuntime() instead.");
            }

            WorkerImports.TN_SetPDFXSolutionName( WorkerId, solutionName );
        }
      
        //----------------------------------------------------------------------
        /// <summary>
        /// Sets the solution key that was returned by the Web distributor.  
        /// This is to be used, when given a seperate Thumbnail*ImageXpress* and
        /// Thumbnail*Xpress* licenseinformation.
        /// </summary>        
        public void SetPDFXSolutionKey(Int64 key1, Int64 key2, Int64 key3, Int64 key4)
        {
            if (objWinFormsPDFXpress == null )
            {
                throw ErrorHandler.HandleLibraryError("AccessPdfXpress() must be successfully called before calling SetPDFXSolutionKey().");
            }
            else if (this.pdfXpressVersionUsed == 4)
            {
                throw ErrorHandler.HandleLibraryError("When PDFXpress version 4 is used, SetPDFXSolutionKey() can't be used, please use UnlockPdfXpressRuntime() instead.");
            }

            // The load and version checks come before the range checks, so calling with no library
            // loaded reports that error even when the keys are out of range.
            if ((key1 < 0 && key1 < Int32.MinValue) ||
                (key1 > UInt32.MaxValue))
            {
                throw new ArgumentOutOfRangeException("key1", "Please use a supplied solution key.");
            }
            if ((key2 < 0 && key2 < Int32.MinValue) ||
                (key2 > UInt32.MaxValue))
            {
                throw new ArgumentOutOfRangeException("key2", "Please use a supplied solution key.");
            }
            if ((key3 < 0 && key3 < Int32.MinValue) ||
                (key3 > UInt32.MaxValue))
            {
                throw new ArgumentOutOfRangeException("key3", "Please use a supplied solution key.");
            }
            if ((key4 < 0 && key4 < Int32.MinValue) ||
                (key4 > UInt32.MaxValue))
            {
                throw new ArgumentOutOfRangeException("key4", "Please use a supplied solution key.");
            }
            
            WorkerImports.TN_SetPDFXSolutionKey( WorkerId, (UInt32)key1, (UInt32)key2, (UInt32)key3, (UInt32)key4 );          
        }
       
        //----------------------------------------------------------------------
        /// <summary>
        /// Sets the OEM license key.  This is to be used, when given a 
        /// seperate Thumbnail*ImageXpress* and Thumbnail*Xpress* licenseinformation.
        /// </summary>
        public void SetPDFXOEMLicenseKey( string oemKey )
        {
            if (objWinFormsPDFXpress == null )
            {
                throw ErrorHandler.HandleLibraryError("AccessPdfXpress() must be successfully called before calling SetPDFXOEMLicenseKey().");
            }
            else if (this.pdfXpressVersionUsed == 4)
            {
                throw ErrorHandler.HandleLibraryError("When PDFXpress version 4 is used, SetPDFXOEMLicenseKey() can't be used, please use UnlockPdfXpressRuntime() instead.");
            }

            WorkerImports.TN_SetPDFXOEMLicenseKey( WorkerId, oemKey );
        }
        
        //----------------------------------------------------------------------
        /// <summary>AccessPdfXpress4 is deprecated, please use AccessPdfXpress</summary>
        [Obsolete("This method is deprecated, please use AccessPdfXpress() instead.")]
        public void AccessPdfXpress4()
        {
            // The version is recorded only after LoadPdfXpress returns, so a load that throws
            // leaves pdfXpressVersionUsed unchanged.
            LoadPdfXpress( "Drarivan.PdfXpress4.Net", PDFXpressVersion.PDFXVersion4_0, null );
            this.pdfXpressVersionUsed = 4;
        }
        

        //----------------------------------------------------------------------
        /// <summary>
        /// Allows access to the 4.x and 5.x PdfXpress libraries.
        /// </summary>
        /// <param name="majorVersion">The major version of the PDFXpress library that should be used.</param>
        /// <remarks>
        ///	<p>Instantiates an object of class "Drarivan.PdfXpressSdk.PdfXpress" 
        ///	in the specified PDF Xpress assembly. (Currently, the only valid assembly 
        ///	names are Drarivan.PdfXpress4.Net and Drarivan.PdfXpress5.Net.)</p>
        ///	<p>When this function call is successful, it sets a property of the 
        ///	Worker object to cause the PdfXpress object to be used for reading 
        ///	and saving PDF files.</p>
        /// </remarks>        
        public void AccessPdfXpress(int majorVersion)
        {
            // Only 4 and 5 are accepted; any other value throws before any load is tried.
            if( majorVersion == 4 )
            {
                this.LoadPdfXpress( "Drarivan.PdfXpress4.Net", PDFXpressVersion.PDFXVersion4_0, null );
            }
            else if( majorVersion == 5)
            {
                this.LoadPdfXpress( "Drarivan.PdfXpress5.Net", PDFXpressVersion.PDFXVersion5_0, null );
            }
            else
            {
                throw new System.ArgumentException("Only verions 4 or 5 are supported at this time.");
            }
            
            // This runs even when LoadPdfXpress returns early because a library is already loaded.
            // A second call with another version changes the recorded number while the first
            // library stays in use.
            this.pdfXpressVersionUsed = majorVersion;
        }
                
        //----------------------------------------------------------------------
        /// <summary>
        /// LoadPdfXpress is used by AccessPdfXpress4 to load the CLR object and to set a PdfXpress worker dll in TN
        /// </summary>
        /// <param name="PdfXpressName">Name of library that contains the PDFXpress object we want to load.</param>
        /// <param name="UnlockControlParams">This param isn't used any more, but we keep it for backwards compatible reasons.</param>
        /// <remarks>
        /// private function that is called by AccessPdfXpress4
        /// </remarks>
        private void LoadPdfXpress(string PdfXpressName, PDFXpressVersion eVersion, object[] UnlockControlParams)
        {
            // Stays empty for any version other than 4 or 5, and CreateInstance would then be
            // asked for an empty type name.
            string strObjectName = string.Empty;

            if (eVersion == PDFXpressVersion.PDFXVersion4_0 || eVersion == PDFXpressVersion.PDFXVersion5_0)
            {
                strObjectName = "Drarivan.PdfXpressSdk.PdfXpress";
            }
            
            //if we haven't previously created the (windows forms) PdfXpress objects, then lets do it.
            if (objWinFormsPDFXpress == null)
            {            
                
                //get our return values from the CLR object.
                try
                {
                    // Loads by display name with a fixed public key token, so only a strongly
                    // named assembly signed with that key will bind.
                    Assembly libraryAssembly = Assembly.Load(PdfXpressName + ", Culture=\"\", PublicKeyToken=80d669b8b606a2da");

                    //create the (windows forms) PdfXpress CLR object.
                    objWinFormsPDFXpress = libraryAssembly.CreateInstance(strObjectName);
                }
                catch (FileNotFoundException)
                {
                    throw ErrorHandler.HandleLibraryError("Error, cannot find " + PdfXpressName + ".dll");
                }
                catch (Exception eAttemptLoad)
                {
                    StringBuilder strError = new StringBuilder(1024);
                    strError.Append( "Error, exception occurred attempting to find, load, or instantiate " +
                                    strObjectName + ". Description = ");
                    strError.Append(eAttemptLoad.ToString());
                  
                    throw ErrorHandler.HandleLibraryError(strError.ToString());
                }

                //get the Worker property back from the CLR object.
                StringBuilder workerDll = new StringBuilder(260);                

                // Properties are found by name through reflection, so the PDF library needs no
                // compile-time reference. It only needs a public property named exactly "Worker".
                bool bRetrievedValue = false;

                try
                {
                    PropertyInfo[] pArray = objWinFormsPDFXpress.GetType().GetProperties();
                    
                    foreach (PropertyInfo property in pArray)
                    {
                        if (property.Name == "Worker")
                        {
                            Object val;
                            
                            // If Worker returns null, the ToString call throws, and that case is
                            // reported through the catch below.
                            val = property.GetValue((Object)objWinFormsPDFXpress, null);
                                                        
                            //put worker object string into workerDLL
                            workerDll.Append(val.ToString());
                            bRetrievedValue = true;
                            break;
                        }
                    }
           
                }
                catch (Exception eGetProperty)
                {
                    //make sure we don't keep a bad reference to object
                    this.objWinFormsPDFXpress = null;
                    
                    // Throw an error.
                    StringBuilder strError = new StringBuilder(1024);
                    strError.Append( "Error, exception occurred attempting to find or retrieve a value from the PDFXpress 'Worker' property in " +
                                    strObjectName + ". Description = ");
                    strError.Append(eGetProperty.ToString());

                    throw ErrorHandler.HandleLibraryError(strError.ToString());
                }

                // Each failure path clears objWinFormsPDFXpress before throwing. Otherwise later
                // calls would see a loaded library and skip both the load and the native
                // registration.
                if ( !bRetrievedValue )
                {
                    // Make sure we don't keep a bad reference to the CLR object.
                    this.objWinFormsPDFXpress = null;
                    
                    throw ErrorHandler.HandleLibraryError( "Error, cannot find PDFXpress 'Worker' property in " +
                                 strObjectName );
                }

                
                // Load the actual worker object.
                ErrorInfo error = new ErrorInfo();
                // The worker string from the PDF object is passed to the native side. A zero
                // result means it was rejected, and the error is read from the ErrorInfo filled by
                // the call.
                int iRes = WorkerImports.TN_SetPDFWorkerDLL( this.WorkerId, workerDll.ToString(), 0, (int)eVersion, error, IntPtr.Zero );
                // Keeps this object reachable until the native call using WorkerId has returned.
                GC.KeepAlive(this);
                if( iRes == 0 )
                {
                    // Make sure we don't keep a bad reference to the CLR object.
                    this.objWinFormsPDFXpress = null;
                    throw ErrorHandler.HandleLibraryError(error);
                }
            } //end of if objWinFormsPDFXpress == null 
        }

        //----------------------------------------------------------------------
        /// <summary>
        ///     unlockPdfXpressRuntime
        /// </summary>
        /// <param name="code1">license code 1.</param>
        /// <param name="code2">license code 2.</param>
        /// <param name="code3">license code 3.</param>
        /// <param name="code4">license code 4.</param>
        /// <returns>bool</returns>
        /// <remarks>This method is deprecated, only use it if accessing PDF Xpress 4.</remarks>
        [Obsolete("This method is deprecated, only use it if accessing PDF Xpress 4.",false)]
        public bool UnlockPdfXpressRuntime(int code1, int code2, int code3, int code4)
        {
            // Only for version 4; version 5 is licensed through the SetPDFX methods.
            if (objWinFormsPDFXpress == null)
            {
                throw ErrorHandler.HandleLibraryError("AccessPdfXpress() or AccessPdfXpress4() must be successfully called before calling UnlockPdfXpressRuntime()");
            }
            else if (this.pdfXpressVersionUsed == 5)
            {
                throw ErrorHandler.HandleLibraryError("When PDFXpress version 5 is used, UnlockPdfXpressRuntime() can't be used, please use PDFXSetSolutionName(), PDFXSetSolutionKey(), and PDFXSetOEMLicenseKey() instead.");
            }

            int res;

            res = WorkerImports.TN_SetPDFLicenseCodes(WorkerId, code1, code2, code3, code4);

            // The native call returns nonzero on success. The result is passed back as a bool
            // instead of being thrown.
            return (res == 0) ? false : true;
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Specifies whether to use PdfXpress or ImageXpress as the default
        /// way to read and load PDF files.
        /// </summary>
        public bool UsePdfXpressForPDFsOnly
        {
            get
            {
                int iRes = 0;
                bool bValue = false;

                // The getter needs no loaded PDF library and reads the native setting directly.
                iRes = WorkerImports.TN_GetUsePdfXpressForPDFsOnly(this.WorkerId, out bValue);
                GC.KeepAlive(this);
                if (iRes == 0)
                {
                    throw ErrorHandler.HandleLibraryError("Get UsePdfXpressForPDFsOnly failed.");
                }

                return bValue;
            }
            set
            {
                // Setting needs a loaded PDF library; reading does not.
                if (objWinFormsPDFXpress == null)
                {
                    throw ErrorHandler.HandleLibraryError("AccessPdfXpress() or AccessPdfXpress4() must be successfully called before setting UsePdfXpressForPDFsOnly.");
                }

                int iRes = 0;
                // This ErrorInfo is never passed to the native call, so on failure the thrown
                // error carries only what a fresh ErrorInfo holds.
                ErrorInfo eInfo = new ErrorInfo();

                iRes = WorkerImports.TN_SetUsePdfXpressForPDFsOnly(this.WorkerId, value);
                GC.KeepAlive(this);
                if (iRes == 0)
                {
                    throw ErrorHandler.HandleLibraryError(eInfo);
                }
            }
        }
	}
}
