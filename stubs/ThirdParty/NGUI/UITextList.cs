// Stands in for the NGUI-style UI library's UITextList: a scrolling list of text lines (chat).
// Add keeps the newest lines, Clear drops them all, and Rebuild (also sent by name) writes them,
// one per line, into the UILabel on the same object, if there is one. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UITextList : MonoBehaviour
{
	// Older lines are dropped past this many.
	const int MAX_LINES = 100;

	readonly List<string> m_Lines = new List<string>();

	public void Add(string text)
	{
		m_Lines.Add(text ?? string.Empty);
		while (m_Lines.Count > MAX_LINES)
			m_Lines.RemoveAt(0);
		Rebuild();
	}

	public void Clear()
	{
		m_Lines.Clear();
		Rebuild();
	}

	public void Rebuild()
	{
		UILabel label = GetComponent<UILabel>();
		if (label != null)
			label.text = string.Join("\n", m_Lines.ToArray());
	}
}
