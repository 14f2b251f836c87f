/*
 * Holds up to fifteen single objects and fifteen lists in numbered properties, reached by
 * zero-based index through reflection on the names ObjectN and ListN. Set sends a value to an
 * object or list slot depending on whether it implements IList, either at a given index or at the
 * next position of a separate running counter for each kind. Each store appends a
 * GenericObjectTypeMapper entry with the property name and a type name. AddObjectToList uses those
 * entries to find a list slot by element type name, and Get reads a slot back by index.
 */
using System.Linq;
using System.Collections.Generic;
using SolmeVik.FENVOTRO.Utils;

namespace SolmeVik.FENVOTRO.Common
{
    public class GenericObjectSet
    {
        public static int MAX_VALUE { get; internal set; }

        /// <summary>
        /// Next zero-based slot for Set(object) with a non-list value. Each such call uses it and
        /// then advances it, and explicit-index calls never move it, so mixing the two can
        /// overwrite an earlier slot.
        /// </summary>
        private int counter = 0;
        private int listCounter = 0;
        public List<GenericObjectTypeMapper> GenericObjectTypeMapper { get; set; }

        public List<object> List1 { get; set; }
        public List<object> List2 { get; set; }
        public List<object> List3 { get; set; }
        public List<object> List4 { get; set; }
        public List<object> List5 { get; set; }
        public List<object> List6 { get; set; }
        public List<object> List7 { get; set; }
        public List<object> List8 { get; set; }
        public List<object> List9 { get; set; }
        public List<object> List10 { get; set; }
        public List<object> List11 { get; set; }
        public List<object> List12 { get; set; }
        public List<object> List13 { get; set; }
        public List<object> List14 { get; set; }
        public List<object> List15 { get; set; }

        public object Object1 { get; set; }
        public object Object2 { get; set; }
        public object Object3 { get; set; }
        public object Object4 { get; set; }
        public object Object5 { get; set; }
        public object Object6 { get; set; }
        public object Object7 { get; set; }
        public object Object8 { get; set; }
        public object Object9 { get; set; }
        public object Object10 { get; set; }
        public object Object11 { get; set; }
        public object Object12 { get; set; }
        public object Object13 { get; set; }
        public object Object14 { get; set; }
        public object Object15 { get; set; }

        static GenericObjectSet()
        {
            MAX_VALUE = 20;
        }

        public GenericObjectSet()
        {
            counter = 0;
            listCounter = 0;

            GenericObjectTypeMapper = new List<GenericObjectTypeMapper>();
        }

        /// <summary>
        /// Use this method to set both object and list. Initially default counter and listCounter will be 0.
        /// </summary>
        public void Set(object value)
        {
            // A null value is not IList, so it goes to SetObject, which stores it; AddMapper then
            // throws NullReferenceException on it.
            if (!(value is System.Collections.IList))
            {
                SetObject(counter++, value);
            }
            else
            {
                // Because value is typed object, this binds to SetList(int, object), which copies
                // the items into a new List<object>; the first list goes to List1 and the second
                // to List2.
                SetList(listCounter++, value);
            }
        }

        /// <summary>
        /// Use this method to set both object and list by specifying the index.
        /// </summary>
        public void Set(int index, object value)
        {
            if (!(value is System.Collections.IList))
            {
                SetObject(index, value);
            }
            else
            {
                SetList(index, value);
            }
        }

        public void AddObjectToList(string typeName, object value)
        {
            // Takes the first mapper whose TypeName matches. For lists this is the element type
            // name, so a List<string> slot registers "String". With no match, nothing is added.
            var mapper = this.GenericObjectTypeMapper.Where(a => a.TypeName == typeName).FirstOrDefault();
            if (mapper != null)
            {
                (ReflectionUtils.GetPropertyValue(this, mapper.PropertyName) as List<object>).Add(value);
            }
        }

        public void SetObject(int index, object obj)
        {
            // Property names are one-based, so index 0 selects Object1. GetProperty returns null
            // for names such as Object16 or Object0, so an index above 14 or below 0 throws
            // NullReferenceException.
            index = index + 1;
            var propertyName = string.Format("Object{0}", index);
            GetType().GetProperty(propertyName).SetValue(this, obj, null);
            AddMapper(propertyName, obj);
        }

        /// <summary>
        /// Copies the items into a new List&lt;object&gt;. A call with a List&lt;object&gt;
        /// argument binds to the non-generic overload below instead.
        /// </summary>
        public void SetList<T>(int index, List<T> list)
        {
            index = index + 1;
            var propertyName = string.Format("List{0}", index);
            List<object> newList = null;
            if (list != null)
                newList = list.Cast<object>().ToList();

            GetType().GetProperty(propertyName).SetValue(this, newList, null);
            AddMapper(propertyName, list);
        }

        public void SetList(int index, object list)
        {
            var propertyName = string.Format("List{0}", ++index);
            var l = ((System.Collections.IEnumerable)list).Cast<object>().ToList();
            GetType().GetProperty(propertyName).SetValue(this, l, null);
            AddMapper(propertyName, list);
        }

        /// <summary>
        /// Stores the caller's list itself, not a copy, so later changes to it show in the slot.
        /// </summary>
        public void SetList(int index, List<object> list)
        {
            index = index + 1;
            var propertyName = string.Format("List{0}", index);
            GetType().GetProperty(propertyName).SetValue(this, list, null);
            AddMapper(propertyName, list);
        }

        /// <summary>
        /// Uses the same zero-based index as the setters. An unset slot returns null, and isList
        /// must match the kind of slot that was written.
        /// </summary>
        public object Get(int index, bool isList = false)
        {
            index = index + 1;
            if (isList)
            {
                var propertyName = string.Format("List{0}", index);
                var list = GetType().GetProperty(propertyName).GetValue(this);
                return list;
            }

            var property = string.Format("Object{0}", index);
            var obj = GetType().GetProperty(property).GetValue(this);
            return obj;
        }

        /// <summary>
        /// Always appends, even for a slot already mapped, so AddObjectToList finds the earliest
        /// entry. IsList follows whether the runtime type is generic, not which slot was used: an
        /// int[] stored as a list gets IsList false and TypeName "Int32[]".
        /// </summary>
        public void AddMapper(string propertyName, object obj)
        {
            this.GenericObjectTypeMapper.Add(new GenericObjectTypeMapper()
            {
                IsList = obj.GetType().IsGenericType,
                PropertyName = propertyName,
                TypeName = obj.GetType().IsGenericType ? obj.GetType().GetGenericArguments()[0].Name : obj.GetType().Name
            });
        }
    }

    /// <summary>
    /// One entry per store, naming the property written and the type name that AddObjectToList
    /// matches against.
    /// </summary>
    public class GenericObjectTypeMapper
    {
        public bool IsList { get; set; }
        public string TypeName { get; set; }
        public string PropertyName { get; set; }
    }
}
