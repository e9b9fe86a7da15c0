/*
 * Exception that carries a message together with its causing exception.
 */
using System;

namespace RocketLauncher.Utils.Util
{
    public class LoggerException: Exception {

        public LoggerException(String message, Exception ex): base(message, ex) {
        
        }


    }
}
