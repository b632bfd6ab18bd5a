/*
 * Writes errors, warnings, information and debug text to one named log4net logger. For the error
 * and debug paths it also returns the logged messages joined into one string. The constructor
 * fetches the logger by name and then loads log4net settings from the application configuration.
 * The exception overloads write the message (or SOAP fault detail) and the stack trace, then
 * recurse into each inner exception, while LogErrorObj walks an Error tree, handing exceptions to
 * LogError and nested Error items back to itself. The synchronized methods lock the instance, so
 * one logger's synchronized calls run one at a time, and failures while logging are caught and
 * either reported once more or dropped.
 */
using System;
using System.Collections.Generic;
using System.Web.Services.Protocols;

namespace Logger
{
    public class ExceptionLogger
    {
        /// <summary>
        /// Set in the constructor before ConfigureLogFile runs, so a configuration failure can
        /// still be written through it.
        /// </summary>
        private log4net.ILog m_objLogFile;
        public ExceptionLogger(string LoggerName)
        {
            m_objLogFile = log4net.LogManager.GetLogger(LoggerName);
            // Runs after the logger is fetched so LogError can report a configuration error; every
            // new instance configures log4net again.
            ConfigureLogFile();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ConfigureLogFile()
        {
            try
            {
                // With no arguments, log4net reads its settings from the application's
                // configuration file.
                log4net.Config.XmlConfigurator.Configure();
            }
            catch (Exception ex)
            {
                LogError("ExceptionLogger", "ConfigureLogFile", ex);

            }
        }

        /// <summary>
        /// Logs the Error's message, then its InnerException chain, then each nested item in list
        /// order, and returns all pieces joined with " || ". A null Error logs nothing and returns
        /// null. The nested calls re-enter the instance lock already held by this thread, which the
        /// monitor allows.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized | System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string LogErrorObj(string ClassName, string MethodName, Error objError)
        {
            string errorMsg = null;
            try
            {
                if (objError != null)
                {
                    LogError(ClassName, MethodName, objError.Message);
                    // Appending to null starts from an empty string, so a message "X" gives " || X
                    // || ".
                    errorMsg = errorMsg + " || " + objError.Message + " || ";

                    string errMsg;
                    if (objError.InnerException != null)
                    {
                        // The "->InnerEx" suffix on the method name sets these lines apart from
                        // the message line written above.
                        errMsg = LogError(ClassName, MethodName + "->InnerEx", objError.InnerException);
                        errorMsg = errorMsg + " || " + errMsg + " || ";
                    }
                    if (objError.InnerError != null)
                    {
                        foreach (System.Object obj in objError.InnerError)
                        {
                            // Only the exact Error type recurses; every other item is cast to
                            // Exception. An item that is neither, or a null item, throws, and the
                            // catch below logs that failure and skips the items after it.
                            if (obj.GetType() == typeof(Error))
                            {
                                errMsg = LogErrorObj(ClassName, MethodName, (Error)obj);
                                errorMsg = errorMsg + " || " + errMsg + " || ";

                            }
                            else
                            {
                                errMsg = LogError(ClassName, MethodName, (Exception)obj);
                                errorMsg = errorMsg + " || " + errMsg + " || ";
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Whatever was joined before the failure is still returned.
                LogError(ClassName, MethodName, ex);

            }

            return errorMsg;
        }

        /// <summary>
        /// Logs one exception at Fatal level between two banner lines: a message line, then the
        /// stack trace. Inner exceptions are not followed and nothing is returned; a null exception
        /// throws inside the try and is reported through LogError.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized | System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void LogFatal(string p_ClassName, string p_MethodName, Exception p_ExObj)
        {
            try
            {
                m_objLogFile.Fatal("----------------------FATAL--------------------");
                // The check matches only the exact SoapException type. For it, the SOAP Detail
                // text is logged instead of Message, or Message when it has no Detail.
                if (p_ExObj.GetType() == typeof(SoapException))
                {
                    m_objLogFile.Fatal(p_ClassName + " -> " + p_MethodName + "() : " + (((SoapException)p_ExObj).Detail?.InnerText ?? p_ExObj.Message));
                }
                else
                {
                    m_objLogFile.Fatal(p_ClassName + " -> " + p_MethodName + "() : " + p_ExObj.Message);
                }
                m_objLogFile.Fatal("Stack Strace :: " + p_ExObj.StackTrace);

                m_objLogFile.Fatal("----------------------FATAL--------------------");
            }
            catch (Exception ex)
            {
                LogError("ExceptionLogger", "LogFatal", ex);

            }
        }

        /// <summary>
        /// Writes an empty separator line, the message and the stack trace at Error level, then
        /// recurses into InnerException, so a chain of n exceptions gives n such blocks. Each
        /// level's result is nested in the returned string: message "A" with inner "B" gives " || A
        /// ||  ||  || B ||  || ".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized | System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string LogError(string p_ClassName, string p_MethodName, Exception p_ExObj)
        {
            string str_ErrorMsg = null;

            try
            {

                m_objLogFile.Error("");
                string strErrorMessage;
                if (p_ExObj.GetType() == typeof(SoapException))
                {
                    // Both the Detail text and Message are written for exactly SoapException; a
                    // null Detail leaves the text empty, so message M gives "':Or:M'".
                    m_objLogFile.Error(p_ClassName + " -> " + p_MethodName + "() : '" + ((SoapException)p_ExObj).Detail?.InnerText + ":Or:" + ((SoapException)p_ExObj).Message + "'");
                    str_ErrorMsg = str_ErrorMsg + " || '" + ((SoapException)p_ExObj).Detail?.InnerText + ":Or:" + ((SoapException)p_ExObj).Message + "' || ";
                }
                else
                {
                    m_objLogFile.Error(p_ClassName + " -> " + p_MethodName + "() : " + p_ExObj.Message);
                    str_ErrorMsg = str_ErrorMsg + " || " + p_ExObj.Message + " || ";
                }
                m_objLogFile.Error("Stack Strace :: " + p_ExObj.StackTrace);

                if (p_ExObj.InnerException != null)
                {
                    strErrorMessage = LogError(p_ClassName, p_MethodName, p_ExObj.InnerException);
                    str_ErrorMsg = str_ErrorMsg + " || " + strErrorMessage + " || ";
                }
            }
            catch (Exception ex)
            {
                // The failure goes through the string overload, which catches everything itself,
                // so a failure here cannot loop back into this method.
                LogError("ExceptionLogger", "LogError-1", ex.Message);
            }

            return str_ErrorMsg;
        }

        /// <summary>
        /// Writes an empty line and one "Class -&gt; Method() : text" line. Any logging failure is
        /// dropped silently, which is why the other methods use it as their last reporter.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized | System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void LogError(string p_ClassName, string p_MethodName, string p_ErrorMsg)
        {
            try
            {
                m_objLogFile.Error("");
                m_objLogFile.Error(p_ClassName + " -> " + p_MethodName + "() : " + p_ErrorMsg);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Writes the caller's text, then the full exception block from the exception overload;
        /// that overload's returned string is discarded.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized | System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void LogError(string p_ClassName, string p_MethodName, string p_ErrorMsg, Exception p_ExObj)
        {
            try
            {
                m_objLogFile.Error("");
                m_objLogFile.Error(p_ClassName + " -> " + p_MethodName + "() : " + p_ErrorMsg);
                LogError(p_ClassName, p_MethodName, p_ExObj);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The caller's text comes first, then the LogErrorObj walk of the Error tree; the joined
        /// message is discarded and failures are dropped.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized | System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void LogErrorObj(string p_ClassName, string p_MethodName, string p_ErrorMsg, Error objError)
        {
            try
            {
                m_objLogFile.Error("");
                m_objLogFile.Error(p_ClassName + " -> " + p_MethodName + "() : " + p_ErrorMsg);
                LogErrorObj(p_ClassName, p_MethodName, objError);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// This method is used to log a warning
        /// </summary>
        /// <param name="p_Info">This String paramter is used to pass the warning to be logged</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void LogWarning(string p_Info)
        {

            // Not synchronized, so this line can land between the lines of a block another thread
            // is writing. The text is wrapped in single quotes.
            try
            {

                m_objLogFile.Warn("'" + p_Info + "'");
            }
            catch (Exception ex)
            {
                // A failure is reported at Error level through the exception overload of LogError.
                LogError("ExceptionLogger", "LogWarning", ex);

            }
        }

        /// <summary>
        /// This method is used to log an information
        /// </summary>
        /// <param name="p_Info">This String paramter is used to pass information to be logged</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void LogInformation(string p_Info)
        {

            try
            {
                // Same quoting as LogWarning, written at Info level.
                m_objLogFile.Info("'" + p_Info + "'");
            }
            catch (Exception ex)
            {
                LogError("ExceptionLogger", "LogInformation", ex);

            }

        }

        /// <summary>
        /// This method is used to log a Debug Information
        /// </summary>
        /// <param name="p_DebugInfo">This String parameter is used to pass the debug information to be logged</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void LogDebug(string p_DebugInfo)
        {

            try
            {

                // Written at Debug level, so whether it appears depends on the configured log
                // level.
                m_objLogFile.Debug("'" + p_DebugInfo + "'");
            }
            catch (Exception ex)
            {
                LogError("ExceptionLogger", "LogDebug", ex);

            }
        }

        /// <summary>
        /// Mirrors the exception overload of LogError at Debug level, recursing through this method
        /// for inner exceptions. The joined string is built and returned even when Debug output is
        /// switched off. This method's own failures are reported at Error level.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized | System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string LogDebug(string p_ClassName, string p_MethodName, Exception p_ExObj)
        {
            string str_ErrorMsg = null;
            try
            {

                m_objLogFile.Debug("");
                string strErrorMessage;
                if (p_ExObj.GetType() == typeof(SoapException))
                {
                    m_objLogFile.Debug(p_ClassName + " -> " + p_MethodName + "() : '" + ((SoapException)p_ExObj).Detail?.InnerText + ":Or:" + ((SoapException)p_ExObj).Message + "'");
                    str_ErrorMsg = str_ErrorMsg + " || '" + ((SoapException)p_ExObj).Detail?.InnerText + ":Or:" + ((SoapException)p_ExObj).Message + "' || ";
                }
                else
                {
                    m_objLogFile.Debug(p_ClassName + " -> " + p_MethodName + "() : " + p_ExObj.Message);
                    str_ErrorMsg = str_ErrorMsg + " || " + p_ExObj.Message + " || ";
                }
                m_objLogFile.Debug("Stack Strace :: " + p_ExObj.StackTrace);

                if (p_ExObj.InnerException != null)
                {
                    strErrorMessage = LogDebug(p_ClassName, p_MethodName, p_ExObj.InnerException);
                    str_ErrorMsg = str_ErrorMsg + " || " + strErrorMessage + " || ";
                }
            }
            catch (Exception ex)
            {
                LogError("ExceptionLogger", "LogDebug-1", ex.Message);
            }

            return str_ErrorMsg;
        }


    }
}
