/*
 * Parses CSV text into a grid indexed [column, row]. SplitCsvGrid cuts the text at newlines,
 * strips a trailing \r from each line and lets SplitCsvLine cut the cells. It sizes the grid to
 * the widest row, so cells that a shorter row lacks stay null.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

// Splits CSV text into a grid read as grid[column, row]; row 0 is the first line.
public class CSVReader
{
	public static string[,] SplitCsvGrid(string csvText)
	{
		List<string> lines = new List<string>(csvText.Split('\n'));
		// Only one final empty line is dropped, so "a,b\n" yields one row.
		if (lines.Count > 0 && lines[lines.Count - 1].Length == 0)
			lines.RemoveAt(lines.Count - 1);

		List<List<string>> rows = new List<List<string>>();
		int width = 0;
		foreach (string line in lines)
		{
			List<string> row = SplitCsvLine(line.TrimEnd('\r'));
			rows.Add(row);
			if (row.Count > width)
				width = row.Count;
		}

		string[,] grid = new string[width, rows.Count];
		for (int y = 0; y < rows.Count; y++)
		{
			for (int x = 0; x < rows[y].Count; x++)
			{
				grid[x, y] = rows[y][x];
			}
		}
		return grid;
	}

	// An empty line has no cells; quoted cells may hold commas and doubled quotes.
	static List<string> SplitCsvLine(string line)
	{
		List<string> cells = new List<string>();
		if (line.Length == 0)
			return cells;

		StringBuilder cell = new StringBuilder();
		bool quoted = false;
		// A quote turns quoted mode on or off, and inside it a doubled quote adds one quote, so
		// "a,""b""" reads as the single cell a,"b".
		for (int i = 0; i < line.Length; i++)
		{
			char c = line[i];
			if (quoted)
			{
				if (c == '"' && i + 1 < line.Length && line[i + 1] == '"')
				{
					cell.Append('"');
					i++;
				}
				else if (c == '"')
					quoted = false;
				else
					cell.Append(c);
			}
			else if (c == '"')
				quoted = true;
			else if (c == ',')
			{
				cells.Add(cell.ToString());
				cell.Clear();
			}
			else
				cell.Append(c);
		}
		// The last cell is added after the loop, so "a," gives the two cells "a" and "".
		cells.Add(cell.ToString());
		return cells;
	}

	public static void DebugOutputGrid(string[,] grid)
	{
		StringBuilder text = new StringBuilder();
		for (int y = 0; y < grid.GetLength(1); y++)
		{
			for (int x = 0; x < grid.GetLength(0); x++)
			{
				text.Append(grid[x, y]);
				text.Append('|');
			}
			text.Append('\n');
		}
		Debug.Log(text.ToString());
	}
}
