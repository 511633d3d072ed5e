/*
 * Marks a property or field with the grid column wanted for it: the kind of column, its name,
 * header text, display position and visibility. Only the kind is required, and the constructor
 * defaults the rest. Each value can be changed later through its settable property. The attribute
 * can appear at most once on a member and is not inherited.
 */
using System;

namespace GALBEVIA.Common.Attributes
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    public class MeldanoColumnAttribute : Attribute
    {
        private string _name;
        private string _headerText;
        private ColumnType _columnType;
        private int _displayIndex;
        private bool _visible;

        /// <summary>
        /// Named arguments can set just some values. For example, passing
        /// ColumnType.DataGridViewCheckBoxColumn with header: "Done" leaves the name empty, visible
        /// true and the index 0.
        /// </summary>
        public MeldanoColumnAttribute(
            ColumnType type,
            string name = "",
            string header = "",
            bool visible = true,
            int index = 0)
        {
            _name = name;
            _headerText = header;
            _columnType = type;
            _displayIndex = index;
            _visible = visible;
        }

        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
            }
        }

        public string HeaderText
        {
            get
            {
                return _headerText;
            }

            set
            {
                _headerText = value;
            }
        }

        public ColumnType ColumnTypeEnum
        {
            get
            {
                return _columnType;
            }

            set
            {
                _columnType = value;
            }
        }

        /// <summary>
        /// This defaults to 0, so every member that sets no index shares position 0.
        /// </summary>
        public int DisplayIndex
        {
            get
            {
                return _displayIndex;
            }

            set
            {
                _displayIndex = value;
            }
        }

        public bool Visible
        {
            get
            {
                return _visible;
            }

            set
            {
                _visible = value;
            }
        }
    }
}
