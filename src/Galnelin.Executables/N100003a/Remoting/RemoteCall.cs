using System;
using System.Linq;
using Galnelin.Executables.N100003a.XML;
using Galnelin.Interfaces.N200017;

namespace Galnelin.Executables.N100003a.Remoting
{
    internal class RemoteCall : MarshalByRefObject, ICourier
    {
        //provides a way to remote call the methods while in SingleCall Mode

        internal RemoteCall()
        {

        }        

        /// <summary>
        /// SingleCall mode builds a new instance per request, so no state is kept between calls.
        /// </summary>
        public string CallMethod(string p)
        {
            //get the method, params and return object from the deserializer
            Deserializer d = new Deserializer();
            d.Deserialize(p);
            string method = d.Method();
            object[] parameters = d.Parameters();
            object[] returned = AppContext.MessageProcess.Invoke(method, parameters);
            // The serializer always receives an array, even when the handler returns null.
            if (returned == null)
                returned = new object[0];
            //use the serializer to create xml to return to the caller
            Serializer s = new Serializer();
            string x = s.Serialize(method, returned);
            return x;           
        }
    }
}
