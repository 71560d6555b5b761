// Stand-in for the NGUI plug-in, not the real one: a label that holds its text, and NGUI's list.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class BetterList<T>
{
	public delegate int CompareFunc(T left, T right);

	readonly List<T> items = new List<T>();

	public T this[int i] { get { return items[i]; } set { items[i] = value; } }
	public void Add(T item) { items.Add(item); }
	public void Sort(CompareFunc comparer) { items.Sort((a, b) => comparer(a, b)); }
	public IEnumerator<T> GetEnumerator() { return items.GetEnumerator(); }
}
