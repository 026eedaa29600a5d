using System;
using A;
using Xunit;

public class MainWindowTests
{
    [Fact]
    public void LoadListsTheVoicesAndPutsTheNarratorInTheCast()
    {
        // As Main does: the window on a single-threaded apartment thread.
        int voices = 0;
        string firstCharacter = null;
        Sta.Run(delegate()
        {
            using (MainForm window = new MainForm())
            {
                window.Show();
                voices = window.GetVoices().Count;
                firstCharacter = window.Characters[0].Name;
                window.Close();
            }
        });

        Assert.True(voices > 0);
        Assert.Equal(Messages.NARRATOR, firstCharacter);
    }
}
