// Stand-in for GoogleFu's GoogleFuComponentBase: on Awake a table fills itself from its sheet,
// Resources/GoogleFu/<Table>.csv (a header line, then one line a row: the row id, then the row's
// cells), adding the rows in the order of its rowIds enum.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace GoogleFu
{
	public abstract class GoogleFuComponentBase : MonoBehaviour
	{
		public abstract void AddRowGeneric(List<string> input);

		public abstract void Clear();

		void Awake()
		{
			string table = GetType().Name;
			TextAsset sheet = Resources.Load("GoogleFu/" + table, typeof(TextAsset)) as TextAsset;
			if (sheet == null) {
				Debug.LogError("GoogleFu: the sheet of " + table + " (Resources/GoogleFu/" + table + ".csv) is missing");
				return;
			}
			List<List<string>> lines = ReadCsv(sheet.text);
			Dictionary<string, List<string>> rows = new Dictionary<string, List<string>>();
			for (int i = 1; i < lines.Count; i++) {
				rows[lines[i][0]] = lines[i].GetRange(1, lines[i].Count - 1);
			}
			Clear();
			foreach (string rowId in Enum.GetNames(GetType().GetNestedType("rowIds"))) {
				List<string> cells;
				if (rows.TryGetValue(rowId, out cells)) {
					AddRowGeneric(cells);
				} else {
					Debug.LogError("GoogleFu: the sheet of " + table + " has no row " + rowId);
				}
			}
		}

		// Cells are separated by commas; a quoted cell may hold commas, line breaks and doubled
		// quotes. Blank lines are skipped.
		static List<List<string>> ReadCsv(string text)
		{
			List<List<string>> lines = new List<List<string>>();
			List<string> line = new List<string>();
			StringBuilder cell = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < text.Length; i++) {
				char c = text[i];
				if (quoted) {
					if (c != '"') {
						cell.Append(c);
					} else if (i + 1 < text.Length && text[i + 1] == '"') {
						cell.Append('"');
						i++;
					} else {
						quoted = false;
					}
				} else if (c == '"') {
					quoted = true;
				} else if (c == ',') {
					line.Add(cell.ToString());
					cell.Clear();
				} else if (c == '\n' || c == '\r') {
					if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') {
						i++;
					}
					EndLine(lines, line, cell);
					line = new List<string>();
				} else {
					cell.Append(c);
				}
			}
			EndLine(lines, line, cell);
			return lines;
		}

		static void EndLine(List<List<string>> lines, List<string> line, StringBuilder cell)
		{
			line.Add(cell.ToString());
			cell.Clear();
			if (line.Count > 1 || line[0] != "") {
				lines.Add(line);
			}
		}
	}
}
