/*
 * Loads and saves screenplay projects stored as a zip package whose main entry is an XML document.
 * ProjectReader opens the package and checks the root version. It then fills the caller's script
 * data, cast list, track list and options one section at a time, reporting progress in five
 * 20-point bands. ProjectWriter streams the same sections to a temporary XML file, packs it into a
 * zip with the image and media files it references, optionally authorizes it, and moves it into
 * place when saving over an existing file. Each class is set up with Init or Setup, run with Start
 * and stopped with Abort, which sets a flag checked between items; Start ends by raising
 * OperationCompleted with that flag.
 */
#define THREADED_LOAD
using System;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Threading;
using SBZipUtil;
using Resource = A;

namespace ZalriDor.ScreenplayViewer.ProjectHandling
{
	/// <summary>
	/// Reads one package per Init/Start pair. Results land in the objects handed to Init rather
	/// than being returned, except the RTF text, which is exposed through RTF.
	/// </summary>
	internal sealed class ProjectReader
	{
		/// <summary>
		/// ProjectWriter writes this as the root version attribute. The reader accepts any file
		/// whose version is at least this value, so with 2 a version-1 file is refused and versions
		/// 2 or higher load.
		/// </summary>
		public static int PROJECT_VERSION_NUMBER = 2;

		/// <summary>
		/// Abort sets this from another thread, and Start checks it after each loaded item. Start
		/// also sets it itself on an incompatible or unreadable file, so OperationCompleted reports
		/// failure.
		/// </summary>
		private bool _abort = false;
		/// <summary>
		/// Progress points per item in the current section: 20 divided by the section's child
		/// count, so 4 children give 5 points each. An empty section yields an infinite scale, but
		/// its loop then never runs.
		/// </summary>
		private double _progressScale = 0.0;
		private int _progressCnt = 0;

		private string _errorMessage = string.Empty;

		private string _file = string.Empty;
		private string _rtf = string.Empty;
		private ScriptVoxData _scriptData = null;
		private List<CharacterItem> _charItems = null;
		private List<MediaTrack.MediaTrack> _tracks = null;
		private ProjectOptions _options = null;
		/// <summary>
		/// Extra types handed to XmlSerializer when deserializing media tracks, so items stored as
		/// image or voice-over subclasses can be read back.
		/// </summary>
		private Type[] _mediaTypes = null;

		public string RTF { get { return _rtf; } }

		public string ErrorMessage { get { return _errorMessage; } }

		/// <summary>
		/// Only stores references; nothing is read until Start. Start clears the script data and
		/// cast list and refills them in place, while loaded tracks are appended to the given list
		/// without clearing it.
		/// </summary>
		public void Init(string file, ref ScriptVoxData scriptData, ref List<MediaTrack.MediaTrack> tracks, List<CharacterItem> charItems, ProjectOptions options)
		{
			_file = file;
			_rtf = string.Empty;
			_scriptData = scriptData;
			_tracks = tracks;
			_charItems = charItems;
			_options = options;
			_errorMessage = string.Empty;
			List<Type> MediaTypes = new List<Type>();
			MediaTypes.Add(typeof(MediaTrack.ImageMediaItem));
			MediaTypes.Add(typeof(MediaTrack.VoiceOverMediaItem));
			_mediaTypes = MediaTypes.ToArray();
		}

		public void Start()
		{
			XmlDocument doc = new XmlDocument();
			// A null resolver keeps the XML load from fetching external DTDs or entities.
			doc.XmlResolver = null;

			_scriptData.Clear();
			_charItems.Clear();
			// Any failure opening the zip or parsing its project entry ends the load at once, with
			// the invalid-project message and a completed event flagged as aborted. If the entry
			// is missing, doc stays empty and the root lookup below fails instead.
			try
			{
				ZipPathList importList = new ZipPathList(_file);
				if (importList.Contains(ProjectFormat.szProjectFile))
					using (MemoryStream file = importList[ProjectFormat.szProjectFile])
					{
						if (file != null)
							doc.Load(file);
					}
			}
			catch
			{
				_errorMessage = Resource.Messages.IV_DROP_PROJECT_INVALID;
				A.ScriptController.Current.RaiseOperationCompleted(this, true);
				return;
			}

			try
			{
				XmlNode project = doc.SelectSingleNode(ProjectFormat.szFileNode_SBVox);

				if (project != null)
				{
					int ver = 0;
					XmlAttribute verAttr = project.Attributes[ProjectFormat.szAttrName_Version];

					if (verAttr != null)
					{
						// A missing or non-numeric attribute leaves ver at 0, which the check
						// below rejects as incompatible.
						int.TryParse(verAttr.Value, out ver);
					}

					if (ver >= PROJECT_VERSION_NUMBER)
					{
						XmlNode rtfNode = project.SelectSingleNode(ProjectFormat.szFileNode_RTF);

						if (rtfNode != null)
						{
							_rtf = rtfNode.InnerText;
						}

						// Load Cast
						XmlNode node = project.SelectSingleNode(ProjectFormat.szFileNode_CastList);

						if (node != null)
						{
							// The cast fills the 0 to 20 band. Progress is computed before
							// _progressCnt is incremented, so with 4 members the reports are 0, 5,
							// 10 and 15.
							_progressScale = (double)20 / (double)node.ChildNodes.Count;
							_progressCnt = 0;
							foreach (XmlNode item in node.ChildNodes)
							{
								StringReader sr = new StringReader(item.OuterXml);
								// The extra types let the serializer recognize voice, effect and
								// post-effect objects inside each cast member.
								Type[] extraTypes = { typeof(VoiceItem), typeof(EffectItem), typeof(SVGlue.PostEffect) };

								XmlSerializer serializer = new XmlSerializer(typeof(CharacterItem), extraTypes);
								CharacterItem ci = serializer.Deserialize(sr) as CharacterItem;
								if (ci.ID == Guid.Empty)
								{
									// Guid wasn't deserialized, which means we're loading a project from version 1.0 and need
									// to base a server ID on the machine they're currently using.
									ci.ID = ProjectManager.CreateServerID();
								}
								_charItems.Add(ci);
								// The member is added before the abort check, so an aborted load
								// keeps every member read so far.
								if (_abort)
								{
									break;
								}
								else
								{
									float progress = (float)(_progressScale * _progressCnt);
									if (progress > 100.0)
										progress = 100;
									A.ScriptController.Current.RaiseProgressChanged(this, string.Empty, Resource.Messages.PPW_SAVE_CAST + Separators.Space + ci.Name, progress);
									_progressCnt++;
								}
							}
						}

						// Load Actors
						if (false == _abort)
						{
							XmlNode actorList = project.SelectSingleNode(ProjectFormat.szFileNode_ActorList);

							if (actorList != null)
							{
								_progressScale = (double)20 / (double)actorList.ChildNodes.Count;
								_progressCnt = 0;
								foreach (XmlNode item in actorList.ChildNodes)
								{
									// Actors go straight into _scriptData.Actions through a local
									// alias, because a property cannot be passed by ref. Unlike
									// the next two sections, the item read just before an abort
									// stays in the list.
									List<BaseScriptItem> actions = _scriptData.Actions;
									LoadScriptNode(item, ref actions);
									if (_abort)
									{
										break;
									}
									else
									{
										float progress = (float)(_progressScale * _progressCnt) + 20;
										if (progress > 100.0)
											progress = 100;
										A.ScriptController.Current.RaiseProgressChanged(this, string.Empty, Resource.Messages.PART_SS_SAVE_STREAM_ACTORS, progress);
										_progressCnt++;
									}
								}
							}
						}

						// Load Scene Headers
						if (false == _abort)
						{
							XmlNode sceneHeaderList = project.SelectSingleNode(ProjectFormat.szFileNode_SceneHeaderList);

							if (sceneHeaderList != null)
							{
								// Scene headers start at 40% with a 20-point band. Each item is
								// added only if no abort was requested after it was read.
								_progressScale = (double)20 / (double)sceneHeaderList.ChildNodes.Count;
								_progressCnt = 0;
								foreach (XmlNode item in sceneHeaderList.ChildNodes)
								{
									List<BaseScriptItem> loadedItems = new List<BaseScriptItem>();

									LoadScriptNode(item, ref loadedItems);
									if (_abort)
									{
										break;
									}
									else
									{
										_scriptData.SceneHeaders.AddRange(loadedItems);

										float progress = (float)(_progressScale * _progressCnt) + 40;

										if (progress > 100.0)
											progress = 100;
										A.ScriptController.Current.RaiseProgressChanged(this, string.Empty, Resource.Messages.PART_SS_SAVE_STREAM_SCENE_HEADERS, progress);
										_progressCnt++;
									}
								}
							}
						}

						// Load Action
						if (false == _abort)
						{
							XmlNode actionList = project.SelectSingleNode(ProjectFormat.szFileNode_ActionList);

							if (actionList != null)
							{
								_progressScale = (double)20 / (double)actionList.ChildNodes.Count;
								_progressCnt = 0;
								foreach (XmlNode item in actionList.ChildNodes)
								{
									// As with scene headers, each action item goes through a
									// scratch list and is appended to _scriptData.Action only when
									// no abort was seen; the band is 60 to 80.
									List<BaseScriptItem> emptyList = new List<BaseScriptItem>();

									LoadScriptNode(item, ref emptyList);
									if (_abort)
									{
										break;
									}
									else
									{
										_scriptData.Action.AddRange(emptyList);

										float progress = (float)(_progressScale * _progressCnt) + 60;
										if (progress > 100.0)
											progress = 100;
										A.ScriptController.Current.RaiseProgressChanged(this, string.Empty, Resource.Messages.PART_SS_SAVE_STREAM_ACTIONS, progress);
										_progressCnt++;
									}
								}
							}
						}

						// Load Images
						if (false == _abort)
						{
							XmlNode mediaTrackList = project.SelectSingleNode(ProjectFormat.szFileNode_MediaTrack);

							if (mediaTrackList != null)
							{
								_progressScale = (double)20 / (double)mediaTrackList.ChildNodes.Count;
								_progressCnt = 0;
								foreach (XmlNode item in mediaTrackList.ChildNodes)
								{
									// Tracks are appended to the list given to Init, in the 80 to
									// 100 band.
									LoadTrackNode(item, ref _tracks);
									if (_abort)
									{
										break;
									}
									else
									{
										float progress = (float)(_progressScale * _progressCnt) + 80;
										if (progress > 100.0)
											progress = 100;
										A.ScriptController.Current.RaiseProgressChanged(this, string.Empty, Resource.Messages.PPW_SAVE_MEDIA, progress);
										_progressCnt++;
									}
								}
							}
						}

						// Load Options
						if (false == _abort)
						{
							XmlNode options = project.SelectSingleNode(ProjectFormat.szFileNode_Options);

							if (options != null)
							{
								// InnerXml is used here, where the cast uses OuterXml, so the
								// serializer sees the ProjectOptions element inside the options
								// wrapper that WriteOptions writes.
								StringReader sr = new StringReader(options.InnerXml);

								Type[] extraTypes = { typeof(ProjectMetadata) };

								XmlSerializer serializer = new XmlSerializer(typeof(ProjectOptions), extraTypes);
								ProjectOptions options2 = serializer.Deserialize(sr) as ProjectOptions;
								// The deserialized copy is merged into the existing options object
								// through Load, rather than replacing the reference the caller
								// holds.
								_options.Load(options2);
							}
						}
					}
					else
					{
						_abort = true;
						_errorMessage = Resource.Messages.PROJECT_NOT_COMPATIBLE;
					}
				}
				else
				{
					// No root node: not a project, refused like an incompatible one.
					_abort = true;
					_errorMessage = Resource.Messages.IV_DROP_PROJECT_INVALID;
				}
			}
			catch (ThreadInterruptedException)
			{
				_abort = true;
			}
			catch (Exception ex)
			{
				// Any other failure, including a malformed item, aborts the whole load with the
				// exception text appended. Items already added stay in the caller's collections.
				_abort = true;
				_errorMessage = Resource.Messages.PROJECT_INVALID_WITH_REASON + ex.Message;
			}

			// Raised on every path that reaches the end of the load, with _abort as the failure
			// flag.
			A.ScriptController.Current.RaiseOperationCompleted(this, _abort);
		}

		/// <summary>
		/// Only sets the flag. The running Start notices it after the current item and then skips
		/// the remaining sections.
		/// </summary>
		public void Abort()
		{
			_abort = true;
		}

		/// <summary>
		/// Each list child wraps one serialized item. The type is found by prefixing the inner
		/// element's name with the script parser prefix and resolving it with Type.GetType, so the
		/// inner element name must match a class name. A name that cannot be resolved adds nothing
		/// and returns null, so unknown item kinds are skipped silently.
		/// </summary>
		private BaseScriptItem LoadScriptNode(XmlNode item, ref List<BaseScriptItem> list)
		{
			BaseScriptItem node = null;

			// A child with no inner element makes FirstChild null and throws here, which Start
			// reports as an invalid project with the exception text.
			StringReader sr = new StringReader(item.FirstChild.OuterXml);

			Type t = Type.GetType(ProjectFormat.szScriptParserName + item.FirstChild.Name);
			if (null != t)
			{
				BaseScriptItem container = Activator.CreateInstance(t) as BaseScriptItem;

				XmlSerializer serializer = new XmlSerializer(t);
				container = serializer.Deserialize(sr) as BaseScriptItem;

				list.Add(container);
				node = container;
			}

			return node;
		}

		/// <summary>
		/// Uses the same lookup as LoadScriptNode, but with the media track prefix and with
		/// _mediaTypes as extra types, so contained image and voice-over items deserialize to their
		/// subclasses.
		/// </summary>
		private void LoadTrackNode(XmlNode item, ref List<MediaTrack.MediaTrack> list)
		{
			StringReader sr = new StringReader(item.FirstChild.OuterXml);

			Type t = Type.GetType(ProjectFormat.szMediaTrackName + item.FirstChild.Name);
			if (null != t)
			{
				MediaTrack.MediaTrack container = Activator.CreateInstance(t) as MediaTrack.MediaTrack;

				XmlSerializer serializer = new XmlSerializer(t, _mediaTypes);
				container = serializer.Deserialize(sr) as MediaTrack.MediaTrack;

				list.Add(container);
			}
		}
	}

	/// <summary>
	/// Writes one package per Setup/Start pair. Cast and script items are left in memory as they
	/// were, while media items keep the package names assigned during the save.
	/// </summary>
	internal sealed class ProjectWriter
	{
		/// <summary>
		/// The signing check runs at most once per instance, and _signed then decides whether the
		/// package is authorized at the end of Start.
		/// </summary>
		private bool _signed = true;
		private bool _signChecked = false;
		private static string _publicKeyHash = "bGM9C1XFWZC7QgHZf1r5F+5G0aY=";

		private bool _abort = false;
		private double _progressScale = 0.0;
		private int _progressCnt = 0;

		private string _file = string.Empty;
		private string _oldProjectFile = string.Empty;
		private string _rtf = string.Empty;

		private A.VoiceManagement _actorScrollControl1 = null;
		private ScriptVoxData _scriptData = null;
		private MediaTrack.MediaTrackView _mediaTrack = null;
		private ProjectOptions _options = null;
		private string _errorMessage = string.Empty;

		public string ErrorMessage { get { return _errorMessage; } }

		public void Setup(string file, string oldProjectFile, string rtf, ScriptVoxData scriptData, A.VoiceManagement actorScrollControl1, MediaTrack.MediaTrackView mediaTrack, ProjectOptions options)
		{
			_file = file;
			_oldProjectFile = oldProjectFile;
			_rtf = rtf;
			_scriptData = scriptData;
			_actorScrollControl1 = actorScrollControl1;
			_mediaTrack = mediaTrack;
			_options = options;

			if (false == _signChecked)
			{
				_signChecked = true;
				try
				{
					// Compares the Base64 form of this assembly's public key with the stored
					// value; any exception during the check counts as unsigned.
					string pk = Convert.ToBase64String(Assembly.GetExecutingAssembly().GetName().GetPublicKey());
					_signed = (pk == _publicKeyHash);
				}
				catch
				{
					_signed = false;
				}
			}
		}

		public void Start()
		{
			String tempFile = Path.GetTempFileName();
			List<string> collapsedImages = new List<string>();
			string targetFile = null;

			try
			{
				int maxCount;
				// Calculate the number of items in our save-list.
				maxCount = _scriptData.Actions.Count;
				// Actions plus cast members form the 100-point total, but scene headers, action
				// items, tracks and stored files also advance _progressCnt, so each report is
				// clamped at 100. For example, 6 actions and 4 members give 10 points each, and
				// after ten items every report reads 100.
				maxCount += _actorScrollControl1.Characters.Count;

				_progressScale = (double)100 / (double)maxCount;
				_progressCnt = 0;

				ImageFilePersistHandler imageList = new ImageFilePersistHandler();
				// The XML goes to a temp file first, so the destination is untouched until the
				// whole document has been written.
				using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(tempFile))
				{
					writer.WriteStartDocument();
					writer.WriteStartElement(ProjectFormat.szFileNode_SBVox);
					writer.WriteAttributeString(ProjectFormat.szAttrName_Version, ProjectReader.PROJECT_VERSION_NUMBER.ToString());

					// Save RTF
					writer.WriteStartElement(ProjectFormat.szFileNode_RTF);
					writer.WriteString(_rtf);
					writer.WriteEndElement();

					// Save Cast
					writer.WriteStartElement(ProjectFormat.szFileNode_CastList);
					// This loop has no abort check, so cast writing always runs to completion once
					// started.
					foreach (CharacterItem ci in _actorScrollControl1.Characters)
					{
						float progress = (float)(_progressScale * _progressCnt);
						if (progress > 100.0)
							progress = 100;
						A.ScriptController.Current.RaiseProgressChanged(this, string.Empty, Resource.Messages.PPW_SAVE_CAST + Separators.Space + ci.Name, progress);
						_progressCnt++;

						// The image path is swapped for its package name only while serializing
						// and then restored, so the in-memory member still points at its original
						// file.
						bool oldImageState = ci.ImageFromProjectFile;
						string oldImageFileName = ci.CharacterImage;

						if (ci.CharacterImage.Length > 0)
						{
							// AddFile registers the file for packing and returns the name that is
							// serialized in place of the path.
							ci.CharacterImage = imageList.AddFile(ci.CharacterImage, ci.ImageFromProjectFile, false);
							ci.ImageFromProjectFile = true;
						}

						Type[] extraTypes = { typeof(VoiceItem), typeof(EffectItem), typeof(SVGlue.PostEffect) };

						XmlSerializer serializer = new XmlSerializer(ci.GetType(), extraTypes);
						serializer.Serialize(writer, ci);

						ci.ImageFromProjectFile = oldImageState;
						ci.CharacterImage = oldImageFileName;
					}
					writer.WriteEndElement();

					// Save Actors
					writer.WriteStartElement(ProjectFormat.szFileNode_ActorList);
					// Actors, scene headers and action items each stop after the current item once
					// Abort is seen, leaving a shorter but well-formed list.
					foreach (BaseScriptItem node in _scriptData.Actions)
					{
						WriteScriptNode(writer, node, imageList);
						if (_abort)
						{
							break;
						}
					}
					writer.WriteEndElement();

					// Save Scene Headers
					writer.WriteStartElement(ProjectFormat.szFileNode_SceneHeaderList);
					foreach (BaseScriptItem node in _scriptData.SceneHeaders)
					{
						WriteScriptNode(writer, node, imageList);

						if (_abort)
						{
							break;
						}
					}
					writer.WriteEndElement();

					// Save Action
					writer.WriteStartElement(ProjectFormat.szFileNode_ActionList);
					foreach (BaseScriptItem node in _scriptData.Action)
					{
						WriteScriptNode(writer, node, imageList);

						if (_abort)
						{
							break;
						}
					}
					writer.WriteEndElement();

					// Save Images
					writer.WriteStartElement(ProjectFormat.szFileNode_MediaTrack);
					foreach (MediaTrack.MediaTrack track in _mediaTrack.Tracks)
					{
						WriteMediaTrackNode(writer, track, imageList);
					}
					writer.WriteEndElement();

					// Save Options
					WriteOptions(writer);

					// End
					writer.WriteEndElement();
					writer.WriteEndDocument();
				}

				// Saving over the open project when that file exists goes to a second temp file,
				// because the old package is read again below for embedded files. A new path, or a
				// same-path file that no longer exists, is written directly.
				if (File.Exists(tempFile))
				{
					if (_file == _oldProjectFile)
					{
						if (File.Exists(_file))
						{
							// First save the changes to a temp file.
							targetFile = Path.GetTempFileName();
						}
						else
						{
							// Doesn't exist, save directly
							targetFile = _file;
						}
					}
					else
					{
						targetFile = _file;
					}

					SBUtility.SBZIPInterface package = new SBUtility.SBZIPInterface(targetFile);

					package.StoreFile(tempFile, ProjectFormat.szProjectFile);

					// Files marked willBePassedIn are not read from disk here; the next block
					// copies them from the old package. Files that need rotation collapsed are
					// first rewritten to a temp copy, which the finally block deletes.
					foreach (string file in imageList.Files)
					{
						float progress = (float)(_progressScale * _progressCnt);
						if (progress > 100.0)
							progress = 100;
						A.ScriptController.Current.RaiseProgressChanged(this, string.Empty, Resource.Messages.PPW_SAVE_FILE + Path.GetFileName(file), progress);
						_progressCnt++;

						bool willBePassedIn, collapseImageRequired;
						string shortName = imageList.GetShortName(file, out willBePassedIn, out collapseImageRequired);

						if (false == willBePassedIn)
						{
							string flatFile = file;
							if (collapseImageRequired)
							{
								string newFlatFile = Path.GetTempFileName();
								ImageUtility.ImagingUtility.Instance.NormalizeImageRotation(file, newFlatFile);
								// We may have changed the image, so we add this to the list to delete it next.
								flatFile = newFlatFile;
								collapsedImages.Add(newFlatFile);
							}

							package.StoreFile(flatFile, shortName);
						}

						if (_abort)
						{
							break;
						}
					}

					// Check the source file for aux files that we need to include.  This is so that people can share projects
					// That have images embedded in them.
					if (_oldProjectFile.Length > 0)
					{
						ZipPathList importer = new ZipPathList(_oldProjectFile);

						if (null != importer)
						{
							// Pool the zip file
							package.Storage = importer;

							// For each file in the new collection...
							foreach (string file in imageList.Files)
							{
								// Determine if the original path is too long.
								bool willBePassedIn, collapseImageRequired;
								string shortName = imageList.GetShortName(file, out willBePassedIn, out collapseImageRequired);

								if (willBePassedIn)
								{
									// If it is too long in the original path...
									if (importer.Contains(file))
									{
										// Add it to the foreign transfer list.
										SBUtility.SBZIPFileTransferWithNaming transfer = new SBUtility.SBZIPFileTransferWithNaming(file, shortName);
										transfer.PassFromForeignFile = true;
										package.TransferFromForeignZipFile(transfer);
									}
								}

								if (_abort)
								{
									break;
								}
							}
						}
					}

					// Authorization runs only when the signing check in Setup succeeded.
					if (_signed)
					{
						// Signature gets added automatically
						package.AuthorizeZIPFile();
					}

					File.Delete(tempFile);

					// Applies only when a separate temp target was used: an abort discards it,
					// otherwise the original is deleted and the temp package is moved to its path.
					if (targetFile != _file)
					{
						if (_abort)
						{
							File.Delete(targetFile);
						}
						else
						{
							File.Delete(_file);

							// should be complete now, let's move the temp file.
							File.Move(targetFile, _file);
						}
					}
				}
			}
			catch (ThreadInterruptedException)
			{
				// An interrupted save counts as a cancel with no message.
				_abort = true;
			}
			catch (Exception ex)
			{
				// Any other failure aborts the save with the write-error message followed by the
				// exception text.
				_abort = true;
				_errorMessage = Resource.Messages.CANNOT_WRITE_FILE + Separators.Space + ex.Message;
			}
			finally
			{
				// An aborted or failed save leaves no partial package behind; saving over a project
				// keeps the original.
				if (_abort && targetFile != null && File.Exists(targetFile))
				{
					File.Delete(targetFile);
				}

				// The rotation-normalized copies and the XML temp file are removed whether the
				// save succeeded or not, and OperationCompleted is raised last.
				foreach (string file in collapsedImages)
				{
					if (File.Exists(file))
					{
						File.Delete(file);
					}
				}

				if (File.Exists(tempFile))
				{
					File.Delete(tempFile);
				}

				A.ScriptController.Current.RaiseOperationCompleted(this, _abort);
			}
		}

		/// <summary>
		/// Each media file is replaced by its package name and ProjectFile is set true without
		/// being restored, so after a save the track points into the package. Voice-over and Ogg
		/// Vorbis voice-over files are registered without their extension.
		/// </summary>
		private void WriteMediaTrackNode(XmlWriter writer, MediaTrack.MediaTrack track, ImageFilePersistHandler imageList)
		{
			float progress = (float)(_progressScale * _progressCnt);
			if (progress > 100.0)
				progress = 100;
			A.ScriptController.Current.RaiseProgressChanged(this, string.Empty, Resource.Messages.PPW_SAVE_MEDIA, progress);
			_progressCnt++;

			List<Type> types = new List<Type>();

			foreach (MediaTrack.MediaItem media in track.MediaItems)
			{
				if (media.MediaFile.Length > 0)
				{
					bool saveWithoutExt = ((media.MediaType == MediaItemType.VoiceOver)||(media.MediaType == MediaItemType.OggVorbisVoiceOver));
					media.MediaFile = imageList.AddFile(media.MediaFile, media.ProjectFile, saveWithoutExt);
					media.ProjectFile = true;
				}

				// The distinct runtime types of the track's items become extra types for the
				// serializer, which needs them to write subclasses of MediaItem. Each track is
				// wrapped in an item element, which LoadTrackNode skips by reading FirstChild.
				if (false == types.Contains(media.GetType()))
				{
					types.Add(media.GetType());
				}
			}

			writer.WriteStartElement(ProjectFormat.szFileNode_MediaTrackItem);

			XmlSerializer serializer = new XmlSerializer(track.GetType(), types.ToArray());
			serializer.Serialize(writer, track);

			writer.WriteEndElement();
		}

		private void WriteScriptNode(XmlWriter writer, BaseScriptItem node, ImageFilePersistHandler imageList)
		{
			float progress = (float)(_progressScale * _progressCnt);
			if (progress > 100.0)
				progress = 100;
			A.ScriptController.Current.RaiseProgressChanged(this, string.Empty, Resource.Messages.PART_SS_SAVE_STREAM_ACTORS, progress);
			_progressCnt++;

			bool imgStatus = node.ImageFromProjectFile;
			string imgFile = node.AssociatedImage;

			if (node.AssociatedImage.Length > 0)
			{
				node.AssociatedImage = imageList.AddFile(node.AssociatedImage, node.ImageFromProjectFile, false);
				node.ImageFromProjectFile = true;
			}

			// The wrapper element is named with the parser prefix and the type name. The reader
			// ignores the wrapper name and resolves the type from the serialized element inside
			// it. All three script lists report the same progress text.
			writer.WriteStartElement(ProjectFormat.szScriptParserName + node.GetType().Name);

			XmlSerializer serializer = new XmlSerializer(node.GetType());
			serializer.Serialize(writer, node);

			node.ImageFromProjectFile = imgStatus;
			node.AssociatedImage = imgFile;

			writer.WriteEndElement();
		}

		/// <summary>
		/// Options get their own wrapper element, which the reader strips by taking its InnerXml.
		/// </summary>
		private void WriteOptions(XmlWriter writer)
		{
			writer.WriteStartElement(ProjectFormat.szFileNode_Options);

			Type[] extraTypes = { typeof(ProjectMetadata) };
			XmlSerializer serializer = new XmlSerializer(_options.GetType(), extraTypes);
			serializer.Serialize(writer, _options);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Only sets the flag. Start checks it after each script item, stored file and foreign
		/// transfer, and an aborted save deletes any package it had started in Start's finally
		/// block.
		/// </summary>
		public void Abort()
		{
			_abort = true;
		}
	}
}
