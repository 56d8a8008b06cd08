/*
 * Serializable plain record holding three public strings: a name and two links.
 */
namespace ZALDATO
{
    [System.Serializable]
    public class MoreGame
    {
        public string gameName;
        public string gameLink;
        public string imageLink;
    }

}
