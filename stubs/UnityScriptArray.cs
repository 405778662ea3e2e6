// Stand-in for Unity's UnityScript.Lang.Array, for the members that this project calls.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array
	{
		List<object> items = new List<object>();

		public int length { get { return items.Count; } }
		public object this[int index] { get { return items[index]; } }
		public void Push(object value) { items.Add(value); }
	}
}
