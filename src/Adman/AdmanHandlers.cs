/*
 * Declares the callback signatures for the ad module: no-argument, string, progress position and
 * length, error message, loaded data and state change.
 */
namespace Adman
{
    public delegate void BannerEmptyDelegate();
    public delegate void BannerStringDelegate(string val);
    public delegate void ChangeProgressDelegate(float position, float length);
    public delegate void OnErrorDelegate(string msg);
    public delegate void OnSuccessDelegate(AdmanData data);
    public delegate void StateChangedDelegate(AdmanState state);
}
