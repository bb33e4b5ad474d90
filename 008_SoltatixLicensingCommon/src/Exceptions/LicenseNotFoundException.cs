/*
 * Exception with the fixed message "License not found"; it takes no arguments.
 */
using System;

namespace Soltatix.Licensing.Common.Exceptions;

public class LicenseNotFoundException : Exception
{
    public LicenseNotFoundException() : base("License not found")
    {
    }
}
