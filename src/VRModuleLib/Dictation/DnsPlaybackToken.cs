/*
 * Holds a start index, a character count and a duration, set by the constructor and changeable
 * through properties that store any value unchecked, including negative or zero.
 */
namespace VRModuleLib.Dictation
{
    public class DnsPlaybackToken
    {
        private int _nDuration;
        private int _nStart;
        private int _nNumChars;

        /// <summary>
        /// Arguments come as start, count, duration, unlike the field order, and all three are int,
        /// so swapped arguments still compile.
        /// </summary>
        public DnsPlaybackToken (int nStart, int nNumChars, int nDuration)
        {
            _nDuration = nDuration;
            _nStart = nStart;
            _nNumChars = nNumChars;
        }
        
        public int Start
        {
            get
            {
                return _nStart;
            }
            set
            {
                _nStart = value;
            }
        }

        public int NumChars
        {
            get
            {
                return _nNumChars;
            }
            set
            {
                _nNumChars = value;
            }
        }

        public int Duration
        {
            get
            {
                return _nDuration;
            }
            set
            {
                _nDuration = value;
            }
        }
    }
}
