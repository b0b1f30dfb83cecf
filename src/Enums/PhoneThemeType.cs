/*
 * Lists phone themes: Black is 0 and White, implicitly, 1.
 */
using System;

namespace LockNote.Enums
{
    [Flags]
    public enum PhoneThemeType
    {
        Black = 0,
        White
    }
}
