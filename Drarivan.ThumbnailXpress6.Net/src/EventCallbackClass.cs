/*
 * Turns event callbacks from the native thumbnail engine into .NET events on a ThumbnailXpress
 * control. OnEventCallback casts the integer event code and reads that event's payload struct from
 * EventInfo. It then builds the matching WinForms event arguments and calls the control's Generate
 * method for that event. SetThumbnailInstance must run before any callback arrives, because every
 * handled case dereferences txCtl. For drag enter, drag over and drop, a DIB or file-drop payload
 * is moved from the COM data object into a managed DataObject, and the effect chosen by the
 * handlers is written back into native memory.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Drarivan.ThumbnailXpressSdk
{
	class EventCallbackClass
	{
		/// <summary>
		/// Control that receives every forwarded event; it stays null until SetThumbnailInstance
		/// assigns it.
		/// </summary>
		ThumbnailXpress txCtl;

        /// <summary>
        /// Frees the storage medium that IDataObject.GetData returned; the drag cases call it only
        /// after their handlers have run.
        /// </summary>
        [DllImport("ole32.dll")]
        static extern void ReleaseStgMedium(
            ref STGMEDIUM pmedium
            );

		internal void SetThumbnailInstance(ThumbnailXpress tx)
		{
			txCtl = tx;
		}

		/// <summary>
		/// EventInfo points at a payload whose layout depends on EventType, so each case reads a
		/// different struct; Dummy is not read here, and event codes without a case are ignored.
		/// </summary>
		internal void OnEventCallback(
			int EventType,	
			IntPtr Dummy, 
			IntPtr EventInfo)
		{
			switch ((ThumbnailXpressEvents.EventType)EventType)
			{
				case ThumbnailXpressEvents.EventType.SelectedIndexChange:
					EventArgs index_e = new EventArgs();
					txCtl.GenerateIndexChangedEvent(index_e);
					// Purely for property grid use, controls viewership of Thumbnails
					txCtl.SelectedItems.SelectionChange();
					break;

				case ThumbnailXpressEvents.EventType.Paint:
					// PtrToStructure copies the native struct, so changes to paintEventStruct
					// would not reach native memory.
					PaintEventInfo paintEventStruct = (PaintEventInfo) Marshal.PtrToStructure(EventInfo, typeof(PaintEventInfo) );
					Rectangle clipRect = new Rectangle(paintEventStruct.left, paintEventStruct.top, paintEventStruct.width, paintEventStruct.height);
					// The Graphics from FromHdc is handed to the paint handlers and disposed once
					// they return.
					PaintEventArgs paint_e = new PaintEventArgs(Graphics.FromHdc( (System.IntPtr) paintEventStruct.hDC), clipRect);
					txCtl.GeneratePaintEvent(paint_e);
					paint_e.Graphics.Dispose();
					break;

				case ThumbnailXpressEvents.EventType.Error:
					ErrorEventInfo errorEventInfo = (ErrorEventInfo) Marshal.PtrToStructure(EventInfo, typeof(ErrorEventInfo));
					ErrorEventArgs error_e = new ErrorEventArgs(errorEventInfo);
					txCtl.GenerateErrorEvent(error_e);
					break;

				case ThumbnailXpressEvents.EventType.ItemComplete:
					ItemCompleteEventInfo itemCompleteEventInfo = (ItemCompleteEventInfo) Marshal.PtrToStructure(EventInfo, typeof(ItemCompleteEventInfo));
					ItemCompleteEventArgs item_complete_e = new ItemCompleteEventArgs(itemCompleteEventInfo);
					txCtl.GenerateItemCompleteEvent(item_complete_e);
					break;

				case ThumbnailXpressEvents.EventType.LoadFromStream:
					LoadFromMemoryEventInfo streamEventInfo = (LoadFromMemoryEventInfo) Marshal.PtrToStructure(EventInfo, typeof(LoadFromMemoryEventInfo));
					// The payload carries only an item ID, which is resolved to the managed
					// ThumbnailItem that the handlers receive.
					ThumbnailItem item = txCtl.Items.GetItemFromID(streamEventInfo.ItemID);
					LoadFromStreamEventArgs stream_e = new LoadFromStreamEventArgs(item);
					txCtl.GenerateLoadFromStreamEvent(stream_e);
					break;

				case ThumbnailXpressEvents.EventType.DragLeave:
					EventArgs e = new EventArgs();
					txCtl.GenerateDragLeaveChangedEvent(e);
					break;

				case ThumbnailXpressEvents.EventType.DragDrop:
					DragEventInfo dropInfo = (DragEventInfo) Marshal.PtrToStructure(EventInfo, typeof(DragEventInfo));
					DataObject dropDataObject = new DataObject();

					FORMATETC	dropFormatEtc = new FORMATETC();
					dropFormatEtc.cfFormat = 8; // CF_DIB
					// A zero ptd asks for device-independent data, lindex -1 requests all of the
					// data, and TYMED_HGLOBAL asks for a global memory handle.
					dropFormatEtc.ptd = new IntPtr(0);
					dropFormatEtc.dwAspect = DVASPECT.DVASPECT_CONTENT;
					dropFormatEtc.lindex = -1;
					dropFormatEtc.tymed = TYMED.TYMED_HGLOBAL;

					STGMEDIUM	dropStgMedium = new STGMEDIUM();

					// QueryGetData returns 0 (S_OK) only when the source can supply this format,
					// and only then is GetData attempted.
					int QueryGetDataErrorValue = dropInfo.DataObject.QueryGetData(ref dropFormatEtc);
					if (QueryGetDataErrorValue == 0)
					{
						try
						{
							dropInfo.DataObject.GetData(ref dropFormatEtc, out dropStgMedium);
							// unionmember holds the HGLOBAL handle and is stored as an IntPtr
							// under the Dib format; ReleaseStgMedium later frees it, so it is only
							// usable while the handlers run.
							dropDataObject.SetData(System.Windows.Forms.DataFormats.Dib, dropStgMedium.unionmember);
						}
						catch (System.Exception exception)
						{
							// A failure is written only to debug output, and the event is still
							// raised with a DataObject that lacks this format.
							System.Diagnostics.Debug.WriteLine(exception.ToString());
						}
					}
					else
					{
						// Must be CF_HDROP then
						dropFormatEtc.cfFormat = 15;
						// The file-drop format is tried only when DIB is unavailable; if neither
						// is offered, handlers get an empty DataObject.
						QueryGetDataErrorValue = dropInfo.DataObject.QueryGetData(ref dropFormatEtc);

						if (QueryGetDataErrorValue == 0)
						{
							try
							{
								dropInfo.DataObject.GetData(ref dropFormatEtc, out dropStgMedium);
                                // We can't use: dropDataObject.SetData(System.Windows.Forms.DataFormats.FileDrop, dropStgMedium); 
                                // because the CLR attempts to read the file name based on the assumption that the 
                                // hasFileName parameter to the overload of SetData is false.  
                                // If it is not, then it reads "hdrop" as a string.  Do not set the hasFileName parameter to true, or
                                // the CLR will throw an invalid argument exception.  The overload used below assumes the object is in an IntPtr 
                                // and has a false value for hasFileName by default.
                                dropDataObject.SetData(System.Windows.Forms.DataFormats.FileDrop, dropStgMedium.unionmember);
							}
							catch (System.Exception exception)
							{
								System.Diagnostics.Debug.WriteLine(exception.ToString());
							}
						}
					}

					// The native key state, cursor position and effects pass through unchanged;
					// the int effects are cast directly to DragDropEffects flags.
					DragEventArgs drop_e = new DragEventArgs(dropDataObject, dropInfo.KeyState, 
						dropInfo.X, dropInfo.Y, (DragDropEffects)dropInfo.AllowedEffect, (DragDropEffects)dropInfo.Effect);
					txCtl.GenerateDragDropChangedEvent(drop_e);
					// The release comes after the handlers so the handle stays valid while they
					// read it; doing it earlier would free memory the handlers still use.
					ReleaseStgMedium(ref dropStgMedium);
					// Copying the handler's Effect into the struct and marshalling it back with
					// fDeleteOld true is how the native side learns whether the drop was accepted.
					dropInfo.Effect = (int)drop_e.Effect;
					Marshal.StructureToPtr(dropInfo, EventInfo, true);
					break;

				case ThumbnailXpressEvents.EventType.DragEnter:
					// DragEnter follows the same steps as DragDrop: probe DIB, then file drop,
					// raise the event, release the medium and write back Effect.
					DragEventInfo enterInfo = (DragEventInfo) Marshal.PtrToStructure(EventInfo, typeof(DragEventInfo));
					DataObject enterDataObject = new DataObject();

					FORMATETC	enterFormatEtc = new FORMATETC();
					enterFormatEtc.cfFormat = 8; // CF_DIB
					enterFormatEtc.ptd = new IntPtr(0);
					enterFormatEtc.dwAspect = DVASPECT.DVASPECT_CONTENT;
					enterFormatEtc.lindex = -1;
					enterFormatEtc.tymed = TYMED.TYMED_HGLOBAL;

					STGMEDIUM	enterStgMedium = new STGMEDIUM();

					QueryGetDataErrorValue = enterInfo.DataObject.QueryGetData(ref enterFormatEtc);
					if (QueryGetDataErrorValue == 0)
					{
						try
						{
							enterInfo.DataObject.GetData(ref enterFormatEtc, out enterStgMedium);
							enterDataObject.SetData(System.Windows.Forms.DataFormats.Dib, enterStgMedium.unionmember);
						}
						catch (System.Exception exception)
						{
							System.Diagnostics.Debug.WriteLine(exception.ToString());
						}
					}
					else
					{
						// Must be CF_HDROP then
						enterFormatEtc.cfFormat = 15;
						QueryGetDataErrorValue = enterInfo.DataObject.QueryGetData(ref enterFormatEtc);

						if (QueryGetDataErrorValue == 0)
						{
							try
							{
								enterInfo.DataObject.GetData(ref enterFormatEtc, out enterStgMedium);
								// The file-drop handle is passed as an IntPtr here for the same
								// reason given for DragDrop.
								enterDataObject.SetData(System.Windows.Forms.DataFormats.FileDrop, enterStgMedium.unionmember);
							}
							catch (System.Exception exception)
							{
								System.Diagnostics.Debug.WriteLine(exception.ToString());
							}
						}
					}

					DragEventArgs enter_e = new DragEventArgs(enterDataObject, enterInfo.KeyState, 
						enterInfo.X, enterInfo.Y, (DragDropEffects)enterInfo.AllowedEffect, (DragDropEffects)enterInfo.Effect);
					txCtl.GenerateDragEnterChangedEvent(enter_e);
					ReleaseStgMedium(ref enterStgMedium);
					enterInfo.Effect = (int)enter_e.Effect;
					Marshal.StructureToPtr(enterInfo, EventInfo, true);
					break;

				case ThumbnailXpressEvents.EventType.DragOver:
					// DragOver repeats the enter and drop sequence on each callback, so a new
					// DataObject and a new data fetch happen for every call.
					DragEventInfo overInfo = (DragEventInfo) Marshal.PtrToStructure(EventInfo, typeof(DragEventInfo));
					DataObject overDataObject = new DataObject();

					FORMATETC	overFormatEtc = new FORMATETC();
					overFormatEtc.cfFormat = 8; // CF_DIB
					overFormatEtc.ptd = new IntPtr(0);
					overFormatEtc.dwAspect = DVASPECT.DVASPECT_CONTENT;
					overFormatEtc.lindex = -1;
					overFormatEtc.tymed = TYMED.TYMED_HGLOBAL;

					STGMEDIUM	overStgMedium = new STGMEDIUM();


					QueryGetDataErrorValue = overInfo.DataObject.QueryGetData(ref overFormatEtc);
					if (QueryGetDataErrorValue == 0)
					{
						try
						{
							overInfo.DataObject.GetData(ref overFormatEtc, out overStgMedium);
							overDataObject.SetData(System.Windows.Forms.DataFormats.Dib, overStgMedium.unionmember);
						}
						catch (System.Exception exception)
						{
							System.Diagnostics.Debug.WriteLine(exception.ToString());
						}
					}
					else
					{
						// Must be CF_HDROP then
						overFormatEtc.cfFormat = 15;
						QueryGetDataErrorValue = overInfo.DataObject.QueryGetData(ref overFormatEtc);

						if (QueryGetDataErrorValue == 0)
						{
							try
							{
								overInfo.DataObject.GetData(ref overFormatEtc, out overStgMedium);
								overDataObject.SetData(System.Windows.Forms.DataFormats.FileDrop, overStgMedium.unionmember);
							}
							catch (System.Exception exception)
							{
								System.Diagnostics.Debug.WriteLine(exception.ToString());
							}
						}
					}

					
					DragEventArgs over_e = new DragEventArgs(overDataObject, overInfo.KeyState, 
						overInfo.X, overInfo.Y, (DragDropEffects)overInfo.AllowedEffect, (DragDropEffects)overInfo.Effect);
					txCtl.GenerateDragOverChangedEvent(over_e);
					ReleaseStgMedium(ref overStgMedium);
					// As for enter and drop, the effect chosen in DragOver is written back.
					overInfo.Effect = (int)over_e.Effect;
					Marshal.StructureToPtr(overInfo, EventInfo, true);
					break;

				case ThumbnailXpressEvents.EventType.GiveFeedback:
					// The payload for this event is a single int holding the current effect; true
					// keeps the default cursors, and no value is written back.
					int giveFeedbackEffect = (int) Marshal.PtrToStructure(EventInfo, typeof(int));
					GiveFeedbackEventArgs give_e = new GiveFeedbackEventArgs((DragDropEffects) giveFeedbackEffect, true);
					txCtl.GenerateGiveFeedbackChangedEvent(give_e);
					break;

				case ThumbnailXpressEvents.EventType.QueryContinueDrag:
					QueryContinueDragEventInfo queryContinueDragEventInfo = (QueryContinueDragEventInfo) Marshal.PtrToStructure(EventInfo, typeof(QueryContinueDragEventInfo));
					// The native key state, escape flag and action become
					// QueryContinueDragEventArgs so handlers can decide whether the drag
					// continues.
					QueryContinueDragEventArgs queryContinueDrag_e = new QueryContinueDragEventArgs(queryContinueDragEventInfo.KeyState, queryContinueDragEventInfo.EscapePressed, (DragAction) queryContinueDragEventInfo.Action);
					txCtl.GenerateQueryContinueDragChangedEvent(queryContinueDrag_e);
					// The handler's chosen action is written back into the native struct, which is
					// how a handler can cancel the drag or complete the drop.
					queryContinueDragEventInfo.Action = (int) queryContinueDrag_e.Action;
					Marshal.StructureToPtr(queryContinueDragEventInfo, EventInfo, true);
					break;
			}
		}
	}
}
