/*
 * Keeps playback tokens in list order and finds the token playing at a given time offset, treating
 * the tokens' durations as laid end to end from zero.
 */
using System;
using System.Collections;

namespace VRModuleLib.Dictation
{
    public class PlaybackTokenCollection : CollectionBase
    {
        private Object _syncObj;

        public PlaybackTokenCollection()
        {
            _syncObj = new Object();
        }

        public int Add(DnsPlaybackToken playbackToken)
        {
            return InnerList.Add(playbackToken);
        }

        public void Remove(DnsPlaybackToken playbackToken)
        {
            InnerList.Remove(playbackToken);
        }

        public DnsPlaybackToken this[Int32 nIndex]
        {
            get
            {
                return (DnsPlaybackToken)InnerList[nIndex];
            }
            set
            {
                InnerList[nIndex] = value;
            }
        }

        /// <summary>
        /// Returns null when the offset is negative, lies past the total duration, or the
        /// collection is empty.
        /// </summary>
        public DnsPlaybackToken FindToken(int nTimeOffset)
        {
            DnsPlaybackToken pToken = null;
            int nTime = 0;
            for (int i = 0; i < Count; i++)
            {
                DnsPlaybackToken token = this[i];
                // Each span is half-open: with durations 100 then 50, offset 120 falls in the
                // second token and offset 150 matches neither.
                if (nTimeOffset >= nTime && nTimeOffset < nTime + token.Duration)
                {
                    pToken = token;
                    break;
                }
                nTime += token.Duration;
            }
            return pToken;
        }
    }
}
