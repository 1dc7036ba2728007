using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
namespace Library
{
    /// <summary>
    /// Numbers the lines of a detail grid: the next number is one more than the highest number in
    /// the queue column, written with at least four digits ("0001", "0002", ...).
    /// </summary>
    public class GenerateSortID
    {
        public string Generate(GridView view, GridColumn queueColumn)
        {
            int max = 0;
            for (int i = 0; i < view.RowCount; i++)
            {
                int value;
                if (int.TryParse(Common.ConvertEx.ToString(view.GetRowCellValue(i, queueColumn)), out value) && value > max)
                    max = value;
            }
            return (max + 1).ToString("0000");
        }
    }
}
