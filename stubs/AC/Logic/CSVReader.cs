// Plain stand-in for the Adventure Creator toolkit: CSVReader.
using System.Collections.Generic;
using System.Text;

namespace AC
{
	public static class CSVReader
	{
		// Parses CSV text (quoted cells may hold commas, line breaks and "" quotes) into a grid indexed [column, row].
		public static string[,] SplitCsvGrid (string csvText)
		{
			List<List<string>> rows = new List<List<string>> ();
			List<string> row = new List<string> ();
			StringBuilder cell = new StringBuilder ();
			bool quoted = false;
			for (int i = 0; i < csvText.Length; i++)
			{
				char c = csvText[i];
				if (quoted)
				{
					if (c != '"') cell.Append (c);
					else if (i + 1 < csvText.Length && csvText[i + 1] == '"') cell.Append (csvText[++i]);
					else quoted = false;
				}
				else if (c == '"') quoted = true;
				else if (c == ',')
				{
					row.Add (cell.ToString ());
					cell.Clear ();
				}
				else if (c == '\n' || c == '\r')
				{
					if (c == '\r' && i + 1 < csvText.Length && csvText[i + 1] == '\n') i++;
					row.Add (cell.ToString ());
					cell.Clear ();
					rows.Add (row);
					row = new List<string> ();
				}
				else cell.Append (c);
			}
			if (cell.Length > 0 || row.Count > 0)
			{
				row.Add (cell.ToString ());
				rows.Add (row);
			}
			int columns = 0;
			foreach (List<string> r in rows) columns = System.Math.Max (columns, r.Count);
			string[,] grid = new string[columns, rows.Count];
			for (int y = 0; y < rows.Count; y++)
			{
				for (int x = 0; x < rows[y].Count; x++) grid[x, y] = rows[y][x];
			}
			return grid;
		}
	}
}
