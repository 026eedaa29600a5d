using System;

using ZalriDor.ScreenplayViewer;

namespace A
{
    /// <summary>
    /// Event data carrying a key, project path, display name, summary and track view, all fixed at
    /// construction.
    /// </summary>
    public sealed class RO : EventArgs
    {
        private HO.TO trackView;

        private string key = "";

        private string projectPath = "";

        private string displayName = "";

        private string summary = "";

        public RO(string key, string projectPath, string displayName, string summary, HO.TO trackView)
        {
            this.key = key;
            this.projectPath = projectPath;
            this.summary = summary;
            this.displayName = displayName;
            this.trackView = trackView;
        }

        /// <summary>
        /// Returns the key; Z returns the summary, U the project path and S the display name.
        /// </summary>
        public string G
        {
            get
            {
                return key;
            }
        }

        public string Z
        {
            get
            {
                return summary;
            }
        }

        public string U
        {
            get
            {
                return projectPath;
            }
        }

        public string S
        {
            get
            {
                return displayName;
            }
        }

        public HO.TO TrackView
        {
            get
            {
                return trackView;
            }
        }
    }
}
