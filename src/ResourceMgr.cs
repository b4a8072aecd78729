using System;
using System.Collections.Generic;

namespace ZS
{
    /// <summary>
    /// Reads reward lists written as "amount,type;amount,type", the type being a CurrencyType value.
    /// </summary>
    public class ResourceMgr
    {
        private static ResourceMgr instance;

        public static ResourceMgr Instance()
        {
            if (instance == null)
            {
                instance = new ResourceMgr();
            }
            return instance;
        }

        /// <summary>
        /// One [amount, type] entry per item, in list order.
        /// </summary>
        public List<int[]> GetResFromList(string res)
        {
            List<int[]> list = new List<int[]>();
            foreach (string item in res.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] pair = item.Split(',');
                list.Add(new[] { int.Parse(pair[0]), int.Parse(pair[1]) });
            }
            return list;
        }
    }
}
