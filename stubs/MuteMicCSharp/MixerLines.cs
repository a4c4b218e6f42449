// Stand-in for the recording mixer library (MuteMicCSharp), in memory: the lines of one device.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace MuteMicCSharp
{
    public class MixerLines : ReadOnlyCollection<MixerLine>
    {
        public MixerLines(IList<MixerLine> lines) : base(lines)
        {
        }
    }
}
