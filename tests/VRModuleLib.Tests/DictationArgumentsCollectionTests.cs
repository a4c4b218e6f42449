/*
 * Checks that DictationArgumentsCollection.Add returns consecutive zero-based indexes, that the
 * indexer reads and writes at those indexes, and that reading past the last item throws
 * ArgumentOutOfRangeException.
 */
using VRModuleLib.Dictation;
using Xunit;

namespace VRModuleLib.Tests
{
    public class DictationArgumentsCollectionTests
    {
        [Fact]
        public void AddReturnsTheIndexThatTheIndexerUses()
        {
            DictationArgumentsCollection args = new DictationArgumentsCollection();
            Assert.Equal(0, args.Add("/topic"));
            Assert.Equal(1, args.Add("General"));

            args[1] = "letters";
            Assert.Equal("/topic", args[0]);
            Assert.Equal("letters", args[1]);
            Assert.Throws<ArgumentOutOfRangeException>(() => args[2]);
        }
    }
}
