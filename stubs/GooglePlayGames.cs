// Stand-in for GooglePlayGames.PlayGamesPlatform: Activate leaves Unity's local Social platform active.
namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        static PlayGamesPlatform instance;

        public static PlayGamesPlatform Instance => instance ??= new PlayGamesPlatform();

        public static PlayGamesPlatform Activate()
        {
            return Instance;
        }
    }
}
