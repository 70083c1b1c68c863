/*
 * Filters records by loading them into a temporary DataTable and running the where clause through
 * DataTable.Select. Columns are the readable, non-indexed public properties of the first record's
 * type whose type, after unwrapping Nullable and enums, is primitive, string, decimal, DateTime,
 * Guid or TimeSpan. An extra int column holds each record's list position, so the selected rows
 * map back to the original objects and can be sorted into their input order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using EnterpriseFramework.BaseArchitect.DDD.Common.BaseEntity;

namespace Common
{
    /// <summary>
    /// Filters records by a Criteria where clause ("Key = 5 And Name like '*ab*'", "Key != 3 OR
    /// ..."), read as a DataTable expression over the records' simple public properties.
    /// </summary>
    public class FilterObject
    {
        /// <summary>
        /// Holds each record's position in _items; rows are sorted by it and read back through it.
        /// </summary>
        private const string IndexColumn = "__FilterObject_Index__";
        private readonly List<IEntityKey> _items;
        private readonly string _whereClause;

        public FilterObject(IEnumerable<IEntityKey> items, string whereClause)
        {
            // Copied to a list once so positions stay fixed between building the table and mapping
            // rows back.
            _items = items.ToList();
            _whereClause = whereClause;
        }

        /// <summary>
        /// The records that meet the clause, in their first order.
        /// </summary>
        public IEnumerable<IEntityKey> FilterItems
        {
            get
            {
                // An empty list returns at once, before the clause is parsed.
                if (_items.Count == 0)
                    return _items;
                // Columns come from the first record's type only; each other record must have the
                // same properties for GetValue to read them.
                var properties = _items[0].GetType().GetProperties()
                    .Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && IsSimple(ColumnType(p.PropertyType)))
                    .ToList();
                var table = new DataTable();
                table.Columns.Add(IndexColumn, typeof(int));
                foreach (var property in properties)
                    table.Columns.Add(property.Name, ColumnType(property.PropertyType));
                for (int i = 0; i < _items.Count; i++)
                {
                    var row = table.NewRow();
                    row[IndexColumn] = i;
                    foreach (var property in properties)
                    {
                        var value = property.GetValue(_items[i], null);
                        // Null becomes DBNull; an enum is stored as its underlying number, so a
                        // clause compares "Status = 2" numerically.
                        row[property.Name] = value == null ? DBNull.Value : Convert.ChangeType(value, ColumnType(property.PropertyType));
                    }
                    table.Rows.Add(row);
                }
                // Criteria writes "!=", which a DataTable expression spells "<>".
                return table.Select(_whereClause.Replace("!=", "<>"), IndexColumn)
                    .Select(r => _items[(int)r[IndexColumn]])
                    .ToList();
            }
        }

        private static Type ColumnType(Type type)
        {
            // int? becomes int; an enum with an underlying byte becomes byte.
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsEnum ? Enum.GetUnderlyingType(type) : type;
        }

        private static bool IsSimple(Type type)
        {
            return type.IsPrimitive || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(Guid) || type == typeof(TimeSpan);
        }
    }
}
