namespace Belvero.Extensions.Ads.Api
{
    /// <summary>
    /// One ad service behind AdController; each call answers whether it worked or holds.
    /// </summary>
    public interface IAdAdapter
    {
        bool Show(AdType type);

        bool Hide(AdType type);

        bool CanShow(AdType type);

        bool Visible(AdType type);
    }
}
