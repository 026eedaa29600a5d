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
		public virtual BaseScriptItem Clone()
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
		/// The sentence of text after previous, whose Start and End are the positions of its first and last
		/// characters. It starts at the first character after previous.End that is not white space and
		/// runs up to and with the '.', '!' or '?' that ends it (with the marks and quotes right after
		/// it), else up to the end of its paragraph (a blank line follows) or of the text; a '(' ends
		/// it before the bracket. A line break alone does not end it, so a character's cue stays with
		/// the dialogue under it. Text in brackets, up to the ')', is a sentence of its own,
		/// ParentheticalStart, and the sentence after it is ParentheticalEnd. Null when only white space
		/// is left.
		/// </summary>
		public static A.SentenceItem NextSentence(A.SentenceItem previous, string text)
		{
			int start = previous.End + 1;
			while (start < text.Length && char.IsWhiteSpace(text[start]))
			{
				start++;
			}
			if (start >= text.Length)
			{
				return null;
			}
			SentenceItemType kind = previous.Kind == SentenceItemType.ParentheticalStart ? SentenceItemType.ParentheticalEnd : SentenceItemType.Standard;
			if (text[start] == '(')
			{
				kind = SentenceItemType.ParentheticalStart;
			}
			int end = start;
			while (end + 1 < text.Length && !ParagraphEndsAfter(text, end))
			{
				if (kind == SentenceItemType.ParentheticalStart ? text[end] == ')' : ".!?".IndexOf(text[end]) >= 0)
				{
					while (kind != SentenceItemType.ParentheticalStart && end + 1 < text.Length && ".!?\"'\u201D\u2019".IndexOf(text[end + 1]) >= 0)
					{
						end++;
					}
					break;
				}
				if (kind != SentenceItemType.ParentheticalStart && text[end + 1] == '(')
				{
					break;
				}
				end++;
			}
			A.SentenceItem sentence = new A.SentenceItem(text.Substring(start, end - start + 1), start, end);
			sentence.Kind = kind;
			return sentence;
		}

		// True when the line break after position is followed by a blank line.
		private static bool ParagraphEndsAfter(string text, int position)
		{
			if (text[position + 1] != '\n')
			{
				return false;
			}
			int next = position + 2;
			while (next < text.Length && text[next] != '\n' && char.IsWhiteSpace(text[next]))
			{
				next++;
			}
			return next < text.Length && text[next] == '\n';
		}

		/// <summary>
		/// The voice-over clip that covers the sentence, as a VoiceOver sentence over the clip's range, or
		/// the sentence itself when none does.
		/// </summary>
		public static A.SentenceItem ResolveVoiceOver(A.SentenceItem sentence)
		{
			List<MediaItem> clips = A.ScriptController.Current.RaiseMediaItemsInRangeRequested(null, sentence.Start, sentence.End, MediaTrackType.VoiceOver, false);
			// The sentence runs from Start to End (its last character): a clip that ends at its start (the
			// clip just played) or starts at its end does not cover it.
			MediaItem clip = clips == null ? null : clips.Find(delegate(MediaItem c) { return c.CharEnd > sentence.Start && c.CharStart < sentence.End; });
			if (clip == null)
			{
				return sentence;
			}
			A.SentenceItem voiceOver = new A.SentenceItem(string.Empty, clip.CharStart, clip.CharEnd);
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
