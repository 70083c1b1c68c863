/*
 * Wraps failures to load or interpret a template, and carries the XML involved in Condition.
 */
using System;

namespace EnterpriseFramework.Security.TextTemplate
{
    public class TextTemplateException : Exception
    {
        public string Condition { get; internal set; }

        public TextTemplateException(string msg, Exception ex) : base(msg, ex) {}
    }
}
