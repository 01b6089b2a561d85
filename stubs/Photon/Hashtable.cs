// Stand-in for Photon's ExitGames.Client.Photon.Hashtable: a Dictionary<object, object> whose indexer returns null for a missing key.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public class Hashtable : Dictionary<object, object>
    {
        public new object this[object key]
        {
            get { object v; return key != null && TryGetValue(key, out v) ? v : null; }
            set { base[key] = value; }
        }

        internal void Merge(Hashtable other)
        {
            if (other == null) return;
            foreach (object k in new List<object>(other.Keys))
            {
                object v = other[k];
                if (v == null) Remove(k); else base[k] = v;
            }
        }
    }
}
