/*
 * Turns a list of objects into a DataTable named after the element type, with one column per
 * property and one row per item, reading values through TypeDescriptor property descriptors.
 */
using System.ComponentModel;
using System.Data;

namespace DALLALIN.RMS.Common;

    public static class ListExtend
    {
        /// <summary>
        /// 集合转换为dataTable
        /// </summary>
        public static DataTable ToDataTable<T>(this List<T> list) where T : class, new()
        {
            // 通过反射获取T的类型
            var type = typeof(T);
            var properties = TypeDescriptor.GetProperties(type);
            var dataTable = new DataTable(type.Name);
            // 添加列
            for (var i = 0; i < properties.Count; i++)
            {
                var pro = properties[i];
                // Nullable property types are unwrapped because a DataColumn cannot have type
                // Nullable<T>, so an int? property becomes an int column.
                dataTable.Columns.Add(pro.Name, Nullable.GetUnderlyingType(pro.PropertyType) ?? pro.PropertyType);
            }

            //添加行
            var model = new object[properties.Count];
            foreach (var item in list)
            {
                for (var i = 0; i < model.Length; i++)
                {
                    model[i] = properties[i].GetValue(item);
                }
                // The same buffer is reused for every item; Rows.Add copies its values into the
                // new row, so overwriting it on the next pass leaves earlier rows unchanged.
                dataTable.Rows.Add(model);
            }

            return dataTable;
        }
    }
