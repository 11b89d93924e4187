using System;

namespace BelviLix.Plugins
{
    /// <summary>
    /// A plug-in's own failure or cancel, such as Esc at a prompt, with a message for the user.
    /// </summary>
    public class ApplicationException : Exception
    {
        public ApplicationException(string message)
            : base(message)
        {
        }
    }
}
