/*
 * Names the password hash kind; SHA256 is its only value.
 */
using System;

namespace LockNote.Enums
{
    [Flags]
    public enum PasswordType
    {
        SHA256 = 0,
    }
}
