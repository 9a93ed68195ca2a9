/*
 * One candidate match: a list of position and character pairs that must all hold together. The
 * property has no setter, but callers add to the list it returns.
 */
using System.Collections.Generic;
namespace TigerSwLoadUtils.Rules.Helpers
{
    internal class OnePossibility
    {
        private List<IndexCharacterWrapper> _wrappers = new List<IndexCharacterWrapper>();

        public OnePossibility()
        {
        }

        public List<IndexCharacterWrapper> Wrappers
        {
            get { return _wrappers; }
        }
    }
}
