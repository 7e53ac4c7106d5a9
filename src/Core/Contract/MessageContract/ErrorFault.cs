/*
 * Serializable fault payload that carries an error code and a message.
 */
using System.Runtime.Serialization;

namespace Core.Contract.MessageContract
{
    [DataContract]
    public class ErrorFault
    {
        /// <summary>
        /// Takes the code first and the message second, and stores each as given.
        /// </summary>
        public ErrorFault(string errorCode, string message)
        {
            Message = message;
            Code = errorCode;
        }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public string Code { get; set; }
    }
}
