// Stand-in for the DNS engine's COM library (DNSTools): the spans of one playback, in memory.
using System.Collections.Generic;

namespace DNSTools
{
    public class DgnNowPlayingInfosClass : DgnNowPlayingInfos
    {
        private readonly List<DgnNowPlayingInfo> _infos = new List<DgnNowPlayingInfo>();

        internal void Add(DgnNowPlayingInfo info)
        {
            _infos.Add(info);
        }

        public int Count { get { return _infos.Count; } }

        public DgnNowPlayingInfo this[int Index] { get { return _infos[Index - 1]; } }
    }
}
