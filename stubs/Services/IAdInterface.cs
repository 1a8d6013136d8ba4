// Stand-in for the ads SDK's ad unit.
namespace Ixberex
{
    public interface IAdInterface
    {
        /// <summary>Whether an ad is loaded and can be shown (stand-in: env ADS_READY, default 1).</summary>
        bool isAdReady { get; }
    }
}
