/*
 * Lets an object report whether a named property holds a value, optionally using a given Comparer.
 */
namespace Galnelin.Frameworks.N400005.Interfaces {
    using System.Collections;
    
    public interface IFilterComparable {
        
        bool HasValue(string propertyname, object value);
        
        bool HasValue(string propertyname, object value, Comparer comparer);
    }
}
