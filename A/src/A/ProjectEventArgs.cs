/*
 * Carries a fixed set of project details as event data: a key, a path, a display name, a summary
 * and an HO.TrackView. The constructor copies each argument into a private field, and the
 * read-only properties return those fields unchanged, so nothing can be altered after
 * construction.
 */
using System;

using ZalriDor.ScreenplayViewer;

namespace A
{
    public sealed class ProjectEventArgs : EventArgs
    {
        private HO.TrackView trackView;

        private string key = "";

        private string projectPath = "";

        private string displayName = "";

        private string summary = "";

        /// <summary>
        /// Arguments are stored as given, with no checks. The empty-string field initializers are
        /// always overwritten here, so a null argument gives a null property.
        /// </summary>
        public ProjectEventArgs(string key, string projectPath, string displayName, string summary, HO.TrackView trackView)
        {
            this.key = key;
            this.projectPath = projectPath;
            this.summary = summary;
            this.displayName = displayName;
            this.trackView = trackView;
        }

        /// <summary>
        /// Returns the key.
        /// </summary>
        public string Key
        {
            get
            {
                return key;
            }
        }

        public string Summary
        {
            get
            {
                return summary;
            }
        }

        public string ProjectPath
        {
            get
            {
                return projectPath;
            }
        }

        public string DisplayName
        {
            get
            {
                return displayName;
            }
        }

        public HO.TrackView TrackView
        {
            get
            {
                return trackView;
            }
        }
    }
}
