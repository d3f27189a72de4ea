/*
 * Writes timestamped DEBUG and FATAL lines to the console through one shared instance, with local
 * time to the millisecond.
 */
using System;
using System.Runtime.CompilerServices;

namespace Common.LoggerWrapper
{
    public class Logger
    {
        public static Logger Instance { get; } = new Logger();

        public void Debug(string message)
        {
            Console.WriteLine("{0:HH:mm:ss.fff} DEBUG {1}", DateTime.Now, message);
        }

        public void Fatal(string message, Exception ex)
        {
            Console.WriteLine("{0:HH:mm:ss.fff} FATAL {1} {2}", DateTime.Now, message, ex);
        }

        /// <summary>
        /// When the argument is omitted, the compiler passes the caller's member name, so
        /// StampStart() called from Main logs "Main started".
        /// </summary>
        public void StampStart([CallerMemberName] string operation = "")
        {
            Debug(operation + " started");
        }

        public void StampEnd([CallerMemberName] string operation = "")
        {
            Debug(operation + " ended");
        }
    }
}
