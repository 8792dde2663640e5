using System;

namespace Drarivan.ThumbnailXpressSdk
{
	/// <summary>
	/// One rule of AnnotationSearchOrder: where the worker looks for the annotations of an item.
	/// A rule is an InternalAnnotationSearchRule or an ExternalAnnotationSearchRule.
	/// </summary>
	public abstract class AnnotationSearchRule
	{
		internal AnnotationSearchRule()
		{
		}
	}

	/// <summary>
	/// Looks for annotations of the given type stored inside the image file.
	/// </summary>
	public class InternalAnnotationSearchRule : AnnotationSearchRule
	{
		private InternalAnnotationType annotationType;

		public InternalAnnotationSearchRule(InternalAnnotationType annotationType)
		{
			this.annotationType = annotationType;
		}

		public InternalAnnotationType AnnotationType
		{
			get
			{
				return annotationType;
			}
		}
	}

	/// <summary>
	/// Looks for annotations of the given type in a file beside the image, named from the image's
	/// name with the prefix and suffix patterns, keeping the image's extension if asked.
	/// </summary>
	public class ExternalAnnotationSearchRule : AnnotationSearchRule
	{
		private ExternalAnnotationType annotationType;
		private string prefixPattern;
		private string suffixPattern;
		private bool includeOriginalFileExtension;

		public ExternalAnnotationSearchRule(ExternalAnnotationType annotationType, string prefixPattern,
			string suffixPattern, bool includeOriginalFileExtension)
		{
			this.annotationType = annotationType;
			this.prefixPattern = prefixPattern;
			this.suffixPattern = suffixPattern;
			this.includeOriginalFileExtension = includeOriginalFileExtension;
		}

		public ExternalAnnotationType AnnotationType
		{
			get
			{
				return annotationType;
			}
		}

		public string PrefixPattern
		{
			get
			{
				return prefixPattern;
			}
		}

		public string SuffixPattern
		{
			get
			{
				return suffixPattern;
			}
		}

		public bool IncludeOriginalFileExtension
		{
			get
			{
				return includeOriginalFileExtension;
			}
		}
	}
}
