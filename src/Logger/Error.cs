/*
 * Plain record of one error: a message, an optional exception, and a list of nested errors or
 * exceptions.
 */
using System;

namespace Logger
{
    public class Error
    {
        public string Message;
        public Exception InnerException;
        public System.Collections.ArrayList InnerError;
        public bool isMultiple;
        public Error()
        {

        }
    }
}
