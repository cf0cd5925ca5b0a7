/*
 * Marks a constructor with an integer index, which the constructor stores and Index exposes
 * read-only.
 */
using System;

namespace Galnelin.Frameworks.N400005.Attributes
{
    [AttributeUsage(AttributeTargets.Constructor, AllowMultiple=false, Inherited=false)]
    public class ConstructorAttribute : Attribute
    {
        private int index;
        
        public ConstructorAttribute(int constructorindex)
        {
            index = constructorindex;
        }

        public int Index { get { return index; } }
    }
}
