/*
 * Defines the exception ThemeManager throws when a theme cannot be loaded, with the three usual
 * Exception constructors.
 */
using System;

namespace NhSMTheme
{
    public class ThemeNotFoundException: Exception
    {
        public ThemeNotFoundException()
        {
        }

        public ThemeNotFoundException(string message)
            : base(message)
        {
        }

        public ThemeNotFoundException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
