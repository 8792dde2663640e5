using System;

namespace Drarivan.ThumbnailXpressSdk
{
	/// <summary>
	/// Data of the Error event: the worker failed on an item while it was generating thumbnails.
	/// </summary>
	public class ErrorEventArgs : EventArgs
	{
		private int itemIndex;
		private int number;
		private string message;

		internal ErrorEventArgs(ErrorEventInfo errorEventInfo)
		{
			itemIndex = errorEventInfo.ItemIndex;
			number = errorEventInfo.Number;
			message = errorEventInfo.Message;
		}

		/// <summary>
		/// The index in Items of the item that failed.
		/// </summary>
		public int ItemIndex
		{
			get
			{
				return itemIndex;
			}
		}

		/// <summary>
		/// The error number.
		/// </summary>
		public int Number
		{
			get
			{
				return number;
			}
		}

		/// <summary>
		/// The error description.
		/// </summary>
		public string Message
		{
			get
			{
				return message;
			}
		}
	}

	/// <summary>
	/// Data of the ItemComplete event: the thumbnail of an item has been generated.
	/// </summary>
	public class ItemCompleteEventArgs : EventArgs
	{
		private int itemIndex;

		internal ItemCompleteEventArgs(ItemCompleteEventInfo itemCompleteEventInfo)
		{
			itemIndex = itemCompleteEventInfo.ItemIndex;
		}

		/// <summary>
		/// The index in Items of the completed item.
		/// </summary>
		public int ItemIndex
		{
			get
			{
				return itemIndex;
			}
		}
	}

	/// <summary>
	/// Data of the LoadFromStream event: the worker needs the image data of an item that was added
	/// with AddItemFromStream or InsertItemFromStream. The handler supplies it with
	/// Item.FromStream.
	/// </summary>
	public class LoadFromStreamEventArgs : EventArgs
	{
		private ThumbnailItem item;

		internal LoadFromStreamEventArgs(ThumbnailItem thumbnailItem)
		{
			item = thumbnailItem;
		}

		/// <summary>
		/// The item whose data is needed.
		/// </summary>
		public ThumbnailItem Item
		{
			get
			{
				return item;
			}
		}
	}
}
