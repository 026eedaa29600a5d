using System;
using System.Collections.Generic;

namespace ZalriDor.ScreenplayViewer
{
	/// <summary>
	/// The script items of a project: the spoken items (Actions), the scene headings and the
	/// action lines.
	/// </summary>
	public class ScriptVoxData
	{
		private List<BaseScriptItem> _actions = new List<BaseScriptItem>();
		private List<BaseScriptItem> _sceneHeaders = new List<BaseScriptItem>();
		private List<BaseScriptItem> _action = new List<BaseScriptItem>();

		public List<BaseScriptItem> Actions
		{
			get { return _actions; }
		}

		public List<BaseScriptItem> SceneHeaders
		{
			get { return _sceneHeaders; }
		}

		public List<BaseScriptItem> Action
		{
			get { return _action; }
		}

		public void Clear()
		{
			_actions.Clear();
			_sceneHeaders.Clear();
			_action.Clear();
		}
	}
}
