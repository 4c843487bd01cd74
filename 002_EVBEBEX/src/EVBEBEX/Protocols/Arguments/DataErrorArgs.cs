/*
 * Carries details of a data error to event handlers: an object name, a stack trace, a message and
 * an optional raw object. Only code in the same assembly can construct it or set its properties,
 * and the four constructors fill progressively more of these fields.
 */
namespace EVBEBEX.Protocols.Arguments
{
    using System;

    public class DataErrorArgs : System.EventArgs
    {

        /// <summary>
        /// The string fields start empty rather than null, so any one a constructor leaves unset
        /// reads as empty. Passing null explicitly stores null.
        /// </summary>
        private string objectName = string.Empty;


        private string stackTrace = string.Empty;


        private string message = string.Empty;


        private object rawObject;


        public string ObjectName
        {
            get
            {
                return objectName;
            }
            internal set
            {
                objectName = value;
            }
        }


        public string StackTrace 
        {
            get
            {
                return stackTrace;
            }
            internal set
            {
                stackTrace = value;
            }
        }


        public string Message
        {
            get
            {
                return message;
            }
            internal set
            {
                message = value;
            }
        }


        public object RawObject
        {
            get
            {
                return rawObject;
            }
            internal set
            {
                rawObject = value;
            }
        }


        internal DataErrorArgs()
        {
        }

        internal DataErrorArgs(string msg)
        {

          Message = msg;

        }

        internal DataErrorArgs(string trace, string msg)
        {

          StackTrace = trace;

          Message = msg;

        }

        /// <summary>
        /// This is the only constructor that sets ObjectName or RawObject, and obj stays null when
        /// omitted.
        /// </summary>
        internal DataErrorArgs(string name, string trace, string msg, object obj = null)
        {

          ObjectName = name;

          StackTrace = trace;

          Message = msg;

          RawObject = obj;

        }
    }
}
