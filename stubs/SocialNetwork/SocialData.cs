// Stand-in for the social network, which can't be had here: a user's account on it.
namespace SocialNetwork
{
    public class SocialData
    {
    }
}
