using System;
using System.Collections.Generic;
using ZalriDor.ScreenplayViewer.MediaTrack;

namespace ZalriDor.ScreenplayViewer
{
	/// <summary>
	/// A span of the script text, from AbsoluteStart to AbsoluteEnd, with its kind. Items sort by
	/// start. XmlSerializer writes the concrete classes under their class names, which the project
	/// reader turns back into types in this namespace.
	/// </summary>
	[Serializable]
	public abstract class BaseScriptItem : IComparable
	{
		private ScriptElementType _elementType;
		private int _absoluteStart;
		private int _absoluteEnd;
		private int _lineNumber;
		private string _associatedImage = string.Empty;
		private bool _imageFromProjectFile = false;

		protected BaseScriptItem(ScriptElementType elementType)
		{
			_elementType = elementType;
		}

		public ScriptElementType ElementType
		{
			get { return _elementType; }
		}

		public int AbsoluteStart
		{
			get { return _absoluteStart; }
			set { _absoluteStart = value; }
		}

		public int AbsoluteEnd
		{
			get { return _absoluteEnd; }
			set { _absoluteEnd = value; }
		}

		public int LineNumber
		{
			get { return _lineNumber; }
			set { _lineNumber = value; }
		}

		public string AssociatedImage
		{
			get { return _associatedImage; }
			set { _associatedImage = value; }
		}

		public bool ImageFromProjectFile
		{
			get { return _imageFromProjectFile; }
			set { _imageFromProjectFile = value; }
		}

		/// <summary>
		/// Returns a copy of the item.
		/// </summary>
		public virtual BaseScriptItem Z()
		{
			return (BaseScriptItem)MemberwiseClone();
		}

		protected void CloneBaseScriptItem(BaseScriptItem target)
		{
			target.AssignBase(this);
		}

		public virtual void AssignProperties(BaseScriptItem thatItem)
		{
			AssignBase(thatItem);
		}

		public int CompareTo(object obj)
		{
			return _absoluteStart.CompareTo(((BaseScriptItem)obj)._absoluteStart);
		}

		/// <summary>
		/// The sentence of the text that follows previous (from previous.Z, its exclusive end): up to and
		/// with the next '.', '!', '?' or line end. Text in brackets is a sentence of its own,
		/// ParentheticalStart, and the sentence after it is ParentheticalEnd. Null past the end.
		/// </summary>
		public static A.YC S(A.YC previous, string text)
		{
			int start = Math.Max(0, previous.Z);
			if (start >= text.Length)
			{
				return null;
			}
			SentenceItemType kind = previous.Kind == SentenceItemType.ParentheticalStart ? SentenceItemType.ParentheticalEnd : SentenceItemType.Standard;
			int end;
			int first = start;
			while (first < text.Length && char.IsWhiteSpace(text[first]) && text[first] != '\n')
			{
				first++;
			}
			if (first < text.Length && text[first] == '(')
			{
				kind = SentenceItemType.ParentheticalStart;
				end = text.IndexOf(')', first);
				end = end == -1 ? text.Length : end + 1;
			}
			else
			{
				end = text.IndexOfAny(new char[] { '.', '!', '?', '\n', '(' }, first);
				end = end == -1 ? text.Length : (text[end] == '(' ? end : end + 1);
			}
			A.YC sentence = new A.YC(text.Substring(start, end - start), start, end);
			sentence.Kind = kind;
			return sentence;
		}

		/// <summary>
		/// The voice-over clip that covers the sentence, as a VoiceOver sentence over the clip's range, or
		/// the sentence itself when none does.
		/// </summary>
		public static A.YC S(A.YC sentence)
		{
			List<MediaItem> clips = A.OC.G.G(null, sentence.Start, sentence.Z, MediaTrackType.VoiceOver, false);
			if (clips == null || clips.Count == 0)
			{
				return sentence;
			}
			MediaItem clip = clips[0];
			A.YC voiceOver = new A.YC(string.Empty, clip.CharStart, clip.CharEnd);
			voiceOver.Kind = SentenceItemType.VoiceOver;
			voiceOver.ClipFile = clip.MediaFile;
			voiceOver.FromArchive = clip.ProjectFile;
			return voiceOver;
		}

		private void AssignBase(BaseScriptItem thatItem)
		{
			_absoluteStart = thatItem._absoluteStart;
			_absoluteEnd = thatItem._absoluteEnd;
			_lineNumber = thatItem._lineNumber;
			_associatedImage = thatItem._associatedImage;
			_imageFromProjectFile = thatItem._imageFromProjectFile;
		}
	}
}
