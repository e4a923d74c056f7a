/*
 * Pairs the scroll managers of the upper and lower grids, so callers record or recover both with
 * one call, always acting on the upper one first.
 */
using STB.SharedComponents;
using FSObjects;

namespace Traffic_Board {
    public class ScrollManagers {

        private ScrollManager _upper;
        private ScrollManager _lower;

        public ScrollManagers (ScrollManager upper, ScrollManager lower) {
            _upper = upper;
            _lower = lower;
        }


        /// <summary>
        /// Call this before the data changes, and RecoverScrollPosition after it, so each manager
        /// restores from its own recorded state.
        /// </summary>
        public void RecordScrollPosition() {
            _upper.RecordScrollPosition();
            _lower.RecordScrollPosition();
        }


        public void RecoverScrollPosition() {
            _upper.RecoverScrollPosition();
            _lower.RecoverScrollPosition();
        }

    }/* ScrollManagers */
}/* namespace */
