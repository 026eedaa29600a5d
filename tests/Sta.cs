using System;
using System.Threading;
using Xunit;

/// <summary>
/// The tests' forms run on a single-threaded apartment thread, as Main runs them; what the body
/// throws there fails the test.
/// </summary>
internal static class Sta
{
    public static void Run(ThreadStart body)
    {
        Exception error = null;
        Thread thread = new Thread(delegate()
        {
            try
            {
                body();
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
    }
}
