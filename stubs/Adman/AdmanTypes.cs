// Stand-in for the Adman audio-ad SDK's data types, which only IAdmanSource's signature names.
namespace Adman
{
    public class AdmanData { }
    public class AdmanId { }
    public class UserId { }
}
