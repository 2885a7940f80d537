using System;
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;

namespace Oblatia.AdminTools.Plugins.Excel;

/// <summary>
///   Класс надстройки Excel для добавления данных в рабочую книгу
/// </summary>
public class ExcelOp
{
	#region Const

	private const Int32 WorkSheetNameLenMax = 31;

	#endregion

	#region Publics

	/// <summary>
	///   Добавить таблицу
	/// </summary>
	/// <param name="ws">Лист Excel</param>
	/// <param name="dt">Таблица</param>
	/// <param name="rowOffset">Смещение по строкам</param>
	/// <param name="colOffset">Смещение по колонкам</param>
	/// <param name="stateFl">добавить столбец "состояние"</param>
	/// <param name="stateLeftFl">состояние слева</param>
	public static void AddTable(
		IXLWorksheet ws, DtTable dt, ref int rowOffset, Int32 colOffset, bool stateFl = false, bool stateLeftFl = false)
	{
		// An empty table gets one blank row, so the inserted table still has a data row under its
		// header. That row is counted when rowOffset advances.
		if (dt.Dt.Rows.Count == 0) dt.Dt.Rows.Add();
		// A fresh tag is set before the caption is drawn, so AddTableCaption records this table's
		// columns in it.
		dt.Tag = new TableAddData();

		if (dt.Caption != "") AddTableCaption(ws, dt, ref rowOffset, colOffset, stateFl, stateLeftFl);

		IXLTable table = ws.Cell(rowOffset, 1 + colOffset).InsertTable(dt.Dt);
		if (table != null && dt.Theme != null && dt.Theme.XLTheme != XLTableTheme.None)
			table.Theme = dt.Theme.XLTheme;
		// The header goes on row rowOffset and data fills the next Rows.Count rows. Together with
		// the +1 below, this leaves rowOffset on the first row under the table, with no blank gap.
		rowOffset += dt.Dt.Rows.Count;

		rowOffset += 1;
	}

	/// <summary>
	///   Добавить заголовок таблицы
	/// </summary>
	/// <param name="ws">Лист Excel</param>
	/// <param name="dt">Таблица</param>
	/// <param name="rowOffset">Смещение по строкам</param>
	/// <param name="colOffset">Смещение по колонкам</param>
	/// <param name="stateFl">добавить столбец "состояние"</param>
	/// <param name="stateLeftFl">состояние слева</param>
	public static void AddTableCaption(
		IXLWorksheet ws, DtTable dt, ref int rowOffset, Int32 colOffset, bool stateFl = false, bool stateLeftFl = false)
	{
		Int32 x = 0;
		// When the state column is on the right, the merged caption starts one column later. For
		// example, with colOffset 2 and 3 columns, the merge spans columns 4..5.
		if (stateFl && !stateLeftFl) x = 1;
		IXLRange r1 = ws.Range(rowOffset, 1 + colOffset + x, rowOffset, dt.Dt.Columns.Count + colOffset).Merge();
		r1.Value = dt.Caption;

		Int32 x1 = 1;
		// When the state column is on the left and colOffset is nonzero, the border range starts
		// one column left of the table to frame that column too.
		if (stateFl && stateLeftFl && colOffset != 0) x1 = 0;
		IXLRange r = ws.Range(rowOffset, x1 + colOffset, rowOffset, dt.Dt.Columns.Count + colOffset);
		IXLStyle st = r1.Style;
		st.Font.Bold = true;
		st.Font.FontColor = XLColor.CoolBlack;
		// Theme is dereferenced here without a null check, so a caption needs dt.Theme to be set.
		st.Fill.BackgroundColor = dt.Theme.CaptionBackgroundColor;
		r.Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
		st.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;

		if (dt.Tag is TableAddData tag)
		{
			tag.StartColumn = 1 + colOffset;
			tag.EndColumn   = dt.Dt.Columns.Count + colOffset;
		}

		rowOffset += 1;
	}

	/// <summary>
	///   Добавить смысловой заголовок
	/// </summary>
	/// <param name="ws">Лист Excel</param>
	/// <param name="caption">Строка заголовка</param>
	/// <param name="rowOffset">Смещение по строкам</param>
	/// <param name="colOffset">Смещение по колонкам</param>
	/// <param name="stateFl">добавить столбец "состояние"</param>
	public static void AddImportantSingleCaption(IXLWorksheet ws, string caption,
		ref int rowOffset, Int32 colOffset, bool stateFl = false)
	{
		if (ws == null) return;

		Int32 x = 0;
		if (stateFl) x = 1;
		// The heading always spans a fixed 10 columns after colOffset, whatever the table width.
		IXLRange r1 = ws.Range(rowOffset, 1 + colOffset + x, rowOffset, 10 + colOffset).Merge();
		r1.Value = caption;
		IXLRange r = ws.Range(rowOffset, 1 + colOffset, rowOffset, 10 + colOffset);
		IXLStyle st = r1.Style;
		st.Font.Bold = true;
		st.Font.FontColor = XLColor.CoolBlack;
		st.Fill.BackgroundColor = XLColor.LightBlue;
		r.Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
		st.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
		rowOffset += 1;
	}

	/// <summary>
	///   Корректировать имя страницы в рабочей книге, исключить повторения имен
	/// </summary>
	/// <param name="workBook">Рабочая книга</param>
	/// <param name="cap">Начальное значение имени</param>
	/// <returns>Имя листа</returns>
	public static string MakeUnequeWorkSheetCaption(XLWorkbook workBook, string cap)
	{
		Int32 x = 0;
		string s = cap;
		for (Int32 i = 1; i <= workBook.Worksheets.Count; i++)
			if (s == workBook.Worksheet(i).Name)
			{
				string ss = " (" + ++x + ")";
				// если слишком длинное нью, прижмет
				if (cap.Length + ss.Length > WorkSheetNameLenMax) cap = cap.Substring(0, 30 - ss.Length);
				s = cap + ss;
				// Resetting to 0 restarts the scan from sheet 1 after the loop increments. The new
				// suffixed name must be checked against every sheet, including ones already
				// passed. For example, with "Data" and "Data (1)" present, "Data" becomes "Data
				// (2)".
				i = 0;
			}

		return s;
	}

	/// <summary>
	///   Корректировать строку для имени страницы и любой другой, запрещаем символы /\:[]'*?"
	/// </summary>
	/// <param name="s">строка</param>
	/// <param name="lenMax">Максимальная допустимая длина строки</param>
	/// <returns>Скорректированная строка s</returns>
	public static string CorrectString(string s, Int32 lenMax = 31)
	{
		List<char> list = [];
		Int32 ss = s.Length;
		// Truncation happens before characters are dropped, so the result can be shorter than
		// lenMax.
		if (ss > lenMax) ss = lenMax;

		for (Int32 i = 0; i < ss; i++)
			if (s[i] == '/' || s[i] == '\\')
				list.Add('-');
			else if (s[i] == ':' || s[i] == '[' || s[i] == ']' || s[i] == '\'')
				list.Add(' ');
			else if (s[i] == '?' || s[i] == '*' || s[i] == '"') { } else
				list.Add(s[i]);

		return new string(list.ToArray());
	}

	/// <summary>
	///   Корректировать строку для записи в ячейку,
	/// </summary>
	/// <param name="s">строка</param>
	/// <returns>Скорректированная строка s</returns>
	public static string CorrectCellString(string s)
	{
		s = s.Replace("\t", "   ");
		return s;
	}

	/// <summary>
	///   Получить подпись листа рабочей книги с учетом ограничений имен работ и угикальности
	/// </summary>
	/// <param name="workBook">Рабочая книга</param>
	/// <param name="cap">Исходный текст подписи</param>
	/// <returns>Скорректированная подпись</returns>
	public static string WorksheetCaptionGet(XLWorkbook workBook, string cap)
	{
		// Forbidden characters and length are handled first, so uniqueness is checked against the
		// final cleaned name.
		string correctedCaption = CorrectString(cap, WorkSheetNameLenMax);
		return MakeUnequeWorkSheetCaption(workBook, correctedCaption);
	}

	#endregion

	#region Nested type: TableAddData

	public class TableAddData
	{
		/// <summary>
		///   начальный столбец (не считая отступа)
		/// </summary>
		public Int32 StartColumn;

		/// <summary>
		///   конечный столбец (не считая отступа
		/// </summary>
		public Int32 EndColumn;
	}

	#endregion
}
