/*
 * Lists the kinds of grid column that a MeldanoColumnAttribute can ask for through its
 * ColumnTypeEnum property.
 */
namespace GALBEVIA.Common.Attributes
{
    public enum ColumnType
    {
        /// <summary>
        /// This is the first member, so it has value 0 and is what default(ColumnType) gives.
        /// </summary>
        DataGridViewTextBoxColumn,
        DataGridViewButtonColumn,
        DataGridViewCheckBoxColumn,
        DataGridViewComboBoxColumn,
        DataGridViewImageColumn,
        DataGridViewLinkColumn,
        DataGridViewCalendarColumn,
        DataGridViewFileColumn,
        DataGridViewNodeColumn,
        DataGridViewNumericUpDownColumn,
        DataGridViewTextAndImageColumn
    }


}
