/*
 * Stores string arguments in CollectionBase's inner list: Add returns the new item's index, and
 * the indexer casts stored items back to string.
 */
namespace VRModuleLib.Dictation
{   
    public class DictationArgumentsCollection : System.Collections.CollectionBase        
        {
            public int Add(string strArg)
            {
                return this.InnerList.Add(strArg);
            }

            public string this[int nIndex]
            {
                get
                {
                    // An out-of-range index throws ArgumentOutOfRangeException from the inner
                    // ArrayList.
                    return (string)this.InnerList[nIndex];
                }
                set
                {
                    this.InnerList[nIndex] = value;
                }

            }
        }
}
