/*
 * Holds a support forum address as a shared string constant.
 */
namespace STB.Board
{
	class Constants
	{
        public const string forumURL = "https://forum.example/support/";
    }
}
