using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text;
using System.Globalization;

namespace Drarivan.ThumbnailXpressSdk
{
	/// <summary>
	/// A user control class which provides image thumbnail/directory listing features.
	/// </summary>
	[ToolboxBitmap(typeof(ThumbnailXpress), "ThumbnailXpress.ico")]
	public class ThumbnailXpress : UserControl
	{
		/// <summary>
		/// The Windows path limit of 260 characters, terminator included. It is the buffer size for
		/// every string read back from the library, so longer values cannot come back in full.
		/// </summary>
		internal const int MAX_PATH = 260;

		/// <summary>
		/// Identifies the caller to the native library as the .NET control. It is passed to both
		/// TN_DesignRun and TN_Initialize.
		/// </summary>
		private const int CONTROL_TYPE_DOTNET = 0;

		// Added for design-time behavior
		private static bool bInit = false;

		/// <summary>
		/// Static, so the delegate handed to native code is not collected while the library may
		/// still call it.
		/// </summary>
		internal static WorkerImports.DesignRunProc ptrDesignRun;

		// These are made internal because they will be utilized in the
		// properties page class.  Only the properties page class may
		// access these directly
		internal Licensing prvLicense;
		internal ThumbnailItemCollection tnItems;
		internal SelectedThumbnailItemCollection tnSelectedItems;
		internal FilterCollection tnFilters;

		// New property store and event object
		ThumbnailXpressEvents eventsObject;

		/// <summary>
		/// Hold the last icon wrappers read or assigned through CustomErrorIcon and
		/// CustomGeneratingIcon.
		/// </summary>
		System.Drawing.Icon customErrorIcon;
		System.Drawing.Icon customGeneratingIcon;

		// Native library worker object id (for calling native methods).
		IntPtr workerId = IntPtr.Zero;

		// worker peg object
		IntPtr pegID = IntPtr.Zero;

		#region Required designer variable

		// Required designer variable.
		private System.ComponentModel.Container components = null;

		#endregion

		private readonly AnnotationSearchRuleCollection<AnnotationSearchRule> annotationSearchOrder;

		/// <summary>
		/// Backing delegates for the custom event accessors below. The accessors let Error and
		/// ItemComplete switch the matching native event on and off; the other events only keep
		/// their handler list.
		/// </summary>
		private ThumbnailXpressEvents.SelectedIndexChangedEventHandler _SelectedIndexChanged;
		private ThumbnailXpressEvents.ErrorEventHandler _ErrorEvent;
		private ThumbnailXpressEvents.ItemCompleteEventHandler _ItemComplete;
		private ThumbnailXpressEvents.LoadFromStreamEventHandler _LoadFromStream;
		/// <summary>
		/// The drag and drop events declared below use the same names as Control's events and hide
		/// them rather than override them. Code that holds this control as a Control subscribes to
		/// the base events, which the Generate methods here do not raise.
		/// </summary>
		private ThumbnailXpressEvents.DragLeaveEventHandler _DragLeave;
		private ThumbnailXpressEvents.DragDropEventHandler _DragDrop;
		private ThumbnailXpressEvents.DragEnterEventHandler _DragEnter;
		private ThumbnailXpressEvents.DragOverEventHandler _DragOver;
		private ThumbnailXpressEvents.GiveFeedbackEventHandler _GiveFeedback;
		private ThumbnailXpressEvents.QueryContinueDragEventHandler _QueryContinueDrag;

		/// <summary>
		/// The underlying event handling delegate for the SelectedIndexChanged event.
		/// </summary>
		public event ThumbnailXpressEvents.SelectedIndexChangedEventHandler SelectedIndexChanged
		{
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
		/// The underlying event handling delegate for the Error event.
		/// </summary>
		public event ThumbnailXpressEvents.ErrorEventHandler Error
		{
			add
			{
				_ErrorEvent += value;
				// Each add switches the native Error event on, even if it is already on. A remove
				// switches it off only when the last handler is gone, so the library stops raising
				// it while nobody listens.
				WorkerImports.TN_EnableEvent(workerId, ThumbnailXpressEvents.EventType.Error, Convert.ToInt32(true, System.Globalization.CultureInfo.InvariantCulture));
			}
			remove
			{
				_ErrorEvent -= value;
				// If the invoker list is now empty, turn off this event in the SDK.
				if (_ErrorEvent == null)
					WorkerImports.TN_EnableEvent(workerId, ThumbnailXpressEvents.EventType.Error, Convert.ToInt32(false, System.Globalization.CultureInfo.InvariantCulture));
			}
		}
		/// <summary>
		/// The underlying event handling delegate for the ItemComplete event.
		/// </summary>
		public event ThumbnailXpressEvents.ItemCompleteEventHandler ItemComplete
		{
			add
			{
				_ItemComplete += value;
				// Same pairing as Error: every add switches the event on, and it goes off only
				// when no ItemComplete handlers remain.
				WorkerImports.TN_EnableEvent(workerId, ThumbnailXpressEvents.EventType.ItemComplete, Convert.ToInt32(true, System.Globalization.CultureInfo.InvariantCulture));
			}
			remove
			{
				_ItemComplete -= value;
				// If the invoker list is now empty, turn off this event in the SDK.
				if (_ItemComplete == null)
					WorkerImports.TN_EnableEvent(workerId, ThumbnailXpressEvents.EventType.ItemComplete, Convert.ToInt32(false, System.Globalization.CultureInfo.InvariantCulture));
			}
		}
	    /// <summary>
		/// The underlying event handling delegate for the LoadFromStream event.
		/// </summary>
		public event ThumbnailXpressEvents.LoadFromStreamEventHandler LoadFromStream
		{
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
		/// Used to pass along the DragLeave event to a delegating object.
		/// </summary>
		public event ThumbnailXpressEvents.DragLeaveEventHandler DragLeave
		{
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
		/// Used to pass along the DragDrop event to a delegating object.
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
		/// Used to pass along the DragEnter event to a delegating object.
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
		/// Used to pass along the DragOver event to a delegating object.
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
		/// Used to pass along the GiveFeedback event to a delegating object.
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
		/// Used to pass along the QueryContinueDrag event to a delegating object.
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

        /// <summary>
		///  Initializes a new instance of the ThumbnailXpress class.
		///  
		/// A type "using Drarivan.ThumbnailXpressSdk;" must appear before using ThumbnailXpress in your 
		/// C# programs.  After using the type prefix you have to define an object variable to reference
		/// and to call the properties, methods and events for this component type.
		/// </summary>
		public ThumbnailXpress()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			//  Now worker.dll has been loaded, we need to call this method again
			//  so that it can update the control base address.
			WorkerImports.LoadWorkerDllFromResource();

			// The design-run delegate is created once per process and kept in a static field, so
			// the callback target handed to the native library stays reachable while any control
			// exists. It is bound to the first instance constructed. Later instances reuse it, so
			// the callback answers with that first instance's DesignMode.
			if (!bInit)
			{
				ptrDesignRun = new WorkerImports.DesignRunProc(this.OnDesignRun);
				bInit = true;
			}

			int retVal = 0;
			ErrorInfo err = new ErrorInfo();

			// The design-mode callback is registered before TN_Initialize creates the worker. The
			// user-data pointer given here comes back as pUser, which OnDesignRun does not read.
			WorkerImports.TN_DesignRun(CONTROL_TYPE_DOTNET, ptrDesignRun, new IntPtr(17)); // NOTE! We passing 17 as user data!

			// Initialization fills workerId and pegID. A zero return means failure, and the
			// constructor throws, so none of the collections below are created.
			retVal = WorkerImports.TN_Initialize(out workerId, out pegID, System.IntPtr.Zero, GetType().Assembly.CodeBase, err, CONTROL_TYPE_DOTNET, 0);
			// Keeps this control reachable until the native call above has returned, so it cannot
			// be finalized while the worker is being set up. The same call follows native calls
			// throughout the class for the same reason.
			GC.KeepAlive(this);
			if (retVal == 0)
			{
				throw ErrorHandler.HandleLibraryError(err);
			}

			// The selection event is switched on for every instance, whether or not anyone
			// subscribes. Error and ItemComplete are switched on only from their add accessors.
			WorkerImports.TN_EnableEvent(this.workerId, ThumbnailXpressEvents.EventType.SelectedIndexChange, Convert.ToInt32(true, System.Globalization.CultureInfo.InvariantCulture));

			// The collections take workerId by value, since IntPtr is a struct. They must
			// therefore be created after TN_Initialize has written it; created earlier, they would
			// hold IntPtr.Zero. They are created once and never replaced, so Items, SelectedItems,
			// Filters and Licensing always return the same objects.
			this.tnItems = new ThumbnailItemCollection(this.workerId);
			this.tnSelectedItems = new SelectedThumbnailItemCollection(this.workerId);
			this.tnFilters = new FilterCollection(this.workerId);
			this.prvLicense = new Licensing(this.workerId);

			// Create AnnotationSearchRules inside this instance for tracking resulting object references.
			// The InternalAnnotationSearchRule type is deliberately used instead of AnnotationSearchRule.
			// The InternalAnnotationSearchRule type is used to avoid providing a second overloaded factory method.
			annotationSearchOrder = new AnnotationSearchRuleCollection<AnnotationSearchRule>(this.workerId);
			// Three default rules are added in this order. Reordering these calls changes the
			// initial order seen through AnnotationSearchOrder.
			annotationSearchOrder.Add(new InternalAnnotationSearchRule(InternalAnnotationType.ImagingForWindows));
			annotationSearchOrder.Add(new InternalAnnotationSearchRule(InternalAnnotationType.NotateXpress));
			annotationSearchOrder.Add(new InternalAnnotationSearchRule(InternalAnnotationType.Xfdf));
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			GC.KeepAlive(this);
			int i;
			int itemId;
			// Thumbnail tags live in a process-wide cache keyed by item ID, so each control
			// removes its own items' entries when it goes away. The lock is taken on the cache's
			// type, which serializes this cleanup with any other code locking that same object. It
			// runs whether disposing is true or false, and before the worker below is destroyed,
			// while Items can still be read.
			lock(typeof(CatchItemObjectTags))
			{
				if (this.Items != null)
				{
					for (i = 0; i < this.Items.Count; i++)
					{
						itemId = this.Items[i].ID;
						// Items that never stored a tag have no entry, so the key is checked
						// before removal.
						if (CatchItemObjectTags.CacheItemObjectTags.ContainsKey(itemId))
						{
							CatchItemObjectTags.CacheItemObjectTags.Remove(itemId);
						}
					}
				}
			}
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			
			// base.Dispose tears down the window before the native worker is shut down and
			// destroyed.
			base.Dispose( disposing );

			if (workerId != IntPtr.Zero)
			{
				WorkerImports.TN_Shutdown(workerId);
				// A nonzero result means the worker was destroyed, and only then is workerId
				// cleared. A second Dispose therefore skips this block after a success and tries
				// again after a failure.
				int retVal = WorkerImports.TN_Destroy(workerId);
				if (retVal != 0)
				{
					// this implies that destroy has completed successfully
					workerId = IntPtr.Zero;
				}
			}
			// The worker library is unloaded on every call to Dispose, whether or not the worker
			// above was destroyed.
			WorkerImports.UnloadWorkerDll();
		}

		internal bool OnDesignRun(IntPtr pUser)
		{
			// Callback from the native library asking whether the control is in design mode.
			if(this.DesignMode)
				return true;
			else
				return false;
		}

		private void ThumbnailXpress_Load(object sender, EventArgs e)
		{
			ErrorInfo err = new ErrorInfo();
			// Reading Handle forces the window to be created if it does not exist yet. The worker
			// receives its window here rather than in the constructor, so it has none until Load
			// has run.
			if (WorkerImports.TN_SetWindow(this.workerId, this.Handle, err) == 0)
				throw ErrorHandler.HandleLibraryError(err);

			// The events object is created only here, so native events are not routed to the
			// Generate methods before the control has loaded.
			this.eventsObject = new ThumbnailXpressEvents(this.workerId, this);
		}

		/// <summary>
		/// Version is a read-only property of ThumbnailXpress that takes a string that specifies the current version of the ThumbnailXpress version.
		/// </summary>
		[Browsable(false)]
		public string Version
		{
			get
			{
				// Reports the version of this managed assembly, not of the native library.
				System.Reflection.Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
				System.Reflection.AssemblyName assemblyName = executingAssembly.GetName();
				return  assemblyName.Version.ToString();
			}
		}

		/// <summary>
		/// CustomErrorIcon returns the custom error icon.
		/// </summary>
		[ Browsable(false) ]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Drawing.Icon CustomErrorIcon
		{
			get {
				IntPtr hIcon;
				int retVal = WorkerImports.TN_GetCustomErrorIcon(workerId, out hIcon);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get CustomErrorIcon failed.");
				// Icon.FromHandle does not take ownership of the handle, so disposing the returned
				// Icon leaves the native icon in place. Each read replaces the cached field with a
				// new wrapper around the handle the library returns.
				customErrorIcon = System.Drawing.Icon.FromHandle(hIcon);
				return customErrorIcon;
			}
			set {
				// The field keeps the assigned Icon referenced after the call, because only its
				// handle is passed to the library. It is stored before the native call, so it
				// holds the new value even when that call fails. A null value throws when Handle
				// is read.
				customErrorIcon = value;
				int retVal;
				ErrorInfo err = new ErrorInfo();
				retVal = WorkerImports.TN_SetCustomErrorIcon(workerId, customErrorIcon.Handle, err);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Set CustomErrorIcon failed.");
			}
		}
		/// <summary>
		/// CustomGeneratingIcon represents the icon that is shown when a thumbnail is being loaded/generated.
		/// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ Browsable(false) ]
		public System.Drawing.Icon CustomGeneratingIcon
		{
			get {
				IntPtr hIcon;
				int retVal = WorkerImports.TN_GetCustomGeneratingIcon(workerId, out hIcon);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get CustomGeneratingIcon failed.");
				customGeneratingIcon = System.Drawing.Icon.FromHandle(hIcon);
				return customGeneratingIcon;
			}
			set {
				// Same rules as CustomErrorIcon: the field keeps the Icon referenced and is set
				// before the native call, and null throws at Handle.
				customGeneratingIcon = value;
				int retVal;
				ErrorInfo err = new ErrorInfo();
				retVal = WorkerImports.TN_SetCustomGeneratingIcon(workerId, customGeneratingIcon.Handle, err);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Set CustomGeneratingIcon failed.");
			}
		}
		/// <summary>
		/// Items returns a collection of ThumbnailItems where each item is a thumbnail in this control.
		/// </summary>
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ Browsable(false) ]
		public ThumbnailItemCollection Items
		{
			get 
			{
				return this.tnItems;
			}
		}
		/// <summary>
		/// SelectedItems returns a collection of ThumbnailItems that are currently selected.
		/// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ Browsable(false) ]
		public SelectedThumbnailItemCollection SelectedItems
		{
			get
			{
				return this.tnSelectedItems;
			}
		}
		/// <summary>
		/// Filters is a read-only property that returns a collection of Filter objects present in Thumbnail Xpress. 
		/// This collection holds a list of filters that you can add to.
		/// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ Browsable(false) ]
		public FilterCollection Filters
		{
			get
			{
				return this.tnFilters;
			}
		}
		/// <summary>
		/// Licensing is used to activate ThumbnailXpress with Drarivan unlocking codes.
		/// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ Browsable(false) ]
		public Licensing Licensing
		{
			get
			{
				return this.prvLicense;
			}
		}
		/// <summary>
		/// Indicates the control's unselected items cell background color.
		/// </summary>
		[ Category("ThumbnailXpress")]
		[ Description("Indicates the control's unselected items cell background color") ]
		[ Browsable(true) ]
		public override System.Drawing.Color BackColor
		{
			get
			{
				int retVal = 0;
				int cref = 0;
				Color backColor;
				retVal = WorkerImports.TN_GetBackgroundColor(workerId, out cref);
				// Pattern for the native-backed properties: a zero return means the library
				// rejected the call. The exception is thrown after GC.KeepAlive, so the control
				// stays reachable for the whole native call.
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get BackgroundColor failed.");
				try
				{
					backColor = System.Drawing.ColorTranslator.FromWin32(cref);
				}
				catch (Exception )
				{
					throw ErrorHandler.HandleLibraryError("The color failed to translate.");
				}
				return backColor;
			}

			set
			{
				int retVal = 0;
				// Colors cross to the library as Win32 COLORREF values with red in the low byte.
				// Color.Red becomes 0x0000FF (255), Color.Blue becomes 0xFF0000, and alpha is
				// dropped.
				int cref = System.Drawing.ColorTranslator.ToWin32(value);
				retVal = WorkerImports.TN_SetBackgroundColor(workerId, cref);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Set BackColor failed.");
				// The base property is updated only after the native call succeeds, so a failed
				// set leaves both sides unchanged.
				base.BackColor = value;
			}
		}
        
		/// <summary>
		/// Indicates the control's color of any descriptor text.
		/// </summary>
		[ Category("ThumbnailXpress")]
		[ Description("Indicates the control's color of any descriptor text") ]
		[ Browsable(true) ]
		public override Color ForeColor
		{
			get
			{
				// Returns the managed copy, not a native value. It matches the library's color
				// only through the setter below.
				return base.ForeColor;
			}
			set
			{
				int retVal = 0;
				int cref = System.Drawing.ColorTranslator.ToWin32(value);
				retVal = WorkerImports.TN_SetForeColor(workerId, cref);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Set ForeColor failed.");
				base.ForeColor = value;
			}
		}
		/// <summary>
		/// Indicates the control's selected items cell background color.
		/// </summary>
		[ Category("ThumbnailXpress")]
		[ Description("Indicates the control's selected items cell background color.") ]
		[ Browsable(true) ]
		public Color SelectBackColor
		{
			get
			{
				int retVal = 0;
				int cref = 0;
				retVal = WorkerImports.TN_GetSelectBackgroundColor(workerId, out cref);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get SelectBackColor failed.");
				return System.Drawing.ColorTranslator.FromWin32(cref);
			}

			set
			{
				int retVal = 0;
				int cref = System.Drawing.ColorTranslator.ToWin32(value);
				retVal = WorkerImports.TN_SetSelectBackgroundColor(workerId, cref);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Set SelectBackColor failed.");
			}
		}
		/// <summary>
		/// Indicates the control's controls descriptor text background color.
		/// </summary>
		[ Category("ThumbnailXpress")]
		[ Description("Indicates the control's controls descriptor text background color.") ]
		[ Browsable(true) ]
		public Color TextBackColor
		{
			get
			{
				int retVal = 0;
				int cref = 0;
				retVal = WorkerImports.TN_GetTextBackgroundColor(workerId, out cref);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get TextBackColor failed.");
				return System.Drawing.ColorTranslator.FromWin32(cref);
			}

			set
			{
				int retVal = 0;
				int cref = System.Drawing.ColorTranslator.ToWin32(value);
				retVal = WorkerImports.TN_SetTextBackgroundColor(workerId, cref);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Set TextBackColor failed.");
			}
		}
		/// <summary>
		/// Indicates the control's cell spacing color.
		/// </summary>
		[ Category("ThumbnailXpress")]
		[ Description("Indicates the control's cell spacing color.") ]
		[ Browsable(true) ]
		public Color CellSpacingColor 
		{
			get
			{
				int retVal = 0;
				int cref = 0;
				retVal = WorkerImports.TN_GetCellSpacingColor(workerId, out cref);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get CellSpacingColor failed.");
				return System.Drawing.ColorTranslator.FromWin32(cref);
			}

			set
			{
				int retVal = 0;
				int cref = System.Drawing.ColorTranslator.ToWin32(value);
				retVal = WorkerImports.TN_SetCellSpacingColor(workerId, cref);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Set CellSpacingColor failed.");
			}
		}
		/// <summary>
		/// SelectionMode indicates the item selection mode for the control.
		/// </summary>
		[ Category("ThumbnailXpress")]
		[ Description("Indicates the item selection mode for the control.") ]
		[ Browsable(true) ]
		public SelectionMode SelectionMode
		{
			get
			{
				int retVal = 0;
				SelectionMode selMode;
				retVal = WorkerImports.TN_GetSelectionMode(workerId, out selMode);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get SelectionMode failed.");
				return selMode;
			}
    
			set
			{
				int retVal = 0;
				ErrorInfo err = new ErrorInfo();
				retVal = WorkerImports.TN_SetSelectionMode(workerId, value, err);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError(err);
			}
		}
		/// <summary>
		/// Indicates the control's descriptor font.
		/// </summary>
		[ Category("ThumbnailXpress")]
		[ Description("Indicates the control's descriptor font.") ]
		[ Browsable(true) ]
		public override Font Font
		{
			get
			{
				// As with ForeColor, the value is read from the base class and kept in step with
				// the library only by the setter.
				return base.Font;
			}
			set
			{
				Font f = value;

				int retVal = 0;
				LogFont lf = new LogFont();
				f.ToLogFont(lf);
				// A LOGFONT face name holds at most 32 characters including the terminator, so
				// only names of up to 31 characters are copied here. For longer names lfFaceName
				// keeps whatever ToLogFont left in it. A null value throws at ToLogFont.
				if (f.Name.Length < 32)
					lf.lfFaceName = f.Name;
				retVal = WorkerImports.TN_SetFont(this.workerId, lf.lfHeight, lf.lfWidth,
					lf.lfEscapement, lf.lfOrientation, lf.lfWeight, lf.lfItalic,
					lf.lfUnderline, lf.lfStrikeOut, lf.lfCharSet, lf.lfOutPrecision,
					lf.lfClipPrecision, lf.lfQuality, lf.lfPitchAndFamily, lf.lfFaceName);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Set Font failed.");
				// base.Font is set only after the native font change succeeds.
				base.Font = value;
			}
		}
		/// <summary>
		/// BorderStyle determines whether the control has a border.
		/// </summary>
		[ Category("ThumbnailXpress")]
		[ Description("Indicates whether the control should have a border.") ]
		[ Browsable(true) ]
		public System.Windows.Forms.BorderStyle BorderStyle
		{
            // This property hides UserControl.BorderStyle. The setting goes only to the native
            // library, and the base property is never set.
            get
            {
                int retVal = 0;
                int border_style = 0;
                Drarivan.ThumbnailXpressSdk.BorderStyle tn_style;
                System.Windows.Forms.BorderStyle drawBorder = System.Windows.Forms.BorderStyle.None;

                retVal = WorkerImports.TN_GetBorderStyle(this.workerId, out border_style);
                GC.KeepAlive(this);
                if (retVal == 0)
				{
                    throw ErrorHandler.HandleLibraryError("Get BorderStyle failed.");
				}
                try
                {
                    // Casting an int to an enum never throws. A value outside the three known
                    // styles falls to the default branch and is reported as None.
                    tn_style = (Drarivan.ThumbnailXpressSdk.BorderStyle)border_style;
                    switch(tn_style)
                    {
                        case Drarivan.ThumbnailXpressSdk.BorderStyle.borderFixed3d:
							drawBorder = System.Windows.Forms.BorderStyle.Fixed3D;
                            break;
                        case Drarivan.ThumbnailXpressSdk.BorderStyle.borderFixedSingle:
							drawBorder = System.Windows.Forms.BorderStyle.FixedSingle;
                            break;
                        case Drarivan.ThumbnailXpressSdk.BorderStyle.borderNone:
							drawBorder = System.Windows.Forms.BorderStyle.None;
                            break;
                        default: 
                            // default handled before switch
                            break;
                    }
                }
                catch (Exception ) 
                {
                    throw ErrorHandler.HandleLibraryError(InternalConstants.TN_ERROR_INVALID_PARAMETER, "Invalid BorderStyle value.");
                }
                return drawBorder;
            }
			set
            {
                int retVal = 0;
				// A value outside the three cases sends the integer of the Windows Forms None
				// value.
				int borderStyle = Convert.ToInt32(System.Windows.Forms.BorderStyle.None, System.Globalization.CultureInfo.InvariantCulture);
                ErrorInfo err = new ErrorInfo();

                switch(value)
                {
                    case System.Windows.Forms.BorderStyle.Fixed3D:
                        borderStyle = Convert.ToInt32(Drarivan.ThumbnailXpressSdk.BorderStyle.borderFixed3d, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case System.Windows.Forms.BorderStyle.FixedSingle:
                        borderStyle = Convert.ToInt32(Drarivan.ThumbnailXpressSdk.BorderStyle.borderFixedSingle, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case System.Windows.Forms.BorderStyle.None:
                        borderStyle = Convert.ToInt32(Drarivan.ThumbnailXpressSdk.BorderStyle.borderNone, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    default:
                        break; // default already handled
                }

                retVal = WorkerImports.TN_SetBorderStyle(this.workerId, borderStyle, err);
                GC.KeepAlive(this);
                if (retVal == 0)
                   throw ErrorHandler.HandleLibraryError(err);
            }
        }
		/// <summary>
		/// CellHeight specifies the height of the cells.
		/// </summary>
		[ Category("ThumbnailXpress")]
		[ Description("Indicates the height of the cells in the control.") ]
		[ Browsable(true) ]
		public int CellHeight
		{
			get
			{
				int retVal = 1;
				int cellHeight = 0;
				retVal = WorkerImports.TN_GetCellHeight(this.workerId, out cellHeight);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get CellHeight failed.");
				return cellHeight;
			}
			set
			{
				int retVal = 1;
				ErrorInfo err = new ErrorInfo();
				retVal = WorkerImports.TN_SetCellHeight(this.workerId, value, err);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError(err);
			}
		}
		/// <summary>
		/// CellHorizontalSpacing specifies the horizontal spacing between the columns.
		/// </summary>
		[ Category("ThumbnailXpress")]
		[ Description("Indicates the spacing between columns in the control.") ]
		[ Browsable(true) ]
		public int CellHorizontalSpacing
		{
			get
			{
				int retVal = 0;
				int cellSpacing = 0;
				retVal = WorkerImports.TN_GetCellHorizontalSpacing(this.workerId, out cellSpacing);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get CellHorizontalSpacing failed.");
				return cellSpacing;
			}
			set
			{
				int retVal = 0;
				ErrorInfo err = new ErrorInfo();
				retVal = WorkerImports.TN_SetCellHorizontalSpacing(this.workerId, value, err);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError(err);
			}
		}
		/// <summary>
		/// Indicates the border color of the cells in the control.
		/// </summary>
		[ Category("ThumbnailXpress")]
		[ Description("Indicates the border color of the cells in the control.") ]
		[ Browsable(true) ]
		public Color CellBorderColor
		{
			get
			{
				int retVal = 0;
				int colorRef = 0;
				Color cellBorderColor;
				retVal = WorkerImports.TN_GetCellBorderColor(workerId, out colorRef);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get CellBorderColor failed.");
				try 
				{
						cellBorderColor = System.Drawing.ColorTranslator.FromWin32(colorRef);
				}
				catch (Exception )
				{
					throw ErrorHandler.HandleLibraryError("The color failed to translate.");
				}
				return cellBorderColor;
			}

			set
			{
				int retVal = 0;
				int colorRef =  System.Drawing.ColorTranslator.ToWin32(value);
				retVal = WorkerImports.TN_SetCellBorderColor(this.workerId, colorRef);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Set CellBorderColor failed.");
			}
		}

		/// <summary>
		/// Indicates the width of the cells in the control.
		/// </summary>
		[ Category("ThumbnailXpress")]
		[ Description("Indicates the width of the cells in the control.") ]
		[ Browsable(true) ]
		public int CellBorderWidth
		{
			get
			{
				int retVal = 0;
				int borderWidth = 0;
				retVal = WorkerImports.TN_GetCellBorderWidth(this.workerId, out borderWidth);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get CellBorderWidth failed.");
				return borderWidth;
			}
			set
			{
				int retVal = 0;
				ErrorInfo err = new ErrorInfo();
				retVal = WorkerImports.TN_SetCellBorderWidth(this.workerId, value, err);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError(err);
			}
		}
		/// <summary>
		/// CellVerticalSpacing specifies the vertical spacing between the rows.
		/// </summary>
		[ Category("ThumbnailXpress")]
		[ Description("Indicates the spacing between the rows in the control.") ]
		[ Browsable(true) ]
		public int CellVerticalSpacing
		{
			get
			{
				int retVal = 0;
				int cellSpacing = 0;
				retVal = WorkerImports.TN_GetCellVerticalSpacing(this.workerId, out cellSpacing);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get CellVerticalSpacing failed.");
				return cellSpacing;
			}
			set
			{
				int retVal = 0;
				ErrorInfo err = new ErrorInfo();
				retVal = WorkerImports.TN_SetCellVerticalSpacing(this.workerId, value, err);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError(err);
			}
		}
		/// <summary>
		/// CellWidth specifies the width of the cells.
		/// </summary>
		[ Category("ThumbnailXpress")]
		[ Description("Indicates the width of the cells in the control.") ]
		[ Browsable(true) ]
		public int CellWidth
		{
			get
			{
				int retVal = 1;
				int cellWidth = 0;
				retVal = WorkerImports.TN_GetCellWidth(this.workerId, out cellWidth);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get CellWidth failed.");
				return cellWidth;
			}
			set
			{
				int retVal = 1;
				ErrorInfo err = new ErrorInfo();
				retVal = WorkerImports.TN_SetCellWidth(this.workerId, value, err);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError(err);
			}
		}
		/// <summary>
		/// NotateXpressInstance represents the NotateXpress instance.
		/// </summary>
		[ Browsable(false) ]
		public IntPtr NotateXpressInstance
		{
			get
			{
				IntPtr nxInstance;
				WorkerImports.TN_GetNotateXpressInstance(this.workerId, out nxInstance);
				return nxInstance;
			}
			set
			{
				WorkerImports.TN_SetNotateXpressInstance(this.workerId, value);
			}
		}
		/// <summary>
		/// Debug turns logging on or off.
		/// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ Browsable(false) ]
		public bool Debug
		{
			get
			{
				int retVal = 0;
				int debugFlag = 0;
				retVal = WorkerImports.TN_GetDebugLogging(this.workerId, out debugFlag);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get Debug failed.");
				if (debugFlag == 0)
					return false;
				else
					return true;
			}
			set
			{
				int retVal = 0;
				// Convert.ToInt32 turns true into 1 and false into 0. The getters treat any
				// nonzero native value as true.
				retVal = WorkerImports.TN_SetDebugLogging(workerId, Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture));
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Set Debug failed.");
			}
		}
		/// <summary>
		/// DebugLogFile represents the filename path of the debug log.  It must be writable otherwise Thumbnail XPress
		/// will not be able to create the log.
		/// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ Browsable(false) ]
		public string DebugLogFile
		{
			get
			{
				int retVal = 0;
				StringBuilder logFileStr = new StringBuilder(MAX_PATH);
				retVal = WorkerImports.TN_GetDebugLogFilename(workerId, logFileStr, MAX_PATH);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get DebugLog failed.");
				GC.KeepAlive(this);
				return logFileStr.ToString();
			}
			set
			{
				int retVal = 0;
				retVal = WorkerImports.TN_SetDebugLogFilename(workerId, value);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Set DebugLog failed.");
			}
		}
		/// <summary>
		/// DescriptorAlignment determines the alignment of the descriptor text.
		/// </summary>
		[ Category("ThumbnailXpress")]
		[ Description("Indicates the alignment of the descriptor text.") ]
		[ Browsable(true) ]
		public DescriptorAlignments DescriptorAlignment
		{
			get
			{
				int retVal = 0;
				int alignment = 0;
				retVal = WorkerImports.TN_GetDescriptorAlignment(this.workerId, out alignment);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get DescriptorAlignment failed.");
				try 
				{
					// The cast does not check the value, so an undefined native number comes back
					// as an undefined DescriptorAlignments value. The other enum getters below
					// behave the same way.
					return (DescriptorAlignments)alignment;
				}
				catch (Exception ) 
				{
					throw ErrorHandler.HandleLibraryError(InternalConstants.TN_ERROR_INVALID_PARAMETER, "Invalid value for DescriptorAlignment.");
				}
                
			}
			set
			{
				int retVal = 0;
				ErrorInfo err = new ErrorInfo();
				// The enum crosses to the library as its underlying integer.
				retVal = WorkerImports.TN_SetDescriptorAlignment(this.workerId, (int)value, err);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError(err);
			}                 
		}
		/// <summary>
		/// DescriptorDisplayMethod determines the source of the descriptor text content.
		/// </summary>
		[ Category("ThumbnailXpress")]
		[ Description("Indicates the source of the descriptor text content.") ]
		[ Browsable(true) ]
		public DescriptorDisplayMethods DescriptorDisplayMethod
		{
			get
			{
				int retVal = 0;
				int displayMethod = 0;
				retVal = WorkerImports.TN_GetDescriptorDisplay(this.workerId, out displayMethod);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get DescriptorDisplayMethod failed.");
				try 
				{
					return (DescriptorDisplayMethods)displayMethod;
				}
				catch (Exception ) 
				{
					throw ErrorHandler.HandleLibraryError(InternalConstants.TN_ERROR_INVALID_PARAMETER, "Invalid value for DescriptorDisplayMethod.");
				}
                
			}
			set
			{
				int retVal = 0;
				ErrorInfo err = new ErrorInfo();
				retVal = WorkerImports.TN_SetDescriptorDisplay(this.workerId, (int)value, err);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError(err);
			}
		}
		/// <summary>
		/// ErrorAction indicates the type of display action taken when a thumbnail generation error occurs.
		/// </summary>
		[ Category("ThumbnailXpress")]
		[ Description("Indicates the type of display action taken when a thumbnail generation error occurs.") ]
		[ Browsable(true) ]
		public ErrorAction ErrorAction
		{
			get
			{
				int retVal = 0;
				int errorAction = 0;
				retVal = WorkerImports.TN_GetErrorAction(this.workerId, out errorAction);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get ErrorAction failed.");
				try 
				{
					return (ErrorAction)errorAction;
				}
				catch (Exception ) 
				{
					throw ErrorHandler.HandleLibraryError(InternalConstants.TN_ERROR_INVALID_PARAMETER, "Invalid value for ErrorAction.");
				}

			}
			set
			{
				int retVal = 0;
				ErrorInfo err = new ErrorInfo();
				retVal = WorkerImports.TN_SetErrorAction(this.workerId, (int)value, err);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError(err);
			}
		}
		/// <summary>
		/// LoggingLevel determines the types of errors written to the debug log file (if debug is true).
		/// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ Browsable(false) ]
		public DebugErrorLevel DebugErrorLevel
		{
			get
			{
				int retVal = 0;
				int loggingLevel = 0;
				retVal = WorkerImports.TN_GetLoggingLevel(this.workerId, out loggingLevel);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get DebugErrorLevel failed.");
				try 
				{
					return (DebugErrorLevel)loggingLevel;
				}
				catch (Exception ) 
				{
					throw ErrorHandler.HandleLibraryError(InternalConstants.TN_ERROR_INVALID_PARAMETER, "Invalid value for DebugErrorLevel.");
				}
			}
			set
			{
				int retVal = 0;
				ErrorInfo err = new ErrorInfo();
                retVal = WorkerImports.TN_SetLoggingLevel(this.workerId, (int)value, err);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError(err);
			}
		}
		/// <summary>
		/// ShowImagePlaceholders indicates the displaying of a pre-image-generation 'placeholder' icon.
		/// </summary>
		[ Category("ThumbnailXpress")]
		[ Description("Indicates the displaying of a pre-image-generation 'placeholder' icon.") ]
		[ Browsable(true) ]
		public bool ShowImagePlaceholders
		{
			get
			{
				int retVal = 0;
				int displayIcon = 0;
				retVal = WorkerImports.TN_GetEnableDefaultIcon(workerId, out displayIcon);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get EnableImagePlaceholderIcon failed.");
				if (displayIcon != 0)
					return true;
				else
					return false;
			}
			set
			{
				int retVal = 0;
                retVal = WorkerImports.TN_SetEnableDefaultIcon(workerId, Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture));
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Set EnableImagePlaceholderIcon failed.");
			}
		}

		/// <summary>
		/// Indicates the displaying of a busy cursor when thumbnail images are being loaded from a directory or file.
		/// </summary>
		[ Category("ThumbnailXpress")]
        [Obsolete("This property is deprecated, please use ShowBusyCursor instead.")]
		[ Description("Indicates the displaying of an hourglass cursor when thumbnail images are being loaded from a directory or file") ]
		[ Browsable(true)]
		public bool ShowHourglass
		{
			get
			{
				int retVal = 0;
				int displayIcon = 0;
				retVal = WorkerImports.TN_GetShowHourglass(workerId, out displayIcon);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get ShowHourglass failed.");
				if (displayIcon != 0)
					return true;
				else
					return false;
			}
			set
			{
				int retVal = 0;
                retVal = WorkerImports.TN_SetShowHourglass(workerId, Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture));
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Set ShowHourglass failed.");
			}
		}

        /// <summary>
        /// Indicates the displaying of a busy cursor when thumbnail images are being loaded from a directory or file.
        /// </summary>
        [Category("ThumbnailXpress")]
        [Description("Indicates the displaying of a busy cursor when thumbnail images are being loaded from a directory or file")]
        [Browsable(false)]
        public bool ShowBusyCursor
        {
            get
            {
                int retVal = 0;
                int displayIcon = 0;
                // ShowBusyCursor and the obsolete ShowHourglass read and write the same native
                // setting, so changing one changes the other.
                retVal = WorkerImports.TN_GetShowHourglass(workerId, out displayIcon);
                GC.KeepAlive(this);
                if (retVal == 0)
                    throw ErrorHandler.HandleLibraryError("Get ShowBusyCursor failed.");
                if (displayIcon != 0)
                    return true;
                else
                    return false;
            }
            set
            {
                int retVal = 0;
                retVal = WorkerImports.TN_SetShowHourglass(workerId, Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture));
                GC.KeepAlive(this);
                if (retVal == 0)
                    throw ErrorHandler.HandleLibraryError("Set ShowBusyCursor failed.");
            }
        }

		/// <summary>
		/// MaximumThumbnailBitDepth specifies the maximum bit depth allowed for the thumbnails.
		/// </summary>
		[ Category("ThumbnailXpress")]
		[ Description("Indicates the maximum bit depth allowed for the thumbnails.") ]
		[ Browsable(true) ]
		public int MaximumThumbnailBitDepth
		{
			get
			{
				int retVal = 0;
				int maxBitDepth = 0;
				retVal = WorkerImports.TN_GetMaxBitDepth(workerId, out maxBitDepth);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get MaximumThumbnailBitDepth failed.");
				return maxBitDepth;
			}
			set
			{
				int retVal = 0;
				ErrorInfo err = new ErrorInfo();
				retVal = WorkerImports.TN_SetMaxBitDepth(workerId, value, err);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError(err);
			}
		}
		/// <summary>
		/// ScrollDirection indicates the current direction of scrolling.
		/// </summary>
		[ Category("ThumbnailXpress")]
		[ Description("Indicates the current direction of scrolling.") ]
		[ Browsable(true) ]
		public ScrollDirection ScrollDirection
		{
			get
			{
				int retVal = 0;
				int scrollDir = 0;
				retVal = WorkerImports.TN_GetScrollDirection(workerId, out scrollDir);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get ScrollDirection failed.");
				try 
				{
					return (ScrollDirection)scrollDir;
				}
				catch (Exception ) 
				{
					throw ErrorHandler.HandleLibraryError(InternalConstants.TN_ERROR_INVALID_PARAMETER, "Invalid value for ScrollDirection.");
				}

			}
			set
			{
				int retVal = 0;
				ErrorInfo err = new ErrorInfo();
				retVal = WorkerImports.TN_SetScrollDirection(workerId, (int)value, err);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError(err);
			}
		}
		/// <summary>
		/// TopVisibleItem represents the top most item in the control.
		/// </summary>
		[ Browsable(false) ]
        [ EditorBrowsable(EditorBrowsableState.Always) ]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ThumbnailItem TopVisibleItem
		{
			get
			{
				int retVal = 0;
				int topVisibleItem = -1; 
				// The library reports -1 when there is no top item, and that case returns null
				// instead of indexing Items.
				retVal = WorkerImports.TN_GetTopVisibleItem(workerId, out topVisibleItem);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get TopVisibleItem failed.");
				if( topVisibleItem > -1)
                {
                    return this.Items[topVisibleItem];
                }
				return null;
			}
		}
		/// <summary>
		/// VisibleColumnCount returns the count of visible columns in the control.
		/// </summary>
		[ Browsable(false) ]
        [ EditorBrowsable(EditorBrowsableState.Always) ]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int VisibleColumnCount
		{
			get
			{
				int retVal = 0;
				int visColCount;
				retVal = WorkerImports.TN_GetVisibleColumnCount(this.workerId, out visColCount);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get VisibleColumnCount failed.");
				return visColCount;
			}
		}
		/// <summary>
		/// VisibleRowCount returns the count of visible rows in the control.
		/// </summary>
		[ Browsable(false) ]
        [ EditorBrowsable(EditorBrowsableState.Always) ]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int VisibleRowCount
		{
			get
			{
				int retVal = 0;
				int visRowCount;
				retVal = WorkerImports.TN_GetVisibleRowCount(this.workerId, out visRowCount);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get VisibleRowCount failed.");
				return visRowCount;
			}
		}
		/// <summary>
		/// DisplayRectangle depicts the rectangle of the area of the control containing the thumbnails.
		/// </summary>
		[ Browsable(false) ]
        [ EditorBrowsable(EditorBrowsableState.Always) ]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Rectangle DisplayRectangle
		{
			get
			{
				int retVal = 0;
				int x, y, w, h;
				// This overrides Control.DisplayRectangle, so base-class code that reads it gets
				// the area reported by the library instead of the client rectangle.
				retVal = WorkerImports.TN_GetDisplayRect(workerId, out x, out y, out w, out h);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get DisplayRect failed.");
				try
				{
					return new Rectangle(x, y, w, h);
				}
				catch (Exception ) {} // will ignore this so an error will be returned...
				throw ErrorHandler.HandleLibraryError("Error creating new rectangle object.");
			}
		}
		/// <summary>
		/// LeftMargin represents the margin on the left most side of the control.
		/// </summary>
		[ Category("ThumbnailXpress")]
		[ Description("Indicates the margin on the left most side of the control.") ]
		[ Browsable(true) ]
		public int LeftMargin
		{
			get
			{
				int retVal = 0;
				int left;
				retVal = WorkerImports.TN_GetLeftMargin(workerId, out left);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get LeftMargin failed.");
				return left;
			}
			set
			{
				int retVal = 0;
				ErrorInfo err = new ErrorInfo();
				retVal = WorkerImports.TN_SetLeftMargin(workerId, value, err);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError(err);
			}
		}
		/// <summary>
		/// TopMargin represents the margin on the top-most side of the control.
		/// </summary>
		[ Category("ThumbnailXpress")]
		[ Description("Indicates the margin on the top-most side of the control.") ]
		[ Browsable(true) ]
		public int TopMargin
		{
			get
			{
				int retVal = 0;
				int top;
				retVal = WorkerImports.TN_GetTopMargin(workerId, out top);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get TopMargin failed.");
				return top;
			}
			set
			{
				int retVal = 0;
				ErrorInfo err = new ErrorInfo();
				retVal = WorkerImports.TN_SetTopMargin(workerId, value, err);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError(err);
			}
		}
		/// <summary>
		/// RightMargin represents the margin on the right most side of the control.
		/// </summary>
		[ Category("ThumbnailXpress")]
		[ Description("Indicates the margin on the right most side of the control.") ]
		[ Browsable(true) ]
		public int RightMargin
		{
			get
			{
				int retVal = 0;
				int right;
				retVal = WorkerImports.TN_GetRightMargin(workerId, out right);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get RightMargin failed.");
				return right;
			}
			set
			{
				int retVal = 0;
				ErrorInfo err = new ErrorInfo();
				retVal = WorkerImports.TN_SetRightMargin(workerId, value, err);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError(err);
			}
		}
		/// <summary>
		/// BottomMargin represents the margin on the bottom most side of the control.
		/// </summary>
		[ Category("ThumbnailXpress")]
		[ Description("Indicates the margin on the bottom most side of the control.") ]
		[ Browsable(true) ]
		public int BottomMargin
		{
			get
			{
				int retVal = 0;
				int bottom;
				retVal = WorkerImports.TN_GetBottomMargin(workerId, out bottom);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get BottomMargin failed.");
				return bottom;
			}
			set
			{
				int retVal = 0;
				ErrorInfo err = new ErrorInfo();
				retVal = WorkerImports.TN_SetBottomMargin(workerId, value, err);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError(err);
			}
		}
		/// <summary>
		/// MaximumThreadCount indicates the maximum number of available threads.
		/// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ Browsable(false) ]
		public int MaximumThreadCount
		{
			get
			{
				int retVal = 0;
				int maxThreads = 0;
				retVal = WorkerImports.TN_GetMaxThreadCount(workerId, out maxThreads);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get MaximumThreadCount failed.");
				return maxThreads;
			}
			set
			{
				int retVal = 0;
				ErrorInfo err = new ErrorInfo();
				retVal = WorkerImports.TN_SetMaxThreadCount(workerId, value, err);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError(err);
			}
		}
		/// <summary>
		/// ThreadHungThreshold indicates the amount of time elapsed, in milliseconds before
		/// a thread is deemed hung.
		/// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ Browsable(false) ]
		public int ThreadHungThreshold
		{
			get
			{
				int retVal = 0;
				int threshold = 0;
				retVal = WorkerImports.TN_GetHungRequestTimeoutThreshold(workerId, out threshold);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get ThreadHungThreshold failed.");
				return threshold;
			}
			set
			{
				int retVal = 0;
				ErrorInfo err = new ErrorInfo();
				retVal = WorkerImports.TN_SetHungRequestTimeoutThreshold(workerId, value, err);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError(err);
			}
		}
		/// <summary>
		/// ThreadStartThreshold represents the minimum amount of time desired before starting a new thread.
		/// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ Browsable(false) ]
		public int ThreadStartThreshold
		{
			get
			{
				int retVal = 0;
				int threshold = 0;
				retVal = WorkerImports.TN_GetRequestDurationThreshold(workerId, out threshold);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get ThreadStartThreshold failed.");
				return threshold;
			}
			set
			{
				int retVal = 0;
				ErrorInfo err = new ErrorInfo();
				retVal = WorkerImports.TN_SetRequestDurationThreshold(workerId, value, err);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError(err);
			}
		}
		/// <summary>
		/// PreserveBlack allows black details (like lines) to be preserved when reducing
		/// black on white images to thumbnail size.
		/// </summary>
		[ Category("ThumbnailXpress")]
		[ Description("Indicates preservation of black details (like lines) when reducing black on white images to thumbnail size.") ]
		[ Browsable(true) ]
		public bool PreserveBlack
		{
			get
			{
				int retVal = 0;
				int preserveBlack = 0;
				retVal = WorkerImports.TN_GetPreserveBlackEnabled(workerId, out preserveBlack);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get PreserveBlack failed.");
				if (preserveBlack == 0)
					return false;
				else
					return true;
			}
			set
			{
				int retVal = 0;
                retVal = WorkerImports.TN_SetPreserveBlackEnabled(workerId, Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture));
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Set PreserveBlack failed.");
			}
		}
		/// <summary>
		/// CameraRaw indicates digital camera manufacturer proprietary raw image formats detection.
		/// </summary>
		[ Category("ThumbnailXpress")]
		[ Description("Indicates digital camera manufacturer proprietary raw image formats detection.") ]
		[ Browsable(true) ]
		public bool CameraRaw
		{
			get
			{
				int retVal = 0;
				int cameraRaw = 0;
				retVal = WorkerImports.TN_GetCameraRawEnabled(workerId, out cameraRaw);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get CameraRaw failed.");
				if (cameraRaw == 0)
					return false;
				else
					return true;
			}
			set
			{
				int retVal = 0;
                retVal = WorkerImports.TN_SetCameraRawEnabled(workerId, Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture));
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Set CameraRaw failed.");
			}
		}
		/// <summary>
		/// useCameraRawThumbnail specifies which thumbnail display to use for Camera Raw Imaging. By settings this property
		/// to true, Thumbnail Xpress will load the embedded thumbnail which is already at a usable resolution but 
		/// is at a reduced size. This will improve performance by decoding only the embedded thumbnail instead 
		/// of the full image.  Default is false.
		/// </summary>
		[ Browsable(false) ]
		public bool UseCameraRawThumbnail
		{
			get
			{
				int retVal = 0;
				int useEmbeddedThumb = 0;
				retVal = WorkerImports.TN_GetUseCameraRawThumbnailEnabled(this.workerId, out useEmbeddedThumb);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get UseCameraRawThumbnail failed.");
				if (useEmbeddedThumb == 0)
					return false;
				else
					return true;
			}
			set
			{
				int retVal = 0;
                retVal = WorkerImports.TN_SetUseCameraRawThumbnailEnabled(this.workerId, Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture));
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Set UseCameraRawThumbnail failed.");
			}
		}
		/// <summary>
		/// FtpUserName is the username for accessing secured FTP files on the internet.
		/// </summary>
		[ Category("ThumbnailXpress")]
		[ Description("Indicates the username for accesing secured FTP files on the internet.") ]
		[ Browsable(true) ]
		public string FtpUserName
		{
			get
			{
				int retVal = 0;
				int cchLen = ThumbnailXpress.MAX_PATH;
				StringBuilder username = new StringBuilder(cchLen);
				retVal = WorkerImports.TN_GetFTPUserName(workerId, username, cchLen);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get FtpUserName failed.");
				return username.ToString();
			}
			set
			{
				int retVal = 0;
				ErrorInfo err = new ErrorInfo();
				retVal = WorkerImports.TN_SetFTPUserName(workerId, value, err);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError(err);
			}
		}
		/// <summary>
		/// FtpPassword indicates the password for accesing secured FTP files on the internet.
		/// </summary>
		[ Category("ThumbnailXpress")]
		[ Description("Indicates the password for accesing secured FTP files on the internet.") ]
		[ Browsable(true) ]
		public string FtpPassword
		{
			get
			{
				int retVal = 0;
				int cchLen = ThumbnailXpress.MAX_PATH;
				StringBuilder password = new StringBuilder(cchLen);
				retVal = WorkerImports.TN_GetFTPPassword(workerId, password, cchLen);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get FtpPassword failed.");
				return password.ToString();
			}
			set
			{
				int retVal = 0;
				ErrorInfo err = new ErrorInfo();
				retVal = WorkerImports.TN_SetFTPPassword(workerId, value, err);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError(err);
			}
		}
		/// <summary>
		/// ProxyServer indicates the proxy server.
		/// </summary>
		[ Category("ThumbnailXpress")]
		[ Description("Indicates the proxy server.") ]
		[ Browsable(true) ]
		public string ProxyServer
		{
			get
			{
				int retVal = 0;
				int cchLen = ThumbnailXpress.MAX_PATH;
				StringBuilder proxyServer = new StringBuilder(cchLen);
				retVal = WorkerImports.TN_GetProxyServer(workerId, proxyServer, cchLen);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get ProxyServer failed.");
				return proxyServer.ToString();
			}
			set
			{
				int retVal = 0;
				ErrorInfo err = new ErrorInfo();
				retVal = WorkerImports.TN_SetProxyServer(workerId, value, err);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError(err);
			}
		}
		/// <summary>
		/// PDFpassword takes a string matching the PDF password you seek and 
		/// sets and gets the PDF password associated with ThumbnailXpress for 
		/// opening encrypted PDF files.
		/// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ Browsable(false) ]
		[ Description("Indicates the password for accesing secured PDF files.") ]
		[ Category("ThumbnailXpress")]
		public string PdfPassword
		{
			get
			{
				int retVal = 0;
				int cchLen = ThumbnailXpress.MAX_PATH;
				StringBuilder password = new StringBuilder(cchLen);
				retVal = WorkerImports.TN_GetPDFPassword(workerId, password, cchLen);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get PdfPassword failed.");
				return password.ToString();
			}
			set
			{
				int retVal = 0;
				ErrorInfo err = new ErrorInfo();
				retVal = WorkerImports.TN_SetPDFPassword(workerId, value, err);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError(err);
			}
		}
		/// <summary>
		/// PDFRepair indicates to attempt to repair corrupted PDF files when loading generating thumbnails.
		/// </summary>
		[ Description("Indicates to repair PDF files.") ]
		[ Category("ThumbnailXpress")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ Browsable(false) ]
		public bool PdfRepair
		{
			get
			{
				int retVal = 0;
				bool pdfRepair = false;
				retVal = WorkerImports.TN_GetPDFRepair(workerId, out pdfRepair);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get PdfRepair failed.");
				return pdfRepair;
			}
			set
			{
				int retVal = 0;
				retVal = WorkerImports.TN_SetPDFRepair(workerId, value);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Set PdfRepair failed.");
			}
		}
		/// <summary>
		/// DblClickDirectoryDrillDown indicates directory navigation initiated by
		/// double-clicking on directory place holder thumbnail images.
		/// </summary>
		[ Category("ThumbnailXpress")]
		[ Description("Indicates directory navigation initiated by double-clicking on directory place holder thumbnail images.") ]
		[ Browsable(true) ]
		public bool DblClickDirectoryDrillDown
		{
			get
			{
				int retVal = 0;
				int dblClickDir;
				retVal = WorkerImports.TN_GetDblClickDirDrillDown(workerId, out dblClickDir);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get DblClickDirDrillDown failed.");
				if (dblClickDir == 0)
					return false;
				else
					return true;
			}
			set
			{
				int retVal = 0;
                retVal = WorkerImports.TN_SetDblClickDirDrillDown(workerId, Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture));
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Set DblClickDirDrillDown failed.");
			}
		}
		/// <summary>
		/// AllowDrop indicates the availability of supporting drag and drop operations.
		/// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ Browsable(false) ]
		public bool AllowDrop
		{
			// AllowDrop mirrors EnableAsDropTargetForExternalDragDrop and ignores writes, so the
			// drop-target state changes only through that property. This property hides
			// Control.AllowDrop rather than overriding it.
			get
			{
				return this.EnableAsDropTargetForExternalDragDrop;
			}
			set
			{
				// no-op
			}
		}

		/// <summary>
		/// AnnotationSearchOrder specifies a collection of rules that are used to
		/// query annotation source location and create an annotation host instance.
		/// </summary>
		[ Browsable(false) ]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AnnotationSearchRuleCollection<AnnotationSearchRule> AnnotationSearchOrder
		{
			get
			{
				return this.annotationSearchOrder;
			}
		}

		/// <summary>
		/// IntraComponentInternalDragDropEnabled indicates drag and drop move operations amongst thumbnail images in the 
		/// same instance.
		/// </summary>
		[ Category("ThumbnailXpress")]
		[ Description("Indicates drag and drop move operations amongst thumbnail images in the same instance.") ]
		[ Browsable(true) ]
		public bool IntraComponentThumbnailDragDropEnabled
		{
			get
			{
				int retVal = 0;
				int enableIntCompDD;
				retVal = WorkerImports.TN_GetEnableIntraComponentInternalDragDrop(workerId, out enableIntCompDD);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get IntraComponentThumbnailDragDropEnabled failed.");
				if (enableIntCompDD == 0)
					return false;
				else
					return true;
			}
			set
			{
				int retVal = 0;
                retVal = WorkerImports.TN_SetEnableIntraComponentInternalDragDrop(workerId, Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture));
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Set IntraComponentThumbnailDragDropEnabled failed.");
			}
		}
		/// <summary>
		/// InterComponentInternalDragDropEnabled indicates drag and drop move operations between other instances.
		/// </summary>
		[ Category("ThumbnailXpress")]
		[ Description("Indicates drag and drop move operations between other instances.") ]
		[ Browsable(true) ]
		public bool InterComponentThumbnailDragDropEnabled
		{
			get
			{
				int retVal = 0;
				int enableIntCompDD;
				retVal = WorkerImports.TN_GetEnableInterComponentInternalDragDrop(workerId, out enableIntCompDD);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Get InterComponentThumbnailDragDropEnabled failed.");
				if (enableIntCompDD == 0)
					return false;
				else
					return true;
			}
			set
			{
				int retVal = 0;
                retVal = WorkerImports.TN_SetEnableInterComponentInternalDragDrop(workerId, Convert.ToInt32(value, CultureInfo.InvariantCulture));
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("Set InterComponentThumbnailDragDropEnabled failed.");
			}
		}

		/// <summary>
		/// EnableAsDragSourceForExternalDragDrop indicates drag and drop for dragging thumbnail images to other applications.
		/// </summary>
		[ Category("ThumbnailXpress")]
		[ Description("Indicates drag and drop for dragging thumbnail images to other applications.") ]
		[ Browsable(true) ]
		public bool EnableAsDragSourceForExternalDragDrop
		{
			get
			{
				int retVal = 0;
				int enableDragDrop;
				retVal = WorkerImports.TN_GetEnableAsDragSourceForExternalDragDrop(workerId, out enableDragDrop);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("GetEnableAsDragSourceForExternalDragDrop failed.");
				if (enableDragDrop == 0)
					return false;
				else
					return true;
			}
			set
			{
				int retVal = 0;
                retVal = WorkerImports.TN_SetEnableAsDragSourceForExternalDragDrop(workerId, Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture));
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("SetEnableAsDragSourceForExternalDragDrop failed.");
			}
		}
		/// <summary>
		/// EnableAsDropTargetForExternalDragDrop indicates drop target for dragging thumbnail images to other applications.
		/// </summary>
		[ Category("ThumbnailXpress")]
		[ Description("Indicates drop target for dragging thumbnail images to other applications.") ]
		[ Browsable(true) ]
		public bool EnableAsDropTargetForExternalDragDrop
		{
			get
			{
				int retVal = 0;
				int enableDragDrop;
				retVal = WorkerImports.TN_GetEnableAsDropTargetForExternalDragDrop(workerId, out enableDragDrop);
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("GetEnableAsDropTargetForExternalDragDrop failed.");
				if (enableDragDrop == 0)
					return false;
				else
					return true;
			}
			set
			{
				int retVal = 0;
                retVal = WorkerImports.TN_SetEnableAsDropTargetForExternalDragDrop(workerId, Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture));
				GC.KeepAlive(this);
				if (retVal == 0)
					throw ErrorHandler.HandleLibraryError("SetEnableAsDropTargetForExternalDragDrop failed.");
			}
		}
		
		/// <summary>
		/// Present to the user Thumbnail Xpress version and company information.
		/// </summary>
		public void AboutBox()
		{
			using (Common.Net.AboutBox aboutBoxForm = new Common.Net.AboutBox())
			{
				aboutBoxForm.ShowDialog(null);
			}
		}
		/// <summary>
		/// Initializes a new instance of the ThumbnailItem class with the specified filename and type.
		/// </summary>
		/// <param name="filename">The filename that corresponds to this ThumbnailItem.</param>
		/// <param name="pageNumber">The page number that corresponds to this ThumbnailItem.</param>
		/// <param name="type">The type that corresponds to this ThumbnailItem.</param>
		/// <returns>ThumbnailItem</returns>
		public ThumbnailItem CreateThumbnailItem(string filename, int pageNumber, ThumbnailType type)
		{
			ItemInfo itemInteropInfo = new ItemInfo(filename, pageNumber);
			// Parent and subdirectory items always get page 0, whatever pageNumber was passed.
			if (ThumbnailType.ParentDirectory == type || ThumbnailType.SubDirectory == type)
			{
				itemInteropInfo.Type = type;
				itemInteropInfo.PageNum = 0;
			}
			return new ThumbnailItem(this.workerId, itemInteropInfo);
		}
		/// <summary>
		/// Initializes a new instance of the Filter class with the specified name.
		/// </summary>
		/// <param name="name">The name that corresponds to the type of filter to use.</param>
		/// <returns>Filter</returns>
		public Filter CreateFilter(string name)
		{
			FilterItemInfo filterInfo = new FilterItemInfo();
			filterInfo.FilterName = name;
			// The new filter is given this control's Filters collection.
			return new Filter(this.workerId, filterInfo, tnFilters);
		}
		/// <summary>
		/// Initializes a new instance of the FilterCollection class.
		/// </summary>
		/// <returns>FilterCollection</returns>
		public FilterCollection CreateFilterCollection()
		{
			// A separate collection on the same worker, not the one returned by Filters.
			return new FilterCollection(this.workerId);
		}
		/// <summary>
		/// BeginUpdate stops repainting.
		/// </summary>
		public void BeginUpdate()
		{
			int retVal = 0;
			// Repainting stays off until EndUpdate runs, so pair each BeginUpdate with an
			// EndUpdate, for instance in a finally block.
			retVal = WorkerImports.TN_BeginUpdate(workerId);
			GC.KeepAlive(this);
			if (retVal == 0)
				throw ErrorHandler.HandleLibraryError("Begin update failed.");
		}
		/// <summary>
		/// EndUpdate resumes repainting.
		/// </summary>
		public void EndUpdate()
		{
			int retVal = 0;
			retVal = WorkerImports.TN_EndUpdate(workerId);
			GC.KeepAlive(this);
			if (retVal == 0)
				throw ErrorHandler.HandleLibraryError("End update failed.");
		}
		/// <summary>
		/// EnsureVisible scrolls the item at the specified value into view.
		/// </summary>
		/// <param name="index">The item to scroll into view.</param>
		public void EnsureVisible(int index)
		{
			int retVal = 0;
			ErrorInfo err = new ErrorInfo();
			retVal = WorkerImports.TN_EnsureVisible(workerId, index, err);
			GC.KeepAlive(this);
			if (retVal == 0)
				throw ErrorHandler.HandleLibraryError(err);
		}
		/// <summary>
		/// Cancel stops any pending and current image load operations.
		/// </summary>
		public void Cancel()
		{
			int retVal = 0;
			retVal = WorkerImports.TN_Cancel(workerId);
			GC.KeepAlive(this);
			if (retVal == 0)
				throw ErrorHandler.HandleLibraryError("Cancel failed.");
		}
		/// <summary>
		/// ResetCanceledItem places the specified thumbnail which is in
		/// a previous canceled state back in the error state to attempt to 
		/// load it into the same local.
		/// </summary>
		/// <param name="item">ThumbnailItem to reset</param>
		public void ResetCanceledItem(ThumbnailItem item)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item", "ThumbnailItem");
			}
			// The managed status is checked first, so an item that is not canceled throws before
			// any native call is made.
			if (item.Status != ThumbnailStatus.Canceled)
			{
				throw new InvalidOperationException("ResetCanceledItem called for ThumbnailItem that was not canceled");
			}
			int retVal = 0;
			int index = -1;
			ErrorInfo err = new ErrorInfo();
			ItemInfo itemInfo = item.GetItemInfo();
			// The item's current position is looked up from its ItemInfo just before the reset.
			// The reset runs only if the lookup succeeded, and the single check below reports
			// either failure through err.
			retVal = WorkerImports.TN_GetItemIndex(workerId, itemInfo, out index, err);
			GC.KeepAlive(this);
			if (retVal != 0)
			{
				retVal = WorkerImports.TN_ResetCanceledItem(workerId, index, err);
			}
			if (retVal == 0)
			{
				throw ErrorHandler.HandleLibraryError(err);
			}
		}
		/// <summary>
		/// ResetAllCanceledItems calls ResetCanceledItem on all the
		/// items in this control that are in the canceled state.
		/// </summary>
		public void ResetAllCanceledItems()
		{
			int retVal = 0;
			ErrorInfo err = new ErrorInfo();
			// An index of -1 asks the library to reset every canceled item in one call.
			retVal = WorkerImports.TN_ResetCanceledItem(workerId, -1, err);
			GC.KeepAlive(this);
			if (retVal == 0)
			{
				throw ErrorHandler.HandleLibraryError(err);
			}
		}
		/// <summary>
		/// Returns the rectangle coordinates of the specified thumbnail item in this control.
		/// </summary>
		/// <param name="index">index of item</param>
		public Rectangle GetItemRectangle(int index)
		{
			int retVal = 0;
			int x, y, w, h;
			Rectangle itemRect;
			ErrorInfo err = new ErrorInfo();
			retVal = WorkerImports.TN_GetItemRect(workerId, index, out x, out y, out w, out h, err);
			GC.KeepAlive(this);
			try
			{
				itemRect = new Rectangle(x, y, w, h);
			}
			catch (Exception ) // will ignore this so an error will be returned...
			{
				throw ErrorHandler.HandleLibraryError("Failed to create a new rectangle object in GetThumbnailRect.");
			}
			if (retVal == 0)
			{
				throw ErrorHandler.HandleLibraryError(err);
			}
			return itemRect;
		}
        /// <summary>
        /// Returns the item at the specified point.
        /// </summary>
        /// <param name="point">x,y location to test.</param>
        public ThumbnailItem GetItemFromPoint(Point point)
        {
            PointF p = new PointF(point.X, point.Y);
            return GetItemFromPoint(p);
        }
		/// <summary>
		/// Returns the item at the specified point.
		/// </summary>
		/// <param name="point">x,y location to test.</param>
		public ThumbnailItem GetItemFromPoint(PointF point)
		{
			int retVal = 0;
			int index = -1;
			ErrorInfo err = new ErrorInfo();
			// Coordinates are truncated toward zero before they reach the library: (10.9, -0.5)
			// becomes (10, 0).
			retVal = WorkerImports.TN_GetItemIndexFromPoint(workerId, (int)point.X, (int)point.Y, out index, err);
			GC.KeepAlive(this);
			if (retVal == 0)
			{
				throw ErrorHandler.HandleLibraryError(err);
			}
			// -1 means no item lies at that point, and the method returns null.
			if (-1 != index)
			{
                return this.Items[index];
			}
			return null;
		}
		/// <summary>
		/// Scroll the thumbnails in the display area with the specified one line or page shift.
		/// The range depends solely on the layout. 
		/// </summary>
		/// <param name="scrollType">specifies whether to scroll in a unit of a line or a page.</param>
		/// <param name="value">The scroll value must be other than 0 and depends solely on the layout.
		/// A negative value means to scroll upwards, and a positive value means to scroll downwards.  If the layout is HorizontalFlow,
		/// then a negative value means to scroll left, and a positive value means to scroll right.</param>
		public void ScrollItems(ScrollItemsType scrollType, int value)
		{
			int retVal = 0;
			ErrorInfo err = new ErrorInfo();
			retVal = WorkerImports.TN_Scroll(workerId, (int)scrollType, value, err);
			GC.KeepAlive(this);
			if (retVal == 0)
			{
				throw ErrorHandler.HandleLibraryError(err);
			}
		}
		/// <summary>
		/// Indicates whether the specified item in the control's scroll view? range is displayed.
		/// </summary>
		/// <param name="bShow">Boolean indicating whether the scroll bar should be shown.</param>
		/// <returns>void</returns>
		public void ShowScrollBar(Boolean bShow)
		{
			int retVal = 0;
			ErrorInfo error = new ErrorInfo();
			retVal = WorkerImports.TN_ShowScrollBar(workerId, Convert.ToInt32(bShow, System.Globalization.CultureInfo.InvariantCulture), error);
			GC.KeepAlive(this);
			if (retVal == 0)
			{
				throw ErrorHandler.HandleLibraryError(error);
			}
		}
		/// <summary>
		/// RetrieveDragFileCount retrieves the number of files dropped if the specified DragObject 
		/// contains a list of files. 
		/// </summary>
		/// <param name="dragData">IntPtr containing FileDrop data.</param>
		/// <returns>Count of files this drag object holds.</returns>
		public int GetDragFileCount(IntPtr dragData)
		{
			// With iFile set to -1 (0xFFFFFFFF), DragQueryFile returns the number of files in the
			// drop instead of copying a name. A count above int.MaxValue turns negative in the
			// cast and is reported as invalid data.
			uint fileCount = DragQueryFile(dragData, -1, null, 0);
			GC.KeepAlive(this);
			if ((int)fileCount < 0)
			{
				throw ErrorHandler.HandleLibraryError(InternalConstants.TN_ERROR_INVALID_PARAMETER, "Invalid FileDrop data.");
			}
			return (int)fileCount;
		}
		/// <summary>
		/// Returns the name of a dropped file at the specified position from 
		/// the specified DragObject, if the object contains a list of files.
		/// </summary>
		/// <param name="dragData">IntPtr containing FileDrop data.</param>
		/// <param name="fileIndex">Index of file to retrieve name for.</param>
		/// <returns>File name.</returns>
		public string GetDragFilename(IntPtr dragData, int fileIndex)
		{
			uint fileCount = DragQueryFile(dragData, -1, null, 0);
			GC.KeepAlive(this);
			// fileIndex is compared with the unsigned count after widening, not wrapping, so
			// negative indices fail the second test. With 3 files, only 0, 1 and 2 pass.
			if (fileIndex >= fileCount || fileIndex < 0)
			{
				throw ErrorHandler.HandleLibraryError(InternalConstants.TN_ERROR_ITEM_OUT_OF_RANGE, "Index out of range for the FileDrop data.");
			}
			StringBuilder name = new StringBuilder();
			name.Capacity = MAX_PATH;
			// The return value is the number of characters copied, not counting the terminator,
			// and zero means no name was copied. The buffer holds MAX_PATH characters.
			uint nameLen = DragQueryFile(dragData, fileIndex, name, MAX_PATH);
			GC.KeepAlive(this);
			if (nameLen <= 0)
			{
				throw ErrorHandler.HandleLibraryError(InternalConstants.TN_ERROR_INVALID_PARAMETER, "Invalid FileDrop data.");
			}
			return name.ToString();
		}

		[ DllImport("shell32.dll", EntryPoint="DragQueryFile", CharSet=CharSet.Unicode)]
		private static extern uint DragQueryFile(IntPtr hDrop, int iFile, StringBuilder fName, int fnSize);

        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// ThumbnailXpress
			// 
			this.Name = "ThumbnailXpress";
			this.Size = new System.Drawing.Size(200, 200);
			this.Load += new EventHandler(this.ThumbnailXpress_Load);
		}

        internal void GeneratePaintEvent(System.Windows.Forms.PaintEventArgs e)
        {
            // Lets other classes in this assembly raise the protected OnPaint.
            this.OnPaint(e);
        }

		internal void GenerateIndexChangedEvent(EventArgs e)
		{
			// Raisers called from inside the assembly, always with this control as sender. With no
			// subscribers, nothing happens.
			if (_SelectedIndexChanged != null)
			{
				_SelectedIndexChanged(this, e);
			}
		}

		internal void GenerateErrorEvent(ErrorEventArgs e)
		{
			if (_ErrorEvent != null)
			{
				_ErrorEvent(this, e);
			}
		}

		internal void GenerateItemCompleteEvent(ItemCompleteEventArgs e)
		{
			if (_ItemComplete != null)
			{
				_ItemComplete(this, e);
			}
		}

	    internal void GenerateLoadFromStreamEvent(LoadFromStreamEventArgs e)
		{
			if (_LoadFromStream != null)
			{
				_LoadFromStream(this, e);
			}
		}

		internal void GenerateDragLeaveChangedEvent(EventArgs e)
		{
			if (_DragLeave != null)
			{
				_DragLeave(this, e);
			}
		}

		internal void GenerateDragDropChangedEvent(DragEventArgs e)
		{
			if (_DragDrop != null)
			{
				_DragDrop(this, e);
			}
		}

		internal void GenerateDragEnterChangedEvent(DragEventArgs e)
		{
			if (_DragEnter != null)
			{
				_DragEnter(this, e);
			}
		}

		internal void GenerateDragOverChangedEvent(DragEventArgs e)
		{
			if (_DragOver != null)
			{
				_DragOver(this, e);
			}
		}

		internal void GenerateGiveFeedbackChangedEvent(GiveFeedbackEventArgs e)
		{
			if (_GiveFeedback != null)
			{
				_GiveFeedback(this, e);
			}
		}

		internal void GenerateQueryContinueDragChangedEvent(QueryContinueDragEventArgs e)
		{
			if (_QueryContinueDrag != null)
			{
				_QueryContinueDrag(this, e);
			}
		}

	}
}
