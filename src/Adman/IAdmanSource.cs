/*
 * Defines an ad source that takes a request and reports the outcome through failure and success
 * events.
 */
namespace Adman
{
    public interface IAdmanSource
    {
        void Request(AdmanId id, UserId userId, string preview);

        event OnErrorDelegate OnFail;
        event OnSuccessDelegate OnSuccess;
    }
}
