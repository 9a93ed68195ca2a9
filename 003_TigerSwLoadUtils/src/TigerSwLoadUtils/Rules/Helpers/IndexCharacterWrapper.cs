/*
 * Immutable pair of a position and the character expected there; Rule fills Index with a
 * zero-based position in the order code.
 */
namespace TigerSwLoadUtils.Rules.Helpers
{
    internal class IndexCharacterWrapper
    {
        public IndexCharacterWrapper(int index, char character)
        {
            Index = index;
            Character = character;
        }

        public int Index { get; private set; }
        public char Character { get; private set; }
    }
}
