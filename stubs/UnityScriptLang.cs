// Stand-in for the engine's script runtime, UnityScript.Lang: its growable Array.
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array
    {
        List<object> items = new List<object>();

        public int length { get { return items.Count; } }

        public object this[int index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }

        public void Push(object value) { items.Add(value); }
    }
}
