/*
 * Defines a contract for building an array of grid columns from a given Type, together with a
 * read-only DataGridView property.
 */
using System;
using System.Windows.Forms;

namespace GALBEVIA.Common.Attributes
{
    public interface IColumnCreator
    {
        DataGridViewColumn[] CreateColumns(Type typeToCreateColumnsFrom);

        DataGridView DataGridView
        {
            get;
        }
    }
}
