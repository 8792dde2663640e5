using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.IO;
using System.Drawing;
using Drarivan.HdibMethods;
using Drarivan.ThumbnailXpressSdk;


namespace Drarivan.ThumbnailXpressSdk
{
    /// <summary>
    /// Managed view of one entry held by the native imaging worker. The cached ItemInfo stands in
    /// for the worker's data: getters query the worker only when the item is in a collection and
    /// the cached value is still unset, and setters push to the worker first and then update the
    /// cache. An ID of THUMBNAILITEM_NOT_IN_COLLECTION_ID means no worker entry exists, so all
    /// state lives only in this object.
    /// </summary>
    public class ThumbnailItem
    {
        //
        // Variables
        //
        // locals
        private IntPtr workerId = IntPtr.Zero;
        /// <summary>
        /// Local cache of the worker's item data. Several worker calls take this object and may
        /// rewrite its fields, including ID.
        /// </summary>
        private ItemInfo item = new ItemInfo();
        // used when loading from an input (stream)
        internal const int THUMBNAILITEM_NOT_IN_COLLECTION_INDEX = -1;
        internal const int THUMBNAILITEM_NOT_IN_COLLECTION_ID = 0;
        private object tag = null;
        /// <summary>
        /// Holds the bytes read by FromStream. It is kept only while the item is not in a
        /// collection; otherwise it is cleared once the worker has the data.
        /// </summary>
        private byte[] m_StreamBuffer = null;


        // 
        // Delegate and function pointer for Setting ObjectTag
        //
        // Declares the SetObjectTag delegate
        internal delegate void delegateSetObjectTag(int ID, object UserTag);
        // declare member to hold function pointer
        internal delegateSetObjectTag m_SetObjectTag = null;

        //
        // Constructor
        //
        internal ThumbnailItem(IntPtr instanceId, ItemInfo itemInfo)
        {
            // Copies the fields rather than keeping the caller's ItemInfo, so later changes on
            // either side stay separate.
            item.SetFromItemInfo(itemInfo); // our delegate can be called at any point in this process
            workerId = instanceId;
            // init our delegate
            SetdelegateSetObjectTag(new delegateSetObjectTag(this.SetObjectTag));
        }

        internal Int32 ID
        {
            get
            {
                return item.ID;
            }
        }
        //
        // Helper function to re-use ThumbnailItem member variables
        //
        internal void SetIDAsNotInCollection()
        {
            // Only the ID is reset. The other cached fields stay, so a detached item still reports
            // its last known values.
            item.ID = ThumbnailItem.THUMBNAILITEM_NOT_IN_COLLECTION_ID;
            // don't change index
        }

        internal void SetFromItemInfo(ItemInfo itemInfo)
        {
            item.SetFromItemInfo(itemInfo);
        }

        internal ItemInfo GetItemInfo()
        {
            // Returns a copy so callers cannot change this item's cache through the result.
            return new ItemInfo(item);
        }

        /// <summary>
        /// Stores or removes the user tag in the shared cache keyed by item ID. A null tag removes
        /// the entry, and Remove on a missing key is a no-op. A non-null tag is stored only if the
        /// worker confirms the ID is live, so tags never exist for stale IDs.
        /// </summary>
        internal void SetObjectTag(int ID, object UserTag)
        {
            if (UserTag == null)
            {
                // remove the object, if it is there
                // instead of checking to see if the entry is there, we just ignore potential exceptions
                lock (typeof(CatchItemObjectTags))
                {
                    // The shared dictionary is locked on its type so every item and the collection
                    // agree on a single lock.
                    CatchItemObjectTags.CacheItemObjectTags.Remove(ID);
                }
            }
            else
            {
                Int32 nRetVal = (int)BOOL.FALSE;
                Int32 nRetBool = (int)BOOL.FALSE;

                // only set if the id is valid and the view store is valid 
                nRetVal = WorkerImports.TN_IsItemIDValid(workerId, ID, out nRetBool);
                // A failed query is treated like an invalid ID: the tag is dropped and nothing is
                // thrown.
                if (nRetVal == (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE || nRetBool == (int)BOOL.FALSE)
                {
                    return;
                }

                lock (typeof(CatchItemObjectTags))
                {
                    //If the key is in the dictionary, assigning a new value is equivalent to updating the value. 
                    //If the key does not exist, a new entry is added. 
                    CatchItemObjectTags.CacheItemObjectTags[ID] = UserTag;
                }
            }
        }

        internal void SetOpMaskBit(ThumbnailOpBits SetBit)
        {
            item.OpMask |= (int)SetBit;
        }

        /// <summary>
        /// True if any bit of SetBit is present in OpMask. For a mask made of several flags, this
        /// does not require all of them.
        /// </summary>
        internal bool IsOpMaskBitSet(ThumbnailOpBits SetBit)
        {
            int Result;

            Result = item.OpMask & (int)SetBit;
            if (0 == Result)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        internal byte[] GetStreamBuffer()
        {
            return m_StreamBuffer;
        }

        internal void SetdelegateSetObjectTag(delegateSetObjectTag SetObjectTag)
        {
            m_SetObjectTag = SetObjectTag;
        }


        //
        // Annoations
        //
        public void LoadAnnotationsFromStream(Stream stream)
        {
            // Only a MemoryStream is accepted; any other stream type throws InvalidCastException
            // here. ToArray copies the stream's bytes up to Length, without the unused capacity.
            MemoryStream ms = (MemoryStream)stream;
            object annotationData = ms.ToArray();

            ErrorInfo errorInfo = new ErrorInfo();
            // The array is passed boxed by reference, as the native signature expects an object.
            int retVal = WorkerImports.TN_SetItemAnnotations(workerId, item.ID, ref annotationData, errorInfo);
            if (retVal == (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE)
                throw ErrorHandler.HandleLibraryError(errorInfo);
        }

        public override String ToString()
        {
            return "ThumbnailItem[" + item.Filename + ":" + item.PageNum + "]";
        }

        /// <summary>
        /// Reads the whole stream into memory. For an item in a collection, the bytes go straight
        /// to the worker and are released. For a detached item, they are kept in m_StreamBuffer so
        /// they can be supplied when the item is added later.
        /// </summary>
        public void FromStream(Stream stream)
        {
            // first make sure that the input stream isn't null
            // exceptional behavior
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            // next make sure that this thumbnailitem is supposed to be allowed to
            // be created from a stream
            // we check for == 0 here because if this item is invalid for any reason and that
            // there is no Catch::ItemInfo corresponding to this thumbnailitem, then this test
            // is irrelavant (a thumbnailitem not in a collection)
            // honestly, this should NEVER be true, since the constructor is internal!!
            if (item.ID != ThumbnailItem.THUMBNAILITEM_NOT_IN_COLLECTION_ID &&
                (!IsOpMaskBitSet(ThumbnailOpBits.LoadFromMemory)))
            {
                throw new InvalidOperationException("A ThumbnailItem can only be obtained from an IO.Stream if the Item was added to the ItemCollection using the AddItemFromStream or InsertItemFromStream member functions");
            }

            // read the stream into a byte array as memory
            Int32 nNumRead = 0;
            // nStreamBufferIndex is the count of bytes read so far and the offset for the next
            // Read. nChunkSize is how much free space is left past that offset.
            Int32 nStreamBufferIndex = 0;
            Int32 nChunkSize = 64000;
            m_StreamBuffer = new byte[nChunkSize];

            // Each Read fills the free space after the index. A short read shrinks the remaining
            // space. A full read means the buffer is full, so it grows by another 64000. Example:
            // reading 64000 grows the buffer to 128000 with index 64000. Reading 10000 next leaves
            // chunk 54000 and index 74000. The final 0-byte read ends the loop.
            while ((nNumRead = stream.Read(m_StreamBuffer, nStreamBufferIndex, nChunkSize)) != 0)
            {
                if (nNumRead != nChunkSize)
                {
                    // Keeps the next Read within the array's bounds after a partial read.
                    nChunkSize -= nNumRead;
                }
                else
                {
                    nChunkSize = 64000;
                    // Redim copies the existing bytes into the larger array, so data before the
                    // index is kept.
                    m_StreamBuffer = (byte[])Redim(m_StreamBuffer, m_StreamBuffer.Length + nChunkSize);
                }
                nStreamBufferIndex += nNumRead;
            }

            // let the buffer know how much data is in it 
            m_StreamBuffer = (byte[])Redim(m_StreamBuffer, nStreamBufferIndex);

            // avoid sending an invalid pointer to the item
            if (item.ID != ThumbnailItem.THUMBNAILITEM_NOT_IN_COLLECTION_ID)
            {
                // order of these statements is very important.
                Int32 nRetVal = (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE;
                ErrorInfo errorInfo = new ErrorInfo();
                // The buffer must be fully trimmed before this call, because its Length is passed
                // as the data size.
                nRetVal = WorkerImports.TN_SetItemLoadFromMemoryBuffer(workerId, item.ID,
                    m_StreamBuffer, m_StreamBuffer.Length,
                    errorInfo);
                // Keeps this object reachable until the native call has returned, so nothing it
                // owns is finalized mid-call.
                GC.KeepAlive(this);
                // The worker now has the data, so the managed copy is released whether or not the
                // call succeeded. The failure is thrown only afterwards.
                m_StreamBuffer = null;
                if (nRetVal == (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE)
                {
                    throw ErrorHandler.HandleLibraryError(errorInfo);
                }
            }
            return;
        }

        //
        // See also 		System.Array.Resize(ref buffer, DesiredCapacity);
        //
        internal Array Redim(Array origArray, int desiredSize)
        {
            // Creates an array of the same element type. Shrinking truncates the data; growing
            // pads with default values.
            Type elementType = origArray.GetType().GetElementType();
            Array newArray = Array.CreateInstance(elementType, desiredSize);
            Array.Copy(origArray, 0, newArray, 0, Math.Min(origArray.Length, desiredSize));

            return newArray;
        }

        //
        // Misc.
        //
        public void DisposeHbitmap(IntPtr hbitmap)
        {
            // returns no value - TN_DisposeOfHBitmap
            WorkerImports.TN_DisposeOfHBitmap(workerId, hbitmap);
        }

        //
        // Properties
        //
        public String AnnotationsFilename
        {
            get
            {
                // The filename is cached after the first successful query, so the worker is asked
                // only while the cached string is empty.
                if (item.ID != ThumbnailItem.THUMBNAILITEM_NOT_IN_COLLECTION_ID &&
                    item.AnnotationsFilename.Length == 0)
                {
                    // do the query
                    Int32 nRetVal = (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE;
                    // The capacity passed to the worker must match the StringBuilder size, or the
                    // worker could write past it.
                    StringBuilder pszVal = new StringBuilder(WorkerImports.MAX_PATH);
                    ErrorInfo errorInfo = new ErrorInfo();
                    nRetVal = WorkerImports.TN_GetItemAnnotationsFilename(workerId, item.ID, pszVal,
                        WorkerImports.MAX_PATH,
                        errorInfo);
                    GC.KeepAlive(this);
                    if (nRetVal == (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE)
                    {
                        throw ErrorHandler.HandleLibraryError(errorInfo);
                    }

                    // update the cpp
                    item.AnnotationsFilename = pszVal.ToString();
                }
                return item.AnnotationsFilename;
            }
        }

        /// <summary>
        /// Maps only the external annotation kinds. Internal kinds and NONE give null here, and
        /// InternalAnnotationType reports those.
        /// </summary>
        public ExternalAnnotationType? ExternalAnnotationType
        {
            get
            {
                WorkerAnnotationType annotationType = (WorkerAnnotationType)item.AnnotationDataType;
                switch (annotationType)
                {
                    case WorkerAnnotationType.ANNOTATION_TYPE_NXP:
                        return Drarivan.ThumbnailXpressSdk.ExternalAnnotationType.NotateXpress;
                    case WorkerAnnotationType.ANNOTATION_TYPE_TMS:
                        return Drarivan.ThumbnailXpressSdk.ExternalAnnotationType.TMSSequoia;
                    case WorkerAnnotationType.ANNOTATION_TYPE_XFDF:
                        return Drarivan.ThumbnailXpressSdk.ExternalAnnotationType.Xfdf;
                    case WorkerAnnotationType.ANNOTATION_TYPE_XML:
                        return Drarivan.ThumbnailXpressSdk.ExternalAnnotationType.NotateXpressXml;
                    case WorkerAnnotationType.ANNOTATION_TYPE_NONE:
                    default:
                        return null;
                }
            }
        }
        /// <summary>
        /// Mirror of ExternalAnnotationType for annotations embedded in the image. External kinds
        /// give null.
        /// </summary>
        public InternalAnnotationType? InternalAnnotationType
        {
            get
            {
                WorkerAnnotationType annotationType = (WorkerAnnotationType)item.AnnotationDataType;
                switch (annotationType)
                {
                    case WorkerAnnotationType.ANNOTATION_TYPE_I4W:
                        return Drarivan.ThumbnailXpressSdk.InternalAnnotationType.ImagingForWindows;
                    case WorkerAnnotationType.ANNOTATION_TYPE_INTERNAL_NXP:
                        return Drarivan.ThumbnailXpressSdk.InternalAnnotationType.NotateXpress;
                    case WorkerAnnotationType.ANNOTATION_TYPE_INTERNAL_XFDF:
                        return Drarivan.ThumbnailXpressSdk.InternalAnnotationType.Xfdf;
                    case WorkerAnnotationType.ANNOTATION_TYPE_NONE:
                    default:
                        return null;
                }
            }
        }
        /// <summary>
        /// True for any annotation kind, external or internal, other than NONE.
        /// </summary>
        public bool HasAnnotations
        {
            get
            {
                WorkerAnnotationType annotationType = (WorkerAnnotationType)item.AnnotationDataType;
                if (annotationType == WorkerAnnotationType.ANNOTATION_TYPE_NONE)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Directory entries have no image, so IntPtr.Zero is returned for them without calling the
        /// worker. Callers must handle a zero handle.
        /// </summary>
        public IntPtr ToHdib(ToHdibMethod method)
        {
            IntPtr hdib = IntPtr.Zero;

            // convert the method into the proper returned flag (default: return duplicate)
            if (ThumbnailType.ParentDirectory != item.Type &&
                ThumbnailType.SubDirectory != item.Type)
            {
                Int32 nRetVal = (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE;
                ErrorInfo errorInfo = new ErrorInfo();
                // Any method value other than the two tested below keeps TransferInternal.
                HdibMethods.HdibMethods.ExpectedPrivateToHdibMethods nMethod =
                    HdibMethods.HdibMethods.ExpectedPrivateToHdibMethods.TransferInternal;

                if (method == Drarivan.ThumbnailXpressSdk.ToHdibMethod.ReturnDuplicate)
                {
                    nMethod = HdibMethods.HdibMethods.ExpectedPrivateToHdibMethods.ReturnDuplicate;
                }
                else if (method == ToHdibMethod.ReturnInternalHdib)
                {
                    nMethod = HdibMethods.HdibMethods.ExpectedPrivateToHdibMethods.TransferInternal;
                }
                // The worker receives item and may update its cached fields during the call.
                nRetVal = WorkerImports.TN_GetItemHDib(workerId, item.ID, item, out hdib, (int)nMethod, errorInfo);
                GC.KeepAlive(this);
                if (nRetVal == (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE)
                {
                    throw ErrorHandler.HandleLibraryError(errorInfo);
                }
            }
            return hdib;
        }

        // this can only be accessed from the two helper HdibMethods.*
        // functions below (because these are the destinations to/from functions)
        private IntPtr ToHdib(HdibMethods.HdibMethods.ExpectedPrivateToHdibMethods method)
        {
            IntPtr hdib = IntPtr.Zero;

            // convert the method into the proper returned flag (default: return duplicate)
            if (ThumbnailType.ParentDirectory != item.Type &&
                ThumbnailType.SubDirectory != item.Type)
            {
                Int32 nRetVal = (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE;
                ErrorInfo errorInfo = new ErrorInfo();

                nRetVal = WorkerImports.TN_GetItemHDib(workerId, item.ID, item, out hdib, (int)method, errorInfo);
                GC.KeepAlive(this);
                if (nRetVal == (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE)
                {
                    throw ErrorHandler.HandleLibraryError(errorInfo);
                }
            }
            return hdib;
        } // End of ToHdib

        // the primary destination method for HDIBS.
        public void TransferTo(Object Destination)
        {
            // call into the public HdibMethods.TransferTo
            Drarivan.HdibMethods.HdibMethods.TransferTo(this, Destination);
        }

        public void CopyTo(Object Destination)
        {
            // call into the public HdibMethods.CopyTo function
            Drarivan.HdibMethods.HdibMethods.CopyTo(this, Destination);
        }

        /// <summary>
        /// Returns a native HBITMAP owned by the caller, which should release it with
        /// DisposeHbitmap. Directory entries give IntPtr.Zero.
        /// </summary>
        public IntPtr ToHbitmap()
        {
            IntPtr hbitmap = IntPtr.Zero;

            if (ThumbnailType.ParentDirectory != item.Type &&
                ThumbnailType.SubDirectory != item.Type)
            {
                Int32 nRetVal = (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE;
                ErrorInfo errorInfo = new ErrorInfo();

                nRetVal = WorkerImports.TN_GetItemHBitmap(workerId, item.ID, item, out hbitmap, errorInfo);
                GC.KeepAlive(this);
                if (nRetVal == (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE)
                {
                    throw ErrorHandler.HandleLibraryError(errorInfo);
                }
            }
            return hbitmap;
        }

        /// <summary>
        /// Builds a managed Bitmap from a temporary HBITMAP and then releases the native handle, so
        /// only the managed copy survives. Directory entries give null.
        /// </summary>
        public Bitmap Bitmap
        {
            get
            {
                Bitmap bitmap = null;
                IntPtr hbitmap = IntPtr.Zero;

                hbitmap = this.ToHbitmap();
                if (IntPtr.Zero != hbitmap)
                {
                    // FromHbitmap copies the pixels, which is why the handle can be disposed right
                    // after.
                    bitmap = System.Drawing.Image.FromHbitmap(hbitmap);
                    this.DisposeHbitmap(hbitmap);
                }
                return bitmap;
            }
        }

        public Color CellBackColor
        {
            get
            {
                // The worker is queried only while the cached filename is empty; otherwise the
                // cached colour is returned.
                if (item.ID != ThumbnailItem.THUMBNAILITEM_NOT_IN_COLLECTION_ID &&
                    item.Filename.Length == 0)
                {
                    // do the query
                    Int32 nRetVal = (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE;
                    Int32 nCellBackColor;
                    ErrorInfo errorInfo = new ErrorInfo();
                    nRetVal = WorkerImports.TN_GetItemCellBackColor(workerId, item.ID,
                        out nCellBackColor, errorInfo);
                    GC.KeepAlive(this);
                    if (nRetVal == (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE)
                    {
                        throw ErrorHandler.HandleLibraryError(errorInfo);
                    }

                    // update the cpp
                    item.CellBackColor = nCellBackColor;
                }
                try
                {
                    // The value is a Win32 COLORREF, the format the worker uses.
                    return System.Drawing.ColorTranslator.FromWin32(item.CellBackColor);
                }
                catch (System.Exception)
                {
                    throw ErrorHandler.HandleLibraryError("The color failed to translate.");
                }
            }
            // The worker is updated first. The local cache is written only if that succeeds, or
            // directly when the item is detached, so a failed call leaves the old colour.
            set
            {
                Int32 colorRef = System.Drawing.ColorTranslator.ToWin32(value);

                if (item.ID != ThumbnailItem.THUMBNAILITEM_NOT_IN_COLLECTION_ID)
                {
                    // order of these statements is very important.
                    Int32 nRetVal = (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE;
                    ErrorInfo errorInfo = new ErrorInfo();

                    nRetVal = WorkerImports.TN_SetItemCellBackColor(workerId, item.ID,
                        colorRef, item, errorInfo);
                    GC.KeepAlive(this);
                    if (nRetVal == (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE)
                    {
                        throw ErrorHandler.HandleLibraryError(errorInfo);
                    }
                }

                item.CellBackColor = colorRef;
            }
        }

        public Color CellBorderColor
        {
            get
            {
                if (item.ID != ThumbnailItem.THUMBNAILITEM_NOT_IN_COLLECTION_ID &&
                    item.Filename.Length == 0)
                {
                    // do the query
                    Int32 nRetVal = (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE;
                    Int32 nCellBorderColor;
                    ErrorInfo errorInfo = new ErrorInfo();
                    nRetVal = WorkerImports.TN_GetItemCellBorderColor(workerId, item.ID,
                        out nCellBorderColor, errorInfo);
                    GC.KeepAlive(this);
                    if (nRetVal == (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE)
                    {
                        throw ErrorHandler.HandleLibraryError(errorInfo);
                    }

                    // update the cpp
                    item.CellBorderColor = nCellBorderColor;
                }
                try
                {
                    return System.Drawing.ColorTranslator.FromWin32(item.CellBorderColor);
                }
                catch (System.Exception)
                {
                    throw ErrorHandler.HandleLibraryError("The color failed to translate.");
                }
            }
            set
            {
                // The colour is converted to the COLORREF form the worker stores.
                Int32 colorRef = System.Drawing.ColorTranslator.ToWin32(value);

                if (item.ID != ThumbnailItem.THUMBNAILITEM_NOT_IN_COLLECTION_ID)
                {
                    // order of these statements is very important.
                    Int32 nRetVal = (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE;
                    ErrorInfo errorInfo = new ErrorInfo();

                    nRetVal = WorkerImports.TN_SetItemCellBorderColor(workerId, item.ID,
                        colorRef, item, errorInfo);
                    GC.KeepAlive(this);
                    if (nRetVal == (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE)
                    {
                        throw ErrorHandler.HandleLibraryError(errorInfo);
                    }
                }

                item.CellBorderColor = colorRef;
            }
        }

        public String Descriptor
        {
            get
            {
                // The query uses a 1024-character buffer, matching the length passed to the
                // worker.
                if (item.ID != ThumbnailItem.THUMBNAILITEM_NOT_IN_COLLECTION_ID &&
                    item.Descriptor.Length == 0)
                {
                    // do the query
                    Int32 nRetVal = (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE;
                    StringBuilder pszDescriptor = new StringBuilder(1024);
                    ErrorInfo errorInfo = new ErrorInfo();
                    nRetVal = WorkerImports.TN_GetItemDescriptor(workerId, item.ID,
                        pszDescriptor, 1024,
                        errorInfo);
                    GC.KeepAlive(this);
                    if (nRetVal == (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE)
                    {
                        throw ErrorHandler.HandleLibraryError(errorInfo);
                    }

                    // update the cpp
                    item.Descriptor = pszDescriptor.ToString();
                }
                // The returned text is the stored descriptor followed by DescriptorExt. The setter
                // writes only the first part.
                return item.Descriptor + item.DescriptorExt;
            }
            set
            {
                if (item.ID != ThumbnailItem.THUMBNAILITEM_NOT_IN_COLLECTION_ID)
                {
                    // order of these statements is very important.
                    Int32 nRetVal = (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE;
                    ErrorInfo errorInfo = new ErrorInfo();

                    nRetVal = WorkerImports.TN_SetItemDescriptor(workerId, item.ID,
                        value, errorInfo);
                    GC.KeepAlive(this);
                    if (nRetVal == (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE)
                    {
                        throw ErrorHandler.HandleLibraryError(errorInfo);
                    }
                }
                // we must do the following, even if the item is not in the collection
                // so that we don't lose this attribute when we add it to the collection
                // later
                item.Descriptor = value;
            }
        }

        public String Filename
        {
            get
            {
                if (item.ID != ThumbnailItem.THUMBNAILITEM_NOT_IN_COLLECTION_ID &&
                    item.Filename.Length == 0)
                {
                    // do the query
                    Int32 nRetVal = (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE;
                    // The capacity must match the length argument passed to the worker.
                    StringBuilder pszFilename = new StringBuilder(WorkerImports.INTERNET_MAX_URL_LENGTH);
                    ErrorInfo errorInfo = new ErrorInfo();
                    nRetVal = WorkerImports.TN_GetItemFilename(workerId, item.ID, pszFilename,
                        WorkerImports.INTERNET_MAX_URL_LENGTH,
                        errorInfo);
                    GC.KeepAlive(this);
                    if (nRetVal == (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE)
                    {
                        throw ErrorHandler.HandleLibraryError(errorInfo);
                    }

                    // update the cpp
                    item.Filename = pszFilename.ToString();
                }
                return item.Filename;
            }
            set
            {
                // In a collection, the worker may give the item a new ID when its file changes. It
                // rewrites item, including ID, during the call.
                if (item.ID != ThumbnailItem.THUMBNAILITEM_NOT_IN_COLLECTION_ID)
                {
                    // ID changes each time the item's attributes change.
                    Int32 OldID = item.ID;
                    // order of these statements is very important.
                    Int32 nRetVal = (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE;
                    ErrorInfo errorInfo = new ErrorInfo();

                    nRetVal = WorkerImports.TN_SetItemFilename(workerId, item.ID,
                        value, item, errorInfo);
                    GC.KeepAlive(this);
                    if (nRetVal == (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE)
                    {
                        throw ErrorHandler.HandleLibraryError(errorInfo);
                    }
                    // Tags are keyed by ID, so a tag under the old ID would be orphaned. The new
                    // ID gets no tag until UserTag is set again.
                    if (item.ID != OldID)
                    {
                        // remove the tag stored under the old ID, under the cache's lock
                        SetObjectTag(OldID, null);
                    }

                    return;
                }
                // we want to set the values, even if it is not in the collection, because
                // we may remove it from the collection and check for its properties later.
                else
                {
                    // Detached and unchanged: nothing is reset. A new name clears Type and Status
                    // so the Type getter queries the worker again later.
                    if (item.Filename.CompareTo(value) != 0)
                    {
                        item.Filename = value;
                        // these values are no longer valid, so we need to reset
                        // them so that the Get functions will actually query the worker object
                        item.Type = ThumbnailType.Unknown;
                        item.Status = ThumbnailStatus.NotValidated;
                    }
                }
            }
        }

        public String PdfPassword
        {
            get
            {
                if (item.ID != ThumbnailItem.THUMBNAILITEM_NOT_IN_COLLECTION_ID &&
                    item.Filename.Length == 0)
                {
                    // do the query
                    Int32 nRetVal = (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE;
                    StringBuilder pszPassword = new StringBuilder(WorkerImports.MAX_PATH);
                    ErrorInfo errorInfo = new ErrorInfo();
                    nRetVal = WorkerImports.TN_GetItemPdfPassword(workerId, item.ID,
                        pszPassword, WorkerImports.MAX_PATH,
                        errorInfo);
                    GC.KeepAlive(this);
                    if (nRetVal == (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE)
                    {
                        throw ErrorHandler.HandleLibraryError(errorInfo);
                    }

                    // update the cpp
                    item.PdfPassword = pszPassword.ToString();
                }
                return item.PdfPassword;
            }
            set
            {
                // In a collection, the worker updates item itself. When detached, the cached type
                // and status are cleared because a password change can change how the file
                // validates.
                if (item.ID != ThumbnailItem.THUMBNAILITEM_NOT_IN_COLLECTION_ID)
                {
                    // order of these statements is very important.
                    Int32 nRetVal = (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE;
                    ErrorInfo errorInfo = new ErrorInfo();

                    nRetVal = WorkerImports.TN_SetItemPdfPassword(workerId, item.ID,
                        value, item, errorInfo);
                    GC.KeepAlive(this);
                    if (nRetVal == (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE)
                    {
                        throw ErrorHandler.HandleLibraryError(errorInfo);
                    }
                }
                // we want to set the values, even if it is not in the collection, because
                // we may remove it from the collection and check for its properties later.
                else
                {
                    item.PdfPassword = value;
                    // these values are no longer valid, so we need to reset
                    // them so that the Get functions will actually query the worker object
                    item.Type = ThumbnailType.Unknown;
                    item.Status = ThumbnailStatus.NotValidated;
                }
            }
        }

        public bool PdfRepair
        {
            get
            {
                if (item.ID != ThumbnailItem.THUMBNAILITEM_NOT_IN_COLLECTION_ID &&
                    item.Filename.Length == 0)
                {
                    // do the query
                    Int32 nRetVal = (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE;
                    Int32 pbRepair = (int)BOOL.FALSE;
                    ErrorInfo errorInfo = new ErrorInfo();
                    nRetVal = WorkerImports.TN_GetItemPdfRepair(workerId, item.ID, out pbRepair, errorInfo);
                    GC.KeepAlive(this);
                    if (nRetVal == (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE)
                    {
                        throw ErrorHandler.HandleLibraryError(errorInfo);
                    }

                    // update the cpp
                    item.PdfRepair = (pbRepair == (int)BOOL.TRUE);
                }

                return item.PdfRepair;
            }

            set
            {
                // Same pattern as PdfPassword: the worker is updated when in a collection;
                // otherwise the cache is changed and type and status are cleared.
                if (item.ID != ThumbnailItem.THUMBNAILITEM_NOT_IN_COLLECTION_ID)
                {
                    // order of these statements is very important.
                    Int32 nRetVal = (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE;
                    ErrorInfo errorInfo = new ErrorInfo();

                    nRetVal = WorkerImports.TN_SetItemPdfRepair(workerId, item.ID,
                        Convert.ToInt32(value, CultureInfo.InvariantCulture), item, errorInfo);
                    GC.KeepAlive(this);
                    if (nRetVal == (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE)
                    {
                        throw ErrorHandler.HandleLibraryError(errorInfo);
                    }
                }
                // we want to set the values, even if it is not in the collection, because
                // we may remove it from the collection and check for its properties later.
                else
                {
                    item.PdfRepair = value;
                    // these values are no longer valid, so we need to reset
                    // them so that the Get functions will actually query the worker object
                    item.Type = ThumbnailType.Unknown;
                    item.Status = ThumbnailStatus.NotValidated;
                }
            }
        }

        public Boolean MultiPage					// True if item has more than one page
        {
            get
            {
                // we go into this block EVERY TIME if we don't know the page count yet.
                // but once we get it, the getItemPageCount will never be executed again.
                if (item.PageCount == -1 &&
                    ThumbnailType.ParentDirectory != item.Type &&
                    ThumbnailType.SubDirectory != item.Type)
                {
                    Int32 nRetVal = (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE;
                    ErrorInfo errorInfo = new ErrorInfo();

                    nRetVal = WorkerImports.TN_GetItemPageCount(workerId, item.ID, item, errorInfo);
                    GC.KeepAlive(this);
                    if (nRetVal == (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE)
                    {
                        throw ErrorHandler.HandleLibraryError(errorInfo);
                    }
                }
                return (item.PageCount > 1);
            }
        }

        /// <summary>
        /// Returns 0 for directories without caching it, so item.PageCount stays -1 for them.
        /// </summary>
        public Int32 PageCount						// Count thumbnails in item
        {
            get
            {
                Int32 PageCountResult = -1;
                if (item.PageCount == -1)
                {
                    // cannot get the PageCount of a directory type
                    if (ThumbnailType.ParentDirectory != item.Type &&
                        ThumbnailType.SubDirectory != item.Type)
                    {
                        Int32 nRetVal = (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE;
                        ErrorInfo errorInfo = new ErrorInfo();

                        // The worker writes the count into item, which is read back below.
                        nRetVal = WorkerImports.TN_GetItemPageCount(workerId, item.ID, item, errorInfo);
                        GC.KeepAlive(this);
                        if (nRetVal == (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE)
                        {
                            throw ErrorHandler.HandleLibraryError(errorInfo);
                        }
                        PageCountResult = item.PageCount;
                    }
                    else
                    {
                        // this is the default PageCount of a directory
                        PageCountResult = 0;
                    }
                }
                else
                {
                    PageCountResult = item.PageCount;
                }
                return PageCountResult;
            }
        }

        //
        // Layout Stuff
        //
        public Int32 CadLayoutCount
        {
            // Non-CAD items report 0. For CAD items the layout count is the page count.
            get
            {
                // only returns a valid int when used for CAD types
                // this shouldn't happen, since the GUI won't have CAD layout
                // info in it if it isn't a cad
                if (ThumbnailType.Cad != item.Type)
                {
                    return 0;
                }
                else
                {
                    return PageCount;
                }
            }
        }

        public Int32 Page                 // Page number to display
        {
            get
            {
                // this should never be the case really
                if (ThumbnailType.ParentDirectory != item.Type &&
                    ThumbnailType.SubDirectory != item.Type)
                {
                    // A PageNum of -1 means unknown. Detached items return the cached value, even
                    // -1, without asking the worker.
                    if (item.ID != ThumbnailItem.THUMBNAILITEM_NOT_IN_COLLECTION_ID &&
                        (-1 == item.PageNum))
                    {
                        Int32 nRetVal = (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE;
                        Int32 nPageNum;
                        ErrorInfo errorInfo = new ErrorInfo();
                        nRetVal = WorkerImports.TN_GetItemPage(workerId, item.ID, out nPageNum,
                            errorInfo);
                        GC.KeepAlive(this);
                        if (nRetVal == (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE)
                        {

                            throw ErrorHandler.HandleLibraryError(errorInfo);
                        }
                        // update the cpp
                        item.PageNum = nPageNum;
                    }
                    return item.PageNum;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                // only valid to set if it isn't a directory
                if (ThumbnailType.ParentDirectory != item.Type &&
                    ThumbnailType.SubDirectory != item.Type)
                {
                    if (item.ID != ThumbnailItem.THUMBNAILITEM_NOT_IN_COLLECTION_ID)
                    {
                        // order of these statements is very important.
                        Int32 nRetVal = (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE;
                        ErrorInfo errorInfo = new ErrorInfo();
                        // item.ID could be changed
                        nRetVal = WorkerImports.TN_SetItemPage(workerId, item.ID, value,
                            item, errorInfo);
                        GC.KeepAlive(this);
                        if (nRetVal == (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE)
                        {
                            throw ErrorHandler.HandleLibraryError(errorInfo);
                        }
                    }
                    else
                    {
                        // A detached item only updates its cache, which is used once the item
                        // joins a collection.
                        if (item.PageNum != value)
                        {
                            item.PageNum = value;
                            return;
                        }
                    }
                }
                else
                {
                    // error
                    throw ErrorHandler.HandleLibraryError("Cannot set/modify the Page for an item that is a directory");
                }
            }
        }

        // wrapper functions
        public Int32 CadLayoutNumber
        {
            // only valid for CAD types!
            get
            {
                // The layout number is the page number, and is readable only for CAD items.
                if (ThumbnailType.Cad != item.Type)
                {
                    // throw instead of return to the user.
                    throw ErrorHandler.HandleLibraryError(new ErrorInfo(InternalConstants.TN_ERROR_ILLEGAL_OPERATION, "Layout information access only valid for a ThumbnailItem of type 'Cad'"));
                }
                // page = layoutnumber
                return Page;
            }
            set
            {
                if (ThumbnailType.Cad != item.Type)
                {
                    throw ErrorHandler.HandleLibraryError(new ErrorInfo(InternalConstants.TN_ERROR_ILLEGAL_OPERATION, "Layout information access only valid for a ThumbnailItem of type 'Cad'"));
                }
                // Goes through Page so the directory checks and worker update apply.
                Page = value;
            }
        }

        public ThumbnailStatus Status							// Status of item.  See enumerated constants: ThumbnailStatus
        {
            get
            {
                // query the worker whenever the item is in the collection
                if (item.ID != ThumbnailItem.THUMBNAILITEM_NOT_IN_COLLECTION_ID)
                {
                    ThumbnailStatus nStatus = ThumbnailStatus.NotValidated;
                    Int32 nRetVal = (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE;
                    ErrorInfo errorInfo = new ErrorInfo();

                    nRetVal = WorkerImports.TN_GetItemStatus(workerId, item.ID, out nStatus, errorInfo);
                    GC.KeepAlive(this);
                    if (nRetVal == (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE)
                    {

                        throw ErrorHandler.HandleLibraryError(errorInfo);
                    }

                    // update the cpp
                    item.Status = nStatus;
                }

                return item.Status;
            }
        }                    // .Status

        public ThumbnailType Type								// Item type.  See enumerated constants: ThumbnailType
        {
            get
            {
                // Type is queried only while both the type is unknown and the status is not yet
                // validated. Setters on detached items reset both fields to trigger this.
                if ((item.Type == ThumbnailType.Unknown) &&
                    (item.Status == ThumbnailStatus.NotValidated))
                {
                    Int32 nRetVal = (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE;
                    ErrorInfo errorInfo = new ErrorInfo();

                    nRetVal = WorkerImports.TN_GetItemType(workerId, item.ID, item, errorInfo);
                    GC.KeepAlive(this);
                    if (nRetVal == (int)LEADTOOLS_TX_RETURN_TYPE.FAILURE)
                    {
                        throw ErrorHandler.HandleLibraryError(errorInfo);
                    }
                }

                return item.Type;
            }
        }                    // .Type

        public Int32 ErrorNumber								// Error number associated with this item
        {
            get
            {
                return item.ErrorNumber;
            }
        }                    // .ErrorNumber

        public string ErrorDescription							// Descriptive text associated with the error number
        {
            get
            {
                return item.ErrorDescription;
            }
        }                    // .ErrorDescription

        /// <summary>
        /// The getter always returns the local copy. The setter also records the value in the
        /// shared cache when the item is in a collection, so the collection can restore it through
        /// SetUserTagValueFromCache.
        /// </summary>
        public object UserTag									// User-defined
        {
            get
            {
                return tag;
            }
            set
            {
                if (item.ID != ThumbnailItem.THUMBNAILITEM_NOT_IN_COLLECTION_ID)
                {
                    // call the delegate function, which merely invokes ItemCollection.SetObjectTag
                    // we do this so as not to tightly couple ItemCollection, and ThumbnailItem objects
                    m_SetObjectTag(item.ID, value);
                }

                // Set even when detached, so the tag survives until the item is added to a
                // collection.
                tag = value;
            }
        }

        /// <summary>
        /// Updates only the local field, without touching the shared cache it came from.
        /// </summary>
        internal void SetUserTagValueFromCache(object userTag)
        {
            tag = userTag;
        }



    }  // public class ThumbnailItem
} // namespace 
