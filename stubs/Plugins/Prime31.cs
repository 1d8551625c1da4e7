// Stand-in for Prime31's Utils.logObject: prints the object (a list item by item) on the console.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
    public static class Utils
    {
        public static void logObject(object obj)
        {
            IEnumerable items = obj as IEnumerable;
            if (items == null || obj is string)
            {
                EngineHost.Print("" + obj);
                return;
            }
            List<string> parts = new List<string>();
            foreach (object item in items) parts.Add("" + item);
            EngineHost.Print("[" + string.Join(", ", parts) + "]");
        }
    }
}
