/*
 * Plain data for one list entry: user and champion flags, a score and social data.
 */
using SocialNetwork;

public class UserData
{
    public bool isUser { get; set; }

    public bool isChampion { get; set; }

    public int score { get; set; }

    public SocialData socialData { get; set; }
}
