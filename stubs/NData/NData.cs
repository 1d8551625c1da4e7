// Stand-in for NData (namespace EZData): contexts, properties, item collections, the schema/binding marks.
using System;
using System.Collections.Generic;

namespace EZData
{
    public class Context
    {
    }

    public class Property<T>
    {
        T mValue;

        public T GetValue()
        {
            return mValue;
        }

        public void SetValue(T value)
        {
            // This only stores the value; NData's Property also notifies bound views.
            mValue = value;
        }
    }

    public class Collection<T> where T : Context
    {
        readonly List<T> items = new List<T>();

        public int Count
        {
            get { return items.Count; }
        }

        public void Add(T item)
        {
            items.Add(item);
        }

        public void Clear()
        {
            items.Clear();
        }

        public T GetItem(int index)
        {
            return index >= 0 && index < items.Count ? items[index] : null;
        }
    }

    public class SchemaAttribute : Attribute
    {
    }

    public class BindingAttribute : Attribute
    {
    }
}
