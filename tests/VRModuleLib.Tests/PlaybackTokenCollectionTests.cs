/*
 * Checks how FindToken maps a time to a token, the tokens placed end to end from zero by duration.
 */
using VRModuleLib.Dictation;
using Xunit;

namespace VRModuleLib.Tests
{
    public class PlaybackTokenCollectionTests
    {
        [Fact]
        public void FindTokenLaysTokensEndToEndFromTimeZero()
        {
            PlaybackTokenCollection tokens = new PlaybackTokenCollection();
            // The third argument is the time each token spans, as FindToken's answers show: first
            // covers 0 to 99, empty covers nothing, last covers 100 to 149, and 150 or -1 find no
            // token.
            DnsPlaybackToken first = new DnsPlaybackToken(0, 4, 100);
            DnsPlaybackToken empty = new DnsPlaybackToken(4, 2, 0);
            DnsPlaybackToken last = new DnsPlaybackToken(6, 3, 50);
            tokens.Add(first);
            tokens.Add(empty);
            tokens.Add(last);

            Assert.Same(first, tokens.FindToken(0));
            Assert.Same(first, tokens.FindToken(99));
            // At one token's end the next begins; the zero-duration token in between never matches.
            Assert.Same(last, tokens.FindToken(100));
            Assert.Same(last, tokens.FindToken(149));
            Assert.Null(tokens.FindToken(150));
            Assert.Null(tokens.FindToken(-1));
        }
    }
}
