namespace Belvero.Extensions.Ads.Api
{
    /// <summary>
    /// The kinds of ad the game asks for.
    /// </summary>
    public enum AdType
    {
        Banner,
        Interstitial,
        RewardedVideo
    }
}
