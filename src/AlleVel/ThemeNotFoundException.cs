using System;

namespace AlleVel
{
    /// <summary>
    /// Thrown by AlleVel.LoadTheme when a theme dictionary cannot be loaded.
    /// </summary>
    public class ThemeNotFoundException : Exception
    {
        public ThemeNotFoundException() : base()
        {}
        
        public ThemeNotFoundException(String message) : base(message)
        { }

        public ThemeNotFoundException(String message, Exception inner) : base(message, inner)
        { }
    }
}
