using System;
using System.Threading;
using A;
using Xunit;

public class MainWindowTests
{
    [Fact]
    public void LoadListsTheVoicesAndPutsTheNarratorInTheCast()
    {
        // As Main does: the window on a single-threaded apartment thread.
        Exception error = null;
        int voices = 0;
        string firstCharacter = null;
        Thread thread = new Thread(delegate()
        {
            try
            {
                using (SP window = new SP())
                {
                    window.Show();
                    voices = window.bkd().Count;
                    firstCharacter = window.Characters[0].Name;
                    window.Close();
                }
            }
            catch (Exception e)
            {
                error = e;
            }
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        thread.Join();

        Assert.Null(error);
        Assert.True(voices > 0);
        Assert.Equal(EB.NARRATOR, firstCharacter);
    }
}
