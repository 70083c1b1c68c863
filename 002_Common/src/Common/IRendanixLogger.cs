/*
 * Internal logging contract with five levels, each taking a message object and optionally an
 * exception.
 */
using System;

namespace Common
{
    internal interface IRendanixLogger
    {
        void Debug(object message);
        void Debug(object message, Exception exception);
        void Error(object message);
        void Error(object message, Exception exception);
        void Fatal(object message);
        void Fatal(object message, Exception exception);
        void Info(object message);
        void Info(object message, Exception exception);
        void Warn(object message);
        void Warn(object message, Exception exception);
    }
}
