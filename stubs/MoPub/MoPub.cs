// Stand-in for the MoPub ad SDK: no ads are requested or shown; each call prints what it was asked.
using System;

public static class MoPub
{
    public static void SetLocationAwareness(MoPubLocationAwareness awareness)
    {
        Console.WriteLine("ads: location awareness " + awareness);
    }

    public static void CreateBanner(MoPubAdPosition position)
    {
        Console.WriteLine("ads: banner at " + position);
    }
}
