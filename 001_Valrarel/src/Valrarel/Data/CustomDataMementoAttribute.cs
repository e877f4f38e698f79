/*
 * Marks a type so FromObject captures its instances with the given memento type instead of
 * choosing a built-in one.
 */
using System;

namespace Valrarel.Data
{
    public class CustomDataMementoAttribute : Attribute
    {
        public CustomDataMementoAttribute ( System.Type memento_type )
        {
            pMementoType = memento_type;
        }

        public Type pMementoType { private set; get; }
    }
}
