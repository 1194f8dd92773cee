// Stand-in for the ads-and-cloud SDK's ad display: no ad service can be reached here, so an ad is
// only written to the log.
using UnityEngine;

namespace GBNHZ
{
    public class GBNHZshow
    {
        public static GBNHZshow Instance { get; } = new GBNHZshow();

        public void Show(string placement)
        {
            Debug.Log("ad: " + placement);
        }
    }
}
