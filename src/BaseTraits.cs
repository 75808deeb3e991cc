using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Threading;

/*
  Table text format, one file per table, read through Resources.Load as a TextAsset
  ("data/StageData" is Resources/data/StageData.txt):

  - Line 1 is a header naming the columns. It is always skipped, so a table with no rows is just
    its header line.
  - Every following non-empty line is one row. Cells are separated by commas and are passed to
    setData as they are (no quoting, no trimming; an empty cell is an empty string). A cell that
    needs a comma holds a backtick instead, which the row class turns back (GuideInLoadData).
  - "\r\n" and "\n" line ends are both accepted.

  A language overlay ("data/TextData_JP") has the same shape as its base table. Each of its rows is
  handed to setData_Lang, which copies the translated cells into the loaded row with the same id.
 */

/// <summary>
/// Holds one table's rows. A subclass supplies "T setData(string[] data)" to build a row and
/// "void setData_Lang&lt;T&gt;(List&lt;T&gt; list, string[] data)" to merge a language row; a
/// BaseTraits used as it is builds each row through T's own setData(string[]) and has no overlay.
/// </summary>
public class BaseTraits<T>
{
	public List<T> m_List = new List<T>();

	// Row builders found once per traits type.
	MethodInfo m_SetDataMethod = null;
	MethodInfo m_SetDataLangMethod = null;
	bool m_bRowBuilderFound = false;

	public BaseTraits()
	{
	}

	/// <summary>
	/// Replaces the rows with the table file's rows. A missing file leaves the table empty and is
	/// logged; a row whose setData throws is logged with its line number and skipped.
	/// </summary>
	public List<T> LoadFile(string fileName)
	{
		m_List.Clear();

		List<string[]> rows = ReadRows(fileName);
		if (rows == null)
		{
			Debug.LogError("Not Found Table : " + fileName);
			return m_List;
		}

		FindRowBuilder();

		// Table cells write decimals with a dot, so rows are read in the invariant culture
		// whatever the device's own.
		CultureInfo culture = Thread.CurrentThread.CurrentCulture;
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		for (int i = 0; i < rows.Count; ++i)
		{
			try
			{
				T row = MakeRow(rows[i]);
				if (row != null)
				{
					m_List.Add(row);
				}
			}
			catch (Exception e)
			{
				Debug.LogError("Table Row Error : " + fileName + " row " + (i + 1) + " : " + InnerMessage(e));
			}
		}
		Thread.CurrentThread.CurrentCulture = culture;

		return m_List;
	}

	/// <summary>
	/// Merges a language file into the loaded rows through the subclass's setData_Lang. Returns
	/// false when there is no such file (the base text stays) or no setData_Lang.
	/// </summary>
	public bool LoadLangFile(string fileName)
	{
		FindRowBuilder();
		if (m_SetDataLangMethod == null)
		{
			return false;
		}

		List<string[]> rows = ReadRows(fileName);
		if (rows == null)
		{
			return false;
		}

		for (int i = 0; i < rows.Count; ++i)
		{
			try
			{
				m_SetDataLangMethod.Invoke(this, new object[] { m_List, rows[i] });
			}
			catch (Exception e)
			{
				Debug.LogError("Table Row Error : " + fileName + " row " + (i + 1) + " : " + InnerMessage(e));
			}
		}
		return true;
	}

	/// <summary>
	/// The text of a Resources text asset, or null when there is none.
	/// </summary>
	public static string ReadText(string fileName)
	{
		TextAsset textAsset = Resources.Load(fileName, typeof(TextAsset)) as TextAsset;
		if (textAsset == null)
		{
			return null;
		}
		return textAsset.text;
	}

	/// <summary>
	/// Splits a table file into rows of cells, without the header line. Null when there is no file.
	/// </summary>
	public static List<string[]> ReadRows(string fileName)
	{
		string text = ReadText(fileName);
		if (text == null)
		{
			return null;
		}

		List<string[]> rows = new List<string[]>();
		string[] lines = text.Split('\n');
		for (int i = 1; i < lines.Length; ++i)
		{
			string line = lines[i].TrimEnd('\r');
			if (line.Trim().Length == 0)
			{
				continue;
			}
			rows.Add(line.Split(','));
		}
		return rows;
	}

	T MakeRow(string[] cells)
	{
		if (m_SetDataMethod != null)
		{
			return (T)m_SetDataMethod.Invoke(this, new object[] { cells });
		}

		// No traits subclass: the row class builds itself.
		object row = Activator.CreateInstance(typeof(T));
		MethodInfo rowSetData = typeof(T).GetMethod("setData", BindingFlags.Public | BindingFlags.Instance, null, new Type[] { typeof(string[]) }, null);
		return (T)rowSetData.Invoke(row, new object[] { cells });
	}

	void FindRowBuilder()
	{
		if (m_bRowBuilderFound)
		{
			return;
		}
		m_bRowBuilderFound = true;

		Type traitsType = GetType();
		if (traitsType == typeof(BaseTraits<T>))
		{
			return;
		}

		m_SetDataMethod = traitsType.GetMethod("setData", BindingFlags.Public | BindingFlags.Instance, null, new Type[] { typeof(string[]) }, null);

		MethodInfo langMethod = traitsType.GetMethod("setData_Lang", BindingFlags.Public | BindingFlags.Instance);
		if (langMethod != null && langMethod.IsGenericMethodDefinition)
		{
			m_SetDataLangMethod = langMethod.MakeGenericMethod(typeof(T));
		}
	}

	static string InnerMessage(Exception e)
	{
		if (e is TargetInvocationException && e.InnerException != null)
		{
			return e.InnerException.Message;
		}
		return e.Message;
	}
}
