/*
 * Marker attribute for fields: DataRow.SaveState and UndoState skip any field that carries it.
 */
using System;

namespace Galnelin.Frameworks.N400005.Attributes
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple=false, Inherited=true)]
    public sealed class NotUndoableAttribute : Attribute
    {
        public NotUndoableAttribute()
        {
        }
    }
}
