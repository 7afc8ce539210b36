/*
 * Turns a sorted dictionary into a "key=value" string joined by "&".
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SyraLia.Utils
{
   public class WebUtils
    {
        //把数组所有元素，按照“参数名=参数值”的模式用“&”字符拼接成字符串
        public static string CreateLinkString(SortedDictionary<string, string> dicArray)
        {
            StringBuilder prestr = new StringBuilder();
            foreach (KeyValuePair<string, string> temp in dicArray)
            {
                string v = temp.Value;
                // Entries with null or empty values are skipped, and no separator is added for
                // them. For {a:"1", b:"", c:"3"} the result is "a=1&c=3". Keys follow the
                // dictionary's comparer, and values are not URL-encoded.
                if (!string.IsNullOrEmpty(v))
                {
                    if (prestr.Length > 0)
                    {
                        prestr.Append("&");
                    }
                    prestr.Append(temp.Key + "=" + temp.Value);
                }
               
            }
            return prestr.ToString();
        }
    }
}
