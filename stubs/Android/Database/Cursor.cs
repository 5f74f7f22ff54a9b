// Stand-in for Mono.Android's Android.Database: the cursor a content resolver's query returns, and
// MatrixCursor, a cursor over rows held in memory (as a content provider builds one).
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Database
{
	public interface ICursor : IJavaObject
	{
		bool MoveToNext();

		long GetLong(int columnIndex);

		string GetString(int columnIndex);
	}

	public class MatrixCursor : Java.Lang.Object, ICursor
	{
		private readonly List<object[]> mRows = new List<object[]>();
		private readonly int mColumnCount;
		private int mPosition = -1;

		public MatrixCursor(string[] columnNames)
		{
			mColumnCount = columnNames.Length;
		}

		public virtual void AddRow(IEnumerable columnValues)
		{
			var row = new List<object>();
			foreach (object value in columnValues)
			{
				row.Add(value);
			}
			if (row.Count != mColumnCount)
			{
				throw new Java.Lang.IllegalArgumentException("columnValues.length = " + row.Count + ", columnNames.length = " + mColumnCount);
			}
			mRows.Add(row.ToArray());
		}

		public bool MoveToNext()
		{
			mPosition = Math.Min(mPosition + 1, mRows.Count);
			return mPosition < mRows.Count;
		}

		public long GetLong(int columnIndex) => Convert.ToInt64(mRows[mPosition][columnIndex]);

		public string GetString(int columnIndex) => mRows[mPosition][columnIndex]?.ToString();
	}
}
