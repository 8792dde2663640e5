/*
 * Wraps a native thumbnail worker in a Windows Forms user control. The constructor loads the
 * worker library, registers a design-mode callback and creates a worker instance, then builds the
 * item, selection, filter, licensing and annotation-search collections around that instance's
 * handle. Most properties and methods forward to one WorkerImports call keyed by workerId, turn a
 * zero result code into an exception through ErrorHandler, and call GC.KeepAlive so the control
 * stays reachable through the native call. The Load handler binds the worker to the window handle
 * and creates the events object. Dispose clears this control's entries from the shared tag cache,
 * shuts down and destroys the worker, and unloads the worker library.
 */
using System;
using System.Reflection;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Runtime.InteropServices;

using Drarivan.Common.Net;


namespace Drarivan.ThumbnailXpressSdk
{
    /// <summary>
    /// Represents an instance of ThumbnailXpress
    /// </summary>
    [ToolboxBitmap(typeof(ThumbnailXpress), "ThumbnailXpress.ico")]
    public class ThumbnailXpress : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Sizes every StringBuilder this class hands to the worker or to DragQueryFile, and the
        /// same number is passed as the buffer length, so the native side is told exactly the
        /// capacity that was allocated.
        /// </summary>
        internal const int MAX_PATH = 260; // Used for Global Buffers

        //Runtime Licensing Model
        internal Licensing          prvLicense;

        // All members of these types are initialized to their default/null vlues
        internal ThumbnailItemCollection           tnItems;
        /// <summary>
        /// Wrapper over the worker's current selection, bound to the same workerId as the items
        /// collection and exposed read-only through SelectedItems.
        /// </summary>
        internal SelectedThumbnailItemCollection   tnSelectedItems;
        /// <summary>
        /// Filters registered on this control's worker. CreateFilter passes this instance to each
        /// new Filter, while CreateFilterCollection builds a separate collection on the same
        /// worker.
        /// </summary>
        internal FilterCollection                  tnFilters;

        /// <summary>
        /// Created in the Load handler once the window is bound, with this control passed in. It
        /// stays null until Load has run.
        /// </summary>
        private ThumbnailXpressEvents eventsObject;

        //Initial value given is to signify initial value was not yet set
        private Icon                 customErrorIcon = null;

        //Initial value given is to signify initial value was not yet set
        private Icon                 customGeneratingIcon = null;

        /// <summary>
        /// this will hold TN_initialize which returns the worker id for ThumbnailXpress
        /// </summary>
        private IntPtr workerId = IntPtr.Zero;

        /// <summary>
        /// pegId for the Purview worker instance
        /// </summary>
        private IntPtr pegID = IntPtr.Zero;

        /// <summary>
        /// event delegate for TN_SELECTED_INDEX_CHANGED events
        /// </summary>
        public event ThumbnailXpressEvents.SelectedIndexChangedEventHandler SelectedIndexChanged
        {
            // Only stores the handler. The worker's SelectedIndexChange notification is switched
            // on once in the constructor, whether or not anyone subscribes.
            add
            {
                _SelectedIndexChanged += value;
            }
            remove
            {
                _SelectedIndexChanged -= value;
            }

        }

        /// <summary>
        /// event delegate for TN_ERROR events
        /// </summary>
        public event ThumbnailXpressEvents.ErrorEventHandler Error
        {
            // Enables the worker's Error notification on every add, not only the first, so the
            // enable call repeats for each extra handler.
            add
            {
                _ErrorEvent += value;
                WorkerImports.TN_EnableEvent(this.workerId, ThumbnailXpressEvents.EventType.Error, Convert.ToInt32(true));
            }
            // The worker notification is switched off only when the last handler is gone and the
            // delegate becomes null. Removing one of two handlers leaves it on.
            remove
            {
                _ErrorEvent -= value;
                // A null delegate is the sole test for "no subscribers left", so the worker's
                // setting follows the managed handler list.
                if (_ErrorEvent == null)
                    WorkerImports.TN_EnableEvent(this.workerId, ThumbnailXpressEvents.EventType.Error, Convert.ToInt32(false));

            }

        }

        /// <summary>
        /// event delegate for TN_ITEM_COMPLETE events
        /// </summary>
        public event ThumbnailXpressEvents.ItemCompleteEventHandler ItemComplete
        {
            // Same pattern as Error: each added handler re-enables the worker's ItemComplete
            // notification.
            add
            {
                _ItemComplete += value;
                WorkerImports.TN_EnableEvent(this.workerId, ThumbnailXpressEvents.EventType.ItemComplete, Convert.ToInt32(true));
            }
            remove
            {
                _ItemComplete -= value;
                // Disabled in the worker only once the last ItemComplete handler has been removed.
                if (_ItemComplete == null)
                    WorkerImports.TN_EnableEvent(this.workerId, ThumbnailXpressEvents.EventType.ItemComplete, Convert.ToInt32(false));
            }

        }

        /// <summary>
        /// event delegate for TN_LOAD_FROM_STREAM events
        /// </summary>
        public event ThumbnailXpressEvents.LoadFromStreamEventHandler LoadFromStream
        {
            // Stored only. Unlike Error and ItemComplete, no worker notification is switched on or
            // off here.
            add
            {
                _LoadFromStream += value;
            }
            remove
            {
                _LoadFromStream -= value;
            }

        }

        /// <summary>
        /// event delegate for tn drag leave events
        /// </summary>
        public event ThumbnailXpressEvents.DragLeaveEventHandler DragLeave
        {
            // The drag-related accessors, from here through QueryContinueDrag, only keep the
            // delegate. They replace the base control's events of the same names with this class's
            // own backing fields.
            add
            {
                _DragLeave += value;
            }
            remove
            {
                _DragLeave -= value;
            }

        }

        /// <summary>
        /// event delegate for tn drag drop events
        /// </summary>
        public event ThumbnailXpressEvents.DragDropEventHandler DragDrop
        {
            add
            {
                _DragDrop += value;
            }
            remove
            {
                _DragDrop -= value;
            }

        }
        /// <summary>
        /// event delegate for tn drag enter events
        /// </summary>
        public event ThumbnailXpressEvents.DragEnterEventHandler DragEnter
        {
            add
            {
                _DragEnter += value;
            }
            remove
            {
                _DragEnter -= value;
            }

        }
        /// <summary>
        /// event delegate for for tn drag over events
        /// </summary>
        public event ThumbnailXpressEvents.DragOverEventHandler DragOver
        {
            add
            {
                _DragOver += value;
            }
            remove
            {
                _DragOver -= value;
            }

        }
        /// <summary>
        /// event delegate for for tn give feedback events
        /// </summary>
        public event ThumbnailXpressEvents.GiveFeedbackEventHandler GiveFeedback
        {
            add
            {
                _GiveFeedback += value;
            }
            remove
            {
                _GiveFeedback -= value;
            }

        }
        /// <summary>
        /// event delegate for tn query continue drag events
        /// </summary>
        public event ThumbnailXpressEvents.QueryContinueDragEventHandler QueryContinueDrag
        {
            add
            {
                _QueryContinueDrag += value;
            }
            remove
            {
                _QueryContinueDrag -= value;
            }

        }

        //event handler declarations
        private ThumbnailXpressEvents.SelectedIndexChangedEventHandler _SelectedIndexChanged;
        /// <summary>
        /// Null when no Error handler is attached. The remove accessor checks this to decide when
        /// to disable the worker's Error notification.
        /// </summary>
        private ThumbnailXpressEvents.ErrorEventHandler _ErrorEvent;
        /// <summary>
        /// Null when no ItemComplete handler is attached. It drives the disabling of the worker's
        /// ItemComplete notification in the same way.
        /// </summary>
        private ThumbnailXpressEvents.ItemCompleteEventHandler _ItemComplete;
        private ThumbnailXpressEvents.LoadFromStreamEventHandler _LoadFromStream;
        private ThumbnailXpressEvents.DragLeaveEventHandler _DragLeave;
        private ThumbnailXpressEvents.DragDropEventHandler _DragDrop;
        private ThumbnailXpressEvents.DragEnterEventHandler _DragEnter;
        private ThumbnailXpressEvents.DragOverEventHandler _DragOver;
        private ThumbnailXpressEvents.GiveFeedbackEventHandler _GiveFeedback;
        private ThumbnailXpressEvents.QueryContinueDragEventHandler _QueryContinueDrag;


        /// <summary>
        /// Calls the protected OnPaint from elsewhere in the assembly, so a supplied PaintEventArgs
        /// can make the control paint and reach any Paint subscribers.
        /// </summary>
        internal void GeneratePaintEvent(PaintEventArgs e)
        {
            this.OnPaint(e);
        }
        /// <summary>
        /// Each Generate method checks its backing delegate for null before invoking it. Raising an
        /// event with no subscriber therefore does nothing, and the sender passed is always this
        /// control.
        /// </summary>
        internal void GenerateIndexChangedEvent(EventArgs e)
        {
            if (_SelectedIndexChanged != null)
                _SelectedIndexChanged(this, e);
        }
        /// <summary>
        /// Delivers error details to subscribers only; with no Error handler attached nothing
        /// happens here, and the worker notification is also off.
        /// </summary>
        internal void GenerateErrorEvent(ErrorEventArgs e)
        {
            if (_ErrorEvent != null)
                _ErrorEvent(this, e);
        }
        /// <summary>
        /// ItemComplete handlers receive the args object exactly as passed in, on the caller's
        /// thread.
        /// </summary>
        internal void GenerateItemCompleteEvent(ItemCompleteEventArgs e)
        {
            if (_ItemComplete != null)
                _ItemComplete(this, e);
        }
        /// <summary>
        /// LoadFromStream has no worker enable call in its accessors, so it relies only on the
        /// delegate being non-null here.
        /// </summary>
        internal void GenerateLoadFromStreamEvent(LoadFromStreamEventArgs e)
        {
            if (_LoadFromStream != null)
                _LoadFromStream(this, e);
        }
        internal void GenerateDragLeaveChangedEvent(EventArgs e)
        {
            if (_DragLeave != null)
                _DragLeave(this, e);
        }
        /// <summary>
        /// DragEventArgs is a reference type, so an Effect set by a handler is visible to the
        /// caller once this returns.
        /// </summary>
        internal void GenerateDragDropChangedEvent(DragEventArgs e)
        {
            if (_DragDrop != null)
                _DragDrop(this, e);
        }
        internal void GenerateDragEnterChangedEvent(DragEventArgs e)
        {
            if (_DragEnter != null)
                _DragEnter(this, e);
        }
        internal void GenerateDragOverChangedEvent(DragEventArgs e)
        {
            if (_DragOver != null)
                _DragOver(this, e);
        }
        /// <summary>
        /// GiveFeedbackEventArgs is forwarded unchanged, so a handler's choice about default
        /// cursors is seen by the caller.
        /// </summary>
        internal void GenerateGiveFeedbackChangedEvent(GiveFeedbackEventArgs e)
        {
            if (_GiveFeedback != null)
                _GiveFeedback(this, e);
        }
        /// <summary>
        /// A handler can set Action on the QueryContinueDragEventArgs, and the caller reads it
        /// after this returns.
        /// </summary>
        internal void GenerateQueryContinueDragChangedEvent(QueryContinueDragEventArgs e)
        {
            if (_QueryContinueDrag != null)
                _QueryContinueDrag(this, e);
        }

      
        /// <summary>
        /// Win32 shell call on a drop handle. With iFile set to -1 it returns the number of dropped
        /// files. Otherwise it copies that file's name into fName, up to fnSize characters
        /// including the terminator, and returns the length copied, or 0 on failure. Unicode
        /// marshalling matches the StringBuilder buffers used below.
        /// </summary>
        [DllImport("shell32.Dll", CharSet = CharSet.Unicode)]
        private static extern uint DragQueryFile(IntPtr hDrop, int iFile, StringBuilder fName, int fnSize);


        //Metafile stuff
        private const int CONTROL_TYPE_DOTNET = 0;

        //Hide for Metafile stuff in WorkerConstants.cs
        internal static WorkerImports.DesignRunProc ptrDesignRun;
        /// <summary>
        /// Static, so only the first ThumbnailXpress constructed in the process creates
        /// ptrDesignRun. Every later instance passes that same delegate to the worker.
        /// </summary>
        private static bool bInit = false;

        // put in class declarations
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Internal use only
        /// </summary>
        public ThumbnailXpress()
        {
            // Sets the name and the default 200 by 200 size, and attaches the Load handler that
            // later binds the worker to the window handle.
            InitializeComponent();

            //Initialize workerId
            int resultCode = 0;

            // Load MM2 worker
            WorkerImports.LoadWorkerDllFromResource();

            //setup metafile handling

            if (!bInit)
            {
                // The delegate is kept in a static field so the garbage collector cannot reclaim
                // it while native code holds the function pointer. It is bound to this first
                // instance's OnDesignRun.
                ptrDesignRun = new WorkerImports.DesignRunProc(OnDesignRun);
                bInit = true;
            }

            // TN_Initialize fills this on failure, and it becomes the thrown exception.
            ErrorInfo Err = new ErrorInfo();

            //Call Purview-> Worker Protocol needs this for MetaFile stuff
            WorkerImports.TN_DesignRun(CONTROL_TYPE_DOTNET, ptrDesignRun, new IntPtr(17));

            //Call purview to initiaize new worker with options
            resultCode = WorkerImports.TN_Initialize(out this.workerId, out this.pegID, IntPtr.Zero, this.GetType().Assembly.CodeBase, Err, CONTROL_TYPE_DOTNET, 0);
            // Keeps this control reachable until after the native call. Its finalizer, which runs
            // Dispose and destroys the worker, therefore cannot run while TN_Initialize is still
            // in progress. The same call follows native calls throughout this class.
            GC.KeepAlive(this);
            // A zero result code means failure, here and in every wrapper below. Throwing here
            // leaves the collections further down unset.
            if (0 == resultCode)
                throw ErrorHandler.HandleLibraryError(Err);

            //Set defaults for events
            WorkerImports.TN_EnableEvent(this.workerId, ThumbnailXpressEvents.EventType.SelectedIndexChange, Convert.ToInt32(true));

            // Create collection objects
            this.tnItems = new ThumbnailItemCollection(this.workerId);
            // Every collection wraps the same workerId, so all of them operate on the one native
            // instance created above.
            this.tnSelectedItems = new SelectedThumbnailItemCollection(this.workerId);
            this.tnFilters = new FilterCollection(this.workerId);
            // The licensing wrapper is bound to this worker instance, not shared between controls.
            this.prvLicense = new Licensing(this.workerId);
            // Default annotation search order: three internal rules added in a fixed sequence.
            // AnnotationSearchOrder exposes this same collection instance.
            this.annotationSearchOrder = new AnnotationSearchRuleCollection<AnnotationSearchRule>(this.workerId);
            this.annotationSearchOrder.Add(new InternalAnnotationSearchRule(InternalAnnotationType.ImagingForWindows));
            this.annotationSearchOrder.Add(new InternalAnnotationSearchRule(InternalAnnotationType.NotateXpress));
            this.annotationSearchOrder.Add(new InternalAnnotationSearchRule(InternalAnnotationType.Xfdf));
        }

        /// <summary>
        /// Internal use only.
        /// Free the resources allocated when the component is no longer needed
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            GC.KeepAlive(this);
            // Remove any cached item object tags for this instance
            lock(typeof(CatchItemObjectTags))
            {
                // The tag cache is static and shared by every instance, so only the IDs of this
                // control's items are removed. This must happen under the same lock that other
                // users of the cache take. It runs before the worker is shut down further on,
                // while Items still reflects the live worker. Items is null when the constructor
                // failed before making it, and the finalizer still runs this.
                for(int i = 0; this.Items != null && i < this.Items.Count; i++)
                {
                    // Only IDs already present in the shared cache are removed. Items that never
                    // had a tag cached are skipped.
                    int ItemId = Items[i].ID;
                    if (CatchItemObjectTags.CacheItemObjectTags.ContainsKey (ItemId)==true) 
                        CatchItemObjectTags.CacheItemObjectTags.Remove(ItemId);
                }
            }

            // Managed child components are released only on an explicit Dispose. On the finalizer
            // path (disposing false) they are left alone, while the cache cleanup above and the
            // worker teardown below run in both cases.
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Base disposal runs before the worker is shut down, so the base control's cleanup,
            // including releasing the window when disposing, happens while the worker instance
            // still exists.
            base.Dispose( disposing );

            // Shutdown comes before Destroy. workerId is cleared only when TN_Destroy returns
            // nonzero; a zero result leaves the handle set. Once it is cleared, a repeated Dispose
            // skips this block.
            if (this.workerId != System.IntPtr.Zero)
            {
                // Shut down the worker
                WorkerImports.TN_Shutdown(this.workerId);
                // destroy the worker instance
                int result = WorkerImports.TN_Destroy(this.workerId);
                if ( result != 0 )
                    this.workerId = System.IntPtr.Zero;
            }

            //Release worker dll
            WorkerImports.UnloadWorkerDll();
        }

        /// <summary>
        /// Design-run callback handed to the worker as ptrDesignRun. It reports whether the control
        /// is hosted in a designer, and pUser is not read. Because the delegate is created once per
        /// process, the DesignMode consulted is that of the first instance constructed.
        /// </summary>
        internal bool OnDesignRun(IntPtr pUser)
        {
            if ( base.DesignMode == true )
                return (true);
            else
                return (false);
        }

        /// <summary>
        /// Internal Use Only, Load handler
        /// </summary>
        private void ThumbnailXpress_Load(object sender ,EventArgs e)
        {
            //Set the window
            ErrorInfo Err = new ErrorInfo();
            // The worker is bound to the window here, after construction, and reading Handle
            // creates the window if it does not exist yet. A failure throws out of the Load
            // handler with the worker's ErrorInfo.
            if (WorkerImports.TN_SetWindow (this.workerId, this.Handle, Err) == 0)
                throw ErrorHandler.HandleLibraryError(Err);

            //Setup event delegates
            this.eventsObject = new ThumbnailXpressEvents(this.workerId, this);
        }

        /// <summary>
        /// Read Only, Version property
        /// </summary>
        [ Browsable( false ) ]
        public string Version
        {
            get
            {
                // Reports the version of the assembly containing this code, not that of the native
                // worker or of the calling application.
                Assembly executingAssembly = Assembly.GetExecutingAssembly();
                AssemblyName assemblyName = executingAssembly.GetName();
                return (assemblyName.Version.ToString());
            }
        }
        
        /// <summary>
        /// Custom icon to be placed in the thumbnail place of error'ed images.
        /// Default is a picture of a broken box.
        /// </summary>
        [ Browsable( false ) ]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Icon CustomErrorIcon
        {
            get
            {
                // Each read asks the worker for its current icon handle and wraps it with
                // Icon.FromHandle, replacing the cached field. An Icon made this way does not own
                // the native handle, so disposing it leaves the worker's icon alone.
                IntPtr hIcon = IntPtr.Zero ;
                int resultCode = WorkerImports.TN_GetCustomErrorIcon(this.workerId, out hIcon);
                // No ErrorInfo is passed to this worker call, so failure is reported with a fixed
                // message.
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get CustomErrorIcon failed.");
                //Convert IntPtr to an Icon object.
                //Note: on the .NET platform, 
                //   All IntPtr objects returned from unmanaged code should use : FromHandle
                this.customErrorIcon = Icon.FromHandle(hIcon);
                return(this.customErrorIcon);
            }
            set
            {
                // The field is assigned before the worker is called. After a failed set it still
                // holds the rejected icon until the next read refreshes it. Only the icon's Handle
                // crosses to the worker.
                this.customErrorIcon = value;
                int resultCode;
                ErrorInfo Err = new ErrorInfo();
                resultCode = WorkerImports.TN_SetCustomErrorIcon(this.workerId,this.customErrorIcon.Handle,Err);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Set CustomErrorIcon failed.");
            }
        }

        /// <summary>
        /// Custom icon to be placed while the image is being loaded.
        /// Default is a picture of a binoculars.
        /// </summary>
        [ Browsable( false ) ]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Icon CustomGeneratingIcon
        {
            get
            {
                // Same read pattern as CustomErrorIcon: a fresh FromHandle wrapper on every get,
                // stored in the field.
                IntPtr hIcon = IntPtr.Zero ;
                int resultCode = WorkerImports.TN_GetCustomGeneratingIcon(this.workerId ,out hIcon);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get CustomGeneratingIcon failed.");
                //Convert IntPtr to an Icon object.
                //Note: on the .NET platform, 
                //   All IntPtr objects returned from unmanaged code should use : FromHandle
                this.customGeneratingIcon = Icon.FromHandle(hIcon);
                return(this.customGeneratingIcon);
            }
            set
            {
                // As with the error icon, the field is updated first and only the Handle is sent
                // to the worker.
                this.customGeneratingIcon = value;
                int resultCode;
                ErrorInfo Err = new ErrorInfo();
                resultCode = WorkerImports.TN_SetCustomGeneratingIcon(this.workerId,this.customGeneratingIcon.Handle,Err);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Set CustomGeneratingIcon failed.");
            }
        }

        /// <summary>
        /// Contains all of the ThumbnailXpress items currently within this instance.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ThumbnailItemCollection Items { get {return(this.tnItems);} }

        /// <summary>
        /// Contains all of the ThumbnailXpress items that are currently selected within this instance.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SelectedThumbnailItemCollection SelectedItems { get {return(this.tnSelectedItems);} }

        /// <summary>
        /// Contains all of the Filters registered within this instance.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FilterCollection Filters { get {return(this.tnFilters);} }

        /// <summary>
        /// Runtime licensing model
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Licensing Licensing { get {return(this.prvLicense);} }

        /// <summary>
        /// Indicates the control's unselected items cell background color
        /// </summary>
        [Browsable(true)]
        [Category("ThumbnailXpress")]
        [Description("Indicates the control's unselected items cell background color")]
        public override Color BackColor
        {
            get
            {
                // Unlike ForeColor, this value is read back from the worker, not from the base
                // control. The worker stores a Win32 COLORREF laid out as 0x00BBGGRR, so 0x0000FF
                // translates to red.
                Color color;
                int resultCode = 0;
                int resultValue = 0;
                resultCode = WorkerImports.TN_GetBackgroundColor(this.workerId,out resultValue);
                GC.KeepAlive(this);
                if (resultCode == 0) 
                    throw ErrorHandler.HandleLibraryError("Get BackgroundColor failed.");
                try 
                {
                    color = System.Drawing.ColorTranslator.FromWin32(resultValue);
                }
                catch (Exception) 
                {
                    throw ErrorHandler.HandleLibraryError("The color failed to translate.");
                }
                return(color);
            }
            set
            {
                //PInvoke
                int resultCode = 0;
                // ToWin32 packs red into the low byte: Color.FromArgb(255, 16, 32, 64) becomes
                // 0x402010. Alpha is dropped, so a translucent color is stored as opaque.
                int newValue = System.Drawing.ColorTranslator.ToWin32 (value);
                resultCode = WorkerImports.TN_SetBackgroundColor(this.workerId, newValue);
                GC.KeepAlive(this);
                if (resultCode == 0) 
                    throw ErrorHandler.HandleLibraryError("Set BackColor failed.");
                // The base property is set only after the worker has accepted the color. This
                // keeps the base BackColor, and the BackColorChanged event it raises, in step with
                // the worker.
                base.BackColor = value;
            }
        }

        /// <summary>
        /// Indicates the control's color of any descriptor text
        /// </summary>
        [Browsable(true)]
        [Category("ThumbnailXpress")]
        [Description("Indicates the control's color of any descriptor text")]
        public override Color ForeColor
        {
            get
            {
                // Returns the base value without asking the worker. It matches the worker only as
                // long as every change goes through the setter below.
                return(base.ForeColor);
            }
            set
            {
                //PInvoke
                int resultCode = 0;
                int newValue = System.Drawing.ColorTranslator.ToWin32 (value);
                // The worker receives the COLORREF form, where alpha is discarded, while the base
                // control keeps the full Color value.
                resultCode = WorkerImports.TN_SetForeColor(this.workerId, newValue);
                GC.KeepAlive(this);
                if (resultCode == 0) 
                    throw ErrorHandler.HandleLibraryError("Set ForeColor failed.");
                // Updated after the worker call succeeds, so a rejected color leaves both the
                // worker and the getter unchanged.
                base.ForeColor = value;
            }
        }

        /// <summary>
        /// Indicates the control's selected items cell background color.
        /// </summary>
        [Browsable(true)]
        [Category("ThumbnailXpress")]
        [Description("Indicates the control's selected items cell background color.")]
        public Color SelectBackColor
        {
            get
            {
                // No base property backs this color, so the worker is the only place it is stored.
                int resultCode = 0;
                int resultValue = 0;
                resultCode = WorkerImports.TN_GetSelectBackgroundColor(this.workerId , out resultValue);
                GC.KeepAlive(this);
                if (resultCode == 0) 
                    throw ErrorHandler.HandleLibraryError("Get SelectBackColor failed.");
                return(System.Drawing.ColorTranslator.FromWin32 (resultValue));
            }
            set
            {
                int resultCode = 0;
                // Same COLORREF conversion as BackColor: channels are packed as 0x00BBGGRR and
                // alpha is dropped.
                int newValue = System.Drawing.ColorTranslator.ToWin32 (value);
                resultCode = WorkerImports.TN_SetSelectBackgroundColor(this.workerId, newValue);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Set SelectBackColor failed.");
            }
        }

        /// <summary>
        /// Indicates the control's controls descriptor text background color.
        /// </summary>
        [Browsable(true)]
        [Category("ThumbnailXpress")]
        [Description("Indicates the control's controls descriptor text background color.")]
        public Color TextBackColor
        {
            get
            {
                int resultCode = 0;
                int resultValue = 0;
                // Like SelectBackColor, this color exists only in the worker and is read back on
                // every get.
                resultCode = WorkerImports.TN_GetTextBackgroundColor(this.workerId, out resultValue);
                GC.KeepAlive(this);
                if (resultCode == 0) 
                    throw ErrorHandler.HandleLibraryError("Get TextBackColor failed.");
                return(System.Drawing.ColorTranslator.FromWin32 (resultValue));
            }
            set
            {
                int resultCode = 0;
                int newValue = System.Drawing.ColorTranslator.ToWin32 (value);
                resultCode = WorkerImports.TN_SetTextBackgroundColor(this.workerId, newValue);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Set TextBackColor failed.");
            }
        }

        /// <summary>
        /// Indicates the control's cell spacing color.
        /// </summary>
        [Browsable(true)]
        [Category("ThumbnailXpress")]
        [Description("Indicates the control's cell spacing color.")]
        public Color CellSpacingColor
        {
            get
            {
                int resultCode = 0;
                int resultValue = 0;
                // Read from the worker and converted from COLORREF, with no managed copy kept.
                resultCode = WorkerImports.TN_GetCellSpacingColor(this.workerId ,out resultValue);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get CellSpacingColor failed.");
                return(System.Drawing.ColorTranslator.FromWin32 (resultValue));
            }
            set
            {
                int resultCode = 0;
                int newValue = System.Drawing.ColorTranslator.ToWin32 (value);
                resultCode = WorkerImports.TN_SetCellSpacingColor(this.workerId, newValue);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Set CellSpacingColor failed.");
            }
        }

        /// <summary>
        /// Indicates the item selection mode for the control.
        /// </summary>
        [Browsable(true)]
        [Category("ThumbnailXpress")]
        [Description("Indicates the item selection mode for the control.")]
        public SelectionMode SelectionMode
        {
            get
            {
                // The worker writes the enum directly through the out parameter, so the managed
                // SelectionMode values must use the worker's numbering.
                int resultCode = 0;
                SelectionMode resultValue;
                resultCode = WorkerImports.TN_GetSelectionMode(this.workerId, out resultValue);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get SelectionMode failed.");
                return(resultValue);
            }
            set
            {
                int resultCode = 0;
                ErrorInfo Err = new ErrorInfo();
                // Setters that pass ErrorInfo throw with the worker's own error details. Those
                // that don't pass it throw with a fixed message instead.
                resultCode = WorkerImports.TN_SetSelectionMode(this.workerId, value, Err);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError(Err);
            }
        }

        /// <summary>
        /// Indicates the control's descriptor font.
        /// </summary>
        [Browsable(true)]
        [Category("ThumbnailXpress")]
        [Description("Indicates the control's descriptor font.")]
        public override Font Font
        {
            get
            {
                return(base.Font);
            }
            set
            {
                Font newFontValue = value;
                int resultCode = 0;
                // ToLogFont fills this structure from the managed font, which supplies every field
                // sent to the worker below.
                LogFont LF = new LogFont();
                newFontValue.ToLogFont(LF);
                // if the font name is less than 32 characters, it will fit in the
                // logfont face name array.  Otherwise, just let it stay the way it is
                // (70 character sized array)
                if (newFontValue.Name.Length < 32)
                    LF.lfFaceName = newFontValue.Name;
                // Each LOGFONT field is passed as a separate argument rather than as a struct. The
                // face name goes last.
                resultCode = WorkerImports.TN_SetFont(this.workerId, LF.lfHeight, LF.lfWidth, LF.lfEscapement, LF.lfOrientation, LF.lfWeight, LF.lfItalic, LF.lfUnderline, LF.lfStrikeOut, LF.lfCharSet, LF.lfOutPrecision, LF.lfClipPrecision, LF.lfQuality, LF.lfPitchAndFamily, LF.lfFaceName);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Set Font failed.");
                // Setting base.Font afterwards raises FontChanged and keeps the getter, which
                // reads the base value, in step with the worker.
                base.Font = value;
            }
        }

        /// <summary>
        /// Indicates whether the control should have a border.
        /// </summary>
        [Browsable(true)]
        [Category("ThumbnailXpress")]
        [Description("Indicates whether the control should have a border.")]
        public new System.Windows.Forms.BorderStyle BorderStyle
        {
            // Declared new, so this hides the base property instead of overriding it. Code holding
            // the control as a UserControl reads and writes the base BorderStyle, not the
            // worker's.
            get
            {
                int resultCode = 0;
                int resultValue = 0;
                Drarivan.ThumbnailXpressSdk.BorderStyle tnStyle; //this is our own type
                System.Windows.Forms.BorderStyle borderStyle = System.Windows.Forms.BorderStyle.None;
                resultCode = WorkerImports.TN_GetBorderStyle(this.workerId, out resultValue);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get BorderStyle failed.");
                try 
                {
                    tnStyle = (Drarivan.ThumbnailXpressSdk.BorderStyle)resultValue;
                    // The worker uses the SDK's own BorderStyle numbering, and this switch
                    // translates it. A value matching none of the three cases leaves borderStyle
                    // at None.
                    switch(tnStyle) 
                    {
                        case Drarivan.ThumbnailXpressSdk.BorderStyle.borderFixed3d:
                            borderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
                            break;
                        case Drarivan.ThumbnailXpressSdk.BorderStyle.borderFixedSingle:
                            borderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                            break;
                        case Drarivan.ThumbnailXpressSdk.BorderStyle.borderNone:
                            borderStyle = System.Windows.Forms.BorderStyle.None;
                            break;
                    }
                }
                catch (Exception) 
                {
                    throw ErrorHandler.HandleLibraryError(InternalConstants.TN_ERROR_INVALID_PARAMETER,"Invalid BorderStyle value.");
                }
                return (borderStyle) ;
            }
            set
            {
                int resultCode = 0;
                // The Windows Forms BorderStyle has exactly these three members, so any defined
                // value replaces this starting value in one of the cases below.
                int newValue = Convert.ToInt32(System.Windows.Forms.BorderStyle.None);
                ErrorInfo Err = new ErrorInfo();
                switch(value) 
                {
                    case System.Windows.Forms.BorderStyle.Fixed3D:
                        newValue = Convert.ToInt32(Drarivan.ThumbnailXpressSdk.BorderStyle.borderFixed3d);
                        break;
                    case System.Windows.Forms.BorderStyle.FixedSingle:
                        newValue = Convert.ToInt32(Drarivan.ThumbnailXpressSdk.BorderStyle.borderFixedSingle);
                        break;
                    case System.Windows.Forms.BorderStyle.None:
                        newValue = Convert.ToInt32(Drarivan.ThumbnailXpressSdk.BorderStyle.borderNone);
                        break;
                }
                // The worker receives the SDK's own BorderStyle number, mapped from the Windows
                // Forms value by the switch above.
                resultCode = WorkerImports.TN_SetBorderStyle(this.workerId, newValue, Err);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError(Err);
            }
        }

        /// <summary>
        /// Indicates the height of the cells in the control.
        /// </summary>
        [Browsable(true)]
        [Category("ThumbnailXpress")]
        [Description("Indicates the height of the cells in the control.")]
        public int CellHeight
        {
            get
            {
                // The starting value of resultCode is overwritten by the worker call, so it has no
                // effect on the outcome.
                int resultCode = 1;
                int resultValue = 0;
                resultCode = WorkerImports.TN_GetCellHeight(this.workerId, out resultValue);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get CellHeight failed.");
                return (resultValue);
            }
            set
            {
                int resultCode = 1;
                ErrorInfo Err = new ErrorInfo();
                // Range checks on the height are left to the worker, and the setter throws its
                // ErrorInfo on failure.
                resultCode = WorkerImports.TN_SetCellHeight(this.workerId, value, Err);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError(Err);
            }
        }

        /// <summary>
        /// Indicates the spacing between columns in the control.
        /// </summary>
        [Browsable(true)]
        [Category("ThumbnailXpress")]
        [Description("Indicates the spacing between columns in the control.")]
        public int CellHorizontalSpacing
        {
            get
            {
                int resultCode = 0;
                int resultValue = 0;
                resultCode = WorkerImports.TN_GetCellHorizontalSpacing(this.workerId ,out resultValue);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get CellHorizontalSpacing failed.");
                return (resultValue);
            }
            set
            {
                int resultCode = 0;
                ErrorInfo Err = new ErrorInfo();
                // The worker validates the spacing; a rejection carries the worker's error
                // details.
                resultCode = WorkerImports.TN_SetCellHorizontalSpacing(this.workerId, value, Err);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError(Err);
            }
        }

        /// <summary>
        /// Indicates the border color of the cells in the control.
        /// </summary>
        [Browsable(true)]
        [Category("ThumbnailXpress")]
        [Description("Indicates the border color of the cells in the control.")]
        public Color CellBorderColor
        {
            get
            {
                Color color;
                int resultCode = 0;
                int resultValue = 0;
                // The Win32 color from the worker is translated inside a try, like BackColor, and
                // a translation failure becomes a library error.
                resultCode = WorkerImports.TN_GetCellBorderColor(this.workerId , out resultValue);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get CellBorderColor failed.");
                try 
                {
                    color = System.Drawing.ColorTranslator.FromWin32 (resultValue);
                }
                catch (Exception) 
                {
                    throw ErrorHandler.HandleLibraryError("The color failed to translate.");
                }
                return(color);
            }
            set
            {
                int resultCode = 0;
                int newValue = System.Drawing.ColorTranslator.ToWin32 (value);
                resultCode = WorkerImports.TN_SetCellBorderColor(this.workerId, newValue);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Set CellBorderColor failed.");
            }
        }

        /// <summary>
        /// Indicates the width of the cells in the control.
        /// </summary>
        [Browsable(true)]
        [Category("ThumbnailXpress")]
        [Description("Indicates the width of the cells in the control.")]
        public int CellBorderWidth
        {
            get
            {
                int resultCode = 0;
                int resultValue = 0;
                // Reads the worker's cell border width setting through TN_GetCellBorderWidth.
                resultCode =WorkerImports.TN_GetCellBorderWidth(this.workerId, out resultValue);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get CellBorderWidth failed.");
                return (resultValue);
            }
            set
            {
                int resultCode = 0;
                ErrorInfo Err = new ErrorInfo();
                resultCode =WorkerImports.TN_SetCellBorderWidth(this.workerId, value, Err);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError(Err);
            }
        }

        /// <summary>
        /// Indicates the spacing between the rows in the control.
        /// </summary>
        [Browsable(true)]
        [Category("ThumbnailXpress")]
        [Description("Indicates the spacing between the rows in the control.")]
        public int CellVerticalSpacing
        {
            get
            {
                int resultCode = 0;
                int resultValue = 0;
                resultCode = WorkerImports.TN_GetCellVerticalSpacing(this.workerId, out resultValue);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get CellVerticalSpacing failed.");
                return (resultValue);
            }
            set
            {
                int resultCode = 0;
                ErrorInfo Err = new ErrorInfo();
                resultCode = WorkerImports.TN_SetCellVerticalSpacing(this.workerId, value, Err);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError(Err);
            }
        }

        /// <summary>
        /// Indicates the width of the cells in the control.
        /// </summary>
        [Browsable(true)]
        [Category("ThumbnailXpress")]
        [Description("Indicates the width of the cells in the control.")]
        public int CellWidth
        {
            get
            {
                int resultCode = 1;
                int resultValue = 0;
                resultCode = WorkerImports.TN_GetCellWidth(this.workerId, out resultValue);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get CellWidth failed.");
                return (resultValue);
            }
            set
            {
                int resultCode = 1;
                ErrorInfo Err = new ErrorInfo();
                // Width follows the same path as CellHeight, with the worker's ErrorInfo thrown on
                // rejection.
                resultCode = WorkerImports.TN_SetCellWidth(this.workerId, value, Err);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError(Err);
            }
        }

        /// <summary>
        /// Indicates the NotateXpress instance handle used for annotations.
        /// </summary>
        [Browsable(false)]
        public IntPtr NotateXpressInstance
        {
            get
            {
                IntPtr nxInstance = IntPtr.Zero;
                // Neither accessor turns a worker failure into an exception, unlike the other
                // properties in this class. The getter returns whatever handle the worker wrote.
                int result = WorkerImports.TN_GetNotateXpressInstance(this.workerId, out nxInstance );
                return nxInstance;
            }
            set
            {
                WorkerImports.TN_SetNotateXpressInstance(this.workerId, value);
            }
        }

        /// <summary>
        /// Indicates that debugging code should be active in the child worker.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Debug
        {
            get
            {
                int resultCode = 0;
                int resultValue = 0;
                resultCode = WorkerImports.TN_GetDebugLogging(this.workerId, out resultValue);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get Debug failed.");
                // Any nonzero value from the worker counts as true. The setter sends 1 or 0
                // through Convert.ToInt32.
                if (resultValue == 0) 
                    return (false);
                else
                    return (true);
            }
            set
            {
                int resultCode = 0;
                resultCode = WorkerImports.TN_SetDebugLogging(this.workerId, Convert.ToInt32(value));
                GC.KeepAlive(this);
                if (resultCode == 0) 
                    throw ErrorHandler.HandleLibraryError("Set Debug failed.");
            }
        }

        /// <summary>
        /// Indicates where the log file is located.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string DebugLogFile
        {
            get
            {
                int resultCode = 0;
                // The worker fills a buffer of MAX_PATH characters, and the same capacity is
                // passed so it knows how much it may write.
                StringBuilder pFileName = new StringBuilder(ThumbnailXpress.MAX_PATH);
                resultCode = WorkerImports.TN_GetDebugLogFilename(this.workerId, pFileName, ThumbnailXpress.MAX_PATH);
                GC.KeepAlive(this);
                if (resultCode == 0) 
                    throw ErrorHandler.HandleLibraryError("Get DebugLog failed.");
                return (pFileName.ToString());
            }
            set
            {
                int resultCode = 0;
                resultCode = WorkerImports.TN_SetDebugLogFilename(this.workerId, value);
                GC.KeepAlive(this);
                if (resultCode == 0) 
                    throw ErrorHandler.HandleLibraryError("Set DebugLog failed.");
            }
        }

        /// <summary>
        /// Indicates the alignment of the descriptor text.
        /// </summary>
        [Browsable(true)]
        [Category("ThumbnailXpress")]
        [Description("Indicates the alignment of the descriptor text.")]
        public DescriptorAlignments DescriptorAlignment
        {
            get
            {
                int resultCode = 0;
                int resultValue = 0;
                resultCode = WorkerImports.TN_GetDescriptorAlignment(this.workerId,out resultValue);
                GC.KeepAlive(this);
                if (resultCode == 0) 
                    throw ErrorHandler.HandleLibraryError("Get DescriptorAlignment failed.");
                try 
                {
                    // The cast keeps the number unchanged, so DescriptorAlignments must use the
                    // worker's numbering.
                    return ((DescriptorAlignments)resultValue);
                }
                catch (Exception) 
                {
                    throw ErrorHandler.HandleLibraryError(InternalConstants.TN_ERROR_INVALID_PARAMETER,"Invalid value for DescriptorAlignment.");
                }
            }
            set
            {
                int resultCode = 0;
                ErrorInfo Err = new ErrorInfo();
                // (int)value sends the enum's underlying number, the reverse of the getter's cast.
                resultCode = WorkerImports.TN_SetDescriptorAlignment(this.workerId ,(int)value ,Err);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError(Err);
            }
        }

        /// <summary>
        /// Indicates the source of the descriptor text content.
        /// </summary>
        [Browsable(true)]
        [Category("ThumbnailXpress")]
        [Description("Indicates the source of the descriptor text content.")]
        public DescriptorDisplayMethods DescriptorDisplayMethod
        {
            get
            {
                int resultCode = 0;
                int resultValue = 0;
                resultCode = WorkerImports.TN_GetDescriptorDisplay(this.workerId ,out resultValue);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get DescriptorDisplayMethod failed.");
                try 
                {
                    // The worker's integer maps straight onto DescriptorDisplayMethods, so both
                    // sides must use the same numbering.
                    return ((DescriptorDisplayMethods)resultValue);
                }
                catch (Exception) 
                {
                    throw ErrorHandler.HandleLibraryError(InternalConstants.TN_ERROR_INVALID_PARAMETER,"Invalid value for DescriptorDisplayMethod.");
                }
            }
            set
            {
                int resultCode = 0;
                ErrorInfo Err = new ErrorInfo();
                resultCode = WorkerImports.TN_SetDescriptorDisplay(this.workerId, (int)value, Err);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError(Err);
            }
        }

        /// <summary>
        /// Indicates the type of display action taken when a thumbnail generation error occurs.
        /// </summary>
        [Browsable(true)]
        [Category("ThumbnailXpress")]
        [Description("Indicates the type of display action taken when a thumbnail generation error occurs.")]
        public ErrorAction ErrorAction
        {
            get
            {
                int resultCode = 0;
                int resultValue = 0;
                resultCode = WorkerImports.TN_GetErrorAction(this.workerId, out resultValue);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get ErrorAction failed.");
                try 
                {
                    // Direct cast of the worker's integer, so ErrorAction values must match the
                    // worker's codes.
                    return ((ErrorAction)resultValue);
                }
                catch (Exception) 
                {
                    throw ErrorHandler.HandleLibraryError(InternalConstants.TN_ERROR_INVALID_PARAMETER,"Invalid value for ErrorAction.");
                }
            }
            set
            {
                int resultCode = 0;
                ErrorInfo Err = new ErrorInfo();
                // The enum's underlying number is what the worker stores for the error display
                // action.
                resultCode = WorkerImports.TN_SetErrorAction(this.workerId, (int)value, Err);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError(Err);
            }
        }

        /// <summary>
        /// Indicates the debugging threshold for problem types that should be logged.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DebugErrorLevel DebugErrorLevel
        {
            get
            {
                int resultCode = 0;
                int resultValue = 0;
                resultCode = WorkerImports.TN_GetLoggingLevel(this.workerId, out resultValue);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get DebugErrorLevel failed.");
                try 
                {
                    // The logging threshold comes back as the worker's integer and is cast without
                    // translation.
                    return ((DebugErrorLevel) resultValue);
                }
                catch (Exception) 
                {
                    throw ErrorHandler.HandleLibraryError(InternalConstants.TN_ERROR_INVALID_PARAMETER,"Invalid value for DebugErrorLevel.");
                }
            }
            set
            {
                int resultCode = 0;
                ErrorInfo Err = new ErrorInfo();
                resultCode = WorkerImports.TN_SetLoggingLevel(this.workerId, (int)value, Err);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError(Err);
            }
        }

        /// <summary>
        /// Indicates the displaying of a pre-image-generation 'placeholder' icon.
        /// </summary>
        [Browsable(true)]
        [Category("ThumbnailXpress")]
        [Description("Indicates the displaying of a pre-image-generation 'placeholder' icon.")]
        public bool ShowImagePlaceholders
        {
            get
            {
                int resultCode = 0;
                int resultValue = 0;
                // Backed by the worker's default-icon setting; a nonzero value means placeholders
                // are shown.
                resultCode = WorkerImports.TN_GetEnableDefaultIcon(this.workerId, out resultValue);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get EnableImagePlaceholderIcon failed.");
                if (resultValue != 0) 
                    return (true);
                else
                    return (false);
            }
            set
            {
                int resultCode = 0;
                resultCode = WorkerImports.TN_SetEnableDefaultIcon(this.workerId, Convert.ToInt32(value));
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Set EnableImagePlaceholderIcon failed.");
            }
        }

        /// <summary>
        /// Indicates the displaying of a busy cursor when
        /// thumbnail images are being loaded from a directory or file
        /// </summary>
        [Browsable(false)]
        [Category("ThumbnailXpress")]
        [Description("Indicates the displaying of a busy cursor when thumbnail images are being loaded from a directory or file")]
        public bool ShowBusyCursor
        {
            get
            {
                int resultCode = 0;
                int resultValue = 0;
                // Reads the same worker setting as the obsolete ShowHourglass, so the two
                // properties always agree.
                resultCode = WorkerImports.TN_GetShowHourglass(this.workerId, out resultValue);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get ShowBusyCursor failed.");
                if (resultValue != 0) 
                    return (true);
                else
                    return (false);
            }
            set
            {
                int resultCode = 0;
                resultCode = WorkerImports.TN_SetShowHourglass(this.workerId, Convert.ToInt32(value));
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Set ShowBusyCursor failed.");
            }
        }

        /// <summary>
        /// Indicates the displaying of an hourglass cursor when
        /// thumbnail images are being loaded from a directory or file
        /// THIS PROPERTY IS DEPRECATED
        /// </summary>
        [Browsable(true)]
        [Category("ThumbnailXpress")]
        [Description("Indicates the displaying of an hourglass cursor when thumbnail images are being loaded from a directory or file")]
        [Obsolete("This property is deprecated, please use ShowBusyCursor instead.")]
        public bool ShowHourglass
        {
            get
            {
                int resultCode = 0;
                int resultValue = 0;
                // Alias of ShowBusyCursor: it reads and writes the same worker setting. The
                // Obsolete attribute makes the compiler warn callers who use it.
                resultCode = WorkerImports.TN_GetShowHourglass(this.workerId, out resultValue);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get ShowHourglass failed.");
                if (resultValue != 0) 
                    return (true);
                else
                    return (false);
            }
            set
            {
                int resultCode = 0;
                resultCode = WorkerImports.TN_SetShowHourglass(this.workerId, Convert.ToInt32(value));
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Set ShowHourglass failed.");
            }
        }

        /// <summary>
        /// Indicates the maximum bit depth allowed for the thumbnails.
        /// </summary>
        [Browsable(true)]
        [Category("ThumbnailXpress")]
        [Description("Indicates the maximum bit depth allowed for the thumbnails.")]
        public int MaximumThumbnailBitDepth
        {
            get
            {
                int resultCode = 0;
                int resultValue = 0;
                resultCode = WorkerImports.TN_GetMaxBitDepth(this.workerId, out resultValue);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get MaximumThumbnailBitDepth failed.");
                return (resultValue);
            }
            set
            {
                int resultCode = 0;
                ErrorInfo Err = new ErrorInfo();
                // Validation of the depth is left to the worker, and a rejected value throws with
                // the worker's ErrorInfo.
                resultCode = WorkerImports.TN_SetMaxBitDepth(this.workerId, value, Err);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError(Err);
            }
        }

        /// <summary>
        /// Indicates the current direction of scrolling.
        /// </summary>
        [Browsable(true)]
        [Category("ThumbnailXpress")]
        [Description("Indicates the current direction of scrolling.")]
        public ScrollDirection ScrollDirection
        {
            get
            {
                int resultCode = 0;
                int resultValue = 0;
                resultCode = WorkerImports.TN_GetScrollDirection(this.workerId, out resultValue);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get ScrollDirection failed.");
                try 
                {
                    // The scroll direction is cast from the worker's integer, so both must share
                    // numbering.
                    return ((ScrollDirection)resultValue);
                }
                catch (Exception) 
                {
                    throw ErrorHandler.HandleLibraryError(InternalConstants.TN_ERROR_INVALID_PARAMETER,"Invalid value for ScrollDirection.");
                }
            }
            set
            {
                int resultCode = 0;
                ErrorInfo Err = new ErrorInfo();
                resultCode = WorkerImports.TN_SetScrollDirection(this.workerId, (int)value, Err);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError(Err);
            }
        }

        /// <summary>
        /// Gets a thumbnail identified by an item number
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ThumbnailItem TopVisibleItem
        {
            get
            {
                int resultCode = 0;
                // -1 is the "no item" value. If the worker leaves it there, null is returned;
                // otherwise the index is looked up through Items.
                int itemIndex = -1;
                resultCode = WorkerImports.TN_GetTopVisibleItem(this.workerId,out itemIndex);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get TopVisibleItem failed.");
                //default it to null or nothing
                if (itemIndex > -1)
                    return(this.Items[itemIndex]);
                return (null);
            }
        }

        /// <summary>
        /// Indicates the total number of visible columns in the control that are not clipped.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int VisibleColumnCount
        {
            get
            {
                int resultCode = 0;
                int columnCount = 0;
                // The count comes from the worker's own layout, not from the base control's client
                // size.
                resultCode = WorkerImports.TN_GetVisibleColumnCount(this.workerId,out columnCount);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get VisibleColumnCount failed.");
                return (columnCount);
            }
        }

        /// <summary>
        /// Indicates the total number of visible rows in the control that are not clipped.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int VisibleRowCount
        {
            get
            {
                int resultCode = 0;
                int rowCount = 0;
                // Rows are counted by the worker's layout, in the same way as VisibleColumnCount.
                resultCode = WorkerImports.TN_GetVisibleRowCount(this.workerId, out rowCount);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get VisibleRowCount failed.");
                return (rowCount);
            }
        }

        /// <summary>
        ///  Indicates the area of the control that is visible.  has the same constraints as client rectangle
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public override Rectangle DisplayRectangle
        {
            get
            {
                // Overrides the base layout rectangle with the worker's display rectangle. Base
                // layout code that reads DisplayRectangle therefore gets the worker's geometry,
                // and each read costs a native call.
                int resultCode = 0;
                int x ;
                int y ;
                int width ;
                int height ;
                resultCode = WorkerImports.TN_GetDisplayRect(this.workerId,out x, out y, out width, out height);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get DisplayRect failed.");
                try 
                {
                    return (new Rectangle (x, y, width, height));
                }
                catch (Exception) 
                {
                    throw ErrorHandler.HandleLibraryError("Error creating new rectangle object.");
                }
            }
        }

        /// <summary>
        /// Indicates the margin on the left most side of the control.
        /// </summary>
        [Browsable(true)]
        [Category("ThumbnailXpress")]
        [Description("Indicates the margin on the left most side of the control.")]
        public int LeftMargin
        {
            get
            {
                int resultCode = 0;
                int resultValue = 0;
                resultCode = WorkerImports.TN_GetLeftMargin(this.workerId, out resultValue);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get LeftMargin failed.");
                return (resultValue);
            }
            set
            {
                int resultCode = 0;
                ErrorInfo Err = new ErrorInfo();
                // Margin setters pass ErrorInfo, so a rejected margin is reported with the
                // worker's own error details.
                resultCode = WorkerImports.TN_SetLeftMargin(this.workerId ,value, Err);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError(Err);
            }
        }

        /// <summary>
        /// Indicates the margin on the top-most side of the control.
        /// </summary>
        [Browsable(true)]
        [Category("ThumbnailXpress")]
        [Description("Indicates the margin on the top-most side of the control.")]
        public int TopMargin
        {
            get
            {
                int resultCode = 0;
                int resultValue = 0;
                resultCode = WorkerImports.TN_GetTopMargin(this.workerId,out resultValue);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get TopMargin failed.");
                return (resultValue);
            }
            set
            {
                int resultCode = 0;
                ErrorInfo Err = new ErrorInfo();
                resultCode = WorkerImports.TN_SetTopMargin(this.workerId, value, Err);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError(Err);
            }
        }

        /// <summary>
        /// Indicates the margin on the right most side of the control.
        /// </summary>
        [Browsable(true)]
        [Category("ThumbnailXpress")]
        [Description("Indicates the margin on the right most side of the control.")]
        public int RightMargin
        {
            get
            {
                int resultCode = 0;
                int resultValue = 0;
                resultCode = WorkerImports.TN_GetRightMargin(this.workerId, out resultValue);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get RightMargin failed.");
                return (resultValue);
            }
            set
            {
                int resultCode = 0;
                ErrorInfo Err = new ErrorInfo();
                resultCode = WorkerImports.TN_SetRightMargin(this.workerId, value, Err);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError(Err);
            }
        }

        /// <summary>
        /// Indicates the margin on the bottom most side of the control.
        /// </summary>
        [Browsable(true)]
        [Category("ThumbnailXpress")]
        [Description("Indicates the margin on the bottom most side of the control.")]
        public int BottomMargin
        {
            get
            {
                int resultCode = 0;
                int resultValue = 0;
                resultCode = WorkerImports.TN_GetBottomMargin(this.workerId , out resultValue);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get BottomMargin failed.");
                return (resultValue);
            }
            set
            {
                int resultCode = 0;
                ErrorInfo Err = new ErrorInfo();
                resultCode = WorkerImports.TN_SetBottomMargin(this.workerId, value, Err);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError(Err);
            }
        }

        /// <summary>
        /// Indicates the maximum number of available generation threads.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int MaximumThreadCount
        {
            get
            {
                int resultCode = 0;
                int resultValue = 0;
                // The worker owns the generation thread pool, and this only reads its configured
                // maximum.
                resultCode = WorkerImports.TN_GetMaxThreadCount(this.workerId, out resultValue);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get MaximumThreadCount failed.");
                return (resultValue);
            }
            set
            {
                int resultCode = 0;
                ErrorInfo Err = new ErrorInfo();
                resultCode = WorkerImports.TN_SetMaxThreadCount(this.workerId, value, Err);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError(Err);
            }
        }

        /// <summary>
        /// Indicates how long to allow a thumbnail item's generation to
        /// take before treating it as a cancelled item.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ThreadHungThreshold
        {
            get
            {
                int resultCode = 0;
                int resultValue = 0;
                // The value passes through unchanged; its unit is defined by the worker.
                resultCode = WorkerImports.TN_GetHungRequestTimeoutThreshold(this.workerId, out resultValue);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get ThreadHungThreshold failed.");
                return (resultValue);
            }
            set
            {
                int resultCode = 0;
                ErrorInfo Err = new ErrorInfo();
                resultCode = WorkerImports.TN_SetHungRequestTimeoutThreshold(this.workerId,value, Err);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError(Err);
            }
        }

        /// <summary>
        /// Indicates how long to allow the component to wait before beginning
        /// concurrent thumbnail generation processing.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ThreadStartThreshold
        {
            get
            {
                int resultCode = 0;
                int resultValue = 0;
                // Read and written as a plain integer that the worker interprets.
                resultCode = WorkerImports.TN_GetRequestDurationThreshold(this.workerId, out resultValue);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get ThreadStartThreshold failed.");
                return (resultValue);
            }
            set
            {
                int resultCode = 0;
                ErrorInfo Err = new ErrorInfo();
                resultCode = WorkerImports.TN_SetRequestDurationThreshold(this.workerId, value, Err);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError(Err);
            }
        }

        /// <summary>
        /// Indicates preservation of black details (like lines) when
        /// reducing black on white images to thumbnail size.
        /// </summary>
        [Browsable(true)]
        [Category("ThumbnailXpress")]
        [Description("Indicates preservation of black details (like lines) when reducing black on white images to thumbnail size.")]
        public bool PreserveBlack
        {
            get
            {
                int resultCode = 0;
                int resultValue = 0;
                // Nonzero from the worker maps to true. The setter below sends 1 or 0.
                resultCode = WorkerImports.TN_GetPreserveBlackEnabled (this.workerId ,out resultValue);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get PreserveBlack failed.");
                if (resultValue == 0) 
                    return (false);
                else
                    return (true);
            }
            set
            {
                int resultCode = 0;
                resultCode = WorkerImports.TN_SetPreserveBlackEnabled(this.workerId, Convert.ToInt32(value));
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Set PreserveBlack failed.");
            }
        }

        /// <summary>
        /// Indicates digital camera manufacturer proprietary raw image formats detection.
        /// </summary>
        [Browsable(true)]
        [Category("ThumbnailXpress")]
        [Description("Indicates digital camera manufacturer proprietary raw image formats detection.")]
        public bool CameraRaw
        {
            get
            {
                int resultCode = 0;
                int resultValue = 0;
                // The raw-format detection flag lives in the worker and follows the same 0 or
                // nonzero convention.
                resultCode = WorkerImports.TN_GetCameraRawEnabled(this.workerId, out resultValue);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get CameraRaw failed.");
                if (resultValue == 0) 
                    return (false);
                else
                    return (true);
            }
            set
            {
                int resultCode = 0;
                resultCode = WorkerImports.TN_SetCameraRawEnabled(this.workerId, Convert.ToInt32(value));
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Set CameraRaw failed.");
            }
        }

        /// <summary>
        /// Indicates using the embedded thumbnail when implanting thumbnails.
        /// </summary>
        [Browsable(false)]
        public bool UseCameraRawThumbnail
        {
            get
            {
                int resultCode = 0;
                int resultValue = 0;
                // A separate worker flag from CameraRaw, read and written with the same 0 or
                // nonzero convention.
                resultCode = WorkerImports.TN_GetUseCameraRawThumbnailEnabled(this.workerId, out resultValue);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get UseCameraRawThumbnail failed.");
                if (resultValue == 0) 
                    return (false);
                else
                    return (true);
            }
            set
            {
                int resultCode = 0;
                resultCode = WorkerImports.TN_SetUseCameraRawThumbnailEnabled(this.workerId, Convert.ToInt32(value));
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Set UseCameraRawThumbnail failed.");
            }
        }

        /// <summary>
        /// Indicates the username for accesing secured FTP files on the internet.
        /// </summary>
        [Browsable(true)]
        [Category("ThumbnailXpress")]
        [Description("Indicates the username for accesing secured FTP files on the internet.")]
        public string FtpUserName
        {
            get
            {
                int resultCode = 0;
                // The getter reads at most MAX_PATH characters into the buffer, and the size
                // passed to the worker matches the buffer.
                int nSize = ThumbnailXpress.MAX_PATH;
                StringBuilder userName = new StringBuilder(nSize);
                resultCode = WorkerImports.TN_GetFTPUserName(this.workerId, userName, nSize);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get FtpUserName failed.");
                return (userName.ToString());
            }
            set
            {
                int resultCode = 0;
                ErrorInfo Err = new ErrorInfo();
                resultCode = WorkerImports.TN_SetFTPUserName(this.workerId, value, Err);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError(Err);
            }
        }

        /// <summary>
        /// Indicates the password for accesing secured FTP files on the internet.
        /// </summary>
        [Browsable(true)]
        [Category("ThumbnailXpress")]
        [Description("Indicates the password for accesing secured FTP files on the internet.")]
        public string FtpPassword
        {
            get
            {
                int resultCode = 0;
                int nSize = ThumbnailXpress.MAX_PATH;
                StringBuilder password = new StringBuilder(nSize);
                // The getter returns the stored password from the worker as a plain managed
                // string.
                resultCode = WorkerImports.TN_GetFTPPassword(this.workerId, password, nSize);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get FtpPassword failed.");
                return (password.ToString());
            }
            set
            {
                int resultCode = 0;
                ErrorInfo Err = new ErrorInfo();
                resultCode = WorkerImports.TN_SetFTPPassword(this.workerId, value, Err);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError(Err);
            }
        }

        /// <summary>
        /// Indicates the proxy server.
        /// </summary>
        [Browsable(true)]
        [Category("ThumbnailXpress")]
        [Description("Indicates the proxy server.")]
        public string ProxyServer
        {
            get
            {
                int resultCode = 0;
                int nSize = ThumbnailXpress.MAX_PATH;
                StringBuilder proxyServer = new StringBuilder(nSize);
                // The proxy string is held by the worker and read into a buffer of MAX_PATH
                // characters.
                resultCode = WorkerImports.TN_GetProxyServer(this.workerId, proxyServer, nSize);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get ProxyServer failed.");
                return (proxyServer.ToString());
            }
            set
            {
                int resultCode = 0;
                ErrorInfo Err = new ErrorInfo();
                resultCode = WorkerImports.TN_SetProxyServer(this.workerId, value, Err);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError(Err);
            }
        }

        /// <summary>
        /// Indicates the password for accesing secured PDF files.
        /// </summary>
        [Browsable(false)]
        [Category("ThumbnailXpress")]
        [Description("Indicates the password for accesing secured PDF files.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string PdfPassword
        {
            get
            {
                int resultCode = 0;
                int nSize = ThumbnailXpress.MAX_PATH;
                StringBuilder password = new StringBuilder(nSize);
                // Same fixed-size buffer read as the FTP strings, here for the PDF password held
                // by the worker.
                resultCode = WorkerImports.TN_GetPDFPassword(this.workerId, password, nSize);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get PdfPassword failed.");
                return (password.ToString());
            }
            set
            {
                int resultCode = 0;
                ErrorInfo Err = new ErrorInfo();
                resultCode = WorkerImports.TN_SetPDFPassword(this.workerId, value, Err);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError(Err);
            }
        }

        /// <summary>
        /// Indicates to repair PDF files.
        /// </summary>
        [Browsable(false)]
        [Category("ThumbnailXpress")]
        [Description("Indicates to repair PDF files.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool PdfRepair
        {
            get
            {
                int resultCode = 0;
                bool pdfRepair = false ;
                // This pair passes a bool to and from the worker instead of an int flag; how it is
                // marshalled is set by the WorkerImports declaration.
                resultCode = WorkerImports.TN_GetPDFRepair(this.workerId, out pdfRepair);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get PdfRepair failed.");
                return (pdfRepair);
            }
            set
            {
                int resultCode = 0;
                resultCode = WorkerImports.TN_SetPDFRepair(this.workerId, value);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Set PdfRepair failed.");
            }
        }

        /// <summary>
        /// Indicates directory navigation initiated by double-clicking on
        /// directory place holder thumbnail images.
        /// </summary>
        [Browsable(true)]
        [Category("ThumbnailXpress")]
        [Description("Indicates directory navigation initiated by double-clicking on directory place holder thumbnail images.")]
        public bool DblClickDirectoryDrillDown
        {
            get
            {
                int resultCode = 0;
                int resultValue = 0;
                // Nonzero means double-clicking a directory placeholder navigates into it, as the
                // worker defines.
                resultCode = WorkerImports.TN_GetDblClickDirDrillDown(this.workerId ,out resultValue);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get DblClickDirDrillDown failed.");
                if (resultValue == 0) 
                    return (false);
                else
                    return (true);
            }
            set
            {
                int resultCode = 0;
                resultCode = WorkerImports.TN_SetDblClickDirDrillDown(this.workerId, Convert.ToInt32(value));
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Set DblClickDirDrillDown failed.");
            }
        }

        /// <summary>
        /// Indicates whether the control accepts external drops.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowDrop
        {
            get
            {
                // Reports the worker's external drop-target setting instead of the base control's
                // AllowDrop.
                return EnableAsDropTargetForExternalDragDrop;
            }
            // Assignments are ignored. EnableAsDropTargetForExternalDragDrop is the property that
            // changes drop acceptance.
            set
            {
            }
        }

        /// <summary>
        /// Indicates the active annotation search path.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AnnotationSearchRuleCollection<AnnotationSearchRule> AnnotationSearchOrder
        {
            get
            {
                // Returns the collection made in the constructor. The field is readonly, so the
                // collection instance cannot be swapped, only its contents changed.
                return annotationSearchOrder;
            }
        }
        /// <summary>
        /// Created with the workerId and seeded with three internal rules in the constructor.
        /// </summary>
        private readonly AnnotationSearchRuleCollection<AnnotationSearchRule> annotationSearchOrder;

        /// <summary>
        /// Indicates drag and drop move operations amongst thumbnail images in the same instance.
        /// </summary>
        [Browsable(true)]
        [Category("ThumbnailXpress")]
        [Description("Indicates drag and drop move operations amongst thumbnail images in the same instance.")]
        public bool IntraComponentThumbnailDragDropEnabled
        {
            get
            {
               int resultCode = 0;
               int resultValue = 0;
               // Controls moves between thumbnails within this control only; the worker's flag is
               // read as 0 or nonzero.
               resultCode = WorkerImports.TN_GetEnableIntraComponentInternalDragDrop(this.workerId ,out resultValue);
               GC.KeepAlive(this);
               if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get IntraComponentThumbnailDragDropEnabled failed.");
               if (resultValue == 0) 
                   return (false);
               else
                   return (true);
            }
            set
            {
                int resultCode = 0;
                resultCode = WorkerImports.TN_SetEnableIntraComponentInternalDragDrop(this.workerId, Convert.ToInt32(value));
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Set IntraComponentThumbnailDragDropEnabled failed.");
            }
        }

        /// <summary>
        /// Indicates drag and drop move operations between other instances.
        /// </summary>
        [Browsable(true)]
        [Category("ThumbnailXpress")]
        [Description("Indicates drag and drop move operations between other instances.")]
        public bool InterComponentThumbnailDragDropEnabled
        {
            get
            {
                int resultCode = 0;
                int resultValue = 0;
                // Separate worker flag for drags between different instances of this control.
                resultCode = WorkerImports.TN_GetEnableInterComponentInternalDragDrop(this.workerId , out resultValue);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Get InterComponentThumbnailDragDropEnabled failed.");
                if (resultValue == 0) 
                    return (false);
                else
                    return (true);
            }
            set
            {
                int resultCode = 0;
                resultCode = WorkerImports.TN_SetEnableInterComponentInternalDragDrop(this.workerId, Convert.ToInt32(value));
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("Set InterComponentThumbnailDragDropEnabled failed.");
            }
        }

        /// <summary>
        /// Indicates drag and drop move operations for dragging thumbnail images to other applications.
        /// </summary>
        [Browsable(true)]
        [Category("ThumbnailXpress")]
        [Description("Indicates drag and drop for dragging thumbnail images to other applications.")]
        public bool EnableAsDragSourceForExternalDragDrop
        {
            get
            {
                int resultCode = 0;
                int resultValue = 0;
                // Governs whether thumbnails can be dragged out to other applications.
                resultCode = WorkerImports.TN_GetEnableAsDragSourceForExternalDragDrop(this.workerId, out resultValue);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("GetEnableAsDragSourceForExternalDragDrop failed.");
                if (resultValue == 0) 
                    return (false);
                else
                    return (true);
            }
            set
            {
                int resultCode = 0;
                resultCode = WorkerImports.TN_SetEnableAsDragSourceForExternalDragDrop(this.workerId, Convert.ToInt32(value));
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("SetEnableAsDragSourceForExternalDragDrop failed.");
            }
        }

        /// <summary>
        /// Indicates drag and drop move operations to be the drop target for dragging thumbnail images to other applications.
        /// </summary>
        [Browsable(true)]
        [Category("ThumbnailXpress")]
        [Description("Indicates drop target for dragging thumbnail images to other applications.")]
        public bool EnableAsDropTargetForExternalDragDrop
        {
            get
            {
                int resultCode = 0;
                int resultValue = 0;
                // AllowDrop reads this same worker setting, so the two getters always agree.
                resultCode = WorkerImports.TN_GetEnableAsDropTargetForExternalDragDrop(this.workerId, out resultValue);
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("GetEnableAsDropTargetForExternalDragDrop failed.");
                if (resultValue == 0) 
                    return (false);
                else
                    return (true);
            }
            set
            {
                int resultCode = 0;
                resultCode = WorkerImports.TN_SetEnableAsDropTargetForExternalDragDrop(this.workerId, Convert.ToInt32(value));
                GC.KeepAlive(this);
                if (resultCode == 0)
                    throw ErrorHandler.HandleLibraryError("SetEnableAsDropTargetForExternalDragDrop failed.");
            }
        }


        /// <summary>
        /// Display the About Box for this control
        /// </summary>
        public void AboutBox()
        {
            // Shown modally with no owner window. The using block disposes the dialog once it
            // closes.
            using(AboutBox box = new AboutBox())
                box.ShowDialog(null);
        }

        /// <summary>
        /// Creates an instance of the ThumbnailItem class.
        /// </summary>
        /// <param name="filename">full path to the file.</param>
        /// <param name="pageNumber">the page number within the file.</param>
        /// <param name="type">one of the ThumbnailType enum.</param>
        /// <returns></returns>
        public ThumbnailItem CreateThumbnailItem(string filename, int pageNumber, ThumbnailType type)
        {
            // A ParentDirectory or SubDirectory item always gets page 0 and the requested type;
            // for example, SubDirectory with pageNumber 5 is stored with PageNum 0. For any other
            // type the type argument is not applied here, and the item keeps what ItemInfo's
            // constructor set.
            ItemInfo itemInfo = new ItemInfo(filename, pageNumber);
            if (ThumbnailType.ParentDirectory == type ||
                    ThumbnailType.SubDirectory == type)
            {
                itemInfo.Type = type;
                itemInfo.PageNum = 0;
            }
            // The item is bound to this control's worker through workerId.
            return(new ThumbnailItem(this.workerId, itemInfo));
        }
        /// <summary>
        /// Create a Filter instance
        /// </summary>
        /// <param name="name">the name for this filter, no spaces</param>
        /// <returns>an instance of the Filter class</returns>
        public Filter CreateFilter(string name)
        {
            // Only the name is set; other filter settings stay at FilterItemInfo's defaults. The
            // new Filter also receives this control's Filters collection.
            FilterItemInfo filterInfo = new FilterItemInfo();
            filterInfo.FilterName = name;
            return(new Filter(this.workerId, filterInfo, this.tnFilters));
        }
        /// <summary>
        /// Create a collection of filter objects
        /// </summary>
        /// <returns>an instance of the FilterCollection class.</returns>
        public FilterCollection CreateFilterCollection()
        {
            // A fresh collection on the same worker, separate from the one returned by Filters.
            return (new FilterCollection(this.workerId));
        }
        /// <summary>
        /// Indicates that a large number of items are about to be added.  Once all of the items have been added you must
        /// call EndUpdate to have the changes displayed.  Most appropriate for large added or removal in bulk.
        /// </summary>
        public void BeginUpdate()
        {
            int resultCode = 0;
            // Must be paired with EndUpdate. This wrapper keeps no nesting count, so how repeated
            // BeginUpdate calls combine is up to the worker.
            resultCode = WorkerImports.TN_BeginUpdate(this.workerId ) ;
            GC.KeepAlive(this);
            if (resultCode == 0)
                throw ErrorHandler.HandleLibraryError("Begin update failed.");
        }

        /// <summary>
        /// Indicates that all items have been added.
        /// </summary>
        public void EndUpdate()
        {
            int resultCode = 0;
            // Tells the worker the batch is finished so the accumulated changes are displayed.
            resultCode = WorkerImports.TN_EndUpdate(this.workerId) ;
            GC.KeepAlive(this);
            if (resultCode == 0)
                throw ErrorHandler.HandleLibraryError("End update failed.");
        }

        /// <summary>
        /// Scrolls the specified item into view.
        /// </summary>
        /// <param name="index">item index to bring into view</param>
        public void EnsureVisible(int index)
        {
            int resultCode = 0;
            ErrorInfo Err = new ErrorInfo();
            // The index is passed straight to the worker, which reports an unusable index through
            // ErrorInfo.
            resultCode = WorkerImports.TN_EnsureVisible(this.workerId, index, Err);
            GC.KeepAlive(this);
            if (resultCode == 0)
                throw ErrorHandler.HandleLibraryError(Err);
        }

        /// <summary>
        /// Cancel all active/pending requests
        /// </summary>
        public void Cancel()
        {
            int resultCode = 0;
            // Items left canceled are brought back through ResetCanceledItem or
            // ResetAllCanceledItems.
            resultCode = WorkerImports.TN_Cancel(this.workerId);
            GC.KeepAlive(this);
            if (resultCode == 0)
                throw ErrorHandler.HandleLibraryError("Cancel failed.");
        }

        /// <summary>
        /// Reset a single thumbnail item that was previously in the
        /// canceled state.  Changing a ThumbnailItem from canceled
        /// to anything else is only possible through this method.
        /// </summary>
        /// <param name="item"></param>
        public void ResetCanceledItem(ThumbnailItem item)
        {
            // Both checks run before any worker call, so a null item, or one whose Status is not
            // Canceled, throws without touching the worker.
            if (item == null)
                throw new ArgumentNullException("item", "ThumbnailItem");
            
            if (item.Status != ThumbnailStatus.Canceled)
                throw new InvalidOperationException("ResetCanceledItem called for ThumbnailItem that was not canceled");
            int resultCode = 0;
            int itemIndex = -1;
            ErrorInfo Err = new ErrorInfo();
            ItemInfo itemInfo = item.GetItemInfo();

            // The worker finds the item by its ItemInfo rather than by a managed index. The reset
            // runs only if that lookup succeeded. A failed lookup leaves resultCode at 0 and Err
            // holding the lookup's error, and that is what gets thrown.
            resultCode = WorkerImports.TN_GetItemIndex (this.workerId, itemInfo, out itemIndex, Err);
            GC.KeepAlive(this);
            if(resultCode != 0)
                resultCode = WorkerImports.TN_ResetCanceledItem(this.workerId, itemIndex ,Err);

            if (resultCode == 0)
                throw ErrorHandler.HandleLibraryError(Err);
            return;
        }

        /// <summary>
        /// Reset all canceled item.  Changing ThumbnailItems from canceled to anything else is only 
        /// possible through this method.  After use, the application must reload all the canceled items.
        /// </summary>
        public void ResetAllCanceledItems()
        {
            int resultCode = 0;
            ErrorInfo Err = new ErrorInfo();

            // -1 in place of an item index is what this method passes to reset every canceled item
            // with the same worker call.
            resultCode = WorkerImports.TN_ResetCanceledItem(this.workerId, -1 ,Err);
            GC.KeepAlive(this);
            if (resultCode == 0)
                throw ErrorHandler.HandleLibraryError(Err);
            return;
        }

        /// <summary>
        /// Gets the display area of the specified thumbnail item.
        /// </summary>
        /// <param name="index">the zero-base item index.</param>
        /// <returns>a rectangle</returns>
        public Rectangle GetItemRectangle(int index)
        {
            int resultCode = 0;
            int left;
            int top;
            int width;
            int height;
            Rectangle itemRect;
            ErrorInfo Err = new ErrorInfo();
            // The rectangle is built from the out values before the result code is checked. On
            // failure the worker's ErrorInfo is thrown and the rectangle is discarded.
            resultCode = WorkerImports.TN_GetItemRect(this.workerId ,index ,out left, out top, out width, out height, Err);
            GC.KeepAlive(this);
            try
            {
                itemRect = new Rectangle(left, top, width, height);
            }
            catch (Exception)
            {
                throw ErrorHandler.HandleLibraryError("Failed to create a new rectangle object in GetThumbnailRect.");
            }
            if (resultCode == 0)
                throw ErrorHandler.HandleLibraryError(Err);
            return(itemRect);
        }

        /// <summary>
        /// Returns a thumbnail from a point within the control.  This only works for
        /// those thumbnails within the client rectangle.
        /// </summary>
        /// <example>
        /// The following sample code demonstrates the GetItemFromPoint method. Assume the
        /// event is on a button.
        /// <code>
        /// private void ToggleButtonEvent(Object sender , EventArgs e)
        /// {
        ///    int x = 10;
        ///    int y = 10;
        ///    
        ///    // Local variables
        ///    ThumbnailItemCollection items = (ThumbnailItemCollection) ThumbnailXpress1.Items ;
        ///    ThumbnailItem item;
        ///    
        ///    item = ThumbnailXpress1.GetItemFromPoint (new Point(x,y) );
        ///    if (item != null)
        ///        items.RemoveAt (item.Index );
        /// }
        /// </code>
        /// </example>
        /// <param name="point">a point within the control area</param>
        /// <returns>A ThumbnailItemCollection instance</returns>
        public ThumbnailItem GetItemFromPoint(Point point)
        {
            // Integer coordinates convert to PointF exactly, and the PointF overload truncates
            // them back, so a Point reaches the worker unchanged.
            PointF pointF = new PointF(point.X, point.Y);
            return GetItemFromPoint(pointF);
        }

        /// <summary>
        /// Returns a thumbnail from a point within the control.  This only works for
        /// those thumbnails within the client rectangle.
        /// </summary>
        /// <param name="point">a point within the control area</param>
        /// <returns>A ThumbnailItemCollection instance</returns>
        public ThumbnailItem GetItemFromPoint(PointF point)
        {
            int resultCode = 0;
            int index = -1;
            ErrorInfo Err = new ErrorInfo();
            // Casting to int truncates toward zero: (10.7, 3.2) is tested as (10, 3), and -0.5
            // becomes 0.
            resultCode = WorkerImports.TN_GetItemIndexFromPoint ( this.workerId, (int) point.X, (int) point.Y, out index, Err );
            GC.KeepAlive(this);
            if (resultCode == 0) 
                throw ErrorHandler.HandleLibraryError(Err);
            // -1 means no thumbnail at that point. Any other index is looked up through Items, so
            // it must fall within that collection's range.
            if (-1 != index)
                return(this.Items[index]);
            else
                return(null);
        }

        /// <summary>
        /// Perform a scroll operation on the surface.
        /// </summary>
        /// <param name="scrollType">one of the ScrollItemsType enum.</param>
        /// <param name="value">integer scroll value.</param>
        public void ScrollItems(ScrollItemsType scrollType, int value)
        {
            int resultCode = 0;
            ErrorInfo Err = new ErrorInfo();
            // The scroll type is sent as its enum number and value is passed unchanged. The worker
            // defines what the two mean together.
            resultCode = WorkerImports.TN_Scroll (this.workerId , (int)scrollType , value , Err);
            GC.KeepAlive(this);
            if (resultCode == 0) 
                throw ErrorHandler.HandleLibraryError(Err);
        }

        /// <summary>
        /// Display the surface scorllbars or not.
        /// Default value is not show.
        /// </summary>
        /// <param name="bShow">boolean indicates whether it should be displayed</param>
        public void ShowScrollBar(Boolean bShow)
        {
            int resultCode = 0;
            ErrorInfo Err = new ErrorInfo();
            // Convert.ToInt32 sends 1 to show the scroll bars and 0 to hide them.
            resultCode = WorkerImports.TN_ShowScrollBar (this.workerId, Convert.ToInt32(bShow), Err);
            GC.KeepAlive(this);
            if(resultCode == 0)
                throw ErrorHandler.HandleLibraryError(Err);
        }

        /// <summary>
        /// Return the number of filenames contained within a drag-and-drop data object.
        /// </summary>
        /// <param name="dragData">a DragEventArgs.Data.GetData (DataFormats.FileDrop) object</param>
        /// <returns>an integer of the number of filenames</returns>
        public int GetDragFileCount(IntPtr dragData)
        {
            // dragData must be a shell drop handle, and iFile -1 asks DragQueryFile for the file
            // count. The uint result is cast to int, so a count above int.MaxValue would appear
            // negative and be rejected.
            uint fileCount = DragQueryFile(dragData, -1, null, 0);
            GC.KeepAlive(this);
            if ((int)fileCount < 0) 
                throw ErrorHandler.HandleLibraryError (InternalConstants.TN_ERROR_INVALID_PARAMETER,"Invalid FileDrop data.");
            return (int) fileCount;
        }

        /// <summary>
        /// Return the filename for the specified index contained within a drag-and-drop data object.
        /// </summary>
        /// <param name="dragData">a DragEventArgs.Data.GetData (DataFormats.FileDrop) object</param>
        /// <param name="fileIndex">index into the DragEventArgs.Data.GetData (DataFormats.FileDrop) object.</param>
        /// <returns>a string</returns>
        public string GetDragFilename(IntPtr dragData, int fileIndex)
        {
            uint resultCode;
            resultCode = DragQueryFile(dragData, -1, null, 0);
            GC.KeepAlive(this);
            // The count is fetched first to bound fileIndex: with 3 dropped files, indexes 0 to 2
            // pass and 3 or -1 throw. Comparing an int with a uint is done in long, so a negative
            // index is not wrapped into a large unsigned value.
            if (fileIndex >= resultCode || fileIndex < 0)
                throw ErrorHandler.HandleLibraryError (InternalConstants.TN_ERROR_ITEM_OUT_OF_RANGE,"Index out of range for the FileDrop data.");
            StringBuilder name;
            name = new StringBuilder();
            // The capacity matches the length passed below, so at most MAX_PATH characters,
            // including the terminator, are written.
            name.Capacity = ThumbnailXpress.MAX_PATH;
            resultCode = DragQueryFile(dragData, fileIndex, name, ThumbnailXpress.MAX_PATH);
            GC.KeepAlive(this);
            // A zero length means nothing was copied for this index, which is reported as invalid
            // drop data.
            if (resultCode <= 0) 
                throw ErrorHandler.HandleLibraryError (InternalConstants.TN_ERROR_INVALID_PARAMETER,"Invalid FileDrop data.");
            return (name.ToString());
        }

        /// <summary>
        /// internal use only
        /// </summary>
        private void InitializeComponent()
        {
            this.Name = "ThumbnailXpress";
            this.Size = new System.Drawing.Size(200, 200);
            this.Load +=
                new System.EventHandler(ThumbnailXpress_Load);
        }
    }

        

}
