using System;
using System.Text;
using System.Reflection;
using System.Resources;
using System.Collections.Generic;
using ValvoVel.Dradatix.Xbrl.Error;
using ValvoVel.Dradatix.Xbrl.Session.Impl;
using ValvoVel.Dradatix.Xbrl.Logging.Impl;
using log4net;

namespace ValvoVel.Dradatix.Xbrl.Logging.Impl
{
    /*
     * ResourceHandler contains helper methods for logging, throwing error.
     */

    internal abstract class ResourceHandler
    {
        // A value returned by the ToString method if it is found to be null.
        private const String NULL_VALUE = "null";

        // The ResourceManager that manages the messages in the error message bundle
        private static readonly ResourceManager rm = new ResourceManager("ValvoVel.Dradatix.Xbrl.MessageBundle.MessageBundle",
                                                              Assembly.GetExecutingAssembly());


        /**
        * Returns a String containing a message assosciated with the message ID.
        *
        * @param messageID The lookup ID for the message in the error message bundle
        * @return String containing the message
        */
        public static String GetMessage(String messageID)
        {
            return rm.GetString(messageID);
        }

        /**
        * Returns a String containing a message assosciated with the message ID and numeric arguments.
        *
        * @param messageID The lookup ID for the message in the error message bundle
        * @param messageArguments The message arguments contained in the error message
        * @return String containing the message
        */
        public static String GetMessage(String messageID, params Object[] messageArguments)
        {
            return GetMessage(messageID, messageArguments, null);
        }


        /**
         * Returns a String containing a message assosciated with the message ID and numeric arguments.
         *
         * @param messageID The lookup ID for the message in the error message bundle
         * @param messageArguments The message arguments contained in the error message
         * @param t throwable to log
         * @return String containing the message
         */
        public static String GetMessage(String messageID, Object[] messageArguments, Exception t)
        {
            // ResourceManager.GetString returns null for an unknown key. In that case the message
            // ID itself becomes the text and the arguments are not used.
            String s = rm.GetString(messageID);
            String msg;
            if (s == null)
            {
                msg = messageID;
            }
            else
            {
                // String.Format throws FormatException when the stored text refers to more
                // arguments than are supplied.
                msg = (messageArguments == null) ? s : String.Format(s, messageArguments);
            }
            if (t != null)
            {
                msg = msg + " : " + t.ToString();
            }
            return msg;
        }

        /**
        * Returns a * String containing the ID assosciated with the source class file, source method name, messageID and arguments.
        *
        * @param sourceClassName The name of the class producing the error
        * @param sourceMethodName The method producing the error
        * @param messageID The lookup ID for the message in the error message bundle
        * @param messageArguments The message arguments contained in the error message
        * @return String containing a message ID
        */
        public static String GetOutputLine(String sourceClassName, String sourceMethodName, String messageID, Object[] messageArguments)
        {
            String msg = GetMessage(messageID, messageArguments);

            // The prefix is added only when both names are present, so LogWarning, LogInfo and
            // LogFatal log the bare message.
            if ((sourceClassName != null) && (sourceMethodName != null))
            {
                msg = new StringBuilder().Append(sourceClassName)
                .Append(".")
                .Append(sourceMethodName)
                .Append(" ")
                .Append(msg)
                .ToString();

            }
            return msg;
        }


        /**
         * Returns a * String containing the ID assosciated with the source class file, source method name, messageID and arguments.
         *
         * @param sourceClassName The name of the class producing the error
         * @param sourceMethodName The method producing the error
         * @param msg message to log
         * @return String containing a message ID
         */
        public static String GetOutputLine(String sourceClassName, String sourceMethodName, String msg)
        {
            if ((sourceClassName != null) && (sourceMethodName != null))
            {
                msg = new StringBuilder().Append(sourceClassName)
                .Append(".")
                .Append(sourceMethodName)
                .Append(" ")
                .Append(msg)
                .ToString();
            }
            return msg;
        }

        /**
        * Throws a DRADATIXException based on a message ID and arguments
        * This method is for backward compatibility.
        *
        * @param logger log4net logger
        * @param sourceClassName The name of the class producing the error
        * @param sourceMethodName The method producing the error
        * @param msgID The lookup ID for the message in the error message bundle
        * @param args The message arguments contained in the error message
        * @exception DRADATIXException always thrown.
        */
        public static void ThrowError(ILog logger, String sourceClassName, String sourceMethodName, String msgID, params Object[] args)
        {
            // Java-style callers pass the message arguments one by one, the cause last.
            if (args != null && args.Length > 0 && args[args.Length - 1] is Exception t)
            {
                ThrowError(logger, sourceClassName, sourceMethodName, msgID, args[..^1], t);
            }
            ThrowError(logger, sourceClassName, sourceMethodName, msgID, args, null);
        }


        /**
         * Throws a DRADATIXException based on a message ID and arguments
         *
         * @param logger log4net logger
         * @param sourceClassName The name of the class producing the error
         * @param sourceMethodName The method producing the error
         * @param msgID The lookup ID for the message in the error message bundle
         * @param args The message arguments contained in the error message
         * @param t
         * @exception DRADATIXException always thrown.
         */
        public static void ThrowError(ILog logger, String sourceClassName, String sourceMethodName, String msgID, Object[] args, Exception t)
        {
            // A null logger skips logging, but the exception is still always thrown.
            if (logger != null)
            {
                String msg = GetOutputLine(sourceClassName, sourceMethodName, msgID, args);
                if (t != null)
                {
                    logger.Fatal(msg, t);
                }
                else
                {
                    logger.Fatal(msg);
                }
            }
            // Null arguments are stored as the text "null", so the list given to DRADATIXException
            // never contains null entries.
            IList<String> messageArgumentsList = null;
            if (args != null)
            {
                messageArgumentsList = new List<String>(args.Length);
                foreach (Object messageArg in args)
                {
                    if (messageArg == null)
                    {
                        messageArgumentsList.Add(NULL_VALUE);
                    }
                    else
                    {
                        messageArgumentsList.Add(messageArg.ToString());
                    }
                }
            }
            // The exception message is built without the class and method prefix, unlike the line
            // that was logged.
            throw new DRADATIXException(msgID, GetMessage(msgID, args), messageArgumentsList, t);
        }
        /**
       * Logs a warning message based on a message ID
       *
       * @param logger log4net logger
       * @param msgID The lookup ID for the message in the error message bundle
       * @param args The message arguments contained in the error message
       */
        public static void LogWarning(ILog logger, String msgID, params Object[] args)
        {
            String msg = GetOutputLine(null, null, msgID, args);
            // Unlike ThrowError, this method does not check for a null logger.
            logger.Warn(msg);
        }

        /**
         * Logs a info message based on a message ID
         *
         * @param logger log4net logger
         * @param msgID The lookup ID for the message in the error message bundle
         * @param args The message arguments contained in the error message
         */
        public static void LogInfo(ILog logger, String msgID, params Object[] args)
        {
            String msg = GetOutputLine(null, null, msgID, args);
            logger.Info(msg);
        }

        /**
         * Logs a fatal message based on a message ID
         *
         * @param logger log4net logger
         * @param msgID The lookup ID for the message in the error message bundle
         * @param args The message arguments contained in the error message
         */
        public static void LogFatal(ILog logger, String msgID, params Object[] args)
        {
            String msg = GetOutputLine(null, null, msgID, args);
            logger.Fatal(msg);
        }

        /**
         * Logs a debug message based on a message ID
         *
         * @param logger log4net logger
         * @param sourceClassName The name of the class producing the error
         * @param sourceMethodName The method producing the error
         * @param msgID The lookup ID for the message in the error message bundle
         * @param args The message arguments contained in the error message
         */
        public static void LogDebug(ILog logger, String sourceClassName, String sourceMethodName, String msgID, params Object[] args)
        {
            String msg = GetOutputLine(sourceClassName, sourceMethodName, msgID, args);
            logger.Debug(msg);
        }

        /**
         * Logs a debug message.
         *
         * @param logger log4net logger
         * @param sourceClassName The name of the class producing the error
         * @param sourceMethodName The method producing the error
         * @param message message to log
         */
        public static void LogDebug(ILog logger, String sourceClassName, String sourceMethodName, String message)
        {
            String msg = GetOutputLine(sourceClassName, sourceMethodName, message);
            logger.Debug(msg);
        }
        /**
         * Logs a debug entering message.
         *
         * @param logger log4net logger
         * @param sourceClassName The name of the class producing the error
         * @param sourceMethodName The method producing the error
         * @param args The message arguments contained in the error message
         */
        public static void LogEntering(ILog logger, String sourceClassName, String sourceMethodName, params Object[] args)
        {

            StringBuilder sb = new StringBuilder();
            sb.Append(sourceClassName);
            sb.Append(".");
            sb.Append(sourceMethodName);
            sb.Append(" ");
            sb.Append("ENTRY");

            // Every argument is converted with ToString; a null element inside args is written
            // as the text "null".
            if (args != null)
            {
                foreach (Object arg in args)
                {
                    sb.Append(" ");
                    sb.Append(arg == null ? NULL_VALUE : arg.ToString());
                }
            }

            String msg = sb.ToString();
            logger.Debug(msg);

        }

        /**
         * Logs a debug entering message.
         *
         * @param logger log4net logger
         * @param sourceClassName The name of the class producing the error
         * @param sourceMethodName The method producing the error
         */
        public static void LogEntering(ILog logger, String sourceClassName, String sourceMethodName)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(sourceClassName);
            sb.Append(".");
            sb.Append(sourceMethodName);
            sb.Append(" ");
            sb.Append("ENTRY");

            String msg = sb.ToString();
            logger.Debug(msg);
        }

        /**
         * Logs a debug returning message.
         *
         * @param logger log4net logger
         * @param sourceClassName The name of the class producing the error
         * @param sourceMethodName The method producing the error
         * @param ret The message arguments contained in the error message
         */
        public static void LogExiting(ILog logger, String sourceClassName, String sourceMethodName, Object ret)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(sourceClassName);
            sb.Append(".");
            sb.Append(sourceMethodName);
            sb.Append(" ");
            sb.Append("RETURN");

            // A null return value is left out, so the message ends with "RETURN" on its own.
            if (ret != null)
            {
                sb.Append(" ");
                sb.Append(ret.ToString());
            }

            String msg = sb.ToString();
            logger.Debug(msg);
        }

        /**
         * Logs a debug returning message.
         *
         * @param logger log4net logger
         * @param sourceClassName The name of the class producing the error
         * @param sourceMethodName The method producing the error
         */
        public static void LogExiting(ILog logger, String sourceClassName, String sourceMethodName)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(sourceClassName);
            sb.Append(".");
            sb.Append(sourceMethodName);
            sb.Append(" ");
            sb.Append("RETURN");

            String msg = sb.ToString();
            logger.Debug(msg);
        }
    }
}
