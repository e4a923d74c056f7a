/*
 * Pairs an upper and a lower scroll manager and forwards each Record and Recover call to both,
 * upper first, so one call covers both views.
 */
namespace STB.Board
{
    public class ScrollManagers
    {
        private ScrollManager _upper;
        private ScrollManager _lower;
        public ScrollManagers(ScrollManager upper, ScrollManager lower)
        {
            _upper = upper;
            _lower = lower;
        }

        public void RecordScrollPosition()
        {
            _upper.RecordScrollPosition();
            _lower.RecordScrollPosition();
        }

        public void RecoverScrollPosition()
        {
            _upper.RecoverScrollPosition();
            _lower.RecoverScrollPosition();
        }
    }
}
