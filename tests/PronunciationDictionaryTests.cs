using System;
using System.IO;
using A;
using Xunit;
using ZalriDor.ScreenplayViewer;

public class PronunciationDictionaryTests
{
    [Fact]
    public void SavedDictionaryReloadsFindsItsWordsAndWrapsTheLine()
    {
        // The dictionary file lives under the application data folder, here a temporary one.
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        string oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
        try
        {
            PronunciationDictionary dictionary = Pronunciations.Dictionary;
            dictionary.Clear();
            PronunciationItem tomato = new PronunciationItem(PronunciationMode.Phoneme, "tomato");
            tomato.TargetPhoneme = "t ax m aa t ow";
            dictionary.Add(tomato);
            dictionary.Save();
            dictionary.Clear();

            dictionary.Load();
            string line = "Say tomato!";
            PronunciationItem found = (PronunciationItem)Assert.Single(Pronunciations.Dictionary.FindItems(line));
            string ssml = Pronunciations.Dictionary.CreateSsml(line.Replace(found.Word, found.CreateVoiceText()), "en-US");

            Assert.Equal(StringTable.G(5795) + StringTable.G(5872) + "en-US" + StringTable.G(6024)
                + "Say <phoneme ph=\"t ax m aa t ow\">tomato</phoneme>!" + StringTable.G(6029), ssml);
        }
        finally
        {
            Pronunciations.Dictionary.Clear();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfig);
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
