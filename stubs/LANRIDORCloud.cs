// Stand-in for the cloud sheets: a document is a folder under LANRIDOR_CLOUD_DIR (else the shipped
// Cloud/), a sheet a tab-separated file in it whose header names the columns.
using System;
using System.IO;
using System.Linq;

public static class LANRIDORCloud
{
	public static string Root => Environment.GetEnvironmentVariable("LANRIDOR_CLOUD_DIR") ?? Path.Combine(AppContext.BaseDirectory, "Cloud");

	public static T[] ReadSheet<T>(string documentId, string sheetName) where T : new()
	{
		var rows = File.ReadAllLines(Path.Combine(Root, documentId, sheetName + ".tsv")).Where(l => l.Length > 0).Select(l => l.Split('\t')).ToArray();
		return rows.Skip(1).Select(cells =>
		{
			var row = new T();
			for (var i = 0; i < cells.Length; i++)
				if (typeof(T).GetField(rows[0][i]) is { } f) f.SetValue(row, Convert.ChangeType(cells[i], f.FieldType));
			return row;
		}).ToArray();
	}
}
