using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using ZalriDor.ScreenplayViewer;

namespace A
{
    /// <summary>
    /// The installed voice presets.
    /// </summary>
    public static class InstalledPresets
    {
        public static readonly PresetLibrary Library = new PresetLibrary();
    }

    public class InstalledFeaturesList : List<PresetItem>
    {
    }

    /// <summary>
    /// The voice presets installed in the Presets folder beside the program: one XML file per
    /// preset, its root element the preset node that PresetItem.LoadFromXml reads, with the
    /// product the preset belongs to in the root's attributes (productName, productID,
    /// productVersion, requiresCertificate, requiresPurchase).
    /// </summary>
    public class PresetLibrary
    {
        private InstalledFeaturesList presets;

        public InstalledFeaturesList Presets
        {
            get
            {
                if (presets == null)
                {
                    Reload();
                }
                return presets;
            }
        }

        /// <summary>
        /// Reads the presets again, after add-ons were installed or removed.
        /// </summary>
        public void Reload()
        {
            presets = new InstalledFeaturesList();
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Presets");
            if (!Directory.Exists(folder))
            {
                return;
            }
            string[] files = Directory.GetFiles(folder, "*.xml");
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string file in files)
            {
                XmlDocument document = new XmlDocument();
                document.Load(file);
                XmlElement root = document.DocumentElement;
                PresetItem preset = new PresetItem(string.Empty, Guid.Empty, root.GetAttribute("productName"),
                    root.GetAttribute("productVersion"), root.GetAttribute("productID"),
                    bool.Parse(root.GetAttribute("requiresCertificate")), bool.Parse(root.GetAttribute("requiresPurchase")), file);
                preset.LoadFromXml(root);
                presets.Add(preset);
            }
        }

        /// <summary>
        /// The preset whose id (as text) is given; null when none is installed.
        /// </summary>
        public PresetItem FindPreset(string id)
        {
            foreach (PresetItem preset in Presets)
            {
                if (preset.PresetID.ToString() == id)
                {
                    return preset;
                }
            }
            return null;
        }
    }
}
