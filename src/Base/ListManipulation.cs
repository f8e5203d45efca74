/*
 * Sorts and filters lists of any type by a property named at run time, read through reflection on
 * each item's own type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Base
{
    public class ListManipulation
    {
        public ListManipulation()
        { }

        /// <summary>
        /// GetProperty returns null for an unknown name, so a missing property ends in a
        /// NullReferenceException.
        /// </summary>
        public object GetDynamicSortProperty(object item, string propName)
        {

            return item.GetType().GetProperty(propName).GetValue(item, null);
        }

        /// <summary>
        /// Only the exact strings "Ascending" and "Descending" sort; anything else returns an empty
        /// list, not the input. Keys are compared as boxed objects, so the property type must be
        /// comparable.
        /// </summary>
        public List<T> Sort_List<T>(String sortDirection, String sortExpression, List<T> data)
        {
            List<T> sortedCustomers = new List<T>();
            if (sortDirection == "Ascending")
            {
                sortedCustomers = (from n in data
                                   orderby GetDynamicSortProperty(n, sortExpression)
                                   select n).ToList();
            }
            else if (sortDirection == "Descending")
            {
                sortedCustomers = (from n in data
                                   orderby GetDynamicSortProperty(n, sortExpression) descending
                                   select n).ToList();
            }
            return sortedCustomers;
        }

        /// <summary>
        /// Keeps items whose property equals filterValue converted to the property's type. Strings
        /// compare exactly, and numbers are parsed for each item, so a bad number throws.
        /// Properties of other types never match.
        /// </summary>
        public List<T> Filter<T>(List<T> collection, string property, string filterValue)
        {
            List<T> result = new List<T>();
            foreach (var item in collection)
            {
                System.Reflection.PropertyInfo propertyInfo = item.GetType().GetProperty(property, BindingFlags.Public | BindingFlags.Instance);
                if (propertyInfo == null)
                {
                    throw new NotSupportedException("property given does not exists");
                }

                {
                    if (propertyInfo.PropertyType == typeof(string))
                    {
                        if ((string)propertyInfo.GetValue(item, null) == filterValue)
                        {
                            result.Add(item);
                        }

                        continue;
                    }

                    if (propertyInfo.PropertyType == typeof(double))
                    {
                        if ((double)propertyInfo.GetValue(item, null) == double.Parse(filterValue))
                        {
                            result.Add(item);
                        }

                        continue;
                    }

                    if (propertyInfo.PropertyType == typeof(int))
                    {
                        if ((int)propertyInfo.GetValue(item, null) == int.Parse(filterValue))
                        {
                            result.Add(item);
                        }
                        continue;
                    }
                    if (propertyInfo.PropertyType == typeof(bool))
                    {
                        // Only "1" means true, so filterValue "true" keeps the items whose value
                        // is false.
                        if ((bool)propertyInfo.GetValue(item, null) == (filterValue == "1"))
                        {
                            result.Add(item);
                        }
                        continue;
                    }




                }


            }
            return result;
        }



    }
}
